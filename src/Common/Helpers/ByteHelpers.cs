using PrinterService.BasePrinterServices;
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Common.Helpers
{
    public static class ByteExtensionMethods
    {
        /// <summary>Lower-case hex pairs, each followed by a space: "7b 22 ".</summary>
        public static string ByteArrayToStringHEX(this byte[] data)
        {
            return DatecsFiscalPrinterServices.ByteArrayToString(data ?? Array.Empty<byte>());
        }
    }

    public static class CharacterSet
    {
        /// <summary>The text of hex pairs separated by spaces ("7b 22 " gives "{\"").</summary>
        public static string MessageASCIWithSpace(string hex)
        {
            var bytes = (hex ?? string.Empty).Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(h => Convert.ToByte(h, 16)).ToArray();
            return Encoding.UTF8.GetString(bytes);
        }
    }

    public static class EnumDescriptionExtensions
    {
        /// <summary>The [Description] text of the member, else its name.</summary>
        public static string GetEnumDescription<T>(this T value) where T : struct, Enum
        {
            string name = Enum.GetName(typeof(T), value);
            if (name == null) return value.ToString();
            return typeof(T).GetField(name)?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? name;
        }
    }
}

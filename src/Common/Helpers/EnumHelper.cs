using Common.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Common.Helpers
{
    /// <summary>
    /// Decodes packed status words and error codes into enum members, their display keys and messages.
    /// </summary>
    public static class EnumHelper<T> where T : struct
    {
        static readonly MixedFlagAttribute mixedFlag = typeof(T).GetCustomAttribute<MixedFlagAttribute>();
        static readonly (T member, ulong value)[] members = Enum.GetValues(typeof(T)).Cast<T>()
            .Select(m => (m, Enum.GetUnderlyingType(typeof(T)) == typeof(ulong) ? Convert.ToUInt64(m) : unchecked((ulong)Convert.ToInt64(m))))
            .ToArray();

        /// <summary>Byte index and mask of the status byte that holds a whole-value code, or null.</summary>
        static readonly (int shift, ulong mask)? codeByte = mixedFlag != null && mixedFlag.InvalidCommandNumber > 0
            ? (mixedFlag.InvalidCommandNumber * 8, (ulong)(mixedFlag.Sb0sb1sb2 > 0 ? mixedFlag.Sb0sb1sb2 : 0xFF)) : null;

        /// <summary>The localized text of the member's [Display] key, else its identifier.</summary>
        public static string GetName(T value)
        {
            string name = Enum.GetName(typeof(T), value);
            if (name == null) return value.ToString();
            var display = typeof(T).GetField(name)?.GetCustomAttribute<DisplayAttribute>();
            return LocalizationService.GetValue(display?.Name ?? name);
        }

        /// <summary>The localized text of the member with this numeric value, else the number.</summary>
        public static string GetName(long value)
        {
            foreach (var m in members)
                if (m.value == (ulong)value) return GetName(m.member);
            return value.ToString();
        }

        /// <summary>The members present in a packed status word.</summary>
        public static IEnumerable<T> Split(ulong state)
        {
            var code = codeByte;
            foreach (var (member, value) in members)
            {
                if (value == 0) continue;
                if (code.HasValue && ((value >> code.Value.shift) & code.Value.mask) != 0)
                {
                    if (((state >> code.Value.shift) & code.Value.mask) == ((value >> code.Value.shift) & code.Value.mask)) yield return member;
                }
                else if (mixedFlag != null && mixedFlag.Error > 0)
                {
                    if (state == value) yield return member;
                }
                else if ((state & value) == value) yield return member;
            }
        }

        /// <summary>The localized messages of the members present in a packed status word.</summary>
        public static IEnumerable<string> GetNames(ulong state)
        {
            return Split(state).Select(m => GetName(m)).ToList();
        }

        /// <summary>The localized message of an error code; null when there is no error.</summary>
        public static string GetErrorMessage(long error)
        {
            if (error == 0) return null;
            var code = codeByte;
            foreach (var (member, value) in members)
            {
                ulong memberCode = code.HasValue ? (value >> code.Value.shift) & code.Value.mask : value;
                if (memberCode != 0 && memberCode == (ulong)error) return GetName(member);
            }
            return $"{LocalizationService.GetValue("strCommandCanNotBeExecuted")} ({error})";
        }
    }
}

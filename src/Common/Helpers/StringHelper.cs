using System.Globalization;

namespace Common.Helpers
{
    public static class StringHelper
    {
        public enum SubAligment { Left, Right }

        /// <summary>
        /// Fits text to a line of the given length: cut when longer, padded on the other side when shorter.
        /// Blank text stays blank.
        /// </summary>
        public static string LengthCompare(string text, int length, SubAligment alignment)
        {
            if (string.IsNullOrWhiteSpace(text) || length <= 0) return text;
            if (text.Length > length) return text.Substring(0, length);
            return alignment == SubAligment.Left ? text.PadRight(length) : text.PadLeft(length);
        }

        /// <summary>Two decimals in the current culture; null gives an empty string.</summary>
        public static string numStrFormat(decimal? value)
        {
            return value.HasValue ? value.Value.ToString("0.00", CultureInfo.CurrentCulture) : string.Empty;
        }
    }
}

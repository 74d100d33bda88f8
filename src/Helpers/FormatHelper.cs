/*
 * Turns a short number-format code into a composite format string, and checks that a composite
 * format's placeholder indexes fit a given argument count. Both jobs are done with regular
 * expressions.
 */
using System.Text.RegularExpressions;

namespace PrinterService.Helpers
{
    public static class FormatHelper
    {
        /// <summary>
        /// Accepts digit patterns such as #.00 or 0,0.00, and single-letter codes with an optional
        /// count such as N2.
        /// </summary>
        private const string formatPattern = @"^((([#0]|[#0],[#0]).[#0]+)|([A-Z](0|[1-9]\d*)?))$";
        /// <summary>
        /// Matches one placeholder with a single-digit index, optionally followed by a colon and a
        /// format of the same shapes.
        /// </summary>
        private const string testFormat = @"\{\d(:((([#0]|[#0],[#0]).[#0]+)|([A-Z](0|\d*)?)))?\}";
        /// <summary>
        /// Captures the single digit after the opening brace, which is the index of a placeholder,
        /// with or without a format.
        /// </summary>
        private const string stripDigitFormat = @"(?<=\{)\d";

        public const string WrongFormatMessage = "WRONG FORMAT {0}";

        /// <summary>
        /// Blank input gives {0}, and a code that fits formatPattern is wrapped, so N2 becomes
        /// {0:N2}. Anything else is returned unchanged as a full format string.
        /// </summary>
        public static string GetStringFormat(string format)
        {
            if (string.IsNullOrWhiteSpace(format)) return "{0}";
            else if (Regex.IsMatch(format, formatPattern)) return string.Format("{{0:{0}}}", format);
            else return format;
        }

        /// <summary>
        /// False when the input has no placeholder at all, or when any placeholder index is not
        /// below cntParams. For example, "{0} {1:N2}" with the default of 1 fails on index 1.
        /// </summary>
        public static bool TestFormat(string input, int cntParams = 1)
        {
            if (!Regex.IsMatch(input, testFormat)) return false;
            else
            {
                MatchCollection matches = Regex.Matches(input, testFormat);
                foreach (var m in matches)
                {
                    MatchCollection numMathes = Regex.Matches(m.ToString(), stripDigitFormat);
                    foreach (var n in numMathes)
                    {
                        int x = int.Parse(n.ToString().Replace(":", ""));
                        if (!(x < cntParams)) return false;
                    }
                }
                return true;
            }

        }
    }
}

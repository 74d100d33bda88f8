using System;

namespace Common.Helpers
{
    /// <summary>
    /// How EnumHelper decodes a packed status or error value:
    /// syntax - the number of status bytes that carry single-bit flags;
    /// invalidCommandNumber - the index of the status byte that holds a whole-value code (0: none);
    /// sb0sb1sb2 - the mask of that code byte;
    /// error - the members are whole error codes, compared for equality.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum)]
    public class MixedFlagAttribute : Attribute
    {
        public int Syntax { get; }
        public int InvalidCommandNumber { get; }
        public int Sb0sb1sb2 { get; }
        public int Error { get; }

        public MixedFlagAttribute(int syntax = 0, int invalidCommandNumber = 0, int sb0sb1sb2 = 0, int error = 0)
        {
            Syntax = syntax;
            InvalidCommandNumber = invalidCommandNumber;
            Sb0sb1sb2 = sb0sb1sb2;
            Error = error;
        }
    }
}

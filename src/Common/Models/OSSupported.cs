/*
 * Holds the four OS flags behind private setters, so instances come only from InitProp, which sets
 * all four at once. OnlyWindows is InitProp with Windows true and the other three false.
 */
using Common.Interfaces;

namespace Common.Models
{
    /// <summary>
    /// The operating systems a model or manufacturer runs on.
    /// </summary>
    public class OSSupported : ISupportedOS
    {
        public bool Windows { get; private set; }
        public bool Linux { get; private set; }
        public bool Android { get; private set; }
        public bool OSX { get; private set; }

        /// <summary>
        /// Returns the interface type, so callers can read the flags but cannot change them.
        /// </summary>
        public static ISupportedOS InitProp(bool windows, bool linux, bool android, bool osx)
        {
            return new OSSupported { Windows = windows, Linux = linux, Android = android, OSX = osx };
        }

        public static ISupportedOS OnlyWindows()
        {
            return InitProp(true, false, false, false);
        }
    }
}

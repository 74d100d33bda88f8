/*
 * Attribute placed at most once per field to give it a display name and, optionally, a numeric
 * mask.
 */
using System;

namespace Common.Helpers
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    class DisplayAttribute : Attribute
    {
        public string Name { get; private set; }
        /// <summary>
        /// Stays null unless the two-argument constructor supplies a mask.
        /// </summary>
        public long? Mask { get; private set; }

        public DisplayAttribute(string name, long mask) : this(name)
        {
            Mask = mask;
        }

        public DisplayAttribute(string name)
        {
            Name = name;
        }
    }
}

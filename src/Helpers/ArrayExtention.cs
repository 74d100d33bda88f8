/*
 * Splits an array into the pieces between occurrences of a separator sequence, and joins byte
 * arrays. Split tests each position with the private element-wise Equals.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrinterService.Helpers
{
    static class ArrayExtention
    {
        /// <summary>
        /// Scans left to right and cuts a piece each time the separator starts at i, then jumps
        /// past it. For example, {1,0,2,0} split on {0} gives {1}, {2} and a trailing empty piece.
        /// </summary>
        public static T[][] Split<T>(this T[] source, T[] separator)
        {
            var output = new List<T[]>();

            var index = 0;
            for (var i = 0; i < source.Length; i++)
            {
                if (Equals(source, separator, i))
                {
                    var part = new T[i - index];
                    Array.Copy(source, index, part, 0, part.Length);
                    output.Add(part);
                    index = i + separator.Length;
                    // Together with the loop's i++, this lands i just after the separator, so
                    // overlapping matches are not counted.
                    i += separator.Length - 1;
                }
            }

            // The remainder is always added, so an empty source yields one empty piece and a
            // source without the separator yields one copy of itself.
            var lastPart = new T[source.Length - index];
            Array.Copy(source, index, lastPart, 0, lastPart.Length);
            output.Add(lastPart);

            return output.ToArray();
        }

        /// <summary>
        /// True only if every separator element matches the source from index onward; a match that
        /// would run past the end of source fails.
        /// </summary>
        private static bool Equals<T>(T[] source, T[] separator, int index)
        {
            for (var i = 0; i < separator.Length; i++)
            {
                if (index + i >= source.Length || !source[index + i].Equals(separator[i]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Concatenates source and then data into a new array, treating a null on either side as
        /// empty.
        /// </summary>
        internal static byte[] Merge(this byte[] source, params byte[] data)
        {
            List<byte> lb = new List<byte>();

            //add original data
            if (source != null)
            {
                foreach (byte b in source)
                {
                    lb.Add(b);
                }
            }

            //add new data
            if (data != null)
            {
                foreach (byte b in data)
                {
                    lb.Add(b);
                }
            }

            return lb.ToArray();
        }
    }
}

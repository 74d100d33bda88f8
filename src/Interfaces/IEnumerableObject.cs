/*
 * Adds a read-write integer indexer to an IEnumerable<T> sequence.
 */
using System.Collections.Generic;

namespace PrinterService.Interfaces
{
    public interface IEnumerableObject<T> : IEnumerable<T>
    {
        T this[int index] { get; set; }
    }
}

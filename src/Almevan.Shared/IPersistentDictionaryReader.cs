/*
 * Loads an index that maps keys of type T to file positions.
 */
using System.Collections.Generic;

namespace Almevan.Shared
{
    public interface IPersistentDictionaryReader
    {
        Dictionary<T, FilePosition> ReadIndex<T>(string filename);
    }
}

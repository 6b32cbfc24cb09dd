using System;
using System.Collections.Generic;

namespace Almevan.Shared
{
    public class PersistentDictionaryReaderUtil
    {
        /// <summary>
        /// Read the persistent dictionary index file.
        /// </summary>
        /// <param name="filename">Name of the file to read.</param>
        /// <param name="version">Version to used to read the file.</param>
        /// <returns>The indexes found in the file.</returns>
        public static Dictionary<T, FilePosition> ReadIndex<T>(string filename, string version, IPersistentSerializationProvider serializationProvider)
        {
            IPersistentDictionaryReader reader = GetReader(version, serializationProvider);
            return reader.ReadIndex<T>(filename);
        }

        /// <summary>
        /// Get the reader to read the file associate to the input version.
        /// </summary>
        /// <param name="version">Version of the file to read.</param>
        /// <returns>Reader to used to read the file.</returns>
        private static IPersistentDictionaryReader GetReader(string version, IPersistentSerializationProvider serializationProvider)
        {
            switch (version)
            {
                case "v1": return new PersistentDictionaryReader_v1(serializationProvider);
                case "v2": return new PersistentDictionaryReader_v2(serializationProvider);
                case "v3": return new PersistentDictionaryReader_v3(serializationProvider);
                default: throw new Exception(string.Format("Cannot get persistent dictionary reader. Version '{0}' not supported.", version));
            }
        }
    }
}

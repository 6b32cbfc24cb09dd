/*
 * Loads a key-to-FilePosition index from a binary file. The file starts with a version string,
 * then an Int32 entry count, and then per entry an Int32 key length, the key bytes and a
 * FilePosition read by its own Deserialize method. Key bytes are turned into T by the injected
 * provider when it can process T, and otherwise by BinaryFormatter. An absent file is created and
 * an empty file gives an empty dictionary.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Almevan.Shared
{
    public class PersistentDictionaryReader_v3 : IPersistentDictionaryReader
    {
        private readonly IPersistentSerializationProvider _serializationProvider = null;
        /// <summary>
        /// Passed with every key to the provider's Deserialize call.
        /// </summary>
        public string VERSION = "v3";

        public PersistentDictionaryReader_v3(IPersistentSerializationProvider serializationProvider)
        {
            this._serializationProvider = serializationProvider;
        }

        public Dictionary<T, FilePosition> ReadIndex<T>(string filename)
        {
            var toReturn = new Dictionary<T, FilePosition>();

            // FileMode.OpenOrCreate means a missing file is created rather than raising an error;
            // the empty-length check then returns no entries.
            using (FileStream fileStream = new FileStream(filename, FileMode.OpenOrCreate, FileAccess.ReadWrite))
            {
                if (fileStream.Length > 0)
                {
                    using (BinaryReader binaryReader = new BinaryReader(fileStream))
                    {
                        // Consuming this length-prefixed string moves the reader to the entry
                        // count; the string itself is not used afterwards.
                        string version = binaryReader.ReadString(); //read the version of the bin file
                        int tempInt = binaryReader.ReadInt32();
                        // If the count is zero or negative, nothing is added.
                        if (tempInt > 0)
                        {
                            for (int i = 0; i < tempInt; i++)
                            {
                                int tempKeyLength = binaryReader.ReadInt32();
                                // The Int32 prefix gives the exact key size, so the FilePosition
                                // bytes that follow are read from the right place.
                                T tempKey = DeserializeKey<T>(binaryReader.ReadBytes(tempKeyLength));
                                if (tempKey != null)
                                {
                                    FilePosition tempFilePosition = new FilePosition();
                                    tempFilePosition.Deserialize(binaryReader);
                                    // Only the first occurrence of a key is stored; later
                                    // duplicates are dropped.
                                    if (!toReturn.ContainsKey(tempKey))
                                    {
                                        toReturn.Add(tempKey, tempFilePosition);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return toReturn;
        }

        private T DeserializeKey<T>(byte[] array)
        {
            // The provider handles the key only when present and when CanProcessType returns true
            // for T.
            if (_serializationProvider != null && _serializationProvider.CanProcessType(typeof(T)))
            {
                return _serializationProvider.Deserialize<T>(array, VERSION);
            }
            using (MemoryStream memoryStream = new MemoryStream(array))
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                // Convert.ChangeType coerces the BinaryFormatter result to T, for example an Int32
                // to Int64 when T is long.
                return (T)System.Convert.ChangeType(binaryFormatter.Deserialize(memoryStream), typeof(T));
            }
        }
    }
}

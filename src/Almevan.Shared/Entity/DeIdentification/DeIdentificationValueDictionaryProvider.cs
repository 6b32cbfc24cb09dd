/*
 * Converts two de-identification types to byte arrays and reads them back through
 * DeIdentificationValueDictionaryProviderReaderUtil with a version string. CanProcessType accepts
 * either type or a subclass. Serialize and Deserialize, however, pick a path only by an exact
 * match on the type argument T and throw ArgumentException for any other T. Both writers put a
 * count before each collection and encrypt sensitive strings one at a time, each preceded by its
 * own freshly generated IV, so the reader must consume fields in exactly this order. A null input
 * yields an empty array.
 */
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Almevan.Shared.Entity.DeIdentification
{
    public class DeIdentificationValueDictionaryProvider : IPersistentSerializationProvider
    {
        /// <summary>
        /// Uses IsAssignableFrom, so derived types also pass, unlike the exact type comparisons in
        /// Serialize and Deserialize.
        /// </summary>
        public bool CanProcessType(Type type)
        {
            var types = new List<Type>();
            types.Add(typeof(DeIdentificationValueDictionary));
            types.Add(typeof(DeIdentificationFieldGroupIdentifierBase));

            foreach (var item in types)
            {
                if (item.IsAssignableFrom(type))
                {
                    return true;
                }
            }

            return false;
        }

        public byte[] Serialize<T>(T value)
        {
            if (typeof(T) == typeof(DeIdentificationValueDictionary))
            {
                return SerializeDictionary(value as DeIdentificationValueDictionary);
            }
            else if (typeof(T) == typeof(DeIdentificationFieldGroupIdentifierBase))
            {
                return SerializeGroupIdentifier(value as DeIdentificationFieldGroupIdentifierBase);
            }
            else
            {
                throw new ArgumentException($"Unhandled type: '{typeof(T).ToString()}'");
            }
        }

        public T Deserialize<T>(byte[] byteArray, string version)
        {
            if (typeof(T) == typeof(DeIdentificationValueDictionary))
            {
                // Casts the reader's result to T; the version is passed through so the reader can
                // choose how to read the bytes.
                return (T) Convert.ChangeType(DeserializeDictionary(byteArray, version), typeof(T));
            }
            else if (typeof(T) == typeof(DeIdentificationFieldGroupIdentifierBase))
            {
                return (T) Convert.ChangeType(DeserializeGroupIdentifier(byteArray, version), typeof(T));
            }
            else
            {
                throw new ArgumentException($"Unhandled type: '{typeof(T).ToString()}'");
            }
        }

        /// <summary>
        /// Layout: correspondence count, then for each entry its key, its inner count, and per
        /// inner pair an IV, the encrypted inner key and the plain value; after that the values
        /// count, and for each entry its key, its count and each value as a string.
        /// </summary>
        private static byte[] SerializeDictionary(DeIdentificationValueDictionary dictionary)
        {
            using (var ms = new MemoryStream())
            {
                if (dictionary != null)
                {
                    using (var writer = new BinaryWriter(ms))
                    {
                        writer.Write(dictionary.Correspondances.Count);

                        foreach (var kp in dictionary.Correspondances)
                        {
                            writer.Write(kp.Key);
                            writer.Write(kp.Value.Count);

                            foreach (var c in kp.Value)
                            {
                                // A new IV per entry means equal plaintexts produce different
                                // ciphertexts, so the IV is written just before its ciphertext for
                                // decryption.
                                var iv = new AES128Encryption().GenerateIV();
                                var encryptedValue = new AES128Encryption().EncryptData(c.Key, iv);

                                writer.Write(iv);
                                writer.Write(encryptedValue);
                                writer.Write(c.Value);
                            }
                        }

                        writer.Write(dictionary.Values.Count);

                        foreach (var kp in dictionary.Values)
                        {
                            writer.Write(kp.Key);
                            writer.Write(kp.Value.Count);

                            foreach (var v in kp.Value)
                            {
                                // A null value is written as an empty string, so null and empty
                                // read back the same.
                                writer.Write(v != null ? v.ToString() : string.Empty);
                            }
                        }
                        writer.Flush();
                    }
                }

                // MemoryStream.ToArray still works after the BinaryWriter has disposed the stream,
                // and it returns an empty array when nothing was written.
                return ms.ToArray();
            }
        }

        private static DeIdentificationValueDictionary DeserializeDictionary(byte[] array, string version)
            => DeIdentificationValueDictionaryProviderReaderUtil.DeserializeValue(array, version);

        /// <summary>
        /// Layout: identifier count, then per identifier its name, the processed value count and,
        /// per value, an IV and the encrypted value; original values and field indexes are not
        /// written.
        /// </summary>
        private static byte[] SerializeGroupIdentifier(DeIdentificationFieldGroupIdentifierBase groupIdentifier)
        {
            using (var ms = new MemoryStream())
            {
                if (groupIdentifier != null)
                {
                    using (var writer = new BinaryWriter(ms))
                    {
                        writer.Write(groupIdentifier.Identifiers != null ? groupIdentifier.Identifiers.Count : 0);
                        
                        if (groupIdentifier.Identifiers != null)
                        {
                            foreach (var item in groupIdentifier.Identifiers)
                            {
                                writer.Write(item.Name);
                                writer.Write(item.ProcessedValues.Count);

                                foreach (var value in item.ProcessedValues)
                                {
                                    // Each processed value gets its own IV, which is written ahead
                                    // of the ciphertext as in SerializeDictionary.
                                    var iv = new AES128Encryption().GenerateIV();
                                    var encryptedValue = new AES128Encryption().EncryptData(value, iv);

                                    writer.Write(iv);
                                    writer.Write(encryptedValue);
                                }
                            }
                        }
                        
                        writer.Flush();
                    }
                }

                return ms.ToArray();
            }
        }

        private static DeIdentificationFieldGroupIdentifierBase DeserializeGroupIdentifier(byte[] array, string version)
            => DeIdentificationValueDictionaryProviderReaderUtil.DeserializeIdentifier(array, version);
    }
}

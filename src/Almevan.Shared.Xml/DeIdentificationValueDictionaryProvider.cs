/*
 * Turns the two de-identification state types into bytes and back for a persistent serialization
 * provider. Serialize picks a writer by the compile-time type T and emits a binary layout of Int32
 * counts and length-prefixed strings. In that layout, original values and processed values go
 * through EncryptionService.AES128Encryption with a fresh IV each. Deserialize hands the bytes and
 * a caller-supplied version string to DeIdentificationValueDictionaryProviderReaderUtil, because
 * the bytes carry no version marker. The layout written here is the one the v2 reader expects.
 */
using System.Collections.Generic;
using Almevan.Line.Business.Core.Subsystems.EncryptionService;
using System.IO;
using System.Linq;

namespace Almevan.Shared.Xml
{
    public class DeIdentificationValueDictionaryProvider : IPersistentSerializationProvider
    {
        /// <summary>
        /// Accepts exactly these two types; a subclass does not match, because List.Contains
        /// compares the Type objects by equality.
        /// </summary>
        public bool CanProcessType(System.Type type)
        {
            var types = new List<System.Type>
            {
                typeof(DeIdentificationValueDictionary),
                typeof(DeIdentificationFieldGroupIdentifier)
            };

            return types.Contains(type);
        }

        public byte[] Serialize<T>(T value)
        {
            // Dispatch is on typeof(T), not on the runtime type, so a value passed as object or as
            // a subclass reaches the ArgumentException.
            if (typeof(T) == typeof(DeIdentificationValueDictionary))
            {
                return SerializeDictionary(value as DeIdentificationValueDictionary);
            }
            else if (typeof(T) == typeof(DeIdentificationFieldGroupIdentifier))
            {
                return SerializeGroupIdentifier(value as DeIdentificationFieldGroupIdentifier);
            }

            throw new System.ArgumentException(string.Format("Unhandled type: '{0}'", typeof(T).ToString()));
        }

        public T Deserialize<T>(byte[] byteArray, string version)
        {
            if (typeof(T) == typeof(DeIdentificationValueDictionary))
            {
                return (T)System.Convert.ChangeType(DeserializeDictionary(byteArray, version), typeof(T));
            }
            else if (typeof(T) == typeof(DeIdentificationFieldGroupIdentifier))
            {
                return (T)System.Convert.ChangeType(DeserializeGroupIdentifier(byteArray, version), typeof(T));
            }

            throw new System.ArgumentException(string.Format("Unhandled type: '{0}'", typeof(T).ToString()));
        }

        /// <summary>
        /// Layout: an Int32 count of Correspondances, then per variable its name and an Int32 entry
        /// count, then per entry an IV string, the encrypted original value and the Int32 index.
        /// Next comes an Int32 count of Values, then per variable its name, an Int32 count and each
        /// value as a string.
        /// </summary>
        private static byte[] SerializeDictionary(DeIdentificationValueDictionary dictionary)
        {
            var memoryStream = new MemoryStream();
            // A null dictionary yields an empty array rather than null.
            if (dictionary == null)
            {
                return memoryStream.ToArray();
            }

            using (var writer = new BinaryWriter(memoryStream))
            {
                writer.Write(dictionary.Correspondances.Count);
                foreach (var key in dictionary.Correspondances)
                {
                    writer.Write(key.Key);
                    writer.Write(key.Value.Count);
                    foreach (var value in key.Value)
                    {
                        // A new IV per entry makes equal original values produce different
                        // ciphertext; the IV is written first so the reader can pair it with the
                        // next string.
                        string iv = EncryptionService.AES128Encryption.GenerateIV();
                        string eValue = EncryptionService.AES128Encryption.EncryptData(value.Key, iv);
                        writer.Write(iv);
                        writer.Write(eValue);
                        writer.Write(value.Value);
                    }
                }

                writer.Write(dictionary.Values.Count);
                foreach (var key in dictionary.Values)
                {
                    writer.Write(key.Key);
                    writer.Write(key.Value.Count);
                    foreach (var value in key.Value)
                    {
                        // Values are stored through ToString, with null stored as an empty string,
                        // so after a round trip every value comes back as a string.
                        writer.Write((value != null) ? value.ToString() : string.Empty);
                    }
                }

                writer.Flush();
            }

            // ToArray is read after the writer has closed the stream; MemoryStream.ToArray still
            // works on a closed stream.
            return memoryStream.ToArray();
        }

        private static DeIdentificationValueDictionary DeserializeDictionary(byte[] array, string version)
        {
            return DeIdentificationValueDictionaryProviderReaderUtil.DeserializeValue(array, version);
        }

        /// <summary>
        /// Layout: an Int32 identifier count, which is zero when Identifiers is null, then per
        /// identifier its XPath and an Int32 count of processed values, then an IV and an encrypted
        /// value for each processed value.
        /// </summary>
        private static byte[] SerializeGroupIdentifier(DeIdentificationFieldGroupIdentifier groupIdentifier)
        {
            var memoryStream = new MemoryStream();
            if (groupIdentifier == null)
            {
                return memoryStream.ToArray();
            }

            using (var writer = new BinaryWriter(memoryStream))
            {
                writer.Write(groupIdentifier.Identifiers != null ? groupIdentifier.Identifiers.Count : 0);
                if (groupIdentifier.Identifiers != null)
                {
                    foreach (var identifier in groupIdentifier.Identifiers)
                    {
                        writer.Write(identifier.XPath);
                        writer.Write(identifier.ProcessedValues.Count);
                        foreach (var value in identifier.ProcessedValues)
                        {
                            string iv = EncryptionService.AES128Encryption.GenerateIV();
                            string eValue = EncryptionService.AES128Encryption.EncryptData(value, iv);
                            writer.Write(iv);
                            writer.Write(eValue);
                        }
                    }
                }

                writer.Flush();
            }

            return memoryStream.ToArray();
        }

        private static DeIdentificationFieldGroupIdentifier DeserializeGroupIdentifier(byte[] array, string version)
        {
            return DeIdentificationValueDictionaryProviderReaderUtil.DeserializeIdentifier(array, version);
        }
    }
}

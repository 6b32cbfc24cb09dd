/*
 * Rebuilds DeIdentificationFieldGroupIdentifier and DeIdentificationValueDictionary instances from
 * the binary layout, in two versions. Both read Int32 counts and length-prefixed strings in the
 * order they were written, and both return null for a null array. They differ only in how
 * correspondence keys and processed values are stored. v1 reads them as plain strings, while v2
 * reads an IV string and an encrypted string and decrypts them with
 * EncryptionService.AES128Encryption. The Values section is plain strings in both.
 */
using System.Collections.Generic;
using System.IO;
using Almevan.Line.Business.Core.Subsystems.EncryptionService;

namespace Almevan.Shared.Xml
{
    public class DeIdentificationValueDictionaryProviderReader_v1 : IDeIdentificationValueDictionaryProviderReader
    {
        public DeIdentificationFieldGroupIdentifier DeserializeIdentifier(byte[] byteArray)
        {
            if (byteArray == null)
            {
                return null;
            }

            // The stream and the reader are both disposed when the method returns, including when
            // an exception is thrown.
            using (var memoryStream = new MemoryStream(byteArray))
            using (var reader = new BinaryReader(memoryStream))
            {
                var groupIdentifier = new DeIdentificationFieldGroupIdentifier();
                // A truncated array makes the next ReadInt32 or ReadString throw
                // EndOfStreamException.
                var fieldCount = reader.ReadInt32();
                for (int i = 0; i < fieldCount; i++)
                {
                    var fieldIdentifier = new DeIdentificationFieldIdentifier();
                    // Only the XPath is restored, inside a new DeIdentificationField; no other
                    // field data is stored in the bytes.
                    fieldIdentifier.Field = new DeIdentificationField
                    {
                        XPath = reader.ReadString()
                    };

                    int processedValueCount = reader.ReadInt32();
                    // A zero or negative count reads no values.
                    if (processedValueCount > 0)
                    {
                        for (int j = 0; j < processedValueCount; j++)
                        {
                            fieldIdentifier.ProcessedValues.Add(reader.ReadString());
                        }
                    }

                    groupIdentifier.Identifiers.Add(fieldIdentifier);
                }

                return groupIdentifier;
            }
        }

        public DeIdentificationValueDictionary DeserializeValue(byte[] byteArray)
        {
            if (byteArray == null)
            {
                return null;
            }

            using (var memoryStream = new MemoryStream(byteArray))
            using (var reader = new BinaryReader(memoryStream))
            {
                // The result has no counter map, so its first ContainsValue call rewinds
                // sequential reads to index 0.
                var dictionary = new DeIdentificationValueDictionary();
                var correspondancesCount = reader.ReadInt32();
                // Counts double as capacities, so a negative count makes the Dictionary or List
                // constructor throw ArgumentOutOfRangeException.
                dictionary.Correspondances = new Dictionary<string, Dictionary<string, int>>(correspondancesCount);
                for (int i = 0; i < correspondancesCount; i++)
                {
                    var correspondancesKey = reader.ReadString();
                    var correspondancesValue = reader.ReadInt32();
                    var correspondance = new Dictionary<string, int>(correspondancesValue);
                    for (int j = 0; j < correspondancesValue; j++)
                    {
                        // Arguments are evaluated left to right, so the key string is read before
                        // its Int32 index, matching the written order. A repeated key makes Add
                        // throw ArgumentException.
                        correspondance.Add(reader.ReadString(), reader.ReadInt32());
                    }

                    dictionary.Correspondances.Add(correspondancesKey, correspondance);
                }

                // The count variable is reused for the Values section, which follows the
                // Correspondances section.
                correspondancesCount = reader.ReadInt32();
                dictionary.Values = new Dictionary<string, List<object>>(correspondancesCount);
                for (int m = 0; m < correspondancesCount; m++)
                {
                    var valuesKey = reader.ReadString();
                    var valuesValue = reader.ReadInt32();
                    var values = new List<object>(valuesValue);
                    for (int n = 0; n < valuesValue; n++)
                    {
                        // Values come back as strings, whatever type they had before serializing.
                        values.Add(reader.ReadString());
                    }
                    
                    // A repeated variable name makes Add throw ArgumentException.
                    dictionary.Values.Add(valuesKey, values);
                }

                return dictionary;
            }
        }
    }

    /// <summary>
    /// Reads the layout that DeIdentificationValueDictionaryProvider writes.
    /// </summary>
    public class DeIdentificationValueDictionaryProviderReader_v2 : IDeIdentificationValueDictionaryProviderReader
    {
        public DeIdentificationFieldGroupIdentifier DeserializeIdentifier(byte[] byteArray)
        {
            if (byteArray == null)
            {
                return null;
            }

            using (var memoryStream = new MemoryStream(byteArray))
            using (var reader = new BinaryReader(memoryStream))
            {
                var groupIdentifier = new DeIdentificationFieldGroupIdentifier();
                var fieldCount = reader.ReadInt32();
                for (int i = 0; i < fieldCount; i++)
                {
                    var fieldIdentifier = new DeIdentificationFieldIdentifier();
                    fieldIdentifier.Field = new DeIdentificationField
                    {
                        XPath = reader.ReadString()
                    };

                    int processedValueCount = reader.ReadInt32();
                    if (processedValueCount > 0)
                    {
                        for (int j = 0; j < processedValueCount; j++)
                        {
                            // Each processed value is stored as an IV followed by its ciphertext,
                            // the order in which the provider writes them.
                            string iv = reader.ReadString();
                            string eValue = reader.ReadString();
                            string value = EncryptionService.AES128Encryption.DecryptData(eValue, iv);
                            fieldIdentifier.ProcessedValues.Add(value);
                        }
                    }

                    groupIdentifier.Identifiers.Add(fieldIdentifier);
                }

                return groupIdentifier;
            }
        }

        /// <summary>
        /// The section order is the same as in v1: all Correspondances first, then all Values, each
        /// section prefixed by its Int32 count.
        /// </summary>
        public DeIdentificationValueDictionary DeserializeValue(byte[] byteArray)
        {
            if (byteArray == null)
            {
                return null;
            }

            using (var memoryStream = new MemoryStream(byteArray))
            using (var reader = new BinaryReader(memoryStream))
            {
                var dictionary = new DeIdentificationValueDictionary();
                var correspondancesCount = reader.ReadInt32();
                dictionary.Correspondances = new Dictionary<string, Dictionary<string, int>>(correspondancesCount);
                for (int i = 0; i < correspondancesCount; i++)
                {
                    var correspondancesKey = reader.ReadString();
                    var correspondancesValue = reader.ReadInt32();
                    var correspondance = new Dictionary<string, int>(correspondancesValue);
                    for (int j = 0; j < correspondancesValue; j++)
                    {
                        // The IV comes first, then the encrypted original value, then the Int32
                        // index, matching the provider's write order. The decrypted text becomes
                        // the key, so lookups by original value work as they did before
                        // serializing.
                        string iv = reader.ReadString();
                        string eKey = reader.ReadString();
                        string key = EncryptionService.AES128Encryption.DecryptData(eKey, iv);
                        correspondance.Add(key, reader.ReadInt32());
                    }

                    dictionary.Correspondances.Add(correspondancesKey, correspondance);
                }

                correspondancesCount = reader.ReadInt32();
                dictionary.Values = new Dictionary<string, List<object>>(correspondancesCount);
                for (int m = 0; m < correspondancesCount; m++)
                {
                    var valuesKey = reader.ReadString();
                    var valuesValue = reader.ReadInt32();
                    var values = new List<object>(valuesValue);
                    for (int n = 0; n < valuesValue; n++)
                    {
                        // Values were written unencrypted, so they are read straight back.
                        values.Add(reader.ReadString());
                    }

                    dictionary.Values.Add(valuesKey, values);
                }

                return dictionary;
            }
        }
    }
}

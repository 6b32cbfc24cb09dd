/*
 * Converts DeIdentificationValueDictionary and DeIdentificationFieldGroupIdentifier to and from
 * byte arrays. Serialize chooses a writer by the generic type T. Deserialize passes the bytes and
 * a version string to DeIdentificationValueDictionaryProviderReaderUtil. The writers here emit the
 * layout the v2 reader expects: each original or processed value is encrypted with its own IV,
 * while replacement values are stored as plain strings.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Almevan.Shared.HL7
{
	public class DeIdentificationValueDictionaryProvider : IPersistentSerializationProvider
	{
		/// <summary>
		/// Only these two exact types are accepted; subclasses do not match.
		/// </summary>
		public bool CanProcessType(Type type)
		{
			if (new List<Type>()
				{
					typeof(DeIdentificationValueDictionary),
					typeof(DeIdentificationFieldGroupIdentifier)
				}
			.Contains(type))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// The dispatch uses the declared T, not the runtime type, so a dictionary passed as object
		/// throws ArgumentException.
		/// </summary>
		public byte[] Serialize<T>(T value)
		{
			if (typeof(T) == typeof(DeIdentificationValueDictionary))
			{
				return SerializeDictionary(value as DeIdentificationValueDictionary);
			}
			else if (typeof(T) == typeof(DeIdentificationFieldGroupIdentifier))
			{
				return SerializeGroupIdentifier(value as DeIdentificationFieldGroupIdentifier);
			}
			throw new ArgumentException(string.Format("Unhandled type: '{0}'", typeof(T).ToString()));
		}

		public T Deserialize<T>(byte[] byteArray, string version)
		{
			if (typeof(T) == typeof(DeIdentificationValueDictionary))
			{
				return (T)Convert.ChangeType(DeserializeDictionary(byteArray, version), typeof(T));
			}
			else if (typeof(T) == typeof(DeIdentificationFieldGroupIdentifier))
			{
				return (T)Convert.ChangeType(DeserializeGroupIdentifier(byteArray, version), typeof(T));
			}
			throw new ArgumentException(string.Format("Unhandled type: '{0}'", typeof(T).ToString()));
		}

		#region De-ID Dictionary Serialization
		/// <summary>
		/// Layout: the correspondence count, then for each variable its name, its entry count, and
		/// per entry the IV, the encrypted original value and the int index. Then the values count,
		/// and for each variable its name, its count and each value as a string. A null dictionary
		/// yields an empty array.
		/// </summary>
		private static byte[] SerializeDictionary(DeIdentificationValueDictionary dictionary)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				if (dictionary != null)
				{
					using (BinaryWriter writer = new BinaryWriter(stream))
					{
						// correspondances
						writer.Write(dictionary.Correspondances.Count);
						foreach (var variableValue in dictionary.Correspondances)
						{
							writer.Write(variableValue.Key);
							writer.Write(variableValue.Value.Count);
							foreach (var idx in variableValue.Value)
							{
								// A fresh IV is written before each ciphertext. The v2 reader
								// reads the IV, then the ciphertext, then the index, so this order
								// must not change.
								string iv = EncryptionService.AES128Encryption.GenerateIV();
								string encrypted = EncryptionService.AES128Encryption.EncryptData(idx.Key, iv);
								writer.Write(iv);
								writer.Write(encrypted);
								writer.Write(idx.Value);
							}
						}

						// values
						writer.Write(dictionary.Values.Count);
						foreach (var variableValue in dictionary.Values)
						{
							writer.Write(variableValue.Key);
							writer.Write(variableValue.Value.Count);
							foreach (var val in variableValue.Value)
							{
								// Values are stored through ToString, so non-string objects come
								// back as strings, and null comes back as an empty string.
								writer.Write(val != null ? val.ToString() : string.Empty);
							}
						}

						writer.Flush();
					}
				}
				// Disposing the BinaryWriter closes the stream, but MemoryStream.ToArray still
				// works on a closed stream.
				return stream.ToArray();
			}
		}

		private static DeIdentificationValueDictionary DeserializeDictionary(byte[] array, string version)
		{
			return DeIdentificationValueDictionaryProviderReaderUtil.DeserializeValue(array, version);
		}
		#endregion

		#region De-ID Group Identifier Serialization
		/// <summary>
		/// Layout: the identifier count (0 when the list is null), then for each identifier its
		/// Segment, Field, Component and SubComponent. These are followed by the processed-value
		/// count and an IV and ciphertext per value.
		/// </summary>
		private static byte[] SerializeGroupIdentifier(DeIdentificationFieldGroupIdentifier groupIdentifier)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				if (groupIdentifier != null)
				{
					using (BinaryWriter writer = new BinaryWriter(stream))
					{
						writer.Write(groupIdentifier.Identifiers != null ? groupIdentifier.Identifiers.Count : 0);
						if (groupIdentifier.Identifiers != null)
						{
							foreach (var identifier in groupIdentifier.Identifiers)
							{
								// BinaryWriter.Write(string) throws ArgumentNullException on null,
								// so Segment must be set.
								writer.Write(identifier.Segment);
								writer.Write(identifier.Field);
								writer.Write(identifier.Component);
								writer.Write(identifier.SubComponent);

								writer.Write(identifier.ProcessedValues.Count);
								foreach (var value in identifier.ProcessedValues)
								{
									string iv = EncryptionService.AES128Encryption.GenerateIV();
									string encrypted = EncryptionService.AES128Encryption.EncryptData(value, iv);
									writer.Write(iv);
									writer.Write(encrypted);
								}
							}
						}
						writer.Flush();
					}
				}
				return stream.ToArray();
			}
		}

		private static DeIdentificationFieldGroupIdentifier DeserializeGroupIdentifier(byte[] array, string version)
		{
			return DeIdentificationValueDictionaryProviderReaderUtil.DeserializeIdentifier(array, version);
		}
		#endregion
	}
}

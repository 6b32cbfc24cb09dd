/*
 * Rebuilds two de-identification structures from a binary layout of 32-bit counts and
 * length-prefixed strings, read with BinaryReader. DeserializeIdentifier reads a list of field
 * names, each with its decrypted processed values. DeserializeValue reads a name-keyed map of
 * decrypted value to integer, then a name-keyed map of plain string lists. Every encrypted string
 * is stored as a salt followed by its ciphertext. No markers separate sections, so reads must
 * follow the writer's order exactly; truncated input makes BinaryReader throw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Almevan.Shared.Entity.DeIdentification;

namespace Almevan.Shared
{
	/// <summary>
	/// Represents an xml (de-)serializer to support the v3 version of the de-identification value dictionary.
	/// </summary>
	public class DeIdentificationValueDictionaryProviderReader_v3 : IDeIdentificationValueDictionaryProviderReader
	{
		#region Methods
		/// <summary>
		/// Deserializes the specified DeIdentification identifier from a byte array.
		/// </summary>
		/// <param name="byteArray">Byte array that contains the DeIdentification identifier data.</param>
		/// <returns>DeIdentification identifier.</returns>
		public DeIdentificationFieldGroupIdentifierBase DeserializeIdentifier(byte[] byteArray)
		{
			// A null array yields null rather than an empty result.
			if (byteArray != null)
			{
				using (MemoryStream memoryStream = new MemoryStream(byteArray))
				{
					using (BinaryReader binaryReader = new BinaryReader(memoryStream))
					{
						DeIdentificationFieldGroupIdentifierBase nullValueDictionary = new DeIdentificationFieldGroupIdentifierBase();
						// Layout: field count, then per field its name, a value count and that
						// many salt/cipher pairs; e.g. count 1, name "A", count 2 gives one
						// identifier with two processed values.
						int identifierCount = binaryReader.ReadInt32();
						for (int i = 0; i < identifierCount; i++)
						{
							DeIdentificationFieldIdentifierBase identifier = new DeIdentificationFieldIdentifierBase()
							{
								DeIdentificationField = new DeIdentificationFieldBase()
								{
									Name = binaryReader.ReadString()
								}
							};
							int processedValueCount = binaryReader.ReadInt32();
							// A zero or negative count adds no values and reads nothing further
							// for this field.
							if (processedValueCount > 0)
							{
								for (int j = 0; j < processedValueCount; j++)
								{
									var salt = binaryReader.ReadString();
									string val = binaryReader.ReadString();
									// The salt is read first because it precedes the ciphertext in
									// the stream.
									identifier.ProcessedValues.Add(new AES128Encryption().DecryptData(val, salt));
								}
							}

							nullValueDictionary.Identifiers.Add(identifier);
						}

						return nullValueDictionary;
					}
				}
			}
			return null;
		}
		/// <summary>
		/// Deserializes the specified DeIdentification value dictionary from a byte array.
		/// </summary>
		/// <param name="byteArray">Byte array that contains the DeIdentification value dictionary data.</param>
		/// <returns>DeIdentification value dictionary.</returns>
		public DeIdentificationValueDictionary DeserializeValue(byte[] byteArray)
		{
			if (byteArray != null)
			{
				using (MemoryStream memoryStream = new MemoryStream(byteArray))
				{
					using (BinaryReader binaryReader = new BinaryReader(memoryStream))
					{
						DeIdentificationValueDictionary dictionary = new DeIdentificationValueDictionary();
						// Number of fields in the correspondence section; a negative count makes
						// the Dictionary constructor throw ArgumentOutOfRangeException.
						int level = binaryReader.ReadInt32();
						dictionary.Correspondances = new Dictionary<string, Dictionary<string, int>>(level);
						for (int i = 0; i < level; i++)
						{
							String name = binaryReader.ReadString();
							int countReplacedValue = binaryReader.ReadInt32();
							Dictionary<string, int> correspondances = new Dictionary<string, int>(countReplacedValue);
							for (int j = 0; j < countReplacedValue; j++)
							{
								var salt = binaryReader.ReadString();
								string val = binaryReader.ReadString();
								// Arguments evaluate left to right, so the integer is read after
								// the salt and ciphertext, matching the stream order; a duplicate
								// decrypted value makes Add throw.
								correspondances.Add(new AES128Encryption().DecryptData(val, salt), binaryReader.ReadInt32());
							}

							// A repeated field name throws ArgumentException.
							dictionary.Correspondances.Add(name, correspondances);
						}

						// The values section starts right after the last correspondence entry, and
						// the variable is reused for its field count.
						level = binaryReader.ReadInt32();
						dictionary.Values = new Dictionary<string, List<object>>(level);
						for (int i = 0; i < level; i++)
						{
							String name = binaryReader.ReadString();
							int countValue = binaryReader.ReadInt32();
							List<object> values = new List<object>(countValue);
							for (int j = 0; j < countValue; j++)
							{
								// Values in this section are stored as plain strings, not
								// decrypted.
								values.Add(binaryReader.ReadString());
							}

							dictionary.Values.Add(name, values);
						}

						return dictionary;
					}
				}
			}
			return null;
		}
		#endregion Methods
	}
}

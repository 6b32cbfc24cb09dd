/*
 * Reads the binary layout in which original values and processed values are stored as plain
 * length-prefixed strings with no IV. A null array returns null. A truncated array makes
 * BinaryReader throw EndOfStreamException. Apart from the missing IV strings, the order of fields
 * matches what the provider writes, so bytes written in the encrypted layout cannot be read by
 * this reader.
 */
using System.Collections.Generic;
using System.IO;

namespace Almevan.Shared.HL7
{
	public class DeIdentificationValueDictionaryProviderReader_v1 : IDeIdentificationValueDictionaryProviderReader
	{
		public DeIdentificationFieldGroupIdentifier DeserializeIdentifier(byte[] byteArray)
		{
			if (byteArray != null)
			{
				using (MemoryStream stream = new MemoryStream(byteArray))
				using (BinaryReader reader = new BinaryReader(stream))
				{
					DeIdentificationFieldGroupIdentifier groupIdentifier = new DeIdentificationFieldGroupIdentifier();

					int identifierCount = reader.ReadInt32();
					for (int i = 0; i < identifierCount; i++)
					{
						// The position numbers go into a new DeIdentificationField held by the
						// identifier.
						DeIdentificationFieldIdentifier identifier = new DeIdentificationFieldIdentifier();
						identifier.DeIdentificationField = new DeIdentificationField();
						identifier.DeIdentificationField.Segment = reader.ReadString();
						identifier.DeIdentificationField.Field = reader.ReadInt32();
						identifier.DeIdentificationField.Component = reader.ReadInt32();
						identifier.DeIdentificationField.SubComponent = reader.ReadInt32();

						int processedValueCount = reader.ReadInt32();
						// A zero or negative count adds no processed values.
						if (processedValueCount > 0)
						{
							for (int k = 0; k < processedValueCount; k++)
							{
								identifier.ProcessedValues.Add(reader.ReadString());
							}
						}

						groupIdentifier.Identifiers.Add(identifier);
					}
					return groupIdentifier;
				}
			}
			return null;
		}

		public DeIdentificationValueDictionary DeserializeValue(byte[] byteArray)
		{
			if (byteArray != null)
			{
				using (MemoryStream stream = new MemoryStream(byteArray))
				using (BinaryReader reader = new BinaryReader(stream))
				{
					DeIdentificationValueDictionary dictionary = new DeIdentificationValueDictionary();

					int count = reader.ReadInt32();
					// The stored count is used as the capacity; a negative count makes the
					// Dictionary constructor throw ArgumentOutOfRangeException.
					dictionary.Correspondances = new Dictionary<string, Dictionary<string, int>>(count);
					for (int i = 0; i < count; i++)
					{
						string variableName = reader.ReadString();

						int correspondanceCount = reader.ReadInt32();
						Dictionary<string, int> correspondances = new Dictionary<string, int>(correspondanceCount);
						for (int j = 0; j < correspondanceCount; j++)
						{
							// C# evaluates arguments left to right, so the key string is read
							// before the int index, matching the layout. A repeated key throws
							// ArgumentException.
							correspondances.Add(reader.ReadString(), reader.ReadInt32());
						}
						dictionary.Correspondances.Add(variableName, correspondances);
					}

					count = reader.ReadInt32();
					dictionary.Values = new Dictionary<string, List<object>>(count);
					for (int i = 0; i < count; i++)
					{
						string variableName = reader.ReadString();

						int valueCount = reader.ReadInt32();
						List<object> values = new List<object>(valueCount);
						for (int j = 0; j < valueCount; j++)
						{
							// Values come back as strings whatever type they had before
							// serialization.
							values.Add(reader.ReadString());
						}
						dictionary.Values.Add(variableName, values);
					}
					return dictionary;
				}
			}
			return null;
		}
	}
}

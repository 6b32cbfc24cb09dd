/*
 * Chooses a binary reader by version string: "v1" reads plain strings, and "v2" reads IV-prefixed
 * encrypted strings.
 */
using System;

namespace Almevan.Shared.HL7
{
	public class DeIdentificationValueDictionaryProviderReaderUtil
	{
		public static DeIdentificationFieldGroupIdentifier DeserializeIdentifier(byte[] byteArray, string version)
		{
			return GetReader(version).DeserializeIdentifier(byteArray);
		}

		public static DeIdentificationValueDictionary DeserializeValue(byte[] byteArray, string version)
		{
			return GetReader(version).DeserializeValue(byteArray);
		}

		/// <summary>
		/// The match is exact and case-sensitive, so "V2", null or any unlisted version throws. A
		/// new reader is created on each call.
		/// </summary>
		private static IDeIdentificationValueDictionaryProviderReader GetReader(string version)
		{
			switch (version)
			{
				case "v1":
					{
						return new DeIdentificationValueDictionaryProviderReader_v1();
					}

				case "v2":
					{
						return new DeIdentificationValueDictionaryProviderReader_v2();
					}

				default:
					{
						throw new Exception($"Cannot get de-identification value reader. Version '{version}' not supported.");
					}
			}
		}
	}
}

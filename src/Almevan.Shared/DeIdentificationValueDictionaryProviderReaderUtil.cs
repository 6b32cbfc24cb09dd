using System;

using Almevan.Shared.Entity.DeIdentification;
using Almevan.Shared.Exceptions;

namespace Almevan.Shared
{
	/// <summary>
	/// Represents an utility that provides the xml (de-)serializer to support multiple version of the de-identification value dictionary.
	/// </summary>
	public class DeIdentificationValueDictionaryProviderReaderUtil
	{
		#region Methods
		/// <summary>
		/// Deserializes the specified DeIdentificationFieldGroupIdentifier from the byte array.
		/// </summary>
		/// <param name="byteArray">The byte array.</param>
		/// <param name="version">The version.</param>
		/// <returns>DeIdentificationFieldGroupIdentifier.</returns>
		public static DeIdentificationFieldGroupIdentifierBase DeserializeIdentifier(byte[] byteArray, string version)
		{
			return DeIdentificationValueDictionaryProviderReaderUtil.GetReader(version).DeserializeIdentifier(byteArray);
		}
		/// <summary>
		/// Deserializes the specified DeIdentificationValueDictionary from the byte array.
		/// </summary>
		/// <param name="byteArray">The byte array.</param>
		/// <param name="version">The version.</param>
		/// <returns>DeIdentificationValueDictionary.</returns>
		public static DeIdentificationValueDictionary DeserializeValue(byte[] byteArray, string version)
		{
			return DeIdentificationValueDictionaryProviderReaderUtil.GetReader(version).DeserializeValue(byteArray);
		}
		private static IDeIdentificationValueDictionaryProviderReader GetReader(string version)
		{
			switch (version)
			{
				case "v1":
				case "v2":
					throw new NotSupportedDeIdentificationValueDictionaryVersionException($"Version '{version}' of DeIdentification dictionary is not supported by this version.");
				case "v3":
					return new DeIdentificationValueDictionaryProviderReader_v3();
				default:
					throw new NotSupportedDeIdentificationValueDictionaryVersionException($"Cannot get de-identification value reader. Version '{version}' not supported.");
			}
		}
		#endregion Methods
	}
}

/*
 * Selects a reader by format version string and forwards the bytes to it.
 */
namespace Almevan.Shared.Xml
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
        /// Matching is exact and case-sensitive: only "v1" and "v2" are known, and any other
        /// string, null included, throws. A new reader, which holds no state, is made on each call.
        /// </summary>
        private static IDeIdentificationValueDictionaryProviderReader GetReader(string version)
        {
            switch (version)
            {
                case "v1":
                    return new DeIdentificationValueDictionaryProviderReader_v1();
                case "v2":
                    return new DeIdentificationValueDictionaryProviderReader_v2();
                default:
                    throw new System.Exception(string.Format("Cannot get de-identification value reader. Version '{0}' not supported.", version));
            }
        }
    }
}

/*
 * Contract for one format version's readers of both de-identification state types.
 */
namespace Almevan.Shared.Xml
{
    public interface IDeIdentificationValueDictionaryProviderReader
    {
        DeIdentificationFieldGroupIdentifier DeserializeIdentifier(byte[] byteArray);

        DeIdentificationValueDictionary DeserializeValue(byte[] byteArray);
    }
}

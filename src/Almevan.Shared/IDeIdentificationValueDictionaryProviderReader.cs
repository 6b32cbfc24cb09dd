/*
 * Turns stored byte arrays back into de-identification objects: either a field-group identifier or
 * a value dictionary.
 */
using Almevan.Shared.Entity.DeIdentification;

namespace Almevan.Shared
{
    public interface IDeIdentificationValueDictionaryProviderReader
    {
        DeIdentificationFieldGroupIdentifierBase DeserializeIdentifier(byte[] byteArray);

        DeIdentificationValueDictionary DeserializeValue(byte[] byteArray);
    }
}

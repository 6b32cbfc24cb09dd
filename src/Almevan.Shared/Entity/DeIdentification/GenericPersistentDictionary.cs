/*
 * Persistent dictionary keyed by field group identifiers, holding value dictionaries, with a
 * default file named "persist.dic" resolved by the base class.
 */
namespace Almevan.Shared.Entity.DeIdentification
{
    public class GenericPersistentDictionary : PersistentDictionary<DeIdentificationFieldGroupIdentifierBase, DeIdentificationValueDictionary>
    {
        private static string FILE_NAME = "persist.dic";

        public GenericPersistentDictionary(string completeFilename, PersistentDictionarySaveFrequency saveFrequency, IPersistentSerializationProvider serializationProvider)
            : base(completeFilename, saveFrequency, serializationProvider)
        {
        }

        public static string GetDefaultPath()
        {
            return GetCompleteFilePath(FILE_NAME);
        }
    }
}

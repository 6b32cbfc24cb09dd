/*
 * Fixes PersistentDictionary to DeIdentificationFieldGroupIdentifier keys and
 * DeIdentificationValueDictionary values, and passes the file name, save frequency and
 * serialization provider straight to the base constructor.
 */
using Almevan.Shared.Entity.DeIdentification;

namespace Almevan.Shared.Xml
{
    public class XmlPersistentDictionary : PersistentDictionary<DeIdentificationFieldGroupIdentifier, DeIdentificationValueDictionary> {

        public XmlPersistentDictionary(string completeFilename, PersistentDictionarySaveFrequency saveFrequency, IPersistentSerializationProvider serializationProvider) 
            : base(completeFilename, saveFrequency, serializationProvider) {}

        /// <summary>
        /// Resolves the fixed file name through the inherited GetCompleteFilePath.
        /// </summary>
        public static string GetDefaultPath() {
            return GetCompleteFilePath(FILE_NAME);
        }

        #region "Fields"

        static string FILE_NAME = "persist-xml.dic";

        #endregion

    }

}

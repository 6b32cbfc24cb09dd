/*
 * Supplies the XML context's store of processed elements, building a persistent dictionary at the
 * default XML path on first read.
 */
using System.Xml.Serialization;
using Almevan.Shared.Entity.DeIdentification;

namespace Almevan.Shared.Xml
{
    public class DeIdentificationContext : GenericDeIdentificationContext
    {
        public override PersistentDictionary<DeIdentificationFieldGroupIdentifierBase, DeIdentificationValueDictionary> ProcessedElements
        {
            get
            {
                // Built only on first read; assigning null through the setter makes the next read
                // build a new dictionary.
                if (_processedElements == null)
                {
                    _processedElements = new GenericPersistentDictionary(XmlPersistentDictionary.GetDefaultPath(),
                                                                         PersistentDictionarySaveFrequency.OnDispose,
                                                                         new DeIdentificationValueDictionaryProvider());
                }
                return _processedElements;
            }
            set { _processedElements = value; }
        }
    }
}

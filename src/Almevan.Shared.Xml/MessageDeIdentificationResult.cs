/*
 * Bundles a Message with the DeIdentifiedMessageElement entries found for it, plus a LocalFilename
 * that neither constructor sets. Elements is created lazily, so passing null to the constructor
 * still gives an empty list on read.
 */
using System.Collections.Generic;

namespace Almevan.Shared.Xml
{
    public class MessageDeIdentificationResult
    {
        private List<DeIdentifiedMessageElement> _elements;

        public MessageDeIdentificationResult()
        {
            
        }

        public MessageDeIdentificationResult(Message message, List<DeIdentifiedMessageElement> elements)
        {
            this.Message = message;
            this.Elements = elements;
        }

        public Message Message { get; set; }

        public string LocalFilename { get; set; }

        public List<DeIdentifiedMessageElement> Elements
        {
            get
            {
                if (_elements == null)
                {
                    _elements = new List<DeIdentifiedMessageElement>();
                }
                return _elements;
            }
            set { _elements = value; }
        }

        /// <summary>
        /// Reads the field directly, so the check does not allocate a list.
        /// </summary>
        public bool ContainsElement => _elements != null && Elements.Count > 0;
    }
}

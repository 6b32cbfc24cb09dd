/*
 * Describes one segment by name, identifier, long name and description, together with the field
 * links it contains.
 */
using System.Collections.Generic;

namespace Almevan.Connectors.HL7 
{
    public class BaseSegmentDefinition
    {
        private List<BaseFieldLink> _fieldReference;

        public string Name { get; set; }

        public string SegmentId { get; set; }

        public string LongName { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// The list is created empty on first read; after a null is set, the next read creates a
        /// new list.
        /// </summary>
        public List<BaseFieldLink> FieldReferences
        {
            get
            {
                if (_fieldReference == null)
                {
                    _fieldReference=new List<BaseFieldLink>();
                }
                return _fieldReference;
            }
            set { _fieldReference = value; }
        }

        public bool ContainsFieldReference
        {
            get { return _fieldReference != null && FieldReferences.Count > 0; }
        }
    }
}

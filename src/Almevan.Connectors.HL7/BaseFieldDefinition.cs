/*
 * Describes one field definition by name, data type, length, table and description, together with
 * the field links it refers to.
 */
using System.Collections.Generic;


namespace Almevan.Connectors.HL7 
{
    public class BaseFieldDefinition
    {
        private List<BaseFieldLink> _fieldReference;

        public BaseBasicDataType BasicType { get; set; }
        
        public string Reference { get; set; }
        
        public string Name { get; set; }

        public string DataType { get; set; }

        public int Length { get; set; }

        public string Table { get; set; }

        public string Description { get; set; }
        
        /// <summary>
        /// The list is created empty on first read, so callers can add to it without a null check;
        /// after a null is set, the next read creates a new list.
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

        /// <summary>
        /// Reads the backing field first so that asking does not create the list; an unset list and
        /// an empty one both give false.
        /// </summary>
        public bool ContainsFieldReference
        {
            get { return _fieldReference != null && FieldReferences.Count > 0; }
        }
    }
}

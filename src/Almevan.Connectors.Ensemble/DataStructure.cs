			/*
			 * Maps a composite data type element to a BaseFieldDefinition and back, with each
			 * DataSubStructure child becoming one component link. Reading keeps the component
			 * order, and writing skips the primitive types, which have no components.
			 */
			using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Almevan.Connectors.Ensemble;
using Almevan.Connectors.HL7;

namespace Almevan.Connectors.Ensemble
{
	public class DataStructure
	{
		public DataStructure() { }

		public DataStructure(string name, string description)
		{
			this.Name = name;
			this.Description = description;
		}

		[XmlAttribute("name")]
		public string Name { get; set; }

		[XmlAttribute("description")]
		public string Description { get; set; }

        [XmlElement("DataSubStructure")]
		public List<DataSubStructure> DataSubStructures { get; set; }

        /// <summary>
        /// Built-in string type that Category adds ahead of the composite types, so component links
        /// that default to "ST" have a target.
        /// </summary>
        public static BaseFieldDefinition GetSTFieldDefinition()
        {
            return new BaseFieldDefinition()
            {
                BasicType = BaseBasicDataType.ST,
                DataType = "ST",
                Name = "String Data"
            };
        }

        public BaseFieldDefinition GetFieldDefinition()
        {
            BaseFieldDefinition fieldDefinition = new BaseFieldDefinition();
            // The name attribute becomes the data type code and the description attribute becomes
            // the definition's Name.
            fieldDefinition.DataType = this.Name;
            fieldDefinition.Name = this.Description;
            if (this.DataSubStructures != null)
            {
                // FieldReferences stays null when there are no DataSubStructure children; link
                // order follows the XML order.
                fieldDefinition.FieldReferences = new List<BaseFieldLink>();
                foreach (DataSubStructure dataSubStructure in this.DataSubStructures)
                {
                    fieldDefinition.FieldReferences.Add(dataSubStructure.GetFieldLink());
                }
            }

            return fieldDefinition;
        }

        public static List<DataStructure> GetFromSpecification(BaseSpecificationDefinition specificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter)
        {
            List<DataStructure> dataStructures = new List<DataStructure>();
            if ((specificationDefinition != null) && (specificationDefinition.Fields != null))
            {
                foreach (KeyValuePair<string, BaseFieldDefinition> field in specificationDefinition.Fields)
                {
                    if ((simpleSpecificationFilter == null) || (simpleSpecificationFilter.ContainsSelectedDataTypeFilter(field.Key)))
                    {
                        // Primitive types are never written as data structures; this list must
                        // match the one in DataSubStructure.GetFromSpecification, which drops the
                        // same types from component links.
                        if ((field.Key != "DT") && (field.Key != "DTM") && (field.Key != "FT") && (field.Key != "GTS") && (field.Key != "ID") && (field.Key != "IS") && (field.Key != "NM") && (field.Key != "SI") && (field.Key != "ST") && (field.Key != "TM") && (field.Key != "TX") && (field.Key != "VARIES"))
                        {
                            // Reads the model's Description, falling back to the placeholder
                            // "Description" when it is empty.
                            DataStructure dataStructure = new DataStructure(field.Key, !string.IsNullOrEmpty(field.Value.Description) ? field.Value.Description : "Description");
                            dataStructure.DataSubStructures = DataSubStructure.GetFromSpecification(specificationDefinition, field.Value, simpleSpecificationFilter);
                            dataStructures.Add(dataStructure);
                        }
                    }
                }
            }

            return dataStructures;
        }
    }
}

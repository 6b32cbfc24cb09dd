/*
 * Converts one component of a composite data type between its XML element and a BaseFieldLink.
 * Reading produces an optional 0..1 link whose type defaults to ST. Writing numbers the components
 * from 1, drops primitive type names, and drops code tables that are filtered out or missing from
 * the table library.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Almevan.Connectors.Ensemble;
using Almevan.Connectors.HL7;

namespace Almevan.Connectors.Ensemble
{
	public class DataSubStructure
	{
		public DataSubStructure() { }

		public DataSubStructure(int piece, string description, string dataStruct, string codeTable)
		{
			this.Piece = piece;
			this.Description = description;
			this.DataStruct = dataStruct;
			this.CodeTable = codeTable;
		}

		[XmlAttribute("piece")]
		public int Piece { get; set; }

		[XmlAttribute("description")]
		public string Description { get; set; }

		[XmlAttribute("datastruct")]
		public string DataStruct { get; set; }

		[XmlAttribute("codetable")]
		public string CodeTable { get; set; }

        public BaseFieldLink GetFieldLink()
        {
            BaseFieldLink fieldLink = new BaseFieldLink();
            // A null or empty datastruct reads as "ST". Primitive components come back this way
            // because writing leaves their datastruct null and XmlSerializer omits null
            // attributes, so a component typed NM is read back as ST.
            fieldLink.DataType = !string.IsNullOrEmpty(this.DataStruct) ? this.DataStruct : "ST";
            fieldLink.Name = this.Description;
            // Every link is optional with cardinality 0..1, whatever the source model had; Piece
            // is not consulted, so list order sets component order.
            fieldLink.Usage = BaseUsageType.Optional;
            fieldLink.Min = "0";
            fieldLink.Max = "1";
            if (!string.IsNullOrEmpty(this.CodeTable))
            {
                fieldLink.Table = this.CodeTable;
            }

            return fieldLink;
        }

        public static List<DataSubStructure> GetFromSpecification(BaseSpecificationDefinition specificationDefinition, BaseFieldDefinition fieldDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter)
        {
            List<DataSubStructure> dataSubStructures = new List<DataSubStructure>();
            if ((fieldDefinition != null) && (fieldDefinition.FieldReferences != null))
            {
                for (int i = 0; i < fieldDefinition.FieldReferences.Count; i++)
                {
                    BaseFieldLink fieldLink = fieldDefinition.FieldReferences[i];
                    // The table is kept only when it is set, passes the filter and exists in the
                    // table library; for example, a link to a table removed by the filter is
                    // written with no codetable.
                    string codeTable = (!string.IsNullOrEmpty(fieldLink.Table) && ((simpleSpecificationFilter == null) || (simpleSpecificationFilter.ContainsSelectedTableFilter(fieldLink.Table)))) ? fieldLink.Table : null;
                    if ((codeTable == null) || (specificationDefinition == null) || (specificationDefinition.TableLibrary == null) || (!specificationDefinition.TableLibrary.TableEntries.ContainsKey(codeTable)))
                    {
                        codeTable = null;
                    }

                    string dataTypeName = ((fieldLink.DataType != "DT") && (fieldLink.DataType != "DTM") && (fieldLink.DataType != "FT") && (fieldLink.DataType != "GTS") && (fieldLink.DataType != "ID") && (fieldLink.DataType != "IS") && (fieldLink.DataType != "NM") && (fieldLink.DataType != "SI") && (fieldLink.DataType != "ST") && (fieldLink.DataType != "TM") && (fieldLink.DataType != "TX") && (fieldLink.DataType != "VARIES")) ? fieldLink.DataType : null;
                    // Piece is the 1-based position of the link, so the third link gets piece 3.
                    DataSubStructure dataSubStructure = new DataSubStructure(i + 1, fieldLink.Name, dataTypeName, codeTable);
                    dataSubStructures.Add(dataSubStructure);
                }
            }

            return dataSubStructures;
        }
    }
}

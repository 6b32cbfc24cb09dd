			/*
			 * Maps a code table element and its Enumerate children to BaseTableMetadata and back.
			 * GetTable reads the XML form into the model, and GetFromSpecification builds XML
			 * tables from the model's table library. The two GetTableType overloads translate
			 * between the numeric tabletype attribute and BaseTableType.
			 */
			using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Almevan.Connectors.Ensemble;
using Almevan.Connectors.HL7;

namespace Almevan.Connectors.Ensemble
{
	public class CodeTable
	{
		public CodeTable() { }

		public CodeTable(string name, int tableType, string description)
		{
			this.Name = name;
			this.TableType = tableType;
			this.Description = description;
		}

		[XmlAttribute("name")]
		public string Name { get; set; }

		[XmlAttribute("tabletype")]
		public int TableType { get; set; }

		[XmlAttribute("description")]
		public string Description { get; set; }

        [XmlElement("Enumerate")]
		public List<Enumerate> Enumerates { get; set; }

        /// <summary>
        /// Id and Name both come from the name attribute, and the inner Table repeats them; the
        /// description attribute is not carried over. Entries stay null when there are no Enumerate
        /// elements, and entry order follows the XML order rather than the position attribute.
        /// </summary>
        public BaseTableMetadata GetTable()
        {
            BaseTableMetadata baseTableMetadata = new BaseTableMetadata();
            baseTableMetadata.Id = this.Name;
            baseTableMetadata.Name = this.Name;
            baseTableMetadata.Type = this.GetTableType(this.TableType);
            baseTableMetadata.Table = new BaseTable();
            baseTableMetadata.Table.Id = baseTableMetadata.Id;
            baseTableMetadata.Table.Name = baseTableMetadata.Name;
            baseTableMetadata.Table.Type = baseTableMetadata.Type;
            if (this.Enumerates != null)
            {
                baseTableMetadata.Table.Entries = new List<BaseTableEntry>();
                foreach (Enumerate enumerate in this.Enumerates)
                {
                    baseTableMetadata.Table.Entries.Add(new BaseTableEntry()
                    {
                        Value = enumerate.Value,
                        Description = enumerate.Description
                    });
                }
            }

            return baseTableMetadata;
        }

        public static List<CodeTable> GetFromSpecification(BaseSpecificationDefinition specificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter)
        {
            List<CodeTable> codeTables = new List<CodeTable>();
            if ((specificationDefinition != null) && (specificationDefinition.TableLibrary != null))
            {
                foreach (KeyValuePair<string, BaseTableMetadata> table in specificationDefinition.TableLibrary.TableEntries)
                {
                    // Tables with an empty key are never exported.
                    if (!string.IsNullOrEmpty(table.Key))
                    {
                        if ((simpleSpecificationFilter == null) || (simpleSpecificationFilter.ContainsSelectedTableFilter(table.Key)))
                        {
                            // The table's Name becomes the description attribute, with the
                            // placeholder "Description" when it is empty.
                            CodeTable codeTable = new CodeTable(table.Key, GetTableType(table.Value.Type), !string.IsNullOrEmpty(table.Value.Name) ? table.Value.Name : "Description");
                            codeTable.Enumerates = Enumerate.GetFromSpecification(table.Value);
                            codeTables.Add(codeTable);
                        }
                    }
                }
            }

            return codeTables;
        }

        /// <summary>
        /// Codes 0 and 2 both read as HL7 and 1 reads as User; any other number also falls back to
        /// HL7, so a table read with tabletype 2 is written back with 0.
        /// </summary>
        private BaseTableType GetTableType(int tableType)
        {
            switch (tableType)
            {
                case 0:
                case 2:

                    return BaseTableType.HL7;

                case 1:

                    return BaseTableType.User;
            }

            return BaseTableType.HL7;
        }

        /// <summary>
        /// The reverse mapping gives 0 for HL7 and 1 for User; any other enum value gives 0.
        /// </summary>
        private static int GetTableType(BaseTableType tableType)
        {
            switch (tableType)
            {
                case BaseTableType.HL7:

                    return 0;

                case BaseTableType.User:

                    return 1;
            }

            return 0;
        }
    }
}

/*
 * Converts code table entries from the model into Enumerate elements carrying a position, a value
 * and a description.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Almevan.Connectors.HL7;

namespace Almevan.Connectors.Ensemble
{
	public class Enumerate
	{
		public Enumerate() { }

		public Enumerate(int position, string value, string description)
		{
			this.Position = position;
			this.Value = value;
			this.Description = description;
		}

		[XmlAttribute("position")]
		public int Position { get; set; }

		[XmlAttribute("value")]
		public string Value { get; set; }

		[XmlAttribute("description")]
		public string Description { get; set; }

        public static List<Enumerate> GetFromSpecification(BaseTableMetadata tableMetadata)
        {
            List<Enumerate> enumerates = new List<Enumerate>();
            // Returns an empty list when the metadata, its table or its entries are missing.
            if ((tableMetadata != null) && (tableMetadata.Table != null) && (tableMetadata.Table.Entries != null))
            {
                for (int i = 0; i < tableMetadata.Table.Entries.Count; i++)
                {
                    BaseTableEntry tableEntry = tableMetadata.Table.Entries[i];
                    // Positions are 1-based in entry order; an empty value becomes "No Value" and
                    // an empty description becomes "Description", so both attributes are always
                    // written.
                    Enumerate enumerate = new Enumerate(i + 1, !string.IsNullOrEmpty(tableEntry.Value) ? tableEntry.Value : "No Value", !string.IsNullOrEmpty(tableEntry.Description) ? tableEntry.Description : "Description");
                    enumerates.Add(enumerate);
                }
            }

            return enumerates;
        }
    }
}

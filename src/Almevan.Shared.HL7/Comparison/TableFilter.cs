/*
 * Names a table for filtering. Only Name is serialized, as an XML attribute; Description and
 * SpecificationName exist only in memory and are lost on an XML round trip.
 */
using System.Xml.Serialization;

namespace Almevan.Shared.HL7.Comparison
{
    public class TableFilter
    {
        public TableFilter() { }

        public TableFilter(TableFilter copy)
        {
            // A null source leaves every property null.
            if (copy != null)
            {
                Name = copy.Name;
                Description = copy.Description;
                SpecificationName = copy.SpecificationName;
            }
        }

        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlIgnore]
        public string Description { get; set; }

        [XmlIgnore]
        public string SpecificationName { get; set; }
    }
}

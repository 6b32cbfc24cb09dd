/*
 * Wraps the single category of an export under a document name and passes both conversions through
 * to Category.
 */
using System.Xml;
using System.Xml.Serialization;
using Almevan.Connectors.Ensemble;
using Almevan.Connectors.HL7;

namespace Almevan.Connectors.Ensemble
{
	public class Document
	{
		public Document() { }

		public Document(string name)
		{
			this.Name = name;
		}

		[XmlAttribute("name")]
		public string Name { get; set; }

		[XmlElement("Category")]
		public Category Category { get; set; }

        public BaseSpecificationDefinition GetSpecificationDefinition()
        {
            // Returns null, not an empty model, when the category element is absent.
            return (this.Category != null) ? this.Category.GetSpecificationDefinition() : null;
        }

        public static Document GetFromSpecification(BaseSpecificationDefinition specificationDefinition, string name, BaseSimpleSpecificationFilter simpleSpecificationFilter)
        {
            // The document name is the given name plus ".hl7", so "2.5" becomes "2.5.hl7"; the
            // category keeps the bare name.
            return new Document(string.Format("{0}.hl7", name))
            {
                Category = Category.GetFromSpecification(specificationDefinition, name, simpleSpecificationFilter),
            };
        }
    }
}

			/*
			 * Root element of the schema export, wrapping one Document. Reading delegates down
			 * through Document and Category, while writing stamps fixed generator details and the
			 * current time.
			 */
			using System;
using System.Xml;
using System.Xml.Serialization;
using Almevan.Connectors.Ensemble;
using Almevan.Connectors.HL7;

namespace Almevan.Connectors.Ensemble
{
	public class Export
	{
		public Export() { }

		public Export(string generator, string version, string zv, string ts)
		{
			this.Generator = generator;
			this.Version = version;
			this.Zv = zv;
			this.Ts = ts;
		}

		[XmlAttribute("generator")]
		public string Generator { get; set; }

		[XmlAttribute("version")]
		public string Version { get; set; }

		[XmlAttribute("zv")]
		public string Zv { get; set; }

		[XmlAttribute("ts")]
		public string Ts { get; set; }

		[XmlElement("Document")]
		public Document Document { get; set; }

        public BaseSpecificationDefinition GetSpecificationDefinition()
        {
            // Returns null when the document element is absent.
            return (this.Document != null) ? this.Document.GetSpecificationDefinition() : null;
        }

        public static Export GetFromSpecification(BaseSpecificationDefinition specificationDefinition, string name, BaseSimpleSpecificationFilter simpleSpecificationFilter)
        {
            // Generator, version and zv are fixed strings written into every export, while ts is
            // the current local time in the pattern below, so two exports of the same model differ
            // only in ts.
            return new Export("Cache", "24", "Cache for Windows (x86-32) 2010.2 (Build 431U)", DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss"))
            {
                Document = Document.GetFromSpecification(specificationDefinition, name, simpleSpecificationFilter),
            };
        }
    }
}

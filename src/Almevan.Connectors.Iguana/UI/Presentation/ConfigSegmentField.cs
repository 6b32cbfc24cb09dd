using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml;

using Almevan.Shared.Util;
using Almevan.Connectors.Iguana.UI.Presentation.Util;


namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Model object that represents a segment field of the XML segment file used by Iguana
    /// </summary>
    [XmlRoot(ElementName = "field")]
    public class ConfigSegmentField : IXmlSerializable
    {
        /// <summary>
        /// Gets or sets the name of the segment field
        /// </summary>
        public string Name { get; set; }

         /// <summary>
        /// Gets or sets the Max Repeats of a field
        /// </summary>
        public int MaxRepeats { get; set; }

         /// <summary>
        /// Gets or sets the Is Required flag
        /// </summary>
        public bool IsRequired { get; set; }

         /// <summary>
        /// Gets or sets the Width
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Gets or sets the Incoming Equation of a field
        /// </summary>
        public string InEquation { get; set; }

        /// <summary>
        /// Gets or sets the Outgoing Equation of a field
        /// </summary>
        public string OutEquation { get; set; }

        /// <summary>
        /// Gets or sets the Composite Reference of a field
        /// HL7 Specific!
        /// </summary>
        public string CompositeRef { get; set; }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (!reader.IsEmptyElement)
            {
                // Read the virtual root
                reader.Read();

                while (reader.MoveToContent() == XmlNodeType.Element)
                {
                    if (reader.LocalName == "name")
                    {
                        this.Name = reader.ReadElementString();
                    }
                    else if (reader.LocalName == "max_repeats")
                    {
                        this.MaxRepeats = FormatUtil.TryParseInt(reader.ReadElementString());
                    }
                    else if (reader.LocalName == "is_required")
                    {
                        this.IsRequired = FormatUtil.TryParseBool(reader.ReadElementString());
                    }
                    else if (reader.LocalName == "width")
                    {
                        this.Width = FormatUtil.TryParseInt(reader.ReadElementString());
                    }
                    else if (reader.LocalName == "in_equation")
                    {
                        this.InEquation = reader.ReadElementString();
                    }
                    else if (reader.LocalName == "out_equation")
                    {
                        this.OutEquation = reader.ReadElementString();
                    }
                    else if (reader.LocalName == "composite_ref")
                    {
                        this.CompositeRef = reader.ReadElementString();
                    }
                    else
                    {
                        reader.Skip();
                    }
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteElementString("name", this.Name);
            writer.WriteElementString("max_repeats", this.MaxRepeats.ToString());
            writer.WriteElementString("is_required", WriterUtil.GetString(this.IsRequired));
            writer.WriteElementString("width", this.Width.ToString());
            writer.WriteStartElement("in_equation");
            writer.WriteCData(this.InEquation);
            writer.WriteEndElement();
            writer.WriteStartElement("out_equation");
            writer.WriteCData(this.OutEquation);
            writer.WriteEndElement();
            writer.WriteElementString("composite_ref", this.CompositeRef);
        }

        #endregion
    }
}

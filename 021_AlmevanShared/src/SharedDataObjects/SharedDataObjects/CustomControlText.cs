using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Almevan.Shared
{
    /// <summary>
    /// A text control of a custom control (one text value per element).
    /// </summary>
    public class CustomControlText : ICustomControl, IXmlSerializable
    {
        #region Constants

        public const string XML_ATTRIBUTE_SEQUENCE = "Sequence";
        public const string XML_ATTRIBUTE_GROUP = "Group";
        public const string XML_ATTRIBUTE_VISIBLE = "Visible";
        public const string XML_ATTRIBUTE_PRINTED = "Printed";
        public const string XML_ATTRIBUTE_NAME = "Name";

        #endregion

        #region Constructors

        public CustomControlText() { }

        public CustomControlText(CustomControlText copy)
        {
            CopyProperties(copy);
        }

        #endregion

        #region Properties

        [JsonProperty]
        public int Sequence { get; set; }

        [JsonProperty]
        public string Group { get; set; }

        [JsonProperty]
        public string Name { get; set; }

        [JsonProperty]
        public bool Visible { get; set; }

        [JsonProperty]
        public bool Printed { get; set; }

        public CustomControlType Type
        {
            get
            {
                return CustomControlType.Text;
            }
        }

        #endregion

        #region Methods

        public bool Compare(CustomControlText obj)
        {
            if (obj == null) return false;
            return Name == obj.Name && Type == obj.Type;
        }

        private void CopyProperties(CustomControlText copy)
        {
            if (copy != null)
            {
                Sequence = copy.Sequence;
                Group = copy.Group;
                Visible = copy.Visible;
                Printed = copy.Printed;
                Name = copy.Name;
            }
        }

        #endregion

        #region IXmlSerializable

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var customControlText = CustomTemplateReaderUtil.ReadCustomControlText(reader);
                CopyProperties(customControlText);
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_SEQUENCE, Sequence.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_GROUP, Group);
            writer.WriteAttributeString(XML_ATTRIBUTE_VISIBLE, Visible.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_PRINTED, Printed.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
        }

        #endregion
    }
}

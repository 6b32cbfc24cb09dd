/*
 * Base of controls that share a sequence, group, name, visibility and printing flags, and a fixed
 * control type. The constructor copies these five values from an optional source control, WriteXml
 * writes them as attributes, and ReadXml lets the subclass build a control from the current
 * element and then copies the same five values from it.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Almevan.Shared
{
    /// <summary>
    /// Base of the single-value controls of a custom control (text, image): their place, name, visibility and printing.
    /// </summary>
    public abstract class BaseCustomControl : ICustomControl, IXmlSerializable
    {
        #region Constants

        /// <summary>
        /// These are the attribute names that WriteXml writes the five shared values under.
        /// </summary>
        public const string XML_ATTRIBUTE_SEQUENCE = "Sequence";
        public const string XML_ATTRIBUTE_GROUP = "Group";
        public const string XML_ATTRIBUTE_VISIBLE = "Visible";
        public const string XML_ATTRIBUTE_PRINTED = "Printed";
        public const string XML_ATTRIBUTE_NAME = "Name";

        #endregion

        #region Variables

        private readonly CustomControlType _type;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseCustomControl"/> class.
        /// </summary>
        /// <param name="type">The type of the control.</param>
        /// <param name="copy">The control whose properties are copied (none when null).</param>
        protected BaseCustomControl(CustomControlType type, BaseCustomControl copy)
        {
            // Readonly and set before the copy, so Type always comes from the constructor argument
            // and never from a copied or read control.
            _type = type;
            // A null copy leaves the defaults: Sequence 0, Group and Name null, Visible and
            // Printed false.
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
                return _type;
            }
        }

        #endregion

        #region Methods

        public bool Compare(BaseCustomControl obj)
        {
            // Two controls match on Name and Type alone; Sequence, Group and the flags are not
            // compared.
            if (obj == null) return false;
            return Name == obj.Name && Type == obj.Type;
        }

        /// <summary>
        /// Reads the control from the element the reader is on.
        /// </summary>
        protected abstract BaseCustomControl ReadControl(XmlReader reader);

        private void CopyProperties(BaseCustomControl copy)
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
                // MoveToContent skips ahead to the element first; ReadControl builds a separate
                // control from it and only its five shared values are copied here, so this
                // instance keeps its own Type.
                CopyProperties(ReadControl(reader));
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_SEQUENCE, Sequence.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_GROUP, Group);
            // bool.ToString writes "True" or "False".
            writer.WriteAttributeString(XML_ATTRIBUTE_VISIBLE, Visible.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_PRINTED, Printed.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
        }

        #endregion
    }
}

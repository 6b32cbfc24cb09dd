using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;
using Newtonsoft.Json;

namespace Almevan.Shared
{
    /// <summary>
    /// The custom grid.
    /// </summary>
    public class CustomControlGrid : ICustomControl, IXmlSerializable
    {
        public const string XML_ATTRIBUTE_SEQUENCE = "Sequence";
        public const string XML_ATTRIBUTE_GROUP = "Group";
        public const string XML_ATTRIBUTE_VISIBLE = "Visible";
        public const string XML_ATTRIBUTE_PRINTED = "Printed";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ELEMENT_CUSTOM_COLUMN = "CustomColumn";

        private List<CustomColumn> _customColumns;

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomControlGrid"/> class.
        /// </summary>
        public CustomControlGrid() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomControlGrid"/> class.
        /// </summary>
        /// <param name="name">Name of the object.</param>
        /// <param name="customColumns">The list custom columns associated to the grid.</param>
        public CustomControlGrid(string name, List<CustomColumn> customColumns)
        {
            Name = name;
            CustomColumns = customColumns;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomControlGrid"/> class.
        /// </summary>
        /// <param name="copy">The object to copy.</param>
        public CustomControlGrid(CustomControlGrid copy)
        {
            CopyProperties(copy);
        }

        [JsonProperty]
        /// <summary> Gets or sets the sequence. </summary>
        /// <value> The sequence. </value>
        public int Sequence { get; set; }

        [JsonProperty]
        public string Group { get; set; }

        [JsonProperty]
        /// <summary> Gets or sets the name of the object. </summary>
        /// <value> The name. </value>
        public string Name { get; set; }

        [JsonProperty]
        public bool Visible { get; set; }

        [JsonProperty]
        public bool Printed { get; set; }

        /// <summary> Gets the intel type. </summary>
        /// <value> The type. </value>
        public CustomControlType Type
        {
            get
            {
                return CustomControlType.Grid;
            }
        }

        /// <summary>
        /// Gets or sets the custom columns.
        /// </summary>
        /// <value> The custom columns. </value>
        public List<CustomColumn> CustomColumns
        {
            get
            {
                if (_customColumns == null)
                {
                    _customColumns = new List<CustomColumn>();
                }
                return _customColumns;
            }
            set { _customColumns = value; }
        }

        /// <summary>
        /// Compares this object against the given object.
        /// </summary>
        /// <param name="obj">The given object to compare with.</param>
        /// <returns>True if both object are equals, false otherwise.</returns>
        public bool Compare(CustomControlGrid obj)
        {
            if (obj == null) return false;

            if (Name != obj.Name || Type != obj.Type) return false;

            if ((CustomColumns == null) != (obj.CustomColumns == null)) return false;
            if (CustomColumns != null)
            {
                if (CustomColumns.Count != obj.CustomColumns.Count) return false;
                for (var i = 0; i < CustomColumns.Count; i++)
                {
                    var column = CustomColumns[i];
                    var column2 = obj.CustomColumns[i];
                    if (!column.Compare(column2))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Copies the properties of the inputted object to the current one.
        /// </summary>
        /// <param name="copy">The object to copy from.</param>
        private void CopyProperties(CustomControlGrid copy)
        {
            if (copy != null)
            {
                Sequence = copy.Sequence;
                Group = copy.Group;
                Visible = copy.Visible;
                Printed = copy.Printed;
                Name = copy.Name;
                foreach (var customColumn in copy.CustomColumns)
                {
                    CustomColumns.Add(new CustomColumn(customColumn));
                }
            }
        }

        /// <summary>
        /// Always return a null value.
        /// </summary>
        /// <returns>Null.</returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Read from an XML file.
        /// </summary>
        /// <param name="reader"></param>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var customControlGrid = CustomTemplateReaderUtil.ReadCustomControlGrid(reader);
                CopyProperties(customControlGrid);
            }
        }

        /// <summary>
        /// Write to an XML file.
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_SEQUENCE, Sequence.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_GROUP, Group);
            writer.WriteAttributeString(XML_ATTRIBUTE_VISIBLE, Visible.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_PRINTED, Printed.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_CUSTOM_COLUMN, CustomColumns);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;
using Newtonsoft.Json;

namespace Almevan.Shared
{
    /// <summary>
    /// The base class for custom control.
    /// </summary>
    public class CustomControl : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_TYPE = "Type";
        public const string XML_ELEMENT_CUSTOM_CONTROL_GRID = "CustomControlGrid";
        public const string XML_ELEMENT_CUSTOM_CONTROL_TEXT = "CustomControlText";
        public const string XML_ELEMENT_CUSTOM_CONTROL_IMAGE = "CustomControlImage";

        private List<ICustomControl> _controls;

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomControl"/> class.
        /// </summary>
        public CustomControl() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomControl"/> class.
        /// </summary>
        /// <param name="name">           Name of the object.</param>
        /// <param name="type">           The type.</param>
        public CustomControl(string name, CustomControlType type)
        {
            Name = name;
            Type = type;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomControl"/> class.
        /// </summary>
        public CustomControl(CustomControl copy)
        {
            CopyProperties(copy);
        }

        [JsonProperty]
        /// <summary> Gets or sets the name of the custom grid. </summary>
        /// <value> The name of the custom grid. </value>
        public string Name { get; set; }

        [JsonProperty]
        public CustomControlType Type { get; set; }

        /// <summary>
        /// Gets or sets the list of custom control (intel controls, col control, ...).
        /// </summary>
        public List<ICustomControl> Controls
        {
            get
            {
                if (_controls == null)
                {
                    _controls = new List<ICustomControl>();
                }
                return _controls;
            }
            set { _controls = value; }
        }

        /// <summary> Returns if the Control contains intel controls (like grid, text...). </summary>
        public bool ContainsControl
        {
            get
            {
                return _controls != null && (Controls.Count > 0);
            }
        }

        /// <summary>
        /// Compares this object against the given object.
        /// </summary>
        /// <param name="obj">The given object to compare with.</param>
        /// <returns>True if both object are equals, false otherwise.</returns>
        public bool Compare(CustomControl obj)
        {
            if (obj == null) return false;

            if (Name != obj.Name || Type != obj.Type) return false;

            if (ContainsControl != obj.ContainsControl) return false;
            if (ContainsControl)
            {
                if (Controls.Count != obj.Controls.Count) return false;
                for (var i = 0; i < Controls.Count; i++)
                {
                    var control = Controls[i];
                    var otherControl = obj.Controls[i];
                    switch (control.Type)
                    {
                        case CustomControlType.Grid:
                            var g = control as CustomControlGrid;
                            if (!g.Compare(otherControl as CustomControlGrid))
                            {
                                return false;
                            }
                            break;
                        case CustomControlType.Text:
                            var t = control as CustomControlText;
                            if (!t.Compare(otherControl as CustomControlText))
                            {
                                return false;
                            }
                            break;
                        case CustomControlType.Image:
                            var i2 = control as CustomControlImage;
                            if (!i2.Compare(otherControl as CustomControlImage))
                            {
                                return false;
                            }
                            break;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Gets the custom columns present in the control with the name provided.
        /// </summary>
        /// <param name="customControlGridName"></param>
        /// <returns></returns>
        public List<CustomColumn> GetCustomColumn(string customControlGridName)
        {
            if (Type == CustomControlType.Grid || Type == CustomControlType.List)
            {
                var customControlGrid = Controls.Where(c => c.Type == CustomControlType.Grid && c.Name == customControlGridName).Select(c => c as CustomControlGrid).FirstOrDefault();
                if (customControlGrid != null)
                    return customControlGrid.CustomColumns ?? new List<CustomColumn>();
            }
            
            return new List<CustomColumn>();
        }

        /// <summary>
        /// Copies the properties of the inputted object (intel and name) to the current one.
        /// </summary>
        /// <param name="copy">The object to copy from.</param>
        private void CopyProperties(CustomControl copy)
        {
            if (copy != null)
            {
                Name = copy.Name;
                Type = copy.Type;
                if (copy.ContainsControl)
                {
                    foreach (var intel in copy.Controls)
                    {
                        switch (intel.Type)
                        {
                            case CustomControlType.Grid:
                                Controls.Add(new CustomControlGrid(intel as CustomControlGrid));
                                break;
                            case CustomControlType.Text:
                                Controls.Add(new CustomControlText(intel as CustomControlText));
                                break;
                            case CustomControlType.Image:
                                Controls.Add(new CustomControlImage(intel as CustomControlImage));
                                break;
                        }
                    }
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
                var customControl = CustomTemplateReaderUtil.ReadCustomControl(reader);

                CopyProperties(customControl);
            }
        }

        /// <summary>
        /// Write to an XML file.
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_TYPE, Type.ToString());

            if (ContainsControl)
            {
                foreach (ICustomControl intel in Controls)
                {
                    switch (intel.Type)
                    {
                        case CustomControlType.Grid:
                            XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_CUSTOM_CONTROL_GRID, intel as CustomControlGrid);
                            break;
                        case CustomControlType.Text:
                            XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_CUSTOM_CONTROL_TEXT, intel as CustomControlText);
                            break;
                        case CustomControlType.Image:
                            XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_CUSTOM_CONTROL_IMAGE, intel as CustomControlImage);
                            break;
                    }
                }
            }
        }
    }
}

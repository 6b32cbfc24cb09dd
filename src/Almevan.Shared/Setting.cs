using Almevan.Shared.Util;
using log4net;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared
{
    /// This class represents a simple key-value combination for application settings<br/>
    /// Key should either map to a basic type, a Timespan<br/>
    /// or any other type loadable using the value element<br/>
    /// If more fancy types are required, implement IXmlSerializable in that type<br/>
    public class Setting : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_KEY = "Key";
        public const string XML_ATTRIBUTE_VALUE = "Value";
        public const string XML_ELEMENT_VALUE = "Value";

        #region Constructor

        /// Default Constructor<br/>
        public Setting()
        {
        }

        /// Copy Constructor<br/>
        /// <param name="copy">Setting item to Copy</param>

        public Setting(Setting copy)
        {
            if (copy != null)
            {
                this.Key = copy.Key;
                this.Value = copy.Value;
                this.IsObject = copy.IsObject;
            }
        }

        #endregion Constructor

        #region Public Properties

        /// The app setting key
        public AppSettingType Key { get; set; }

        // end public AppSettingType Key

        /// The value associated to the setting key
        public string Value { get; set; }

        // end public string Value

        /// Indicates if the value is a typed object<br/>
        public bool IsObject { get; set; }


        // end public bool IsObject

        #endregion Public Properties

        #region Public Methods

        public override string ToString()
        {
            return $"{{Key={Key};Value={Value};IsObject={IsObject}}}";
        }

        // end public override string ToString()

        #endregion Public Methods

        #region IXmlSerializable Members
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;

                //Load values as string unless IsObject=true
                this.Key = EnumUtil.TryParse<AppSettingType>(reader[XML_ATTRIBUTE_KEY], AppSettingType.None);

                this.Value = reader[XML_ELEMENT_VALUE];

                // Move to the next node
                reader.ReadStartElement();

                //Process inner nodes
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        switch (reader.LocalName)
                        {
                            case XML_ELEMENT_VALUE:
                                try
                                {
                                    this.Value = reader.ReadInnerXml();
                                    IsObject = true;
                                }
                                catch
                                {
                                    //Matching field type not found -> do nothing
                                }
                                break;

                            default:
                                //Unknown field
                                reader.Skip();
                                break;
                        }
                    }
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_KEY, Key.ToString());

            if (IsObject)
            {
                writer.WriteStartElement(XML_ELEMENT_VALUE);
                writer.WriteRaw(Value);
                writer.WriteEndElement();
            }
            else
                writer.WriteAttributeString(XML_ELEMENT_VALUE, Value);
        }

        #endregion IXmlSerializable Members
    }                   // end public class Setting

}               // end namespace Almevan.Shared

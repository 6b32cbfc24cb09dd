using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml;

using Almevan.Shared.Util;
using Almevan.Connectors.Iguana.UI.Presentation.Util;


namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Model object that represents the table grammar segment of the XML message file used by Iguana
    /// </summary>
    [XmlRoot(ElementName = "table_grammar")]
    public class ConfigMessageTableGrammar : IXmlSerializable
    {
        private List<ConfigMessageTableGrammar> _tableGrammars;

        /// <summary>
        /// Gets or sets the name of the table grammar
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the type of the table grammar
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the grammar field index
        /// </summary>
        public int GrammarFieldIndex { get; set; }

        /// <summary>
        /// Gets or sets the grammar root reference
        /// </summary>
        public int GrammarRootRef { get; set; }

        /// <summary>
        /// Gets or sets the Table Grammars of a table grammar
        /// </summary>
        public List<ConfigMessageTableGrammar> TableGrammars 
        {
            get
            {
                if (_tableGrammars == null)
                {
                    _tableGrammars = new List<ConfigMessageTableGrammar>();
                }

                return _tableGrammars;
            }
            set
            {
                _tableGrammars = value;
            }
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            this.Name = reader["name"];

            if (!reader.IsEmptyElement)
            {
                // Read the virtual root
                reader.Read();

                while (reader.MoveToContent() == XmlNodeType.Element)
                {
                    if (reader.LocalName == "type")
                    {
                        this.Type = reader.ReadElementString();
                    }
                    else if (reader.LocalName == "grammar_field_index")
                    {
                        this.GrammarFieldIndex = FormatUtil.TryParseInt(reader.ReadElementString());
                    }
                    else if (reader.LocalName == "grammar_root_ref")
                    {
                        this.GrammarRootRef = FormatUtil.TryParseInt(reader.ReadElementString());
                    }
                    else if (reader.LocalName == "table_grammar")
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(ConfigMessageTableGrammar));
                        ConfigMessageTableGrammar tableGrammar = serializer.Deserialize(reader) as ConfigMessageTableGrammar;
                        if (tableGrammar != null)
                        {
                            this.TableGrammars.Add(tableGrammar);
                        }
                        reader.Read();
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
            writer.WriteAttributeString("name", this.Name);
            writer.WriteElementString("type", this.Type);
            writer.WriteElementString("grammar_field_index", this.GrammarFieldIndex.ToString());
            writer.WriteElementString("grammar_root_ref", this.GrammarRootRef.ToString());

            XmlSerializer serializer = new XmlSerializer(typeof(ConfigMessageTableGrammar));
            
            foreach (ConfigMessageTableGrammar tableGrammar in this.TableGrammars)
            {
                serializer.Serialize(writer, tableGrammar, XmlUtil.EmptySerializerNamespace);
            }           
        }

        #endregion
    }
}

namespace Almevan.Connectors.Iguana.UI.Presentation {
    using Almevan.Connectors.Iguana.UI.Presentation.Util;
    using Almevan.Connectors.HL7;
    using Almevan.Shared.Util;
    using System;
    using System.Linq;
    using System.Text;
    using System.Xml.Serialization;
    using System.Xml;
    using System.Web;
    using System.Xml.Schema;

    /// <summary>
    /// A class to represent a Iguana engine element
    /// </summary>
    [XmlRoot(ElementName = "engine")]
    public class Engine : IXmlSerializable {

        #region properties

        /// <summary>
        /// Version of this element
        /// </summary>
        public string Version { get; set; }

		/// <summary>
		/// True if this definition has strict grammar checking requirements
		/// </summary>
		public bool StrictGrammarChecking { get; set; }

		/// <summary>
		/// True if this defintion has a java native double flag
		/// </summary>
		public bool JavaUseNativeDouble { get; set; }

		/// <summary>
		/// flag to indicate if we should use the passthrough mapping
		/// </summary>
		public bool UsePassthroughMapping { get; set; }

		/// <summary>
		/// Current config index
		/// </summary>
		public int CurrentConfig { get; set; }

		/// <summary>
		/// Incoming config index
		/// </summary>
		public int IncomingConfig { get; set; }

		/// <summary>
		/// Outgoing config index
		/// </summary>
		public int OutgoingConfig { get; set; }

        /// <summary>
        /// Description of this defintion
        /// </summary>
        public string VmdDescription { get; set; }

        /// <summary>
        /// Flag to indicate if we should serialize the dotnet properties to the engine (false means we leave out the dotnet properties)
        /// </summary>
        public bool UseDotnetProperties { get; set; }

				/// <summary>
		/// Global node of this defintion
		/// </summary>
		public Global Global { get; set; }

		/// <summary>
		/// Config node of this defintion
		/// </summary>
		public Config Config { get; set; }

        #endregion properties

        #region public static methods

        /// <summary>
        /// Returns a Engine from the specific defintion
        /// </summary>
        /// <param name="specificationDefinition">Defintion we want an engine of</param>
        /// <param name="simpleSpecificationFilter">Filters to apply to the deifntion</param>
        /// <returns>An Iguana Engine</returns>
        public static Engine GetFromSpecificationDefinition(BaseSpecificationDefinition specificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter) {
            var retVal = new Engine();
            retVal.Version = "1.0";
            retVal.OutgoingConfig = -1;

            if (specificationDefinition != null) {
                retVal.VmdDescription = XmlUtil.SanitizeForUTF8(specificationDefinition.Description);
				retVal.Global = Global.GetFromSpecificationDefinition(specificationDefinition, simpleSpecificationFilter);
				retVal.Config = Config.GetFromSpecificationDefinition(specificationDefinition, simpleSpecificationFilter);
            }

            return retVal;
        }

        #endregion public static methods

        #region public methods

        /// <summary>
        /// For custom serialization (inverse of ReadXml)
        /// </summary>
        /// <returns>Xml schema of the object</returns>
		public XmlSchema GetSchema() {
            return null;
        }

        /// <summary>
        /// For custom serialization (inverse of ReadXml)
        /// </summary>
        /// <param name="reader">Xml reader to read from</param>
		public void ReadXml(XmlReader reader) {
            //Attributes are automatically read in
            Version = reader["version"];

            //Elements need to be read manually
            //Read to the same depth as the "engine" element
            if (!reader.IsEmptyElement) {

                reader.Read();
                //Get all ELEMENTS until the closing element is hit
                while (reader.MoveToContent() == XmlNodeType.Element) {

                    //Switch on the local name of the element and handle acordingly
					switch (reader.LocalName) {
						case "strict_grammar_checking":
							StrictGrammarChecking = FormatUtil.TryParseBool(reader.ReadElementString());
							break;
						case "java_use_native_double":
							JavaUseNativeDouble = FormatUtil.TryParseBool(reader.ReadElementString());
							break;
						case "use_passthrough_mapping":
							UsePassthroughMapping = FormatUtil.TryParseBool(reader.ReadElementString());
							break;
						case "current_config":
							CurrentConfig = FormatUtil.TryParseInt(reader.ReadElementString());
							break;
						case "incoming_config":
							IncomingConfig = FormatUtil.TryParseInt(reader.ReadElementString());
							break;
						case "outgoing_config":
							OutgoingConfig = FormatUtil.TryParseInt(reader.ReadElementString());
							break;
                        case "vmd_description":
                            VmdDescription = reader.ReadElementString();
                            break;
                        case "use_dotnet_properties":
                            UseDotnetProperties = FormatUtil.TryParseBool(reader.ReadElementString());
                            break;
                        case "global":
							XmlSerializer globalXmlSerializer = new XmlSerializer(typeof(Global));
							Global = globalXmlSerializer.Deserialize(reader) as Global;
							reader.Read();
							break;
						case "config":
							XmlSerializer configXmlSerializer = new XmlSerializer(typeof(Config));
							Config = configXmlSerializer.Deserialize(reader) as Config;
							reader.Read();
							break;
                        default:
                            reader.Skip();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// For custom serialization (inverse of WriteXml)
        /// </summary>
        /// <param name="writer">Xml writer to write to</param>
		public void WriteXml(XmlWriter writer) {
            //Attributes are automatically written out
            writer.WriteAttributeString("version", Version);

            //Elements need to be manually wrote out
            writer.WriteElementString("strict_grammar_checking", WriterUtil.GetString(StrictGrammarChecking));
			writer.WriteElementString("java_use_native_double", WriterUtil.GetString(JavaUseNativeDouble));
			writer.WriteElementString("use_passthrough_mapping", WriterUtil.GetString(UsePassthroughMapping));
			writer.WriteElementString("current_config", CurrentConfig.ToString());
			writer.WriteElementString("incoming_config", IncomingConfig.ToString());
			writer.WriteElementString("outgoing_config", OutgoingConfig.ToString());
            writer.WriteElementString("vmd_description", VmdDescription);
            writer.WriteElementString("use_dotnet_properties", WriterUtil.GetString(UseDotnetProperties));

			XmlSerializer serializer;

			if (Global != null) {
				serializer = new XmlSerializer(typeof(Global));
				serializer.Serialize(writer, Global);
			}

			if (Config != null) {
				serializer = new XmlSerializer(typeof(Config));
				serializer.Serialize(writer, Config);
			}
		}

		#endregion public methods
	}
}

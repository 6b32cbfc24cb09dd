namespace Almevan.Connectors.Iguana.UI.Presentation {
    using Almevan.Connectors.HL7;
    using Almevan.Shared.Util;
    using System;
    using System.Linq;
    using System.Xml.Serialization;

    /// <summary>
    /// A class to represent a Iguana message element
    /// </summary>
    [XmlRoot(ElementName = "message")]
    public class GlobalMessage {

        #region properties

        /// <summary>
        /// Name of this element
        /// </summary>
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Description of this element
        /// </summary>
        [XmlElement(ElementName = "description")]
        public string Description { get; set; }

        /// <summary>
        /// Table grammar of this message
        /// </summary>
        [XmlElement(ElementName = "table_grammar")]
        public GlobalMessageTableGrammar TableGrammar { get; set; }

        #endregion properties

        #region public static methods

        /// <summary>
        /// Returns a message element from the given message definition
        /// </summary>
        /// <param name="messageDefinition">Message definition to derive the element from</param>
        /// <returns>An Iguana message element</returns>
        public static GlobalMessage GetFromMessageDefinition(BaseMessageDefinition messageDefinition) {
            var retVal = new GlobalMessage();

            if (messageDefinition != null) {
                retVal.Name = messageDefinition.MsgType + messageDefinition.EventType;
                retVal.Description = XmlUtil.SanitizeForUTF8(messageDefinition.EventDesc);
                retVal.TableGrammar = new GlobalMessageTableGrammar();
                retVal.TableGrammar.Name = retVal.Name;
                retVal.TableGrammar.Type = "group";
            }

            return retVal;
        }

        /// <summary>
        /// Returns the catch-all message element
        /// </summary>
        /// <returns>An Iguana message element matching any message</returns>
        public static GlobalMessage GetCatchAll() {
            var retVal = new GlobalMessage();
            retVal.Name = "CatchAll";
            retVal.TableGrammar = new GlobalMessageTableGrammar();
            retVal.TableGrammar.Name = retVal.Name;
            retVal.TableGrammar.Type = "group";

            return retVal;
        }

        #endregion public static methods
    }
}

/*
 * Represents a licensed module as a numeric id and a name, round-tripped as two attributes of an
 * XML element with no schema. The constructor with arguments fills both properties. The static
 * ContainsModule checks a list for an id and handles null lists and null entries. ReadXml reads
 * both attributes and then skips the whole element.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
    /// <summary>
    /// Licensed module (e.g. 1 = XML), as listed in the licence file and sent back by the licence service.
    /// </summary>
    public class Module : IXmlSerializable
    {
        #region Constants

        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_NAME = "Name";

        #endregion

        #region Constructors / Initializations

        public Module()
        {
        }

        public Module(int id, string name)
            : this()
        {
            Id = id;
            Name = name;
        }

        #endregion

        #region Properties

        public int Id { get; set; }

        public string Name { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Indicates if the list holds the module of the given id.
        /// </summary>
        public static bool ContainsModule(List<Module> modules, int id)
        {
            // A null list gives false and null entries are passed over. For example, ids {1, 3}
            // with id 3 give true, and with id 2 give false.
            return modules != null && modules.Any(p => p != null && p.Id == id);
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
                // The id is parsed with FormatUtil.TryParseInt. The name stays null when its
                // attribute is missing.
                Id = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]);
                Name = reader[XML_ATTRIBUTE_NAME];
                // Skip moves past the whole element, children included, and handles empty elements
                // too, so no IsEmptyElement check or ReadEndElement is needed here.
                reader.Skip();
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // The id is written as its string form, which ReadXml parses back through
            // FormatUtil.TryParseInt.
            writer.WriteAttributeString(XML_ATTRIBUTE_ID, Id.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
        }

        #endregion
    }
}

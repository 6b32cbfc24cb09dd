/*
 * Holds an interface record (an Id, a Name, and Source and Target Items) and reads and writes it
 * as XML through IXmlSerializable. Id and Name travel as attributes on the wrapping element.
 * Source and Target become child elements, read by Item's own ReadXml and written through XmlUtil.
 * XmlSerializer creates instances with the parameterless constructor before calling ReadXml, which
 * fills the properties in place.
 */
namespace Almevan.Connectors.Ensemble
{
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using Almevan.Shared.Util;

    public class EnsembleInterface : IXmlSerializable
    {
        #region Constants

        /// <summary>
        /// Names shared by ReadXml and WriteXml, so a document written here reads back into the
        /// same properties.
        /// </summary>
        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ELEMENT_SOURCE = "Source";
        public const string XML_ELEMENT_TARGET = "Target";

        #endregion

        #region Constructors

        #region EnsembleInterface

        public EnsembleInterface()
        {
        }

        #endregion

        #region EnsembleInterface

        public EnsembleInterface(string id, string name, Item source, Item target)
        {
            Id = id;
            Name = name;
            Source = source;
            Target = target;
        }

        #endregion

        #region EnsembleInterface

        /// <summary>
        /// A null copy leaves every property null. Otherwise Id and Name are taken over as they
        /// are, and Source and Target are rebuilt by passing them to Item's constructor.
        /// </summary>
        public EnsembleInterface(EnsembleInterface copy)
        {
            if (copy != null)
            {
                Id = copy.Id;
                Name = copy.Name;
                Source = new Item(copy.Source);
                Target = new Item(copy.Target);
            }
        }

        #endregion

        #endregion

        #region Properties

        #region Id

        public string Id
        {
            get;
            set;
        }

        #endregion

        #region Name

        public string Name
        {
            get;
            set;
        }

        #endregion

        #region Source

        public Item Source
        {
            get;
            set;
        }

        #endregion

        #region Target

        public Item Target
        {
            get;
            set;
        }

        #endregion		

        #endregion

        #region Methods

        #region IXmlSerializable

        /// <summary>
        /// Returning null is the usual answer for IXmlSerializable; no schema is supplied.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement moves past the start tag, because
                // IsEmptyElement no longer describes the element afterwards. A self-closing
                // element has no end tag, so ReadEndElement must not run for it.
                bool isEmptyElement = reader.IsEmptyElement;
                // Missing attributes read as null.
                Id = reader[XML_ATTRIBUTE_ID];
                Name = reader[XML_ATTRIBUTE_NAME];
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // MoveToContent skips whitespace and comments, so the loop ends at the first
                    // non-element node, normally the closing tag. Children other than Source and
                    // Target are skipped with their whole subtree, and a repeated Source or Target
                    // replaces the earlier one.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_SOURCE)
                        {
                            Source = new Item();
                            Source.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_TARGET)
                        {
                            Target = new Item();
                            Target.ReadXml(reader);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // The caller has already opened the wrapping element, so the attributes have to be
            // written before any child element.
            writer.WriteAttributeString(XML_ATTRIBUTE_ID, Id);
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_SOURCE, Source);
            XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_TARGET, Target);
        }

        #endregion

        #endregion
    }
}

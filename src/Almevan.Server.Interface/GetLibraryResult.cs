/*
 * Carries a Library as a call result and converts it to and from XML by hand through
 * IXmlSerializable. ReadXml walks the child elements of the wrapping element, builds a Library
 * from a child named Library, and skips any other child. WriteXml picks between two layouts by the
 * result of CheckForOldSerialization. A null Library writes nothing in either layout.
 */
using Almevan.Shared;
using System;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Server.Interface
{
    public class GetLibraryResult : CallResult, IXmlSerializable
    {
        #region Constants

        public const string XML_ELEMENT_LIBRARY = "Library";

        #endregion //Constants

        #region Properties

        public Library Library { get; set; }

        #endregion //Properties

        #region Constructors

        public GetLibraryResult() {
        }

        public GetLibraryResult(Library library) {
            Library = library;
        }

        #endregion //Constructors

        #region Xml serializer implementation

        public System.Xml.Schema.XmlSchema GetSchema() {
            return null;
        }

        public void ReadXml(XmlReader reader) {
            // Read state                  | Action
            // ----------------------------+------------------
            // Nothing read yet            | MoveToContent()
            // Positioned on start tag     | Read...()
            // Positioned on content       | Read...()
            // Positioned on end tag       | ReadEndElement()

            if (reader.MoveToContent() == XmlNodeType.Element) {
                // IsEmptyElement must be read before ReadStartElement moves past the tag. A
                // self-closing element has no end tag, so ReadEndElement is called only when it is
                // not empty.
                var isEmpty = reader.IsEmptyElement;

                reader.ReadStartElement();
                if (!isEmpty) {
                    // Read elements
                    while (reader.MoveToContent() == XmlNodeType.Element) {
                        if (reader.LocalName == XML_ELEMENT_LIBRARY) {
                            // If Library appears more than once, each one replaces the previous
                            // one, so the last one wins.
                            Library = new Library();
                            Library.ReadXml(reader);
                        } else {
                            // Skip consumes the whole unknown element, including its children, so
                            // the loop always moves forward.
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer) {
            if (CheckForOldSerialization("3.0.11000.0")) {
                //Backwards compatible serialization
                WriteXmlOld(writer);
            } else {
                if (Library != null) {
                    Almevan.Shared.Util.XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_LIBRARY, Library);
                }
            }

        }

        #region Test Package 3.0 Serialization

        private void WriteXmlOld(XmlWriter writer) {
            if (Library != null) {
                // The old layout writes the library's content straight into the current element,
                // with no Library element around it.
                Library.WriteXml(writer);
            }
        }
        
        #endregion //Test Package 3.0 Serialization

        #endregion //Xml serializer implementation
    }
}

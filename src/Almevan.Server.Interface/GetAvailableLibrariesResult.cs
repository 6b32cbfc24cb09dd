/*
 * Holds the list of library descriptions returned for a library query and converts it to and from
 * XML by hand through IXmlSerializable. ReadXml walks the child elements and fills LibraryInfos.
 * WriteXml chooses between the shared XmlUtil writer and an older per-item layout, based on the
 * base class's CheckForOldSerialization result. Neither writer emits anything when the list is
 * null or empty.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Server.Interface
{
    /// <summary>
    /// Result for the GetAvailableLibraries call.
    /// </summary>
    public class GetAvailableLibrariesResult : CallResult, IXmlSerializable
    {
        /// <summary>
        /// This is the local name of each child element that holds one LibraryInfo; ReadXml matches
        /// on it and both write paths emit it.
        /// </summary>
        public const string XML_ELEMENT_LIBRARY_INFO = "LibraryInfo";

        private List<LibraryInfo> _libraryInfos;

        #region Constructors

        public GetAvailableLibrariesResult()
        {
        }

        public GetAvailableLibrariesResult(List<LibraryInfo> libraryInfos)
        {
            LibraryInfos = libraryInfos;
        }

        #endregion

        #region Properties

        /// <summary>
        /// List of information about all available libraries.
        /// </summary>
        public List<LibraryInfo> LibraryInfos
        {
            get
            {
                // A null passed to the setter, or left by the parameterless constructor, is
                // replaced here by a new empty list, so this getter never returns null.
                if (_libraryInfos == null)
                {
                    _libraryInfos = new List<LibraryInfo>();
                }
                return _libraryInfos;
            }
            set
            {
                _libraryInfos = value;
            }
        }

        public bool ContainsLibraryInfo
        {
            // The field is tested first so the getter does not allocate an empty list just to
            // report false.
            get { return _libraryInfos != null && LibraryInfos.Count > 0; }
        }
        #endregion

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    //only advance to next element if element is not empty.
                    //if element is empty, we're already positioned on Endelement.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Children with other names are skipped whole, so they do not end the
                        // loop. Matching items are appended to the existing list without clearing
                        // it.
                        if (reader.LocalName == XML_ELEMENT_LIBRARY_INFO)
                        {
                            LibraryInfo li = new LibraryInfo();
                            li.ReadXml(reader);
                            LibraryInfos.Add(li);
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
            if (CheckForOldSerialization("3.5.0.0"))
            {
                WriteXmlOld(writer);
                return;
            }

            if (ContainsLibraryInfo)
            {
                XmlUtil.WriteXmlSerializableEnumerable<LibraryInfo>(writer, XML_ELEMENT_LIBRARY_INFO, LibraryInfos);
            }
        }

        private void WriteXmlOld(XmlWriter writer)
        {
            if (ContainsLibraryInfo)
            {
                foreach (LibraryInfo libraryInfo in LibraryInfos)
                {
                    // Each item gets its own wrapper element in a fixed namespace, and LibraryInfo
                    // writes only its content inside that wrapper.
                    writer.WriteStartElement(XML_ELEMENT_LIBRARY_INFO, "http://schemas.datacontract.org/2004/07/Almevan.Shared");
                    libraryInfo.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }
        }
    }
}

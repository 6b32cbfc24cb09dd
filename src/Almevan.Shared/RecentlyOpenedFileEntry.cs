/*
 * Keeps the recently opened files for one document package type: a local list and, per library
 * path, a server list, each ordered newest first and trimmed to five entries whenever a file is
 * added. Both collections are created lazily by their getters. The entry serializes itself through
 * IXmlSerializable, writing the type as an attribute, local files under a Local element and each
 * non-empty library list under a Library element carrying its path. ReadXml reads that layout back
 * and also accepts plain File elements that hold the name as text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
    public class RecentlyOpenedFileEntry : IXmlSerializable
    {
        private const string XML_ATTRIBUTE_DOCUMENT_TYPE = "DocumentType";
        private const string XML_ATTRIBUTE_LIBRARY_PATH = "LibraryPath";
        private const string XML_ELEMENT_LOCAL = "Local";
        private const string XML_ELEMENT_LIBRARY = "Library";
        private const string XML_ELEMENT_RECENT_FILE = "RecentFile";

        /// <summary>
        /// Backing fields stay null until first use, so WriteXml can skip an untouched collection
        /// without creating it.
        /// </summary>
        private List<RecentFile> _localFiles;
        /// <summary>
        /// Keyed by library path; each value is a newest-first list of files opened from that
        /// library.
        /// </summary>
        private Dictionary<string, List<RecentFile>> _serverFiles;

        public RecentlyOpenedFileEntry()
        { }

        public RecentlyOpenedFileEntry(DocumentPackageType documentType)
        {
            DocumentType = documentType;
        }

        public DocumentPackageType DocumentType { get; set; }

        public List<RecentFile> LocalFiles
        {
            get
            {
                if (_localFiles == null)
                {
                    _localFiles = new List<RecentFile>();
                }
                return _localFiles;
            }
        }

        public Dictionary<string, List<RecentFile>> ServerFiles
        {
            get
            {
                if (_serverFiles == null)
                {
                    _serverFiles = new Dictionary<string, List<RecentFile>>();
                }
                return _serverFiles;
            }
        }

        public void AddLocalFile(string file)
        {
            if (!string.IsNullOrEmpty(file))
            {
                // Removing first keeps each name once, so re-adding moves it to the front: with
                // a,b,c,d,e adding c gives c,a,b,d,e, and adding f then gives f,c,a,b,d.
                RemoveLocalFile(file);

                LocalFiles.Insert(0, new RecentFile(file));
                // Take(5) replaces the list with a new one, so a list obtained from LocalFiles
                // before this call no longer tracks the entry.
                _localFiles = LocalFiles.Take(5).ToList();
            }
        }

        public void AddServerFile(string libraryPath, string file)
        {
            // libraryPath must not be null, since Dictionary throws on a null key.
            if (!ServerFiles.ContainsKey(libraryPath))
            {
                ServerFiles[libraryPath] = new List<RecentFile>();
            }

            RemoveServerFile(libraryPath, file);

            ServerFiles[libraryPath].Insert(0, new RecentFile(file));
            // Applies the same move-to-front and cap of five as AddLocalFile to the one library
            // list; because the list is replaced, a list returned earlier by GetServerFiles is
            // detached.
            ServerFiles[libraryPath] = ServerFiles[libraryPath].Take(5).ToList();
        }

        public void RemoveLocalFile(string file)
        {
            // Removes every entry whose Filename equals the given name.
            LocalFiles.RemoveAll(entry => entry.Filename == file);
        }

        public void RemoveServerFile(string libraryPath, string file)
        {
            if (ServerFiles.ContainsKey(libraryPath))
            {
                ServerFiles[libraryPath].RemoveAll(entry => entry.Filename == file);
            }
        }

        public List<RecentFile> GetServerFiles(string libraryPath)
        {
            // A known library returns its stored list, so changes to that list show in the entry;
            // an unknown library gets a new empty list that is not stored.
            return !ServerFiles.ContainsKey(libraryPath) ? new List<RecentFile>() : ServerFiles[libraryPath];
        }

        public XmlSchema GetSchema()
        {
            // Returning null is the usual IXmlSerializable answer when no schema is supplied.
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // IsEmptyElement must be read before ReadStartElement moves past the start tag; an
                // empty element has no end tag, so ReadEndElement is skipped for it.
                bool isEmpty = reader.IsEmptyElement;
                // Read from the DocumentType attribute, with Generic passed as the default.
                DocumentType = reader[XML_ATTRIBUTE_DOCUMENT_TYPE].TryParse<DocumentPackageType>(DocumentPackageType.Generic);
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    // Read files are appended to whatever lists already exist; reading neither
                    // clears them nor trims them to five.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        //Local File
                        if (reader.LocalName == XML_ELEMENT_LOCAL)
                        {
                            bool isLocalEmpty = reader.IsEmptyElement;
                            reader.ReadStartElement();

                            if (!isLocalEmpty)
                            {
                                while (reader.MoveToContent() == XmlNodeType.Element)
                                {
                                    if (reader.LocalName == "File")
                                    {
                                        // A File element carries the name as its text, and
                                        // ReadElementString also moves past its end tag.
                                        LocalFiles.Add(new RecentFile(reader.ReadElementString()));
                                    }
                                    else if (reader.LocalName == XML_ELEMENT_RECENT_FILE)
                                    {
                                        var recentFile = new RecentFile();
                                        recentFile.ReadXml(reader);
                                        LocalFiles.Add(recentFile);
                                    }
                                    else
                                    {
                                        // Unknown child elements are skipped whole, subtree
                                        // included.
                                        reader.Skip();
                                    }
                                }
                                reader.ReadEndElement();
                            }
                        }
                        //Server File
                        else if (reader.LocalName == XML_ELEMENT_LIBRARY)
                        {
                            // The attribute must be read before ReadStartElement, while the reader
                            // still stands on the Library start tag.
                            var libraryName = reader[XML_ATTRIBUTE_LIBRARY_PATH];
                            bool isServerEmpty = reader.IsEmptyElement;
                            reader.ReadStartElement();

                            if (!isServerEmpty)
                            {
                                // File children are read into the dictionary only when the Library
                                // element names a path.
                                if (!string.IsNullOrEmpty(libraryName))
                                {
                                    if (!ServerFiles.ContainsKey(libraryName))
                                    {
                                        ServerFiles[libraryName] = new List<RecentFile>();
                                    }

                                    while (reader.MoveToContent() == XmlNodeType.Element)
                                    {
                                        if (reader.LocalName == "File")
                                        {
                                            ServerFiles[libraryName].Add(new RecentFile(reader.ReadElementString()));
                                        }
                                        else if (reader.LocalName == XML_ELEMENT_RECENT_FILE)
                                        {
                                            var recentFile = new RecentFile();
                                            recentFile.ReadXml(reader);
                                            ServerFiles[libraryName].Add(recentFile);
                                        }
                                        else
                                        {
                                            reader.Skip();
                                        }
                                    }
                                }
                                reader.ReadEndElement();
                            }
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    // Consumes the end tag of the entry's own element.
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Writes onto the element the caller has already opened, as IXmlSerializable expects,
            // with the type written by name through DocumentPackageTypeUtil.
            writer.WriteAttributeString(XML_ATTRIBUTE_DOCUMENT_TYPE, DocumentPackageTypeUtil.GetName(DocumentType));

            // Uses the backing field so writing never creates the list; an empty local list writes
            // no Local element.
            if (_localFiles != null && _localFiles.Count > 0)
            {
                writer.WriteStartElement(XML_ELEMENT_LOCAL);
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_RECENT_FILE, LocalFiles);
                writer.WriteEndElement();
            }

            if (_serverFiles != null && _serverFiles.Count > 0)
            {
                foreach (var entry in _serverFiles)
                {
                    // A library whose list has been emptied by removals is left out of the output.
                    if (entry.Value.Count > 0)
                    {
                        writer.WriteStartElement(XML_ELEMENT_LIBRARY);
                        writer.WriteAttributeString(XML_ATTRIBUTE_LIBRARY_PATH, entry.Key);
                        XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_RECENT_FILE, entry.Value);
                        writer.WriteEndElement();
                    }
                }
            }
        }
    }
}

/*
 * Remembers which library folders are expanded as a tree of named entries and persists it through
 * IXmlSerializable. WriteXml puts the name in an attribute and passes only expanded children to
 * XmlUtil under the Folder element name; ReadXml rebuilds the tree recursively and marks every
 * folder it reads as expanded. A round trip therefore keeps the expanded branches and drops
 * collapsed ones.
 */
using System.Linq;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
    public class LibraryFolderPreference : IXmlSerializable
    {

        #region Constants

        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ELEMENT_FOLDER = "Folder";

        #endregion

        #region Members
        private List<LibraryFolderPreference> _folders;
        #endregion

        #region Constructor

        public LibraryFolderPreference()
        {
        }

        public LibraryFolderPreference(string name, bool isExpanded)
        {
            Name = name;
            IsExpanded = isExpanded;
        }

        #endregion

        #region Properties

        public string Name { get; set; }
        public bool IsExpanded { get; set; }

        public List<LibraryFolderPreference> Folders
        {
            get
            {
                if (_folders == null)
                {
                    _folders = new List<LibraryFolderPreference>();
                }
                return _folders;
            }
            set { _folders = value; }
        }

        /// <summary>
        /// Checks the field first so asking does not create an empty list through the Folders
        /// getter.
        /// </summary>
        public bool ContainsFolder
        {
            get { return _folders != null && Folders.Count > 0; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the first direct child whose Name equals the argument exactly (ordinal,
        /// case-sensitive), or null; deeper levels are not searched.
        /// </summary>
        public LibraryFolderPreference GetFolder(string name)
        {
            if (!ContainsFolder)
            {
                return null;
            }

            return Folders.FirstOrDefault(p => p.Name == name);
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
                // Captured before ReadStartElement moves past the start tag; a self-closing
                // element has no children or end tag to consume.
                var isEmpty = reader.IsEmptyElement;

                // Taken from the Name attribute; null if the attribute is absent.
                Name = reader[XML_ATTRIBUTE_NAME];
                // Every folder read back counts as expanded, since only expanded folders are
                // written.
                IsExpanded = true;

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    // Reads child elements until the parent's end tag: Folder children recurse,
                    // anything else is skipped with its whole subtree.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_FOLDER)
                        {
                            var folderPref = new LibraryFolderPreference();
                            folderPref.ReadXml(reader);
                            Folders.Add(folderPref);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    // Consumes the parent's end tag so the reader is left just after this element
                    // for the caller.
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Expects the enclosing element to be open already, as IXmlSerializable writing does; the
        /// attribute must be written before any child.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);

            if (ContainsFolder)
            {
                // Collapsed children are not passed on, so nothing beneath them is written from
                // here.
                var expandedFolders = Folders.Where(p => p.IsExpanded);
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_FOLDER, expandedFolders);
            }
        }

        #endregion
    }
}

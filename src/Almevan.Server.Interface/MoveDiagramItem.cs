/*
 * Keeps one DiagramItem together with two parent-id lists, the parents before and after. ReadXml
 * fills all three from one XML element. It reads the root's Version attribute first and passes it
 * to DiagramReaderUtil for a Group or Device child. OldParentIds and NewParentIds children are
 * read as string lists.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared;

namespace Almevan.Server.Interface
{
    public class MoveDiagramItem : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_VERSION = "Version";
        public const string XML_ELEMENT_GROUP = "Group";
        public const string XML_ELEMENT_DEVICE = "Device";
        public const string XML_ELEMENT_INTERFACE_VIEW = "Interface";
        public const string XML_ELEMENT_OLD_PARENT_IDS = "OldParentIds";
        public const string XML_ELEMENT_NEW_PARENT_IDS = "NewParentIds";
        public const string XML_ELEMENT_ID = "Id";

        #region Attributes
        /// <summary>
        /// Both lists are created lazily by their getters, so neither property returns null.
        /// </summary>
        private List<string> _oldParentIds;
        private List<string> _newParentIds;

        #endregion

        #region Constructor

        public MoveDiagramItem()
        {
        }

        /// <summary>
        /// Both lists are stored by reference, so ReadXml on this instance appends to the caller's
        /// lists.
        /// </summary>
        public MoveDiagramItem(List<string> oldParentIds, List<string> newParentIds, DiagramItem entity)
        {
            OldParentIds = oldParentIds;
            NewParentIds = newParentIds;
            Entity = entity;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the previous parent ids
        /// </summary>
        public List<string> OldParentIds
        {
            get
            {
                if (_oldParentIds == null)
                    _oldParentIds = new List<string>();
                return _oldParentIds;
            }
            set => _oldParentIds = value;
        }

        /// <summary>
        /// Gets or sets the new parent ids
        /// </summary>
        public List<string> NewParentIds
        {
            get
            {
                if (_newParentIds == null)
                    _newParentIds = new List<string>();
                return _newParentIds;
            }
            set => _newParentIds = value;
        }


        /// <summary>
        /// Gets or sets the entity
        /// </summary>
        public object Entity { get; set; }

        #endregion

        #region IXmlSerializable Methods

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads the value from an Xml document
        /// </summary>
        /// <param name="reader">Xml reader</param>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Taken before ReadStartElement: a self-closing root has no end tag, so the child
                // loop and ReadEndElement are skipped when this is set.
                var isEmpty = reader.IsEmptyElement;
                // Read while still on the start tag, where attributes are available; the value is
                // null if the attribute is absent.
                var version = reader[XML_ATTRIBUTE_VERSION];

                // Read open document tag
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // For <OldParentIds/> one Read consumes the element; otherwise each
                        // child's text is appended and the second Read consumes the end tag.
                        if (reader.LocalName == XML_ELEMENT_OLD_PARENT_IDS)
                        {
                            var isEmptyList = reader.IsEmptyElement;
                            reader.Read();
                            if (!isEmptyList)
                            {
                                while (reader.MoveToContent() == XmlNodeType.Element)
                                {
                                    OldParentIds.Add(reader.ReadElementString());
                                }
                                reader.Read();
                            }
                        }

                        // This is a separate if, not an else-branch, so it is tested on the node
                        // reached right after an OldParentIds list. When NewParentIds follows
                        // directly, both lists are read in one pass of the loop; otherwise the
                        // else chain below handles that node.
                        if (reader.LocalName == XML_ELEMENT_NEW_PARENT_IDS)
                        {
                            var isEmptyList = reader.IsEmptyElement;
                            reader.Read();
                            if (!isEmptyList)
                            {
                                while (reader.MoveToContent() == XmlNodeType.Element)
                                {
                                    NewParentIds.Add(reader.ReadElementString());
                                }
                                reader.Read();
                            }
                        }
                        else if (reader.LocalName == XML_ELEMENT_GROUP || reader.LocalName == XML_ELEMENT_DEVICE)
                        {
                            // Entity is set only from Group or Device children, and a later one
                            // overwrites an earlier one.
                            Entity = DiagramReaderUtil.ReadDiagramItem(reader, version);
                            reader.Read();
                        }
                        else
                        {
                            // Any other node reaching here is skipped along with its subtree.
                            reader.Skip();
                        }
                    }

                    // Read end
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
        }

        #endregion

    }
}

/*
 * Couples a DiagramItem or Dataflow entity with the ids of its parents, and ReadXml reads both
 * from one XML element. The root's Version attribute is read before anything else and handed to
 * DiagramReaderUtil with every Group, Device or Interface child. ParentIds children are gathered
 * as strings, and other children are skipped.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared;

namespace Almevan.Server.Interface
{
    public class DeleteDiagramItem : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_VERSION = "Version";
        public const string XML_ELEMENT_GROUP = "Group";
        public const string XML_ELEMENT_DEVICE = "Device";
        public const string XML_ELEMENT_INTERFACE = "Interface";
        public const string XML_ELEMENT_PARENT_IDS = "ParentIds";
        public const string XML_ELEMENT_ID = "Id";
        #region Attributes

        /// <summary>
        /// Filled on demand by the ParentIds getter, which replaces a null value with a new empty
        /// list.
        /// </summary>
        private List<string> _parentIds;

        #endregion

        #region Constructor

        public DeleteDiagramItem()
        {
        }

        public DeleteDiagramItem(Dataflow entity)
        {
            Entity = entity;
        }

        /// <summary>
        /// Keeps a reference to the passed list, so ReadXml appends into the caller's list.
        /// </summary>
        public DeleteDiagramItem(List<string> parentIds, DiagramItem entity)
        {
            ParentIds = parentIds;
            Entity = entity;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the parent ids
        /// </summary>
        public List<string> ParentIds
        {
            get
            {
                if (_parentIds == null)
                    _parentIds = new List<string>();
                return _parentIds;
            }
            set => _parentIds = value;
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
                // Read before the start tag is consumed: a self-closing root has no end tag, so
                // both the loop and ReadEndElement are skipped for it.
                var isEmpty = reader.IsEmptyElement;
                // Null when the attribute is missing; it must be read here because
                // ReadStartElement moves the reader off the root's start tag.
                var version = reader[XML_ATTRIBUTE_VERSION];

                // Read open document tag
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_PARENT_IDS)
                        {
                            // An empty <ParentIds/> is consumed by one Read. A full list has each
                            // child element's text added in order, and the second Read then
                            // consumes its end tag.
                            var isEmptyList = reader.IsEmptyElement;
                            reader.Read();
                            if (!isEmptyList)
                            {
                                while (reader.MoveToContent() == XmlNodeType.Element)
                                {
                                    ParentIds.Add(reader.ReadElementString());
                                }
                                reader.Read();
                            }
                        }
                        else if (reader.LocalName == XML_ELEMENT_GROUP || reader.LocalName == XML_ELEMENT_DEVICE)
                        {
                            // When several entity elements appear, each overwrites Entity, leaving
                            // the last one read.
                            Entity = DiagramReaderUtil.ReadDiagramItem(reader, version);
                            reader.Read();
                        }
                        else if (reader.LocalName == XML_ELEMENT_INTERFACE)
                        {
                            Entity = DiagramReaderUtil.ReadDataflow(reader, version);
                            reader.Read();
                        }
                        else
                        {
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

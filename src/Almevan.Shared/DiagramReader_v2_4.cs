/*
 * Builds a Diagram from an XmlReader over a version 2.4 diagram document. ReadDiagram sends Group
 * to the recursive ReadDiagramItem and Interfaces to ReadDataflows, and skips any other element at
 * that level together with its subtree. Items and dataflows also receive a LastModifiedDate. A
 * dataflow's segments come both from chains of Item ids and from explicit Segment elements, all
 * appended to one list as they are read. Each nested reader normally returns with the XmlReader on
 * the end tag of the element it consumed, so the caller's next Read continues after it.
 */
using Almevan.Shared.Util;
using System;
using System.Xml;
using System.Drawing;

namespace Almevan.Shared
{
    /// <summary>
    /// Reads a diagram model xml file within the following format:
    /// Version 2.4
    /// </summary>
    public class DiagramReader_v2_4 : IDiagramReader
    {
        #region Variables
        # region Element and attribute names
        /// <summary>
        /// These names are matched case-sensitively against LocalName, so namespace prefixes are
        /// ignored.
        /// </summary>
        public const string XML_ELEMENT_INTERFACE_LIBRARY = "InterfaceLibrary";
        public const string XML_ELEMENT_GROUP = "Group";
        public const string XML_ELEMENT_DEVICE = "Device";
        public const string XML_ELEMENT_INTERFACES = "Interfaces";
        public const string XML_ELEMENT_INTERFACE = "Interface";
        public const string XML_ELEMENT_SEGMENT = "Segment";
        public const string XML_ELEMENT_ITEM = "Item";
        public const string XML_ATTRIBUTE_VERSION = "Version";
        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_INTERFACE_ENGINE_CONNECTION_NAME = "InterfaceEngineConnectionName";
        public const string XML_ATTRIBUTE_TYPE = "Type";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_DESCRIPTION = "Description";
        public const string XML_ATTRIBUTE_LOCATION_X = "LocationX";
        public const string XML_ATTRIBUTE_LOCATION_Y = "LocationY";
        public const string XML_ATTRIBUTE_INNER_LOCATION_X = "InnerLocationX";
        public const string XML_ATTRIBUTE_INNER_LOCATION_Y = "InnerLocationY";
        public const string XML_ATTRIBUTE_VENDOR = "Vendor";
        public const string XML_ATTRIBUTE_CONNECTION_INFORMATION = "ConnectionInformation";
        public const string XML_ATTRIBUTE_PARENT_FOLDER = "ParentFolder";
        public const string XML_ATTRIBUTE_LAST_MODIFIED_DATE = "LastModifiedDate";
        # endregion
        #endregion

        #region Events
        public event EventHandler<EventArgs> Loading_Error;
        #endregion

        #region Methods (public)
        /// <see cref="IDiagramReader.ReadDiagram(XmlReader)"/>
        public Diagram ReadDiagram(XmlReader reader)
        {
            Diagram diagram = new Diagram();

            // MoveToContent skips whitespace, comments and the XML declaration; the loop ends at
            // the first content node that is not an element start.
            while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element))
            {
                if (reader.IsStartElement())
                {
                    if (reader.LocalName == XML_ELEMENT_GROUP)
                    {
                        // A later Group at this level replaces the earlier root.
                        diagram.RootItem = this.ReadDiagramItem(reader);
                    }
                    else if (reader.LocalName == XML_ELEMENT_INTERFACES)
                    {
                        ReadDataflows(reader, diagram);
                    }
                    else
                    {
                        // Skip discards the element together with its whole subtree, so Group and
                        // Interfaces must appear at the level this loop walks; anything nested
                        // inside an unrecognized element is never read.
                        reader.Skip();
                    }
                }
            }

            return diagram;
        }

        /// <see cref="IDiagramReader.ReadDiagramItemIconManager(XmlReader)"/>
        public DiagramItemIconManager ReadDiagramItemIconManager(XmlReader reader)
        {
            // Returns a new default instance without touching the reader, as do the icon, segment,
            // segment-item and import readers below.
            return new DiagramItemIconManager();
        }

        /// <see cref="IDiagramReader.ReadDiagramItem(XmlReader)"/>
        public DiagramItem ReadDiagramItem(XmlReader reader)
        {
            DiagramItem item = new DiagramItem();
            // Absent attributes come back from the indexer as null, so any of these properties may
            // be null.
            item.Id = reader[XML_ATTRIBUTE_ID];
            item.Name = reader[XML_ATTRIBUTE_NAME];
            item.Description = reader[XML_ATTRIBUTE_DESCRIPTION];
            item.IconId = this.GetDiagramItemIconId(reader[XML_ATTRIBUTE_TYPE]);
            item.Vendor = reader[XML_ATTRIBUTE_VENDOR];
            item.IpAddress = reader[XML_ATTRIBUTE_CONNECTION_INFORMATION];
            // ReadInt turns absent or unparsable coordinates into 0, e.g. LocationX="7" with no
            // LocationY gives (7, 0).
            item.Location = new Point(ReadInt(reader[XML_ATTRIBUTE_LOCATION_X]), ReadInt(reader[XML_ATTRIBUTE_LOCATION_Y]));
            // The raw LastModifiedDate attribute, null when absent, is handed to
            // DateUtil.TryParseWithStandardFormat.
            item.LastModifiedDate = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_LAST_MODIFIED_DATE]);

            // InnerLocation is assigned only when both coordinates are non-empty; one missing
            // coordinate leaves it at its default.
            if (!String.IsNullOrEmpty(reader[XML_ATTRIBUTE_INNER_LOCATION_X]) && !String.IsNullOrEmpty(reader[XML_ATTRIBUTE_INNER_LOCATION_Y]))
            {
                item.InnerLocation = new Point(FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_INNER_LOCATION_X]), FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_INNER_LOCATION_Y]));
            }

            // A self-closing element has no children and no end tag, so reading on would consume
            // the parent's siblings.
            if (!reader.IsEmptyElement)
            {
                // Group and Device children recurse to any depth. Unlike ReadDiagram, other
                // children are not skipped, and the loop ends at the first non-element content,
                // normally this item's end tag.
                while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element))
                {
                    if (reader.LocalName == XML_ELEMENT_GROUP)
                    {
                        item.AddItem(this.ReadDiagramItem(reader));
                    }
                    else if (reader.LocalName == XML_ELEMENT_DEVICE)
                    {
                        item.AddItem(this.ReadDiagramItem(reader));
                    }
                }
            }

            return item;
        }

        /// <see cref="IDiagramReader.ReadDiagramItemIcon(XmlReader)"/>
        public DiagramItemIcon ReadDiagramItemIcon(XmlReader reader)
        {
            return new DiagramItemIcon();
        }

        /// <see cref="IDiagramReader.ReadDataflow(XmlReader)"/>
        public Dataflow ReadDataflow(XmlReader reader)
        {
            return ReadDataflowEntry(reader);
        }

        /// <see cref="IDiagramReader.ReadDataflowSegment(XmlReader)"/>
        public DataflowSegment ReadDataflowSegment(XmlReader reader)
        {
            return new DataflowSegment();
        }

        /// <see cref="IDiagramReader.ReadDataflowSegmentItem(XmlReader)"/>
        public DataflowSegmentItem ReadDataflowSegmentItem(XmlReader reader)
        {
            return new DataflowSegmentItem();
        }

        /// <see cref="IDiagramReader.ReadDiagramImportSource(XmlReader)"/>
        public DiagramImportSource ReadDiagramImportSource(XmlReader reader)
        {
            return new DiagramImportSource();
        }

        /// <see cref="IDiagramReader.ReadDiagramImportContext(XmlReader)"/>
        public DiagramImportContext ReadDiagramImportContext(XmlReader reader)
        {
            return new DiagramImportContext();
        }
        #endregion

        #region Methods (protected)
        /// <summary>
        /// Invokes Loading_Error only when a handler is attached.
        /// </summary>
        protected void OnLoading_Error(object sender, EventArgs e)
        {
            if (Loading_Error != null)
            {
                Loading_Error(sender, e);
            }
        }
        #endregion

        #region Methods (private)
        /// <summary>
        /// Exact, case-sensitive mapping from Type to a built-in icon id; "UnknownDevice", null and
        /// any unlisted or differently cased text all give CommonSystem.
        /// </summary>
        private string GetDiagramItemIconId(string type)
        {
            string iconId;
            switch (type)
            {
                case "HL7Device":
                    iconId = DiagramItemIcon.HL7System.Id;
                    break;

                case "Hospital":
                    iconId = DiagramItemIcon.Hospital.Id;
                    break;

                case "Server":
                    iconId = DiagramItemIcon.Server.Id;
                    break;

                case "InterfaceEngine":
                    iconId = DiagramItemIcon.InterfaceEngine.Id;
                    break;

                case "UnknownDevice":
                default:
                    iconId = DiagramItemIcon.CommonSystem.Id;
                    break;
            }

            return iconId;
        }

        /// <summary>
        /// With the reader on Interfaces, adds one Dataflow per consecutive Interface child; the
        /// first differently named child or the end tag stops it, and a self-closing Interfaces
        /// adds nothing.
        /// </summary>
        private static void ReadDataflows(XmlReader reader, Diagram diagram)
        {
            if (!reader.IsEmptyElement)
            {
                while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == XML_ELEMENT_INTERFACE)
                {
                    diagram.AddDataflow(ReadDataflowEntry(reader));
                }
            }
        }

        /// <summary>
        /// Reads an Interface element's attributes and its Item and Segment children into one
        /// Dataflow.
        /// </summary>
        private static Dataflow ReadDataflowEntry(XmlReader reader)
        {
            Dataflow dataflow = new Dataflow();
            dataflow.Id = reader[XML_ATTRIBUTE_ID];
            dataflow.Name = reader[XML_ATTRIBUTE_NAME];
            dataflow.Description = reader[XML_ATTRIBUTE_DESCRIPTION];
            dataflow.LastModifiedDate = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_LAST_MODIFIED_DATE]);

            if (!reader.IsEmptyElement)
            {
                // previousItemId survives any Segment or skipped element in between, so Items on
                // either side still link: Item A, Segment(X,Y), Item B give (X,Y) and then (A,B).
                string previousItemId = null;
                while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element))
                {
                    if (reader.LocalName == XML_ELEMENT_ITEM)
                    {
                        string itemId = ReadItemId(reader);
                        // Items A, B, C give (A,B) and (B,C); an Item with an empty or missing id
                        // is still linked from its predecessor but starts no link itself.
                        if (!String.IsNullOrEmpty(previousItemId))
                        {
                            dataflow.Segments.Add(new DataflowSegment()
                            {
                                Item1 = new DataflowSegmentItem() { Id = previousItemId },
                                Item2 = new DataflowSegmentItem() { Id = itemId }
                            });
                        }
                        previousItemId = itemId;
                    }
                    else if (reader.LocalName == XML_ELEMENT_SEGMENT)
                    {
                        // A self-closing Segment adds nothing and leaves the reader on it.
                        if (!reader.IsEmptyElement)
                        {
                            DataflowSegmentItem IncomingItem = null;
                            DataflowSegmentItem OutgoingItem = null;
                            // The first Item id becomes the incoming end and the second the
                            // outgoing end; further Items are read but ignored. The loop stops at
                            // the first non-Item content, normally the Segment's end tag.
                            while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element) && (reader.LocalName == XML_ELEMENT_ITEM))
                            {
                                var segmentItemId = ReadItemId(reader);
                                if (IncomingItem == null)
                                {
                                    IncomingItem = new DataflowSegmentItem() { Id = segmentItemId };
                                }
                                else if (OutgoingItem == null)
                                {
                                    OutgoingItem = new DataflowSegmentItem() { Id = segmentItemId };
                                }
                            }

                            // Only a Segment with at least two Items adds a segment; a single Item
                            // is dropped. The ids inside may still be null when an Id attribute
                            // was missing.
                            if (IncomingItem != null && OutgoingItem != null)
                            {
                                dataflow.Segments.Add(new DataflowSegment() { Item1 = IncomingItem, Item2 = OutgoingItem });
                            }
                        }
                    }
                    else
                    {
                        // Unrecognized children of an Interface are discarded with their subtrees.
                        reader.Skip();
                    }
                }
            }

            return dataflow;
        }

        private static string ReadItemId(XmlReader reader)
        {
            return reader[XML_ATTRIBUTE_ID];
        }

        /// <summary>
        /// Gives 0 for null, non-numeric or out-of-range text, using the current culture.
        /// </summary>
        private static int ReadInt(string value)
        {
            int result;
            if (!int.TryParse(value, out result))
            {
                return 0;
            }

            return result;
        }
        #endregion
    }
}

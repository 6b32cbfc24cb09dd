/*
 * Builds a Diagram from an XmlReader over a version 2.3 diagram document. ReadDiagram sends a
 * Group element to ReadDiagramItem, which recurses through nested Group and Device elements to
 * build the item tree. It sends an Interfaces element to ReadDataflows, which turns each Interface
 * into a Dataflow whose segments join consecutive Item ids. Each nested reader normally leaves the
 * XmlReader on the end tag of the element it consumed, or on the element itself when it is
 * self-closing, so the caller's next Read moves on to what follows.
 */
using Almevan.Shared.Util;
using System;
using System.Xml;
using System.Drawing;

namespace Almevan.Shared
{
    /// <summary>
    /// Reads a diagram model xml file within the following format:
    /// Version 2.3
    /// </summary>
    public class DiagramReader_v2_3 : IDiagramReader
    {
        #region Variables
        # region Element and attribute names
        /// <summary>
        /// Element and attribute names are compared with == against LocalName, so matching is
        /// case-sensitive and ignores any namespace prefix.
        /// </summary>
        private const string XML_ELEMENT_INTERFACE_LIBRARY = "InterfaceLibrary";
        private const string XML_ELEMENT_GROUP = "Group";
        private const string XML_ELEMENT_DEVICE = "Device";
        private const string XML_ELEMENT_INTERFACES = "Interfaces";
        private const string XML_ELEMENT_INTERFACE = "Interface";
        private const string XML_ELEMENT_ITEM = "Item";
        private const string XML_ATTRIBUTE_VERSION = "Version";
        private const string XML_ATTRIBUTE_ID = "Id";
        private const string XML_ATTRIBUTE_INTERFACE_ENGINE_CONNECTION_NAME = "InterfaceEngineConnectionName";
        private const string XML_ATTRIBUTE_TYPE = "Type";
        private const string XML_ATTRIBUTE_NAME = "Name";
        private const string XML_ATTRIBUTE_DESCRIPTION = "Description";
        private const string XML_ATTRIBUTE_LOCATION_X = "LocationX";
        private const string XML_ATTRIBUTE_LOCATION_Y = "LocationY";
        private const string XML_ATTRIBUTE_INNER_LOCATION_X = "InnerLocationX";
        private const string XML_ATTRIBUTE_INNER_LOCATION_Y = "InnerLocationY";
        private const string XML_ATTRIBUTE_VENDOR = "Vendor";
        private const string XML_ATTRIBUTE_CONNECTION_INFORMATION = "ConnectionInformation";
        # endregion
        #endregion

        #region Events
        public event EventHandler<EventArgs> Loading_Error;
        #endregion

        #region Methods (public)
        /// <see cref="IDiagramReader.ReadDiagram(XmlReader)"/>
        public Diagram ReadDiagram(XmlReader reader)
        {
            // RootItem is assigned only when a Group element is met; otherwise the diagram keeps
            // whatever the Diagram constructor set.
            Diagram diagram = new Diagram();

            // MoveToContent skips whitespace, comments and the XML declaration, and the loop stops
            // at the first content node that is not an element start, such as an end tag. Other
            // elements are not skipped, so the next Read steps into their children, which is how
            // Group and Interfaces are reached beneath an enclosing element.
            while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element))
            {
                if (reader.IsStartElement())
                {
                    if (reader.LocalName == XML_ELEMENT_GROUP)
                    {
                        // A later Group at this level replaces the earlier root; ReadDiagramItem
                        // returns with the reader on the Group's end tag.
                        diagram.RootItem = this.ReadDiagramItem(reader);
                    }
                    else if (reader.LocalName == XML_ELEMENT_INTERFACES)
                    {
                        ReadDataflows(reader, diagram);
                    }
                }
            }

            return diagram;
        }

        /// <see cref="IDiagramReader.ReadDiagramItemIconManager(XmlReader)"/>
        public DiagramItemIconManager ReadDiagramItemIconManager(XmlReader reader)
        {
            // Returns a new default instance without reading anything, leaving the reader where it
            // was; the icon, segment, segment-item and import readers below behave the same way.
            return new DiagramItemIconManager();
        }

        /// <see cref="IDiagramReader.ReadDiagramItem(XmlReader)"/>
        public DiagramItem ReadDiagramItem(XmlReader reader)
        {
            DiagramItem item = new DiagramItem();
            // The XmlReader indexer returns null for an absent attribute, so Id, Name,
            // Description, Vendor and IpAddress may be null.
            item.Id = reader[XML_ATTRIBUTE_ID];
            item.Name = reader[XML_ATTRIBUTE_NAME];
            item.Description = reader[XML_ATTRIBUTE_DESCRIPTION];
            item.IconId = this.GetDiagramItemIconId(reader[XML_ATTRIBUTE_TYPE]);
            item.Vendor = reader[XML_ATTRIBUTE_VENDOR];
            item.IpAddress = reader[XML_ATTRIBUTE_CONNECTION_INFORMATION];
            // ReadInt maps an absent or unparsable coordinate to 0, e.g. LocationX="12" and
            // LocationY="abc" give (12, 0).
            item.Location = new Point(ReadInt(reader[XML_ATTRIBUTE_LOCATION_X]), ReadInt(reader[XML_ATTRIBUTE_LOCATION_Y]));

            // InnerLocation is set only when both coordinates are present and non-empty; if either
            // is missing, the item keeps its default InnerLocation.
            if (!String.IsNullOrEmpty(reader[XML_ATTRIBUTE_INNER_LOCATION_X]) && !String.IsNullOrEmpty(reader[XML_ATTRIBUTE_INNER_LOCATION_Y]))
            {
                item.InnerLocation = new Point(FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_INNER_LOCATION_X]), FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_INNER_LOCATION_Y]));
            }

            // A self-closing element has no children and no end tag, so reading further would
            // consume the parent's following siblings.
            if (!reader.IsEmptyElement)
            {
                // Each Group or Device child is read recursively, giving an item tree of any
                // depth; the loop ends at the first non-element content, normally this item's end
                // tag, where the caller expects the reader to be.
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
        /// Invokes Loading_Error only when at least one handler is attached, passing sender and
        /// arguments through unchanged.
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
        /// Maps the Type attribute to a built-in icon id by exact, case-sensitive match: "Server"
        /// gives DiagramItemIcon.Server.Id, while "server", "UnknownDevice", any other text, or a
        /// missing attribute (null) fall through to CommonSystem.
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
        /// Expects the reader on the Interfaces element and adds one Dataflow per consecutive
        /// Interface child; reading stops at the first child with another name or at the end tag,
        /// and a self-closing Interfaces adds nothing.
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

        private static Dataflow ReadDataflowEntry(XmlReader reader)
        {
            Dataflow dataflow = new Dataflow();
            dataflow.Id = reader[XML_ATTRIBUTE_ID];
            dataflow.Name = reader[XML_ATTRIBUTE_NAME];
            dataflow.Description = reader[XML_ATTRIBUTE_DESCRIPTION];

            if (!reader.IsEmptyElement)
            {
                string previousItemId = null;
                // Only consecutive Item children are read; the first element with another name
                // ends the loop.
                while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element) && (reader.LocalName == XML_ELEMENT_ITEM))
                {
                    string itemId = ReadItemId(reader);
                    // Each Item after the first links the previous id to its own: Items A, B, C
                    // give segments (A,B) and (B,C). An empty or missing id breaks the chain: A,
                    // (empty), C give only (A, empty), because the empty id becomes
                    // previousItemId.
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
            }

            return dataflow;
        }

        private static string ReadItemId(XmlReader reader)
        {
            return reader[XML_ATTRIBUTE_ID];
        }

        /// <summary>
        /// Returns 0 for null, non-numeric or out-of-range text, e.g. "42" gives 42 while "4.2" or
        /// "99999999999" give 0; this int.TryParse overload uses the current culture.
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

/*
 * Builds a Diagram from XML in the 2.2 layout by walking an XmlReader forward. ReadDiagram sends
 * Group elements to ReadDiagramItem, which recurses through nested Group and Device elements to
 * build the item tree. It sends Interfaces elements to ReadDataflows, which turns each Interface
 * element into a Dataflow whose consecutive Item ids become segments. Each reading loop ends on
 * the first node that is not an element it accepts, and the caller continues from there with Read.
 * Missing or unparseable coordinates become 0, and the device type string selects one of the
 * predefined icon ids.
 */
using Almevan.Shared.Util;
using System;
using System.Drawing;
using System.Linq;
using System.Xml;

namespace Almevan.Shared
{
    /// <summary>
    /// Class to read a diagram in format 2.2 using an XmlReader.
    /// </summary>
    public class DiagramReader_v2_2 : IDiagramReader
    {
        #region Constants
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
        #endregion

        #region ReadDiagram

        /// <summary>
        /// Occures when an error happen
        /// </summary>
        public event EventHandler<EventArgs> Loading_Error;

        /// <summary>
        /// Read a diagram from the current position of an XmlReader.
        /// </summary>
        /// <returns></returns>
        public Almevan.Shared.Diagram ReadDiagram(XmlReader reader)
        {
            Diagram diagram = new Diagram();

            // Read advances before each check, so the node the reader is on when called is never
            // itself examined. MoveToContent skips whitespace and comments, and the loop stops at
            // the first node that is not an element, such as an end tag.
            while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element)
            {                
                if (reader.IsStartElement())
                {
                    if (reader.LocalName == XML_ELEMENT_GROUP)
                    {
                        // If several Group elements appear at this level, the last one read
                        // replaces any earlier root.
                        diagram.RootItem = ReadDiagramItem(reader);
                    }
                    else if (reader.LocalName == XML_ELEMENT_INTERFACES)
                    {
                        ReadDataflows(reader, diagram);
                    }
                }
            }

            return diagram;
        }

        #endregion

        #region ReadDiagramItemIconManager

        /// <summary>
        /// Read a DiagramItemIconManager from the current position of an XmlReader.
        /// </summary>
        /// <returns></returns>
        public DiagramItemIconManager ReadDiagramItemIconManager(XmlReader reader)
        {
            return new DiagramItemIconManager();
        }

        #endregion

        #region ReadDiagramItem

        /// <summary>
        /// Read a DiagramItem from the current position of an XmlReader.
        /// </summary>
        /// <returns></returns>
        public DiagramItem ReadDiagramItem(XmlReader reader)
        {
            // Attributes must be taken while the reader is still on the start element, before any
            // Read moves it. The indexer gives null for an absent attribute, and ReadInt turns a
            // missing LocationX or LocationY into 0.
            DiagramItem diagramItem = new DiagramItem()
            {
                Id = reader[XML_ATTRIBUTE_ID],
                Name = reader[XML_ATTRIBUTE_NAME],
                Description = reader[XML_ATTRIBUTE_DESCRIPTION],
                IconId = GetDiagramItemIconId(reader[XML_ATTRIBUTE_TYPE]),
                Vendor = reader[XML_ATTRIBUTE_VENDOR],
                IpAddress = reader[XML_ATTRIBUTE_CONNECTION_INFORMATION],
                Location = new Point(ReadInt(reader[XML_ATTRIBUTE_LOCATION_X]), ReadInt(reader[XML_ATTRIBUTE_LOCATION_Y])),
            };

            // InnerLocation is assigned only when both inner coordinates are non-empty; with only
            // one of them present it is left unset here.
            if (!string.IsNullOrEmpty(reader[XML_ATTRIBUTE_INNER_LOCATION_X]) && !string.IsNullOrEmpty(reader[XML_ATTRIBUTE_INNER_LOCATION_Y]))
            {
                diagramItem.InnerLocation = new Point(FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_INNER_LOCATION_X]),
                    FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_INNER_LOCATION_Y]));
            }

            // A self-closing element such as <Device/> has no children and no end tag, so calling
            // Read here would consume the following sibling as if it were a child.
            if (!reader.IsEmptyElement)
            {
                // For <Group><Device/><Device/></Group> each Device is read by a recursive call
                // that returns on that Device. The next Read then reaches the second Device, and
                // the one after reaches </Group>, which ends the loop.
                while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element)
                {
                    //recursive calls
                    if (reader.LocalName == XML_ELEMENT_GROUP)
                    {
                        // Each recursive call returns with the reader on its own element if empty,
                        // or on its end tag, which lets this loop continue with Read.
                        diagramItem.AddItem(ReadDiagramItem(reader));
                    }
                    else if (reader.LocalName == XML_ELEMENT_DEVICE)
                    {
                        diagramItem.AddItem(ReadDiagramItem(reader));
                    }
                }
            }

            // The reader is left on this item's end tag, or on the element itself when it is
            // empty.
            return diagramItem;
        }

        #endregion

        #region ReadDiagramItemIcon

        /// <summary>
        /// Read a DiagramItemIcon from the current position of an XmlReader.
        /// </summary>
        /// <returns></returns>
        public DiagramItemIcon ReadDiagramItemIcon(XmlReader reader)
        {
            return new DiagramItemIcon();
        }

        #endregion

        #region ReadDataflow

        /// <summary>
        /// Read a Dataflow from the current position of an XmlReader.
        /// </summary>
        /// <returns></returns>
        public Dataflow ReadDataflow(System.Xml.XmlReader reader)
        {
            // Expects the reader on an Interface start element; the same routine ReadDataflows
            // uses for each entry.
            return ReadDataflowEntry(reader);
        }

        #endregion

        #region ReadDataflowSegment

        /// <summary>
        /// Read a DataflowSegment from the current position of an XmlReader.
        /// </summary>
        /// <returns></returns>
        public DataflowSegment ReadDataflowSegment(System.Xml.XmlReader reader)
        {
            return new DataflowSegment();
        }

        #endregion

        #region ReadDataflowSegmentItem

        /// <summary>
        /// Read a DataflowSegmentItem from the current position of an XmlReader.
        /// </summary>
        /// <returns></returns>
        public DataflowSegmentItem ReadDataflowSegmentItem(System.Xml.XmlReader reader)
        {
            return new DataflowSegmentItem();
        }

        #endregion

        #region ReadDiagramImportSource

        /// <summary>
        /// Read a DiagramImportSource from the current position of an XmlReader.
        /// </summary>
        /// <returns></returns>
        public DiagramImportSource ReadDiagramImportSource(System.Xml.XmlReader reader)
        {
            return new DiagramImportSource();
        }

        #endregion

        #region ReadDiagramImportContext

        /// <summary>
        /// Read a DiagramImportContext from the current position of an XmlReader.
        /// </summary>
        /// <returns></returns>
        public DiagramImportContext ReadDiagramImportContext(System.Xml.XmlReader reader)
        {
            return new DiagramImportContext();
        }

        #endregion

        #region Protected Methods
        /// <summary>
        /// Call all event listeners registered to the event OnLoading_Error.
        /// </summary>
        /// <param name="sender">Object that has notify the event</param>
        /// <param name="e">Arguments allocated for the event.</param>
        protected void OnLoading_Error(object sender, EventArgs e)
        {

            // The null check avoids a NullReferenceException when no handler is subscribed.
            if (Loading_Error != null)
            {
                Loading_Error(sender, e);
            }
        }
        #endregion

        #region Private Methods

        private string GetDiagramItemIconId(string type)
        {
            // Both null and any unrecognized type string fall to default, so every item receives
            // an icon id.
            switch (type)
            {
                case "HL7Device":
                    return DiagramItemIcon.HL7System.Id;
                case "Hospital":
                    return DiagramItemIcon.Hospital.Id;
                case "Server":
                    return DiagramItemIcon.Server.Id;
                case "InterfaceEngine":
                    return DiagramItemIcon.InterfaceEngine.Id;
                case "UnknownDevice":
                default:
                    return DiagramItemIcon.CommonSystem.Id;
            }
        }

        private static void ReadDataflows(XmlReader reader, Diagram diagram)
        {
            if (!reader.IsEmptyElement)
            {
                // The loop stops at the first node that is not an Interface element, usually
                // </Interfaces>.
                while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == XML_ELEMENT_INTERFACE)
                {
                    diagram.AddDataflow(ReadDataflowEntry(reader));
                }
            }
        }

        private static Dataflow ReadDataflowEntry(XmlReader reader)
        {
            var dataflow = new Dataflow()
            {
                Id = reader[XML_ATTRIBUTE_ID],

                Name = reader[XML_ATTRIBUTE_NAME],

                Description = reader[XML_ATTRIBUTE_DESCRIPTION]
            };

            if (!reader.IsEmptyElement)
            {
                // Holds the previous Item's id, so each segment joins two neighbouring items in
                // document order.
                string lastItemId = null;
                while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == XML_ELEMENT_ITEM)
                {
                    var itemId = ReadItemId(reader);

                    // For items A, B, C, the first pass adds nothing and the next two add A→B and
                    // B→C, so n items give n−1 segments.
                    if (!String.IsNullOrEmpty(lastItemId))
                    {
                        dataflow.Segments.Add(
                        new DataflowSegment()
                        {
                            Item1 = new DataflowSegmentItem()
                            {
                                Id = lastItemId
                            },

                            Item2 = new DataflowSegmentItem()
                            {
                                Id = itemId
                            }
                        });
                    }

                    // Updated even when itemId is null. Items A, (no Id), C give one segment from
                    // A to null and no segment ending at C.
                    lastItemId = itemId;

                    
                }
            }

            return dataflow;
        }

        private static string ReadItemId(XmlReader reader)
        {
            // Returns null when the Item has no Id attribute.
            return reader[XML_ATTRIBUTE_ID];
        }

        private static int ReadInt(string value)
        {
            // TryParse fails for null, empty, non-numeric or out-of-range text. "12" gives 12,
            // while "abc" or "3000000000" gives 0.
            if (!int.TryParse(value, out int result))
            {
                return 0;
            }

            return result;
        }
        #endregion
    }

    
}

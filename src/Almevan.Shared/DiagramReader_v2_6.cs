/*
 * Turns a diagram XML document into a Diagram object. The diagram holds a nested tree of groups
 * and devices, a list of dataflows built from two-ended segments, and embedded icon images.
 * ReadDiagram walks the root's children with a forward-only XmlReader. It hands Group, Interfaces
 * and Icons elements to a recursive item reader, a dataflow reader and an icon reader, and skips
 * every other element. Icons that are read are added to the icon manager held by
 * ApplicationContext.Instance. Several IDiagramReader members return new default objects without
 * reading anything.
 */
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

namespace Almevan.Shared
{
    /// <summary>
    /// IDiagramReader implementation whose element and attribute names are the constants below;
    /// ReadDiagram is the only member that walks a whole document.
    /// </summary>
    public class DiagramReader_v2_6 : IDiagramReader
    {
        #region == Constants ==

        // Elements
        public const string XML_ELEMENT_INTERFACE_LIBRARY = "InterfaceLibrary";
        public const string XML_ELEMENT_GROUP = "Group";
        public const string XML_ELEMENT_DEVICE = "Device";
        public const string XML_ELEMENT_INTERFACES = "Interfaces";
        public const string XML_ELEMENT_INTERFACE = "Interface";
        public const string XML_ELEMENT_ICONS = "Icons";
        public const string XML_ELEMENT_ICON = "Icon";
        public const string XML_ELEMENT_SEGMENT = "Segment";
        public const string XML_ELEMENT_ITEM = "Item";

        // Attributes
        public const string XML_ATTRIBUTE_VERSION = "Version";
        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_INTERFACE_ENGINE_CONNECTION_NAME = "InterfaceEngineConnectionName";
        public const string XML_ATTRIBUTE_TYPE = "Type";
        public const string XML_ATTRIBUTE_END_POINT_TYPE = "EndPointType";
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
        public const string XML_ATTRIBUTE_LENGTH = "Length";
        public const string XML_ATTRIBUTE_ICON_ID = "IconId";
        #endregion

        #region == Members ==
        /// <summary>
        /// Raised through OnLoading_Error, which passes on whatever sender and arguments it is
        /// given.
        /// </summary>
        public event EventHandler<EventArgs> Loading_Error;
        #endregion

        #region == IDiagramReader Implementation ==
        /// <summary>
        /// Read diagram from XML content.
        /// </summary>
        /// <param name="reader">The XmlReader containing the XML document with the diagram</param>
        /// <returns></returns>
        public Diagram ReadDiagram(XmlReader reader)
        {
            Diagram diagram = new Diagram();

            // Icons found in the document are added to the manager from the application context,
            // and that manager is stored back into the context after parsing.
            DiagramItemIconManager manager = ApplicationContext.Instance.DiagramItemIconManager;
            // The first element is ignored since it is the InterfaceLibrary root element
            while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element))
            {
                if (reader.IsStartElement())
                {
                    if (reader.LocalName == XML_ELEMENT_GROUP)
                    {
                        // Each Group at this level replaces RootItem, so only the last one read is
                        // kept.
                        diagram.RootItem = ReadDiagramItem(reader);
                        continue;
                    }
                    if (reader.LocalName == XML_ELEMENT_INTERFACES)
                    {
                        ReadDataflows(reader, diagram);
                        continue;
                    }
                    if (reader.LocalName == XML_ELEMENT_ICONS)
                    {
                        // ReadIcons returns only icons that have both an id and a decoded image,
                        // so every icon added here is usable.
                        foreach (var icon in ReadIcons(reader))
                        {
                            manager.AddIcon(icon.Value);
                        }
                        continue;
                    }
                    
                    reader.Skip();
                }
            }
            ApplicationContext.Instance.DiagramItemIconManager = manager;

            return diagram;
        }

        public DiagramItemIconManager ReadDiagramItemIconManager(XmlReader reader)
        {
            // Returns a new, empty manager and does not advance the reader.
            return new DiagramItemIconManager();
        }

        public DiagramItem ReadDiagramItem(XmlReader reader)
        {
            DiagramItem diagramItem = new DiagramItem();

            diagramItem.Id = reader[XML_ATTRIBUTE_ID];
            diagramItem.Name = reader[XML_ATTRIBUTE_NAME];
            diagramItem.Description = reader[XML_ATTRIBUTE_DESCRIPTION];
            // An explicit IconId attribute wins. Otherwise the Type attribute is mapped, so
            // Type="Server" gives DiagramItemIcon.Server.Id, while a missing or unrecognised Type
            // falls through to CommonSystem.
            diagramItem.IconId = !string.IsNullOrEmpty(reader[XML_ATTRIBUTE_ICON_ID]) ? reader[XML_ATTRIBUTE_ICON_ID] : GetDiagramItemIconId(reader[XML_ATTRIBUTE_TYPE]);
            diagramItem.Vendor = reader[XML_ATTRIBUTE_VENDOR];
            diagramItem.IpAddress = reader[XML_ATTRIBUTE_CONNECTION_INFORMATION];
            diagramItem.Location = new Point(FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LOCATION_X]),
                                             FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LOCATION_Y]));
            diagramItem.LastModifiedDate = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_LAST_MODIFIED_DATE]);
            // InnerLocation is set only when both coordinates are present and non-empty; with
            // either one missing, the property keeps whatever value the new DiagramItem started
            // with.
            if (!string.IsNullOrEmpty(reader[XML_ATTRIBUTE_INNER_LOCATION_X]) && !string.IsNullOrEmpty(reader[XML_ATTRIBUTE_INNER_LOCATION_Y]))
            {
                diagramItem.InnerLocation = new Point(FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_INNER_LOCATION_X]),
                                                       FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_INNER_LOCATION_Y]));
            }

            // A self-closing element has no children, so reading further would move into its
            // siblings instead.
            if (!reader.IsEmptyElement)
            {
                while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element))
                {
                    // Group and Device children both recurse into this method, so groups can nest
                    // to any depth and hold devices at any level.
                    if (reader.LocalName == XML_ELEMENT_GROUP)
                    {
                        diagramItem.AddItem(ReadDiagramItem(reader));
                        continue;
                    }
                    if (reader.LocalName == XML_ELEMENT_DEVICE)
                    {
                        diagramItem.AddItem(ReadDiagramItem(reader));
                        continue;
                    }

                    reader.Skip();
                }
            }

            return diagramItem;
        }

        public DiagramItemIcon ReadDiagramItemIcon(XmlReader reader)
        {
            return ReadIcon(reader);
        }

        public Dataflow ReadDataflow(XmlReader reader)
        {
            // Shares the private helper that ReadDiagram uses for each Interface element.
            return ReadDataflowEntry(reader);
        }

        /// <summary>
        /// Returns a new default instance without reading; ReadDataflowSegmentItem,
        /// ReadDiagramImportSource and ReadDiagramImportContext below behave the same way.
        /// </summary>
        public DataflowSegment ReadDataflowSegment(XmlReader reader)
        {
            return new DataflowSegment();
        }

        public DataflowSegmentItem ReadDataflowSegmentItem(XmlReader reader)
        {
            return new DataflowSegmentItem();
        }

        public DiagramImportSource ReadDiagramImportSource(XmlReader reader)
        {
            return new DiagramImportSource();
        }

        public DiagramImportContext ReadDiagramImportContext(XmlReader reader)
        {
            return new DiagramImportContext();
        }
        #endregion

        #region == Event Handlers ==
        protected void OnLoading_Error(object sender, EventArgs e)
        {
            // The event fires only when at least one handler is subscribed.
            if (Loading_Error != null)
            {
                this.Loading_Error(sender, e);
            }
        }
        #endregion

        #region == Helper Methods ==
        /// <summary>
        /// Maps a legacy Type attribute to a built-in icon id. "UnknownDevice", any unlisted value
        /// and null all give the CommonSystem icon.
        /// </summary>
        private string GetDiagramItemIconId(string type)
        {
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
        #endregion

        #region == Helper Xml Reading Methods ==
        /// <summary>
        /// Reads the Interface children of an Interfaces element. The first child with any other
        /// name ends the loop through break rather than being skipped.
        /// </summary>
        private static void ReadDataflows(XmlReader reader, Diagram diagram)
        {
            if (!reader.IsEmptyElement)
            {
                while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element))
                {
                    if (reader.LocalName == XML_ELEMENT_INTERFACE)
                    {
                        diagram.AddDataflow(ReadDataflowEntry(reader));
                        continue;
                    }
                    
                    break;
                }
            }
        }

        /// <summary>
        /// Builds a Dataflow from its Id, Name, Description and LastModifiedDate attributes. It
        /// then reads its Segment children and passes over other children with Skip.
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
                while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element))
                {
                    if (reader.LocalName == XML_ELEMENT_SEGMENT)
                    {
                        if (!reader.IsEmptyElement)
                        {
                            DataflowSegmentItem item1 = null;
                            DataflowSegmentItem item2 = null;

                            // Reads consecutive Item children of a Segment and stops at the first
                            // node that is not an Item element.
                            while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element) && (reader.LocalName == XML_ELEMENT_ITEM))
                            {
                                var id = ReadItemId(reader);
                                var type = EnumUtil.TryParse(reader[XML_ATTRIBUTE_END_POINT_TYPE], DataflowSegmentItemType.Unknown);
                                // The set passed here names Id and EndPointType, the two
                                // attributes already mapped to dedicated properties just above.
                                var customProps = reader.GetCustomProperties(new HashSet<string>() { XML_ATTRIBUTE_ID, XML_ATTRIBUTE_END_POINT_TYPE });

                                DataflowSegmentItem newItem = new DataflowSegmentItem()
                                {
                                    Id = id,
                                    Type = type,
                                };

                                foreach (var prop in customProps)
                                {
                                    // Each remaining attribute name is parsed as a
                                    // DataflowSegmentItemPropertyType, with Other as the fallback
                                    // value. Names that do not parse therefore share the Other
                                    // key, and each later one is assigned over the earlier.
                                    newItem.Properties[EnumUtil.TryParse(prop.Key, DataflowSegmentItemPropertyType.Other)] = prop.Value;
                                }
                                
                                // The first Item becomes Item1 and the second Item2. A third or
                                // later Item is read and then dropped.
                                if (item1 == null)
                                {
                                    item1 = newItem;
                                    continue;
                                }
                                else if (item2 == null)
                                {
                                    item2 = newItem;
                                    continue;
                                }
                            }
                            
                            // A segment is kept only when both ends were read; a Segment with zero
                            // or one Item adds nothing to the dataflow.
                            if ((item1 != null) && (item2 != null))
                            {
                                dataflow.Segments.Add(new DataflowSegment()
                                {
                                    Item1 = item1,
                                    Item2 = item2,
                                });
                            }
                        }

                        continue;
                    }

                    reader.Skip();
                }
            }

            return dataflow;
        }

        private static Dictionary<string, DiagramItemIcon> ReadIcons(XmlReader reader)
        {
            Dictionary<string, DiagramItemIcon> icons = new Dictionary<string, DiagramItemIcon>();
            // Captured before ReadStartElement, because afterwards the reader no longer sits on
            // the Icons element.
            bool isEmptyElement = reader.IsEmptyElement;

            // Consumes the Icons start tag, or the whole element when it is self-closing, which is
            // why the loop and ReadEndElement run only for non-empty elements.
            reader.ReadStartElement();
            if (!isEmptyElement)
            {
                while (reader.MoveToContent() == XmlNodeType.Element)
                {
                    if (reader.LocalName == XML_ELEMENT_ICON)
                    {
                        DiagramItemIcon icon = ReadIcon(reader);
                        // Icons lacking an id or an image are dropped. Dictionary.Add throws
                        // ArgumentException if two icons share an id.
                        if(!string.IsNullOrEmpty(icon.Id) && icon.Image != null)
                            icons.Add(icon.Id, icon);
                        continue;
                    }

                    reader.Skip();
                }

                // Consumes the closing Icons tag, leaving the reader on the node after it.
                reader.ReadEndElement();
            }

            return icons;
        }

        private static DiagramItemIcon ReadIcon(XmlReader reader)
        {
            DiagramItemIcon icon = new DiagramItemIcon();

            // MoveToContent skips whitespace and similar nodes, so the attributes are read from
            // the Icon element itself.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                icon.Id = reader[XML_ATTRIBUTE_ID];
                icon.Name = reader[XML_ATTRIBUTE_NAME];
                int length = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LENGTH]);

                // Image data is read only when there is an id, the element has content and Length
                // is positive. For example, Length="0" or a self-closing Icon leads to Skip, which
                // leaves an icon without an image.
                if (!string.IsNullOrEmpty(icon.Id) && !isEmptyElement && length > 0)
                {
                    // An icon with no Name takes its Id as the display name.
                    icon.Name = string.IsNullOrEmpty(icon.Name) ? icon.Id : icon.Name;
                    // The Length attribute is passed to StreamUtil.ReadStream as the amount of
                    // data to read from the element.
                    var stream = StreamUtil.ReadStream(reader, length);
                    if(stream != null)
                    {
                        // The "as" cast yields null when the decoded image is not a Bitmap, and
                        // ReadIcons then drops the icon.
                        icon.Image = Image.FromStream(stream) as Bitmap;
                    }
                }
                else
                {
                    // Skip moves past the whole Icon element so that the caller's loop can
                    // continue from its next sibling.
                    reader.Skip();
                }
            }

            return icon;
        }

        private static string ReadItemId(XmlReader reader)
        {
            // Returns the Item's Id attribute, or null when it is absent.
            return reader[XML_ATTRIBUTE_ID];
        }
        #endregion
    }
}

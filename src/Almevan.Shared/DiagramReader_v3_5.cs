/*
 * Builds a Diagram object model from a version 3.5 XML document by walking an XmlReader forward
 * once. ReadDiagram reads the root element and sends each child to a matching reader method. Group
 * elements become the diagram item tree through recursive ReadDiagramItem calls. Interface
 * elements become dataflows made of segments with two endpoint items, and Icon elements are added
 * to the application-wide DiagramItemIconManager. Each element reader reads its attributes first,
 * then consumes the start tag, its known children and the end tag, and skips unrecognised children
 * so the reader stays in step.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;
using Almevan.Shared.Util;
using System;

namespace Almevan.Shared
{
    public class DiagramReader_v3_5 : IDiagramReader
    {
        #region == Constants ==
        // Attributes
        const string XML_ATTRIBUTE_ID = "Id";
        const string XML_ATTRIBUTE_INTERFACE_ENGINE_CONNECTION_NAME = "InterfaceEngineConnectionName";
        const string XML_ATTRIBUTE_TYPE = "Type";
        const string XML_ATTRIBUTE_END_POINT_TYPE = "EndPointType";
        const string XML_ATTRIBUTE_NAME = "Name";
        const string XML_ATTRIBUTE_DESCRIPTION = "Description";
        const string XML_ATTRIBUTE_LOCATION_X = "LocationX";
        const string XML_ATTRIBUTE_LOCATION_Y = "LocationY";
        const string XML_ATTRIBUTE_INNER_LOCATION_X = "InnerLocationX";
        const string XML_ATTRIBUTE_INNER_LOCATION_Y = "InnerLocationY";
        const string XML_ATTRIBUTE_VENDOR = "Vendor";
        const string XML_ATTRIBUTE_CONNECTION_INFORMATION = "ConnectionInformation";
        const string XML_ATTRIBUTE_LENGTH = "Length";
        const string XML_ATTRIBUTE_ICON_ID = "IconId";
        const string XML_ATTRIBUTE_LAST_MODIFIED_DATE = "LastModifiedDate";

        // Elements
        const string XML_ELEMENT_GROUP = "Group";
        /// <summary>
        /// Group and Device both become DiagramItem nodes, and Interface becomes a Dataflow rather
        /// than a diagram item.
        /// </summary>
        const string XML_ELEMENT_DEVICE = "Device";
        const string XML_ELEMENT_INTERFACE = "Interface";
        const string XML_ELEMENT_ICON = "Icon";
        const string XML_ELEMENT_SEGMENT = "Segment";
        const string XML_ELEMENT_ITEM_1 = "Item1";
        const string XML_ELEMENT_ITEM_2 = "Item2";
        #endregion

        #region == Members ==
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

            // A document with no element content returns an empty Diagram without touching the
            // icon manager.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement moves past the tag. A self-closing root such as
                // <Diagram/> has no end tag, so calling ReadEndElement on it would fail.
                bool isEmptyElement = reader.IsEmptyElement;
                reader.ReadStartElement(); // root element
                if (!isEmptyElement)
                {
                    // Icons go straight into the shared manager from ApplicationContext, not into
                    // the returned Diagram, so reading a document changes global state as well as
                    // producing a result.
                    DiagramItemIconManager manager = ApplicationContext.Instance.DiagramItemIconManager;
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_GROUP)
                        {
                            // The diagram holds a single root item, so if several top-level Group
                            // elements appear, the last one read replaces the earlier ones.
                            diagram.RootItem = ReadDiagramItem(reader);
                            continue;
                        }
                        else if (reader.LocalName == XML_ELEMENT_INTERFACE)
                        {
                            diagram.AddDataflow(ReadDataflow(reader));
                            continue;
                        }
                        else if (reader.LocalName == XML_ELEMENT_ICON)
                        {
                            manager.AddIcon(ReadDiagramItemIcon(reader));
                            continue;
                        }
                        else
                        {
                            // Skip consumes the whole unknown element and its subtree, so the loop
                            // resumes at the next sibling; the MoveToContent check stops it at the
                            // parent's end tag.
                            reader.Skip();
                        }
                    }
                    // This assigns the same instance read above back to the context, after all
                    // Icon elements have been added to it.
                    ApplicationContext.Instance.DiagramItemIconManager = manager;
                    reader.ReadEndElement();
                }
            }
            return diagram;
        }

        public DiagramItemIconManager ReadDiagramItemIconManager(XmlReader reader)
        {
            // Returns a new empty manager without reading from or advancing the reader, so the
            // caller's position is unchanged.
            return new DiagramItemIconManager();
        }

        public DiagramItem ReadDiagramItem(XmlReader reader)
        {
            DiagramItem diagramItem = new DiagramItem();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // All attributes are read here because the indexer only reaches them while the
                // reader sits on the start tag; after ReadStartElement they are gone.
                diagramItem.Id = reader[XML_ATTRIBUTE_ID];
                diagramItem.Name = reader[XML_ATTRIBUTE_NAME];
                diagramItem.Description = reader[XML_ATTRIBUTE_DESCRIPTION];
                // An explicit, non-empty IconId wins; otherwise the legacy Type attribute is
                // mapped. For example, Type="Server" with no IconId gives
                // DiagramItemIcon.Server.Id, and IconId="" also falls back to the Type mapping.
                diagramItem.IconId = !string.IsNullOrEmpty(reader[XML_ATTRIBUTE_ICON_ID]) ? reader[XML_ATTRIBUTE_ICON_ID] : GetDiagramItemIconId(reader[XML_ATTRIBUTE_TYPE]);
                diagramItem.Vendor = reader[XML_ATTRIBUTE_VENDOR];
                // The ConnectionInformation attribute is stored in the IpAddress property.
                diagramItem.IpAddress = reader[XML_ATTRIBUTE_CONNECTION_INFORMATION];
                diagramItem.LastModifiedDate = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_LAST_MODIFIED_DATE]);
                diagramItem.Location = new Point(FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LOCATION_X]),
                                                 FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LOCATION_Y]));
                // InnerLocation is set only when both coordinates are present and non-empty; with
                // only one of them, the property is left as the DiagramItem default.
                if (!string.IsNullOrEmpty(reader[XML_ATTRIBUTE_INNER_LOCATION_X]) && !string.IsNullOrEmpty(reader[XML_ATTRIBUTE_INNER_LOCATION_Y]))
                {
                    diagramItem.InnerLocation = new Point(FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_INNER_LOCATION_X]),
                                                           FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_INNER_LOCATION_Y]));
                }

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if ((reader.LocalName == XML_ELEMENT_GROUP) || (reader.LocalName == XML_ELEMENT_DEVICE))
                        {
                            // Recursion follows the XML nesting, so each nested Group or Device
                            // becomes a child of this item at any depth.
                            diagramItem.AddItem(ReadDiagramItem(reader));
                            continue;
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }
            return diagramItem;
        }

        public DiagramItemIcon ReadDiagramItemIcon(XmlReader reader)
        {
            DiagramItemIcon icon = new DiagramItemIcon();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                icon.Id = reader[XML_ATTRIBUTE_ID];
                string name = reader[XML_ATTRIBUTE_NAME];
                // An icon without a usable Name is labelled with its Id. For example, Id="srv" and
                // Name="" gives Name "srv".
                icon.Name = !string.IsNullOrEmpty(name) ? name : icon.Id;

                // The Length attribute tells StreamUtil.ReadStream how much encoded image content
                // to read from the element.
                int length = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LENGTH]);
                Stream stream = StreamUtil.ReadStream(reader, length);
                // The image is decoded only when a stream is returned. The `as Bitmap` cast leaves
                // Image null if the decoded image is not a Bitmap.
                if (stream != null)
                {
                    icon.Image = Image.FromStream(stream) as Bitmap;
                }
            }
            return icon;
        }

        public Dataflow ReadDataflow(XmlReader reader)
        {
            Dataflow dataflow = new Dataflow();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                dataflow.Id = reader[XML_ATTRIBUTE_ID];
                dataflow.Name = reader[XML_ATTRIBUTE_NAME];
                dataflow.Description = reader[XML_ATTRIBUTE_DESCRIPTION];
                // Dataflows carry only identity, text and modification-date attributes here. Their
                // geometry comes entirely from the Segment children.
                dataflow.LastModifiedDate = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_LAST_MODIFIED_DATE]);
                
                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_SEGMENT)
                        {
                            // Segments are appended in document order, so the order of the list
                            // matches the order of the Segment elements.
                            dataflow.Segments.Add(ReadDataflowSegment(reader));
                            continue;
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }

            return dataflow;
        }

        public DataflowSegment ReadDataflowSegment(XmlReader reader)
        {
            DataflowSegment dataflowSegment = new DataflowSegment();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                
                // Segment elements carry no attributes of their own, so the start tag is consumed
                // right away and all content comes from the Item1 and Item2 children.
                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_ITEM_1)
                        {
                            // If Item1 or Item2 appears more than once, the last occurrence wins.
                            // A segment missing either child keeps that endpoint at the
                            // DataflowSegment default.
                            dataflowSegment.Item1 = ReadDataflowSegmentItem(reader);
                            continue;
                        }
                        if (reader.LocalName == XML_ELEMENT_ITEM_2)
                        {
                            dataflowSegment.Item2 = ReadDataflowSegmentItem(reader);
                            continue;
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }
            return dataflowSegment;
        }

        public DataflowSegmentItem ReadDataflowSegmentItem(XmlReader reader)
        {
            DataflowSegmentItem segmentItem = new DataflowSegmentItem();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                segmentItem.Id = reader[XML_ATTRIBUTE_ID];
                // An EndPointType that is missing or cannot be parsed becomes
                // DataflowSegmentItemType.Unknown.
                segmentItem.Type = EnumUtil.TryParse(reader[XML_ATTRIBUTE_END_POINT_TYPE], DataflowSegmentItemType.Unknown);

                // Every attribute other than Id and EndPointType becomes a property. Names that do
                // not match a DataflowSegmentItemPropertyType member are all written to the same
                // Other key.
                foreach (var prop in reader.GetCustomProperties(new HashSet<string>() { XML_ATTRIBUTE_ID, XML_ATTRIBUTE_END_POINT_TYPE }))
                {
                    segmentItem.Properties[EnumUtil.TryParse(prop.Key, DataflowSegmentItemPropertyType.Other)] = prop.Value;
                }

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Segment items have no meaningful children, so any nested elements are
                        // skipped to keep the reader aligned for ReadEndElement.
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
            return segmentItem;
        }

        public DiagramImportSource ReadDiagramImportSource(XmlReader reader)
        {
            // Returns a new empty object without reading from or advancing the reader.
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
            // The null check keeps a raise with no subscribers from throwing
            // NullReferenceException. The sender and arguments are passed through unchanged.
            if (Loading_Error != null)
            {
                this.Loading_Error(sender, e);
            }
        }
        #endregion

        #region == Helper Methods ==
        private string GetDiagramItemIconId(string type)
        {
            // A null Type matches no case label and falls to default, so items with neither IconId
            // nor Type get the common system icon.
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
                // UnknownDevice shares the default branch, so it and any unrecognised type string
                // both map to CommonSystem.
                case "UnknownDevice":
                default:
                    return DiagramItemIcon.CommonSystem.Id;
            }
        }
        #endregion
    }
}

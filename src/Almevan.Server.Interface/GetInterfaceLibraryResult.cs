/*
 * Carries a Diagram as the result of a call and turns it into XML and back through
 * IXmlSerializable. ReadXml expects a wrapper element and takes the diagram only from a child
 * named Diagram. WriteXml picks one of four layouts by running three CheckForOldSerialization
 * checks in a fixed order. The current layout hands the whole diagram to its own serializer. The
 * three older layouts instead build an interface library by hand: the item tree as nested Group
 * and Device elements, each dataflow as an Interface with its segments, and the icons that items
 * refer to as base64 data.
 */
using Almevan.Shared;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Server.Interface {
    /// <summary>
    /// Serializes the Diagram it holds. The serializer writes the outer element and this class
    /// writes only what goes inside it.
    /// </summary>
    public class GetInterfaceLibraryResult : CallResult, IXmlSerializable {

        #region Constants

        /// <summary>
        /// Attribute names used only by the older write layouts; the current layout leaves naming
        /// to Diagram's own serializer.
        /// </summary>
        public const string XML_ATTRIBUTE_VERSION                       = "Version";
        public const string XML_ATTRIBUTE_ID                            = "Id";
        public const string XML_ATTRIBUTE_NAME                          = "Name";
        public const string XML_ATTRIBUTE_DESCRIPTION                   = "Description";
        public const string XML_ATTRIBUTE_TYPE                          = "Type";
        public const string XML_ATTRIBUTE_END_POINT_TYPE                = "EndPointType";
        public const string XML_ATTRIBUTE_LAST_MODIFIED_DATE            = "LastModifiedDate";
        public const string XML_ATTRIBUTE_INTERFACE_ENGINE_CONNECTION_NAME = "InterfaceEngineConnectionName";
        public const string XML_ATTRIBUTE_LOCATION_X                    = "LocationX";
        public const string XML_ATTRIBUTE_LOCATION_Y                    = "LocationY";
        public const string XML_ATTRIBUTE_INNER_LOCATION_X              = "InnerLocationX";
        public const string XML_ATTRIBUTE_INNER_LOCATION_Y              = "InnerLocationY";
        public const string XML_ATTRIBUTE_ICON_ID                       = "IconId";
        public const string XML_ATTRIBUTE_VENDOR                        = "Vendor";
        public const string XML_ATTRIBUTE_CONNECTION_INFORMATION        = "ConnectionInformation";
        public const string XML_ATTRIBUTE_LENGTH                        = "Length";

        /// <summary>
        /// Element names. ReadXml matches only XML_ELEMENT_DIAGRAM; the rest are emitted by the
        /// older layouts.
        /// </summary>
        public const string XML_ELEMENT_DIAGRAM                         = "Diagram";
        public const string XML_ELEMENT_INTERFACE_LIBRARY               = "InterfaceLibrary";
        public const string XML_ELEMENT_GROUP                           = "Group";
        public const string XML_ELEMENT_DEVICE                          = "Device";
        public const string XML_ELEMENT_INTERFACES                      = "Interfaces";
        public const string XML_ELEMENT_INTERFACE                       = "Interface";
        public const string XML_ELEMENT_ICONS                           = "Icons";
        public const string XML_ELEMENT_ICON                            = "Icon";
        public const string XML_ELEMENT_SEGMENT                         = "Segment";
        public const string XML_ELEMENT_ITEM                            = "Item";
        public const string XML_ELEMENT_ITEM_1                          = "Item1";
        public const string XML_ELEMENT_ITEM_2                          = "Item2";

        #endregion //Constants

        #region Properties

        /// <summary>
        /// Payload of the result. When null, every write path emits no content and ReadXml leaves
        /// it untouched unless a Diagram child is found.
        /// </summary>
        public Diagram Diagram { get; set; }

        #endregion //Properties

        #region Constructors

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create the instance before
        /// calling ReadXml.
        /// </summary>
        public GetInterfaceLibraryResult() {
        }

        public GetInterfaceLibraryResult(Diagram diagram) {
            Diagram = diagram;
        }

        #endregion //Constructors

        #region Xml serializer implementation

        /// <summary>
        /// By IXmlSerializable convention this returns null and no schema is supplied.
        /// </summary>
        public System.Xml.Schema.XmlSchema GetSchema() {
            return null;
        }

        public void ReadXml(XmlReader reader) {
            // Read state                  | Action
            // ----------------------------+------------------
            // Nothing read yet            | MoveToContent()
            // Positioned on start tag     | Read...()
            // Positioned on content       | Read...()
            // Positioned on end tag       | ReadEndElement()

            if (reader.MoveToContent() == XmlNodeType.Element) {
                // Captured before ReadStartElement because the reader moves past the tag. A
                // self-closing element has no end tag, so calling ReadEndElement on it would
                // throw.
                var isEmpty = reader.IsEmptyElement;

                // Consumes the wrapper start tag, so later reads see its children.
                reader.ReadStartElement();
                if (!isEmpty) {
                    // Read elements
                    while (reader.MoveToContent() == XmlNodeType.Element) {
                        // The loop ends once MoveToContent lands on something other than an
                        // element, normally the wrapper's end tag. Elements with other names are
                        // skipped whole, including the InterfaceLibrary wrapper that the older
                        // layouts write.
                        if (reader.LocalName == XML_ELEMENT_DIAGRAM) {
                            // A fresh Diagram is made for each match, so when there are two
                            // Diagram children the last one wins.
                            Diagram = new Diagram();
                            Diagram.ReadXml(reader);
                        } else {
                            // Skip consumes the whole unknown subtree, children included, so the
                            // loop always moves forward.
                            reader.Skip();
                        }
                    }
                    // Closes the wrapper opened by ReadStartElement, leaving the reader just past
                    // it as the caller expects.
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer) {
            // The checks run in this order and the first that returns true picks the layout.
            // Reordering them would change which layout a given version gets. When none passes,
            // the current layout is used.
            if (CheckForOldSerialization("3.0.11000.0")) {
                WriteXmlOld1(writer);
            } else if (CheckForOldSerialization("3.5.0.0")) {
                WriteXmlOld2(writer);
            } else if (CheckForOldSerialization("3.5.13742.0")) {
                WriteXmlOld3(writer);
            } else {
                //Write Xml serialization
                if (Diagram != null) {
                    // Writes the diagram under the Diagram element name that ReadXml looks for.
                    XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_DIAGRAM, Diagram);
                }
            }
        }

        #region Test Package 3.0 Serialization

        /// <summary>
        /// 2.6 content with no wrapper. The Version attribute and the child elements land directly
        /// on the element the caller has open.
        /// </summary>
        private void WriteXmlOld1(XmlWriter writer) {
            if (Diagram != null) {
                WriteXmlOld_InterfaceLibrary(writer, Diagram);
            }
        }

        /// <summary>
        /// Same 2.6 content as WriteXmlOld1, but inside its own InterfaceLibrary element.
        /// </summary>
        private void WriteXmlOld2(XmlWriter writer) {
            if (Diagram != null) {
                writer.WriteStartElement(XML_ELEMENT_INTERFACE_LIBRARY);
                WriteXmlOld_InterfaceLibrary(writer, Diagram);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Like WriteXmlOld2, but the wrapped content is the 3.5 form.
        /// </summary>
        private void WriteXmlOld3(XmlWriter writer) {
            if (Diagram != null) {
                writer.WriteStartElement(XML_ELEMENT_INTERFACE_LIBRARY);
                WriteXmlOld_InterfaceLibrary3(writer, Diagram);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Builds the 2.6 library in a fixed order: Version attribute, one Group holding the item
        /// tree, an Interfaces container with one Interface per dataflow, then an Icons container.
        /// The attribute must come first because XmlWriter accepts attributes only before any child
        /// content.
        /// </summary>
        private void WriteXmlOld_InterfaceLibrary(XmlWriter writer, Diagram diagram) {
            if (diagram != null) {
                writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, "2.6");

                //Write groups
                writer.WriteStartElement(XML_ELEMENT_GROUP);
                // The root item fills the outer Group element itself, and its descendants become
                // nested Group and Device children.
                WriteXmlOld_InterfaceGroup(writer, diagram.RootItem);
                writer.WriteEndElement();

                //Write interfaces
                writer.WriteStartElement(XML_ELEMENT_INTERFACES);
                foreach (var dataflow in diagram.GetDataflows()) {
                    writer.WriteStartElement(XML_ELEMENT_INTERFACE);
                    WriteXmlOld_InterfaceView(writer, dataflow);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();

                //Write icons
                var allItems = diagram.FlattenDiagramItems();
                // An empty diagram writes no Icons element at all, not even an empty one.
                if (allItems.Count > 0) {
                    var devicesWithCustomIcon = allItems.Where(entry => !string.IsNullOrEmpty(entry.IconId));
                    // Goes through the icon manager's collection and keeps the icons whose key
                    // equals some item's IconId. For example, if three items all use icon "a", "a"
                    // is written once, and icons no item uses are left out. The output follows the
                    // manager's order, not the tree order.
                    var icons = ApplicationContext.Instance.DiagramItemIconManager.Icons.Where(kvpIcon => {
                        return devicesWithCustomIcon.Any(device => device.IconId == kvpIcon.Key);
                    }).Select(kvpIcon => kvpIcon.Value);
                    writer.WriteStartElement(XML_ELEMENT_ICONS);
                    foreach (var icon in icons) {
                        writer.WriteStartElement(XML_ELEMENT_ICON);
                        WriteXmlOld_IntefaceItemIcon(writer, icon);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// The 3.5 library differs from the 2.6 one in three ways. Interface and Icon elements sit
        /// directly under the library with no Interfaces or Icons containers. Interfaces come from
        /// WriteXmlOld_InterfaceView2, which names the segment ends Item1 and Item2. The Version
        /// attribute is 3.5.
        /// </summary>
        private void WriteXmlOld_InterfaceLibrary3(XmlWriter writer, Diagram diagram) {
            if (diagram != null) {
                writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, "3.5");

                //Write groups
                writer.WriteStartElement(XML_ELEMENT_GROUP);
                WriteXmlOld_InterfaceGroup(writer, diagram.RootItem);
                writer.WriteEndElement();

                //Write interfaces
                foreach (var dataflow in diagram.GetDataflows()) {
                    writer.WriteStartElement(XML_ELEMENT_INTERFACE);
                    WriteXmlOld_InterfaceView2(writer, dataflow);
                    writer.WriteEndElement();
                }

                //Write icons
                var allItems = diagram.FlattenDiagramItems();
                if (allItems.Count > 0) {
                    var devicesWithCustomIcon = allItems.Where(entry => !string.IsNullOrEmpty(entry.IconId));
                    var icons = ApplicationContext.Instance.DiagramItemIconManager.Icons.Where(kvpIcon => {
                        return devicesWithCustomIcon.Any(device => device.IconId == kvpIcon.Key);
                    }).Select(kvpIcon => kvpIcon.Value);
                    foreach (var icon in icons) {
                        writer.WriteStartElement(XML_ELEMENT_ICON);
                        WriteXmlOld_IntefaceItemIcon(writer, icon);
                        writer.WriteEndElement();
                    }
                }
            }
        }

        /// <summary>
        /// Writes the attributes of one item and then recurses into its children. A child with
        /// children of its own becomes a nested Group, and any other child becomes a Device leaf.
        /// Groups and devices alike always carry Type "CustomDevice". Coordinates are formatted
        /// with ToString, so the current culture decides how they look.
        /// </summary>
        private void WriteXmlOld_InterfaceGroup(XmlWriter writer, DiagramItem diagramItem) {
            if (diagramItem != null) {
                writer.WriteAttributeString(XML_ATTRIBUTE_ID, diagramItem.Id);
                writer.WriteAttributeString(XML_ATTRIBUTE_TYPE, "CustomDevice");
                writer.WriteAttributeString(XML_ATTRIBUTE_NAME, diagramItem.Name);
                writer.WriteAttributeString(XML_ATTRIBUTE_DESCRIPTION, diagramItem.Description);

                var location = diagramItem.Location;
                writer.WriteAttributeString(XML_ATTRIBUTE_LOCATION_X, diagramItem.Location.X.ToString());
                writer.WriteAttributeString(XML_ATTRIBUTE_LOCATION_Y, diagramItem.Location.Y.ToString());

                var innerLocation = diagramItem.InnerLocation;
                writer.WriteAttributeString(XML_ATTRIBUTE_INNER_LOCATION_X, diagramItem.InnerLocation.X.ToString());
                writer.WriteAttributeString(XML_ATTRIBUTE_INNER_LOCATION_Y, diagramItem.InnerLocation.Y.ToString());

                // Group attributes are all written above, before any child element, which
                // XmlWriter requires.
                if (diagramItem.ContainsItem) {
                    foreach (var item in diagramItem.GetItems()) {
                        if (item.ContainsItem) {
                            writer.WriteStartElement(XML_ELEMENT_GROUP);
                            WriteXmlOld_InterfaceGroup(writer, item);
                            writer.WriteEndElement();
                        } else {
                            writer.WriteStartElement(XML_ELEMENT_DEVICE);
                            WriteXmlOld_InterfaceDevice(writer, item);
                            writer.WriteEndElement();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A leaf item has no children. Its IpAddress goes out under the ConnectionInformation
        /// attribute, next to IconId and Vendor.
        /// </summary>
        private void WriteXmlOld_InterfaceDevice(XmlWriter writer, DiagramItem diagramItem) {
            if (diagramItem != null) {
                writer.WriteAttributeString(XML_ATTRIBUTE_ID, diagramItem.Id);
                writer.WriteAttributeString(XML_ATTRIBUTE_TYPE, "CustomDevice");
                writer.WriteAttributeString(XML_ATTRIBUTE_NAME, diagramItem.Name);
                writer.WriteAttributeString(XML_ATTRIBUTE_DESCRIPTION, diagramItem.Description);

                var location = diagramItem.Location;
                writer.WriteAttributeString(XML_ATTRIBUTE_LOCATION_X, diagramItem.Location.X.ToString());
                writer.WriteAttributeString(XML_ATTRIBUTE_LOCATION_Y, diagramItem.Location.Y.ToString());

                writer.WriteAttributeString(XML_ATTRIBUTE_ICON_ID, diagramItem.IconId);
                writer.WriteAttributeString(XML_ATTRIBUTE_VENDOR, diagramItem.Vendor);
                writer.WriteAttributeString(XML_ATTRIBUTE_CONNECTION_INFORMATION, diagramItem.IpAddress);
            }
        }

        /// <summary>
        /// Writes one 2.6 interface. Description is left out when it is null or empty.
        /// LastModifiedDate is the local time at the moment of writing in DateUtil.StandardFormat,
        /// so two writes of the same data give different output.
        /// </summary>
        private void WriteXmlOld_InterfaceView(XmlWriter writer, Dataflow dataflow) {
            if (dataflow != null && dataflow != null) {
                writer.WriteAttributeString(XML_ATTRIBUTE_ID, dataflow.Id);
                writer.WriteAttributeString(XML_ATTRIBUTE_NAME, dataflow.Name);
                if (!string.IsNullOrEmpty(dataflow.Description)) {
                    writer.WriteAttributeString(XML_ATTRIBUTE_DESCRIPTION, dataflow.Description);
                }
                writer.WriteAttributeString(XML_ATTRIBUTE_LAST_MODIFIED_DATE, DateTime.Now.ToString(DateUtil.StandardFormat));
                // Each segment writes up to two Item children, first end before second end. A null
                // end writes nothing, so a segment can have zero, one or two items.
                foreach (var segment in dataflow.Segments) {
                    writer.WriteStartElement(XML_ELEMENT_SEGMENT);

                    //Item 1
                    if (segment.Item1 != null) {
                        writer.WriteStartElement(XML_ELEMENT_ITEM);
                        writer.WriteAttributeString(XML_ATTRIBUTE_ID, segment.Item1.Id);
                        writer.WriteAttributeString(XML_ATTRIBUTE_END_POINT_TYPE, segment.Item1.Type.ToString());
                        if (segment.Item1.ContainsProperty) {
                            // Property keys and values are turned into strings for writing as
                            // attributes. The set passed along holds the two attribute names
                            // already written on this Item element.
                            var properties = segment.Item1.Properties.ToDictionary(p => p.Key.ToString(), p => p.Value.ToString());
                            XmlUtil.SetCustomProperties(writer, properties, new HashSet<string> { XML_ATTRIBUTE_ID, XML_ATTRIBUTE_END_POINT_TYPE });
                        }
                        writer.WriteEndElement();
                    }

                    //Item 2
                    if (segment.Item2 != null) {
                        writer.WriteStartElement(XML_ELEMENT_ITEM);
                        writer.WriteAttributeString(XML_ATTRIBUTE_ID, segment.Item2.Id);
                        writer.WriteAttributeString(XML_ATTRIBUTE_END_POINT_TYPE, segment.Item2.Type.ToString());
                        if (segment.Item2.ContainsProperty) {
                            var properties = segment.Item2.Properties.ToDictionary(p => p.Key.ToString(), p => p.Value.ToString());
                            XmlUtil.SetCustomProperties(writer, properties, new HashSet<string> { XML_ATTRIBUTE_ID, XML_ATTRIBUTE_END_POINT_TYPE });
                        }
                        writer.WriteEndElement();
                    }

                    writer.WriteEndElement();
                }

            }
        }

        /// <summary>
        /// 3.5 interface. Unlike the 2.6 form, Description is written even when empty, there is no
        /// LastModifiedDate, and segments are written only when ContainsSegment is true.
        /// </summary>
        private void WriteXmlOld_InterfaceView2(XmlWriter writer, Dataflow dataflow) {
            if (dataflow != null) {
                writer.WriteAttributeString(XML_ATTRIBUTE_ID, dataflow.Id);
                writer.WriteAttributeString(XML_ATTRIBUTE_NAME, dataflow.Name);
                writer.WriteAttributeString(XML_ATTRIBUTE_DESCRIPTION, dataflow.Description); 
                if (dataflow.ContainsSegment) {
                    foreach (var segment in dataflow.Segments) {
                        writer.WriteStartElement(XML_ELEMENT_SEGMENT);
                        WriteXmlOld_InterfaceViewSegment2(writer, segment);
                        writer.WriteEndElement();
                    }
                }
            }
        }

        /// <summary>
        /// Uses separate Item1 and Item2 element names, so when only one end is set, the output
        /// still shows which end it is.
        /// </summary>
        private void WriteXmlOld_InterfaceViewSegment2(XmlWriter writer, DataflowSegment dataflowSegment) {
            if (dataflowSegment != null) {
                if (dataflowSegment.Item1 != null) {
                    writer.WriteStartElement(XML_ELEMENT_ITEM_1);
                    WriteXmlOld_InterfaceViewSegmentItem2(writer, dataflowSegment.Item1);
                    writer.WriteEndElement();
                }
                if (dataflowSegment.Item2 != null) {
                    writer.WriteStartElement(XML_ELEMENT_ITEM_2);
                    WriteXmlOld_InterfaceViewSegmentItem2(writer, dataflowSegment.Item2);
                    writer.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Writes the end's Id and its Type name as EndPointType. Custom properties follow only
        /// when ContainsProperty is true.
        /// </summary>
        private void WriteXmlOld_InterfaceViewSegmentItem2(XmlWriter writer, DataflowSegmentItem dataflowSegmentItem) {
            if (dataflowSegmentItem != null) {
                writer.WriteAttributeString(XML_ATTRIBUTE_ID, dataflowSegmentItem.Id);
                writer.WriteAttributeString(XML_ATTRIBUTE_END_POINT_TYPE, dataflowSegmentItem.Type.ToString());
                if (dataflowSegmentItem.ContainsProperty) {
                    var properties = dataflowSegmentItem.Properties.ToDictionary(p => p.Key.ToString(), p => p.Value.ToString());
                    XmlUtil.SetCustomProperties(writer, properties, new HashSet<string> { XML_ATTRIBUTE_ID, XML_ATTRIBUTE_END_POINT_TYPE });
                }
            }
        }

        /// <summary>
        /// Writes the icon's Id and Name as attributes. When there is an image, it also writes
        /// Length as a byte count and then the bytes as base64 text. For example, 1024 bytes give
        /// Length "1024" and 1368 base64 characters, since 1024 / 3 rounds up to 342 groups of
        /// four. With no image, only Id and Name are written.
        /// </summary>
        private void WriteXmlOld_IntefaceItemIcon(XmlWriter writer, DiagramItemIcon diagramItemIcon) {
            if (diagramItemIcon != null) {
                writer.WriteAttributeString(XML_ATTRIBUTE_ID, diagramItemIcon.Id);
                writer.WriteAttributeString(XML_ATTRIBUTE_NAME, diagramItemIcon.Name);

                if (diagramItemIcon.Image != null) {
                    byte[] b = diagramItemIcon.ImageBytes;
                    // Length must be written before WriteBase64, because once text content starts
                    // the element can take no more attributes.
                    writer.WriteAttributeString(XML_ATTRIBUTE_LENGTH, b.Length.ToString());
                    writer.WriteBase64(b, 0, b.Length);
                }
            }
        }


        #endregion //Test Package 3.0 Serialization

        #endregion //Xml serializer implementation
    }
}

/*
 * Holds one connector's settings and converts them to and from its XML element. ReadXml walks the
 * child elements in any order and fills the simple fields directly. For the properties element, it
 * reads the class attribute to choose which concrete properties type to create, then lets that
 * type parse the element. Transformer, ResponseTransformer and Filter are created on first access,
 * so reading and writing use them without null checks. WriteXml writes the children in a fixed
 * order inside an element the caller has already opened, and leaves out properties when none were
 * read or set.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Xml.Schema;
using Almevan.Shared.Util;
using System.Xml;

namespace Almevan.Connectors.Mirth3
{
    public class Connector : IXmlSerializable
    {
        public const string VERSION = "3.0.1";

        #region XML Definitions

        public const string XML_ATTRIBUTE_CLASS = "class";
        public const string XML_ATTRIBUTE_VERSION = "version";

        public const string XML_ELEMENT_META_DATA_ID = "metaDataId";
        public const string XML_ELEMENT_NAME = "name";
        public const string XML_ELEMENT_PROPERTIES = "properties";
        public const string XML_ELEMENT_TRANSFORMER = "transformer";
        public const string XML_ELEMENT_RESPONSE_TRANSFORMER = "responseTransformer";
        public const string XML_ELEMENT_FILTER = "filter";
        public const string XML_ELEMENT_TRANPORT_NAME = "transportName";
        public const string XML_ELEMENT_MODE = "mode";
        public const string XML_ELEMENT_ENABLED = "enabled";
        public const string XML_ELEMENT_WAIT_FOR_PREVIOUS = "waitForPrevious";

        /// <summary>
        /// These are the values of the class attribute on the properties element, paired as
        /// receiver and dispatcher for each transport. ReadXml compares them for exact,
        /// case-sensitive equality to pick the properties type to build.
        /// </summary>
        public const string XML_CLASS_FILE_RECEIVER_PROPERTIES = "com.mirth.connect.connectors.file.FileReceiverProperties";
        public const string XML_CLASS_FILE_DISPATCHER_PROPERTIES = "com.mirth.connect.connectors.file.FileDispatcherProperties";

        public const string XML_CLASS_TCP_RECEIVER_PROPERTIES = "com.mirth.connect.connectors.tcp.TcpReceiverProperties";
        public const string XML_CLASS_TCP_DISPATCHER_PROPERTIES = "com.mirth.connect.connectors.tcp.TcpDispatcherProperties";

        public const string XML_CLASS_VM_RECEIVER_PROPERTIES = "com.mirth.connect.connectors.vm.VmReceiverProperties";
        public const string XML_CLASS_VM_DISPATCHER_PROPERTIES = "com.mirth.connect.connectors.vm.VmDispatcherProperties";

        public const string XML_CLASS_DICOM_RECEIVER_PROPERTIES = "com.mirth.connect.connectors.dimse.DICOMReceiverProperties";
        public const string XML_CLASS_DICOM_DISPATCHER_PROPERTIES = "com.mirth.connect.connectors.dimse.DICOMDispatcherProperties";

        public const string XML_CLASS_HTTP_RECEIVER_PROPERTIES = "com.mirth.connect.connectors.http.HttpReceiverProperties";
        public const string XML_CLASS_HTTP_DISPATCHER_PROPERTIES = "com.mirth.connect.connectors.http.HttpDispatcherProperties";

        public const string XML_CLASS_DATABASE_RECEIVER_PROPERTIES = "com.mirth.connect.connectors.jdbc.DatabaseReceiverProperties";
        public const string XML_CLASS_DATABASE_DISPATCHER_PROPERTIES = "com.mirth.connect.connectors.jdbc.DatabaseDispatcherProperties";

        public const string XML_CLASS_JMS_RECEIVER_PROPERTIES = "com.mirth.connect.connectors.jms.JmsReceiverProperties";
        public const string XML_CLASS_JMS_DISPATCHER_PROPERTIES = "com.mirth.connect.connectors.jms.JmsDispatcherProperties";

        public const string XML_CLASS_WEB_SERVICE_RECEIVER_PROPERTIES = "com.mirth.connect.connectors.ws.WebServiceReceiverProperties";
        public const string XML_CLASS_WEB_SERVICE_DISPATCHER_PROPERTIES = "com.mirth.connect.connectors.ws.WebServiceDispatcherProperties";

        public const string XML_CLASS_JAVASCRIPT_RECEIVER_PROPERTIES = "com.mirth.connect.connectors.js.JavaScriptReceiverProperties";
        public const string XML_CLASS_JAVASCRIPT_DISPATCHER_PROPERTIES = "com.mirth.connect.connectors.js.JavaScriptDispatcherProperties";

        #endregion

        #region Private Members
        /// <summary>
        /// These are the backing fields for the lazy getters below. A field stays null until its
        /// getter is first read; if it is set to null, the next read replaces it with a new
        /// instance.
        /// </summary>
        private Transformer _transformer;
        private Transformer _responseTransformer;
        private Filter _filter;
        #endregion

        #region Public Properties
        /// <summary>
        /// The kind comes from whichever properties object ReadXml built. It is None when no
        /// properties element matched a known class and none was assigned in code.
        /// </summary>
        public BaseDataflowSegmentItemType Type
        {
            get
            {
                if (Properties == null)
                    return BaseDataflowSegmentItemType.None;

                return Properties.Type;
            }
        }
        public string Version { get; set; }
        public int MetaDataId { get; set; }
        public string Name { get; set; }
        public string TransportName { get; set; }
        public string Mode { get; set; }
        public Boolean Enabled { get; set; }
        public Boolean WaitForPrevious { get; set; }

        /// <summary>
        /// This stays null after reading if the properties element was missing or its class was not
        /// recognised. In that case Type reports None and WriteXml omits the element.
        /// </summary>
        public IConnectorProperties Properties { get; set; }
        /// <summary>
        /// The getter never returns null, so ReadXml can parse into it directly and WriteXml always
        /// has an instance to write.
        /// </summary>
        public Transformer Transformer
        {
            get
            {
                if (_transformer == null)
                    _transformer = new Transformer();
                return _transformer;
            }
            set
            {
                _transformer = value;
            }
        }
        public Transformer ResponseTransformer
        {
            get
            {
                if (_responseTransformer == null)
                    _responseTransformer = new Transformer();
                return _responseTransformer;
            }
            set
            {
                _responseTransformer = value;
            }
        }
        public Filter Filter
        {
            get
            {
                if (_filter == null)
                    _filter = new Filter();
                return _filter;
            }
            set
            {
                _filter = value;
            }
        }

        #endregion
        
        /// <summary>
        /// IXmlSerializable requires this member; returning null means no schema is supplied.
        /// </summary>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }
        //<connector version="2.9.0">
        public void ReadXml(System.Xml.XmlReader reader)
        {
            // The reader must be positioned on, or just before, the connector element, and the
            // whole element is consumed. If MoveToContent lands on anything other than an element,
            // nothing is read and the reader is left where it is.
            if (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
            {
                // IsEmptyElement must be captured before ReadStartElement moves the reader on. For
                // a self-closing element such as <connector version="x"/>, there is no end tag, so
                // ReadEndElement below must be skipped or it would throw.
                Boolean isEmpty = reader.IsEmptyElement;
                // Attributes can only be read while the reader is still on the start tag, so the
                // version is taken before ReadStartElement.
                Version = reader[XML_ATTRIBUTE_VERSION];
                reader.ReadStartElement();

                if (isEmpty == false)
                {
                    // The loop ends at the first node after whitespace and comments that is not an
                    // element. ReadEndElement expects that node to be the connector's closing tag.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Each branch must move the reader past the element it handles; otherwise
                        // the loop would meet the same element again. A repeated element
                        // overwrites the earlier value. Transformer, responseTransformer and
                        // filter are parsed through the lazy getters, so they fill an instance
                        // already assigned or a newly created one.
                        if (reader.LocalName == XML_ELEMENT_META_DATA_ID)
                            MetaDataId = FormatUtil.TryParseInt(reader.ReadElementString());
                        else if (reader.LocalName == XML_ELEMENT_NAME)
                            Name = reader.ReadElementString();
                        else if (reader.LocalName == XML_ELEMENT_PROPERTIES)
                        {
                            // The indexer reads the attribute of the properties start tag, which
                            // the reader has not yet left. A missing attribute gives null, and
                            // switching on null falls through to default.
                            switch (reader[XML_ATTRIBUTE_CLASS])
                            {
                                //File
                                case XML_CLASS_FILE_RECEIVER_PROPERTIES:
                                    // Each case replaces Properties with a fresh instance and
                                    // passes it the reader still on the start tag. For example,
                                    // class="com.mirth.connect.connectors.jdbc.DatabaseDispatcherProperties"
                                    // creates a DatabaseDispatcherProperties, whose ReadXml reads
                                    // the class and version attributes itself and consumes the
                                    // element through its end tag.
                                    this.Properties = new FileReceiverProperties();
                                    ((Properties as FileReceiverProperties)).ReadXml(reader);
                                    break;

                                case XML_CLASS_FILE_DISPATCHER_PROPERTIES:
                                    Properties = new FileDispatcherProperties();
                                    ((Properties as FileDispatcherProperties)).ReadXml(reader);
                                    break;
                                //TCP
                                case XML_CLASS_TCP_RECEIVER_PROPERTIES:
                                    Properties = new TcpReceiverProperties();
                                    ((Properties as TcpReceiverProperties)).ReadXml(reader);
                                    break;

                                case XML_CLASS_TCP_DISPATCHER_PROPERTIES:
                                    Properties = new TcpDispatcherProperties();
                                    ((Properties as TcpDispatcherProperties)).ReadXml(reader);
                                    break;
                                //VM
                                case XML_CLASS_VM_RECEIVER_PROPERTIES:
                                    Properties = new VmReceiverProperties();
                                    ((Properties as VmReceiverProperties)).ReadXml(reader);
                                    break;

                                case XML_CLASS_VM_DISPATCHER_PROPERTIES:
                                    Properties = new VmDispatcherProperties();
                                    ((Properties as VmDispatcherProperties)).ReadXml(reader);
                                    break;
 
                                //DICOM
                                case XML_CLASS_DICOM_RECEIVER_PROPERTIES:
                                    Properties = new DICOMReceiverProperties();
                                    ((Properties as DICOMReceiverProperties)).ReadXml(reader);
                                    break;

                                case XML_CLASS_DICOM_DISPATCHER_PROPERTIES:
                                    Properties = new DICOMDispatcherProperties();
                                    ((Properties as DICOMDispatcherProperties)).ReadXml(reader);
                                    break;
                                //HTTP
                                case XML_CLASS_HTTP_RECEIVER_PROPERTIES:
                                    Properties = new HttpReceiverProperties();
                                    ((Properties as HttpReceiverProperties)).ReadXml(reader);
                                    break;

                                case XML_CLASS_HTTP_DISPATCHER_PROPERTIES:
                                    Properties = new HttpDispatcherProperties();
                                    ((Properties as HttpDispatcherProperties)).ReadXml(reader);
                                    break;
       
                                //Database
                                case XML_CLASS_DATABASE_RECEIVER_PROPERTIES:
                                    Properties = new DatabaseReceiverProperties();
                                    ((Properties as DatabaseReceiverProperties)).ReadXml(reader);
                                    break;

                                case XML_CLASS_DATABASE_DISPATCHER_PROPERTIES:
                                    Properties = new DatabaseDispatcherProperties();
                                    ((Properties as DatabaseDispatcherProperties)).ReadXml(reader);
                                    break;
                                //JMS
                                case XML_CLASS_JMS_RECEIVER_PROPERTIES:
                                    Properties = new JmsReceiverProperties();
                                    ((Properties as JmsReceiverProperties)).ReadXml(reader);
                                    break;

                                case XML_CLASS_JMS_DISPATCHER_PROPERTIES:
                                    Properties = new JmsDispatcherProperties();
                                    ((Properties as JmsDispatcherProperties)).ReadXml(reader);
                                    break;
                                //Web service
                                case XML_CLASS_WEB_SERVICE_RECEIVER_PROPERTIES:
                                    this.Properties = new WebServiceReceiverProperties();
                                    ((this.Properties as WebServiceReceiverProperties)).ReadXml(reader);
                                    break;
                                
                                case XML_CLASS_WEB_SERVICE_DISPATCHER_PROPERTIES:
                                     this.Properties = new WebServiceDispatcherProperties();
                                    ((this.Properties as WebServiceDispatcherProperties)).ReadXml(reader);
                                    break;
                                   
                                //Javascript
                                case XML_CLASS_JAVASCRIPT_RECEIVER_PROPERTIES:
                                    Properties = new JavaScriptReceiverProperties();
                                    ((Properties as JavaScriptReceiverProperties)).ReadXml(reader);
                                    break;

                                case XML_CLASS_JAVASCRIPT_DISPATCHER_PROPERTIES:
                                    Properties = new JavaScriptDispatcherProperties();
                                    (Properties as JavaScriptDispatcherProperties).ReadXml(reader);
                                    break;

                                //default if no handling found.
                                default:
                                    // For an unknown or missing class, the whole properties
                                    // subtree is skipped and Properties keeps its previous value.
                                    // If that value was null, the element is not written back by
                                    // WriteXml.
                                    reader.Skip();
                                    break;

                            }//switch
                        }//xml element

                        else if (reader.LocalName == XML_ELEMENT_TRANSFORMER)
                            Transformer.ReadXml(reader);

                        else if (reader.LocalName == XML_ELEMENT_RESPONSE_TRANSFORMER)
                            ResponseTransformer.ReadXml(reader);

                        else if (reader.LocalName == XML_ELEMENT_FILTER)
                            Filter.ReadXml(reader);

                        else if (reader.LocalName == XML_ELEMENT_TRANPORT_NAME)
                            TransportName = reader.ReadElementString();

                        else if (reader.LocalName == XML_ELEMENT_MODE)
                            Mode = reader.ReadElementString();

                        else if (reader.LocalName == XML_ELEMENT_ENABLED)
                            Enabled = FormatUtil.TryParseBool(reader.ReadElementString());

                        else if (reader.LocalName == XML_ELEMENT_WAIT_FOR_PREVIOUS)
                            WaitForPrevious = FormatUtil.TryParseBool(reader.ReadElementString());

                        else
                            reader.Skip();
                    }//while

                    // This consumes the connector's closing tag, leaving the reader just after the
                    // element, as IXmlSerializable callers expect.
                    reader.ReadEndElement();
                }//Element not empty
            }//Move to content.
        }

        /// <summary>
        /// Only the version attribute and the child elements are written; the caller opens and
        /// closes the connector element. ReadXml accepts the children in any order, so this fixed
        /// order needs to match only what consumers of the output expect.
        /// </summary>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // The attribute has to come before any child element, because an XmlWriter cannot add
            // attributes to an element once its content has begun.
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);
            writer.WriteElementString(XML_ELEMENT_META_DATA_ID, MetaDataId.ToString());
            writer.WriteElementString(XML_ELEMENT_NAME, Name);

            //Properties
            if (Properties != null)
            {
                // The properties object writes its own attributes and children into this element.
                // For DatabaseDispatcherProperties this includes the class attribute that ReadXml
                // switches on when the output is read back.
                writer.WriteStartElement(XML_ELEMENT_PROPERTIES);
                Properties.WriteXml(writer);
                writer.WriteEndElement();
            }
            // These three are always passed a non-null instance, because the getters create one on
            // demand.
            XmlUtil.WriteXmlSerializable<Transformer>(writer, XML_ELEMENT_TRANSFORMER, Transformer);
            XmlUtil.WriteXmlSerializable<Transformer>(writer, XML_ELEMENT_RESPONSE_TRANSFORMER, ResponseTransformer);
            XmlUtil.WriteXmlSerializable<Filter>(writer, XML_ELEMENT_FILTER, Filter);

            writer.WriteElementString(XML_ELEMENT_TRANPORT_NAME, TransportName);
            writer.WriteElementString(XML_ELEMENT_MODE, Mode);
            // Boolean.ToString writes "True" or "False".
            writer.WriteElementString(XML_ELEMENT_ENABLED, Enabled.ToString());
            writer.WriteElementString(XML_ELEMENT_WAIT_FOR_PREVIOUS, WaitForPrevious.ToString());
        }
    }
}

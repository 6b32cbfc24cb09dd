/*
 * Holds the settings of a database receiver connector and converts them to and from XML through
 * IXmlSerializable. ReadXml takes the class and version attributes from the enclosing element,
 * then walks its child elements in whatever order they appear. It hands the poll and response
 * sub-sections to their own ReadXml and parses the rest as text, booleans or integers through
 * FormatUtil. WriteXml emits the same attributes and element names in a fixed order. It writes no
 * start or end tag of its own, so the caller must have the enclosing element open.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Almevan.Shared.Util;
using System.Xml.Schema;

namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// Type always reports DatabaseReceiver. Every other member is plain state, filled by ReadXml
    /// or set directly before WriteXml.
    /// </summary>
    public class DatabaseReceiverProperties : IConnectorProperties, IXmlSerializable 
    {
        /// <summary>
        /// Attribute names read from and written to the enclosing element itself, not to a child
        /// element.
        /// </summary>
        public const string XML_ATTRIBUTE_CLASS = "class";
        public const string XML_ATTRIBUTE_VERSION = "version";

        /// <summary>
        /// Element names shared by ReadXml and WriteXml, so a name changed here changes both
        /// directions at once.
        /// </summary>
        public const string XML_ELEMENT_POLL_CONNECTOR_PROPERTIES = "pollConnectorProperties";
        public const string XML_ELEMENT_RESPONSE_CONNECTOR_PROPERTIES = "responseConnectorProperties";
        public const string XML_ELEMENT_DRIVER = "driver";
        public const string XML_ELEMENT_URL = "url";
        public const string XML_ELEMENT_USERNAME = "username";
        public const string XML_ELEMENT_PASSWORD = "password";
        public const string XML_ELEMENT_SELECT = "select";
        public const string XML_ELEMENT_UPDATE = "update";
        public const string XML_ELEMENT_USE_SCRIPT = "useScript";
        public const string XML_ELEMENT_CACHE_RESULTS = "cacheResults";
        public const string XML_ELEMENT_KEEP_CONNECTION_OPEN = "keepConnectionOpen";
        public const string XML_ELEMENT_UPDATE_MODE = "updateMode";
        public const string XML_ELEMENT_RETRY_COUNT = "retryCount";
        public const string XML_ELEMENT_RETRY_INTERVAL = "retryInterval";
        public const string XML_ELEMENT_FETCH_SIZE = "fetchSize";

        #region Public Properties

        public BaseDataflowSegmentItemType Type
        {
            get { return BaseDataflowSegmentItemType.DatabaseReceiver; }
        }

        public String Class { get; set; }
        public String Version { get; set; }
        public String Driver { get; set; }
        public String Url { get; set; }
        public String Username { get; set; }
        public String Password { get; set; }
        public String Select { get; set; }
        public String Update { get; set; }
        public Boolean UseScript { get; set; }
        public Boolean CacheResults { get; set; }
        public Boolean KeepConnectionOpen { get; set; }
        public Int32 UpdateMode { get; set; }
        public Int32 RetryCount { get; set; }
        public Int32 RetryInterval { get; set; }
        public Int32 FetchSize { get; set; }
        

        /// <summary>
        /// Both sub-sections stay null until ReadXml meets their elements or a caller assigns them.
        /// </summary>
        public PollConnectorProperties PollConnectorProperties { get; set; }
        public ResponseConnectorProperties ResponseConnectorProperties { get; set; }

        #endregion

        /// <summary>
        /// IXmlSerializable expects null here. The layout is defined only by ReadXml and WriteXml.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            //<source_connector version="3.0.1">
            //<pollConnectorProperties version="3.0.1">
            //<pollingType>interval</pollingType>
            //<pollingFrequency>5000</pollingFrequency>
            //<pollingHour>0</pollingHour>
            //<pollingMinute>0</pollingMinute>
            //<cronJobs/>
            //</pollConnectorProperties>
            //<responseConnectorProperties version="3.0.1">
            //<responseVariable>Auto-generate (After source transform)</responseVariable>
            //</responseConnectorProperties>
            //<driver>com.mysql.jdbc.Driver</driver>
            //<url>your URL</url>
            //<username />
            //<password />
            //<select>select * from yourTable</select>
            //<update>update yourTable set processed=1 where message_id=${message.messageId}</update>
            //<useScript>false</useScript>
            //<cacheResults>false</cacheResults>
            //<keepConnectionOpen>false</keepConnectionOpen>
            //<updateMode>0</updateMode>
            //<retryCount>3</retryCount>
            //<retryInterval>10000</retryInterval>
            //<fetchSize>-2147483648</fetchSize>
            //</source_connector>
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // IsEmptyElement must be captured before ReadStartElement moves the reader. For a
                // self-closing element there is no end tag, and calling ReadEndElement on it would
                // fail.
                Boolean isEmpty = reader.IsEmptyElement;
                // Attributes are read while the reader still sits on the start tag, because
                // ReadStartElement moves past them. A missing attribute leaves the property null.
                Class = reader[XML_ATTRIBUTE_CLASS];
                Version = reader[XML_ATTRIBUTE_VERSION];
                // Consumes the start tag. For a self-closing element this consumes the whole
                // element, which is why the body below is skipped.
                reader.ReadStartElement();

                if (isEmpty == false)
                {
                    // MoveToContent skips whitespace and comments, so the loop runs once per child
                    // element and stops at the closing tag. Unknown children fall through to Skip,
                    // which consumes them whole so the loop still advances.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_POLL_CONNECTOR_PROPERTIES)
                        {
                            // A fresh instance is built each time, so a repeated element replaces
                            // the earlier one rather than merging with it.
                            PollConnectorProperties = new PollConnectorProperties();
                            // The loop only advances if this nested ReadXml consumes the whole
                            // sub-element, end tag included. The same holds for the response
                            // section below.
                            PollConnectorProperties.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_RESPONSE_CONNECTOR_PROPERTIES)
                        {
                            ResponseConnectorProperties = new ResponseConnectorProperties();
                            ResponseConnectorProperties.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_DRIVER)
                            Driver = reader.ReadElementString();

                        else if (reader.LocalName == XML_ELEMENT_URL)
                            Url = reader.ReadElementString();

                        else if (reader.LocalName == XML_ELEMENT_USERNAME)
                            Username = reader.ReadElementString();

                        else if (reader.LocalName == XML_ELEMENT_PASSWORD)
                            Password = reader.ReadElementString();

                        else if (reader.LocalName == XML_ELEMENT_SELECT)
                            Select = reader.ReadElementString();

                        else if (reader.LocalName == XML_ELEMENT_UPDATE)
                            Update = reader.ReadElementString();

                        else if (reader.LocalName == XML_ELEMENT_USE_SCRIPT)
                            UseScript = FormatUtil.TryParseBool(reader.ReadElementString());

                        else if (reader.LocalName == XML_ELEMENT_CACHE_RESULTS)
                            CacheResults = FormatUtil.TryParseBool(reader.ReadElementString());

                        else if (reader.LocalName == XML_ELEMENT_KEEP_CONNECTION_OPEN)
                            KeepConnectionOpen = FormatUtil.TryParseBool(reader.ReadElementString());

                        else if (reader.LocalName == XML_ELEMENT_UPDATE_MODE)
                            UpdateMode = FormatUtil.TryParseInt(reader.ReadElementString());

                        else if (reader.LocalName == XML_ELEMENT_RETRY_COUNT)
                            RetryCount = FormatUtil.TryParseInt(reader.ReadElementString());

                        else if (reader.LocalName == XML_ELEMENT_RETRY_INTERVAL)
                            RetryInterval = FormatUtil.TryParseInt(reader.ReadElementString());

                        else if (reader.LocalName == XML_ELEMENT_FETCH_SIZE)
                            FetchSize = FormatUtil.TryParseInt(reader.ReadElementString());

                        else
                            reader.Skip();
                    }//End: While move to content is Element

                    // Consumes this element's closing tag, leaving the caller's reader positioned
                    // just after the element.
                    reader.ReadEndElement();
                }
            }//End Move to content
        }

        public void WriteXml(XmlWriter writer)
        {
            // Attributes must be written before any child element, because an XmlWriter cannot add
            // attributes once content has started.
            writer.WriteAttributeString(XML_ATTRIBUTE_CLASS, Class);
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);
            // The sub-sections go first through XmlUtil, matching the order of the sample in
            // ReadXml. ReadXml itself accepts the children in any order.
            XmlUtil.WriteXmlSerializable<PollConnectorProperties>(writer, XML_ELEMENT_POLL_CONNECTOR_PROPERTIES, PollConnectorProperties);
            XmlUtil.WriteXmlSerializable<ResponseConnectorProperties>(writer, XML_ELEMENT_RESPONSE_CONNECTOR_PROPERTIES, ResponseConnectorProperties);
            // String properties are written as they are. ReadXml stores whatever text comes back,
            // so a round trip keeps these values unchanged.
            writer.WriteElementString(XML_ELEMENT_DRIVER, Driver);
            writer.WriteElementString(XML_ELEMENT_URL, Url);
            writer.WriteElementString(XML_ELEMENT_USERNAME, Username);
            writer.WriteElementString(XML_ELEMENT_PASSWORD, Password);
            writer.WriteElementString(XML_ELEMENT_SELECT, Select);
            writer.WriteElementString(XML_ELEMENT_UPDATE, Update);
            // Boolean.ToString writes "True" or "False" with a capital letter. Reading it back
            // therefore depends on FormatUtil.TryParseBool accepting that form.
            writer.WriteElementString(XML_ELEMENT_USE_SCRIPT, UseScript.ToString());
            writer.WriteElementString(XML_ELEMENT_CACHE_RESULTS, CacheResults.ToString());
            writer.WriteElementString(XML_ELEMENT_KEEP_CONNECTION_OPEN, KeepConnectionOpen.ToString());
            // Integers go out through Int32.ToString and come back through FormatUtil.TryParseInt.
            // A value such as the sample's -2147483648 still fits Int32.
            writer.WriteElementString(XML_ELEMENT_UPDATE_MODE, UpdateMode.ToString());
            writer.WriteElementString(XML_ELEMENT_RETRY_COUNT, RetryCount.ToString());
            writer.WriteElementString(XML_ELEMENT_RETRY_INTERVAL, RetryInterval.ToString());
            // FetchSize is written last. Any element added to ReadXml needs its matching write
            // here, or it will be lost on the next save.
            writer.WriteElementString(XML_ELEMENT_FETCH_SIZE, FetchSize.ToString());
        }
    }
}

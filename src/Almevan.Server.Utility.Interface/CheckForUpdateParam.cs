/*
 * Check-for-update request: a call context plus one ConnectorVersion entry per connector assembly,
 * each holding its name, display name, file name and version. The connector list is created lazily
 * and written as repeated ConnectorVersion elements after the Context element. ReadXml reads them
 * back in the same shape.
 */
using Almevan.Connectors;
using Almevan.Shared;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Server.Utility.Interface
{
    public class CheckForUpdateParam : CallParam, IXmlSerializable
    {
        public const string XML_ELEMENT_CONNECTOR_VERSION = "ConnectorVersion";

        public CheckForUpdateParam() : base() { }

        /// <summary>
        /// A null connectors list gives a request with no entries rather than an error.
        /// </summary>
        public CheckForUpdateParam(CallContext context, List<ConnectorAssembly> connectors) : base(context)
        {
            if(connectors != null)
            {
                foreach (ConnectorAssembly connectorAssembly in connectors)
                {
                    ConnectorVersions.Add(new ConnectorVersion(connectorAssembly.Name, connectorAssembly.DisplayName, connectorAssembly.FileName, connectorAssembly.Version));
                }
            }
        }

        private List<ConnectorVersion> _connectorVersions;
        /// <summary>
        /// The getter never returns null: it creates the list on first access, so the Add calls in
        /// the constructor and ReadXml need no check.
        /// </summary>
        public List<ConnectorVersion> ConnectorVersions
        {
            get
            {
                if (_connectorVersions == null)
                {
                    _connectorVersions = new List<ConnectorVersion>();
                }
                return _connectorVersions;
            }
            set
            {
                _connectorVersions = value;
            }
        }

        /// <summary>
        /// Tests the field first so that asking does not allocate a list. It is true only with at
        /// least one entry.
        /// </summary>
        public bool ContainsConnectorVersion { get { return _connectorVersions != null && ConnectorVersions.Count > 0; } }

        #region IXmlSerializable implementation

        public override XmlSchema GetSchema()
        {
            return null;
        }

        public override void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    // Context must be the first child, because base.ReadXml looks only at the
                    // current element. A Context appearing later is skipped by the loop below.
                    base.ReadXml(reader);
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_CONNECTOR_VERSION)
                        {
                            ConnectorVersion connectorVersion = new ConnectorVersion();
                            connectorVersion.ReadXml(reader);
                            // Entries are appended to whatever the list already holds, so reading
                            // into a populated instance accumulates entries.
                            ConnectorVersions.Add(connectorVersion);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);

            // With no entries, no ConnectorVersion elements are written at all.
            if (ContainsConnectorVersion)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_CONNECTOR_VERSION, ConnectorVersions);
            }
        }

        #endregion
    }
}

/*
 * Carries an activation request: the caller context inherited from CallParam plus one
 * ConnectorVersion entry per connector assembly, converted to XML and back. WriteXml emits the
 * Context element first and then the ConnectorVersion elements. ReadXml expects that same order,
 * because the base reader looks only at the first child. GetConnectorList gives a URL-encoded,
 * comma-separated digest of the assembly names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Connectors;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Server.License.Interface
{
    public class ActivateParam : CallParam, IXmlSerializable
    {
        #region Constants

        public const string XML_ELEMENT_CONNECTOR_VERSION = "ConnectorVersion";

        #endregion

        #region Constructor

        public ActivateParam()
        {

        }

        /// <summary>
        /// Copies the name, display name, file name and version of each connector in list order. A
        /// null list leaves ConnectorVersions empty.
        /// </summary>
        public ActivateParam(CallContext context, List<ConnectorAssembly> connectors) : base(context)
        {
            if (connectors != null)
            {
                foreach (ConnectorAssembly connector in connectors)
                {
                    ConnectorVersions.Add(new ConnectorVersion(connector.Name, connector.DisplayName, connector.FileName, connector.Version));
                }
            }
        }

        #endregion

        #region Properties

        private List<ConnectorVersion> _connectorVersions;
        /// <summary>
        /// Created lazily on first get, so callers can Add without a null check. Setting null makes
        /// the next get start a fresh empty list.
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
        /// Tests the backing field first, so asking the question never allocates the list through
        /// the getter.
        /// </summary>
        public bool ContainsConnectorVersion => _connectorVersions != null && ConnectorVersions.Count > 0;

        #endregion

        #region Method

        public string GetConnectorList()
        {
            if (!ContainsConnectorVersion)
            { 
                return string.Empty;
            }

            // Each AssemblyName is URL-encoded before joining, so the names "My Conn" and "B&C"
            // give "My+Conn, B%26C".
            return string.Join(", ", ConnectorVersions.Select(p => HttpUtility.UrlEncode(p.AssemblyName)).ToArray());
        }

        #endregion

        #region IXmlSerializable

        public override XmlSchema GetSchema()
        {
            return null;
        }

        public override void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement, because an empty element has no end tag, and
                // ReadEndElement must then be left out.
                bool isEmpty = reader.IsEmptyElement;

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    // Picks up a Context only when it is the first child. A Context found later
                    // falls to the Skip branch below.
                    base.ReadXml(reader);

                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_CONNECTOR_VERSION)
                        {
                            ConnectorVersion connectorVersion = new ConnectorVersion();
                            connectorVersion.ReadXml(reader);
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

            if (ContainsConnectorVersion)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_CONNECTOR_VERSION, ConnectorVersions);
            }
        }

        #endregion
    }
}

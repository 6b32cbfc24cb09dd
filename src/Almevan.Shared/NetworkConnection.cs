/*
 * Describes one network endpoint (id, name, address, port, timeout, client certificate and
 * optional import settings) and turns it into URL pieces. GetScheme and GetAuthority each read Ip
 * and Port, and GetSchemeAndAuthority joins them into a base address. ReadXml and WriteXml persist
 * the same fields as attributes, with import settings as a nested element, so what WriteXml writes
 * is what ReadXml expects. The copy constructor builds new import settings instead of sharing the
 * source's object.
 */
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
namespace Almevan.Shared
{
    public class NetworkConnection : IXmlSerializable
    {
        #region Constants

        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_IP = "Ip";
        public const string XML_ATTRIBUTE_PORT = "Port";
        public const string XML_ATTRIBUTE_TIMEOUT = "Timeout";
        public const string XML_ATTRIBUTE_CLIENT_CERTIFICATE = "ClientCertificate";

        public const string XML_ELEMENT_IMPORT_INFORMATION = "ImportInformation";

        public const string IP_DEFAULT_VALUE = "127.0.0.1";
        public const int PORT_DEFAULT_VALUE = 6668;
        public const double TIMEOUT_DEFAULT_VALUE = 30;

        #endregion Constants

        //*******************************************
        //***   Constructors / Initializations    ***
        //*******************************************
        #region Constructors / Initializations

        public NetworkConnection()
        {
            // Every new instance gets a fresh random identifier and the default local address,
            // port and timeout; the three-argument constructor runs this first, so it keeps the
            // generated Id.
            Id = RandomUtil.GetGUID();
            Ip = IP_DEFAULT_VALUE;
            Port = PORT_DEFAULT_VALUE;
            Timeout = TIMEOUT_DEFAULT_VALUE;
        }
        public NetworkConnection(string ip, int port, double timeout)
            : this()
        {
            Ip = ip;
            Port = port;
            Timeout = timeout;
        }
        /// <summary>
        /// Does not chain to the parameterless constructor, so a null copy leaves Id, Ip and the
        /// other strings null and Port and Timeout at zero instead of the defaults.
        /// </summary>
        public NetworkConnection(NetworkConnection copy)
        {
            CopyProperties(copy);
        }

        #endregion
        //**************************
        //***   Properties   ***
        //**************************
        #region Properties

        public string Id { get; set; }

        public string Name { get; set; }

        public string Ip { get; set; }

        public int Port { get; set; }

        public double Timeout { get; set; }

        public string ClientCertificate { get; set; }

        public NetworkConnectionImport ImportInformation { get; set; }

        #endregion Properties

        #region Methods

        public string GetScheme()
        {
            if (Ip.StartsWith("https", StringComparison.InvariantCultureIgnoreCase)
                || Port == 443)
            {
                return "https";
            }
            return "http";
        }

        public string GetAuthority()
        {
            string result = Ip;
            // Any http or https prefix is stripped, case-insensitively, so the result is a bare
            // host; the port is appended only when it is not one of the two standard web ports.
            result = StringUtil.Replace(result, "https://", string.Empty, StringComparison.InvariantCultureIgnoreCase);
            result = StringUtil.Replace(result, "http://", string.Empty, StringComparison.InvariantCultureIgnoreCase);
            if (Port != 80 && Port != 443)
            {
                result += string.Format(":{0}", Port);
            }
            return result;
        }

        public string GetSchemeAndAuthority()
        {
            string scheme = GetScheme();
            string authority = GetAuthority();
            return string.Format("{0}://{1}", scheme, authority);
        }

        public static bool IsNetworkConnectionSimilar(List<NetworkConnection> networkConnections, string networkConnection1Id, string networkConnection2Id)
        {
            NetworkConnection nw1 = networkConnections.FirstOrDefault(entry => entry.Id == networkConnection1Id);
            NetworkConnection nw2 = networkConnections.FirstOrDefault(entry => entry.Id == networkConnection2Id);
            // False when either id is missing from the list; otherwise the two entries are similar
            // when address and port match exactly, ignoring Name, Timeout and Id, so the same id
            // passed twice is similar to itself.
            return nw1 != null && nw2 != null && nw1.Ip == nw2.Ip && nw1.Port == nw2.Port;
        }

        #endregion Methods
        //********************************
        //***  Private Functions       ***
        //********************************
        #region Private Functions

        private void CopyProperties(NetworkConnection copy)
        {
            if (copy != null)
            {
                Id = copy.Id;
                Name = copy.Name;
                Ip = copy.Ip;
                Port = copy.Port;
                Timeout = copy.Timeout;
                ClientCertificate = copy.ClientCertificate;
                if (copy.ImportInformation != null)
                {
                    // A new NetworkConnectionImport is built from the source's, so the two
                    // instances do not hold the same import object.
                    ImportInformation = new NetworkConnectionImport(copy.ImportInformation);
                }
            }
        }
        #endregion
        //********************************
        //***  Public Functions ***
        //********************************
        #region Public Functions

        //-- Convert the attributes and elements into values used by the class --//
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                Id = reader[XML_ATTRIBUTE_ID];
                Name = reader[XML_ATTRIBUTE_NAME];
                Ip = reader[XML_ATTRIBUTE_IP];
                // A missing or unparsable Port or Timeout attribute is replaced by the class
                // default given as fallback, whereas missing string attributes become null.
                Port = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_PORT], PORT_DEFAULT_VALUE);
                Timeout = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_TIMEOUT], TIMEOUT_DEFAULT_VALUE);
                ClientCertificate = reader[XML_ATTRIBUTE_CLIENT_CERTIFICATE];

                // Must be read before ReadStartElement, which moves the reader past the start tag;
                // a self-closing element has no end tag, and calling ReadEndElement on it would
                // fail.
                bool isEmptyElement = reader.IsEmptyElement;

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    // Loops over child elements only; the nested ImportInformation element is
                    // parsed by its own ReadXml, and any other element is skipped whole so unknown
                    // content does not stop the read.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_IMPORT_INFORMATION)
                        {
                            //--- ImportInformation ---//
                            this.ImportInformation = new NetworkConnectionImport();
                            this.ImportInformation.ReadXml(reader);
                        }
                        else
                        {
                            //-- bypass unknown elements --//
                            reader.Skip();
                        }
                    }
                    // Consumes this element's closing tag so the reader is left on whatever
                    // follows for the caller.
                    reader.ReadEndElement();
                }
            }
        }

        //-- Convert the class to attributes and elements --//
        public void WriteXml(XmlWriter writer)
        {
            // attributes 
            writer.WriteAttributeString(XML_ATTRIBUTE_ID, Id);
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_IP, Ip);
            writer.WriteAttributeString(XML_ATTRIBUTE_PORT, Port.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_TIMEOUT, Timeout.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_CLIENT_CERTIFICATE, ClientCertificate);

            // elements
            XmlUtil.WriteXmlSerializable<NetworkConnectionImport>(writer, XML_ELEMENT_IMPORT_INFORMATION, this.ImportInformation);
        }

        #endregion
    }
}

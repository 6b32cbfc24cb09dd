/*
 * Gives typed access to an HTTP listener's settings held in a Connector. Every property is a
 * string that is read with GetProperty and written with SetProperty under its own
 * ConnectorPropertyType key, with no conversion, so callers must supply values in their stored
 * text form. The Connector is either supplied or created on first access, and then all properties
 * share it.
 */
namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public class ConnectorHTTPListener
    {
        /// <summary>
        /// Stays null after the parameterless constructor until the Connector property is first
        /// read.
        /// </summary>
        private Connector _connector;
        public ConnectorHTTPListener() { }

        public ConnectorHTTPListener(Connector connector)
        {
            _connector = connector;
        }

        /// <summary>
        /// Creates and caches the Connector on first access, so reading a property before any
        /// Connector is supplied works against a new instance instead of failing on null.
        /// </summary>
        public Connector Connector
        {
            get
            {
                if (_connector == null)
                {
                    _connector = new Connector();
                }
                return _connector;
            }
        }
        public string Host
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.Host);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.Host, value);
            }
        }

        /// <summary>
        /// Port is kept as raw text here, unlike ConnectorLLPListener, which converts its Port to
        /// and from an int.
        /// </summary>
        public string Port
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.Port);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.Port, value);
            }
        }

        /// <summary>
        /// ReceiverBodyOnly is a raw string, not a bool, so it skips the Connector.ConvertBool path
        /// used by the typed wrappers; the caller chooses the exact text that is stored.
        /// </summary>
        public string ReceiverBodyOnly
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.ReceiverBodyOnly);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.ReceiverBodyOnly, value);
            }
        }

        public string ReceiverCharset
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.ReceiverCharset);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.ReceiverCharset, value);
            }
        }

        public string ReceiverContextPath
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.ReceiverContextPath);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.ReceiverContextPath, value);
            }
        }

        public string ReceiverResponse
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.ReceiverResponse);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.ReceiverResponse, value);
            }
        }

        public string ReceiverResponseContentType
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.ReceiverResponseContentType);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.ReceiverResponseContentType, value);
            }
        }
    }
}

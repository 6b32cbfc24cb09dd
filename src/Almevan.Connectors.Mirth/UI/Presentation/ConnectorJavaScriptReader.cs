/*
 * Gives string access to a JavaScript reader's settings held in a Connector. Each property is
 * passed unchanged through GetProperty and SetProperty, and the Connector is created on first
 * access when none is supplied.
 */
namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public class ConnectorJavaScriptReader
    {
        /// <summary>
        /// Stays null after the parameterless constructor until the Connector property is first
        /// read.
        /// </summary>
        private Connector _connector;
        public ConnectorJavaScriptReader() { }

        public ConnectorJavaScriptReader(Connector connector)
        {
            _connector = connector;
        }

        /// <summary>
        /// Creates the Connector on first access and caches it for every later property call.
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
        /// PollingFrequency, PollingTime and PollingType are separate string keys; this class
        /// neither parses them nor checks that they agree with each other.
        /// </summary>
        public string PollingFrequency
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.PollingFrequency);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.PollingFrequency, value);
            }
        }

        public string PollingTime
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.PollingTime);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.PollingTime, value);
            }
        }

        public string PollingType
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.PollingType);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.PollingType, value);
            }
        }

        /// <summary>
        /// The script text is stored verbatim, with no parsing or validation here.
        /// </summary>
        public string Script
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.Script);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.Script, value);
            }
        }
    }
}

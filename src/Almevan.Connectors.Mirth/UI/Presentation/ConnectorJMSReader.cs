/*
 * Gives typed access to a JMS reader's settings held in a Connector. Every property is a string
 * passed unchanged through GetProperty and SetProperty under its ConnectorPropertyType key. This
 * includes flag-like settings such as Durable and UseJndi, which get no bool conversion. The
 * Connector comes from the constructor or is created on first access, and all properties share
 * that one instance. Keys such as Host, Username, Password, AcknowledgementMode and Specification
 * are also used by other wrappers, so wrappers over one Connector see each other's values.
 */
namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public class ConnectorJMSReader
    {
        /// <summary>
        /// Stays null after the parameterless constructor until the Connector property is first
        /// read.
        /// </summary>
        private Connector _connector;
        public ConnectorJMSReader() { }

        /// <summary>
        /// Stores the given Connector reference, so every setter in this class writes into the
        /// caller's object.
        /// </summary>
        public ConnectorJMSReader(Connector connector)
        {
            _connector = connector;
        }

        /// <summary>
        /// Creates the Connector on first access and caches it, so every property reads and writes
        /// the same instance.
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

        public string AcknowledgementMode
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.AcknowledgementMode);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.AcknowledgementMode, value);
            }
        }

        public string ClientId
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.ClientId);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.ClientId, value);
            }
        }

        public string ConnectionFactoryClass
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.ConnectionFactoryClass);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.ConnectionFactoryClass, value);
            }
        }

        /// <summary>
        /// ConnectionFactoryJndiName and ConnectionFactoryClass are written independently; nothing
        /// in this class links either one to the value of UseJndi.
        /// </summary>
        public string ConnectionFactoryJndiName 
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.ConnectionFactoryJndiName);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.ConnectionFactoryJndiName, value);
            }
        }

        /// <summary>
        /// The factory properties are kept as one string, with no parsing of any key-value content
        /// inside it.
        /// </summary>
        public string ConnectionFactoryProperties
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.ConnectionFactoryProperties);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.ConnectionFactoryProperties, value);
            }
        }

        /// <summary>
        /// Durable is a raw string rather than a bool, so exactly the text the caller sets is
        /// stored and returned.
        /// </summary>
        public string Durable
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.Durable);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.Durable, value);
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

        public string JndiInitialFactory
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.JndiInitialFactory);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.JndiInitialFactory, value);
            }
        }

        public string JndiProviderUrl
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.JndiProviderUrl);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.JndiProviderUrl, value);
            }
        }

        /// <summary>
        /// Uses the same ConnectorPropertyType.Password key as ConnectorFileWriter.Password and
        /// ConnectorJMSWriter.Password, so wrappers over one Connector share one stored password.
        /// </summary>
        public string Password
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.Password);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.Password, value);
            }
        }

        /// <summary>
        /// The selector text is stored verbatim; this class does not check its syntax.
        /// </summary>
        public string Selector
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.Selector);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.Selector, value);
            }
        }

        public string Specification
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.Specification);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.Specification, value);
            }
        }

        /// <summary>
        /// UseJndi is stored as text, so it does not go through the Connector.ConvertBool form used
        /// by the bool-typed wrappers.
        /// </summary>
        public string UseJndi
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.UseJndi);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.UseJndi, value);
            }
        }

        public string Username
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.Username);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.Username, value);
            }
        }
    }
}

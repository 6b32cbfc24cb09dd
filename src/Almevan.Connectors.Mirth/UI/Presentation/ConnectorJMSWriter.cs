/*
 * Gives typed access to a JMS writer's settings held in a Connector. Every property is a plain
 * string passed straight through GetProperty and SetProperty, with no conversion or validation.
 * The Connector is supplied or created on first access, and then all properties share it. Keys
 * such as Host, Template, Username and Password match those used by other wrappers, so writes
 * through one wrapper show through another over the same Connector.
 */
namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public class ConnectorJMSWriter
    {
        /// <summary>
        /// Stays null after the parameterless constructor until the Connector property creates it.
        /// </summary>
        private Connector _connector;
        public ConnectorJMSWriter() { }

        /// <summary>
        /// Stores the given Connector reference, so setters write into the caller's object.
        /// </summary>
        public ConnectorJMSWriter(Connector connector)
        {
            _connector = connector;
        }

        /// <summary>
        /// Creates and caches the Connector on first access; every property in this class uses that
        /// instance.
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

        /// <summary>
        /// Stored under the same AcknowledgementMode key as ConnectorJMSReader, so the two wrappers
        /// share this value when they wrap one Connector.
        /// </summary>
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
        /// Stored under the same ConnectorPropertyType.Template key that
        /// ConnectorFileWriter.Template uses.
        /// </summary>
        public string Template
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.Template);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.Template, value);
            }
        }

        /// <summary>
        /// UseJndi is raw text, so the caller supplies the exact flag text to store.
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

/*
 * Gives typed access to an HTTP sender's settings held in a Connector. Every property is a plain
 * string passed straight through GetProperty and SetProperty, including ones whose names suggest
 * flags or numbers, such as DispatcherUseAuthentication, DispatcherSocketTimeout and
 * QueuePollInterval. No parsing or range check happens here, so whatever text is set is stored
 * unchanged. Host uses the same ConnectorPropertyType.Host key as the other connector wrappers, so
 * wrappers over one Connector share it.
 */
namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public class ConnectorHTTPSender
    {
        /// <summary>
        /// Stays null after the parameterless constructor until the Connector property creates it.
        /// </summary>
        private Connector _connector;
        public ConnectorHTTPSender() { }

        /// <summary>
        /// Stores the given Connector reference, so later property sets write into the caller's
        /// object.
        /// </summary>
        public ConnectorHTTPSender(Connector connector)
        {
            _connector = connector;
        }

        /// <summary>
        /// Creates and caches the Connector on first access; every Dispatcher property below reads
        /// and writes this one instance.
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
        /// DispatcherAuthenticationType, DispatcherUseAuthentication, DispatcherUsername and
        /// DispatcherPassword are separate keys, and setting one leaves the others unchanged, so
        /// the caller must write a consistent set.
        /// </summary>
        public string DispatcherAuthenticationType
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.DispatcherAuthenticationType);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.DispatcherAuthenticationType, value);
            }
        }

        public string DispatcherCharset
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.DispatcherCharset);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.DispatcherCharset, value);
            }
        }

        public string DispatcherContent
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.DispatcherContent);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.DispatcherContent, value);
            }
        }

        public string DispatcherContentType
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.DispatcherContentType);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.DispatcherContentType, value);
            }
        }

        /// <summary>
        /// Headers and parameters are each held as one string; this class does no splitting,
        /// joining or encoding of their contents.
        /// </summary>
        public string DispatcherHeaders
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.DispatcherHeaders);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.DispatcherHeaders, value);
            }
        }

        /// <summary>
        /// Stored as raw text rather than a bool, so the caller must write whatever flag text the
        /// Connector's consumer expects.
        /// </summary>
        public string DispatcherIncludeHeadersInResponse
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.DispatcherIncludeHeadersInResponse);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.DispatcherIncludeHeadersInResponse, value);
            }
        }

        public string DispatcherMethod
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.DispatcherMethod);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.DispatcherMethod, value);
            }
        }

        public string DispatcherMultipart
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.DispatcherMultipart);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.DispatcherMultipart, value);
            }
        }

        public string DispatcherParameters
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.DispatcherParameters);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.DispatcherParameters, value);
            }
        }

        public string DispatcherPassword
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.DispatcherPassword);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.DispatcherPassword, value);
            }
        }

        public string DispatcherReplyChannelId
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.DispatcherReplyChannelId);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.DispatcherReplyChannelId, value);
            }
        }

        /// <summary>
        /// Kept as text: unlike ConnectorFileWriter.Timeout there is no int conversion, so an empty
        /// or non-numeric value is stored as is.
        /// </summary>
        public string DispatcherSocketTimeout
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.DispatcherSocketTimeout);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.DispatcherSocketTimeout, value);
            }
        }

        public string DispatcherUseAuthentication
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.DispatcherUseAuthentication);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.DispatcherUseAuthentication, value);
            }
        }

        public string DispatcherUsername
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.DispatcherUsername);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.DispatcherUsername, value);
            }
        }

        /// <summary>
        /// Shares the ConnectorPropertyType.Host key with every other wrapper, so on a shared
        /// Connector a write here changes their Host too.
        /// </summary>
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
        /// QueuePollInterval, ReconnectMillisecs, RotateQueue and UsePersistentQueues are likewise
        /// plain strings, with no numeric or boolean parsing.
        /// </summary>
        public string QueuePollInterval
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.QueuePollInterval);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.QueuePollInterval, value);
            }
        }

        public string ReconnectMillisecs
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.ReconnectMillisecs);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.ReconnectMillisecs, value);
            }
        }

        public string RotateQueue
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.RotateQueue);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.RotateQueue, value);
            }
        }

        public string UsePersistentQueues
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.UsePersistentQueues);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.UsePersistentQueues, value);
            }
        }
    }
}

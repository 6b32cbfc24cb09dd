/*
 * Gives string access to a JavaScript writer's Host and Script settings in a Connector, creating
 * the Connector on first access when none is supplied.
 */
namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public class ConnectorJavaScriptWriter
    {
        private Connector _connector;
        public ConnectorJavaScriptWriter() { }

        public ConnectorJavaScriptWriter(Connector connector)
        {
            _connector = connector;
        }

        /// <summary>
        /// Creates and caches the Connector on first read, so Host and Script always use the same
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

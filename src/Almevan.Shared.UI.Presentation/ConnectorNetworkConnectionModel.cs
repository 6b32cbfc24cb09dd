namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of a network connection offered by a connector for import; <see cref="Enabled"/> marks it to import.
    /// </summary>
    public class ConnectorNetworkConnectionModel
    {
        #region Variables

        private readonly ConnectorNetworkConnection _connectorNetworkConnection;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectorNetworkConnectionModel"/> class.
        /// </summary>
        /// <param name="connectorNetworkConnection">The connector network connection.</param>
        public ConnectorNetworkConnectionModel(ConnectorNetworkConnection connectorNetworkConnection)
        {
            _connectorNetworkConnection = connectorNetworkConnection;
        }

        #endregion

        #region Properties

        public bool Enabled { get; set; }

        public string Name
        {
            get { return _connectorNetworkConnection.Name; }
            set { _connectorNetworkConnection.Name = value; }
        }

        public string Ip
        {
            get { return _connectorNetworkConnection.Ip; }
            set { _connectorNetworkConnection.Ip = value; }
        }

        public int Port
        {
            get { return _connectorNetworkConnection.Port; }
            set { _connectorNetworkConnection.Port = value; }
        }

        public double Timeout
        {
            get { return _connectorNetworkConnection.Timeout; }
            set { _connectorNetworkConnection.Timeout = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the connector network connection as edited.
        /// </summary>
        public ConnectorNetworkConnection GetObjectFromModel()
        {
            return _connectorNetworkConnection;
        }

        #endregion
    }
}

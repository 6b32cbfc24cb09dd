/*
 * Holds one network connection for the editor and raises PropertyChanged when an edited value
 * really changes. Each setter goes through SetValue, which compares the current and new values,
 * writes the new one into the wrapped NetworkConnection and then names the property in the event.
 * UseClientCertificate, ContainsImportInformation and ImportInformationUid are worked out from
 * that object on each read. GetObjectFromModel hands the edited state back as a separate
 * NetworkConnection, so the caller gets an object that this model will not change afterwards.
 */
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of one network connection in the network connection editor.
    /// </summary>
    public class NetworkConnectionModel : INotifyPropertyChanged
    {
        #region Variables

        private readonly NetworkConnection _networkConnection;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkConnectionModel"/> class on a new connection with the default values.
        /// </summary>
        public NetworkConnectionModel()
            : this(new NetworkConnection())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkConnectionModel"/> class on a copy of the connection.
        /// </summary>
        /// <param name="networkConnection">The network connection.</param>
        public NetworkConnectionModel(NetworkConnection networkConnection)
        {
            // Edits go to the new object built here, not to the instance that was passed in.
            _networkConnection = new NetworkConnection(networkConnection);
        }

        #endregion

        #region Properties

        public string Id
        {
            get { return _networkConnection.Id; }
        }

        public string Name
        {
            get { return _networkConnection.Name; }
            set { SetValue(_networkConnection.Name, value, v => _networkConnection.Name = v, "Name"); }
        }

        public string Ip
        {
            get { return _networkConnection.Ip; }
            set { SetValue(_networkConnection.Ip, value, v => _networkConnection.Ip = v, "Ip"); }
        }

        public int Port
        {
            get { return _networkConnection.Port; }
            set { SetValue(_networkConnection.Port, value, v => _networkConnection.Port = v, "Port"); }
        }

        public double Timeout
        {
            get { return _networkConnection.Timeout; }
            set { SetValue(_networkConnection.Timeout, value, v => _networkConnection.Timeout = v, "Timeout"); }
        }

        public string ClientCertificate
        {
            get { return _networkConnection.ClientCertificate; }
            set { SetValue(_networkConnection.ClientCertificate, value, v => _networkConnection.ClientCertificate = v, "ClientCertificate"); }
        }

        public bool UseClientCertificate
        {
            // This has no setter and raises no event of its own; its value simply follows
            // ClientCertificate, so a null or empty certificate gives false.
            get { return !string.IsNullOrEmpty(_networkConnection.ClientCertificate); }
        }

        public NetworkConnectionImport ImportInformation
        {
            get { return _networkConnection.ImportInformation; }
        }

        public bool ContainsImportInformation
        {
            get { return _networkConnection.ImportInformation != null; }
        }

        public string ImportInformationUid
        {
            // Gives the empty string rather than null when there is no import information.
            get { return ContainsImportInformation ? _networkConnection.ImportInformation.Uid : string.Empty; }
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Gets a copy of the network connection as edited.
        /// </summary>
        public NetworkConnection GetObjectFromModel()
        {
            // A new object is built on each call, so later edits to this model do not change a
            // connection that was already returned.
            return new NetworkConnection(_networkConnection);
        }

        private void SetValue<T>(T oldValue, T newValue, System.Action<T> setter, string propertyName)
        {
            // object.Equals compares the boxed values, so setting Port to 8080 when it is already
            // 8080 writes nothing and raises nothing.
            if (!Equals(oldValue, newValue))
            {
                setter(newValue);

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion
    }
}

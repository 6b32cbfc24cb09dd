using System;
using System.ComponentModel;
using Almevan.Shared;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Model of the Iguana data access connection: the web address of the Iguana server and the login used there.
    /// </summary>
    public class DataAccessConnectionInformationModel : INotifyPropertyChanged
    {
        #region Constants

        public const string PROPERTY_URL = "Url";

        public const string PROPERTY_USERNAME = "Username";

        public const string PROPERTY_PASSWORD = "Password";

        #endregion

        #region Members

        private BaseDataAccessConnection _dataAccessConnection = null;

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructors

        public DataAccessConnectionInformationModel(BaseDataAccessConnection dataAccessConnection)
        {
            _dataAccessConnection = dataAccessConnection;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the id of the data access connection.
        /// </summary>
        public string Id
        {
            get { return _dataAccessConnection == null ? string.Empty : _dataAccessConnection.Id; }
        }

        /// <summary>
        /// Gets the name of the data access connection.
        /// </summary>
        public string Name
        {
            get { return _dataAccessConnection == null ? string.Empty : _dataAccessConnection.Name; }
        }

        /// <summary>
        /// Gets or sets the web address of the Iguana server.
        /// </summary>
        public string Url
        {
            get
            {
                return _dataAccessConnection == null ? string.Empty : _dataAccessConnection.GetParameterValue(PROPERTY_URL);
            }
            set
            {
                value = value == null ? string.Empty : value;
                if ((_dataAccessConnection != null) && (value != Url))
                {
                    _dataAccessConnection.SetParameterValue(PROPERTY_URL, value, true, false);
                    OnPropertyChanged(PROPERTY_URL);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Iguana user name.
        /// </summary>
        public string Username
        {
            get
            {
                return _dataAccessConnection == null ? string.Empty : _dataAccessConnection.GetParameterValue(PROPERTY_USERNAME);
            }
            set
            {
                value = value == null ? string.Empty : value;
                if ((_dataAccessConnection != null) && (value != Username))
                {
                    _dataAccessConnection.SetParameterValue(PROPERTY_USERNAME, value, true, false);
                    OnPropertyChanged(PROPERTY_USERNAME);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Iguana password.
        /// </summary>
        public string Password
        {
            get
            {
                return _dataAccessConnection == null ? string.Empty : _dataAccessConnection.GetParameterValue(PROPERTY_PASSWORD);
            }
            set
            {
                value = value == null ? string.Empty : value;
                if ((_dataAccessConnection != null) && (value != Password))
                {
                    _dataAccessConnection.SetParameterValue(PROPERTY_PASSWORD, value, true, true);
                    OnPropertyChanged(PROPERTY_PASSWORD);
                }
            }
        }

        /// <summary>
        /// Gets the host name of the Iguana server (the host part of the web address).
        /// </summary>
        public string Server
        {
            get
            {
                string url = Url;
                if (!string.IsNullOrEmpty(url) && !url.Contains("://"))
                {
                    url = string.Format("http://{0}", url);
                }

                Uri uri;
                return Uri.TryCreate(url, UriKind.Absolute, out uri) ? uri.Host : string.Empty;
            }
        }

        #endregion

        #region Methods

        public BaseDataAccessConnection GetObjectFromModel()
        {
            return _dataAccessConnection;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}

/*
 * Presents the Iguana import settings as bindable properties over a BaseDataAccessConnection.
 * Address, user name and password are connection parameters, while the channel name and the start
 * and end of the period are arguments. Each setter normalises or converts the value and compares
 * it with what the getter reads back. Only when they differ does it write to the connection and
 * raise PropertyChanged. With no connection, getters return defaults and setters do nothing.
 */
using System;
using System.ComponentModel;
using Almevan.Connectors.Shared.UI.Presentation.Util;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Model of the Iguana message import: the server and login of the connection, the channel read and the period.
    /// </summary>
    public class DataImporterConfigurationModel : INotifyPropertyChanged
    {
        #region Constants

        /// <summary>
        /// These names serve both as the keys in the connection and as the property names raised in
        /// PropertyChanged.
        /// </summary>
        public const string PROPERTY_URL = "Url";

        public const string PROPERTY_USERNAME = "Username";

        public const string PROPERTY_PASSWORD = "Password";

        public const string PROPERTY_CHANNEL_NAME = "ChannelName";

        public const string PROPERTY_START_DATE = "StartDate";

        public const string PROPERTY_END_DATE = "EndDate";

        /// <summary>
        /// Dates are stored as text in this 24-hour format with whole seconds, so milliseconds are
        /// dropped when a date is written.
        /// </summary>
        public const string FORMAT_DATE = "yyyy-MM-dd HH:mm:ss";

        #endregion

        #region Members

        private BaseDataAccessConnection _dataAccessConnection = null;

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructors

        public DataImporterConfigurationModel(BaseDataAccessConnection dataAccessConnection)
        {
            _dataAccessConnection = dataAccessConnection;
        }

        #endregion

        #region Properties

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
                // Null becomes an empty string, so assigning null when nothing is stored counts as
                // no change and raises nothing.
                value = value == null ? string.Empty : value;
                if ((_dataAccessConnection != null) && (value != Url))
                {
                    _dataAccessConnection.SetParameterValue(PROPERTY_URL, value, true, false);
                    OnPropertyChanged(PROPERTY_URL);
                }
            }
        }

        /// <summary>
        /// Gets the Iguana user name.
        /// </summary>
        public string Username
        {
            // Read-only here. The user name and password are only read, for instance when
            // RefreshChannels logs in to list channels.
            get { return _dataAccessConnection == null ? string.Empty : _dataAccessConnection.GetParameterValue(PROPERTY_USERNAME); }
        }

        /// <summary>
        /// Gets the Iguana password.
        /// </summary>
        public string Password
        {
            get { return _dataAccessConnection == null ? string.Empty : _dataAccessConnection.GetParameterValue(PROPERTY_PASSWORD); }
        }

        /// <summary>
        /// Gets or sets the name of the channel whose messages are read (all channels when empty).
        /// </summary>
        public string ChannelName
        {
            get
            {
                // Stored as an argument rather than a parameter, unlike the address and login.
                return _dataAccessConnection == null ? string.Empty : _dataAccessConnection.GetArgumentValue(PROPERTY_CHANNEL_NAME);
            }
            set
            {
                value = value == null ? string.Empty : value;
                if ((_dataAccessConnection != null) && (value != ChannelName))
                {
                    _dataAccessConnection.SetArgumentValue(PROPERTY_CHANNEL_NAME, value, false, false);
                    OnPropertyChanged(PROPERTY_CHANNEL_NAME);
                }
            }
        }

        /// <summary>
        /// Gets or sets the start of the period read.
        /// </summary>
        public DateTime StartDate
        {
            get
            {
                // DateUtil.Yesterday is returned when there is no connection, and it is also
                // passed as the default to the argument lookup.
                return _dataAccessConnection == null ? DateUtil.Yesterday : BaseDataAccessConnectionUtil.GetDateTimeArgumentValue(_dataAccessConnection, PROPERTY_START_DATE, FORMAT_DATE, DateUtil.Yesterday, true, false);
            }
            set
            {
                if ((_dataAccessConnection != null) && (value != StartDate))
                {
                    // The date is written as text in FORMAT_DATE, and the getter parses it back
                    // with the same format before the next comparison.
                    _dataAccessConnection.SetArgumentValue(PROPERTY_START_DATE, value.ToString(FORMAT_DATE), true, false);
                    OnPropertyChanged(PROPERTY_START_DATE);
                }
            }
        }

        /// <summary>
        /// Gets or sets the end of the period read.
        /// </summary>
        public DateTime EndDate
        {
            get
            {
                // Follows the same scheme as StartDate, with DateUtil.EndOfTheDay as the default.
                return _dataAccessConnection == null ? DateUtil.EndOfTheDay : BaseDataAccessConnectionUtil.GetDateTimeArgumentValue(_dataAccessConnection, PROPERTY_END_DATE, FORMAT_DATE, DateUtil.EndOfTheDay, true, false);
            }
            set
            {
                if ((_dataAccessConnection != null) && (value != EndDate))
                {
                    _dataAccessConnection.SetArgumentValue(PROPERTY_END_DATE, value.ToString(FORMAT_DATE), true, false);
                    OnPropertyChanged(PROPERTY_END_DATE);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the wrapped connection itself, which already holds every change made through the
        /// setters.
        /// </summary>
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

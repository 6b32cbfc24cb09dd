/*
 * Wraps a BaseDataAccessConnection as the importer settings a view binds to. The connection
 * details are read-only here and come from connection parameters under the keys the
 * connection-information model writes. The chosen publisher message, the period and the two
 * message filters are stored as connection arguments. Each setter writes only when the new value
 * differs from what the getter returns, then raises PropertyChanged with the matching constant
 * name. Dates are stored as text in FORMAT_DATE and flags as the bool's ToString. With a null
 * connection, getters return empty strings, default dates or false, and setters do nothing.
 */
using System;
using System.ComponentModel;
using Almevan.Connectors.Shared.UI.Presentation.Util;
using Almevan.Shared.Util;
using Almevan.Shared;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    /// <summary>
    /// Model of the eGate data importer configuration: the publisher message (IQueue, publisher, event type) and the period of the messages to extract.
    /// </summary>
    public class DataImporterConfigurationModel : INotifyPropertyChanged
    {
        #region Constants

        /// <summary>
        /// These parameter keys match the connection-information model's, so both models see the
        /// same values when built on the same connection object.
        /// </summary>
        public const string PROPERTY_WORKING_PATH = "WorkingPath";

        public const string PROPERTY_REGISTRY_HOST = "RegistryHost";

        public const string PROPERTY_SCHEMA_NAME = "SchemaName";

        public const string PROPERTY_USERNAME = "Username";

        public const string PROPERTY_PASSWORD = "Password";

        /// <summary>
        /// Argument keys, also used as the names reported in PropertyChanged.
        /// </summary>
        public const string PROPERTY_IQLOGICAL_NAME = "IQLogicalName";

        public const string PROPERTY_PUBLISHER_LOGICAL_NAME = "PublisherLogicalName";

        public const string PROPERTY_MESSAGE_LOGICAL_NAME = "MessageLogicalName";

        public const string PROPERTY_START_DATE = "StartDate";

        public const string PROPERTY_END_DATE = "EndDate";

        /// <summary>
        /// The two filter flags are stored under separate keys; setting one does not change the
        /// other.
        /// </summary>
        public const string PROPERTY_ARCHIVED_MESSAGES_ONLY = "ArchivedMessagesOnly";

        public const string PROPERTY_LIVE_MESSAGES_ONLY = "LiveMessagesOnly";

        /// <summary>
        /// Four-digit year, month and day, then 24-hour time to whole seconds; any fraction of a
        /// second is dropped when a date is stored.
        /// </summary>
        public const string FORMAT_DATE = "yyyy-MM-dd HH:mm:ss";

        #endregion

        #region Members

        /// <summary>
        /// Held by reference and handed back by GetObjectFromModel, so every setter edits the
        /// caller's connection.
        /// </summary>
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
        /// Gets the eGate client working directory (where stcregutil and stcmsgutil are).
        /// </summary>
        public string WorkingPath
        {
            get
            {
                // There is no setter here; the connection-information model can set this key, and
                // the presenter passes the value to the schema export.
                return _dataAccessConnection == null ? string.Empty : _dataAccessConnection.GetParameterValue(PROPERTY_WORKING_PATH);
            }
        }

        /// <summary>
        /// Gets the eGate registry host.
        /// </summary>
        public string RegistryHost
        {
            get
            {
                return _dataAccessConnection == null ? string.Empty : _dataAccessConnection.GetParameterValue(PROPERTY_REGISTRY_HOST);
            }
        }

        /// <summary>
        /// Gets the eGate schema name.
        /// </summary>
        public string SchemaName
        {
            get
            {
                return _dataAccessConnection == null ? string.Empty : _dataAccessConnection.GetParameterValue(PROPERTY_SCHEMA_NAME);
            }
        }

        /// <summary>
        /// Gets the registry user name.
        /// </summary>
        public string Username
        {
            get
            {
                return _dataAccessConnection == null ? string.Empty : _dataAccessConnection.GetParameterValue(PROPERTY_USERNAME);
            }
        }

        /// <summary>
        /// Gets the registry password.
        /// </summary>
        public string Password
        {
            get
            {
                return _dataAccessConnection == null ? string.Empty : _dataAccessConnection.GetParameterValue(PROPERTY_PASSWORD);
            }
        }

        /// <summary>
        /// Gets or sets the logical name of the IQueue the messages are read from.
        /// </summary>
        public string IQLogicalName
        {
            get
            {
                // Read from the connection's arguments, not from its parameters as the connection
                // details above are.
                return _dataAccessConnection == null ? string.Empty : _dataAccessConnection.GetArgumentValue(PROPERTY_IQLOGICAL_NAME);
            }
            set
            {
                // Null becomes empty before the comparison, so null counts as no change when the
                // stored value is empty.
                value = value == null ? string.Empty : value;
                if ((_dataAccessConnection != null) && (value != IQLogicalName))
                {
                    // Written before PropertyChanged is raised, so handlers see the new value.
                    _dataAccessConnection.SetArgumentValue(PROPERTY_IQLOGICAL_NAME, value, true, false);
                    OnPropertyChanged(PROPERTY_IQLOGICAL_NAME);
                }
            }
        }

        /// <summary>
        /// Gets or sets the logical name of the publisher of the messages.
        /// </summary>
        public string PublisherLogicalName
        {
            get
            {
                return _dataAccessConnection == null ? string.Empty : _dataAccessConnection.GetArgumentValue(PROPERTY_PUBLISHER_LOGICAL_NAME);
            }
            set
            {
                value = value == null ? string.Empty : value;
                if ((_dataAccessConnection != null) && (value != PublisherLogicalName))
                {
                    _dataAccessConnection.SetArgumentValue(PROPERTY_PUBLISHER_LOGICAL_NAME, value, true, false);
                    OnPropertyChanged(PROPERTY_PUBLISHER_LOGICAL_NAME);
                }
            }
        }

        /// <summary>
        /// Gets or sets the logical name of the message (event type).
        /// </summary>
        public string MessageLogicalName
        {
            get
            {
                return _dataAccessConnection == null ? string.Empty : _dataAccessConnection.GetArgumentValue(PROPERTY_MESSAGE_LOGICAL_NAME);
            }
            set
            {
                value = value == null ? string.Empty : value;
                if ((_dataAccessConnection != null) && (value != MessageLogicalName))
                {
                    _dataAccessConnection.SetArgumentValue(PROPERTY_MESSAGE_LOGICAL_NAME, value, true, false);
                    OnPropertyChanged(PROPERTY_MESSAGE_LOGICAL_NAME);
                }
            }
        }

        /// <summary>
        /// Gets or sets the start of the period of the messages to extract.
        /// </summary>
        public DateTime StartDate
        {
            get
            {
                // DateUtil.Yesterday is returned when there is no connection, and is passed to the
                // parser as its default; the stored text is read with FORMAT_DATE.
                return _dataAccessConnection == null ? DateUtil.Yesterday : BaseDataAccessConnectionUtil.GetDateTimeArgumentValue(_dataAccessConnection, PROPERTY_START_DATE, FORMAT_DATE, DateUtil.Yesterday, false, false);
            }
            set
            {
                // The comparison is against the value read back from text at whole seconds:
                // setting 10:15:30.5 over a stored 10:15:30 compares unequal, stores 10:15:30
                // again and still raises PropertyChanged.
                if ((_dataAccessConnection != null) && (value != StartDate))
                {
                    // Written as FORMAT_DATE text; the last two arguments are false here, unlike
                    // in the name setters.
                    _dataAccessConnection.SetArgumentValue(PROPERTY_START_DATE, value.ToString(FORMAT_DATE), false, false);
                    OnPropertyChanged(PROPERTY_START_DATE);
                }
            }
        }

        /// <summary>
        /// Gets or sets the end of the period of the messages to extract.
        /// </summary>
        public DateTime EndDate
        {
            get
            {
                // Defaults to DateUtil.EndOfTheDay, passed the same way as the start date's
                // default.
                return _dataAccessConnection == null ? DateUtil.EndOfTheDay : BaseDataAccessConnectionUtil.GetDateTimeArgumentValue(_dataAccessConnection, PROPERTY_END_DATE, FORMAT_DATE, DateUtil.EndOfTheDay, false, false);
            }
            set
            {
                if ((_dataAccessConnection != null) && (value != EndDate))
                {
                    _dataAccessConnection.SetArgumentValue(PROPERTY_END_DATE, value.ToString(FORMAT_DATE), false, false);
                    OnPropertyChanged(PROPERTY_END_DATE);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether only the archived messages are extracted.
        /// </summary>
        public bool ArchivedMessagesOnly
        {
            get
            {
                // False when there is no connection; otherwise the stored text goes through
                // FormatUtil.TryParseBool.
                return _dataAccessConnection != null && FormatUtil.TryParseBool(_dataAccessConnection.GetArgumentValue(PROPERTY_ARCHIVED_MESSAGES_ONLY));
            }
            set
            {
                if ((_dataAccessConnection != null) && (value != ArchivedMessagesOnly))
                {
                    // Stored as the bool's ToString text, "True" or "False".
                    _dataAccessConnection.SetArgumentValue(PROPERTY_ARCHIVED_MESSAGES_ONLY, value.ToString(), false, false);
                    OnPropertyChanged(PROPERTY_ARCHIVED_MESSAGES_ONLY);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether only the live (not archived) messages are extracted.
        /// </summary>
        public bool LiveMessagesOnly
        {
            get
            {
                // Stored the same way as ArchivedMessagesOnly, under its own key.
                return _dataAccessConnection != null && FormatUtil.TryParseBool(_dataAccessConnection.GetArgumentValue(PROPERTY_LIVE_MESSAGES_ONLY));
            }
            set
            {
                if ((_dataAccessConnection != null) && (value != LiveMessagesOnly))
                {
                    _dataAccessConnection.SetArgumentValue(PROPERTY_LIVE_MESSAGES_ONLY, value.ToString(), false, false);
                    OnPropertyChanged(PROPERTY_LIVE_MESSAGES_ONLY);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the wrapped connection itself, or null if the model was built without one.
        /// </summary>
        public BaseDataAccessConnection GetObjectFromModel()
        {
            return _dataAccessConnection;
        }

        /// <summary>
        /// The name passed is one of the PROPERTY_ constants, which match the property names.
        /// </summary>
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

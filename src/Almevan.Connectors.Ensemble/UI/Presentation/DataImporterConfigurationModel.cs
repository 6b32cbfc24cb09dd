/*
 * Exposes the Ensemble importer settings that are stored as parameters and arguments of a
 * BaseDataAccessConnection. These are the database connection name, the selected sources and
 * targets as quoted lists, and the start and end of the period as formatted date text. Every
 * getter reads the connection on each call. Every setter writes back only when a connection exists
 * and the value differs, then raises PropertyChanged with the matching PROPERTY_ name.
 * UpdateSources and UpdateTargets turn selected list entries into the quoted text, and
 * GetObjectFromModel hands back the same connection so the caller can keep it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Almevan.Connectors.Shared.UI.Presentation.Util;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Ensemble.UI.Presentation
{
    /// <summary>
    /// Model of the Ensemble data importer configuration: the sources, the targets and the period of the messages to import.
    /// </summary>
    public class DataImporterConfigurationModel : INotifyPropertyChanged
    {
        #region Constants

        /// <summary>
        /// These constants serve both as keys in the connection and as the names sent in
        /// PropertyChanged, so changing one changes both.
        /// </summary>
        public const string PROPERTY_DATABASE_CONNECTION_NAME = "DatabaseConnectionName";

        public const string PROPERTY_SOURCE = "Source";

        public const string PROPERTY_TARGET = "Target";

        public const string PROPERTY_START_DATE = "StartDate";

        public const string PROPERTY_END_DATE = "EndDate";

        /// <summary>
        /// Dates are stored as text in this format, which keeps whole seconds only.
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

        public string DatabaseConnectionName
        {
            get
            {
                // This value is read-only here: it comes from a connection parameter rather than
                // an argument, and it is empty without a connection.
                return _dataAccessConnection == null ? string.Empty : _dataAccessConnection.GetParameterValue(PROPERTY_DATABASE_CONNECTION_NAME);
            }
        }

        /// <summary>
        /// Gets or sets the selected sources, as a list of quoted names for the SQL IN clause.
        /// </summary>
        public string Source
        {
            get
            {
                return _dataAccessConnection == null ? string.Empty : _dataAccessConnection.GetArgumentValue(PROPERTY_SOURCE);
            }
            set
            {
                // Null is normalized to empty before comparing, so clearing with null or with an
                // empty string stores the same value and raises at most one change.
                value = value == null ? string.Empty : value;
                if ((_dataAccessConnection != null) && (value != Source))
                {
                    _dataAccessConnection.SetArgumentValue(PROPERTY_SOURCE, value, true, false);
                    OnPropertyChanged(PROPERTY_SOURCE);
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected targets, as a list of quoted names for the SQL IN clause.
        /// </summary>
        public string Target
        {
            get
            {
                return _dataAccessConnection == null ? string.Empty : _dataAccessConnection.GetArgumentValue(PROPERTY_TARGET);
            }
            set
            {
                value = value == null ? string.Empty : value;
                if ((_dataAccessConnection != null) && (value != Target))
                {
                    _dataAccessConnection.SetArgumentValue(PROPERTY_TARGET, value, false, false);
                    OnPropertyChanged(PROPERTY_TARGET);
                }
            }
        }

        public DateTime StartDate
        {
            get
            {
                // Without a connection DateUtil.Yesterday is returned directly; otherwise it is
                // passed to the utility as the default value.
                return _dataAccessConnection == null ? DateUtil.Yesterday : BaseDataAccessConnectionUtil.GetDateTimeArgumentValue(_dataAccessConnection, PROPERTY_START_DATE, FORMAT_DATE, DateUtil.Yesterday, true, false);
            }
            set
            {
                if ((_dataAccessConnection != null) && (value != StartDate))
                {
                    // The value is written as FORMAT_DATE text, the same format the getter parses,
                    // so a value read back matches to the second.
                    _dataAccessConnection.SetArgumentValue(PROPERTY_START_DATE, value.ToString(FORMAT_DATE), true, false);
                    OnPropertyChanged(PROPERTY_START_DATE);
                }
            }
        }

        public DateTime EndDate
        {
            get
            {
                // The default here is DateUtil.EndOfTheDay, applied in the same two ways as for
                // StartDate.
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

        public BaseDataAccessConnection GetObjectFromModel()
        {
            // Returns the connection itself, so every earlier setter call is already reflected in
            // it.
            return _dataAccessConnection;
        }

        public void UpdateSources(List<SourceDefinitionEntryModel> sourceDefinitions)
        {
            // Entries named A and B become "'A', 'B'". A null list passes null, which the Source
            // setter stores as an empty string, the same result as an empty list.
            Source = sourceDefinitions != null ? string.Join(", ", sourceDefinitions.Select(p => $"'{p.Name}'").ToArray()) : null;
        }

        public void UpdateTargets(List<TargetDefinitionEntryModel> targetDefinitions)
        {
            Target = targetDefinitions != null ? string.Join(", ", targetDefinitions.Select(p => $"'{p.Name}'").ToArray()) : null;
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

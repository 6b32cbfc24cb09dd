/*
 * Exposes the application settings as bindable options. Each property reads its entry from the
 * settings, passing a default for when no entry exists. Each setter goes through SetEntry, which
 * stores the value, marks the model dirty and raises PropertyChanged. GetObjectFromModel returns
 * the same settings object that was passed in, so edits are made on that object directly.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Shared;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// The options of the test tool, read from and written to the application settings.
    /// </summary>
    public class ConfigModel : INotifyPropertyChanged
    {
        #region Members

        /// <summary>
        /// The only place option values are kept; the model holds no values of its own.
        /// </summary>
        private readonly AppSettings _appSettings;

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigModel"/> class on the application settings.
        /// </summary>
        public ConfigModel(AppSettings appSettings)
        {
            _appSettings = appSettings;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Whether the options were changed since they were loaded.
        /// </summary>
        public bool IsDirty { get; set; }

        public string DefaultDatabaseConnectionName
        {
            // Each string option defaults to an empty string when the setting has no entry.
            get { return _appSettings.GetAppSettingsEntry(AppSettingType.DatabaseConnectionName, string.Empty); }
            set { SetEntry(AppSettingType.DatabaseConnectionName, value, nameof(DefaultDatabaseConnectionName)); }
        }

        public string DefaultInboundNetworkConnectionId
        {
            get { return _appSettings.GetAppSettingsEntry(AppSettingType.DefaultInboundNetworkConnectionId, string.Empty); }
            set { SetEntry(AppSettingType.DefaultInboundNetworkConnectionId, value, nameof(DefaultInboundNetworkConnectionId)); }
        }

        public string DefaultOutboundNetworkConnectionId
        {
            get { return _appSettings.GetAppSettingsEntry(AppSettingType.DefaultOutboundNetworkConnectionId, string.Empty); }
            set { SetEntry(AppSettingType.DefaultOutboundNetworkConnectionId, value, nameof(DefaultOutboundNetworkConnectionId)); }
        }

        public string DefaultWebServiceNetworkConnectionId
        {
            get { return _appSettings.GetAppSettingsEntry(AppSettingType.DefaultWebServiceNetworkConnectionId, string.Empty); }
            set { SetEntry(AppSettingType.DefaultWebServiceNetworkConnectionId, value, nameof(DefaultWebServiceNetworkConnectionId)); }
        }

        public HashSet<ToolTipType> HiddenToolTips
        {
            // A new empty set is passed as the default on each read.
            get { return _appSettings.GetAppSettingsEntry(AppSettingType.HiddenToolTips, new HashSet<ToolTipType>()); }
            set { SetEntry(AppSettingType.HiddenToolTips, value, nameof(HiddenToolTips)); }
        }

        public string LogExecutionPath
        {
            get { return _appSettings.GetAppSettingsEntry(AppSettingType.LogExecutionPath, string.Empty); }
            set { SetEntry(AppSettingType.LogExecutionPath, value, nameof(LogExecutionPath)); }
        }

        public bool SslCertificateVerification
        {
            // Certificate verification defaults to on when no entry exists.
            get { return _appSettings.GetAppSettingsEntry(AppSettingType.SslCertificateVerification, true); }
            set { SetEntry(AppSettingType.SslCertificateVerification, value, nameof(SslCertificateVerification)); }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns the application settings holding the options.
        /// </summary>
        public AppSettings GetObjectFromModel()
        {
            // Returns the object passed to the constructor, carrying every change made through the
            // properties.
            return _appSettings;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Writes even when the value equals the current one, so any assignment marks IsDirty and
        /// notifies listeners.
        /// </summary>
        private void SetEntry<T>(AppSettingType type, T value, string propertyName)
        {
            _appSettings.SetAppSettingsEntry(type, value);
            // This class only ever sets IsDirty to true; clearing it is left to callers through
            // its public setter.
            IsDirty = true;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}

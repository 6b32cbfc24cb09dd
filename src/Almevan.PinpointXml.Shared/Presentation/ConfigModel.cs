using System.ComponentModel;
using Almevan.Shared;

namespace Almevan.PinpointXml.Shared.Presentation
{
    /// <summary>
    /// The options of the XML search and filter: case sensitivity of the data filters and automatic application of changes.
    /// </summary>
    public class ConfigModel : INotifyPropertyChanged
    {
        #region Members

        private readonly AppSettings _appSettings;

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigModel"/> class on a copy of the application settings.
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

        public bool CaseSensitiveDataFilter
        {
            get { return _appSettings.GetAppSettingsEntry(AppSettingType.CaseSensitiveDataFilter, false); }
            set { SetEntry(AppSettingType.CaseSensitiveDataFilter, value, nameof(CaseSensitiveDataFilter)); }
        }

        public bool AutoApplyChanges
        {
            get { return _appSettings.GetAppSettingsEntry(AppSettingType.AutoApplyChanges, false); }
            set { SetEntry(AppSettingType.AutoApplyChanges, value, nameof(AutoApplyChanges)); }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns the application settings holding the options.
        /// </summary>
        public AppSettings GetObjectFromModel()
        {
            return _appSettings;
        }

        #endregion

        #region Private methods

        private void SetEntry(AppSettingType type, bool value, string propertyName)
        {
            _appSettings.SetAppSettingsEntry(type, value);
            IsDirty = true;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}

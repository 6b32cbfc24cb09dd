using System;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Options of the search and filter panels, kept in the application settings.
    /// </summary>
    public class SearchAndFilterConfigurationModel : ReferenceSpecificationConfigurationModel
    {
        #region Constructors

        public SearchAndFilterConfigurationModel(AppSettings appSettings)
            : base(appSettings)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the data filters compare values case sensitively.
        /// </summary>
        public bool CaseSensitiveDataFilter
        {
            get { return _appSettings.GetAppSettingsEntry<bool>(AppSettingType.CaseSensitiveDataFilter, true); }
            set { SetEntry(AppSettingType.CaseSensitiveDataFilter, CaseSensitiveDataFilter, value, nameof(CaseSensitiveDataFilter)); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the saved results begin with their metadata.
        /// </summary>
        public bool AddMetadataToResult
        {
            get { return _appSettings.GetAppSettingsEntry<bool>(AppSettingType.AddMetadataToResult, false); }
            set { SetEntry(AppSettingType.AddMetadataToResult, AddMetadataToResult, value, nameof(AddMetadataToResult)); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a change of a filter is applied at once.
        /// </summary>
        public bool AutoApplyChanges
        {
            get { return _appSettings.GetAppSettingsEntry<bool>(AppSettingType.AutoApplyChanges, true); }
            set { SetEntry(AppSettingType.AutoApplyChanges, AutoApplyChanges, value, nameof(AutoApplyChanges)); }
        }

        #endregion

        #region Methods

        private void SetEntry(AppSettingType type, bool oldValue, bool value, string propertyName)
        {
            if (value != oldValue)
            {
                _appSettings.SetAppSettingsEntry(type, value);
                OnPropertyChanged(propertyName);
            }
        }

        #endregion
    }
}

using Almevan.Shared;
using System;

namespace Almevan.Conformance.Presentation
{
    /// <summary>
    /// OptionEventArgs
    /// </summary>
    public class OptionEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor with no parameters
        /// </summary>
        public OptionEventArgs() : base()
        {
        }

        /// <summary>
        /// Constructor with parameters
        /// </summary>
        /// <param name="config">The configuration</param>
        public OptionEventArgs(ConfigModel config) : base()
        {
            Config = config;
        }

        /// <summary>
        /// ConfigModel
        /// </summary>
        public ConfigModel Config { get; set; }
    }

    /// <summary>
    /// Configuration
    /// </summary>
    public class ConfigModel
    {
        #region Constants

        ///<summary>The CheckForUpdate property text</summary>
        public static string PROPERTY_CHECK_FOR_UPDATE = "CheckForUpdate";

        /// <summary>
        /// Property for disable versioning
        /// </summary>
        public static string PROPERTY_DISABLE_VERSIONING = "DisableVersioning";

        ///<summary>The ShowTips property text</summary>
        public static string PROPERTY_SHOW_TIPS = "ShowTips";
        ///<summary>The ShowDidYouKnow property text</summary>
        public static string PROPERTY_SHOW_DID_YOU_KNOW = "ShowDidYouKnow";
        ///<summary>The HiddenToolTips property text</summary>
        public static string PROPERTY_HIDDEN_TOOLTIPS = "HiddenToolTips";
        ///<summary>The AlwaysShowDeleteConfirmation property text</summary>
        public static string PROPERTY_ALWAYS_SHOW_DELETE_CONFIRMATION = "AlwaysShowDeleteConfirmation";
        ///<summary>The AlwaysShowChangeConfirmation property text</summary>
        public static string PROPERTY_ALWAYS_SHOW_CHANGE_CONFIRMATION = "AlwaysShowChangeConfirmation";

        #endregion

        private AppSettings _appSettings;
        /// <summary>
        /// Constructor with no parameters.
        /// </summary>
        public ConfigModel()
        {
        }

        /// <summary>
        /// Constructor with parameters.
        /// </summary>
        /// <param name="appSettings">The application settings</param>
        public ConfigModel(AppSettings appSettings)
        {
            _appSettings = appSettings;
        }

        /// <summary>
        /// Get the loaded configuration
        /// Used by the "Context" 
        /// </summary>
        /// <returns>The application settings</returns>
        public AppSettings GetObjectFromModel()
        {
            return _appSettings;
        }

        #region Public events

        /// <summary>
        /// Event when a data has been changed
        /// </summary>
        public event EventHandler<EventArgs> DataChanged;
        #endregion


        /// <summary>
        /// Fires when we change a value in the config property grid
        /// </summary>
        /// <param name="sender">The object that uses the DataChanged event</param>
        /// <param name="e">The event raised</param>
        private void OnDataChanged(object sender, EventArgs e)
        {
            if (DataChanged != null)
            {
                DataChanged(sender, e);
            }
        }

        /// <summary>
        /// check if the data has been modified in the Option dialog
        /// </summary>
        public bool HasChanged { get; set; }

        #region Context Properties

        #region Tips tab properties

        /// <summary>
        /// Check if the app will check for update at startup
        /// </summary>
        public bool CheckForUpdate
        {
            get => _appSettings.GetAppSettingsEntry(AppSettingType.CheckForUpdate, true);
            set
            {
                if (!value.Equals(CheckForUpdate))
                {
                    _appSettings.SetAppSettingsEntry(AppSettingType.CheckForUpdate, value);
                    HasChanged = true;
                    OnDataChanged(PROPERTY_CHECK_FOR_UPDATE, null);
                }
            }
        }

        /// <summary>
        /// Check to disable automatic version generation for newly created files
        /// </summary>
        public bool DisableVersioning
        {
            get => _appSettings.GetAppSettingsEntry<bool>(AppSettingType.DisableVersioning, false);
            set
            {
                if (!value.Equals(_appSettings.GetAppSettingsEntry<bool>(AppSettingType.DisableVersioning)))
                {
                    _appSettings.SetAppSettingsEntry(AppSettingType.DisableVersioning, value);
                    HasChanged = true;
                    OnDataChanged(PROPERTY_DISABLE_VERSIONING, null);
                }
            }
        }

        /// <summary>
        ///  Check if the app will show the tips
        /// </summary>
        public bool ShowTips
        {
            get => _appSettings.GetAppSettingsEntry(AppSettingType.ShowTips, true);
            set
            {
                _appSettings.SetAppSettingsEntry(AppSettingType.ShowTips, value);
                HasChanged = true;
                OnDataChanged(PROPERTY_SHOW_TIPS, null);
            }
        }

        /// <summary>
        ///  Check if the app will show the "Did you know section"
        /// </summary>
        public bool ShowDidYouKnow
        {
            get => _appSettings.GetAppSettingsEntry(AppSettingType.ShowDidYouKnow, true);
            set
            {
                if (!value.Equals(ShowDidYouKnow))
                {
                    _appSettings.SetAppSettingsEntry(AppSettingType.ShowDidYouKnow, value);
                    HasChanged = true;
                    OnDataChanged(PROPERTY_SHOW_DID_YOU_KNOW, null);
                }
            }
        }

        /// <summary>
        /// Tips the user chose to hide
        /// </summary>
        public System.Collections.Generic.HashSet<ToolTipType> HiddenToolTips
        {
            get => _appSettings.GetAppSettingsEntry<System.Collections.Generic.HashSet<ToolTipType>>(AppSettingType.HiddenToolTips, new System.Collections.Generic.HashSet<ToolTipType>());
            set
            {
                _appSettings.SetAppSettingsEntry(AppSettingType.HiddenToolTips, value);
                HasChanged = true;
                OnDataChanged(PROPERTY_HIDDEN_TOOLTIPS, null);
            }
        }

        #endregion

        #region Confirmation tab properties


        /// <summary>
        /// Always show the conformance delete confirmation
        /// </summary>
        public bool AlwaysShowDeleteConfirmation
        {
            get => !_appSettings.GetAppSettingsEntry<bool>(AppSettingType.AlwaysShowDontAskConfirmation, false);
            set
            {
                if (value == _appSettings.GetAppSettingsEntry<bool>(AppSettingType.AlwaysShowDontAskConfirmation))
                {
                    _appSettings.SetAppSettingsEntry(AppSettingType.AlwaysShowDontAskConfirmation, !value);
                    HasChanged = true;
                    OnDataChanged(PROPERTY_ALWAYS_SHOW_DELETE_CONFIRMATION, null);
                }
            }
        }

        /// <summary>
        /// Always show the conformance change confirmation
        /// </summary>
        public bool AlwaysShowChangeConfirmation
        {
            get => !_appSettings.GetAppSettingsEntry<bool>(AppSettingType.AlwaysShowChangeConfirmation, false);
            set
            {
                if (value == _appSettings.GetAppSettingsEntry<bool>(AppSettingType.AlwaysShowChangeConfirmation))
                {
                    _appSettings.SetAppSettingsEntry(AppSettingType.AlwaysShowChangeConfirmation, !value);
                    HasChanged = true;
                    OnDataChanged(PROPERTY_ALWAYS_SHOW_CHANGE_CONFIRMATION, null);
                }

            }
        }

        #endregion

        #endregion
    }
}

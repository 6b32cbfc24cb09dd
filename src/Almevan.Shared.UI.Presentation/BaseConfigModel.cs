using System.Collections.Generic;
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Base of the models of the preferences shown in the Option dialog of an application, read from and written to the application settings.
    /// The dialog binds its check boxes to the properties and listens to <see cref="PropertyChanged"/>.
    /// </summary>
    public abstract class BaseConfigModel : INotifyPropertyChanged
    {
        #region Variables

        protected readonly AppSettings _appSettings;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseConfigModel"/> class over the given settings.
        /// </summary>
        /// <param name="appSettings">The application settings edited by the dialog.</param>
        protected BaseConfigModel(AppSettings appSettings)
        {
            _appSettings = appSettings;
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when a preference changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets whether a preference changed since the settings were loaded.
        /// </summary>
        public bool HasChanged { get; set; }

        /// <summary>
        /// Gets or sets whether to check for updates at startup.
        /// </summary>
        public bool CheckForUpdate
        {
            get { return _appSettings.GetAppSettingsEntry<bool>(AppSettingType.CheckForUpdate, true); }
            set { SetEntry(AppSettingType.CheckForUpdate, CheckForUpdate, value, nameof(CheckForUpdate)); }
        }

        /// <summary>
        /// Gets or sets whether to show tips.
        /// </summary>
        public bool ShowTips
        {
            get { return _appSettings.GetAppSettingsEntry<bool>(AppSettingType.ShowTips, true); }
            set { SetEntry(AppSettingType.ShowTips, ShowTips, value, nameof(ShowTips)); }
        }

        /// <summary>
        /// Gets or sets whether to show "Did you know" at startup.
        /// </summary>
        public bool ShowDidYouKnow
        {
            get { return _appSettings.GetAppSettingsEntry<bool>(AppSettingType.ShowDidYouKnow, true); }
            set { SetEntry(AppSettingType.ShowDidYouKnow, ShowDidYouKnow, value, nameof(ShowDidYouKnow)); }
        }

        /// <summary>
        /// Gets or sets the tool tips the user chose to hide.
        /// </summary>
        public HashSet<ToolTipType> HiddenToolTips
        {
            get { return _appSettings.GetAppSettingsEntry<HashSet<ToolTipType>>(AppSettingType.HiddenToolTips, new HashSet<ToolTipType>()); }
            set
            {
                _appSettings.SetAppSettingsEntry(AppSettingType.HiddenToolTips, value);
                HasChanged = true;
                OnPropertyChanged(nameof(HiddenToolTips));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the edited settings.
        /// </summary>
        public AppSettings GetObjectFromModel()
        {
            return _appSettings;
        }

        /// <summary>
        /// Sets a preference when it changes, marking the settings changed.
        /// </summary>
        protected void SetEntry(AppSettingType type, bool current, bool value, string propertyName)
        {
            if (current != value)
            {
                _appSettings.SetAppSettingsEntry(type, value);
                HasChanged = true;
                OnPropertyChanged(propertyName);
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}

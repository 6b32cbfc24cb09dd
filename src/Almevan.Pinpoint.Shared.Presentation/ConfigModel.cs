using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Pinpoint.Shared.Presentation
{
    /// <summary>
    /// Model of the preferences shown in the Pinpoint Option dialog, read from and written to the application settings.
    /// The dialog binds its check boxes to the properties and listens to <see cref="BaseConfigModel.PropertyChanged"/>.
    /// </summary>
    public class ConfigModel : BaseConfigModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigModel"/> class over the given settings.
        /// </summary>
        /// <param name="appSettings">The application settings edited by the dialog.</param>
        public ConfigModel(AppSettings appSettings)
            : base(appSettings)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets whether to display the element count.
        /// </summary>
        public bool DisplayElementCount
        {
            get { return _appSettings.GetAppSettingsEntry<bool>(AppSettingType.DisplayElementCount, true); }
            set { SetEntry(AppSettingType.DisplayElementCount, DisplayElementCount, value, nameof(DisplayElementCount)); }
        }

        /// <summary>
        /// Gets or sets whether to display the element percentage.
        /// </summary>
        public bool DisplayElementPercentage
        {
            get { return _appSettings.GetAppSettingsEntry<bool>(AppSettingType.DisplayElementPercentage, true); }
            set { SetEntry(AppSettingType.DisplayElementPercentage, DisplayElementPercentage, value, nameof(DisplayElementPercentage)); }
        }

        #endregion
    }
}

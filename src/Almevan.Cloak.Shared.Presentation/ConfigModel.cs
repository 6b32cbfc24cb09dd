using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Cloak.Shared.Presentation
{
    /// <summary>
    /// Model of the preferences shown in the Cloak Option dialog, read from and written to the application settings.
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
    }
}

using Almevan.Shared;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;

namespace Almevan.ApplicationUpdater {

    /// <summary>
    /// Model to show the update entry informations in the grid.
    /// </summary>
    public class UpdateEntryModel {

        #region Constants

        public const string PROPERTY_ENABLED = "Enabled";
        public const string PROPERTY_DISPLAY_NAME = "DisplayName";
        public const string PROPERTY_CURRENT_VERSION = "CurrentVersion";
        public const string PROPERTY_UPDATE_VERSION = "UpdateVersion";
        public const string PROPERTY_RELEASE_NOTE_ENABLED = "ReleaseNoteEnabled";

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="currentVersion">Current version of the application to update.</param>
        /// <param name="entry">Information about the available update.</param>
        public UpdateEntryModel(string currentVersion, CheckForUpdateEntry entry) {
            Enabled = true;
            DisplayName = entry.ApplicationCode;
            AssemblyName = entry.ApplicationCode;
            CurrentVersion = currentVersion;
            UpdateVersion = entry.Version;
            UpdateUrl = entry.Url;
            ReleaseNoteUrl = entry.ReleaseNoteUrl;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="item">Connector update model.</param>
        public UpdateEntryModel(ConnectorUpdate item) {
            Enabled = true;
            DisplayName = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblUpdateEntry_Connector"), item.AvailableUpdate.ConnectorVersion.DisplayName);
            AssemblyName = item.AvailableUpdate.ConnectorVersion.AssemblyName;
            CurrentVersion = item.AvailableUpdate.ConnectorVersion.Version;
            UpdateVersion = item.AvailableUpdate.Version;
            UpdateUrl = item.AvailableUpdate.Url;
            ReleaseNoteUrl = item.AvailableUpdate.ReleaseNoteUrl;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the value indicating if the update is enabled.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the display name of the application to update.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the application assembly name of the application to update.
        /// </summary>
        public string AssemblyName { get; set; }

        /// <summary>
        /// Gets or sets the current version of the application to update.
        /// </summary>
        public string CurrentVersion { get; set; }

        /// <summary>
        /// Gets or sets the version available of the application to update.
        /// </summary>
        public string UpdateVersion { get; set; }

        /// <summary>
        /// Gets or sets the url to download the update.
        /// </summary>
        public string UpdateUrl { get; set; }

        /// <summary>
        /// Gets or sets the url of the release note.
        /// </summary>
        public string ReleaseNoteUrl { get; set; }

        /// <summary>
        /// Gets or sets the path where the update will be copied.
        /// </summary>
        public string DownloadPath { get; set; }

        #endregion

        #region Read Only Properties

        public bool ReleaseNoteEnabled {
            get {
                return !string.IsNullOrEmpty(ReleaseNoteUrl);
            }
        }

        #endregion
    }

}

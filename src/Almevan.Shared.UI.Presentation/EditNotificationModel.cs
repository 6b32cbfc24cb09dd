using System.Collections.Generic;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the dialog that edits a notification: the folders it may be moved to, the folder, the alert and whether it applies to the sub-folders.
    /// </summary>
    public class EditNotificationModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EditNotificationModel"/> class.
        /// </summary>
        /// <param name="notificationEntry">The entry edited.</param>
        public EditNotificationModel(NotificationEntryModel notificationEntry)
        {
            NotificationEntry = notificationEntry;
            AvailableFolderSettings = new List<FolderSettings>();
            ApplyRecursively = notificationEntry != null && notificationEntry.ApplyRecursively;
        }

        #endregion

        #region Properties

        public NotificationEntryModel NotificationEntry { get; private set; }

        public List<FolderSettings> AvailableFolderSettings { get; private set; }

        public FolderSettings SelectedFolder { get; set; }

        public AlertType SelectedAlert { get; set; }

        public bool ApplyRecursively { get; set; }

        #endregion
    }
}

using System.Collections.Generic;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of a notification: the changes of a folder a member is alerted of. Changing the folder moves the entry to the other folder.
    /// </summary>
    public class NotificationEntryModel : FolderMemberEntryModel<NotificationEntry>
    {
        #region Constants

        public const string PROPERTY_ALERT = "Alert";

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="NotificationEntryModel"/> class.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <param name="folder">The folder it belongs to.</param>
        /// <param name="isReadOnly">if set to <c>true</c> the entry cannot be changed.</param>
        public NotificationEntryModel(NotificationEntry entry, FolderSettings folder, bool isReadOnly)
            : base(entry, folder, isReadOnly)
        {
        }

        #endregion

        #region Properties

        public AlertType Alert
        {
            get { return _entry.Alert; }
            set { SetValue(PROPERTY_ALERT, _entry.Alert, value, v => _entry.Alert = v); }
        }

        #endregion

        #region Methods

        protected override List<NotificationEntry> GetEntries(FolderSettings folder)
        {
            return folder.Notifications;
        }

        #endregion
    }
}

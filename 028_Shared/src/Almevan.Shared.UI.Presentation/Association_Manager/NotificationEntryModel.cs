namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of a notification: the changes of a folder a member is alerted of. Changing the folder moves the entry to the other folder.
    /// </summary>
    public class NotificationEntryModel : LibraryEntryModel
    {
        #region Constants

        public const string PROPERTY_FOLDER = "Folder";
        public const string PROPERTY_MEMBER = "Member";
        public const string PROPERTY_ALERT = "Alert";
        public const string PROPERTY_IS_READ_ONLY = "IsReadOnly";

        #endregion

        #region Variables

        private readonly NotificationEntry _entry;
        private FolderSettings _folder;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="NotificationEntryModel"/> class.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <param name="folder">The folder it belongs to.</param>
        /// <param name="isReadOnly">if set to <c>true</c> the entry cannot be changed.</param>
        public NotificationEntryModel(NotificationEntry entry, FolderSettings folder, bool isReadOnly)
            : base(isReadOnly)
        {
            _entry = entry;
            _folder = folder;
        }

        #endregion

        #region Properties

        public FolderSettings Folder
        {
            get { return _folder; }
            set
            {
                SetValue(PROPERTY_FOLDER, _folder, value, v =>
                {
                    if (_folder != null)
                    {
                        _folder.Notifications.Remove(_entry);
                    }

                    if (v != null)
                    {
                        v.Notifications.Add(_entry);
                    }

                    _folder = v;
                });
            }
        }

        public IMember Member
        {
            get { return _entry.Member; }
            set { SetValue(PROPERTY_MEMBER, _entry.Member, value, v => _entry.Member = v); }
        }

        public AlertType Alert
        {
            get { return _entry.Alert; }
            set { SetValue(PROPERTY_ALERT, _entry.Alert, value, v => _entry.Alert = v); }
        }

        public bool ApplyRecursively
        {
            get { return _entry.ApplyRecursively; }
            set { SetValue("ApplyRecursively", _entry.ApplyRecursively, value, v => _entry.ApplyRecursively = v); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the entry.
        /// </summary>
        public NotificationEntry GetObjectFromModel()
        {
            return _entry;
        }

        #endregion
    }
}

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of a permission: the role a member has on a folder. Changing the folder moves the entry to the other folder.
    /// </summary>
    public class PermissionEntryModel : LibraryEntryModel
    {
        #region Constants

        public const string PROPERTY_FOLDER = "Folder";
        public const string PROPERTY_MEMBER = "Member";
        public const string PROPERTY_ROLE = "Role";
        public const string PROPERTY_IS_READ_ONLY = "IsReadOnly";

        #endregion

        #region Variables

        private readonly PermissionEntry _entry;
        private FolderSettings _folder;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PermissionEntryModel"/> class.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <param name="folder">The folder it belongs to.</param>
        /// <param name="isReadOnly">if set to <c>true</c> the entry cannot be changed.</param>
        public PermissionEntryModel(PermissionEntry entry, FolderSettings folder, bool isReadOnly)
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
                        _folder.Permissions.Remove(_entry);
                    }

                    if (v != null)
                    {
                        v.Permissions.Add(_entry);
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

        public RoleType Role
        {
            get { return _entry.Role; }
            set { SetValue(PROPERTY_ROLE, _entry.Role, value, v => _entry.Role = v); }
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
        public PermissionEntry GetObjectFromModel()
        {
            return _entry;
        }

        #endregion
    }
}

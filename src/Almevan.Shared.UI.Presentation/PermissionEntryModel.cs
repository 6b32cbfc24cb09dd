using System.Collections.Generic;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of a permission: the role a member has on a folder. Changing the folder moves the entry to the other folder.
    /// </summary>
    public class PermissionEntryModel : FolderMemberEntryModel<PermissionEntry>
    {
        #region Constants

        public const string PROPERTY_ROLE = "Role";

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PermissionEntryModel"/> class.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <param name="folder">The folder it belongs to.</param>
        /// <param name="isReadOnly">if set to <c>true</c> the entry cannot be changed.</param>
        public PermissionEntryModel(PermissionEntry entry, FolderSettings folder, bool isReadOnly)
            : base(entry, folder, isReadOnly)
        {
        }

        #endregion

        #region Properties

        public RoleType Role
        {
            get { return _entry.Role; }
            set { SetValue(PROPERTY_ROLE, _entry.Role, value, v => _entry.Role = v); }
        }

        #endregion

        #region Methods

        protected override List<PermissionEntry> GetEntries(FolderSettings folder)
        {
            return folder.Permissions;
        }

        #endregion
    }
}

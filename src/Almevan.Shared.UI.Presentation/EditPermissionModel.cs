using System.Collections.Generic;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the dialog that edits a permission: the folders it may be moved to, the folder, the role and whether it applies to the sub-folders.
    /// </summary>
    public class EditPermissionModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EditPermissionModel"/> class.
        /// </summary>
        /// <param name="permissionEntry">The entry edited.</param>
        public EditPermissionModel(PermissionEntryModel permissionEntry)
        {
            PermissionEntry = permissionEntry;
            AvailableFolderSettings = new List<FolderSettings>();
            ApplyRecursively = permissionEntry != null && permissionEntry.ApplyRecursively;
        }

        #endregion

        #region Properties

        public PermissionEntryModel PermissionEntry { get; private set; }

        public List<FolderSettings> AvailableFolderSettings { get; private set; }

        public FolderSettings SelectedFolder { get; set; }

        public RoleType SelectedRole { get; set; }

        public bool ApplyRecursively { get; set; }

        #endregion
    }
}

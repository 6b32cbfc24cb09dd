/*
 * Implements a WinForms dialog, built on Telerik grids, that edits the users, groups, memberships,
 * folder permissions and folder notifications held in a ManageLibraryModel. It acts as a passive
 * view: add, delete, delete-all, edit, OK and Cancel clicks are turned into plain events, and the
 * changes themselves are left to ManageLibraryPresenter, which gets the view once the form first
 * goes idle after loading. Assigning ManageLibraryModel rebinds the form: library mode fills the
 * Users and Groups tabs and their nested property grids, and folder mode fills the Permissions and
 * Notifications tabs. The model's per-selection collections are reset lazily, only for the visible
 * sub-tab, when the selected row, the sub-tab or a membership changes. Drop-down editors are
 * narrowed per row at edit time against the current selection.
 */
namespace Almevan.Shared.UI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using Almevan.Shared.UI.Presentation;
    using Almevan.Shared.UI.Resources;
    using Almevan.Shared.Util;
    using Telerik.WinControls.UI;

    /// <summary>
    /// The public Selected* properties, the click events and ManageLibraryModel make up the surface
    /// this form exposes through IManageLibraryView; all other members are private handlers or
    /// protected raisers.
    /// </summary>
    public class ManageLibrary : BaseForm, IManageLibraryView
    {
        /// <summary>
        /// Given in the constructor, handed the view in View_Load and released in Dispose.
        /// View_Load calls it without a null check, so it must be set by the first idle; Dispose
        /// checks for null before unregistering.
        /// </summary>
        private ManageLibraryPresenter _presenter;
        /// <summary>
        /// Backing field of ManageLibraryModel. The setter keeps one PropertyChanged subscription,
        /// on the instance currently held here, and Dispose removes it.
        /// </summary>
        private ManageLibraryModel _manageLibraryModel;

        /// <summary>
        /// Each event below is raised synchronously by its protected On... method, with the clicked
        /// grid or button as sender. Where a click handler refreshes afterwards, the refresh runs
        /// only after all subscribers have returned.
        /// </summary>
        public event EventHandler<EventArgs> Ok_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;
        public event EventHandler<EventArgs> Users_AddClick;
        public event EventHandler<EventArgs> Users_DeleteClick;
        public event EventHandler<EventArgs> Groups_AddClick;
        public event EventHandler<EventArgs> Group_DeleteClick;
        public event EventHandler<EventArgs> Groups_DeleteAllClick;
        public event EventHandler<EventArgs> Permissions_AddClick;
        public event EventHandler<EventArgs> Permission_DeleteClick;
        public event EventHandler<EventArgs> Permissions_DeleteAllClick;
        public event EventHandler<EventArgs> Notifications_AddClick;
        public event EventHandler<EventArgs> Notification_DeleteClick;
        public event EventHandler<EventArgs> Notifications_DeleteAllClick;

        /// <summary>
        /// The User* events come from grids nested under the Users tab. Their rows belong to
        /// whichever user is current in grdUsers, because RefreshCurrentUserValues fills them from
        /// that selection.
        /// </summary>
        public event EventHandler<EventArgs> UserMemberOf_AddClick;
        public event EventHandler<EventArgs> UserMemberOf_DeleteClick;
        public event EventHandler<EventArgs> UserMemberOf_DeleteAllClick;

        public event EventHandler<EventArgs> UserPermissions_AddClick;
        public event EventHandler<EventArgs> UserPermission_DeleteClick;
        public event EventHandler<EventArgs> UserPermissions_DeleteAllClick;
        public event EventHandler<EventArgs> UserPermission_EditClick;

        public event EventHandler<EventArgs> UserNotifications_AddClick;
        public event EventHandler<EventArgs> UserNotification_DeleteClick;
        public event EventHandler<EventArgs> UserNotifications_DeleteAllClick;
        public event EventHandler<EventArgs> UserNotification_EditClick;

        /// <summary>
        /// The Group* events come from grids nested under the Groups tab. Their rows belong to the
        /// group current in grdGroups, through RefreshCurrentGroupValues.
        /// </summary>
        public event EventHandler<EventArgs> GroupMembers_AddClick;
        public event EventHandler<EventArgs> GroupMember_DeleteClick;
        public event EventHandler<EventArgs> GroupMembers_DeleteAllClick;

        public event EventHandler<EventArgs> GroupMemberOf_AddClick;
        public event EventHandler<EventArgs> GroupMemberOf_DeleteClick;
        public event EventHandler<EventArgs> GroupMemberOf_DeleteAllClick;

        public event EventHandler<EventArgs> GroupPermissions_AddClick;
        public event EventHandler<EventArgs> GroupPermission_DeleteClick;
        public event EventHandler<EventArgs> GroupPermissions_DeleteAllClick;
        public event EventHandler<EventArgs> GroupPermission_EditClick;

        public event EventHandler<EventArgs> GroupNotifications_AddClick;
        public event EventHandler<EventArgs> GroupNotification_DeleteClick;
        public event EventHandler<EventArgs> GroupNotifications_DeleteAllClick;
        public event EventHandler<EventArgs> GroupNotification_EditClick;

        /// <summary>
        /// Only stores the presenter and builds the controls. No model is bound yet, so every grid
        /// stays empty until the ManageLibraryModel property is assigned.
        /// </summary>
        public ManageLibrary(ManageLibraryPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
        }

        /// <summary>
        /// Setup is deferred to Application.Idle, which fires once pending messages have been
        /// processed after loading, so tab selection and presenter registration happen on a form
        /// whose controls already exist.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            Application.Idle += new EventHandler(View_Load);
        }

        private void View_Load(object sender, EventArgs e)
        {
            // The handler detaches itself first so that the setup runs once. A new delegate for
            // the same method and target compares equal, so this removes the one added in OnLoad.
            Application.Idle -= new EventHandler(View_Load);

            // Forces the outer tabs and both nested tab controls to their first pages.
            // RefreshCurrentUserValues and RefreshCurrentGroupValues choose what to reset from
            // these selected sub-tabs, so the defaults are set before the presenter is given the
            // view.
            tabControl.SelectedTab = tabPageGeneral;
            tabControlUserProperties.SelectedTab = tabPageUserMemberOf;
            tabControlGroupProperties.SelectedTab = tabPageGroupMembers;

            // The view and the resource manager are handed to the presenter last, once the tabs
            // are in their starting state.
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        /// <summary>
        /// Handles PropertyChanged of the current model. A change matters only when the sender is a
        /// MemberEntryModel and the property is its group, and only the side of the outer tab now
        /// shown is refreshed. For example, a member-of row whose Group changes while the Groups
        /// tab is shown resets the collection of the visible group sub-tab. While the General tab
        /// is shown, nothing is refreshed.
        /// </summary>
        private void manageLibraryModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Exceptions are logged here instead of propagating back into the code that raised the
            // model's event.
            try
            {
                if (tabControl.SelectedTab == tabPageUsers)
                {
                    if (sender is MemberEntryModel && e.PropertyName == MemberEntryModel.PROPERTY_GROUP)
                    {
                        RefreshCurrentUserValues();
                    }
                }
                else if (tabControl.SelectedTab == tabPageGroups)
                {
                    if (sender is MemberEntryModel && e.PropertyName == MemberEntryModel.PROPERTY_GROUP)
                    {
                        RefreshCurrentGroupValues();
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Raises Ok_Clicked. The designer also gives btnOk DialogResult.OK, so when the form is
        /// shown modally the click sets the form's DialogResult as well.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            OnOk_Clicked(sender, e);
        }

        /// <summary>
        /// Raises Cancel_Clicked. btnCancel carries DialogResult.Cancel from the designer in the
        /// same way btnOk carries OK.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            OnCancel_Clicked(sender, e);
        }

        /// <summary>
        /// Switching the user sub-tab refreshes that tab's collection, because
        /// RefreshCurrentUserValues resets only the one visible when it runs. Any failure is
        /// logged.
        /// </summary>
        private void tabControlUserProperties_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                RefreshCurrentUserValues();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Same as the user sub-tab handler, for the four group sub-tabs.
        /// </summary>
        private void tabControlGroupProperties_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                RefreshCurrentGroupValues();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Add and delete clicks on the users grid are forwarded unchanged, and no refresh follows
        /// them here.
        /// </summary>
        private void grdUsers_AddClick(object sender, EventArgs e)
        {
            OnUsers_AddClick(sender, e);
        }

        /// <summary>
        /// The GridViewCellEventArgs passes on as EventArgs through OnUser_DeleteClick, which
        /// raises Users_DeleteClick. Subscribers can cast it back to reach the clicked cell.
        /// </summary>
        private void grdUsers_DeleteClick(object sender, GridViewCellEventArgs e)
        {
            OnUser_DeleteClick(sender, e);
        }

        /// <summary>
        /// A new current user changes which membership, permissions and notifications apply, so the
        /// visible user sub-tab is reset for the new selection.
        /// </summary>
        private void grdUsers_RowSelectionChanged(object sender, RowSelectionChangedEventArgs e)
        {
            try
            {
                RefreshCurrentUserValues();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Group add, delete and delete-all clicks are forwarded without a refresh, like the users
        /// grid.
        /// </summary>
        private void grdGroups_AddClick(object sender, EventArgs e)
        {
            OnGroups_AddClick(sender, e);
        }

        private void grdGroups_DeleteClick(object sender, GridViewCellEventArgs e)
        {
            OnGroup_DeleteClick(sender, e);
        }

        private void grdGroups_DeleteAll_Clicked(object sender, EventArgs e)
        {
            OnGroups_DeleteAllClick(sender, e);
        }

        /// <summary>
        /// A new current group resets the visible group sub-tab for that group. Errors are logged
        /// so that a failed refresh does not interrupt selection.
        /// </summary>
        private void grdGroups_RowSelectionChanged(object sender, RowSelectionChangedEventArgs e)
        {
            try
            {
                RefreshCurrentGroupValues();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// When an editor opens in the Member column of the folder permissions grid, the drop-down
        /// is rebound to the whole MemberList, without per-row narrowing. Other columns, and
        /// editors that are not drop-down lists, are left as they are.
        /// </summary>
        private void grdPermissions_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            try
            {
                if (COLUMN_MEMBER == (e.Column.Name))
                {
                    var dropDownEditor = e.ActiveEditor as RadDropDownListEditor;

                    if (dropDownEditor != null)
                    {
                        var dropDownElement = dropDownEditor.EditorElement as RadDropDownListEditorElement;

                        if (dropDownElement != null)
                        {
                            // DataSource is cleared first so that DisplayMember (the Key text) and
                            // ValueMember (the IMember stored in the cell) are in place before the
                            // list is bound again.
                            dropDownElement.DataSource = null;
                            dropDownElement.DisplayMember = nameof(KeyValuePair<string, IMember>.Key);
                            dropDownElement.ValueMember = nameof(KeyValuePair<string, IMember>.Value);
                            dropDownElement.DataSource = ManageLibraryModel.MemberList;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Add, delete and delete-all on the folder permissions grid are forwarded to the presenter
        /// as they are.
        /// </summary>
        private void grdPermissions_AddClick(object sender, EventArgs e)
        {
            OnPermissions_AddClick(sender, e);
        }

        private void grdPermissions_DeleteClick(object sender, GridViewCellEventArgs e)
        {
            OnPermission_DeleteClick(sender, e);
        }

        private void grdPermissions_DeleteAll_Clicked(object sender, EventArgs e)
        {
            OnPermissions_DeleteAllClick(sender, e);
        }

        /// <summary>
        /// Same rebinding as grdPermissions_CellEditorInitialized, for the Member column of the
        /// folder notifications grid.
        /// </summary>
        private void grdNotifications_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            try
            {
                if (COLUMN_MEMBER == (e.Column.Name))
                {
                    var dropDownEditor = e.ActiveEditor as RadDropDownListEditor;

                    if (dropDownEditor != null)
                    {
                        var dropDownElement = dropDownEditor.EditorElement as RadDropDownListEditorElement;

                        if (dropDownElement != null)
                        {
                            dropDownElement.DataSource = null;
                            dropDownElement.DisplayMember = nameof(KeyValuePair<string, IMember>.Key);
                            dropDownElement.ValueMember = nameof(KeyValuePair<string, IMember>.Value);
                            dropDownElement.DataSource = ManageLibraryModel.MemberList;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// The folder notifications grid forwards add, delete and delete-all clicks without any
        /// refresh.
        /// </summary>
        private void grdNotifications_AddClick(object sender, EventArgs e)
        {
            OnNotifications_AddClick(sender, e);
        }

        private void grdNotifications_DeleteClick(object sender, GridViewCellEventArgs e)
        {
            OnNotification_DeleteClick(sender, e);
        }

        private void grdNotifications_DeleteAll_Clicked(object sender, EventArgs e)
        {
            OnNotifications_DeleteAllClick(sender, e);
        }

        /// <summary>
        /// Narrows the Group drop-down of a user's member-of row to groups that user can still
        /// join. An entry is kept when its value is a Group and either it is the group already in
        /// this row, which keeps the current value selectable, or its Members do not contain the
        /// selected user. Example: user U is in groups A and B; editing the row holding A offers A
        /// plus every group without U, but not B.
        /// </summary>
        private void grdUserMemberOf_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            try
            {
                if (COLUMN_GROUP == (e.Column.Name))
                {
                    var dropDownEditor = e.ActiveEditor as RadDropDownListEditor;

                    if (dropDownEditor != null)
                    {
                        var dropDownElement = dropDownEditor.EditorElement as RadDropDownListEditorElement;

                        if (dropDownElement != null)
                        {
                            // Rows not bound to a MemberEntryModel keep the list the column
                            // already has.
                            var selectedMemberEntry = e.Row.DataBoundItem as MemberEntryModel;
                            if (selectedMemberEntry != null)
                            {
                                // SelectedUserEntry is null when no UserEntryModel row is current,
                                // and selectedUserEntry is then null as well.
                                User selectedUserEntry = SelectedUserEntry?.GetObjectFromModel();

                                Func<KeyValuePair<string, IMember>, bool> excludeSelectedUser =
                                    (KeyValuePair<string, IMember> entry) => (entry.Value is Group)
                                        && (entry.Value.Equals(selectedMemberEntry.Group) ||
                                                !(entry.Value as Group).Members.Contains(selectedUserEntry));

                                // Where is deferred, so the predicate runs when the drop-down
                                // enumerates the list and reads the memberships at that moment,
                                // through the row and user captured above.
                                var groupList = ManageLibraryModel.MemberList.Where(excludeSelectedUser);
                                dropDownElement.DisplayMember = nameof(KeyValuePair<string, IMember>.Key);
                                dropDownElement.ValueMember = nameof(KeyValuePair<string, IMember>.Value);
                                dropDownElement.DataSource = groupList;
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// The visible user sub-tab is reset after the event, so the grid reads the model as the
        /// subscribers left it.
        /// </summary>
        private void grdUserMemberOf_AddClick(object sender, EventArgs e)
        {
            OnUserMemberOf_AddClick(sender, e);
            RefreshCurrentUserValues();
        }

        /// <summary>
        /// Delete follows the same order: raise first, then refresh the visible user sub-tab.
        /// </summary>
        private void grdUserMemberOf_DeleteClick(object sender, GridViewCellEventArgs e)
        {
            OnUserMemberOf_DeleteClick(sender, e);
            RefreshCurrentUserValues();
        }

        /// <summary>
        /// Delete-all also raises first and then refreshes the visible user sub-tab.
        /// </summary>
        private void grdUserMemberOf_DeleteAll_Clicked(object sender, EventArgs e)
        {
            OnUserMemberOf_DeleteAllClick(sender, e);
            RefreshCurrentUserValues();
        }

        /// <summary>
        /// Narrows the Folder drop-down of a user's permission row. A folder is kept when it is the
        /// folder already in this row, or when none of its Permissions has a Member equal to the
        /// selected user, so a second entry for the same folder is not offered. Example: user U
        /// holds permissions on F1 and F2; editing the F1 row offers F1 plus every folder without a
        /// U permission, but not F2.
        /// </summary>
        private void grdUserPermissions_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            try
            {
                if (COLUMN_FOLDER == (e.Column.Name))
                {
                    var dropDownEditor = e.ActiveEditor as RadDropDownListEditor;

                    if (dropDownEditor != null)
                    {
                        var dropDownElement = dropDownEditor.EditorElement as RadDropDownListEditorElement;

                        if (dropDownElement != null)
                        {
                            // Only rows bound to a PermissionEntryModel are narrowed;
                            // permissionEntry.Folder is what keeps the row's own value in the
                            // list.
                            var permissionEntry = e.Row.DataBoundItem as PermissionEntryModel;
                            if (permissionEntry != null)
                            {
                                User selectedUserEntry = SelectedUserEntry?.GetObjectFromModel();

                                Func<KeyValuePair<string, FolderSettings>, bool> excludeFoldersWithPermissionsForSelectedUser =
                                    (KeyValuePair<string, FolderSettings> kvpFolder) => kvpFolder.Value.Equals(permissionEntry.Folder) ||
                                             !kvpFolder.Value.Permissions.Any(permission => permission.Member.Equals(selectedUserEntry));


                                var folderList = ManageLibraryModel.FolderList.Where(excludeFoldersWithPermissionsForSelectedUser);
                                dropDownElement.DisplayMember = nameof(KeyValuePair<string, FolderSettings>.Key);
                                dropDownElement.ValueMember = nameof(KeyValuePair<string, FolderSettings>.Value);
                                dropDownElement.DataSource = folderList;
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void grdUserPermissions_AddClick(object sender, EventArgs e)
        {
            OnUserPermissions_AddClick(sender, e);
        }

        /// <summary>
        /// Permission add, delete and delete-all clicks of the user grid are forwarded without a
        /// refresh.
        /// </summary>
        private void grdUserPermissions_DeleteClick(object sender, GridViewCellEventArgs e)
        {
            OnUserPermission_DeleteClick(sender, e);
        }

        private void grdUserPermissions_DeleteAll_Clicked(object sender, EventArgs e)
        {
            OnUserPermissions_DeleteAllClick(sender, e);
        }

        /// <summary>
        /// The designer keeps this grid's Edit image column hidden, but the EditClick event stays
        /// wired and is forwarded as UserPermission_EditClick.
        /// </summary>
        private void grdUserPermissions_EditClick(object sender, GridViewCellEventArgs e)
        {
            OnUserPermission_EditClick(sender, e);
        }

        /// <summary>
        /// The Folder drop-down of a user's notification row lists only folders where the selected
        /// user holds a permission: a folder is kept when any of its Permissions has a Member equal
        /// to that user. The row's own folder is not added back, so it is listed only while the
        /// user still has a permission there.
        /// </summary>
        private void grdUserNotifications_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            try
            {
                if (COLUMN_FOLDER == (e.Column.Name))
                {
                    var dropDownEditor = e.ActiveEditor as RadDropDownListEditor;

                    if (dropDownEditor != null)
                    {
                        var dropDownElement = dropDownEditor.EditorElement as RadDropDownListEditorElement;

                        // Both the editor element and a NotificationEntryModel row are required.
                        // The row is only type-checked, because the predicate does not read it.
                        if ((dropDownElement != null) && (e.Row.DataBoundItem is NotificationEntryModel))
                        {
                            User selectedUserEntry = SelectedUserEntry?.GetObjectFromModel();

                            Func<KeyValuePair<string, FolderSettings>, bool> excludeFoldersWithoutPermissionsForSelectedUser =
                                (KeyValuePair<string, FolderSettings> kvpFolder) => kvpFolder.Value.Permissions.Any(permission => permission.Member.Equals(selectedUserEntry));

                            var folderList = ManageLibraryModel.FolderList.Where(excludeFoldersWithoutPermissionsForSelectedUser);
                            dropDownElement.DisplayMember = nameof(KeyValuePair<string, FolderSettings>.Key);
                            dropDownElement.ValueMember = nameof(KeyValuePair<string, FolderSettings>.Value);
                            dropDownElement.DataSource = folderList;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Notification add, delete, delete-all and edit clicks of the user grid are forwarded
        /// without a refresh.
        /// </summary>
        private void grdUserNotifications_AddClick(object sender, EventArgs e)
        {
            OnUserNotifications_AddClick(sender, e);
        }

        private void grdUserNotifications_DeleteClick(object sender, GridViewCellEventArgs e)
        {
            OnUserNotification_DeleteClick(sender, e);
        }

        private void grdUserNotifications_DeleteAll_Clicked(object sender, EventArgs e)
        {
            OnUserNotifications_DeleteAllClick(sender, e);
        }

        private void grdUserNotifications_EditClick(object sender, GridViewCellEventArgs e)
        {
            OnUserNotification_EditClick(sender, e);
        }

        /// <summary>
        /// Narrows the Member drop-down of the selected group's members grid. A candidate is kept
        /// when it is the member already in this row, or when it is not the group itself, not
        /// already a direct member, and not in the set GetRecursiveMemberMembership returns for the
        /// group. Because &amp;&amp; binds tighter than ||, the row's own value is kept in every
        /// case.
        /// </summary>
        private void grdGroupMembers_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            try
            {
                if (COLUMN_MEMBER == (e.Column.Name))
                {
                    var dropDownEditor = e.ActiveEditor as RadDropDownListEditor;

                    if (dropDownEditor != null)
                    {
                        var dropDownElement = dropDownEditor.EditorElement as RadDropDownListEditorElement;

                        if (dropDownElement != null)
                        {
                            var memberEntry = e.Row.DataBoundItem as MemberEntryModel;
                            if (memberEntry != null)

                            {
                                Group selectedGroup = SelectedGroupEntry?.GetObjectFromModel();
                                // The set is computed once per editor opening and captured by the
                                // lambda, not recomputed for each candidate.
                                HashSet<IMember> selectedGroupMembership = ManageLibraryModel.GetRecursiveMemberMembership(selectedGroup);
                                IEnumerable<KeyValuePair<string, IMember>> memberList;

                                // A null selectedGroup means no GroupEntryModel row is current,
                                // and the whole MemberList is then offered.
                                if (selectedGroup != null)
                                {
                                    Func<KeyValuePair<string, IMember>, bool> excludeSelectedGroupRelations =
                                        (KeyValuePair<string, IMember> kvpMember) => kvpMember.Value.Equals(memberEntry.Member)
                                        || !selectedGroup.Equals(kvpMember.Value)
                                        && !selectedGroup.Members.Contains(kvpMember.Value)
                                        && !selectedGroupMembership.Contains(kvpMember.Value);

                                    memberList = ManageLibraryModel.MemberList.Where(excludeSelectedGroupRelations);
                                }
                                else
                                {
                                    // Member add is on new group entry.
                                    memberList = ManageLibraryModel.MemberList.ToList();
                                }

                                dropDownElement.DisplayMember = nameof(KeyValuePair<string, IMember>.Key);
                                dropDownElement.ValueMember = nameof(KeyValuePair<string, IMember>.Value);
                                // In the first branch memberList is a lazy Where query; in the
                                // second it is a materialized copy. Either one is bound directly
                                // as the editor's DataSource.
                                dropDownElement.DataSource = memberList;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Member add, delete and delete-all clicks are forwarded. Unlike the member-of grids, no
        /// refresh follows them.
        /// </summary>
        private void grdGroupMembers_AddClick(object sender, EventArgs e)
        {
            OnGroupMembers_AddClick(sender, e);
        }

        private void grdGroupMembers_DeleteClick(object sender, GridViewCellEventArgs e)
        {
            OnGroupMember_DeleteClick(sender, e);
        }

        private void grdGroupMembers_DeleteAll_Clicked(object sender, EventArgs e)
        {
            OnGroupMembers_DeleteAllClick(sender, e);
        }

        /// <summary>
        /// Narrows the Group drop-down of the selected group's member-of grid. A candidate is kept
        /// when it is the group already in this row, or when it is a Group that is not the selected
        /// group, whose Members do not already hold the selected group, and that is not in the
        /// selected group's GetRecursiveMemberMembership set. Example: group G is a member of P;
        /// the row holding P keeps P, other rows are offered neither P nor G.
        /// </summary>
        private void grdGroupMemberOf_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            try
            {
                if (COLUMN_GROUP == (e.Column.Name))
                {
                    var dropDownEditor = e.ActiveEditor as RadDropDownListEditor;

                    if (dropDownEditor != null)
                    {
                        var dropDownElement = dropDownEditor.EditorElement as RadDropDownListEditorElement;

                        if (dropDownElement != null)
                        {
                            var memberEntry = e.Row.DataBoundItem as MemberEntryModel;
                            if (memberEntry != null)
                            {
                                Group selectedGroup = SelectedGroupEntry?.GetObjectFromModel();
                                HashSet<IMember> selectedGroupMembership = ManageLibraryModel.GetRecursiveMemberMembership(selectedGroup);

                                Func<KeyValuePair<string, IMember>, bool> excludeSelectedGroupRelations =
                                    (KeyValuePair<string, IMember> kvpMember) => kvpMember.Value.Equals(memberEntry.Group) ||
                                        (kvpMember.Value is Group) &&
                                                !kvpMember.Value.Equals(selectedGroup) &&
                                                !(kvpMember.Value as Group).Members.Contains(selectedGroup) &&
                                                !selectedGroupMembership.Contains(kvpMember.Value);

                                var groupList = ManageLibraryModel.MemberList.Where(excludeSelectedGroupRelations);
                                dropDownElement.DisplayMember = nameof(KeyValuePair<string, IMember>.Key);
                                dropDownElement.ValueMember = nameof(KeyValuePair<string, IMember>.Value);
                                dropDownElement.DataSource = groupList;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Raise first, then reset the visible group sub-tab, so the grid shows the membership as
        /// the subscribers left it.
        /// </summary>
        private void grdGroupMemberOf_AddClick(object sender, EventArgs e)
        {
            OnGroupMemberOf_AddClick(sender, e);
            RefreshCurrentGroupValues();
        }

        /// <summary>
        /// Delete and delete-all on the member-of grid use the same raise-then-refresh order.
        /// </summary>
        private void grdGroupMemberOf_DeleteClick(object sender, GridViewCellEventArgs e)
        {
            OnGroupMemberOf_DeleteClick(sender, e);
            RefreshCurrentGroupValues();
        }

        private void grdGroupMemberOf_DeleteAll_Clicked(object sender, EventArgs e)
        {
            OnGroupMemberOf_DeleteAllClick(sender, e);
            RefreshCurrentGroupValues();
        }

        /// <summary>
        /// Builds a summary header for this grid by handing ManageGroupSummaryEvaluate the
        /// localized default header. Any exception is logged.
        /// </summary>
        private void grdGroupMemberOf_GroupSummaryEvaluate(object sender, GroupSummaryEvaluationEventArgs e)
        {
            try
            {
                ManageGroupSummaryEvaluate(e, ResourceUtil.GetResource(Resource.ResourceManager, "lblManageLibrarySummaryGroupGroup"));
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Group counterpart of the user permission filter. A folder is kept when it is this row's
        /// folder, or when none of its Permissions has a Member equal to the selected group.
        /// </summary>
        private void grdGroupPermissions_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            try
            {
                if (COLUMN_FOLDER == (e.Column.Name))
                {
                    var dropDownEditor = e.ActiveEditor as RadDropDownListEditor;

                    if (dropDownEditor != null)
                    {
                        var dropDownElement = dropDownEditor.EditorElement as RadDropDownListEditorElement;

                        if (dropDownElement != null)
                        {
                            var permissionEntry = e.Row.DataBoundItem as PermissionEntryModel;
                            if (permissionEntry != null)
                            {
                                Group selectedGroup = SelectedGroupEntry?.GetObjectFromModel();

                                Func<KeyValuePair<string, FolderSettings>, bool> excludeFoldersWithPermissionsForSelectedGroup =
                                    (KeyValuePair<string, FolderSettings> kvpFolder) => kvpFolder.Value.Equals(permissionEntry.Folder) ||
                                            !kvpFolder.Value.Permissions.Any(permission => permission.Member.Equals(selectedGroup));

                                var folderList = ManageLibraryModel.FolderList.Where(excludeFoldersWithPermissionsForSelectedGroup);
                                dropDownElement.DisplayMember = nameof(KeyValuePair<string, FolderSettings>.Key);
                                dropDownElement.ValueMember = nameof(KeyValuePair<string, FolderSettings>.Value);
                                dropDownElement.DataSource = folderList;
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Group permission add, delete, delete-all and edit clicks are forwarded without a
        /// refresh; this grid's Edit column is also hidden in the designer.
        /// </summary>
        private void grdGroupPermissions_AddClick(object sender, EventArgs e)
        {
            OnGroupPermissions_AddClick(sender, e);
        }

        private void grdGroupPermissions_DeleteClick(object sender, GridViewCellEventArgs e)
        {
            OnGroupPermission_DeleteClick(sender, e);
        }

        private void grdGroupPermissions_DeleteAll_Clicked(object sender, EventArgs e)
        {
            OnGroupPermissions_DeleteAllClick(sender, e);
        }

        private void grdGroupPermissions_EditClick(object sender, GridViewCellEventArgs e)
        {
            OnGroupPermission_EditClick(sender, e);
        }

        /// <summary>
        /// Group counterpart of the user notification filter: only folders where the selected group
        /// holds a permission are listed, and the row's own folder is not added back.
        /// </summary>
        private void grdGroupNotifications_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            try
            {
                if (COLUMN_FOLDER == (e.Column.Name))
                {
                    var dropDownEditor = e.ActiveEditor as RadDropDownListEditor;

                    if (dropDownEditor != null)
                    {
                        var dropDownElement = dropDownEditor.EditorElement as RadDropDownListEditorElement;

                        if ((dropDownElement != null) && (e.Row.DataBoundItem is NotificationEntryModel))
                        {
                            Group selectedGroup = SelectedGroupEntry?.GetObjectFromModel();

                            Func<KeyValuePair<string, FolderSettings>, bool> excludeFoldersWithoutPermissionsForSelectedUser =
                                (KeyValuePair<string, FolderSettings> kvpFolder) => kvpFolder.Value.Permissions.Any(permission => permission.Member.Equals(selectedGroup));

                            var folderList = ManageLibraryModel.FolderList.Where(excludeFoldersWithoutPermissionsForSelectedUser);
                            dropDownElement.DisplayMember = nameof(KeyValuePair<string, FolderSettings>.Key);
                            dropDownElement.ValueMember = nameof(KeyValuePair<string, FolderSettings>.Value);
                            dropDownElement.DataSource = folderList;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Group notification add, delete, delete-all and edit clicks are forwarded without a
        /// refresh.
        /// </summary>
        private void grdGroupNotifications_AddClick(object sender, EventArgs e)
        {
            OnGroupNotifications_AddClick(sender, e);
        }

        private void grdGroupNotifications_DeleteClick(object sender, GridViewCellEventArgs e)
        {
            OnGroupNotification_DeleteClick(sender, e);
        }

        private void grdGroupNotifications_DeleteAll_Clicked(object sender, EventArgs e)
        {
            OnGroupNotifications_DeleteAllClick(sender, e);
        }

        private void grdGroupNotifications_EditClick(object sender, GridViewCellEventArgs e)
        {
            OnGroupNotification_EditClick(sender, e);
        }

        /// <summary>
        /// Assigning a different model moves the PropertyChanged subscription from the old instance
        /// to the new one and rebuilds the bindings. Assigning the same instance again does
        /// nothing, so it does not reset the grids.
        /// </summary>
        public ManageLibraryModel ManageLibraryModel
        {
            get
            {
                return _manageLibraryModel;
            }
            set
            {
                if (_manageLibraryModel != value)
                {
                    if (_manageLibraryModel != null)
                    {
                        _manageLibraryModel.PropertyChanged -= new PropertyChangedEventHandler(manageLibraryModel_PropertyChanged);
                    }

                    _manageLibraryModel = value;
                    _manageLibraryModel.PropertyChanged += new PropertyChangedEventHandler(manageLibraryModel_PropertyChanged);

                    // ResetAllBindings sets the title, the General tab and which top tabs are
                    // displayed. Only the grids of the chosen mode are then rebound; the other
                    // mode's grids are not touched.
                    ResetAllBindings();
                    if (_manageLibraryModel.Type == ManageLibrarySelectionType.LIBRARY)
                    {
                        ResetLibraryBindings();
                    }
                    else
                    {
                        ResetFolderBindings();
                    }
                }
            }
        }

        /// <summary>
        /// Each Selected* property reads its grid's current data-bound item and returns null when
        /// there is no current row or the item is of another type.
        /// </summary>
        public UserEntryModel SelectedUserEntry => grdUsers.GetCurrentDataBoundItem() as UserEntryModel;

        public GroupEntryModel SelectedGroupEntry => grdGroups.GetCurrentDataBoundItem() as GroupEntryModel;

        public PermissionEntryModel SelectedFolderPermissionEntry => grdPermissions.GetCurrentDataBoundItem() as PermissionEntryModel;

        public NotificationEntryModel SelectedFolderNotificationEntry => grdNotifications.GetCurrentDataBoundItem() as NotificationEntryModel;

        public MemberEntryModel SelectedUserMemberOfEntry => grdUserMemberOf.GetCurrentDataBoundItem() as MemberEntryModel;

        public PermissionEntryModel SelectedUserPermissionEntry => grdUserPermissions.GetCurrentDataBoundItem() as PermissionEntryModel;

        public NotificationEntryModel SelectedUserNotificationEntry => grdUserNotifications.GetCurrentDataBoundItem() as NotificationEntryModel;

        public MemberEntryModel SelectedGroupMemberEntry => grdGroupMembers.GetCurrentDataBoundItem() as MemberEntryModel;

        public MemberEntryModel SelectedGroupMemberOfEntry => grdGroupMemberOf.GetCurrentDataBoundItem() as MemberEntryModel;

        public PermissionEntryModel SelectedGroupPermissionEntry => grdGroupPermissions.GetCurrentDataBoundItem() as PermissionEntryModel;

        public NotificationEntryModel SelectedGroupNotificationEntry => grdGroupNotifications.GetCurrentDataBoundItem() as NotificationEntryModel;

        /// <summary>
        /// Lets the presenter close the form through the view interface.
        /// </summary>
        public void CloseManageLibraryDialog()
        {
            Close();
        }

        /// <summary>
        /// Both overloads call NavigationManager.Instance with this form as owner and return the
        /// presenter it gives back. They differ only in whether permission data or notification
        /// data is edited.
        /// </summary>
        public EditPermissionNotificationPresenter ShowEditPermissionNotification(EditPermissionModel data)
        {
            return NavigationManager.Instance.ShowEditPermissionNotification(this, data);
        }

        public EditPermissionNotificationPresenter ShowEditPermissionNotification(EditNotificationModel data)
        {
            return NavigationManager.Instance.ShowEditPermissionNotification(this, data);
        }


        /// <summary>
        /// Each On... raiser invokes its event only when there are subscribers, so a click with no
        /// subscriber does nothing.
        /// </summary>
        protected void OnOk_Clicked(object sender, EventArgs e)
        {
            if (Ok_Clicked != null)
            {
                Ok_Clicked(sender, e);
            }
        }

        protected void OnCancel_Clicked(object sender, EventArgs e)
        {
            if (Cancel_Clicked != null)
            {
                Cancel_Clicked(sender, e);
            }
        }

        protected void OnUsers_AddClick(object sender, EventArgs e)
        {
            if (Users_AddClick != null)
            {
                Users_AddClick(sender, e);
            }
        }

        /// <summary>
        /// Named in the singular, but raises Users_DeleteClick.
        /// </summary>
        protected void OnUser_DeleteClick(object sender, EventArgs e)
        {
            if (Users_DeleteClick != null)
            {
                Users_DeleteClick(sender, e);
            }
        }

        protected void OnGroups_AddClick(object sender, EventArgs e)
        {
            if (Groups_AddClick != null)
            {
                Groups_AddClick(sender, e);
            }
        }

        protected void OnGroup_DeleteClick(object sender, EventArgs e)
        {
            if (Group_DeleteClick != null)
            {
                Group_DeleteClick(sender, e);
            }
        }

        protected void OnGroups_DeleteAllClick(object sender, EventArgs e)
        {
            if (Groups_DeleteAllClick != null)
            {
                Groups_DeleteAllClick(sender, e);
            }
        }

        protected void OnPermissions_AddClick(object sender, EventArgs e)
        {
            if (Permissions_AddClick != null)
            {
                Permissions_AddClick(sender, e);
            }
        }

        protected void OnPermission_DeleteClick(object sender, EventArgs e)
        {
            if (Permission_DeleteClick != null)
            {
                Permission_DeleteClick(sender, e);
            }
        }

        protected void OnPermissions_DeleteAllClick(object sender, EventArgs e)
        {
            if (Permissions_DeleteAllClick != null)
            {
                Permissions_DeleteAllClick(sender, e);
            }
        }

        protected void OnNotifications_AddClick(object sender, EventArgs e)
        {
            if (Notifications_AddClick != null)
            {
                Notifications_AddClick(sender, e);
            }
        }

        /// <summary>
        /// This raiser takes GridViewCellEventArgs instead of EventArgs, as
        /// OnUserNotification_DeleteClick and OnGroupMemberOf_DeleteClick do. The event itself is
        /// still EventHandler&lt;EventArgs&gt;.
        /// </summary>
        protected void OnNotification_DeleteClick(object sender, GridViewCellEventArgs e)
        {
            if (Notification_DeleteClick != null)
            {
                Notification_DeleteClick(sender, e);
            }
        }

        protected void OnNotifications_DeleteAllClick(object sender, EventArgs e)
        {
            if (Notifications_DeleteAllClick != null)
            {
                Notifications_DeleteAllClick(sender, e);
            }
        }

        protected void OnUserMemberOf_AddClick(object sender, EventArgs e)
        {
            if (UserMemberOf_AddClick != null)
            {
                UserMemberOf_AddClick(sender, e);
            }
        }

        protected void OnUserMemberOf_DeleteClick(object sender, EventArgs e)
        {
            if (UserMemberOf_DeleteClick != null)
            {
                UserMemberOf_DeleteClick(sender, e);
            }
        }

        protected void OnUserMemberOf_DeleteAllClick(object sender, EventArgs e)
        {
            if (UserMemberOf_DeleteAllClick != null)
            {
                UserMemberOf_DeleteAllClick(sender, e);
            }
        }

        protected void OnUserPermissions_AddClick(object sender, EventArgs e)
        {
            if (UserPermissions_AddClick != null)
            {
                UserPermissions_AddClick(sender, e);
            }
        }

        protected void OnUserPermission_DeleteClick(object sender, EventArgs e)
        {
            if (UserPermission_DeleteClick != null)
            {
                UserPermission_DeleteClick(sender, e);
            }
        }

        protected void OnUserPermissions_DeleteAllClick(object sender, EventArgs e)
        {
            if (UserPermissions_DeleteAllClick != null)
            {
                UserPermissions_DeleteAllClick(sender, e);
            }
        }

        protected void OnUserPermission_EditClick(object sender, EventArgs e)
        {
            if (UserPermission_EditClick != null)
            {
                UserPermission_EditClick(sender, e);
            }
        }

        protected void OnUserNotifications_AddClick(object sender, EventArgs e)
        {
            if (UserNotifications_AddClick != null)
            {
                UserNotifications_AddClick(sender, e);
            }
        }

        protected void OnUserNotification_DeleteClick(object sender, GridViewCellEventArgs e)
        {
            if (UserNotification_DeleteClick != null)
            {
                UserNotification_DeleteClick(sender, e);
            }
        }

        protected void OnUserNotifications_DeleteAllClick(object sender, EventArgs e)
        {
            if (UserNotifications_DeleteAllClick != null)
            {
                UserNotifications_DeleteAllClick(sender, e);
            }
        }

        protected void OnUserNotification_EditClick(object sender, EventArgs e)
        {
            if (UserNotification_EditClick != null)
            {
                UserNotification_EditClick(sender, e);
            }
        }

        protected void OnGroupMembers_AddClick(object sender, EventArgs e)
        {
            if (GroupMembers_AddClick != null)
            {
                GroupMembers_AddClick(sender, e);
            }
        }

        protected void OnGroupMember_DeleteClick(object sender, EventArgs e)
        {
            if (GroupMember_DeleteClick != null)
            {
                GroupMember_DeleteClick(sender, e);
            }
        }

        protected void OnGroupMembers_DeleteAllClick(object sender, EventArgs e)
        {
            if (GroupMembers_DeleteAllClick != null)
            {
                GroupMembers_DeleteAllClick(sender, e);
            }
        }

        protected void OnGroupMemberOf_AddClick(object sender, EventArgs e)
        {
            if (GroupMemberOf_AddClick != null)
            {
                GroupMemberOf_AddClick(sender, e);
            }
        }

        protected void OnGroupMemberOf_DeleteClick(object sender, GridViewCellEventArgs e)
        {
            if (GroupMemberOf_DeleteClick != null)
            {
                GroupMemberOf_DeleteClick(sender, e);
            }
        }

        protected void OnGroupMemberOf_DeleteAllClick(object sender, EventArgs e)
        {
            if (GroupMemberOf_DeleteAllClick != null)
            {
                GroupMemberOf_DeleteAllClick(sender, e);
            }
        }

        protected void OnGroupPermissions_AddClick(object sender, EventArgs e)
        {
            if (GroupPermissions_AddClick != null)
            {
                GroupPermissions_AddClick(sender, e);
            }
        }

        protected void OnGroupPermission_DeleteClick(object sender, EventArgs e)
        {
            if (GroupPermission_DeleteClick != null)
            {
                GroupPermission_DeleteClick(sender, e);
            }
        }

        protected void OnGroupPermissions_DeleteAllClick(object sender, EventArgs e)
        {
            if (GroupPermissions_DeleteAllClick != null)
            {
                GroupPermissions_DeleteAllClick(sender, e);
            }
        }

        protected void OnGroupPermission_EditClick(object sender, EventArgs e)
        {
            if (GroupPermission_EditClick != null)
            {
                GroupPermission_EditClick(sender, e);
            }
        }

        protected void OnGroupNotifications_AddClick(object sender, EventArgs e)
        {
            if (GroupNotifications_AddClick != null)
            {
                GroupNotifications_AddClick(sender, e);
            }
        }

        protected void OnGroupNotification_DeleteClick(object sender, EventArgs e)
        {
            if (GroupNotification_DeleteClick != null)
            {
                GroupNotification_DeleteClick(sender, e);
            }
        }

        protected void OnGroupNotifications_DeleteAllClick(object sender, EventArgs e)
        {
            if (GroupNotifications_DeleteAllClick != null)
            {
                GroupNotifications_DeleteAllClick(sender, e);
            }
        }

        protected void OnGroupNotification_EditClick(object sender, EventArgs e)
        {
            if (GroupNotification_EditClick != null)
            {
                GroupNotification_EditClick(sender, e);
            }
        }

        /// <summary>
        /// Clears only the form's own bindings, which hold the Text-to-Title binding from
        /// ResetAllBindings. Control bindings are cleared by the mode-specific methods.
        /// </summary>
        private void ClearAllBindings()
        {
            this.DataBindings.Clear();
        }

        /// <summary>
        /// Undoes ResetLibraryBindings. It drops each library grid's ReadOnly binding, detaches the
        /// combo-box column lists, then clears the grid data sources.
        /// </summary>
        private void ClearLibraryBindings()
        {
            this.grdUsers.DataBindings.Clear();
            this.grdUserMemberOf.DataBindings.Clear();
            this.grdUserNotifications.DataBindings.Clear();
            this.grdUserPermissions.DataBindings.Clear();

            this.grdGroups.DataBindings.Clear();
            this.grdGroupMembers.DataBindings.Clear();
            this.grdGroupMemberOf.DataBindings.Clear();
            this.grdGroupNotifications.DataBindings.Clear();
            this.grdGroupPermissions.DataBindings.Clear();

            // Columns are found by the COLUMN_* names. The as-cast yields null, and the step is
            // skipped, when the column is not a GridViewComboBoxColumn.
            var Group = grdUserMemberOf.Columns[COLUMN_GROUP] as GridViewComboBoxColumn;
            if (Group != null)
            {
                Group.DataSource = null;
            }

            var Folder = grdUserPermissions.Columns[COLUMN_FOLDER] as GridViewComboBoxColumn;
            if (Folder != null)
            {
                Folder.DataSource = null;
            }

            var Role = grdUserPermissions.Columns[COLUMN_ROLE] as GridViewComboBoxColumn;
            if (Role != null)
            {
                Role.DataSource = null;
            }

            Folder = grdUserNotifications.Columns[COLUMN_FOLDER] as GridViewComboBoxColumn;
            if (Folder != null)
            {
                Folder.DataSource = null;
            }

            var Alert = grdUserNotifications.Columns[COLUMN_ALERT] as GridViewComboBoxColumn;
            if (Alert != null)
            {
                Alert.DataSource = null;
            }

            var Member = grdGroupMembers.Columns[COLUMN_MEMBER] as GridViewComboBoxColumn;
            if (Member != null)
            {
                Member.DataSource = null;
            }

            Group = grdGroupMemberOf.Columns[COLUMN_GROUP] as GridViewComboBoxColumn;
            if (Group != null)
            {
                Group.DataSource = null;
            }

            Folder = grdGroupPermissions.Columns[COLUMN_FOLDER] as GridViewComboBoxColumn;
            if (Folder != null)
            {
                Folder.DataSource = null;
            }

            Folder = grdGroupNotifications.Columns[COLUMN_FOLDER] as GridViewComboBoxColumn;
            if (Folder != null)
            {
                Folder.DataSource = null;
            }

            Alert = grdGroupNotifications.Columns[COLUMN_ALERT] as GridViewComboBoxColumn;
            if (Alert != null)
            {
                Alert.DataSource = null;
            }

            Role = grdGroupPermissions.Columns[COLUMN_ROLE] as GridViewComboBoxColumn;
            if (Role != null)
            {
                Role.DataSource = null;
            }

            // Grid data sources are cleared after the column lists, in the same order
            // ResetLibraryBindings sets them up.
            this.grdUsers.DataSource = null;
            this.grdGroups.DataSource = null;
            this.grdUserMemberOf.DataSource = null;
            this.grdUserPermissions.DataSource = null;
            this.grdUserNotifications.DataSource = null;
            this.grdGroupMembers.DataSource = null;
            this.grdGroupMemberOf.DataSource = null;
            this.grdGroupPermissions.DataSource = null;
            this.grdGroupNotifications.DataSource = null;
        }


        /// <summary>
        /// Folder-mode counterpart of ClearLibraryBindings, covering the Member, Alert and Role
        /// columns and the two folder grids.
        /// </summary>
        private void ClearFolderBindings()
        {
            this.grdPermissions.DataBindings.Clear();
            this.grdNotifications.DataBindings.Clear();

            var Member = grdPermissions.Columns[COLUMN_MEMBER] as GridViewComboBoxColumn;
            if (Member != null)
            {
                Member.DataSource = null;
            }
            Member = grdNotifications.Columns[COLUMN_MEMBER] as GridViewComboBoxColumn;
            if (Member != null)
            {
                Member.DataSource = null;
            }

            var Alert = grdNotifications.Columns[COLUMN_ALERT] as GridViewComboBoxColumn;
            if (Alert != null)
            {
                Alert.DataSource = null;
            }

            var Role = grdPermissions.Columns[COLUMN_ROLE] as GridViewComboBoxColumn;
            if (Role != null)
            {
                Role.DataSource = null;
            }

            this.grdPermissions.DataSource = null;
            this.grdNotifications.DataSource = null;
        }

        /// <summary>
        /// Errors while binding the title or filling the General tab are logged, and the model
        /// setter still goes on to the mode-specific bindings.
        /// </summary>
        private void ResetAllBindings()
        {
            try
            {
                ClearAllBindings();

                if (ManageLibraryModel != null)
                {
                    // The caption follows ManageLibraryModel.Title; with OnPropertyChanged, a
                    // change to Text would also be written back to Title at once.
                    this.DataBindings.Add(nameof(Text), ManageLibraryModel, nameof(ManageLibraryModel.Title), false, DataSourceUpdateMode.OnPropertyChanged);
                    if (ManageLibraryModel.Type == ManageLibrarySelectionType.LIBRARY)
                    {
                        aboutControl.DisplayData(ManageLibraryModel.Library);
                    }
                    else
                    {
                        aboutControl.DisplayData(ManageLibraryModel.SelectedFolder);
                    }

                    // Users and Groups are displayed only in LIBRARY mode, and Permissions and
                    // Notifications only in FOLDER mode. Any other type leaves all four
                    // undisplayed.
                    tabPageUsers.Displayed = ManageLibraryModel.Type == ManageLibrarySelectionType.LIBRARY;
                    tabPageGroups.Displayed = ManageLibraryModel.Type == ManageLibrarySelectionType.LIBRARY;
                    tabPageNotifications.Displayed = ManageLibraryModel.Type == ManageLibrarySelectionType.FOLDER;
                    tabPagePermissions.Displayed = ManageLibraryModel.Type == ManageLibrarySelectionType.FOLDER;
                }

            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }


        /// <summary>
        /// Rebuilds library-mode bindings after ClearLibraryBindings, so calling it again replaces
        /// the earlier bindings rather than adding to them.
        /// </summary>
        private void ResetLibraryBindings()
        {
            ClearLibraryBindings();

            if (ManageLibraryModel != null)
            {

                grdUsers.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
                grdUserMemberOf.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
                grdUserPermissions.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
                grdUserNotifications.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;

                grdGroups.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
                grdGroupMembers.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
                grdGroupMemberOf.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
                grdGroupPermissions.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
                grdGroupNotifications.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;


                // Each grid's ReadOnly follows ManageLibraryModel.IsReadOnly. WinForms throws when
                // a property is bound twice, which is one reason ClearLibraryBindings runs first.
                this.grdUsers.DataBindings.Add(nameof(RadGridView.ReadOnly), ManageLibraryModel,
                    nameof(ManageLibraryModel.IsReadOnly), false, DataSourceUpdateMode.OnPropertyChanged);
                this.grdUserMemberOf.DataBindings.Add(nameof(RadGridView.ReadOnly), ManageLibraryModel,
                    nameof(ManageLibraryModel.IsReadOnly), false, DataSourceUpdateMode.OnPropertyChanged);
                this.grdUserNotifications.DataBindings.Add(nameof(RadGridView.ReadOnly), ManageLibraryModel,
                    nameof(ManageLibraryModel.IsReadOnly), false, DataSourceUpdateMode.OnPropertyChanged);
                this.grdUserPermissions.DataBindings.Add(nameof(RadGridView.ReadOnly), ManageLibraryModel,
                    nameof(ManageLibraryModel.IsReadOnly), false, DataSourceUpdateMode.OnPropertyChanged);

                this.grdGroups.DataBindings.Add(nameof(RadGridView.ReadOnly), ManageLibraryModel,
                    nameof(ManageLibraryModel.IsReadOnly), false, DataSourceUpdateMode.OnPropertyChanged);
                this.grdGroupMembers.DataBindings.Add(nameof(RadGridView.ReadOnly), ManageLibraryModel,
                    nameof(ManageLibraryModel.IsReadOnly), false, DataSourceUpdateMode.OnPropertyChanged);
                this.grdGroupMemberOf.DataBindings.Add(nameof(RadGridView.ReadOnly), ManageLibraryModel,
                    nameof(ManageLibraryModel.IsReadOnly), false, DataSourceUpdateMode.OnPropertyChanged);
                this.grdGroupNotifications.DataBindings.Add(nameof(RadGridView.ReadOnly), ManageLibraryModel,
                    nameof(ManageLibraryModel.IsReadOnly), false, DataSourceUpdateMode.OnPropertyChanged);
                this.grdGroupPermissions.DataBindings.Add(nameof(RadGridView.ReadOnly), ManageLibraryModel,
                    nameof(ManageLibraryModel.IsReadOnly), false, DataSourceUpdateMode.OnPropertyChanged);


                // A combo-box column's list is what the grid uses to turn a stored value into
                // display text; the CellEditorInitialized handlers narrow only the open editor's
                // list. The Group columns use MemberList filtered to Group values.
                var Group = grdUserMemberOf.Columns[COLUMN_GROUP] as GridViewComboBoxColumn;
                if (Group != null)
                {
                    Group.DisplayMember = nameof(KeyValuePair<string, IMember>.Key);
                    Group.ValueMember = nameof(KeyValuePair<string, IMember>.Value);
                    Group.DataSource = ManageLibraryModel.MemberList.Where((entry) => entry.Value is Group);
                }

                var Folder = grdUserPermissions.Columns[COLUMN_FOLDER] as GridViewComboBoxColumn;
                if (Folder != null)
                {
                    Folder.DisplayMember = nameof(KeyValuePair<string, FolderSettings>.Key);
                    Folder.ValueMember = nameof(KeyValuePair<string, FolderSettings>.Value);
                    Folder.DataSource = ManageLibraryModel.FolderList;
                }

                // Role and Alert columns take the model's Roles and Alerts lists, with Key as
                // display text and the enum value as the stored value.
                var Role = grdUserPermissions.Columns[COLUMN_ROLE] as GridViewComboBoxColumn;
                if (Role != null)
                {
                    Role.DisplayMember = nameof(KeyValuePair<string, RoleType>.Key);
                    Role.ValueMember = nameof(KeyValuePair<string, RoleType>.Value);
                    Role.DataSource = ManageLibraryModel.Roles;
                }

                Folder = grdUserNotifications.Columns[COLUMN_FOLDER] as GridViewComboBoxColumn;
                if (Folder != null)
                {
                    Folder.DisplayMember = nameof(KeyValuePair<string, FolderSettings>.Key);
                    Folder.ValueMember = nameof(KeyValuePair<string, FolderSettings>.Value);
                    Folder.DataSource = ManageLibraryModel.FolderList;
                }

                var Alert = grdUserNotifications.Columns[COLUMN_ALERT] as GridViewComboBoxColumn;
                if (Alert != null)
                {
                    Alert.DisplayMember = nameof(KeyValuePair<string, AlertType>.Key);
                    Alert.ValueMember = nameof(KeyValuePair<string, AlertType>.Value);
                    Alert.DataSource = ManageLibraryModel.Alerts;
                }

                // The group members column gets the whole MemberList, users and groups alike, so
                // any stored member can be displayed.
                var Member = grdGroupMembers.Columns[COLUMN_MEMBER] as GridViewComboBoxColumn;
                if (Member != null)
                {
                    Member.DisplayMember = nameof(KeyValuePair<string, IMember>.Key);
                    Member.ValueMember = nameof(KeyValuePair<string, IMember>.Value);
                    Member.DataSource = ManageLibraryModel.MemberList;
                }

                Group = grdGroupMemberOf.Columns[COLUMN_GROUP] as GridViewComboBoxColumn;
                if (Group != null)
                {
                    Group.DisplayMember = nameof(KeyValuePair<string, IMember>.Key);
                    Group.ValueMember = nameof(KeyValuePair<string, IMember>.Value);
                    Group.DataSource = ManageLibraryModel.MemberList.Where((entry) => entry.Value is Group);
                }

                Folder = grdGroupPermissions.Columns[COLUMN_FOLDER] as GridViewComboBoxColumn;
                if (Folder != null)
                {
                    Folder.DisplayMember = nameof(KeyValuePair<string, FolderSettings>.Key);
                    Folder.ValueMember = nameof(KeyValuePair<string, FolderSettings>.Value);
                    Folder.DataSource = ManageLibraryModel.FolderList;
                }

                Role = grdGroupPermissions.Columns[COLUMN_ROLE] as GridViewComboBoxColumn;
                if (Role != null)
                {
                    Role.DisplayMember = nameof(KeyValuePair<string, RoleType>.Key);
                    Role.ValueMember = nameof(KeyValuePair<string, RoleType>.Value);
                    Role.DataSource = ManageLibraryModel.Roles;
                }

                Folder = grdGroupNotifications.Columns[COLUMN_FOLDER] as GridViewComboBoxColumn;
                if (Folder != null)
                {
                    Folder.DisplayMember = nameof(KeyValuePair<string, FolderSettings>.Key);
                    Folder.ValueMember = nameof(KeyValuePair<string, FolderSettings>.Value);
                    Folder.DataSource = ManageLibraryModel.FolderList;
                }

                Alert = grdGroupNotifications.Columns[COLUMN_ALERT] as GridViewComboBoxColumn;
                if (Alert != null)
                {
                    Alert.DisplayMember = nameof(KeyValuePair<string, AlertType>.Key);
                    Alert.ValueMember = nameof(KeyValuePair<string, AlertType>.Value);
                    Alert.DataSource = ManageLibraryModel.Alerts;
                }



                // Each grid gets a new BindingSource over a model collection. The nested grids are
                // bound once here and are not rebound when the selection changes; the refresh
                // methods only call the model's ResetCurrent... methods.
                this.grdUsers.DataSource = new BindingSource() { DataSource = ManageLibraryModel.Users };
                this.grdGroups.DataSource = new BindingSource() { DataSource = ManageLibraryModel.Groups };
                this.grdUserMemberOf.DataSource = new BindingSource() { DataSource = ManageLibraryModel.CurrentUserMembership };
                this.grdUserPermissions.DataSource = new BindingSource() { DataSource = ManageLibraryModel.CurrentUserPermissions };
                this.grdUserNotifications.DataSource = new BindingSource() { DataSource = ManageLibraryModel.CurrentUserNotifications };
                this.grdGroupMembers.DataSource = new BindingSource() { DataSource = ManageLibraryModel.CurrentGroupMembers };
                this.grdGroupMemberOf.DataSource = new BindingSource() { DataSource = ManageLibraryModel.CurrentGroupMembership };
                this.grdGroupPermissions.DataSource = new BindingSource() { DataSource = ManageLibraryModel.CurrentGroupPermissions };
                this.grdGroupNotifications.DataSource = new BindingSource() { DataSource = ManageLibraryModel.CurrentGroupNotifications };
            }
        }

        /// <summary>
        /// Folder-mode counterpart of ResetLibraryBindings: clears, then binds ReadOnly, the
        /// combo-box lists and the two folder grids.
        /// </summary>
        private void ResetFolderBindings()
        {
            ClearFolderBindings();

            if (ManageLibraryModel != null)
            {

                grdPermissions.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
                grdNotifications.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;

                this.grdPermissions.DataBindings.Add(nameof(RadGridView.ReadOnly), ManageLibraryModel,
                    nameof(ManageLibraryModel.IsReadOnly), false, DataSourceUpdateMode.OnPropertyChanged);
                this.grdNotifications.DataBindings.Add(nameof(RadGridView.ReadOnly), ManageLibraryModel,
                    nameof(ManageLibraryModel.IsReadOnly), false, DataSourceUpdateMode.OnPropertyChanged);

                var Member = grdPermissions.Columns[COLUMN_MEMBER] as GridViewComboBoxColumn;
                if (Member != null)
                {
                    Member.DisplayMember = nameof(KeyValuePair<string, IMember>.Key);
                    Member.ValueMember = nameof(KeyValuePair<string, IMember>.Value);
                    Member.DataSource = ManageLibraryModel.MemberList;
                }
                Member = grdNotifications.Columns[COLUMN_MEMBER] as GridViewComboBoxColumn;
                if (Member != null)
                {
                    Member.DisplayMember = nameof(KeyValuePair<string, IMember>.Key);
                    Member.ValueMember = nameof(KeyValuePair<string, IMember>.Value);
                    Member.DataSource = ManageLibraryModel.MemberList;
                }

                var Alert = grdNotifications.Columns[COLUMN_ALERT] as GridViewComboBoxColumn;
                if (Alert != null)
                {
                    Alert.DisplayMember = nameof(KeyValuePair<string, AlertType>.Key);
                    Alert.ValueMember = nameof(KeyValuePair<string, AlertType>.Value);
                    Alert.DataSource = ManageLibraryModel.Alerts;
                }

                var Role = grdPermissions.Columns[COLUMN_ROLE] as GridViewComboBoxColumn;
                if (Role != null)
                {
                    Role.DisplayMember = nameof(KeyValuePair<string, RoleType>.Key);
                    Role.ValueMember = nameof(KeyValuePair<string, RoleType>.Value);
                    Role.DataSource = ManageLibraryModel.Roles;
                }

                // The folder collections are reset for SelectedFolder before the grids are bound,
                // so the grids show that folder's entries from the start.
                ManageLibraryModel.ResetCurrentFolerPermissions(ManageLibraryModel.SelectedFolder);
                ManageLibraryModel.ResetCurrentFolderNotifications(ManageLibraryModel.SelectedFolder);
                this.grdPermissions.DataSource = new BindingSource() { DataSource = ManageLibraryModel.CurrentFolderPermissions };
                this.grdNotifications.DataSource = new BindingSource() { DataSource = ManageLibraryModel.CurrentFolderNotifications };
            }
        }

        /// <summary>
        /// Turns a comma-separated summary value into header text, handling only the summary item
        /// named PermissionEntryModel.PROPERTY_IS_READ_ONLY. The first value chooses the read-only
        /// header or groupHeader; each further grouping level i appends ", NAME: VALUE", using the
        /// descriptor's property name and the i-th value, both upper-cased. Example: value
        /// "True,Sales" with groupings IsReadOnly and Group gives the read-only header followed by
        /// ", GROUP: SALES".
        /// </summary>
        private void ManageGroupSummaryEvaluate(GroupSummaryEvaluationEventArgs e, string groupHeader)
        {
            if (e.SummaryItem != null && e.SummaryItem.Name == PermissionEntryModel.PROPERTY_IS_READ_ONLY)
            {
                var items = e.Value.ToString().Split(new char[] { ',' });
                if (items.Length != 0)
                {
                    // With no group, readOnly is false and groupHeader is used.
                    bool readOnly = (e.Group) != null ? FormatUtil.TryParseBool(items[0]) : false;
                    e.FormatString = readOnly
                        ? ResourceUtil.GetResource(Resource.ResourceManager, "lblManageLibraryReadOnlySummaryGroup")
                        : groupHeader;

                    if (e.Group.GroupDescriptor.GroupNames.Count > 1 && items.Length > 1)
                    {
                        for (int i = 1; i < e.Group.GroupDescriptor.GroupNames.Count; i++)
                        {
                            Telerik.WinControls.Data.SortDescriptor groupName = e.Group.GroupDescriptor.GroupNames[i];
                            // A level with no matching value gets an empty string, so the name is
                            // still listed.
                            string groupValue = items.Length > i ? items[i].ToUpper() : string.Empty;
                            e.FormatString += string.Format(", {0}: {1}", groupName.PropertyName.ToUpper(), groupValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resets, for the current user or null, only the collection behind the visible user
        /// sub-tab. The other two are left as they are until their tab is selected, which calls
        /// this method again.
        /// </summary>
        private void RefreshCurrentUserValues()
        {
            User selectedUserEntry = SelectedUserEntry?.GetObjectFromModel();

            if (tabControlUserProperties.SelectedTab == tabPageUserMemberOf)
            {
                this.ManageLibraryModel.ResetCurrentUserMembership(selectedUserEntry);
            }
            else if (tabControlUserProperties.SelectedTab == tabPageUserPermissions)
            {
                this.ManageLibraryModel.ResetCurrentUserPermissions(selectedUserEntry);
            }
            else if (tabControlUserProperties.SelectedTab == tabPageUserNotifications)
            {
                this.ManageLibraryModel.ResetCurrenUserNotifications(selectedUserEntry);
            }
        }

        /// <summary>
        /// Group counterpart covering four sub-tabs. Only the collection behind the visible one is
        /// reset, for the current group or null.
        /// </summary>
        private void RefreshCurrentGroupValues()
        {
            Group selectedGroupEntry = SelectedGroupEntry?.GetObjectFromModel();

            if (tabControlGroupProperties.SelectedTab == tabPageGroupMembers)
            {
                this.ManageLibraryModel.ResetCurrentGroupMembers(selectedGroupEntry);
            }
            else if (tabControlGroupProperties.SelectedTab == tabPageGroupMemberOf)
            {
                this.ManageLibraryModel.ResetCurrentGroupMembership(selectedGroupEntry);
            }
            else if (tabControlGroupProperties.SelectedTab == tabPageGroupPermissions)
            {
                this.ManageLibraryModel.ResetCurrentGroupPermissions(selectedGroupEntry);
            }
            else if (tabControlGroupProperties.SelectedTab == tabPageGroupNotifications)
            {
                this.ManageLibraryModel.ResetCurrentGroupNotifications(selectedGroupEntry);
            }
        }

        /// <summary>
        /// Teardown runs in this order: the handlers wired in InitializeComponent, the model
        /// subscription, the bindings of both modes, the presenter's registration, the designer
        /// components, then base.Dispose. Any exception in the body is caught and dropped by the
        /// empty catch.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    grdUsers.DeleteClick -= new EventHandler<GridViewCellEventArgs>(grdUsers_DeleteClick);
                    grdUsers.AddClick -= new EventHandler<EventArgs>(grdUsers_AddClick);
                    grdUsers.RowSelectionChanged -= new EventHandler<RowSelectionChangedEventArgs>(grdUsers_RowSelectionChanged);

                    this.grdUserMemberOf.CellEditorInitialized -= new GridViewCellEventHandler(this.grdUserMemberOf_CellEditorInitialized);
                    grdUserMemberOf.DeleteClick -= new EventHandler<GridViewCellEventArgs>(grdUserMemberOf_DeleteClick);
                    grdUserMemberOf.AddClick -= new EventHandler<EventArgs>(grdUserMemberOf_AddClick);
                    grdUserMemberOf.DeleteAll_Clicked -= new EventHandler<EventArgs>(grdUserMemberOf_DeleteAll_Clicked);

                    this.grdUserPermissions.CellEditorInitialized -= new GridViewCellEventHandler(this.grdUserPermissions_CellEditorInitialized);
                    grdUserPermissions.DeleteClick -= new EventHandler<GridViewCellEventArgs>(grdUserPermissions_DeleteClick);
                    grdUserPermissions.AddClick -= new EventHandler<EventArgs>(grdUserPermissions_AddClick);
                    grdUserPermissions.DeleteAll_Clicked -= new EventHandler<EventArgs>(grdUserPermissions_DeleteAll_Clicked);

                    this.grdUserNotifications.CellEditorInitialized -= new GridViewCellEventHandler(this.grdUserNotifications_CellEditorInitialized);
                    grdUserNotifications.DeleteClick -= new EventHandler<GridViewCellEventArgs>(grdUserNotifications_DeleteClick);
                    grdUserNotifications.AddClick -= new EventHandler<EventArgs>(grdUserNotifications_AddClick);
                    grdUserNotifications.DeleteAll_Clicked -= new EventHandler<EventArgs>(grdUserNotifications_DeleteAll_Clicked);

                    grdGroups.DeleteClick -= new EventHandler<GridViewCellEventArgs>(grdGroups_DeleteClick);
                    grdGroups.AddClick -= new EventHandler<EventArgs>(grdGroups_AddClick);
                    grdGroups.DeleteAll_Clicked -= new EventHandler<EventArgs>(grdGroups_DeleteAll_Clicked);
                    grdGroups.RowSelectionChanged -= new EventHandler<RowSelectionChangedEventArgs>(grdGroups_RowSelectionChanged);

                    this.grdGroupMembers.CellEditorInitialized -= new GridViewCellEventHandler(this.grdGroupMembers_CellEditorInitialized);
                    grdGroupMembers.DeleteClick -= new EventHandler<GridViewCellEventArgs>(grdGroupMembers_DeleteClick);
                    grdGroupMembers.AddClick -= new EventHandler<EventArgs>(grdGroupMembers_AddClick);
                    grdGroupMembers.DeleteAll_Clicked -= new EventHandler<EventArgs>(grdGroupMembers_DeleteAll_Clicked);

                    this.grdGroupMemberOf.CellEditorInitialized -= new GridViewCellEventHandler(this.grdGroupMemberOf_CellEditorInitialized);
                    grdGroupMemberOf.DeleteClick -= new EventHandler<GridViewCellEventArgs>(grdGroupMemberOf_DeleteClick);
                    grdGroupMemberOf.AddClick -= new EventHandler<EventArgs>(grdGroupMemberOf_AddClick);
                    grdGroupMemberOf.DeleteAll_Clicked -= new EventHandler<EventArgs>(grdGroupMemberOf_DeleteAll_Clicked);
                    grdGroupMemberOf.GroupSummaryEvaluate -= new GroupSummaryEvaluateEventHandler(grdGroupMemberOf_GroupSummaryEvaluate);

                    this.grdGroupPermissions.CellEditorInitialized -= new GridViewCellEventHandler(this.grdGroupPermissions_CellEditorInitialized);
                    grdGroupPermissions.DeleteClick -= new EventHandler<GridViewCellEventArgs>(grdGroupPermissions_DeleteClick);
                    grdGroupPermissions.AddClick -= new EventHandler<EventArgs>(grdGroupPermissions_AddClick);
                    grdGroupPermissions.DeleteAll_Clicked -= new EventHandler<EventArgs>(grdGroupPermissions_DeleteAll_Clicked);

                    this.grdGroupNotifications.CellEditorInitialized -= new GridViewCellEventHandler(this.grdGroupNotifications_CellEditorInitialized);
                    grdGroupNotifications.DeleteClick -= new EventHandler<GridViewCellEventArgs>(grdGroupNotifications_DeleteClick);
                    grdGroupNotifications.AddClick -= new EventHandler<EventArgs>(grdGroupNotifications_AddClick);
                    grdGroupNotifications.DeleteAll_Clicked -= new EventHandler<EventArgs>(grdGroupNotifications_DeleteAll_Clicked);

                    this.grdPermissions.CellEditorInitialized -= new GridViewCellEventHandler(this.grdPermissions_CellEditorInitialized);
                    grdPermissions.DeleteClick -= new EventHandler<GridViewCellEventArgs>(grdPermissions_DeleteClick);
                    grdPermissions.AddClick -= new EventHandler<EventArgs>(grdPermissions_AddClick);
                    grdPermissions.DeleteAll_Clicked -= new EventHandler<EventArgs>(grdPermissions_DeleteAll_Clicked);

                    this.grdNotifications.CellEditorInitialized -= new GridViewCellEventHandler(this.grdNotifications_CellEditorInitialized);
                    grdNotifications.DeleteClick -= new EventHandler<GridViewCellEventArgs>(grdNotifications_DeleteClick);
                    grdNotifications.AddClick -= new EventHandler<EventArgs>(grdNotifications_AddClick);
                    grdNotifications.DeleteAll_Clicked -= new EventHandler<EventArgs>(grdNotifications_DeleteAll_Clicked);

                    btnCancel.Click -= new EventHandler(btnCancel_Click);
                    btnOk.Click -= new EventHandler(btnOk_Click);

                    tabControlUserProperties.SelectedIndexChanged -= new EventHandler(tabControlUserProperties_SelectedIndexChanged);
                    tabControlGroupProperties.SelectedIndexChanged -= new EventHandler(tabControlGroupProperties_SelectedIndexChanged);

                    // Removes the subscription so that the model no longer holds a handler that
                    // points into this form.
                    if (_manageLibraryModel != null)
                    {
                        _manageLibraryModel.PropertyChanged -= new PropertyChangedEventHandler(manageLibraryModel_PropertyChanged);
                    }
                    ClearAllBindings();
                    ClearLibraryBindings();
                    ClearFolderBindings();

                    // Ends the registration made in View_Load, after the bindings have been
                    // cleared.
                    if (this._presenter != null)
                    {
                        this._presenter.UnregisterView();
                    }

                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose(disposing);
            }
            catch { }
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageLibrary));
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn7 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn8 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn9 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn10 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewCheckBoxColumn gridViewCheckBoxColumn8 = new Telerik.WinControls.UI.GridViewCheckBoxColumn();
            Telerik.WinControls.UI.GridViewImageColumn gridViewImageColumn16 = new Telerik.WinControls.UI.GridViewImageColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn16 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewImageColumn gridViewImageColumn17 = new Telerik.WinControls.UI.GridViewImageColumn();
            Telerik.WinControls.UI.GridViewCheckBoxColumn gridViewCheckBoxColumn9 = new Telerik.WinControls.UI.GridViewCheckBoxColumn();
            Telerik.WinControls.Data.SortDescriptor sortDescriptor1 = new Telerik.WinControls.Data.SortDescriptor();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn17 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn18 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewImageColumn gridViewImageColumn18 = new Telerik.WinControls.UI.GridViewImageColumn();
            Telerik.WinControls.UI.GridViewImageColumn gridViewImageColumn19 = new Telerik.WinControls.UI.GridViewImageColumn();
            Telerik.WinControls.UI.GridViewCheckBoxColumn gridViewCheckBoxColumn10 = new Telerik.WinControls.UI.GridViewCheckBoxColumn();
            Telerik.WinControls.Data.SortDescriptor sortDescriptor2 = new Telerik.WinControls.Data.SortDescriptor();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn19 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn20 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewImageColumn gridViewImageColumn20 = new Telerik.WinControls.UI.GridViewImageColumn();
            Telerik.WinControls.UI.GridViewImageColumn gridViewImageColumn21 = new Telerik.WinControls.UI.GridViewImageColumn();
            Telerik.WinControls.UI.GridViewCheckBoxColumn gridViewCheckBoxColumn11 = new Telerik.WinControls.UI.GridViewCheckBoxColumn();
            Telerik.WinControls.Data.SortDescriptor sortDescriptor3 = new Telerik.WinControls.Data.SortDescriptor();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn11 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn12 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewImageColumn gridViewImageColumn22 = new Telerik.WinControls.UI.GridViewImageColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn21 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewImageColumn gridViewImageColumn23 = new Telerik.WinControls.UI.GridViewImageColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn22 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewImageColumn gridViewImageColumn24 = new Telerik.WinControls.UI.GridViewImageColumn();
            Telerik.WinControls.UI.GridViewCheckBoxColumn gridViewCheckBoxColumn12 = new Telerik.WinControls.UI.GridViewCheckBoxColumn();
            Telerik.WinControls.Data.SortDescriptor sortDescriptor4 = new Telerik.WinControls.Data.SortDescriptor();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn23 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn24 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewImageColumn gridViewImageColumn25 = new Telerik.WinControls.UI.GridViewImageColumn();
            Telerik.WinControls.UI.GridViewImageColumn gridViewImageColumn26 = new Telerik.WinControls.UI.GridViewImageColumn();
            Telerik.WinControls.UI.GridViewCheckBoxColumn gridViewCheckBoxColumn13 = new Telerik.WinControls.UI.GridViewCheckBoxColumn();
            Telerik.WinControls.Data.SortDescriptor sortDescriptor5 = new Telerik.WinControls.Data.SortDescriptor();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn25 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn26 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewImageColumn gridViewImageColumn27 = new Telerik.WinControls.UI.GridViewImageColumn();
            Telerik.WinControls.UI.GridViewImageColumn gridViewImageColumn28 = new Telerik.WinControls.UI.GridViewImageColumn();
            Telerik.WinControls.UI.GridViewCheckBoxColumn gridViewCheckBoxColumn14 = new Telerik.WinControls.UI.GridViewCheckBoxColumn();
            Telerik.WinControls.Data.SortDescriptor sortDescriptor6 = new Telerik.WinControls.Data.SortDescriptor();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn27 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn28 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewImageColumn gridViewImageColumn29 = new Telerik.WinControls.UI.GridViewImageColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn29 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn30 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewImageColumn gridViewImageColumn30 = new Telerik.WinControls.UI.GridViewImageColumn();
            this.splitContainerUsers = new System.Windows.Forms.SplitContainer();
            this.grdUsers = new Almevan.Shared.UI.CxGridView();
            this.tabControlUserProperties = new Almevan.Shared.UI.TabControl();
            this.tabPageUserMemberOf = new Almevan.Shared.UI.TabPage();
            this.grdUserMemberOf = new Almevan.Shared.UI.CxGridView();
            this.tabPageUserPermissions = new Almevan.Shared.UI.TabPage();
            this.grdUserPermissions = new Almevan.Shared.UI.CxGridView();
            this.tabPageUserNotifications = new Almevan.Shared.UI.TabPage();
            this.grdUserNotifications = new Almevan.Shared.UI.CxGridView();
            this.splitContainerGroups = new System.Windows.Forms.SplitContainer();
            this.grdGroups = new Almevan.Shared.UI.CxGridView();
            this.tabControlGroupProperties = new Almevan.Shared.UI.TabControl();
            this.tabPageGroupMembers = new Almevan.Shared.UI.TabPage();
            this.grdGroupMembers = new Almevan.Shared.UI.CxGridView();
            this.tabPageGroupMemberOf = new Almevan.Shared.UI.TabPage();
            this.grdGroupMemberOf = new Almevan.Shared.UI.CxGridView();
            this.tabPageGroupPermissions = new Almevan.Shared.UI.TabPage();
            this.grdGroupPermissions = new Almevan.Shared.UI.CxGridView();
            this.tabPageGroupNotifications = new Almevan.Shared.UI.TabPage();
            this.grdGroupNotifications = new Almevan.Shared.UI.CxGridView();
            this.tabControl = new Almevan.Shared.UI.TabControl();
            this.tabPageGeneral = new Almevan.Shared.UI.TabPage();
            this.aboutControl = new Almevan.Shared.UI.AboutControl();
            this.tabPageUsers = new Almevan.Shared.UI.TabPage();
            this.labelUsersTabDescription = new System.Windows.Forms.Label();
            this.tabPageGroups = new Almevan.Shared.UI.TabPage();
            this.labelGroupsTabDescription = new System.Windows.Forms.Label();
            this.tabPagePermissions = new Almevan.Shared.UI.TabPage();
            this.labelSharingTabDescription = new System.Windows.Forms.Label();
            this.grdPermissions = new Almevan.Shared.UI.CxGridView();
            this.tabPageNotifications = new Almevan.Shared.UI.TabPage();
            this.labelNotificationTabDescription = new System.Windows.Forms.Label();
            this.grdNotifications = new Almevan.Shared.UI.CxGridView();
            this.btnCancel = new Almevan.Shared.UI.Button();
            this.btnOk = new Almevan.Shared.UI.Button();
            this.panPermissions = new System.Windows.Forms.Panel();
            this.panNotification = new System.Windows.Forms.Panel();
            this.splitContainerUsers.Panel1.SuspendLayout();
            this.splitContainerUsers.Panel2.SuspendLayout();
            this.splitContainerUsers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdUsers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdUsers.MasterTemplate)).BeginInit();
            this.tabControlUserProperties.SuspendLayout();
            this.tabPageUserMemberOf.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdUserMemberOf)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdUserMemberOf.MasterTemplate)).BeginInit();
            this.tabPageUserPermissions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdUserPermissions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdUserPermissions.MasterTemplate)).BeginInit();
            this.tabPageUserNotifications.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdUserNotifications)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdUserNotifications.MasterTemplate)).BeginInit();
            this.splitContainerGroups.Panel1.SuspendLayout();
            this.splitContainerGroups.Panel2.SuspendLayout();
            this.splitContainerGroups.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdGroups.MasterTemplate)).BeginInit();
            this.tabControlGroupProperties.SuspendLayout();
            this.tabPageGroupMembers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdGroupMembers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdGroupMembers.MasterTemplate)).BeginInit();
            this.tabPageGroupMemberOf.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdGroupMemberOf)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdGroupMemberOf.MasterTemplate)).BeginInit();
            this.tabPageGroupPermissions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdGroupPermissions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdGroupPermissions.MasterTemplate)).BeginInit();
            this.tabPageGroupNotifications.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdGroupNotifications)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdGroupNotifications.MasterTemplate)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.tabPageUsers.SuspendLayout();
            this.tabPageGroups.SuspendLayout();
            this.tabPagePermissions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdPermissions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPermissions.MasterTemplate)).BeginInit();
            this.tabPageNotifications.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdNotifications)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdNotifications.MasterTemplate)).BeginInit();
            this.panPermissions.SuspendLayout();
            this.panNotification.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerUsers
            // 
            resources.ApplyResources(this.splitContainerUsers, "splitContainerUsers");
            this.splitContainerUsers.BackColor = System.Drawing.Color.White;
            this.splitContainerUsers.Name = "splitContainerUsers";
            // 
            // splitContainerUsers.Panel1
            // 
            this.splitContainerUsers.Panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(247)))));
            this.splitContainerUsers.Panel1.Controls.Add(this.grdUsers);
            resources.ApplyResources(this.splitContainerUsers.Panel1, "splitContainerUsers.Panel1");
            // 
            // splitContainerUsers.Panel2
            // 
            this.splitContainerUsers.Panel2.Controls.Add(this.tabControlUserProperties);
            resources.ApplyResources(this.splitContainerUsers.Panel2, "splitContainerUsers.Panel2");
            // 
            // grdUsers
            // 
            resources.ApplyResources(this.grdUsers, "grdUsers");
            this.grdUsers.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdUsers.AllowUserToAddRows = true;
            this.grdUsers.AllowUserToDeleteRows = true;
            this.grdUsers.BackColor = System.Drawing.Color.White;
            // 
            // grdUsers.MasterTemplate
            // 
            this.grdUsers.MasterTemplate.AllowAddNewRow = false;
            this.grdUsers.MasterTemplate.AllowCellContextMenu = false;
            this.grdUsers.MasterTemplate.AllowColumnChooser = false;
            this.grdUsers.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdUsers.MasterTemplate.AllowColumnReorder = false;
            this.grdUsers.MasterTemplate.AllowRowResize = false;
            this.grdUsers.MasterTemplate.AutoGenerateColumns = false;
            this.grdUsers.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewTextBoxColumn7.FieldName = "Email";
            resources.ApplyResources(gridViewTextBoxColumn7, "gridViewTextBoxColumn7");
            gridViewTextBoxColumn7.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn7.MinWidth = 66;
            gridViewTextBoxColumn7.Name = "Email";
            gridViewTextBoxColumn7.Width = 199;
            gridViewTextBoxColumn8.FieldName = "FirstName";
            resources.ApplyResources(gridViewTextBoxColumn8, "gridViewTextBoxColumn8");
            gridViewTextBoxColumn8.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn8.MinWidth = 101;
            gridViewTextBoxColumn8.Name = "FirstName";
            gridViewTextBoxColumn8.Width = 128;
            gridViewTextBoxColumn9.FieldName = "LastName";
            resources.ApplyResources(gridViewTextBoxColumn9, "gridViewTextBoxColumn9");
            gridViewTextBoxColumn9.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn9.MinWidth = 96;
            gridViewTextBoxColumn9.Name = "LastName";
            gridViewTextBoxColumn9.Width = 128;
            gridViewTextBoxColumn10.FieldName = "Organization";
            resources.ApplyResources(gridViewTextBoxColumn10, "gridViewTextBoxColumn10");
            gridViewTextBoxColumn10.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn10.MinWidth = 120;
            gridViewTextBoxColumn10.Name = "Organization";
            gridViewTextBoxColumn10.Width = 165;
            gridViewCheckBoxColumn8.AllowResize = false;
            gridViewCheckBoxColumn8.FieldName = "IsAdministrator";
            resources.ApplyResources(gridViewCheckBoxColumn8, "gridViewCheckBoxColumn8");
            gridViewCheckBoxColumn8.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewCheckBoxColumn8.MaxWidth = 120;
            gridViewCheckBoxColumn8.MinWidth = 120;
            gridViewCheckBoxColumn8.Name = "IsAdministrator";
            gridViewCheckBoxColumn8.Width = 120;
            gridViewImageColumn16.AllowResize = false;
            gridViewImageColumn16.AllowSort = false;
            resources.ApplyResources(gridViewImageColumn16, "gridViewImageColumn16");
            gridViewImageColumn16.MaxWidth = 18;
            gridViewImageColumn16.MinWidth = 18;
            gridViewImageColumn16.Name = "Delete";
            gridViewImageColumn16.Width = 18;
            this.grdUsers.MasterTemplate.Columns.Add(gridViewTextBoxColumn7);
            this.grdUsers.MasterTemplate.Columns.Add(gridViewTextBoxColumn8);
            this.grdUsers.MasterTemplate.Columns.Add(gridViewTextBoxColumn9);
            this.grdUsers.MasterTemplate.Columns.Add(gridViewTextBoxColumn10);
            this.grdUsers.MasterTemplate.Columns.Add(gridViewCheckBoxColumn8);
            this.grdUsers.MasterTemplate.Columns.Add(gridViewImageColumn16);
            this.grdUsers.MasterTemplate.EnableFiltering = true;
            this.grdUsers.MasterTemplate.ShowFilteringRow = false;
            this.grdUsers.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdUsers.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdUsers.Name = "grdUsers";
            this.grdUsers.RootElement.AccessibleDescription = resources.GetString("grdUsers.RootElement.AccessibleDescription");
            this.grdUsers.RootElement.AccessibleName = resources.GetString("grdUsers.RootElement.AccessibleName");
            this.grdUsers.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("grdUsers.RootElement.Alignment")));
            this.grdUsers.RootElement.AngleTransform = ((float)(resources.GetObject("grdUsers.RootElement.AngleTransform")));
            this.grdUsers.RootElement.FlipText = ((bool)(resources.GetObject("grdUsers.RootElement.FlipText")));
            this.grdUsers.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("grdUsers.RootElement.Margin")));
            this.grdUsers.RootElement.Text = resources.GetString("grdUsers.RootElement.Text");
            this.grdUsers.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("grdUsers.RootElement.TextOrientation")));
            this.grdUsers.ShowHeaderCellButtons = true;
            this.grdUsers.ThemeName = "AlmevanTheme";
            this.grdUsers.AddClick += new System.EventHandler<System.EventArgs>(this.grdUsers_AddClick);
            this.grdUsers.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdUsers_DeleteClick);
            this.grdUsers.RowSelectionChanged += new System.EventHandler<Almevan.Shared.UI.Presentation.RowSelectionChangedEventArgs>(this.grdUsers_RowSelectionChanged);
            // 
            // tabControlUserProperties
            // 
            resources.ApplyResources(this.tabControlUserProperties, "tabControlUserProperties");
            this.tabControlUserProperties.Controls.Add(this.tabPageUserMemberOf);
            this.tabControlUserProperties.Controls.Add(this.tabPageUserPermissions);
            this.tabControlUserProperties.Controls.Add(this.tabPageUserNotifications);
            this.tabControlUserProperties.Name = "tabControlUserProperties";
            this.tabControlUserProperties.SelectedIndex = 0;
            this.tabControlUserProperties.SelectedTab = this.tabPageUserMemberOf;
            this.tabControlUserProperties.SelectedIndexChanged += new System.EventHandler(this.tabControlUserProperties_SelectedIndexChanged);
            // 
            // tabPageUserMemberOf
            // 
            resources.ApplyResources(this.tabPageUserMemberOf, "tabPageUserMemberOf");
            this.tabPageUserMemberOf.BackColor = System.Drawing.Color.White;
            this.tabPageUserMemberOf.Controls.Add(this.grdUserMemberOf);
            this.tabPageUserMemberOf.Displayed = true;
            this.tabPageUserMemberOf.ImageIndex = -1;
            this.tabPageUserMemberOf.IsHighlighted = false;
            this.tabPageUserMemberOf.Name = "tabPageUserMemberOf";
            // 
            // grdUserMemberOf
            // 
            resources.ApplyResources(this.grdUserMemberOf, "grdUserMemberOf");
            this.grdUserMemberOf.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdUserMemberOf.AllowCellReadOnlyStyle = true;
            this.grdUserMemberOf.AllowUserToAddRows = true;
            this.grdUserMemberOf.AllowUserToDeleteRows = true;
            // 
            // grdUserMemberOf.MasterTemplate
            // 
            this.grdUserMemberOf.MasterTemplate.AllowAddNewRow = false;
            this.grdUserMemberOf.MasterTemplate.AllowCellContextMenu = false;
            this.grdUserMemberOf.MasterTemplate.AllowColumnChooser = false;
            this.grdUserMemberOf.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdUserMemberOf.MasterTemplate.AllowColumnReorder = false;
            this.grdUserMemberOf.MasterTemplate.AllowRowResize = false;
            this.grdUserMemberOf.MasterTemplate.AutoGenerateColumns = false;
            this.grdUserMemberOf.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewComboBoxColumn16.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn16.FieldName = "Group";
            resources.ApplyResources(gridViewComboBoxColumn16, "gridViewComboBoxColumn16");
            gridViewComboBoxColumn16.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn16.Name = "Group";
            gridViewComboBoxColumn16.Width = 734;
            gridViewImageColumn17.AllowResize = false;
            gridViewImageColumn17.AllowSort = false;
            resources.ApplyResources(gridViewImageColumn17, "gridViewImageColumn17");
            gridViewImageColumn17.MaxWidth = 18;
            gridViewImageColumn17.MinWidth = 18;
            gridViewImageColumn17.Name = "Delete";
            gridViewImageColumn17.Width = 18;
            gridViewCheckBoxColumn9.FieldName = "IsReadOnly";
            resources.ApplyResources(gridViewCheckBoxColumn9, "gridViewCheckBoxColumn9");
            gridViewCheckBoxColumn9.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewCheckBoxColumn9.IsVisible = false;
            gridViewCheckBoxColumn9.Name = "IsReadOnly";
            gridViewCheckBoxColumn9.ReadOnly = true;
            gridViewCheckBoxColumn9.SortOrder = Telerik.WinControls.UI.RadSortOrder.Descending;
            gridViewCheckBoxColumn9.VisibleInColumnChooser = false;
            this.grdUserMemberOf.MasterTemplate.Columns.Add(gridViewComboBoxColumn16);
            this.grdUserMemberOf.MasterTemplate.Columns.Add(gridViewImageColumn17);
            this.grdUserMemberOf.MasterTemplate.Columns.Add(gridViewCheckBoxColumn9);
            this.grdUserMemberOf.MasterTemplate.EnableGrouping = false;
            this.grdUserMemberOf.MasterTemplate.ShowFilteringRow = false;
            this.grdUserMemberOf.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdUserMemberOf.MasterTemplate.ShowRowHeaderColumn = false;
            sortDescriptor1.Direction = System.ComponentModel.ListSortDirection.Descending;
            sortDescriptor1.PropertyName = "IsReadOnly";
            this.grdUserMemberOf.MasterTemplate.SortDescriptors.AddRange(new Telerik.WinControls.Data.SortDescriptor[] {
            sortDescriptor1});
            this.grdUserMemberOf.Name = "grdUserMemberOf";
            this.grdUserMemberOf.RootElement.AccessibleDescription = resources.GetString("grdUserMemberOf.RootElement.AccessibleDescription");
            this.grdUserMemberOf.RootElement.AccessibleName = resources.GetString("grdUserMemberOf.RootElement.AccessibleName");
            this.grdUserMemberOf.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("grdUserMemberOf.RootElement.Alignment")));
            this.grdUserMemberOf.RootElement.AngleTransform = ((float)(resources.GetObject("grdUserMemberOf.RootElement.AngleTransform")));
            this.grdUserMemberOf.RootElement.FlipText = ((bool)(resources.GetObject("grdUserMemberOf.RootElement.FlipText")));
            this.grdUserMemberOf.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("grdUserMemberOf.RootElement.Margin")));
            this.grdUserMemberOf.RootElement.Text = resources.GetString("grdUserMemberOf.RootElement.Text");
            this.grdUserMemberOf.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("grdUserMemberOf.RootElement.TextOrientation")));
            this.grdUserMemberOf.ShowHeaderCellButtons = true;
            this.grdUserMemberOf.ThemeName = "AlmevanTheme";
            this.grdUserMemberOf.AddClick += new System.EventHandler<System.EventArgs>(this.grdUserMemberOf_AddClick);
            this.grdUserMemberOf.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdUserMemberOf_DeleteClick);
            this.grdUserMemberOf.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdUserMemberOf_DeleteAll_Clicked);
            this.grdUserMemberOf.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdUserMemberOf_CellEditorInitialized);
            // 
            // tabPageUserPermissions
            // 
            resources.ApplyResources(this.tabPageUserPermissions, "tabPageUserPermissions");
            this.tabPageUserPermissions.BackColor = System.Drawing.Color.White;
            this.tabPageUserPermissions.Controls.Add(this.grdUserPermissions);
            this.tabPageUserPermissions.Displayed = true;
            this.tabPageUserPermissions.ImageIndex = -1;
            this.tabPageUserPermissions.IsHighlighted = false;
            this.tabPageUserPermissions.Name = "tabPageUserPermissions";
            // 
            // grdUserPermissions
            // 
            resources.ApplyResources(this.grdUserPermissions, "grdUserPermissions");
            this.grdUserPermissions.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdUserPermissions.AllowCellReadOnlyStyle = true;
            this.grdUserPermissions.AllowUserToAddRows = true;
            this.grdUserPermissions.AllowUserToDeleteRows = true;
            // 
            // grdUserPermissions.MasterTemplate
            // 
            this.grdUserPermissions.MasterTemplate.AllowAddNewRow = false;
            this.grdUserPermissions.MasterTemplate.AllowCellContextMenu = false;
            this.grdUserPermissions.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdUserPermissions.MasterTemplate.AllowColumnReorder = false;
            this.grdUserPermissions.MasterTemplate.AllowRowResize = false;
            this.grdUserPermissions.MasterTemplate.AutoGenerateColumns = false;
            this.grdUserPermissions.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewComboBoxColumn17.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn17.FieldName = "Folder";
            resources.ApplyResources(gridViewComboBoxColumn17, "gridViewComboBoxColumn17");
            gridViewComboBoxColumn17.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn17.MinWidth = 190;
            gridViewComboBoxColumn17.Name = "Folder";
            gridViewComboBoxColumn17.Width = 567;
            gridViewComboBoxColumn18.AllowResize = false;
            gridViewComboBoxColumn18.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn18.FieldName = "Role";
            resources.ApplyResources(gridViewComboBoxColumn18, "gridViewComboBoxColumn18");
            gridViewComboBoxColumn18.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn18.MaxWidth = 150;
            gridViewComboBoxColumn18.MinWidth = 150;
            gridViewComboBoxColumn18.Name = "Role";
            gridViewComboBoxColumn18.Width = 150;
            gridViewImageColumn18.AllowResize = false;
            gridViewImageColumn18.AllowSort = false;
            gridViewImageColumn18.FieldName = "Edit";
            resources.ApplyResources(gridViewImageColumn18, "gridViewImageColumn18");
            gridViewImageColumn18.IsVisible = false;
            gridViewImageColumn18.MaxWidth = 18;
            gridViewImageColumn18.MinWidth = 18;
            gridViewImageColumn18.Name = "Edit";
            gridViewImageColumn18.Width = 18;
            gridViewImageColumn19.AllowResize = false;
            gridViewImageColumn19.AllowSort = false;
            resources.ApplyResources(gridViewImageColumn19, "gridViewImageColumn19");
            gridViewImageColumn19.MaxWidth = 18;
            gridViewImageColumn19.MinWidth = 18;
            gridViewImageColumn19.Name = "Delete";
            gridViewImageColumn19.Width = 18;
            gridViewCheckBoxColumn10.FieldName = "IsReadOnly";
            resources.ApplyResources(gridViewCheckBoxColumn10, "gridViewCheckBoxColumn10");
            gridViewCheckBoxColumn10.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewCheckBoxColumn10.IsVisible = false;
            gridViewCheckBoxColumn10.MinWidth = 70;
            gridViewCheckBoxColumn10.Name = "IsReadOnly";
            gridViewCheckBoxColumn10.SortOrder = Telerik.WinControls.UI.RadSortOrder.Descending;
            gridViewCheckBoxColumn10.VisibleInColumnChooser = false;
            gridViewCheckBoxColumn10.Width = 165;
            this.grdUserPermissions.MasterTemplate.Columns.Add(gridViewComboBoxColumn17);
            this.grdUserPermissions.MasterTemplate.Columns.Add(gridViewComboBoxColumn18);
            this.grdUserPermissions.MasterTemplate.Columns.Add(gridViewImageColumn18);
            this.grdUserPermissions.MasterTemplate.Columns.Add(gridViewImageColumn19);
            this.grdUserPermissions.MasterTemplate.Columns.Add(gridViewCheckBoxColumn10);
            this.grdUserPermissions.MasterTemplate.EnableFiltering = true;
            this.grdUserPermissions.MasterTemplate.ShowFilteringRow = false;
            this.grdUserPermissions.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdUserPermissions.MasterTemplate.ShowRowHeaderColumn = false;
            sortDescriptor2.Direction = System.ComponentModel.ListSortDirection.Descending;
            sortDescriptor2.PropertyName = "IsReadOnly";
            this.grdUserPermissions.MasterTemplate.SortDescriptors.AddRange(new Telerik.WinControls.Data.SortDescriptor[] {
            sortDescriptor2});
            this.grdUserPermissions.Name = "grdUserPermissions";
            this.grdUserPermissions.RootElement.AccessibleDescription = resources.GetString("grdUserPermissions.RootElement.AccessibleDescription");
            this.grdUserPermissions.RootElement.AccessibleName = resources.GetString("grdUserPermissions.RootElement.AccessibleName");
            this.grdUserPermissions.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("grdUserPermissions.RootElement.Alignment")));
            this.grdUserPermissions.RootElement.AngleTransform = ((float)(resources.GetObject("grdUserPermissions.RootElement.AngleTransform")));
            this.grdUserPermissions.RootElement.FlipText = ((bool)(resources.GetObject("grdUserPermissions.RootElement.FlipText")));
            this.grdUserPermissions.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("grdUserPermissions.RootElement.Margin")));
            this.grdUserPermissions.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.grdUserPermissions.RootElement.Text = resources.GetString("grdUserPermissions.RootElement.Text");
            this.grdUserPermissions.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("grdUserPermissions.RootElement.TextOrientation")));
            this.grdUserPermissions.ShowHeaderCellButtons = true;
            this.grdUserPermissions.ThemeName = "AlmevanTheme";
            this.grdUserPermissions.AddClick += new System.EventHandler<System.EventArgs>(this.grdUserPermissions_AddClick);
            this.grdUserPermissions.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdUserPermissions_DeleteClick);
            this.grdUserPermissions.EditClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdUserPermissions_EditClick);
            this.grdUserPermissions.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdUserPermissions_DeleteAll_Clicked);
            this.grdUserPermissions.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdUserPermissions_CellEditorInitialized);
            // 
            // tabPageUserNotifications
            // 
            resources.ApplyResources(this.tabPageUserNotifications, "tabPageUserNotifications");
            this.tabPageUserNotifications.BackColor = System.Drawing.Color.White;
            this.tabPageUserNotifications.Controls.Add(this.grdUserNotifications);
            this.tabPageUserNotifications.Displayed = true;
            this.tabPageUserNotifications.ImageIndex = -1;
            this.tabPageUserNotifications.IsHighlighted = false;
            this.tabPageUserNotifications.Name = "tabPageUserNotifications";
            // 
            // grdUserNotifications
            // 
            resources.ApplyResources(this.grdUserNotifications, "grdUserNotifications");
            this.grdUserNotifications.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdUserNotifications.AllowCellReadOnlyStyle = true;
            this.grdUserNotifications.AllowUserToAddRows = true;
            this.grdUserNotifications.AllowUserToDeleteRows = true;
            // 
            // grdUserNotifications.MasterTemplate
            // 
            this.grdUserNotifications.MasterTemplate.AllowAddNewRow = false;
            this.grdUserNotifications.MasterTemplate.AllowCellContextMenu = false;
            this.grdUserNotifications.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdUserNotifications.MasterTemplate.AllowColumnReorder = false;
            this.grdUserNotifications.MasterTemplate.AllowRowResize = false;
            this.grdUserNotifications.MasterTemplate.AutoGenerateColumns = false;
            this.grdUserNotifications.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewComboBoxColumn19.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn19.FieldName = "Folder";
            resources.ApplyResources(gridViewComboBoxColumn19, "gridViewComboBoxColumn19");
            gridViewComboBoxColumn19.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn19.MinWidth = 190;
            gridViewComboBoxColumn19.Name = "Folder";
            gridViewComboBoxColumn19.Width = 567;
            gridViewComboBoxColumn20.AllowResize = false;
            gridViewComboBoxColumn20.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn20.FieldName = "Alert";
            resources.ApplyResources(gridViewComboBoxColumn20, "gridViewComboBoxColumn20");
            gridViewComboBoxColumn20.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn20.MaxWidth = 150;
            gridViewComboBoxColumn20.MinWidth = 150;
            gridViewComboBoxColumn20.Name = "Alert";
            gridViewComboBoxColumn20.Width = 150;
            gridViewImageColumn20.AllowResize = false;
            gridViewImageColumn20.AllowSort = false;
            resources.ApplyResources(gridViewImageColumn20, "gridViewImageColumn20");
            gridViewImageColumn20.IsVisible = false;
            gridViewImageColumn20.MaxWidth = 18;
            gridViewImageColumn20.MinWidth = 18;
            gridViewImageColumn20.Name = "Edit";
            gridViewImageColumn20.Width = 18;
            gridViewImageColumn21.AllowResize = false;
            gridViewImageColumn21.AllowSort = false;
            resources.ApplyResources(gridViewImageColumn21, "gridViewImageColumn21");
            gridViewImageColumn21.MaxWidth = 18;
            gridViewImageColumn21.MinWidth = 18;
            gridViewImageColumn21.Name = "Delete";
            gridViewImageColumn21.Width = 18;
            gridViewCheckBoxColumn11.FieldName = "IsReadOnly";
            resources.ApplyResources(gridViewCheckBoxColumn11, "gridViewCheckBoxColumn11");
            gridViewCheckBoxColumn11.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewCheckBoxColumn11.IsVisible = false;
            gridViewCheckBoxColumn11.Name = "IsReadOnly";
            gridViewCheckBoxColumn11.ReadOnly = true;
            gridViewCheckBoxColumn11.SortOrder = Telerik.WinControls.UI.RadSortOrder.Descending;
            gridViewCheckBoxColumn11.VisibleInColumnChooser = false;
            gridViewCheckBoxColumn11.Width = 46;
            this.grdUserNotifications.MasterTemplate.Columns.Add(gridViewComboBoxColumn19);
            this.grdUserNotifications.MasterTemplate.Columns.Add(gridViewComboBoxColumn20);
            this.grdUserNotifications.MasterTemplate.Columns.Add(gridViewImageColumn20);
            this.grdUserNotifications.MasterTemplate.Columns.Add(gridViewImageColumn21);
            this.grdUserNotifications.MasterTemplate.Columns.Add(gridViewCheckBoxColumn11);
            this.grdUserNotifications.MasterTemplate.EnableFiltering = true;
            this.grdUserNotifications.MasterTemplate.ShowFilteringRow = false;
            this.grdUserNotifications.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdUserNotifications.MasterTemplate.ShowRowHeaderColumn = false;
            sortDescriptor3.Direction = System.ComponentModel.ListSortDirection.Descending;
            sortDescriptor3.PropertyName = "IsReadOnly";
            this.grdUserNotifications.MasterTemplate.SortDescriptors.AddRange(new Telerik.WinControls.Data.SortDescriptor[] {
            sortDescriptor3});
            this.grdUserNotifications.Name = "grdUserNotifications";
            this.grdUserNotifications.RootElement.AccessibleDescription = resources.GetString("grdUserNotifications.RootElement.AccessibleDescription");
            this.grdUserNotifications.RootElement.AccessibleName = resources.GetString("grdUserNotifications.RootElement.AccessibleName");
            this.grdUserNotifications.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("grdUserNotifications.RootElement.Alignment")));
            this.grdUserNotifications.RootElement.AngleTransform = ((float)(resources.GetObject("grdUserNotifications.RootElement.AngleTransform")));
            this.grdUserNotifications.RootElement.FlipText = ((bool)(resources.GetObject("grdUserNotifications.RootElement.FlipText")));
            this.grdUserNotifications.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("grdUserNotifications.RootElement.Margin")));
            this.grdUserNotifications.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.grdUserNotifications.RootElement.Text = resources.GetString("grdUserNotifications.RootElement.Text");
            this.grdUserNotifications.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("grdUserNotifications.RootElement.TextOrientation")));
            this.grdUserNotifications.ShowHeaderCellButtons = true;
            this.grdUserNotifications.ThemeName = "AlmevanTheme";
            this.grdUserNotifications.AddClick += new System.EventHandler<System.EventArgs>(this.grdUserNotifications_AddClick);
            this.grdUserNotifications.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdUserNotifications_DeleteClick);
            this.grdUserNotifications.EditClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdUserNotifications_EditClick);
            this.grdUserNotifications.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdUserNotifications_DeleteAll_Clicked);
            this.grdUserNotifications.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdUserNotifications_CellEditorInitialized);
            // 
            // splitContainerGroups
            // 
            resources.ApplyResources(this.splitContainerGroups, "splitContainerGroups");
            this.splitContainerGroups.BackColor = System.Drawing.Color.White;
            this.splitContainerGroups.Name = "splitContainerGroups";
            // 
            // splitContainerGroups.Panel1
            // 
            this.splitContainerGroups.Panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(247)))));
            this.splitContainerGroups.Panel1.Controls.Add(this.grdGroups);
            resources.ApplyResources(this.splitContainerGroups.Panel1, "splitContainerGroups.Panel1");
            // 
            // splitContainerGroups.Panel2
            // 
            this.splitContainerGroups.Panel2.Controls.Add(this.tabControlGroupProperties);
            resources.ApplyResources(this.splitContainerGroups.Panel2, "splitContainerGroups.Panel2");
            // 
            // grdGroups
            // 
            resources.ApplyResources(this.grdGroups, "grdGroups");
            this.grdGroups.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdGroups.AllowUserToAddRows = true;
            this.grdGroups.AllowUserToDeleteRows = true;
            this.grdGroups.BackColor = System.Drawing.Color.White;
            // 
            // grdGroups.MasterTemplate
            // 
            this.grdGroups.MasterTemplate.AllowAddNewRow = false;
            this.grdGroups.MasterTemplate.AllowCellContextMenu = false;
            this.grdGroups.MasterTemplate.AllowColumnChooser = false;
            this.grdGroups.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdGroups.MasterTemplate.AllowColumnReorder = false;
            this.grdGroups.MasterTemplate.AllowRowResize = false;
            this.grdGroups.MasterTemplate.AutoGenerateColumns = false;
            this.grdGroups.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewTextBoxColumn11.FieldName = "Name";
            resources.ApplyResources(gridViewTextBoxColumn11, "gridViewTextBoxColumn11");
            gridViewTextBoxColumn11.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn11.MinWidth = 109;
            gridViewTextBoxColumn11.Name = "Name";
            gridViewTextBoxColumn11.Width = 260;
            gridViewTextBoxColumn12.FieldName = "Description";
            resources.ApplyResources(gridViewTextBoxColumn12, "gridViewTextBoxColumn12");
            gridViewTextBoxColumn12.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn12.MinWidth = 110;
            gridViewTextBoxColumn12.Name = "Description";
            gridViewTextBoxColumn12.Width = 475;
            gridViewImageColumn22.AllowResize = false;
            gridViewImageColumn22.AllowSort = false;
            resources.ApplyResources(gridViewImageColumn22, "gridViewImageColumn22");
            gridViewImageColumn22.MaxWidth = 18;
            gridViewImageColumn22.MinWidth = 18;
            gridViewImageColumn22.Name = "Delete";
            gridViewImageColumn22.Width = 18;
            this.grdGroups.MasterTemplate.Columns.Add(gridViewTextBoxColumn11);
            this.grdGroups.MasterTemplate.Columns.Add(gridViewTextBoxColumn12);
            this.grdGroups.MasterTemplate.Columns.Add(gridViewImageColumn22);
            this.grdGroups.MasterTemplate.EnableGrouping = false;
            this.grdGroups.MasterTemplate.ShowFilteringRow = false;
            this.grdGroups.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdGroups.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdGroups.Name = "grdGroups";
            this.grdGroups.RootElement.AccessibleDescription = resources.GetString("grdGroups.RootElement.AccessibleDescription");
            this.grdGroups.RootElement.AccessibleName = resources.GetString("grdGroups.RootElement.AccessibleName");
            this.grdGroups.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("grdGroups.RootElement.Alignment")));
            this.grdGroups.RootElement.AngleTransform = ((float)(resources.GetObject("grdGroups.RootElement.AngleTransform")));
            this.grdGroups.RootElement.FlipText = ((bool)(resources.GetObject("grdGroups.RootElement.FlipText")));
            this.grdGroups.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("grdGroups.RootElement.Margin")));
            this.grdGroups.RootElement.Text = resources.GetString("grdGroups.RootElement.Text");
            this.grdGroups.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("grdGroups.RootElement.TextOrientation")));
            this.grdGroups.ShowHeaderCellButtons = true;
            this.grdGroups.ThemeName = "AlmevanTheme";
            this.grdGroups.AddClick += new System.EventHandler<System.EventArgs>(this.grdGroups_AddClick);
            this.grdGroups.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdGroups_DeleteClick);
            this.grdGroups.RowSelectionChanged += new System.EventHandler<Almevan.Shared.UI.Presentation.RowSelectionChangedEventArgs>(this.grdGroups_RowSelectionChanged);
            this.grdGroups.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdGroups_DeleteAll_Clicked);
            // 
            // tabControlGroupProperties
            // 
            resources.ApplyResources(this.tabControlGroupProperties, "tabControlGroupProperties");
            this.tabControlGroupProperties.Controls.Add(this.tabPageGroupMembers);
            this.tabControlGroupProperties.Controls.Add(this.tabPageGroupMemberOf);
            this.tabControlGroupProperties.Controls.Add(this.tabPageGroupPermissions);
            this.tabControlGroupProperties.Controls.Add(this.tabPageGroupNotifications);
            this.tabControlGroupProperties.Name = "tabControlGroupProperties";
            this.tabControlGroupProperties.SelectedIndex = 0;
            this.tabControlGroupProperties.SelectedTab = this.tabPageGroupMembers;
            this.tabControlGroupProperties.SelectedIndexChanged += new System.EventHandler(this.tabControlGroupProperties_SelectedIndexChanged);
            // 
            // tabPageGroupMembers
            // 
            resources.ApplyResources(this.tabPageGroupMembers, "tabPageGroupMembers");
            this.tabPageGroupMembers.BackColor = System.Drawing.Color.White;
            this.tabPageGroupMembers.Controls.Add(this.grdGroupMembers);
            this.tabPageGroupMembers.Displayed = true;
            this.tabPageGroupMembers.ImageIndex = -1;
            this.tabPageGroupMembers.IsHighlighted = false;
            this.tabPageGroupMembers.Name = "tabPageGroupMembers";
            // 
            // grdGroupMembers
            // 
            resources.ApplyResources(this.grdGroupMembers, "grdGroupMembers");
            this.grdGroupMembers.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdGroupMembers.AllowUserToAddRows = true;
            this.grdGroupMembers.AllowUserToDeleteRows = true;
            // 
            // grdGroupMembers.MasterTemplate
            // 
            this.grdGroupMembers.MasterTemplate.AllowAddNewRow = false;
            this.grdGroupMembers.MasterTemplate.AllowCellContextMenu = false;
            this.grdGroupMembers.MasterTemplate.AllowColumnChooser = false;
            this.grdGroupMembers.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdGroupMembers.MasterTemplate.AllowColumnReorder = false;
            this.grdGroupMembers.MasterTemplate.AllowRowResize = false;
            this.grdGroupMembers.MasterTemplate.AutoGenerateColumns = false;
            this.grdGroupMembers.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewComboBoxColumn21.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn21.FieldName = "Member";
            resources.ApplyResources(gridViewComboBoxColumn21, "gridViewComboBoxColumn21");
            gridViewComboBoxColumn21.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn21.Name = "Member";
            gridViewComboBoxColumn21.Width = 734;
            gridViewImageColumn23.AllowResize = false;
            gridViewImageColumn23.AllowSort = false;
            resources.ApplyResources(gridViewImageColumn23, "gridViewImageColumn23");
            gridViewImageColumn23.MaxWidth = 18;
            gridViewImageColumn23.MinWidth = 18;
            gridViewImageColumn23.Name = "Delete";
            gridViewImageColumn23.Width = 18;
            this.grdGroupMembers.MasterTemplate.Columns.Add(gridViewComboBoxColumn21);
            this.grdGroupMembers.MasterTemplate.Columns.Add(gridViewImageColumn23);
            this.grdGroupMembers.MasterTemplate.EnableGrouping = false;
            this.grdGroupMembers.MasterTemplate.ShowFilteringRow = false;
            this.grdGroupMembers.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdGroupMembers.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdGroupMembers.Name = "grdGroupMembers";
            this.grdGroupMembers.RootElement.AccessibleDescription = resources.GetString("grdGroupMembers.RootElement.AccessibleDescription");
            this.grdGroupMembers.RootElement.AccessibleName = resources.GetString("grdGroupMembers.RootElement.AccessibleName");
            this.grdGroupMembers.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("grdGroupMembers.RootElement.Alignment")));
            this.grdGroupMembers.RootElement.AngleTransform = ((float)(resources.GetObject("grdGroupMembers.RootElement.AngleTransform")));
            this.grdGroupMembers.RootElement.FlipText = ((bool)(resources.GetObject("grdGroupMembers.RootElement.FlipText")));
            this.grdGroupMembers.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("grdGroupMembers.RootElement.Margin")));
            this.grdGroupMembers.RootElement.Text = resources.GetString("grdGroupMembers.RootElement.Text");
            this.grdGroupMembers.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("grdGroupMembers.RootElement.TextOrientation")));
            this.grdGroupMembers.ShowHeaderCellButtons = true;
            this.grdGroupMembers.ThemeName = "AlmevanTheme";
            this.grdGroupMembers.AddClick += new System.EventHandler<System.EventArgs>(this.grdGroupMembers_AddClick);
            this.grdGroupMembers.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdGroupMembers_DeleteClick);
            this.grdGroupMembers.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdGroupMembers_DeleteAll_Clicked);
            this.grdGroupMembers.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdGroupMembers_CellEditorInitialized);
            // 
            // tabPageGroupMemberOf
            // 
            resources.ApplyResources(this.tabPageGroupMemberOf, "tabPageGroupMemberOf");
            this.tabPageGroupMemberOf.BackColor = System.Drawing.Color.White;
            this.tabPageGroupMemberOf.Controls.Add(this.grdGroupMemberOf);
            this.tabPageGroupMemberOf.Displayed = true;
            this.tabPageGroupMemberOf.ImageIndex = -1;
            this.tabPageGroupMemberOf.IsHighlighted = false;
            this.tabPageGroupMemberOf.Name = "tabPageGroupMemberOf";
            // 
            // grdGroupMemberOf
            // 
            resources.ApplyResources(this.grdGroupMemberOf, "grdGroupMemberOf");
            this.grdGroupMemberOf.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdGroupMemberOf.AllowCellReadOnlyStyle = true;
            this.grdGroupMemberOf.AllowUserToAddRows = true;
            this.grdGroupMemberOf.AllowUserToDeleteRows = true;
            // 
            // grdGroupMemberOf.MasterTemplate
            // 
            this.grdGroupMemberOf.MasterTemplate.AllowAddNewRow = false;
            this.grdGroupMemberOf.MasterTemplate.AllowCellContextMenu = false;
            this.grdGroupMemberOf.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdGroupMemberOf.MasterTemplate.AllowColumnReorder = false;
            this.grdGroupMemberOf.MasterTemplate.AllowRowResize = false;
            this.grdGroupMemberOf.MasterTemplate.AutoGenerateColumns = false;
            this.grdGroupMemberOf.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewComboBoxColumn22.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn22.FieldName = "Group";
            resources.ApplyResources(gridViewComboBoxColumn22, "gridViewComboBoxColumn22");
            gridViewComboBoxColumn22.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn22.MinWidth = 109;
            gridViewComboBoxColumn22.Name = "Group";
            gridViewComboBoxColumn22.Width = 716;
            gridViewImageColumn24.AllowResize = false;
            gridViewImageColumn24.AllowSort = false;
            resources.ApplyResources(gridViewImageColumn24, "gridViewImageColumn24");
            gridViewImageColumn24.MaxWidth = 18;
            gridViewImageColumn24.MinWidth = 18;
            gridViewImageColumn24.Name = "Delete";
            gridViewImageColumn24.Width = 18;
            gridViewCheckBoxColumn12.FieldName = "IsReadOnly";
            resources.ApplyResources(gridViewCheckBoxColumn12, "gridViewCheckBoxColumn12");
            gridViewCheckBoxColumn12.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewCheckBoxColumn12.IsVisible = false;
            gridViewCheckBoxColumn12.Name = "IsReadOnly";
            gridViewCheckBoxColumn12.ReadOnly = true;
            gridViewCheckBoxColumn12.SortOrder = Telerik.WinControls.UI.RadSortOrder.Descending;
            gridViewCheckBoxColumn12.VisibleInColumnChooser = false;
            gridViewCheckBoxColumn12.Width = 47;
            this.grdGroupMemberOf.MasterTemplate.Columns.Add(gridViewComboBoxColumn22);
            this.grdGroupMemberOf.MasterTemplate.Columns.Add(gridViewImageColumn24);
            this.grdGroupMemberOf.MasterTemplate.Columns.Add(gridViewCheckBoxColumn12);
            this.grdGroupMemberOf.MasterTemplate.EnableGrouping = false;
            this.grdGroupMemberOf.MasterTemplate.ShowFilteringRow = false;
            this.grdGroupMemberOf.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdGroupMemberOf.MasterTemplate.ShowRowHeaderColumn = false;
            sortDescriptor4.Direction = System.ComponentModel.ListSortDirection.Descending;
            sortDescriptor4.PropertyName = "IsReadOnly";
            this.grdGroupMemberOf.MasterTemplate.SortDescriptors.AddRange(new Telerik.WinControls.Data.SortDescriptor[] {
            sortDescriptor4});
            this.grdGroupMemberOf.Name = "grdGroupMemberOf";
            this.grdGroupMemberOf.ShowHeaderCellButtons = true;
            this.grdGroupMemberOf.ThemeName = "AlmevanTheme";
            this.grdGroupMemberOf.AddClick += new System.EventHandler<System.EventArgs>(this.grdGroupMemberOf_AddClick);
            this.grdGroupMemberOf.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdGroupMemberOf_DeleteClick);
            this.grdGroupMemberOf.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdGroupMemberOf_DeleteAll_Clicked);
            this.grdGroupMemberOf.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdGroupMemberOf_CellEditorInitialized);
            this.grdGroupMemberOf.GroupSummaryEvaluate += new Telerik.WinControls.UI.GroupSummaryEvaluateEventHandler(this.grdGroupMemberOf_GroupSummaryEvaluate);
            // 
            // tabPageGroupPermissions
            // 
            resources.ApplyResources(this.tabPageGroupPermissions, "tabPageGroupPermissions");
            this.tabPageGroupPermissions.BackColor = System.Drawing.Color.White;
            this.tabPageGroupPermissions.Controls.Add(this.grdGroupPermissions);
            this.tabPageGroupPermissions.Displayed = true;
            this.tabPageGroupPermissions.ImageIndex = -1;
            this.tabPageGroupPermissions.IsHighlighted = false;
            this.tabPageGroupPermissions.Name = "tabPageGroupPermissions";
            // 
            // grdGroupPermissions
            // 
            resources.ApplyResources(this.grdGroupPermissions, "grdGroupPermissions");
            this.grdGroupPermissions.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdGroupPermissions.AllowCellReadOnlyStyle = true;
            this.grdGroupPermissions.AllowUserToAddRows = true;
            this.grdGroupPermissions.AllowUserToDeleteRows = true;
            // 
            // grdGroupPermissions.MasterTemplate
            // 
            this.grdGroupPermissions.MasterTemplate.AllowAddNewRow = false;
            this.grdGroupPermissions.MasterTemplate.AllowCellContextMenu = false;
            this.grdGroupPermissions.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdGroupPermissions.MasterTemplate.AllowColumnReorder = false;
            this.grdGroupPermissions.MasterTemplate.AllowRowResize = false;
            this.grdGroupPermissions.MasterTemplate.AutoGenerateColumns = false;
            this.grdGroupPermissions.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewComboBoxColumn23.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn23.FieldName = "Folder";
            resources.ApplyResources(gridViewComboBoxColumn23, "gridViewComboBoxColumn23");
            gridViewComboBoxColumn23.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn23.MinWidth = 190;
            gridViewComboBoxColumn23.Name = "Folder";
            gridViewComboBoxColumn23.Width = 567;
            gridViewComboBoxColumn24.AllowResize = false;
            gridViewComboBoxColumn24.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn24.FieldName = "Role";
            resources.ApplyResources(gridViewComboBoxColumn24, "gridViewComboBoxColumn24");
            gridViewComboBoxColumn24.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn24.MaxWidth = 150;
            gridViewComboBoxColumn24.MinWidth = 150;
            gridViewComboBoxColumn24.Name = "Role";
            gridViewComboBoxColumn24.Width = 150;
            resources.ApplyResources(gridViewImageColumn25, "gridViewImageColumn25");
            gridViewImageColumn25.IsVisible = false;
            gridViewImageColumn25.MaxWidth = 18;
            gridViewImageColumn25.MinWidth = 18;
            gridViewImageColumn25.Name = "Edit";
            gridViewImageColumn25.Width = 18;
            gridViewImageColumn26.AllowResize = false;
            gridViewImageColumn26.AllowSort = false;
            resources.ApplyResources(gridViewImageColumn26, "gridViewImageColumn26");
            gridViewImageColumn26.MaxWidth = 18;
            gridViewImageColumn26.MinWidth = 18;
            gridViewImageColumn26.Name = "Delete";
            gridViewImageColumn26.Width = 18;
            gridViewCheckBoxColumn13.FieldName = "IsReadOnly";
            resources.ApplyResources(gridViewCheckBoxColumn13, "gridViewCheckBoxColumn13");
            gridViewCheckBoxColumn13.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewCheckBoxColumn13.IsVisible = false;
            gridViewCheckBoxColumn13.Name = "IsReadOnly";
            gridViewCheckBoxColumn13.SortOrder = Telerik.WinControls.UI.RadSortOrder.Descending;
            gridViewCheckBoxColumn13.VisibleInColumnChooser = false;
            gridViewCheckBoxColumn13.Width = 46;
            this.grdGroupPermissions.MasterTemplate.Columns.Add(gridViewComboBoxColumn23);
            this.grdGroupPermissions.MasterTemplate.Columns.Add(gridViewComboBoxColumn24);
            this.grdGroupPermissions.MasterTemplate.Columns.Add(gridViewImageColumn25);
            this.grdGroupPermissions.MasterTemplate.Columns.Add(gridViewImageColumn26);
            this.grdGroupPermissions.MasterTemplate.Columns.Add(gridViewCheckBoxColumn13);
            this.grdGroupPermissions.MasterTemplate.EnableFiltering = true;
            this.grdGroupPermissions.MasterTemplate.ShowFilteringRow = false;
            this.grdGroupPermissions.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdGroupPermissions.MasterTemplate.ShowRowHeaderColumn = false;
            sortDescriptor5.Direction = System.ComponentModel.ListSortDirection.Descending;
            sortDescriptor5.PropertyName = "IsReadOnly";
            this.grdGroupPermissions.MasterTemplate.SortDescriptors.AddRange(new Telerik.WinControls.Data.SortDescriptor[] {
            sortDescriptor5});
            this.grdGroupPermissions.Name = "grdGroupPermissions";
            this.grdGroupPermissions.RootElement.AccessibleDescription = resources.GetString("grdGroupPermissions.RootElement.AccessibleDescription");
            this.grdGroupPermissions.RootElement.AccessibleName = resources.GetString("grdGroupPermissions.RootElement.AccessibleName");
            this.grdGroupPermissions.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("grdGroupPermissions.RootElement.Alignment")));
            this.grdGroupPermissions.RootElement.AngleTransform = ((float)(resources.GetObject("grdGroupPermissions.RootElement.AngleTransform")));
            this.grdGroupPermissions.RootElement.FlipText = ((bool)(resources.GetObject("grdGroupPermissions.RootElement.FlipText")));
            this.grdGroupPermissions.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("grdGroupPermissions.RootElement.Margin")));
            this.grdGroupPermissions.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.grdGroupPermissions.RootElement.Text = resources.GetString("grdGroupPermissions.RootElement.Text");
            this.grdGroupPermissions.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("grdGroupPermissions.RootElement.TextOrientation")));
            this.grdGroupPermissions.ShowHeaderCellButtons = true;
            this.grdGroupPermissions.ThemeName = "AlmevanTheme";
            this.grdGroupPermissions.AddClick += new System.EventHandler<System.EventArgs>(this.grdGroupPermissions_AddClick);
            this.grdGroupPermissions.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdGroupPermissions_DeleteClick);
            this.grdGroupPermissions.EditClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdGroupPermissions_EditClick);
            this.grdGroupPermissions.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdGroupPermissions_DeleteAll_Clicked);
            this.grdGroupPermissions.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdGroupPermissions_CellEditorInitialized);
            // 
            // tabPageGroupNotifications
            // 
            resources.ApplyResources(this.tabPageGroupNotifications, "tabPageGroupNotifications");
            this.tabPageGroupNotifications.BackColor = System.Drawing.Color.White;
            this.tabPageGroupNotifications.Controls.Add(this.grdGroupNotifications);
            this.tabPageGroupNotifications.Displayed = true;
            this.tabPageGroupNotifications.ImageIndex = -1;
            this.tabPageGroupNotifications.IsHighlighted = false;
            this.tabPageGroupNotifications.Name = "tabPageGroupNotifications";
            // 
            // grdGroupNotifications
            // 
            resources.ApplyResources(this.grdGroupNotifications, "grdGroupNotifications");
            this.grdGroupNotifications.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdGroupNotifications.AllowCellReadOnlyStyle = true;
            this.grdGroupNotifications.AllowUserToAddRows = true;
            this.grdGroupNotifications.AllowUserToDeleteRows = true;
            // 
            // grdGroupNotifications.MasterTemplate
            // 
            this.grdGroupNotifications.MasterTemplate.AllowAddNewRow = false;
            this.grdGroupNotifications.MasterTemplate.AllowCellContextMenu = false;
            this.grdGroupNotifications.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdGroupNotifications.MasterTemplate.AllowColumnReorder = false;
            this.grdGroupNotifications.MasterTemplate.AllowRowResize = false;
            this.grdGroupNotifications.MasterTemplate.AutoGenerateColumns = false;
            this.grdGroupNotifications.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewComboBoxColumn25.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn25.FieldName = "Folder";
            resources.ApplyResources(gridViewComboBoxColumn25, "gridViewComboBoxColumn25");
            gridViewComboBoxColumn25.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn25.MinWidth = 190;
            gridViewComboBoxColumn25.Name = "Folder";
            gridViewComboBoxColumn25.Width = 567;
            gridViewComboBoxColumn26.AllowResize = false;
            gridViewComboBoxColumn26.FieldName = "Alert";
            resources.ApplyResources(gridViewComboBoxColumn26, "gridViewComboBoxColumn26");
            gridViewComboBoxColumn26.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn26.MaxWidth = 150;
            gridViewComboBoxColumn26.MinWidth = 150;
            gridViewComboBoxColumn26.Name = "Alert";
            gridViewComboBoxColumn26.Width = 150;
            gridViewImageColumn27.AllowResize = false;
            gridViewImageColumn27.AllowSort = false;
            resources.ApplyResources(gridViewImageColumn27, "gridViewImageColumn27");
            gridViewImageColumn27.IsVisible = false;
            gridViewImageColumn27.MaxWidth = 18;
            gridViewImageColumn27.MinWidth = 18;
            gridViewImageColumn27.Name = "Edit";
            gridViewImageColumn27.Width = 18;
            gridViewImageColumn28.AllowResize = false;
            gridViewImageColumn28.AllowSort = false;
            resources.ApplyResources(gridViewImageColumn28, "gridViewImageColumn28");
            gridViewImageColumn28.MaxWidth = 18;
            gridViewImageColumn28.MinWidth = 18;
            gridViewImageColumn28.Name = "Delete";
            gridViewImageColumn28.Width = 18;
            gridViewCheckBoxColumn14.FieldName = "IsReadOnly";
            resources.ApplyResources(gridViewCheckBoxColumn14, "gridViewCheckBoxColumn14");
            gridViewCheckBoxColumn14.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewCheckBoxColumn14.IsVisible = false;
            gridViewCheckBoxColumn14.Name = "IsReadOnly";
            gridViewCheckBoxColumn14.ReadOnly = true;
            gridViewCheckBoxColumn14.SortOrder = Telerik.WinControls.UI.RadSortOrder.Descending;
            gridViewCheckBoxColumn14.VisibleInColumnChooser = false;
            gridViewCheckBoxColumn14.Width = 46;
            this.grdGroupNotifications.MasterTemplate.Columns.Add(gridViewComboBoxColumn25);
            this.grdGroupNotifications.MasterTemplate.Columns.Add(gridViewComboBoxColumn26);
            this.grdGroupNotifications.MasterTemplate.Columns.Add(gridViewImageColumn27);
            this.grdGroupNotifications.MasterTemplate.Columns.Add(gridViewImageColumn28);
            this.grdGroupNotifications.MasterTemplate.Columns.Add(gridViewCheckBoxColumn14);
            this.grdGroupNotifications.MasterTemplate.EnableFiltering = true;
            this.grdGroupNotifications.MasterTemplate.ShowFilteringRow = false;
            this.grdGroupNotifications.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdGroupNotifications.MasterTemplate.ShowRowHeaderColumn = false;
            sortDescriptor6.Direction = System.ComponentModel.ListSortDirection.Descending;
            sortDescriptor6.PropertyName = "IsReadOnly";
            this.grdGroupNotifications.MasterTemplate.SortDescriptors.AddRange(new Telerik.WinControls.Data.SortDescriptor[] {
            sortDescriptor6});
            this.grdGroupNotifications.Name = "grdGroupNotifications";
            this.grdGroupNotifications.RootElement.AccessibleDescription = resources.GetString("grdGroupNotifications.RootElement.AccessibleDescription");
            this.grdGroupNotifications.RootElement.AccessibleName = resources.GetString("grdGroupNotifications.RootElement.AccessibleName");
            this.grdGroupNotifications.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("grdGroupNotifications.RootElement.Alignment")));
            this.grdGroupNotifications.RootElement.AngleTransform = ((float)(resources.GetObject("grdGroupNotifications.RootElement.AngleTransform")));
            this.grdGroupNotifications.RootElement.FlipText = ((bool)(resources.GetObject("grdGroupNotifications.RootElement.FlipText")));
            this.grdGroupNotifications.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("grdGroupNotifications.RootElement.Margin")));
            this.grdGroupNotifications.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.grdGroupNotifications.RootElement.Text = resources.GetString("grdGroupNotifications.RootElement.Text");
            this.grdGroupNotifications.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("grdGroupNotifications.RootElement.TextOrientation")));
            this.grdGroupNotifications.ShowHeaderCellButtons = true;
            this.grdGroupNotifications.ThemeName = "AlmevanTheme";
            this.grdGroupNotifications.AddClick += new System.EventHandler<System.EventArgs>(this.grdGroupNotifications_AddClick);
            this.grdGroupNotifications.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdGroupNotifications_DeleteClick);
            this.grdGroupNotifications.EditClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdGroupNotifications_EditClick);
            this.grdGroupNotifications.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdGroupNotifications_DeleteAll_Clicked);
            this.grdGroupNotifications.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdGroupNotifications_CellEditorInitialized);
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Controls.Add(this.tabPageGeneral);
            this.tabControl.Controls.Add(this.tabPageUsers);
            this.tabControl.Controls.Add(this.tabPageGroups);
            this.tabControl.Controls.Add(this.tabPagePermissions);
            this.tabControl.Controls.Add(this.tabPageNotifications);
            this.tabControl.ForeColor = System.Drawing.Color.Black;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.SelectedTab = this.tabPageGeneral;
            // 
            // tabPageGeneral
            // 
            resources.ApplyResources(this.tabPageGeneral, "tabPageGeneral");
            this.tabPageGeneral.BackColor = System.Drawing.Color.White;
            this.tabPageGeneral.Controls.Add(this.aboutControl);
            this.tabPageGeneral.Displayed = true;
            this.tabPageGeneral.ImageIndex = -1;
            this.tabPageGeneral.IsHighlighted = false;
            this.tabPageGeneral.Name = "tabPageGeneral";
            // 
            // aboutControl
            // 
            resources.ApplyResources(this.aboutControl, "aboutControl");
            this.aboutControl.Name = "aboutControl";
            // 
            // tabPageUsers
            // 
            resources.ApplyResources(this.tabPageUsers, "tabPageUsers");
            this.tabPageUsers.BackColor = System.Drawing.Color.White;
            this.tabPageUsers.Controls.Add(this.splitContainerUsers);
            this.tabPageUsers.Controls.Add(this.labelUsersTabDescription);
            this.tabPageUsers.Displayed = true;
            this.tabPageUsers.ImageIndex = -1;
            this.tabPageUsers.IsHighlighted = false;
            this.tabPageUsers.Name = "tabPageUsers";
            // 
            // labelUsersTabDescription
            // 
            resources.ApplyResources(this.labelUsersTabDescription, "labelUsersTabDescription");
            this.labelUsersTabDescription.Name = "labelUsersTabDescription";
            // 
            // tabPageGroups
            // 
            resources.ApplyResources(this.tabPageGroups, "tabPageGroups");
            this.tabPageGroups.BackColor = System.Drawing.Color.White;
            this.tabPageGroups.Controls.Add(this.splitContainerGroups);
            this.tabPageGroups.Controls.Add(this.labelGroupsTabDescription);
            this.tabPageGroups.Displayed = true;
            this.tabPageGroups.ImageIndex = -1;
            this.tabPageGroups.IsHighlighted = false;
            this.tabPageGroups.Name = "tabPageGroups";
            // 
            // labelGroupsTabDescription
            // 
            resources.ApplyResources(this.labelGroupsTabDescription, "labelGroupsTabDescription");
            this.labelGroupsTabDescription.Name = "labelGroupsTabDescription";
            // 
            // tabPagePermissions
            // 
            resources.ApplyResources(this.tabPagePermissions, "tabPagePermissions");
            this.tabPagePermissions.BackColor = System.Drawing.Color.White;
            this.tabPagePermissions.Controls.Add(this.panPermissions);
            this.tabPagePermissions.Controls.Add(this.labelSharingTabDescription);
            this.tabPagePermissions.Displayed = true;
            this.tabPagePermissions.ImageIndex = -1;
            this.tabPagePermissions.IsHighlighted = false;
            this.tabPagePermissions.Name = "tabPagePermissions";
            // 
            // labelSharingTabDescription
            // 
            resources.ApplyResources(this.labelSharingTabDescription, "labelSharingTabDescription");
            this.labelSharingTabDescription.Name = "labelSharingTabDescription";
            // 
            // grdPermissions
            // 
            resources.ApplyResources(this.grdPermissions, "grdPermissions");
            this.grdPermissions.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdPermissions.AllowUserToAddRows = true;
            this.grdPermissions.AllowUserToDeleteRows = true;
            this.grdPermissions.BackColor = System.Drawing.Color.White;
            // 
            // grdPermissions.MasterTemplate
            // 
            this.grdPermissions.MasterTemplate.AllowAddNewRow = false;
            this.grdPermissions.MasterTemplate.AllowCellContextMenu = false;
            this.grdPermissions.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdPermissions.MasterTemplate.AllowColumnReorder = false;
            this.grdPermissions.MasterTemplate.AllowRowResize = false;
            this.grdPermissions.MasterTemplate.AutoGenerateColumns = false;
            this.grdPermissions.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewComboBoxColumn27.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn27.FieldName = "Member";
            resources.ApplyResources(gridViewComboBoxColumn27, "gridViewComboBoxColumn27");
            gridViewComboBoxColumn27.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn27.MinWidth = 190;
            gridViewComboBoxColumn27.Name = "Member";
            gridViewComboBoxColumn27.Width = 368;
            gridViewComboBoxColumn28.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn28.FieldName = "Role";
            resources.ApplyResources(gridViewComboBoxColumn28, "gridViewComboBoxColumn28");
            gridViewComboBoxColumn28.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn28.MinWidth = 63;
            gridViewComboBoxColumn28.Name = "Role";
            gridViewComboBoxColumn28.Width = 367;
            gridViewImageColumn29.AllowResize = false;
            gridViewImageColumn29.AllowSort = false;
            resources.ApplyResources(gridViewImageColumn29, "gridViewImageColumn29");
            gridViewImageColumn29.MaxWidth = 18;
            gridViewImageColumn29.MinWidth = 18;
            gridViewImageColumn29.Name = "Delete";
            gridViewImageColumn29.Width = 18;
            this.grdPermissions.MasterTemplate.Columns.Add(gridViewComboBoxColumn27);
            this.grdPermissions.MasterTemplate.Columns.Add(gridViewComboBoxColumn28);
            this.grdPermissions.MasterTemplate.Columns.Add(gridViewImageColumn29);
            this.grdPermissions.MasterTemplate.EnableFiltering = true;
            this.grdPermissions.MasterTemplate.ShowFilteringRow = false;
            this.grdPermissions.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdPermissions.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdPermissions.Name = "grdPermissions";
            this.grdPermissions.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.grdPermissions.ShowHeaderCellButtons = true;
            this.grdPermissions.ThemeName = "AlmevanTheme";
            this.grdPermissions.AddClick += new System.EventHandler<System.EventArgs>(this.grdPermissions_AddClick);
            this.grdPermissions.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdPermissions_DeleteClick);
            this.grdPermissions.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdPermissions_DeleteAll_Clicked);
            this.grdPermissions.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdPermissions_CellEditorInitialized);
            // 
            // tabPageNotifications
            // 
            resources.ApplyResources(this.tabPageNotifications, "tabPageNotifications");
            this.tabPageNotifications.BackColor = System.Drawing.Color.White;
            this.tabPageNotifications.Controls.Add(this.panNotification);
            this.tabPageNotifications.Controls.Add(this.labelNotificationTabDescription);
            this.tabPageNotifications.Displayed = true;
            this.tabPageNotifications.ImageIndex = -1;
            this.tabPageNotifications.IsHighlighted = false;
            this.tabPageNotifications.Name = "tabPageNotifications";
            // 
            // labelNotificationTabDescription
            // 
            resources.ApplyResources(this.labelNotificationTabDescription, "labelNotificationTabDescription");
            this.labelNotificationTabDescription.Name = "labelNotificationTabDescription";
            // 
            // grdNotifications
            // 
            resources.ApplyResources(this.grdNotifications, "grdNotifications");
            this.grdNotifications.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdNotifications.AllowUserToAddRows = true;
            this.grdNotifications.AllowUserToDeleteRows = true;
            this.grdNotifications.BackColor = System.Drawing.Color.White;
            // 
            // grdNotifications.MasterTemplate
            // 
            this.grdNotifications.MasterTemplate.AllowAddNewRow = false;
            this.grdNotifications.MasterTemplate.AllowCellContextMenu = false;
            this.grdNotifications.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdNotifications.MasterTemplate.AllowColumnReorder = false;
            this.grdNotifications.MasterTemplate.AllowRowResize = false;
            this.grdNotifications.MasterTemplate.AutoGenerateColumns = false;
            this.grdNotifications.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewComboBoxColumn29.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn29.FieldName = "Member";
            resources.ApplyResources(gridViewComboBoxColumn29, "gridViewComboBoxColumn29");
            gridViewComboBoxColumn29.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn29.MinWidth = 190;
            gridViewComboBoxColumn29.Name = "Member";
            gridViewComboBoxColumn29.Width = 352;
            gridViewComboBoxColumn30.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn30.FieldName = "Alert";
            resources.ApplyResources(gridViewComboBoxColumn30, "gridViewComboBoxColumn30");
            gridViewComboBoxColumn30.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn30.MinWidth = 69;
            gridViewComboBoxColumn30.Name = "Alert";
            gridViewComboBoxColumn30.Width = 383;
            gridViewImageColumn30.AllowResize = false;
            gridViewImageColumn30.AllowSort = false;
            resources.ApplyResources(gridViewImageColumn30, "gridViewImageColumn30");
            gridViewImageColumn30.MaxWidth = 18;
            gridViewImageColumn30.MinWidth = 18;
            gridViewImageColumn30.Name = "Delete";
            gridViewImageColumn30.Width = 18;
            this.grdNotifications.MasterTemplate.Columns.Add(gridViewComboBoxColumn29);
            this.grdNotifications.MasterTemplate.Columns.Add(gridViewComboBoxColumn30);
            this.grdNotifications.MasterTemplate.Columns.Add(gridViewImageColumn30);
            this.grdNotifications.MasterTemplate.EnableFiltering = true;
            this.grdNotifications.MasterTemplate.ShowFilteringRow = false;
            this.grdNotifications.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdNotifications.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdNotifications.Name = "grdNotifications";
            this.grdNotifications.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.grdNotifications.ShowHeaderCellButtons = true;
            this.grdNotifications.ThemeName = "AlmevanTheme";
            this.grdNotifications.AddClick += new System.EventHandler<System.EventArgs>(this.grdNotifications_AddClick);
            this.grdNotifications.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdNotifications_DeleteClick);
            this.grdNotifications.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdNotifications_DeleteAll_Clicked);
            this.grdNotifications.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdNotifications_CellEditorInitialized);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.BackColor = System.Drawing.Color.White;
            this.btnOk.ButtonStyle = Almevan.Shared.UI.ButtonStyle.Highlight;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.ForeColor = System.Drawing.Color.White;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // panPermissions
            // 
            resources.ApplyResources(this.panPermissions, "panPermissions");
            this.panPermissions.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(247)))));
            this.panPermissions.Controls.Add(this.grdPermissions);
            this.panPermissions.Name = "panPermissions";
            // 
            // panNotification
            // 
            resources.ApplyResources(this.panNotification, "panNotification");
            this.panNotification.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(247)))));
            this.panNotification.Controls.Add(this.grdNotifications);
            this.panNotification.Name = "panNotification";
            // 
            // ManageLibrary
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Name = "ManageLibrary";
            this.splitContainerUsers.Panel1.ResumeLayout(false);
            this.splitContainerUsers.Panel2.ResumeLayout(false);
            this.splitContainerUsers.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdUsers.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdUsers)).EndInit();
            this.tabControlUserProperties.ResumeLayout(false);
            this.tabPageUserMemberOf.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdUserMemberOf.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdUserMemberOf)).EndInit();
            this.tabPageUserPermissions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdUserPermissions.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdUserPermissions)).EndInit();
            this.tabPageUserNotifications.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdUserNotifications.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdUserNotifications)).EndInit();
            this.splitContainerGroups.Panel1.ResumeLayout(false);
            this.splitContainerGroups.Panel2.ResumeLayout(false);
            this.splitContainerGroups.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdGroups.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdGroups)).EndInit();
            this.tabControlGroupProperties.ResumeLayout(false);
            this.tabPageGroupMembers.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdGroupMembers.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdGroupMembers)).EndInit();
            this.tabPageGroupMemberOf.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdGroupMemberOf.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdGroupMemberOf)).EndInit();
            this.tabPageGroupPermissions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdGroupPermissions.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdGroupPermissions)).EndInit();
            this.tabPageGroupNotifications.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdGroupNotifications.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdGroupNotifications)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tabPageUsers.ResumeLayout(false);
            this.tabPageUsers.PerformLayout();
            this.tabPageGroups.ResumeLayout(false);
            this.tabPageGroups.PerformLayout();
            this.tabPagePermissions.ResumeLayout(false);
            this.tabPagePermissions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdPermissions.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPermissions)).EndInit();
            this.tabPageNotifications.ResumeLayout(false);
            this.tabPageNotifications.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdNotifications.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdNotifications)).EndInit();
            this.panPermissions.ResumeLayout(false);
            this.panNotification.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Designer container that Dispose disposes.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Top-level tabs. ResetAllBindings sets which pages are displayed, and
        /// manageLibraryModel_PropertyChanged checks its selected page.
        /// </summary>
        private Almevan.Shared.UI.TabControl tabControl;
        private Almevan.Shared.UI.TabPage tabPageGeneral;
        private Almevan.Shared.UI.TabPage tabPagePermissions;
        private Almevan.Shared.UI.TabPage tabPageNotifications;
        private Almevan.Shared.UI.Button btnCancel;
        private Almevan.Shared.UI.Button btnOk;
        /// <summary>
        /// Folder-mode grids, each on a panel inside its tab page. Their Member editors are rebound
        /// to the whole MemberList whenever they open.
        /// </summary>
        private Almevan.Shared.UI.CxGridView grdPermissions;
        private Almevan.Shared.UI.CxGridView grdNotifications;
        private Almevan.Shared.UI.TabPage tabPageUsers;
        private Almevan.Shared.UI.TabPage tabPageGroups;
        /// <summary>
        /// Master grids of library mode. The current row of each drives the nested grids through
        /// RefreshCurrentUserValues and RefreshCurrentGroupValues.
        /// </summary>
        private Almevan.Shared.UI.CxGridView grdUsers;
        private Almevan.Shared.UI.CxGridView grdGroups;
        private System.Windows.Forms.Label labelUsersTabDescription;
        private System.Windows.Forms.Label labelGroupsTabDescription;
        private System.Windows.Forms.Label labelSharingTabDescription;
        private System.Windows.Forms.Label labelNotificationTabDescription;
        /// <summary>
        /// Nested tabs under the users grid. SelectedTab decides which user collection gets reset.
        /// </summary>
        private Almevan.Shared.UI.TabControl tabControlUserProperties;
        private Almevan.Shared.UI.TabPage tabPageUserPermissions;
        /// <summary>
        /// In the designer, the nested permission and notification grids are sorted descending on a
        /// hidden IsReadOnly column, so read-only rows come first, and their Edit image columns are
        /// hidden.
        /// </summary>
        private Almevan.Shared.UI.CxGridView grdUserPermissions;
        private Almevan.Shared.UI.TabPage tabPageUserNotifications;
        private Almevan.Shared.UI.CxGridView grdUserNotifications;
        /// <summary>
        /// Nested tabs under the groups grid; SelectedTab picks among members, member-of,
        /// permissions and notifications.
        /// </summary>
        private Almevan.Shared.UI.TabControl tabControlGroupProperties;
        private Almevan.Shared.UI.TabPage tabPageGroupMembers;
        private Almevan.Shared.UI.CxGridView grdGroupMembers;
        private System.Windows.Forms.SplitContainer splitContainerUsers;
        private System.Windows.Forms.SplitContainer splitContainerGroups;
        private Almevan.Shared.UI.TabPage tabPageGroupPermissions;
        private Almevan.Shared.UI.CxGridView grdGroupPermissions;
        private Almevan.Shared.UI.TabPage tabPageGroupNotifications;
        private Almevan.Shared.UI.CxGridView grdGroupNotifications;
        private Almevan.Shared.UI.TabPage tabPageUserMemberOf;
        private Almevan.Shared.UI.CxGridView grdUserMemberOf;
        private Almevan.Shared.UI.TabPage tabPageGroupMemberOf;
        private Almevan.Shared.UI.CxGridView grdGroupMemberOf;
        /// <summary>
        /// Shows the library or the selected folder on the General tab, as chosen in
        /// ResetAllBindings.
        /// </summary>
        private Almevan.Shared.UI.AboutControl aboutControl;
        /// <summary>
        /// Hold grdPermissions and grdNotifications inside their tab pages.
        /// </summary>
        private System.Windows.Forms.Panel panPermissions;
        private System.Windows.Forms.Panel panNotification;

        /// <summary>
        /// Column names are taken with nameof from entry-model properties and match the names the
        /// designer gives the combo-box columns, so both Columns[...] lookups and e.Column.Name
        /// comparisons find them. Renaming such a property changes these strings, and the designer
        /// names must change with them.
        /// </summary>
        private static string COLUMN_ALERT = nameof(NotificationEntryModel.Alert);
        private static string COLUMN_ROLE = nameof(PermissionEntryModel.Role);
        private static string COLUMN_MEMBER = nameof(MemberEntryModel.Member);
        private static string COLUMN_GROUP = nameof(MemberEntryModel.Group);
        private static string COLUMN_FOLDER = nameof(PermissionEntryModel.Folder);

        /// <summary>
        /// The explicit IBaseView.Show forwards to the base class Show, so the form opens modeless
        /// when shown through the interface.
        /// </summary>
        void IBaseView.Show()
        {
            base.Show();
        }
    }
}

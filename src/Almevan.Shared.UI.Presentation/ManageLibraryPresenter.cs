/*
 * Drives a library-management dialog and its ManageLibraryModel. View button events and model
 * property-changing events are routed to handlers that edit users, groups, folder permissions,
 * notifications and group memberships. RegisterView must run before any handler fires: it wires
 * every view event, attaches the model's validation handlers and hands the model to the view, and
 * UnregisterView detaches the same set. Add handlers pick the first free member, folder or alert
 * type and write the new entry into both the underlying folder or group and the view's current
 * list, while delete handlers cascade removals through groups and folders. Saving happens in the
 * Ok handler, which pushes the built library object through DocumentLibraryUtil and then raises
 * SaveLibrary_Clicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Almevan.ServerAdapter;
using Almevan.Shared.Util;
using System.ComponentModel;
using System.Resources;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Each handler runs inside its own try/catch that passes unexpected exceptions to the base
    /// ManageException as ErrorType.Error, so an exception from a click is reported there rather
    /// than rethrown into the view. Rule violations are reported through ShowWarning, and the
    /// handler returns before changing any data.
    /// </summary>
    public class ManageLibraryPresenter : PresenterBase
    {
        /// <summary>
        /// Raised by the Ok handler once DocumentLibraryUtil.UpdateLibrarySettings has returned
        /// without a GenericException. It carries the library object built from the model and the
        /// selected folder entry.
        /// </summary>
        public event EventHandler<SaveLibraryEventArgs> SaveLibrary_Clicked;

        /// <summary>
        /// View given to RegisterView. Every handler reads its selections and its
        /// ManageLibraryModel through this field, so the handlers rely on registration having
        /// happened first.
        /// </summary>
        private IManageLibraryView _view;
        /// <summary>
        /// Used to look up the title and message strings for each warning and question by resource
        /// key; it is also handed to the model at registration.
        /// </summary>
        private ResourceManager _resourceManager;
        /// <summary>
        /// Model passed to the constructor. RegisterView wires it and hands it to the view, after
        /// which the handlers reach it through _view.ManageLibraryModel instead of this field.
        /// </summary>
        private ManageLibraryModel _data;

        /// <summary>
        /// Only stores the model. No events are attached until RegisterView, so a presenter that is
        /// created but never registered reacts to nothing.
        /// </summary>
        public ManageLibraryPresenter(ManageLibraryModel data)
        {
            this._data = data;
        }

        /// <summary>
        /// Call once per view before the dialog is used. C# events allow the same handler to be
        /// added twice, so registering twice would run every handler twice per click, for example
        /// adding two permissions. All of the wiring sits inside one try, so an exception part way
        /// through leaves only the subscriptions made before it and is passed to ManageException.
        /// </summary>
        public void RegisterView(IManageLibraryView view, ResourceManager resourceManager)
        {
            try
            {
                // The base class receives the same view and resource manager before this presenter
                // stores them.
                base.RegisterView(view, resourceManager);

                this._view = view;
                this._resourceManager = resourceManager;
                // A null view skips all of the wiring, the model's included, so the model is not
                // given the resource manager either.
                if (this._view != null)
                {
                    this._view.Cancel_Clicked += View_Cancel_Clicked;
                    this._view.Ok_Clicked += View_Ok_Clicked;

                    this._view.Users_AddClick += View_Users_AddClick;
                    this._view.Users_DeleteClick += View_Users_DeleteClick;

                    this._view.Groups_AddClick += View_Groups_AddClick;
                    this._view.Group_DeleteClick += View_Group_DeleteClick;
                    this._view.Groups_DeleteAllClick += View_Groups_DeleteAllClick;

                    this._view.Permissions_AddClick += View_Permissions_AddClick;
                    this._view.Permission_DeleteClick += View_Permission_DeleteClick;
                    this._view.Permissions_DeleteAllClick += View_Permissions_DeleteAllClick;

                    this._view.Notifications_AddClick += View_Notifications_AddClick;
                    this._view.Notification_DeleteClick += View_Notification_DeleteClick;
                    this._view.Notifications_DeleteAllClick += View_Notifications_DeleteAllClick;

                    this._view.UserMemberOf_AddClick += View_UserMemberOf_AddClick;
                    this._view.UserMemberOf_DeleteClick += View_UserMemberOf_DeleteClick;
                    this._view.UserMemberOf_DeleteAllClick += View_UserMemberOf_DeleteAllClick;

                    this._view.UserPermissions_AddClick += View_UserPermissions_AddClick;
                    this._view.UserPermission_DeleteClick += View_UserPermission_DeleteClick;
                    this._view.UserPermissions_DeleteAllClick += View_UserPermissions_DeleteAllClick;
                    this._view.UserPermission_EditClick += View_UserPermission_EditClick;

                    this._view.UserNotifications_AddClick += View_UserNotifications_AddClick;
                    this._view.UserNotification_DeleteClick += View_UserNotification_DeleteClick;
                    this._view.UserNotifications_DeleteAllClick += View_UserNotifications_DeleteAllClick;
                    this._view.UserNotification_EditClick += View_UserNotification_EditClick;

                    this._view.GroupMembers_AddClick += View_GroupMembers_AddClick;
                    this._view.GroupMember_DeleteClick += View_GroupMember_DeleteClick;
                    this._view.GroupMembers_DeleteAllClick += View_GroupMembers_DeleteAllClick;

                    this._view.GroupMemberOf_AddClick += View_GroupMemberOf_AddClick;
                    this._view.GroupMemberOf_DeleteClick += View_GroupMemberOf_DeleteClick;
                    this._view.GroupMemberOf_DeleteAllClick += View_GroupMemberOf_DeleteAllClick;

                    this._view.GroupPermissions_AddClick += View_GroupPermissions_AddClick;
                    this._view.GroupPermission_DeleteClick += View_GroupPermission_DeleteClick;
                    this._view.GroupPermissions_DeleteAllClick += View_GroupPermissions_DeleteAllClick;
                    this._view.GroupPermission_EditClick += View_GroupPermission_EditClick;

                    this._view.GroupNotifications_AddClick += View_GroupNotifications_AddClick;
                    this._view.GroupNotification_DeleteClick += View_GroupNotification_DeleteClick;
                    this._view.GroupNotifications_DeleteAllClick += View_GroupNotifications_DeleteAllClick;
                    this._view.GroupNotification_EditClick += View_GroupNotification_EditClick;

                    // The model's resource manager and validation handlers are set before the
                    // model is assigned to the view, so the view only receives a model that
                    // already has its checks attached. A null model leaves the view's model
                    // untouched.
                    if (this._data != null)
                    {
                        this._data.ResourceManager = this._resourceManager;
                        this._data.GroupEntry_PropertyChanging += ManageLibraryModel_GroupEntry_PropertyChanging;
                        this._data.UserEntry_PropertyChanging += ManageLibraryModel_UserEntry_PropertyChanging;
                        this._data.NotificationEntry_PropertyChanging += ManageLibraryModel_NotificationEntry_PropertyChanging;
                        this._data.PermissionEntry_PropertyChanging += ManageLibraryModel_PermissionEntry_PropertyChanging;
                        this._data.GroupMemberEntry_PropertyChanging += ManageLibraryModel_GroupMemberEntry_PropertyChanging;
                        // PropertyChanged fills in name and organization after an email edit,
                        // while the five PropertyChanging handlers above can cancel an edit before
                        // it is applied.
                        this._data.PropertyChanged += ManageLibraryModel_PropertyChanged;
                        this._view.ManageLibraryModel = this._data;
                    }
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Mirrors RegisterView event by event. Any subscription added there must be removed here,
        /// or the view and the model keep referencing this presenter and keep invoking its
        /// handlers.
        /// </summary>
        public void UnregisterView()
        {
            if (this._view != null)
            {
                this._view.Cancel_Clicked -= View_Cancel_Clicked;
                this._view.Ok_Clicked -= View_Ok_Clicked;

                this._view.Users_AddClick -= View_Users_AddClick;
                this._view.Users_DeleteClick -= View_Users_DeleteClick;

                this._view.Groups_AddClick -= View_Groups_AddClick;
                this._view.Group_DeleteClick -= View_Group_DeleteClick;
                this._view.Groups_DeleteAllClick -= View_Groups_DeleteAllClick;

                this._view.Permissions_AddClick -= View_Permissions_AddClick;
                this._view.Permission_DeleteClick -= View_Permission_DeleteClick;
                this._view.Permissions_DeleteAllClick -= View_Permissions_DeleteAllClick;

                this._view.Notifications_AddClick -= View_Notifications_AddClick;
                this._view.Notification_DeleteClick -= View_Notification_DeleteClick;
                this._view.Notifications_DeleteAllClick -= View_Notifications_DeleteAllClick;

                this._view.UserMemberOf_AddClick -= View_UserMemberOf_AddClick;
                this._view.UserMemberOf_DeleteClick -= View_UserMemberOf_DeleteClick;
                this._view.UserMemberOf_DeleteAllClick -= View_UserMemberOf_DeleteAllClick;

                this._view.UserPermissions_AddClick -= View_UserPermissions_AddClick;
                this._view.UserPermission_DeleteClick -= View_UserPermission_DeleteClick;
                this._view.UserPermissions_DeleteAllClick -= View_UserPermissions_DeleteAllClick;
                this._view.UserPermission_EditClick -= View_UserPermission_EditClick;

                this._view.UserNotifications_AddClick -= View_UserNotifications_AddClick;
                this._view.UserNotification_DeleteClick -= View_UserNotification_DeleteClick;
                this._view.UserNotifications_DeleteAllClick -= View_UserNotifications_DeleteAllClick;
                this._view.UserNotification_EditClick -= View_UserNotification_EditClick;

                this._view.GroupMembers_AddClick -= View_GroupMembers_AddClick;
                this._view.GroupMember_DeleteClick -= View_GroupMember_DeleteClick;
                this._view.GroupMembers_DeleteAllClick -= View_GroupMembers_DeleteAllClick;

                this._view.GroupMemberOf_AddClick -= View_GroupMemberOf_AddClick;
                this._view.GroupMemberOf_DeleteClick -= View_GroupMemberOf_DeleteClick;
                this._view.GroupMemberOf_DeleteAllClick -= View_GroupMemberOf_DeleteAllClick;

                this._view.GroupPermissions_AddClick -= View_GroupPermissions_AddClick;
                this._view.GroupPermission_DeleteClick -= View_GroupPermission_DeleteClick;
                this._view.GroupPermissions_DeleteAllClick -= View_GroupPermissions_DeleteAllClick;
                this._view.GroupPermission_EditClick -= View_GroupPermission_EditClick;

                this._view.GroupNotifications_AddClick -= View_GroupNotifications_AddClick;
                this._view.GroupNotification_DeleteClick -= View_GroupNotification_DeleteClick;
                this._view.GroupNotifications_DeleteAllClick -= View_GroupNotifications_DeleteAllClick;
                this._view.GroupNotification_EditClick -= View_GroupNotification_EditClick;

                // Model handlers are detached from the model the view holds at this moment; if the
                // view holds no model, there is nothing to detach.
                if (this._view.ManageLibraryModel != null)
                {
                    this._view.ManageLibraryModel.GroupEntry_PropertyChanging -= ManageLibraryModel_GroupEntry_PropertyChanging;
                    this._view.ManageLibraryModel.UserEntry_PropertyChanging -= ManageLibraryModel_UserEntry_PropertyChanging;
                    this._view.ManageLibraryModel.NotificationEntry_PropertyChanging -= ManageLibraryModel_NotificationEntry_PropertyChanging;
                    this._view.ManageLibraryModel.PermissionEntry_PropertyChanging -= ManageLibraryModel_PermissionEntry_PropertyChanging;
                    this._view.ManageLibraryModel.GroupMemberEntry_PropertyChanging -= ManageLibraryModel_GroupMemberEntry_PropertyChanging;
                    this._view.ManageLibraryModel.PropertyChanged -= ManageLibraryModel_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Raises SaveLibrary_Clicked with the original sender and arguments; with no subscribers,
        /// nothing happens.
        /// </summary>
        protected void OnSaveLibrary_Clicked(object sender, SaveLibraryEventArgs e)
        {
            if (this.SaveLibrary_Clicked != null)
            {
                this.SaveLibrary_Clicked(sender, e);
            }
        }
        #region View's Events

        /// <summary>
        /// Closes the dialog without calling DocumentLibraryUtil, so edits made in the model are
        /// not written through the save path.
        /// </summary>
        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Any exception from closing is reported through ManageException instead of
                // escaping to the view.
                this._view.CloseManageLibraryDialog();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Saving order: build the library object, show the saving icon, update the settings,
        /// notify subscribers, hide the icon, then close. A GenericException anywhere in the inner
        /// block stops the sequence and keeps the dialog open.
        /// </summary>
        private void View_Ok_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The library object is built before the saving icon is shown, so if building
                // fails, the outer catch reports it and no icon appears.
                var model = this._view.ManageLibraryModel.GetObjectFromModel();
                try
                {
                    _view.ShowSavingIcon();
                    // A null selected folder becomes a null path argument rather than skipping the
                    // call, so UpdateLibrarySettings runs even when no folder is selected.
                    DocumentLibraryUtil.UpdateLibrarySettings(model, this._view.ManageLibraryModel.SelectedFolder != null ? this._view.ManageLibraryModel.SelectedFolder.GetFullFolderPath() : null);
                    // Subscribers hear about the save only after UpdateLibrarySettings has
                    // returned. They receive the same model object and the folder entry itself,
                    // not its path.
                    this.OnSaveLibrary_Clicked(sender, new SaveLibraryEventArgs(model, this._view.ManageLibraryModel.SelectedFolder));
                    _view.HideSavingIcon();
                }
                catch (GenericException gEx)
                {
                    // A GenericException from the update or from a subscriber is shown as a
                    // warning with its own title and message. The return keeps the dialog open so
                    // the user can retry or cancel. Other exception types bypass this catch and
                    // reach ManageException.
                    _view.HideSavingIcon();
                    _view.ShowError(new ErrorMessage(ErrorType.Warning, gEx.Title, gEx.Message));
                    return;
                }
                // Reached only when the inner block completed, so the dialog closes only after a
                // successful save.
                this._view.CloseManageLibraryDialog();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void View_Users_AddClick(object sender, EventArgs e)
        {
            try
            {
                // The model's AddUser creates the new user entry; this handler makes no checks of
                // its own.
                this._view.ManageLibraryModel.AddUser();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void View_Users_DeleteClick(object sender, EventArgs e)
        {
            try
            {
                // Guards run in this order, and each one warns and stops: nothing is selected, the
                // selection is the library owner, or the selection is the current user. Only after
                // all three pass is the user asked to confirm.
                if (this._view.SelectedUserEntry == null || this._view.SelectedUserEntry.GetObjectFromModel() == null)
                {
                    var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlManageLibraryNoUserSelected");
                    var message = ResourceUtil.GetResource(this._resourceManager, "lblManageLibraryNoUserSelected");
                    this._view.ShowWarning(new WarningMessage(ttlMessage, message));
                    return;
                }
                var selectedUser = this._view.SelectedUserEntry.GetObjectFromModel();
                // The owner check is skipped when the library or its owner is null, and the user
                // is then judged only by the current-user rule.
                if (this._view.ManageLibraryModel.Library != null && this._view.ManageLibraryModel.Library.Owner != null && this._view.ManageLibraryModel.Library.Owner.IsSameUser(selectedUser))
                {
                    var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlManageLibraryCannotDeleteLibraryOwner");
                    var message = ResourceUtil.GetResource(this._resourceManager, "lblManageLibraryCannotDeleteLibraryOwner");
                    this._view.ShowWarning(new WarningMessage(ttlMessage, message));
                    return;
                }
                // Both sides are lower-cased, so a CurrentUserId and an entry email that differ
                // only in letter case count as the same user.
                if (this._view.ManageLibraryModel.CurrentUserId.ToLower() == this._view.SelectedUserEntry.Email.ToLower())
                {
                    var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlManageLibraryCannotDeleteCurrentUser");
                    var message = ResourceUtil.GetResource(this._resourceManager, "lblManageLibraryCannotDeleteCurrentUser");
                    this._view.ShowWarning(new WarningMessage(ttlMessage, message));
                    return;
                }
                var title = ResourceUtil.GetResource(this._resourceManager, "ttlManageLibraryConfirmUserDeletion");
                var messageBoxContent = ResourceUtil.GetResource(this._resourceManager, "lblManageLibraryConfirmUserDeletion");
                // Only an explicit No cancels; any other DialogResult from the question continues
                // with the deletion.
                if (this._view.ShowQuestion(new QuestionMessage(title, messageBoxContent, MessageBoxButton.YesNo)) == DialogResult.No)
                {
                    return;
                }
                // The cascade runs before the entry is removed. The user is dropped from every
                // group's member list and from every folder's permissions and notifications, so
                // none of those collections keeps a reference to the removed user.
                foreach (var groupEntry in this._view.ManageLibraryModel.Groups)
                {
                    groupEntry.GetObjectFromModel().Members.Remove(selectedUser);
                }
                foreach (var folderSettings in this._view.ManageLibraryModel.Folders)
                {
                    folderSettings.Permissions.RemoveAll(new Predicate<PermissionEntry>(permission => selectedUser.Equals(permission.Member)));
                    folderSettings.Notifications.RemoveAll(new Predicate<NotificationEntry>(notification => selectedUser.Equals(notification.Member)));
                }
                // The view entry is removed last, after its underlying user object was used to
                // match members in the loops above.
                this._view.ManageLibraryModel.Users.Remove(this._view.SelectedUserEntry);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void View_Groups_AddClick(object sender, EventArgs e)
        {
            try
            {
                // The model's AddGroup creates the new group entry.
                this._view.ManageLibraryModel.AddGroup();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void View_Group_DeleteClick(object sender, EventArgs e)
        {
            try
            {
                // Checks the selection here and leaves the confirmation and the cascading removal
                // to DeleteGroup.
                if (this._view.SelectedGroupEntry == null || this._view.SelectedGroupEntry.GetObjectFromModel() == null)
                {
                    var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlManageLibraryNoGroupSelected");
                    var message = ResourceUtil.GetResource(this._resourceManager, "lblManageLibraryNoGroupSelected");
                    this._view.ShowWarning(new WarningMessage(ttlMessage, message));
                    return;
                }
                // The single selected entry is wrapped by C# into a one-element params array.
                this.DeleteGroup(this._view.SelectedGroupEntry);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void View_Groups_DeleteAllClick(object sender, EventArgs e)
        {
        }

        private void View_Permissions_AddClick(object sender, EventArgs e)
        {
            try
            {
                // Without a selected folder the click is ignored silently, unlike the
                // missing-selection cases elsewhere, which warn.
                if (this._view.ManageLibraryModel.SelectedFolder == null)
                {
                    return;
                }
                // The library must have users before groups are considered, so a library with
                // groups but no users still gets the no-user warning.
                if (this._view.ManageLibraryModel.Library == null || this._view.ManageLibraryModel.Library.Users.Count == 0)
                {
                    var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlManageLibraryNoUserCreated");
                    var message = ResourceUtil.GetResource(this._resourceManager, "lblManageLibraryNoUserCreated");
                    this._view.ShowWarning(new WarningMessage(ttlMessage, message));
                    return;
                }
                IMember newMember = null;
                // Users are tried before groups. The first library user with no permission on the
                // selected folder is picked, otherwise the first group without one. Example: with
                // users A and B and A already listed on the folder, B is chosen; if both are
                // listed, the first unlisted group is used.
                var availableUser = this._view.ManageLibraryModel.Library.Users.FirstOrDefault(user =>
                                                                                      !this._view.ManageLibraryModel.SelectedFolder.Permissions.Any(permission => permission.Member.Equals(user)));
                if (availableUser == null)
                {
                    var availableGroup = this._view.ManageLibraryModel.Library.Groups.FirstOrDefault(group =>
                                                                                            !this._view.ManageLibraryModel.SelectedFolder.Permissions.Any(permission => permission.Member.Equals(group)));
                    if (availableGroup == null)
                    {
                        var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlManageLibraryNoMemberAvailableForPermission");
                        var message = ResourceUtil.GetResource(this._resourceManager, "lblManageLibraryNoMemberAvailableForPermission");
                        this._view.ShowWarning(new WarningMessage(ttlMessage, message));
                        return;
                    }
                    newMember = availableGroup;
                }
                else
                {
                    newMember = availableUser;
                }
                // A new permission always starts with RoleType.Guest; the role is changed
                // afterwards by editing the entry.
                var permissionEntry = new PermissionEntry(newMember, RoleType.Guest);
                // The entry goes into the folder's own permission list and, wrapped together with
                // the folder, into CurrentFolderPermissions, so the shown list matches the
                // folder's settings.
                this._view.ManageLibraryModel.SelectedFolder.Permissions.Add(permissionEntry);
                this._view.ManageLibraryModel.CurrentFolderPermissions.Add(new PermissionEntryModel(permissionEntry, this._view.ManageLibraryModel.SelectedFolder, false));
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void View_Permission_DeleteClick(object sender, EventArgs e)
        {
            try
            {
                // The selected folder permission and the list it is shown in are handed to
                // TryDeletePermission, which applies the owner rule and asks for confirmation.
                this.TryDeletePermission(this._view.SelectedFolderPermissionEntry, this._view.ManageLibraryModel.CurrentFolderPermissions);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void View_Permissions_DeleteAllClick(object sender, EventArgs e)
        {
        }

        private void View_Notifications_AddClick(object sender, EventArgs e)
        {
            try
            {
                if (this._view.ManageLibraryModel.SelectedFolder == null)
                {
                    return;
                }
                if (this._view.ManageLibraryModel.Library == null || this._view.ManageLibraryModel.Library.Users.Count == 0)
                {
                    var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlManageLibraryNoUserCreated");
                    var message = ResourceUtil.GetResource(this._resourceManager, "lblManageLibraryNoUserCreated");
                    this._view.ShowWarning(new WarningMessage(ttlMessage, message));
                    return;
                }
                IMember newMember = null;
                // This initial value is overwritten by whichever alert type yields a member. If
                // none does, the handler warns and returns before using it.
                var alerType = AlertType.Creation;
                // Alert types are tried in the order Enum.GetValues returns them, and for each
                // alert, managers are tried before members that hold a permission on the folder.
                // Example: if every manager already has the first alert on this folder but a
                // permission holder does not, that holder gets the first alert; if everyone has
                // it, the search moves to the next alert.
                foreach (AlertType alertType in Enum.GetValues(typeof(AlertType)))
                {
                    // A manager is matched against notification members through its ValueMember,
                    // but the manager item itself becomes the new member.
                    newMember = this._view.ManageLibraryModel.Library.Managers.FirstOrDefault(manager => 
                                                                                              !this._view.ManageLibraryModel.SelectedFolder.Notifications.Any(notification => 
                                                                                                                                                              manager.ValueMember.Equals(notification.Member) && notification.Alert == alertType));
                    if (newMember != null)
                    {
                        alerType = alertType;
                        break;
                    }
                    else
                    {
                        // Only members with a permission on the selected folder are considered, so
                        // a user or group without access to the folder is never given a
                        // notification here.
                        var availablePermission = this._view.ManageLibraryModel.SelectedFolder.Permissions.FirstOrDefault(permission =>
                                                                                                                 !this._view.ManageLibraryModel.SelectedFolder.Notifications.Any(notification =>
                                                                                                                                                                                 permission.Member.Equals(notification.Member)
                                                                                                                                                                                 && notification.Alert == alertType));
                        if (availablePermission != null)
                        {
                            newMember = availablePermission.Member;
                            alerType = alertType;
                            break;
                        }
                    }
                }
                if (newMember == null)
                {
                    var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlManageLibraryNoMemberAvailableForNotification");
                    var message = ResourceUtil.GetResource(this._resourceManager, "lblManageLibraryNoMemberAvailableForNotification");
                    this._view.ShowWarning(new WarningMessage(ttlMessage, message));
                    return;
                }
                // Stored in the folder's notifications and mirrored in CurrentFolderNotifications
                // together with the folder, as for permissions.
                var notificationEntry = new NotificationEntry(newMember, alerType);
                this._view.ManageLibraryModel.SelectedFolder.Notifications.Add(notificationEntry);
                this._view.ManageLibraryModel.CurrentFolderNotifications.Add(new NotificationEntryModel(notificationEntry, this._view.ManageLibraryModel.SelectedFolder, false));
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void View_Notification_DeleteClick(object sender, EventArgs e)
        {
            try
            {
                // Removal is delegated to TryDeleteNotification, which asks no confirmation
                // question.
                this.TryDeleteNotification(this._view.SelectedFolderNotificationEntry, this._view.ManageLibraryModel.CurrentFolderNotifications);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void View_Notifications_DeleteAllClick(object sender, EventArgs e)
        {
        }

        private void View_UserMemberOf_AddClick(object sender, EventArgs e)
        {
            try
            {
                if (this._view.SelectedUserEntry == null || this._view.SelectedUserEntry.GetObjectFromModel() == null)
                {
                    var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlManageLibraryNoUserSelected");
                    var message = ResourceUtil.GetResource(this._resourceManager, "lblManageLibraryNoUserSelected");
                    this._view.ShowWarning(new WarningMessage(ttlMessage, message));
                    return;
                }
                var newMember = this._view.SelectedUserEntry.GetObjectFromModel();
                // The existence of groups is checked before searching, so the no-group warning
                // stays separate from the all-groups-joined warning below.
                if (this._view.ManageLibraryModel.Groups.Count == 0)
                {
                    var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlManageLibraryNoGroupCreated");
                    var message = ResourceUtil.GetResource(this._resourceManager, "lblManageLibraryNoGroupCreated");
                    this._view.ShowWarning(new WarningMessage(ttlMessage, message));
                    return;
                }
                // Membership is checked directly only: a group is chosen if its own Members list
                // lacks the user, taking groups in model order.
                var firstGroupEntryMatching = this._view.ManageLibraryModel.Groups.FirstOrDefault(group =>
                                                                                                       !group.GetObjectFromModel().Members.Contains(newMember));
                if (firstGroupEntryMatching == null)
                {
                    var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlManageLibraryNoGroupMembershipAvailable");
                    var message = ResourceUtil.GetResource(this._resourceManager, "lblManageLibraryNoGroupMembershipAvailable");
                    this._view.ShowWarning(new WarningMessage(ttlMessage, message));
                    return;
                }
                var firstGroupMatching = firstGroupEntryMatching.GetObjectFromModel();
                firstGroupMatching.Members.Add(newMember);
                // Recorded in CurrentUserMembership along with the group, so TryDeleteMembership
                // later knows which group's Members to remove the user from.
                this._view.ManageLibraryModel.CurrentUserMembership.Add(new MemberEntryModel(newMember, firstGroupMatching, false));
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void View_UserMemberOf_DeleteClick(object sender, EventArgs e)
        {
            try
            {
                // The selected membership entry and the list that shows it are passed to
                // TryDeleteMembership.
                this.TryDeleteMembership(this._view.ManageLibraryModel.CurrentUserMembership, this._view.SelectedUserMemberOfEntry);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void View_UserMemberOf_DeleteAllClick(object sender, EventArgs e)
        {
        }

        private void View_UserPermissions_AddClick(object sender, EventArgs e)
        {
            try
            {
                if (this._view.SelectedUserEntry == null || this._view.SelectedUserEntry.GetObjectFromModel() == null)
                {
                    var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlManageLibraryNoUserSelected");
                    var message = ResourceUtil.GetResource(this._resourceManager, "lblManageLibraryNoUserSelected");
                    this._view.ShowWarning(new WarningMessage(ttlMessage, message));
                    return;
                }
                // The folder choice and the Guest entry are made by TryAddPermissionForMember,
                // which appends the result to CurrentUserPermissions.
                this.TryAddPermissionForMember(this._view.SelectedUserEntry.GetObjectFromModel(), this._view.ManageLibraryModel.CurrentUserPermissions);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void View_UserPermission_DeleteClick(object sender, EventArgs e)
        {
            try
            {
                // TryDeletePermission applies the folder-owner rule and asks for confirmation
                // before removing anything.
                this.TryDeletePermission(this._view.SelectedUserPermissionEntry, this._view.ManageLibraryModel.CurrentUserPermissions);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void View_UserPermissions_DeleteAllClick(object sender, EventArgs e)
        {
        }

        private void View_UserPermission_EditClick(object sender, EventArgs e)
        {
            try
            {
                if (this._view.SelectedUserPermissionEntry != null)
                {
                    var editPermissionModel = new EditPermissionModel(this._view.SelectedUserPermissionEntry);
                    var currentMember = this._view.SelectedUserPermissionEntry.Member;
                    // Collects the groups the member belongs to, recursively, so folders that
                    // grant a permission to any of those groups are excluded as well.
                    var currentUserMembership = this._view.ManageLibraryModel.GetRecursiveMemberMembership(currentMember);
                    // Offers only folders where neither the member nor any of its groups holds a
                    // permission, which keeps one permission per member per folder.
                    editPermissionModel.AvailableFolderSettings.AddRange(this._view.ManageLibraryModel.Folders.Where(folder =>
                                                                                                                     !folder.Permissions.Any(permission =>
                                                                                                                                             currentMember.Equals(permission.Member) ||
                                                                                                                                             currentUserMembership.Contains(permission.Member))));
                    if (this._view.SelectedUserPermissionEntry.Folder != null)
                    {
                        // The entry's current folder is placed first so the next line preselects
                        // it. The filter above leaves it out whenever that folder already lists
                        // this member.
                        editPermissionModel.AvailableFolderSettings.Insert(0, this._view.SelectedUserPermissionEntry.Folder);
                    }
                    editPermissionModel.SelectedFolder = editPermissionModel.AvailableFolderSettings.FirstOrDefault();
                    editPermissionModel.SelectedRole = this._view.SelectedUserPermissionEntry.Role;
                    // The edit is applied only when the dialog closes, in
                    // EditPermissionNotificationPresenter_Closed, which also removes this
                    // subscription.
                    this._view.ShowEditPermissionNotification(editPermissionModel).Closed += EditPermissionNotificationPresenter_Closed;
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void View_UserNotifications_AddClick(object sender, EventArgs e)
        {
            try
            {
                if (this._view.SelectedUserEntry == null || this._view.SelectedUserEntry.GetObjectFromModel() == null)
                {
                    var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlManageLibraryNoUserSelected");
                    var message = ResourceUtil.GetResource(this._resourceManager, "lblManageLibraryNoUserSelected");
                    this._view.ShowWarning(new WarningMessage(ttlMessage, message));
                    return;
                }
                // Same pattern as adding a permission: the folder and alert for the selected user
                // are chosen and stored by TryAddNotificationForMember.
                this.TryAddNotificationForMember(this._view.SelectedUserEntry.GetObjectFromModel(), this._view.ManageLibraryModel.CurrentUserNotifications);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void View_UserNotification_DeleteClick(object sender, EventArgs e)
        {
            try
            {
                // Deletes through TryDeleteNotification and removes the entry from
                // CurrentUserNotifications.
                this.TryDeleteNotification(this._view.SelectedUserNotificationEntry, this._view.ManageLibraryModel.CurrentUserNotifications);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void View_UserNotifications_DeleteAllClick(object sender, EventArgs e)
        {
        }

        private void View_UserNotification_EditClick(object sender, EventArgs e)
        {
            try
            {
                if (this._view.SelectedUserNotificationEntry != null)
                {
                    var editNotificationModel = new EditNotificationModel(this._view.SelectedUserNotificationEntry);
                    var currentMember = this._view.SelectedUserNotificationEntry.Member;
                    var currentUserMembership = this._view.ManageLibraryModel.GetRecursiveMemberMembership(currentMember);
                    // Uses the same folder filtering as the permission editor, but over
                    // notifications: a folder is offered only if neither the member nor any of its
                    // groups has a notification there, whatever the alert.
                    editNotificationModel.AvailableFolderSettings.AddRange(this._view.ManageLibraryModel.Folders.Where(folder =>
                                                                                                                       !folder.Notifications.Any(notification =>
                                                                                                                                                 currentMember.Equals(notification.Member) ||
                                                                                                                                                 currentUserMembership.Contains(notification.Member))));
                    if (this._view.SelectedUserNotificationEntry.Folder != null)
                    {
                        // The current folder goes first so it becomes the preselection.
                        editNotificationModel.AvailableFolderSettings.Insert(0, this._view.SelectedUserNotificationEntry.Folder);
                    }
                    editNotificationModel.SelectedFolder = editNotificationModel.AvailableFolderSettings.FirstOrDefault();
                    editNotificationModel.SelectedAlert = this._view.SelectedUserNotificationEntry.Alert;
                    // Opens the same dialog and Closed handler as the permission editor; the
                    // handler tells the two cases apart by the type of the returned model object.
                    this._view.ShowEditPermissionNotification(editNotificationModel).Closed += EditPermissionNotificationPresenter_Closed;
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void View_GroupMembers_AddClick(object sender, EventArgs e)
        {
            try
            {
                if (this._view.SelectedGroupEntry == null || this._view.SelectedGroupEntry.GetObjectFromModel() == null)
                {
                    var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlManageLibraryNoGroupSelected");
                    var message = ResourceUtil.GetResource(this._resourceManager, "lblManageLibraryNoGroupSelected");
                    this._view.ShowWarning(new WarningMessage(ttlMessage, message));
                    return;
                }
                Group selectedGroup = this._view.SelectedGroupEntry.GetObjectFromModel();
                IMember newMember = null;
                // Users come first: the first library user not directly in the group. Only when
                // every user is already a member is a group considered, skipping the group itself
                // and groups already in it. Example: users A and B both in group G, with groups G
                // and H and H not in G, makes H the new member of G.
                UserEntryModel firstUserMatching = this._view.ManageLibraryModel.Users.FirstOrDefault(user =>
                                                                                                       !selectedGroup.Members.Contains(user.GetObjectFromModel()));
                if (firstUserMatching == null)
                {
                    GroupEntryModel firstGroupMatching = this._view.ManageLibraryModel.Groups.FirstOrDefault(group =>
                                                                                                             !selectedGroup.Equals(group.GetObjectFromModel())
                                                                                                             && !selectedGroup.Members.Contains(group.GetObjectFromModel()));
                    if (firstGroupMatching == null)
                    {
                        var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlManageLibraryAllMembersAssigned");
                        var message = ResourceUtil.GetResource(this._resourceManager, "lblManageLibraryAllMembersAssigned");
                        this._view.ShowWarning(new WarningMessage(ttlMessage, message));
                        return;
                    }
                    newMember = firstGroupMatching.GetObjectFromModel();
                }
                else
                {
                    newMember = firstUserMatching.GetObjectFromModel();
                }
                // The member goes into the group's own list and, paired with the group, into
                // CurrentGroupMembers; TryDeleteMembership later undoes that pair.
                selectedGroup.Members.Add(newMember);
                this._view.ManageLibraryModel.CurrentGroupMembers.Add(new MemberEntryModel(newMember, selectedGroup, false));
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void View_GroupMember_DeleteClick(object sender, EventArgs e)
        {
            try
            {
                // The selected group-member entry is removed from both its group and
                // CurrentGroupMembers.
                this.TryDeleteMembership(this._view.ManageLibraryModel.CurrentGroupMembers, this._view.SelectedGroupMemberEntry);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void View_GroupMembers_DeleteAllClick(object sender, EventArgs e)
        {
        }

        private void View_GroupMemberOf_AddClick(object sender, EventArgs e)
        {
            try
            {
                if (this._view.SelectedGroupEntry == null || this._view.SelectedGroupEntry.GetObjectFromModel() == null)
                {
                    var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlManageLibraryNoGroupSelected");
                    var message = ResourceUtil.GetResource(this._resourceManager, "lblManageLibraryNoGroupSelected");
                    this._view.ShowWarning(new WarningMessage(ttlMessage, message));
                    return;
                }
                var newMember = this._view.SelectedGroupEntry.GetObjectFromModel();
                if (this._view.ManageLibraryModel.Groups.Count == 0)
                {
                    var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlManageLibraryNoGroupCreated");
                    var message = ResourceUtil.GetResource(this._resourceManager, "lblManageLibraryNoGroupCreated");
                    this._view.ShowWarning(new WarningMessage(ttlMessage, message));
                    return;
                }
                // The selected group cannot join itself; otherwise the first group that does not
                // already list it directly is chosen. A library whose only group is the selected
                // one passes the count check but ends at the no-membership warning, because the
                // self test excludes it.
                var firstGroupEntryMatching = this._view.ManageLibraryModel.Groups.FirstOrDefault(group =>
                                                                                                       !group.GetObjectFromModel().Equals(newMember) && !group.GetObjectFromModel().Members.Contains(newMember));
                if (firstGroupEntryMatching == null)
                {
                    var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlManageLibraryNoGroupMembershipAvailable");
                    var message = ResourceUtil.GetResource(this._resourceManager, "lblManageLibraryNoGroupMembershipAvailable");
                    this._view.ShowWarning(new WarningMessage(ttlMessage, message));
                    return;
                }
                var firstGroupMatching = firstGroupEntryMatching.GetObjectFromModel();
                firstGroupMatching.Members.Add(newMember);
                // Recorded in CurrentGroupMembership, the list that the GroupMemberOf delete
                // handler passes to TryDeleteMembership.
                this._view.ManageLibraryModel.CurrentGroupMembership.Add(new MemberEntryModel(newMember, firstGroupMatching, false));
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void View_GroupMemberOf_DeleteClick(object sender, EventArgs e)
        {
            try
            {
                this.TryDeleteMembership(this._view.ManageLibraryModel.CurrentGroupMembership, this._view.SelectedGroupMemberOfEntry);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void View_GroupMemberOf_DeleteAllClick(object sender, EventArgs e)
        {
        }

        private void View_GroupPermissions_AddClick(object sender, EventArgs e)
        {
            try
            {
                if (this._view.SelectedGroupEntry == null || this._view.SelectedGroupEntry.GetObjectFromModel() == null)
                {
                    var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlManageLibraryNoGroupSelected");
                    var message = ResourceUtil.GetResource(this._resourceManager, "lblManageLibraryNoGroupSelected");
                    this._view.ShowWarning(new WarningMessage(ttlMessage, message));
                    return;
                }
                // Groups receive permissions the same way as users, through
                // TryAddPermissionForMember, with the group permission list as target.
                this.TryAddPermissionForMember(this._view.SelectedGroupEntry.GetObjectFromModel(), this._view.ManageLibraryModel.CurrentGroupPermissions);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void View_GroupPermission_DeleteClick(object sender, EventArgs e)
        {
            try
            {
                // Same owner rule and confirmation as the user permission delete, applied to the
                // group's permission list.
                this.TryDeletePermission(this._view.SelectedGroupPermissionEntry, this._view.ManageLibraryModel.CurrentGroupPermissions);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void View_GroupPermissions_DeleteAllClick(object sender, EventArgs e)
        {
        }

        private void View_GroupPermission_EditClick(object sender, EventArgs e)
        {
        }

        private void View_GroupNotifications_AddClick(object sender, EventArgs e)
        {
            try
            {
                if (this._view.SelectedGroupEntry == null || this._view.SelectedGroupEntry.GetObjectFromModel() == null)
                {
                    var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlManageLibraryNoGroupSelected");
                    var message = ResourceUtil.GetResource(this._resourceManager, "lblManageLibraryNoGroupSelected");
                    this._view.ShowWarning(new WarningMessage(ttlMessage, message));
                    return;
                }
                // Groups follow the same notification path as users, but CanUserManage never
                // applies to a group, so only folders where the group has a direct permission are
                // eligible.
                this.TryAddNotificationForMember(this._view.SelectedGroupEntry.GetObjectFromModel(), this._view.ManageLibraryModel.CurrentGroupNotifications);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void View_GroupNotification_DeleteClick(object sender, EventArgs e)
        {
            try
            {
                // Removes the group's notification from its folder and from
                // CurrentGroupNotifications.
                this.TryDeleteNotification(this._view.SelectedGroupNotificationEntry, this._view.ManageLibraryModel.CurrentGroupNotifications);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void View_GroupNotifications_DeleteAllClick(object sender, EventArgs e)
        {
        }

        private void View_GroupNotification_EditClick(object sender, EventArgs e)
        {
        }

        #endregion

        #region Data's Events

        private void ManageLibraryModel_PermissionEntry_PropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            try
            {
                // Only DataChangingEventArgs carry the entity, the new value and the Cancel flag;
                // other PropertyChangingEventArgs pass through unchecked.
                var dataEvent = e as DataChangingEventArgs;
                if (dataEvent != null)
                {
                    var permissionChanging = dataEvent.Entity as PermissionEntryModel;
                    if (permissionChanging != null)
                    {
                        // A folder owner's Manager permission is locked: any property change on
                        // that entry is cancelled, whatever the property, so its role, member and
                        // folder stay as they are. Entries with no folder, or a folder with no
                        // owner, skip this check.
                        if (permissionChanging.Folder != null && permissionChanging.Folder.Owner != null)
                        {
                            var isManager = permissionChanging.Role.Equals(RoleType.Manager);
                            var isFolderOwner = permissionChanging.Folder.Owner.Equals(permissionChanging.Member);
                            if (isManager && isFolderOwner)
                            {
                                var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlCannotChangeManagerPermissionForFolderOwner");
                                var message = ResourceUtil.GetResource(this._resourceManager, "msgCannotChangeManagerPermissionForFolderOwner");
                                WarningMessage warning = new WarningMessage(ttlMessage, message);
                                this._view.ShowWarning(warning);
                                dataEvent.Cancel = true;
                                return;
                            }
                        }
                        // Changing the member is refused if the folder already has a permission
                        // whose member equals the new value, keeping one permission per member per
                        // folder.
                        if (e.PropertyName == PermissionEntryModel.PROPERTY_MEMBER && permissionChanging.Folder.Permissions.Any(entry =>
                                                                                                                                (dataEvent.NewValue).Equals(entry.Member)))
                        {
                            var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlCannotAssignMultiplePermissionForOneUser");
                            var message = ResourceUtil.GetResource(this._resourceManager, "msgCannotAssignMultiplePermissionForOneUser");
                            WarningMessage warning = new WarningMessage(ttlMessage, message);
                            this._view.ShowWarning(warning);
                            dataEvent.Cancel = true;
                            return;
                        }
                        else if (e.PropertyName == PermissionEntryModel.PROPERTY_FOLDER && (dataEvent.NewValue as FolderSettings).Permissions.Any(entry =>
                                                                                                                           permissionChanging.Member.Equals(entry.Member)))
                        {
                            // Reached when the folder is being changed and the target folder
                            // already has a permission for this member. Moving there would give
                            // the member two permissions on one folder, so the move is cancelled.
                            var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlCannotAssignMultiplePermissionForOneUser");
                            var message = ResourceUtil.GetResource(this._resourceManager, "msgCannotAssignMultiplePermissionForOneUser");
                            WarningMessage warning = new WarningMessage(ttlMessage, message);
                            this._view.ShowWarning(warning);
                            dataEvent.Cancel = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void ManageLibraryModel_NotificationEntry_PropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            try
            {
                var dataEvent = e as DataChangingEventArgs;
                if (dataEvent != null)
                {
                    var notificationChanging = dataEvent.Entity as NotificationEntryModel;
                    if (notificationChanging != null)
                    {
                        // A new alert is refused if the entry's folder already holds a
                        // notification for the same member with that alert. Notifications with a
                        // null member are skipped in the comparison.
                        if (e.PropertyName == NotificationEntryModel.PROPERTY_ALERT)
                        {
                            AlertType newAlert = (AlertType)dataEvent.NewValue;
                            if (notificationChanging.Folder.Notifications.Any(entry =>
                                                                              entry.Member != null && entry.Member.Equals(notificationChanging.Member) &&
                                                                              newAlert.Equals(entry.Alert)))
                            {
                                var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlNotificationAlreadyExists");
                                var message = ResourceUtil.GetResource(this._resourceManager, "msgNotificationAlreadyExists");
                                WarningMessage warning = new WarningMessage(ttlMessage, message);
                                this._view.ShowWarning(warning);
                                dataEvent.Cancel = true;
                                return;
                            }
                        }
                        // Moving the entry to another folder is refused if that folder already has
                        // a notification for the same member with the entry's current alert, so a
                        // member holds each alert at most once per folder.
                        if (e.PropertyName == NotificationEntryModel.PROPERTY_FOLDER && (dataEvent.NewValue as FolderSettings).Notifications.Any(entry =>
                                                                                                                                              entry.Member != null && entry.Member.Equals(notificationChanging.Member) &&
                                                                                                                                              entry.Alert.Equals(notificationChanging.Alert)))
                        {
                            var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlNotificationAlreadyExists");
                            var message = ResourceUtil.GetResource(this._resourceManager, "msgNotificationAlreadyExists");
                            WarningMessage warning = new WarningMessage(ttlMessage, message);
                            this._view.ShowWarning(warning);
                            dataEvent.Cancel = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void ManageLibraryModel_UserEntry_PropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            try
            {
                var dataEvent = e as DataChangingEventArgs;
                if (dataEvent != null)
                {
                    var data = dataEvent.Entity as UserEntryModel;
                    // Email rules, checked in order: a saved user's email cannot change, the new
                    // value must be a string that FormatUtil.IsValidEmail accepts, and it must not
                    // match any listed user's email.
                    if (e.PropertyName == "Email")
                    {
                        if (dataEvent.Entity is UserEntryModel && (dataEvent.Entity as UserEntryModel).IsSaved)
                        {
                            var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlEmailCannotBeChanged");
                            var message = ResourceUtil.GetResource(this._resourceManager, "msgEmailCannotBeChanged");
                            WarningMessage warning = new WarningMessage(ttlMessage, message);
                            this._view.ShowWarning(warning);
                            dataEvent.Cancel = true;
                            return;
                        }
                        var nextValue = dataEvent.NewValue as String;
                        if (nextValue == null || FormatUtil.IsValidEmail(nextValue) == false)
                        {
                            var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlEmailNotValid");
                            var message = ResourceUtil.GetResource(this._resourceManager, "msgEmailNotValid");
                            WarningMessage warning = new WarningMessage(ttlMessage, message);
                            this._view.ShowWarning(warning);
                            dataEvent.Cancel = true;
                            return;
                        }
                        // Both sides are lower-cased, so addresses that differ only in letter case
                        // count as duplicates.
                        if (this._view.ManageLibraryModel.Users.Any(entry => dataEvent.NewValue.ToString().ToLower().Equals(entry.Email.ToLower())))
                        {
                            var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlEmailAlreadyUsed");
                            var message = ResourceUtil.GetResource(this._resourceManager, "msgEmailAlreadyUsed");
                            WarningMessage warning = new WarningMessage(ttlMessage, message);
                            this._view.ShowWarning(warning);
                            dataEvent.Cancel = true;
                            return;
                        }
                    }
                    // Clearing IsAdministrator is refused for the library owner and for the
                    // current user, while setting it to true passes without checks. NewValue is
                    // cast to bool for this property.
                    if (e.PropertyName == "IsAdministrator" && (bool)(dataEvent.NewValue) == false)
                    {
                        // The owner is matched with IsSameUser against the user object behind the
                        // entry that raised the event.
                        if (this._view.ManageLibraryModel.Library.Owner.IsSameUser(data.GetObjectFromModel()))
                        {
                            var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlCannotRemoveLibraryOwnerFromProfileLibraryManagers");
                            var message = ResourceUtil.GetResource(this._resourceManager, "msgCannotRemoveLibraryOwnerFromProfileLibraryManagers");
                            WarningMessage warning = new WarningMessage(ttlMessage, message);
                            this._view.ShowWarning(warning);
                            dataEvent.Cancel = true;
                            return;
                        }
                        // This check uses the view's selected user entry and compares its email
                        // with CurrentUserId, ignoring case. The warning text is formatted with
                        // the current user id.
                        if (this._view.ManageLibraryModel.CurrentUserId.ToLower() == this._view.SelectedUserEntry.Email.ToLower())
                        {
                            var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlManageLibraryCannotRemoveAdministratorRightForCurrentUser");
                            var message = string.Format(ResourceUtil.GetResource(this._resourceManager, "lblManageLibraryCannotRemoveAdministratorRightForCurrentUser"),
                                                        this._view.ManageLibraryModel.CurrentUserId);
                            this._view.ShowWarning(new WarningMessage(ttlMessage, message));
                            dataEvent.Cancel = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void ManageLibraryModel_GroupEntry_PropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            try
            {
                var dataEvent = e as DataChangingEventArgs;
                // Only name changes are checked: a saved group's name cannot change, and a new
                // name must not equal any existing group name.
                if (dataEvent != null && dataEvent.PropertyName == GroupEntryModel.PROPERTY_NAME)
                {
                    if (dataEvent.Entity is GroupEntryModel && (dataEvent.Entity as GroupEntryModel).IsSaved)
                    {
                        var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlGroupNameCannotBeChanged");
                        var message = ResourceUtil.GetResource(this._resourceManager, "msgGroupNameCannotBeChanged");
                        WarningMessage warning = new WarningMessage(ttlMessage, message);
                        this._view.ShowWarning(warning);
                        dataEvent.Cancel = true;
                        return;
                    }
                    // When NewValue is a string, Equals compares ordinally and case-sensitively,
                    // so group names that differ only in letter case are accepted as distinct,
                    // unlike emails.
                    if (this._view.ManageLibraryModel.Groups.Any(entry => dataEvent.NewValue.Equals(entry.Name)))
                    {
                        var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlGroupNameAlreadyUsed");
                        var message = ResourceUtil.GetResource(this._resourceManager, "msgGroupNameAlreadyUsed");
                        WarningMessage warning = new WarningMessage(ttlMessage, message);
                        this._view.ShowWarning(warning);
                        dataEvent.Cancel = true;
                    }
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void ManageLibraryModel_GroupMemberEntry_PropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            try
            {
                var dataEvent = e as DataChangingEventArgs;
                if (dataEvent != null)
                {
                    var groupMemberEntry = dataEvent.Entity as MemberEntryModel;
                    // Changing a membership entry's member is refused when the entry's group
                    // already lists the new value, so this edit never puts the same member in a
                    // group twice.
                    if (groupMemberEntry != null && dataEvent.PropertyName == MemberEntryModel.PROPERTY_MEMBER &&
                        groupMemberEntry.Group.Members.Any(entry => dataEvent.NewValue.Equals(entry)))
                    {
                        var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlGroupMemberAlreadyAssigned");
                        var message = ResourceUtil.GetResource(this._resourceManager, "msgGroupMemberAlreadyAssigned");
                        WarningMessage warning = new WarningMessage(ttlMessage, message);
                        this._view.ShowWarning(warning);
                        dataEvent.Cancel = true;
                    }
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void ManageLibraryModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                var userEntry = sender as UserEntryModel;
                // Reacts only when the sender is a user entry whose email changed; other senders
                // and properties are ignored.
                if (userEntry != null && e.PropertyName == UserEntryModel.PROPERTY_EMAIL)
                {
                    string firstName = userEntry.FirstName;
                    string lastName = userEntry.LastName;
                    string organization = userEntry.Organization;
                    // The current names and organization are passed by ref, so whatever the helper
                    // leaves in them is written back to the entry, including values it leaves
                    // unchanged.
                    StringUtil.ExtractFirstNameLastNameAndOrganizationFromEmail(userEntry.Email, ref firstName, ref lastName, ref organization);
                    userEntry.FirstName = firstName;
                    userEntry.LastName = lastName;
                    userEntry.Organization = organization;
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void EditPermissionNotificationPresenter_Closed(object sender, ObjectEventArgs e)
        {
            try
            {
                EditPermissionNotificationPresenter presenter = sender as EditPermissionNotificationPresenter;
                if (presenter != null)
                {
                    // The handler unsubscribes itself first, matching the single subscription made
                    // each time an edit dialog is opened.
                    presenter.Closed -= EditPermissionNotificationPresenter_Closed;
                }
                // When ObjectEventArgsUtil.IsNullOrEmpty reports the arguments as empty, nothing
                // is applied and the entry keeps its old values.
                if (!ObjectEventArgsUtil.IsNullOrEmpty(e))
                {
                    if (e.Object is EditPermissionModel)
                    {
                        var editPermissionModel = (EditPermissionModel)e.Object;
                        // Writes the chosen folder, role and recursion flag back onto the
                        // permission entry that was selected when the dialog opened.
                        editPermissionModel.PermissionEntry.Folder = editPermissionModel.SelectedFolder;
                        editPermissionModel.PermissionEntry.Role = editPermissionModel.SelectedRole;
                        editPermissionModel.PermissionEntry.ApplyRecursively = editPermissionModel.ApplyRecursively;
                    }
                    else if (e.Object is EditNotificationModel)
                    {
                        var editNotificationModel = (EditNotificationModel)e.Object;
                        // Writes the chosen folder, alert and recursion flag back onto the
                        // notification entry that was selected when the dialog opened.
                        editNotificationModel.NotificationEntry.Folder = editNotificationModel.SelectedFolder;
                        editNotificationModel.NotificationEntry.Alert = editNotificationModel.SelectedAlert;
                        editNotificationModel.NotificationEntry.ApplyRecursively = editNotificationModel.ApplyRecursively;
                    }
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        #endregion

        #region Aggregations

        /// <summary>
        /// Returns false, after a warning, only for a Manager permission held by the folder's
        /// owner; entries without a folder or owner can be deleted. Example: owner U with Manager
        /// on folder F is blocked, while U with Guest on F, or another member with Manager on F,
        /// passes.
        /// </summary>
        private Boolean CanDeletePermission(PermissionEntryModel permissionEntry)
        {
            if (permissionEntry.Folder != null && permissionEntry.Folder.Owner != null)
            {
                var isManager = permissionEntry.Role.Equals(RoleType.Manager);
                var isFolderOwner = permissionEntry.Folder.Owner.Equals(permissionEntry.Member);
                if (isManager && isFolderOwner)
                {
                    var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlCannotRemoveManagerPermissionForFolderOwner");
                    var message = ResourceUtil.GetResource(this._resourceManager, "msgCannotRemoveManagerPermissionForFolderOwner");
                    WarningMessage warning = new WarningMessage(ttlMessage, message);
                    this._view.ShowWarning(warning);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Each entry is removed from its group's Members and then from the shown list. Callers
        /// pass one selected entry, which C# wraps in a one-element array, so the warning branch
        /// applies only when the array itself is null or empty.
        /// </summary>
        private Boolean TryDeleteMembership(IList<MemberEntryModel> currentList, params MemberEntryModel[] memberEntriesToDelete)
        {
            if (memberEntriesToDelete == null || memberEntriesToDelete.Length == 0)
            {
                var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlManageLibraryNoMembershipSelected");
                var message = ResourceUtil.GetResource(this._resourceManager, "lblManageLibraryNoMembershipSelected");
                this._view.ShowWarning(new WarningMessage(ttlMessage, message));
                return false;
            }
            foreach (var memberEntryToDelete in memberEntriesToDelete)
            {
                memberEntryToDelete.Group.Members.Remove(memberEntryToDelete.Member);
                currentList.Remove(memberEntryToDelete);
            }
            return true;
        }

        private Boolean TryAddPermissionForMember(IMember newMember, IList<PermissionEntryModel> currentList)
        {
            // A library with no root folders cannot take permissions. The count is read from
            // RootFolders, while the search below walks the model's Folders list.
            if (this._view.ManageLibraryModel.Library == null || this._view.ManageLibraryModel.Library.RootFolders.Count == 0)
            {
                var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlManageLibraryNoFolderCreated");
                var message = ResourceUtil.GetResource(this._resourceManager, "lblManageLibraryNoFolderCreated");
                this._view.ShowWarning(new WarningMessage(ttlMessage, message));
                return false;
            }
            // Picks the first folder in Folders where the member has no direct permission;
            // permissions held by its groups are not considered here. Example: with folders F1 and
            // F2 and the member listed on F1, F2 is chosen and the member gets the Guest role
            // there.
            var folderThatCanGetPermissions = this._view.ManageLibraryModel.Folders.FirstOrDefault(folder =>
                                                                                                   !folder.Permissions.Any(permission => newMember.Equals(permission.Member)));
            if (folderThatCanGetPermissions == null)
            {
                var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlManageLibraryNoFolderAvailableForPermission");
                var message = ResourceUtil.GetResource(this._resourceManager, "lblManageLibraryNoFolderAvailableForPermission");
                this._view.ShowWarning(new WarningMessage(ttlMessage, message));
                return false;
            }
            var permissionEntry = new PermissionEntry(newMember, RoleType.Guest);
            folderThatCanGetPermissions.Permissions.Add(permissionEntry);
            // The entry is written to the folder settings and to the caller's list, with the
            // chosen folder recorded in the entry model.
            currentList.Add(new PermissionEntryModel(permissionEntry, folderThatCanGetPermissions, false));
            return true;
        }

        private Boolean TryDeletePermission(PermissionEntryModel selectedPermissionEntry, IList<PermissionEntryModel> currentList)
        {
            if (selectedPermissionEntry == null || selectedPermissionEntry.GetObjectFromModel() == null)
            {
                var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlManageLibraryNoPermissionSelected");
                var message = ResourceUtil.GetResource(this._resourceManager, "lblManageLibraryNoPermissionSelected");
                this._view.ShowWarning(new WarningMessage(ttlMessage, message));
                return false;
            }
            // Taken before the checks so the notification cleanup below can match on this
            // permission's member.
            PermissionEntry selectedPermission = selectedPermissionEntry.GetObjectFromModel();
            if (!this.CanDeletePermission(selectedPermissionEntry))
            {
                return false;
            }
            var title = ResourceUtil.GetResource(this._resourceManager, "ttlManageLibraryConfirmPermissionDeletion");
            var messageBoxContent = ResourceUtil.GetResource(this._resourceManager, "lblManageLibraryConfirmPermissionDeletion");
            if (this._view.ShowQuestion(new QuestionMessage(title, messageBoxContent, MessageBoxButton.YesNo)) == DialogResult.No)
            {
                return false;
            }
            // Every notification the member has on this folder, of any alert type, is removed
            // before the permission itself is removed.
            selectedPermissionEntry.Folder.Notifications.RemoveAll(new Predicate<NotificationEntry>(notification => selectedPermission.Member.Equals(notification.Member)));
            selectedPermissionEntry.Folder.Permissions.Remove(selectedPermission);
            currentList.Remove(selectedPermissionEntry);
            return true;
        }

        private Boolean TryAddNotificationForMember(IMember newMember, IList<NotificationEntryModel> currentList)
        {
            // The root-folder check comes before any member or folder lookup.
            if (this._view.ManageLibraryModel.Library.RootFolders.Count == 0)
            {
                var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlManageLibraryNoFolderCreated");
                var message = ResourceUtil.GetResource(this._resourceManager, "lblManageLibraryNoFolderCreated");
                this._view.ShowWarning(new WarningMessage(ttlMessage, message));
                return false;
            }
            List<FolderSettings> foldersThatNewMemberCanView;
            // A user who can manage the library may get notifications on every folder; any other
            // user, and every group, only on folders where it holds a direct permission.
            if (newMember is User && this._view.ManageLibraryModel.CanUserManage((newMember as User).UserId))
            {
                foldersThatNewMemberCanView = this._view.ManageLibraryModel.Folders;
            }
            else
            {
                foldersThatNewMemberCanView = this._view.ManageLibraryModel.Folders.Where(folder =>
                                                                                          folder.Permissions.Any(permission => permission.Member.Equals(newMember)))
                                                                                   .ToList();
            }
            if (foldersThatNewMemberCanView == null || foldersThatNewMemberCanView.Count == 0)
            {
                var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlManageLibraryNoSufficientFolderRightsForNotification");
                var message = ResourceUtil.GetResource(this._resourceManager, "lblManageLibraryNoSufficientFolderRightsForNotification");
                this._view.ShowWarning(new WarningMessage(ttlMessage, message));
                return false;
            }
            FolderSettings folderAssociableForNotification = null;
            var alerType = AlertType.Creation;
            // Alert types are tried in Enum.GetValues order, and within each alert the first
            // eligible folder lacking that member and alert wins. Example: two viewable folders
            // that both already have the first alert, with the second alert free on the first
            // folder, give the first folder with the second alert.
            foreach (AlertType alertType in Enum.GetValues(typeof(AlertType)))
            {
                folderAssociableForNotification = foldersThatNewMemberCanView.FirstOrDefault(folder => !folder.Notifications.Any(notification =>
                                                                                                                                notification.Member.Equals(newMember) &&
                                                                                                                                notification.Alert == alertType));
                if (folderAssociableForNotification != null)
                {
                    alerType = alertType;
                    break;
                }
            }
            if (folderAssociableForNotification == null)
            {
                var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlManageLibraryAllNotificationAssigned");
                var message = ResourceUtil.GetResource(this._resourceManager, "lblManageLibraryAllNotificationAssigned");
                this._view.ShowWarning(new WarningMessage(ttlMessage, message));
                return false;
            }
            // The new entry is stored in the chosen folder and mirrored in the caller's list.
            var notificationEntry = new NotificationEntry(newMember, alerType);
            folderAssociableForNotification.Notifications.Add(notificationEntry);
            currentList.Add(new NotificationEntryModel(notificationEntry, folderAssociableForNotification, false));
            return true;
        }

        /// <summary>
        /// Unlike permissions, notifications are removed without a confirmation question or an
        /// owner check.
        /// </summary>
        private Boolean TryDeleteNotification(NotificationEntryModel selectedNotificationEntry, IList<NotificationEntryModel> currentList)
        {
            if (selectedNotificationEntry == null || selectedNotificationEntry.GetObjectFromModel() == null)
            {
                var ttlMessage = ResourceUtil.GetResource(this._resourceManager, "ttlManageLibraryNoNotificationSelected");
                var message = ResourceUtil.GetResource(this._resourceManager, "lblManageLibraryNoNotificationSelected");
                this._view.ShowWarning(new WarningMessage(ttlMessage, message));
                return false;
            }
            selectedNotificationEntry.Folder.Notifications.Remove(selectedNotificationEntry.GetObjectFromModel());
            currentList.Remove(selectedNotificationEntry);
            return true;
        }

        /// <summary>
        /// One confirmation covers all passed groups. On Yes, each group is removed from every
        /// group's members, from every folder's permissions and notifications, and finally from the
        /// model's group list. Any answer other than Yes leaves everything unchanged, whereas user
        /// deletion cancels only on No.
        /// </summary>
        private void DeleteGroup(params GroupEntryModel[] groupEntriesToRemove)
        {
            var title = ResourceUtil.GetResource(this._resourceManager, "ttlManageLibraryConfirmGroupDeletion");
            var messageBoxContent = ResourceUtil.GetResource(this._resourceManager, "lblManageLibraryConfirmGroupDeletion");
            if (this._view.ShowQuestion(new QuestionMessage(title, messageBoxContent, MessageBoxButton.YesNo)) == DialogResult.Yes)
            {
                foreach (var groupEntryToRemove in groupEntriesToRemove)
                {
                    var groupToRemove = groupEntryToRemove.GetObjectFromModel();
                    // The loop only changes each group's Members list; the entry itself is removed
                    // from Groups after the loop has finished, outside the enumeration.
                    foreach (var groupEntry in this._view.ManageLibraryModel.Groups)
                    {
                        groupEntry.GetObjectFromModel().Members.Remove(groupToRemove);
                    }
                    foreach (var folderSettings in this._view.ManageLibraryModel.Folders)
                    {
                        folderSettings.Permissions.RemoveAll(new Predicate<PermissionEntry>(permission => groupToRemove.Equals(permission.Member)));
                        folderSettings.Notifications.RemoveAll(new Predicate<NotificationEntry>(notification => groupToRemove.Equals(notification.Member)));
                    }
                    this._view.ManageLibraryModel.Groups.Remove(groupEntryToRemove);
                }
            }
        }

        #endregion
    }
}

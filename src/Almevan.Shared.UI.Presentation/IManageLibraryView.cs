/*
 * Administration dialog for a library that covers users, groups, folder permissions and folder
 * notifications. Every event carries plain EventArgs, so the presenter learns which item an action
 * targets by reading the matching Selected... getter. Editing a permission or notification opens a
 * child dialog through one of the ShowEditPermissionNotification overloads. The whole dialog state
 * travels in ManageLibraryModel, and CloseManageLibraryDialog ends the dialog.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public interface IManageLibraryView : IBaseView
    {
        event EventHandler<EventArgs> Ok_Clicked;
        event EventHandler<EventArgs> Cancel_Clicked;
        /// <summary>
        /// User and group list actions. Deletes must read SelectedUserEntry or SelectedGroupEntry,
        /// because the events themselves name no item.
        /// </summary>
        event EventHandler<EventArgs> Users_AddClick;
        event EventHandler<EventArgs> Users_DeleteClick;
        event EventHandler<EventArgs> Groups_AddClick;
        event EventHandler<EventArgs> Group_DeleteClick;
        event EventHandler<EventArgs> Groups_DeleteAllClick;
        /// <summary>
        /// Permission and notification events without a prefix pair with the SelectedFolder...
        /// getters below.
        /// </summary>
        event EventHandler<EventArgs> Permissions_AddClick;
        event EventHandler<EventArgs> Permission_DeleteClick;
        event EventHandler<EventArgs> Permissions_DeleteAllClick;
        event EventHandler<EventArgs> Notifications_AddClick;
        event EventHandler<EventArgs> Notification_DeleteClick;
        event EventHandler<EventArgs> Notifications_DeleteAllClick;
        /// <summary>
        /// User-prefixed events act on entries of the selected user and pair with the
        /// SelectedUser... getters. Among these, only the permission and notification lists have
        /// edit events.
        /// </summary>
        event EventHandler<EventArgs> UserMemberOf_AddClick;
        event EventHandler<EventArgs> UserMemberOf_DeleteClick;
        event EventHandler<EventArgs> UserMemberOf_DeleteAllClick;
        event EventHandler<EventArgs> UserPermissions_AddClick;
        event EventHandler<EventArgs> UserPermission_DeleteClick;
        event EventHandler<EventArgs> UserPermissions_DeleteAllClick;
        event EventHandler<EventArgs> UserPermission_EditClick;
        event EventHandler<EventArgs> UserNotifications_AddClick;
        event EventHandler<EventArgs> UserNotification_DeleteClick;
        event EventHandler<EventArgs> UserNotifications_DeleteAllClick;
        event EventHandler<EventArgs> UserNotification_EditClick;
        /// <summary>
        /// Group-prefixed events mirror the user ones. Members and member-of both use
        /// MemberEntryModel, and the two getters tell them apart.
        /// </summary>
        event EventHandler<EventArgs> GroupMembers_AddClick;
        event EventHandler<EventArgs> GroupMember_DeleteClick;
        event EventHandler<EventArgs> GroupMembers_DeleteAllClick;
        event EventHandler<EventArgs> GroupMemberOf_AddClick;
        event EventHandler<EventArgs> GroupMemberOf_DeleteClick;
        event EventHandler<EventArgs> GroupMemberOf_DeleteAllClick;
        event EventHandler<EventArgs> GroupPermissions_AddClick;
        event EventHandler<EventArgs> GroupPermission_DeleteClick;
        event EventHandler<EventArgs> GroupPermissions_DeleteAllClick;
        event EventHandler<EventArgs> GroupPermission_EditClick;
        event EventHandler<EventArgs> GroupNotifications_AddClick;
        event EventHandler<EventArgs> GroupNotification_DeleteClick;
        event EventHandler<EventArgs> GroupNotifications_DeleteAllClick;
        event EventHandler<EventArgs> GroupNotification_EditClick;

        /// <summary>
        /// A single model carries all the dialog data; the presenter assigns it to display and
        /// reads it back.
        /// </summary>
        ManageLibraryModel ManageLibraryModel { get; set; }

        /// <summary>
        /// All selection properties are get-only: the view owns the selection and only reports it.
        /// </summary>
        UserEntryModel SelectedUserEntry { get; }
        GroupEntryModel SelectedGroupEntry { get; }
        PermissionEntryModel SelectedFolderPermissionEntry { get; }
        NotificationEntryModel SelectedFolderNotificationEntry { get; }

        MemberEntryModel SelectedUserMemberOfEntry { get; }
        PermissionEntryModel SelectedUserPermissionEntry { get; }
        NotificationEntryModel SelectedUserNotificationEntry { get; }

        MemberEntryModel SelectedGroupMemberEntry { get; }
        MemberEntryModel SelectedGroupMemberOfEntry { get; }
        PermissionEntryModel SelectedGroupPermissionEntry { get; }
        NotificationEntryModel SelectedGroupNotificationEntry { get; }

        void CloseManageLibraryDialog();
        /// <summary>
        /// The two overloads return the same presenter type, and the compiler picks one by whether
        /// a permission or a notification model is passed.
        /// </summary>
        EditPermissionNotificationPresenter ShowEditPermissionNotification(EditPermissionModel data);
        EditPermissionNotificationPresenter ShowEditPermissionNotification(EditNotificationModel data);
    }
}

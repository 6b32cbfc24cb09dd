/*
 * Builds the bindable lists behind the library manager from a LibrarySettings object and writes
 * the edited users, managers and groups back into it. Setting Library fills Users, Groups and the
 * flattened Folders. The Reset methods then rebuild the lists for the user, group or folder
 * selected from those. Every entry model is wired through Add: its finished changes are relayed as
 * PropertyChanged with the entry as sender, and its pending changes go out through one
 * PropertyChanging event per kind of entry, where a handler can refuse them. Edits reach the
 * settings only when GetObjectFromModel is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the library manager: the users, groups and folders of the library, with the memberships,
    /// permissions and notifications of the user, group or folder selected.
    /// </summary>
    public class ManageLibraryModel : INotifyPropertyChanged
    {
        #region Variables

        /// <summary>
        /// The settings being edited. GetObjectFromModel overwrites its user, manager and group
        /// lists in place, so Library returns that same instance afterwards.
        /// </summary>
        private LibrarySettings _library;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ManageLibraryModel"/> class.
        /// </summary>
        public ManageLibraryModel()
        {
            Users = new BindingList<UserEntryModel>();
            Groups = new BindingList<GroupEntryModel>();
            Folders = new List<FolderSettings>();
            CurrentUserMembership = new BindingList<MemberEntryModel>();
            CurrentUserPermissions = new BindingList<PermissionEntryModel>();
            CurrentUserNotifications = new BindingList<NotificationEntryModel>();
            CurrentGroupMembers = new BindingList<MemberEntryModel>();
            CurrentGroupMembership = new BindingList<MemberEntryModel>();
            CurrentGroupPermissions = new BindingList<PermissionEntryModel>();
            CurrentGroupNotifications = new BindingList<NotificationEntryModel>();
            CurrentFolderPermissions = new BindingList<PermissionEntryModel>();
            CurrentFolderNotifications = new BindingList<NotificationEntryModel>();
        }

        #endregion

        #region Properties

        public ManageLibrarySelectionType Type { get; set; }

        /// <summary>
        /// The value is passed to each entry model as it is built. Entries already listed keep the
        /// value they were built with, so set this before Library or a Reset call for it to reach
        /// them.
        /// </summary>
        public bool IsReadOnly { get; set; }

        public string CurrentUserId { get; set; }

        public ResourceManager ResourceManager { get; set; }

        public string Title
        {
            get { return _library != null ? _library.DisplayName : string.Empty; }
        }

        /// <summary>
        /// Gets or sets the settings of the library; setting them lists its users, groups and folders.
        /// </summary>
        public LibrarySettings Library
        {
            get { return _library; }
            set
            {
                _library = value;
                // The lists are cleared even when the new value is null, which leaves the manager
                // empty.
                Users.Clear();
                Groups.Clear();
                Folders.Clear();

                if (_library != null)
                {
                    foreach (User user in _library.Users)
                    {
                        // Whether a user is a manager comes from the settings' own Managers list,
                        // checked with that list's Contains.
                        Add(Users, new UserEntryModel(user, _library.Managers.Contains(user), IsReadOnly, true), UserEntry_Changing);
                    }

                    foreach (Group group in _library.Groups)
                    {
                        Add(Groups, new GroupEntryModel(group, IsReadOnly, true), GroupEntry_Changing);
                    }

                    // Folders are flattened depth first, with each folder before its sub-folders:
                    // root A holding B, B holding C, and root D give A, B, C, D.
                    AddFolders(_library.RootFolders);
                }

                OnPropertyChanged("Library");
            }
        }

        public BindingList<UserEntryModel> Users { get; private set; }

        public BindingList<GroupEntryModel> Groups { get; private set; }

        /// <summary>
        /// Gets all the folders of the library, sub-folders included.
        /// </summary>
        public List<FolderSettings> Folders { get; private set; }

        public FolderSettings SelectedFolder { get; set; }

        /// <summary>
        /// Gets the users and groups as offered in the lists: display name and member.
        /// </summary>
        public List<KeyValuePair<string, IMember>> MemberList
        {
            get
            {
                // Users come before groups. Each read builds a new list from the objects the
                // entries return at that moment.
                return Users.Select(entry => (IMember)entry.GetObjectFromModel())
                            .Concat(Groups.Select(entry => (IMember)entry.GetObjectFromModel()))
                            .Select(member => new KeyValuePair<string, IMember>(member.DisplayMember, member))
                            .ToList();
            }
        }

        /// <summary>
        /// Gets the folders as offered in the lists: name and folder.
        /// </summary>
        public List<KeyValuePair<string, FolderSettings>> FolderList
        {
            get { return Folders.Select(folder => new KeyValuePair<string, FolderSettings>(folder.Name, folder)).ToList(); }
        }

        /// <summary>
        /// Gets the roles as offered in the lists: display name and role.
        /// </summary>
        public List<KeyValuePair<string, RoleType>> Roles
        {
            get { return GetDisplayList<RoleType>("lblRoleTypeDisplayName_"); }
        }

        /// <summary>
        /// Gets the alerts as offered in the lists: display name and alert.
        /// </summary>
        public List<KeyValuePair<string, AlertType>> Alerts
        {
            get { return GetDisplayList<AlertType>("lblAlertTypeDisplayName_"); }
        }

        public BindingList<MemberEntryModel> CurrentUserMembership { get; private set; }

        public BindingList<PermissionEntryModel> CurrentUserPermissions { get; private set; }

        public BindingList<NotificationEntryModel> CurrentUserNotifications { get; private set; }

        public BindingList<MemberEntryModel> CurrentGroupMembers { get; private set; }

        public BindingList<MemberEntryModel> CurrentGroupMembership { get; private set; }

        public BindingList<PermissionEntryModel> CurrentGroupPermissions { get; private set; }

        public BindingList<NotificationEntryModel> CurrentGroupNotifications { get; private set; }

        public BindingList<PermissionEntryModel> CurrentFolderPermissions { get; private set; }

        public BindingList<NotificationEntryModel> CurrentFolderNotifications { get; private set; }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        public event PropertyChangingEventHandler UserEntry_PropertyChanging;

        public event PropertyChangingEventHandler GroupEntry_PropertyChanging;

        public event PropertyChangingEventHandler GroupMemberEntry_PropertyChanging;

        public event PropertyChangingEventHandler PermissionEntry_PropertyChanging;

        public event PropertyChangingEventHandler NotificationEntry_PropertyChanging;

        #endregion

        #region Methods

        /// <summary>
        /// Selects the folder of the given path.
        /// </summary>
        /// <param name="folderName">The path of the folder.</param>
        /// <returns><c>true</c> if the library holds the folder.</returns>
        public bool TrySelectFolder(string folderName)
        {
            // Paths are compared ignoring case and the first match wins. With no match
            // SelectedFolder becomes null, which drops any earlier selection.
            SelectedFolder = Folders.FirstOrDefault(folder => string.Equals(folder.GetFullFolderPath(), folderName, StringComparison.OrdinalIgnoreCase));
            return SelectedFolder != null;
        }

        /// <summary>
        /// Determines whether the user manages the library (its owner or one of its managers).
        /// </summary>
        /// <param name="userId">The user.</param>
        public bool CanUserManage(string userId)
        {
            // Returns false when there is no library or the id is empty. The owner and managers
            // are matched by user id, ignoring case. Managers come from the settings object, so an
            // administrator flag ticked in Users counts only after GetObjectFromModel has written
            // it back.
            return _library != null && !string.IsNullOrEmpty(userId)
                   && ((_library.Owner != null && string.Equals(_library.Owner.UserId, userId, StringComparison.OrdinalIgnoreCase))
                       || _library.Managers.Any(manager => string.Equals(manager.UserId, userId, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// Determines whether the connected user manages the library.
        /// </summary>
        public bool CanCurrentUserManage()
        {
            return CanUserManage(CurrentUserId);
        }

        /// <summary>
        /// Adds a new user, its email empty until typed (the presenter compares the emails of all the users listed).
        /// </summary>
        public void AddUser()
        {
            // New entries pass false as the last argument, whereas entries loaded in the Library
            // setter pass true.
            Add(Users, new UserEntryModel(new User { Email = string.Empty }, false, IsReadOnly, false), UserEntry_Changing);
        }

        /// <summary>
        /// Adds a new group.
        /// </summary>
        public void AddGroup()
        {
            Add(Groups, new GroupEntryModel(new Group(), IsReadOnly, false), GroupEntry_Changing);
        }

        /// <summary>
        /// Gets the groups the member belongs to, directly or through other groups.
        /// </summary>
        /// <param name="member">The user or group.</param>
        public HashSet<IMember> GetRecursiveMemberMembership(IMember member)
        {
            HashSet<IMember> result = new HashSet<IMember>();
            Queue<IMember> toVisit = new Queue<IMember>();
            toVisit.Enqueue(member);

            // Breadth-first walk over the groups that hold each visited member. Only groups newly
            // added to the result are queued, so nested or cyclic memberships end. If U is in G1
            // and G1 is in G2, asking for U gives {G1, G2}. If G1 and G2 hold each other, asking
            // for G1 gives {G2, G1}, the member itself included.
            while (toVisit.Count > 0)
            {
                IMember current = toVisit.Dequeue();
                foreach (Group group in Groups.Select(entry => entry.GetObjectFromModel()).Where(group => group.Members.Contains(current)))
                {
                    if (result.Add(group))
                    {
                        toVisit.Enqueue(group);
                    }
                }
            }

            return result;
        }

        public void ResetCurrentUserMembership(User user)
        {
            ResetMembership(CurrentUserMembership, user);
        }

        public void ResetCurrentUserPermissions(User user)
        {
            // Takes the permissions of every folder, in Folders order, whose member equals the
            // user. A null user matches nothing, so the list ends empty.
            ResetPermissions(CurrentUserPermissions, folder => folder.Permissions.Where(entry => user != null && Equals(entry.Member, user)));
        }

        public void ResetCurrenUserNotifications(User user)
        {
            ResetNotifications(CurrentUserNotifications, folder => folder.Notifications.Where(entry => user != null && Equals(entry.Member, user)));
        }

        public void ResetCurrentGroupMembers(Group group)
        {
            // Each entry pairs one member with this group, in the group's member order. A null
            // group empties the list.
            Reset(CurrentGroupMembers, group == null ? Enumerable.Empty<MemberEntryModel>()
                : group.Members.Select(member => new MemberEntryModel(member, group, IsReadOnly)), GroupMemberEntry_Changing);
        }

        public void ResetCurrentGroupMembership(Group group)
        {
            ResetMembership(CurrentGroupMembership, group);
        }

        public void ResetCurrentGroupPermissions(Group group)
        {
            ResetPermissions(CurrentGroupPermissions, folder => folder.Permissions.Where(entry => group != null && Equals(entry.Member, group)));
        }

        public void ResetCurrentGroupNotifications(Group group)
        {
            ResetNotifications(CurrentGroupNotifications, folder => folder.Notifications.Where(entry => group != null && Equals(entry.Member, group)));
        }

        public void ResetCurrentFolerPermissions(FolderSettings folder)
        {
            // Only the folder equal by == to the one given contributes its permissions, each
            // paired with that folder.
            ResetPermissions(CurrentFolderPermissions, entry => entry == folder ? entry.Permissions : Enumerable.Empty<PermissionEntry>());
        }

        public void ResetCurrentFolderNotifications(FolderSettings folder)
        {
            ResetNotifications(CurrentFolderNotifications, entry => entry == folder ? entry.Notifications : Enumerable.Empty<NotificationEntry>());
        }

        /// <summary>
        /// Gets the library settings as edited: its users, managers and groups.
        /// </summary>
        public LibrarySettings GetObjectFromModel()
        {
            // With no library nothing is written and null is returned. Users, managers and groups
            // are replaced inside the same settings instance, and the managers are the users whose
            // entry has IsAdministrator set. Folders, permissions and notifications are not
            // rewritten here.
            if (_library != null)
            {
                _library.Users.Clear();
                _library.Users.AddRange(Users.Select(entry => entry.GetObjectFromModel()));
                _library.Managers.Clear();
                _library.Managers.AddRange(Users.Where(entry => entry.IsAdministrator).Select(entry => entry.GetObjectFromModel()));
                _library.Groups.Clear();
                _library.Groups.AddRange(Groups.Select(entry => entry.GetObjectFromModel()));
            }

            return _library;
        }

        /// <summary>
        /// Lists the values of an enumeration with their display name: the resource "prefix" + value name where
        /// the resource manager holds it, else the value name.
        /// </summary>
        private List<KeyValuePair<string, TEnum>> GetDisplayList<TEnum>(string resourcePrefix)
        {
            // ResourceManager.GetString returns null for a missing key, so both a missing manager
            // and a missing resource fall back to the value's name. For a role value named X the
            // key looked up is lblRoleTypeDisplayName_X.
            return Enum.GetValues(typeof(TEnum)).Cast<TEnum>()
                       .Select(value => new KeyValuePair<string, TEnum>((ResourceManager != null ? ResourceManager.GetString(resourcePrefix + value) : null) ?? value.ToString(), value))
                       .ToList();
        }

        private void AddFolders(IEnumerable<FolderSettings> folders)
        {
            foreach (FolderSettings folder in folders)
            {
                Folders.Add(folder);
                AddFolders(folder.Folders);
            }
        }

        /// <summary>
        /// Lists only the groups that hold the member directly, unlike
        /// GetRecursiveMemberMembership, and each entry pairs the member with one such group. A
        /// null member empties the list.
        /// </summary>
        private void ResetMembership(BindingList<MemberEntryModel> list, IMember member)
        {
            Reset(list, member == null ? Enumerable.Empty<MemberEntryModel>()
                : Groups.Select(entry => entry.GetObjectFromModel()).Where(group => group.Members.Contains(member))
                        .Select(group => new MemberEntryModel(member, group, IsReadOnly)), GroupMemberEntry_Changing);
        }

        private void ResetPermissions(BindingList<PermissionEntryModel> list, Func<FolderSettings, IEnumerable<PermissionEntry>> entries)
        {
            // The entries are built into a list in full before Reset clears the target. Each
            // permission is paired with the folder that holds it.
            Reset(list, Folders.SelectMany(folder => entries(folder).Select(entry => new PermissionEntryModel(entry, folder, IsReadOnly))).ToList(), PermissionEntry_Changing);
        }

        private void ResetNotifications(BindingList<NotificationEntryModel> list, Func<FolderSettings, IEnumerable<NotificationEntry>> entries)
        {
            Reset(list, Folders.SelectMany(folder => entries(folder).Select(entry => new NotificationEntryModel(entry, folder, IsReadOnly))).ToList(), NotificationEntry_Changing);
        }

        private void Reset<T>(BindingList<T> list, IEnumerable<T> entries, PropertyChangingEventHandler changing) where T : LibraryEntryModel
        {
            // Clearing first keeps entries from the old and new selection from mixing. BindingList
            // raises a Reset and then one ItemAdded per entry.
            list.Clear();
            foreach (T entry in entries)
            {
                Add(list, entry, changing);
            }
        }

        private void Add<T>(BindingList<T> list, T entry, PropertyChangingEventHandler changing) where T : LibraryEntryModel
        {
            // Handlers are attached before the entry joins the list, so anything reacting to the
            // list's ListChanged finds the entry already relayed.
            entry.PropertyChanging += changing;
            entry.PropertyChanged += Entry_PropertyChanged;
            list.Add(entry);
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region Handlers

        private void Entry_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The presenter completes a user from its email
            if (PropertyChanged != null)
            {
                // The entry, not this model, is passed as sender, so a PropertyChanged subscriber
                // tells entry changes from the model's own Library notice by the sender.
                PropertyChanged(sender, e);
            }
        }

        private void UserEntry_Changing(object sender, PropertyChangingEventArgs e)
        {
            // Forwards with the entry as sender and the same arguments. Those raised by
            // LibraryEntryModel.SetValue are DataChangingEventArgs, so a handler can set Cancel to
            // refuse the change.
            UserEntry_PropertyChanging?.Invoke(sender, e);
        }

        private void GroupEntry_Changing(object sender, PropertyChangingEventArgs e)
        {
            GroupEntry_PropertyChanging?.Invoke(sender, e);
        }

        private void GroupMemberEntry_Changing(object sender, PropertyChangingEventArgs e)
        {
            // Serves the group member list and both membership lists, since all three are built
            // with this handler.
            GroupMemberEntry_PropertyChanging?.Invoke(sender, e);
        }

        private void PermissionEntry_Changing(object sender, PropertyChangingEventArgs e)
        {
            PermissionEntry_PropertyChanging?.Invoke(sender, e);
        }

        private void NotificationEntry_Changing(object sender, PropertyChangingEventArgs e)
        {
            NotificationEntry_PropertyChanging?.Invoke(sender, e);
        }

        #endregion
    }
}

/*
 * Tests the Workgroup's server-status menu and the Manage library dialog against a library server
 * process started for each test. The long test wires a MainPresenter to a Workgroup form by
 * setting its private fields through reflection, then registers two accounts. The second account
 * opens a library and imports a profile into it, then adds the first account as a Guest and adds a
 * group with a member. The test reads the saved .settings.xml back and checks that the first
 * account then sees the folder and the profile read-only. Two short tests open the dialog alone
 * and check the choices in its Role and Alert combo columns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Almevan.Conformance.Shared;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Workgroup.Presentation;
using Telerik.WinControls.UI;
using Xunit;
using Adapter = Almevan.ServerAdapter.Adapter;

namespace Almevan.Tests
{
    /// <summary>
    /// The Workgroup's server-status menu (Login, Open library, Manage library, Logout) on the library server stand-in, and
    /// the library's users, groups and folder permissions set in Manage library.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class ManageLibraryTests
    {
        [Fact]
        public void ServerStatusMenu_ManageLibrary_AReaderSeesTheFolderReadOnly()
        {
            using (var server = new LibraryServer())
            using (var main = new Form())
            {
                DocumentLibraryAndInterfaceViewControlPresenter presenter = ServerLibraryTests.ShowWorkgroup(main, server);
                // The Workgroup's main presenter, holding its work area, adds the server-status icon to its main form.
                var mainPresenter = new MainPresenter();
                // answering lets the watcher accept the shared MessageBox only around the drop
                // below, where a question is answered with Yes; the one dialog the watcher does
                // close is checked through Closed at the end.
                bool answering = false;
                using (var workgroup = new Almevan.Workgroup.Main(mainPresenter))
                using (var watcher = new DialogWatcher(p => p == main || p == workgroup || p is ServerLogin || p is ManageLibrary || (answering && p is Almevan.Shared.UI.MessageBox)))
                {
                    const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
                    // Both private fields are set by reflection before the menu method runs, so it
                    // works on this Workgroup form and on the library presenter returned above.
                    typeof(MainPresenter).GetField("_view", flags).SetValue(mainPresenter, workgroup);
                    typeof(MainPresenter).GetField("_documentLibraryAndInterfaceViewControlPresenter", flags).SetValue(mainPresenter, presenter);
                    typeof(MainPresenter).GetMethod("ShowAlmevanServerMenu", flags).Invoke(mainPresenter, null);
                    AlmevanServerStatusControl status = DialogWatcher.Descendants(workgroup).OfType<AlmevanServerStatusControl>().Single();
                    // icon raises the status picture's Click event through the protected OnClick;
                    // item returns the PerformClick of the menu entry with that name, so
                    // item(name)() clicks it.
                    Action icon = () => typeof(Control).GetMethod("OnClick", flags).Invoke(status.Controls.Find("pbAlmevanServerStatus", true).Single(), new object[] { EventArgs.Empty });
                    ContextMenuStrip menu = (ContextMenuStrip)typeof(AlmevanServerStatusControl).GetField("mnuMenu", flags).GetValue(status);
                    Func<string, Action> item = name => menu.Items.Cast<ToolStripItem>().Single(p => p.Name == name).PerformClick;

                    // Bob registers (the icon, while disconnected: Login), then Logout from the icon's menu.
                    ServerLibraryTests.CreateAccount(icon, server, "bob@example.org", "bob-secret");
                    // After registration the adapter holds the new account as the current user;
                    // Logout must leave it disconnected before the second account registers.
                    Assert.Equal("bob@example.org", Adapter.Instance.CurrentUserId);
                    item("mnuMenuLogout")();
                    Assert.False(Adapter.Instance.IsConnected);

                    // Ann registers, opens a new library from the menu and imports a profile into its folder.
                    ServerLibraryTests.CreateAccount(icon, server, "ann@example.org", "secret");
                    ServerLibraryTests.OpenLibrary(item("mnuMenuOpenLibrary"), "secret", "Interfaces");
                    TreeView tree = DialogWatcher.Descendants(main).OfType<TreeView>().First();
                    // The profile is saved in a client subfolder of the server's data folder,
                    // outside any library, before being dropped onto the library's Interfaces
                    // folder.
                    string profilePath = Path.Combine(server.DataFolder, "client", "Admission.cxp");
                    DocumentLibraryTests.SaveProfile(profilePath);
                    answering = true;
                    ServerLibraryTests.DropFile(tree, profilePath, DocumentLibraryTests.Find(tree.Nodes, "Interfaces"), DialogResult.Yes);
                    answering = false;

                    // Manage library: Bob added as a user, a Guest of the library's folder; a group Reviewers with a member.
                    DialogSteps.Run<ManageLibrary>(item("mnuMenuManageLibrary"),
                        dialog => dialog.ManageLibraryModel != null,
                        dialog =>
                        {
                            // Each new user or group row is made current before the Add under the
                            // grid that depends on it, so the new user row is current when a
                            // permission is added and the new group row when a member is added.
                            Add(dialog, "grdUsers");
                            Grid(dialog, "grdUsers").Rows.Last().Cells["Email"].Value = "bob@example.org";
                            Grid(dialog, "grdUsers").Rows.Last().IsCurrent = true;
                            // No role is set on the added permission row here, yet the assert
                            // below expects Guest for it.
                            Add(dialog, "grdUserPermissions");
                            Add(dialog, "grdGroups");
                            Grid(dialog, "grdGroups").Rows.Last().Cells["Name"].Value = "Reviewers";
                            Grid(dialog, "grdGroups").Rows.Last().IsCurrent = true;
                            Add(dialog, "grdGroupMembers");
                            DialogSteps.Click(dialog, "btnOk");
                            return true;
                        });
                    // The settings are read from the owner's library folder in the server's data
                    // folder, where the OK of the dialog left them.
                    LibrarySettings settings = new LibrarySettings();
                    using (XmlReader reader = XmlReader.Create(Path.Combine(server.DataFolder, "libraries", "ann@example.org", "Interfaces", ".settings.xml")))
                    {
                        settings.ReadXml(reader);
                    }
                    // The owner stays in the user list, ahead of the added user.
                    Assert.Equal(new[] { "ann@example.org", "bob@example.org" }, settings.Users.Select(p => p.UserId));
                    Assert.Equal("Reviewers", settings.Groups.Single().Name);
                    // Single asserts that there is exactly one root folder with exactly one
                    // permission entry, the added user's; the group adds none.
                    PermissionEntry permission = settings.RootFolders.Single().Permissions.Single();
                    Assert.Equal("bob@example.org Guest", ((User)permission.Member).UserId + " " + permission.Role);

                    // Bob logs in and opens the library: its folder is read-only for him, the profile opens read-only.
                    item("mnuMenuLogout")();
                    DialogSteps.Run<ServerLogin>(icon,
                        dialog => dialog.ServerLoginData != null,
                        dialog =>
                        {
                            DialogSteps.Type(dialog, "txtUsername", "bob@example.org");
                            DialogSteps.Type(dialog, "txtPassword", "bob-secret");
                            DialogSteps.Click(dialog, "btnLogin");
                            return true;
                        });
                    ServerLibraryTests.OpenLibrary(item("mnuMenuOpenLibrary"), "bob-secret", "Interfaces");
                    tree = DialogWatcher.Descendants(main).OfType<TreeView>().First();
                    // The folder node's tag carries the LibraryFolder, whose IsReadOnly is checked
                    // for the account now logged in.
                    var folder = (FolderTreeTag)DocumentLibraryTests.Find(tree.Nodes, "Interfaces").Tag;
                    Assert.True(folder.LibraryFolder.IsReadOnly);
                    tree.SelectedNode = DocumentLibraryTests.Find(tree.Nodes, "Admission.cxp");
                    DocumentLibraryTests.Perform(ServerLibraryTests.Hub(main), "Open");
                    ProfileEditorControl editor = DialogWatcher.Descendants(main).OfType<ProfileEditorControl>().Single();
                    editor.SelectedNode = DialogWatcher.Descendants(editor).OfType<TreeView>().First().Nodes[0];
                    Application.DoEvents();
                    // The text is typed into the multiline box of the detail control for the
                    // profile's first node; the DoEvents calls let the selection and the edit be
                    // handled before the checks.
                    DialogWatcher.Descendants(DialogWatcher.Descendants(main).OfType<ElementDetailControl>().Single()).OfType<TextBox>().Single(p => p.Multiline).Text = "Admissions";
                    Application.DoEvents();
                    // The edit must leave the stored document without a lock owner, and the
                    // editor's Save button must stay disabled.
                    Assert.Null(ServerLibraryTests.StoredLibrary(Path.Combine(server.DataFolder, "libraries", "ann@example.org", "Interfaces")).GetDocumentByRootNameAndName("Interfaces", "Admission.cxp").LockOwner);
                    Assert.False(DialogWatcher.Descendants(editor).OfType<ToolStrip>().First().Items.Cast<ToolStripItem>().Single(p => p.Text == "Save").Enabled);
                    // Exactly one dialog was closed by the watcher during the whole test, and its
                    // text starts with this Administration message.
                    Assert.StartsWith("Administration: No library is available", watcher.Closed.Single());
                }
            }
        }

        [Fact]
        public void PermissionRoleList_OffersGuestManagerAndContributor()
        {
            // The dialog is built on a LIBRARY-type model alone, with no server, to read the data
            // source of the Role column.
            using (var dialog = new ManageLibrary(new ManageLibraryPresenter(new ManageLibraryModel { Type = ManageLibrarySelectionType.LIBRARY })))
            {
                dialog.Show();
                var role = DialogWatcher.WaitFor(() => dialog.ManageLibraryModel != null ? Grid(dialog, "grdUserPermissions").Columns["Role"] as GridViewComboBoxColumn : null);
                // The data source pairs display names with RoleType values; only the names and
                // their order are compared.
                Assert.Equal(new[] { "Guest", "Manager", "Contributor" }, ((IEnumerable<KeyValuePair<string, RoleType>>)role.DataSource).Select(p => p.Key));
            }
        }

        [Fact]
        public void NotificationAlertList_OffersModificationCreationAndDeletion()
        {
            using (var dialog = new ManageLibrary(new ManageLibraryPresenter(new ManageLibraryModel { Type = ManageLibrarySelectionType.FOLDER })))
            {
                dialog.Show();
                // A FOLDER-type model is used here, and the Alert column is looked up in the
                // notifications grid.
                var alert = DialogWatcher.WaitFor(() => dialog.ManageLibraryModel != null ? Grid(dialog, "grdNotifications").Columns["Alert"] as GridViewComboBoxColumn : null);
                Assert.Equal(new[] { "Modification requests", "Creation requests", "Deletion requests" }, ((IEnumerable<KeyValuePair<string, AlertType>>)alert.DataSource).Select(p => p.Key));
            }
        }

        private static CxGridView Grid(Form dialog, string name)
        {
            return DialogSteps.Get<CxGridView>(dialog, name);
        }

        /// <summary>
        /// Clicks the Add link under a grid of the dialog.
        /// </summary>
        private static void Add(Form dialog, string grid)
        {
            // OnAddClick is non-public and takes a sender and event args, and the grid itself is
            // passed as the sender; DoEvents lets the new row appear before callers read
            // Rows.Last().
            typeof(CxGridView).GetMethod("OnAddClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Grid(dialog, grid), new object[] { Grid(dialog, grid), EventArgs.Empty });
            Application.DoEvents();
        }
    }
}

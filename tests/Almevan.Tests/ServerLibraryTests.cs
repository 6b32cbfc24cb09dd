using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Almevan.Conformance.Shared;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.Util;
using Almevan.Workgroup;
using Almevan.Workgroup.Presentation;
using Xunit;
using Adapter = Almevan.ServerAdapter.Adapter;
using Timer = System.Windows.Forms.Timer;
using ApplicationContext = Almevan.Shared.ApplicationContext;

namespace Almevan.Tests
{
    /// <summary>
    /// The Workgroup on a server library (the library server stand-in): the login dialog, the server-status menu,
    /// and the hub's work on the library's folders and documents; the Reader's and the Conformance's Open library.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class ServerLibraryTests
    {
        [Fact]
        public void OpenLibrary_NewLibrary_FoldersAndDocumentsAreKeptByTheServer()
        {
            using (var server = new LibraryServer())
            using (var main = new Form())
            {
                DocumentLibraryAndInterfaceViewControlPresenter presenter = ShowWorkgroup(main, server);
                bool answering = false;
                using (var watcher = new DialogWatcher(p => p == main || p is ServerLogin || (answering && p is Almevan.Shared.UI.MessageBox)))
                {
                    CreateAccount(presenter.Login, server, "ann@example.org", "secret");

                    // Server status > Open library: logged in again, no library yet: a new one, created and opened.
                    OpenLibrary(presenter.OpenLibrary, "secret", "Interfaces");
                    Assert.Equal("Administration: No library is available with your credentials.", watcher.Closed.Single().Substring(0, 62));
                    TreeView tree = DialogWatcher.Descendants(main).OfType<TreeView>().First();
                    DocumentLibraryControlPresenter hub = Hub(main);
                    string libraryFolder = Path.Combine(server.DataFolder, "libraries", "ann@example.org", "Interfaces");
                    TreeNode root = DocumentLibraryTests.Find(tree.Nodes, "Interfaces");

                    // Actions > New > New folder in the library's root folder, named in the tree.
                    tree.SelectedNode = root;
                    DocumentLibraryTests.Perform(hub, "New", "New folder");
                    TreeNode adt = tree.SelectedNode;
                    DialogWatcher.Descendants(tree).OfType<TextBox>().First().Text = "ADT";
                    adt.EndEdit(false);
                    Application.DoEvents();
                    Assert.True(Directory.Exists(Path.Combine(libraryFolder, "Interfaces", "ADT")));

                    // A profile dropped from the computer on ADT, imported (Import in the question asked).
                    string profilePath = Path.Combine(server.DataFolder, "client", "Admission.cxp");
                    DocumentLibraryTests.SaveProfile(profilePath);
                    answering = true;
                    DropFile(tree, profilePath, adt, DialogResult.Yes);
                    Assert.True(File.Exists(Path.Combine(libraryFolder, "Interfaces", "ADT", "Admission.cxp")));

                    answering = false;

                    // Actions > Open: the profile editor shows the server's profile.
                    tree.SelectedNode = DocumentLibraryTests.Find(tree.Nodes, "Admission.cxp");
                    DocumentLibraryTests.Perform(hub, "Open");
                    // The profile's description typed in its element detail, then Save: a new version on the server.
                    ProfileEditorControl editor = DialogWatcher.Descendants(main).OfType<ProfileEditorControl>().Single();
                    editor.SelectedNode = DialogWatcher.Descendants(editor).OfType<TreeView>().First().Nodes[0];
                    Application.DoEvents();
                    ElementDetailControl detail = DialogWatcher.Descendants(main).OfType<ElementDetailControl>().Single();
                    DialogWatcher.Descendants(detail).OfType<TextBox>().Single(p => p.Multiline).Text = "Admissions";
                    Application.DoEvents();
                    DialogWatcher.Descendants(editor).OfType<ToolStrip>().First().Items.Cast<ToolStripItem>().Single(p => p.Text == "Save").PerformClick();
                    Application.DoEvents();
                    Library stored = StoredLibrary(libraryFolder);
                    LibraryDocument admission = stored.GetDocumentByRootNameAndName("Interfaces/ADT", "Admission.cxp");
                    Assert.Equal("0.2", admission.Version);
                    Assert.Null(admission.LockOwner);

                    // Rename, then drag to the root folder (a move), then Ctrl+drag back into ADT (a copy).
                    tree.SelectedNode = DocumentLibraryTests.Find(tree.Nodes, "Admission.cxp");
                    DocumentLibraryTests.Perform(hub, "Rename");
                    DialogWatcher.Descendants(tree).OfType<TextBox>().First().Text = "Admit.cxp";
                    tree.SelectedNode.EndEdit(false);
                    Application.DoEvents();
                    Drop(tree, DocumentLibraryTests.Find(tree.Nodes, "Admit.cxp"), root, false);
                    Drop(tree, DocumentLibraryTests.Find(tree.Nodes, "Admit.cxp"), DocumentLibraryTests.Find(tree.Nodes, "ADT"), true);
                    stored = StoredLibrary(libraryFolder);
                    Assert.Equal(admission.Id, stored.GetDocumentByRootNameAndName("Interfaces", "Admit.cxp").Id);
                    LibraryDocument copy = stored.GetDocumentByRootNameAndName("Interfaces/ADT", "Admit.cxp");
                    Assert.NotEqual(admission.Id, copy.Id);
                    Assert.Equal("0.1", copy.Version);
                    Assert.True(File.Exists(Path.Combine(libraryFolder, "Interfaces", "ADT", "Admit.cxp")));

                    // A file dropped from the computer on ADT as a shortcut (Shortcut in the question asked).
                    string notes = Path.Combine(server.DataFolder, "client", "notes.txt");
                    File.WriteAllText(notes, "interface notes");
                    answering = true;
                    DropFile(tree, notes, DocumentLibraryTests.Find(tree.Nodes, "ADT"), DialogResult.No);
                    Assert.Equal(notes, StoredLibrary(libraryFolder).GetDocumentByRootNameAndName("Interfaces/ADT", "notes.txt").ShortcutPath);

                    // Actions > Delete, confirmed: the copy and the shortcut leave the server.
                    foreach (string name in new[] { "Admit.cxp", "notes.txt" })
                    {
                        tree.SelectedNode = DocumentLibraryTests.Find(DocumentLibraryTests.Find(tree.Nodes, "ADT").Nodes, name);
                        using (var timer = new Timer { Interval = 200 })
                        {
                            timer.Tick += (sender, e) => DocumentLibraryTests.AnswerQuestion(DialogResult.Yes);
                            timer.Start();
                            DocumentLibraryTests.Perform(hub, "Delete");
                        }
                    }
                    answering = false;
                    Assert.Empty(StoredLibrary(libraryFolder).GetFolder("Interfaces/ADT", true).LibraryDocuments);
                    Assert.False(File.Exists(Path.Combine(libraryFolder, "Interfaces", "ADT", "Admit.cxp")));
                    Assert.Single(watcher.Closed);
                }
            }
        }

        [Fact]
        public void LibraryDialog_NewFolderNamedAndProfileDragged_AreKeptByTheServer()
        {
            using (var server = new LibraryServer())
            {
                FillLibrary(server);
                using (var main = new Form())
                {
                    DocumentLibraryAndInterfaceViewControlPresenter presenter = ShowWorkgroup(main, server);
                    using (var watcher = new DialogWatcher(p => p == main || p is ServerLogin || p is OpenSaveLibraryItem))
                    {
                        // Logged in, Ann's library opened; then a program's Open: the server library in the dialog.
                        DialogSteps.Run<ServerLogin>(presenter.Login,
                            dialog => dialog.ServerLoginData != null,
                            dialog =>
                            {
                                DialogSteps.Type(dialog, "txtUrl", server.Url);
                                DialogSteps.Type(dialog, "txtUsername", "ann@example.org");
                                DialogSteps.Type(dialog, "txtPassword", "secret");
                                DialogSteps.Click(dialog, "btnLogin");
                                return true;
                            });
                        OpenLibrary(presenter.OpenLibrary, "secret", "Interfaces");
                        DialogSteps.Run<OpenSaveLibraryItem>(() => Almevan.Shared.UI.Util.FormUtil.ShowOpenDialog(main, "Open", DocumentPackageType.HL7, OpenDialogType.Single), dialog =>
                        {
                            // The Actions button on Interfaces, New > New folder, named Inbound; the profile dragged onto it.
                            TreeView tree = DialogSteps.Get<TreeView>(dialog, "trvLibrary");
                            tree.ExpandAll();
                            DocumentLibraryTests.LibraryDialogMenu(dialog, DocumentLibraryTests.Find(tree.Nodes, "Interfaces"), true, "New", "New folder");
                            DocumentLibraryTests.EditLabel(tree, "Inbound");
                            DocumentLibraryTests.DragInTree(tree, DocumentLibraryTests.Find(tree.Nodes, "Admission.cxp"), DocumentLibraryTests.Find(tree.Nodes, "Inbound"));
                            DialogSteps.Click(dialog, "btnCancel");
                            return true;
                        });

                        // The server keeps the folder and the profile in it.
                        string libraryFolder = Path.Combine(server.DataFolder, "libraries", "ann@example.org", "Interfaces");
                        Assert.NotNull(StoredLibrary(libraryFolder).GetDocumentByRootNameAndName("Interfaces/Inbound", "Admission.cxp"));
                        Assert.True(File.Exists(Path.Combine(libraryFolder, "Interfaces", "Inbound", "Admission.cxp")));
                        Assert.Empty(watcher.Closed);
                    }
                }
            }
        }

        [Fact]
        public void LoginDialog_CreatesAUser_RefusesAWrongPassword_ResetsThePassword()
        {
            using (var server = new LibraryServer())
            using (var main = new Form())
            {
                DocumentLibraryAndInterfaceViewControlPresenter presenter = ShowWorkgroup(main, server);

                using (var watcher = new DialogWatcher(p => p == main || p is ServerLogin))
                {
                    // Server status > Login: Register, the new account's details, Create user.
                    CreateAccount(presenter.Login, server, "ann@example.org", "first-secret");
                    Assert.Empty(watcher.Closed);
                    Assert.True(Adapter.Instance.IsConnected);
                    Assert.Equal("ann@example.org", Adapter.Instance.CurrentUserId);

                    // Server status > Logout, then Login with a wrong password: refused.
                    presenter.LogoutAndClose();
                    Assert.False(Adapter.Instance.IsConnected);
                    DialogSteps.Run<ServerLogin>(presenter.Login,
                        dialog => dialog.ServerLoginData != null,
                        dialog =>
                        {
                            DialogSteps.Type(dialog, "txtPassword", "wrong-secret");
                            DialogSteps.Click(dialog, "btnLogin");
                            return true;
                        },
                        dialog =>
                        {
                            // Can't access your account? > Reset password: a new password is mailed.
                            Assert.Contains("password is invalid", Assert.Single(watcher.Closed));
                            DialogSteps.ClickLink(dialog, "btnCantAccessAccount");
                            DialogSteps.Click(dialog, "btnResetPassword");
                            return true;
                        },
                        dialog =>
                        {
                            string mail = server.Outbox.Single();
                            Assert.Contains("To: ann@example.org", mail);
                            DialogSteps.Type(dialog, "txtPassword", mail.Substring(mail.IndexOf("Password: ") + 10).Trim());
                            DialogSteps.Click(dialog, "btnLogin");
                            return true;
                        });
                    Assert.Equal(2, watcher.Closed.Count);
                    Assert.StartsWith("Email sent", watcher.Closed[1]);
                    Assert.True(Adapter.Instance.IsConnected);
                }
            }
        }

        [Fact]
        public void Reader_OpenLibrary_ListsTheServerLibrary_AndOpensItsProfileReadOnly()
        {
            using (var server = new LibraryServer())
            {
                FillLibrary(server);
                using (var main = new Form())
                {
                    DocumentLibraryControlPresenter hub = ShowHub(main, server, ApplicationCode.Reader);
                    // As the Reader's main presenter sets its hub.
                    hub.IsReadOnly = true;
                    using (var watcher = new DialogWatcher(p => p == main || p is ServerLogin))
                    {
                        // Server status > Open library (the Reader's main presenter calls the hub's OpenServerLibrary).
                        ProfileEditorControl editor = OpenServerProfile(main, hub, server, hub.OpenServerLibrary);

                        // A description typed: nothing to save, the server's profile stays unlocked.
                        Assert.False(EditDescription(main, editor));
                        Assert.Null(StoredLibrary(Path.Combine(server.DataFolder, "libraries", "ann@example.org", "Interfaces")).GetDocumentByRootNameAndName("Interfaces", "Admission.cxp").LockOwner);
                        Assert.Empty(watcher.Closed);
                    }
                }
            }
        }

        [Fact]
        public void Conformance_OpenLibrary_ListsTheServerLibrary_AndOpensItsProfile()
        {
            using (var server = new LibraryServer())
            {
                FillLibrary(server);
                using (var main = new Form())
                {
                    DocumentLibraryControlPresenter hub = ShowHub(main, server, ApplicationCode.Conformance_Editor);
                    using (var watcher = new DialogWatcher(p => p == main || p is ServerLogin))
                    {
                        // The hub's Open library button, once logged in.
                        ToolStripItem openLibrary = DialogWatcher.Descendants(main).OfType<ToolStrip>().First().Items.Cast<ToolStripItem>().Single(p => p.Text == "Open library...");
                        ProfileEditorControl editor = OpenServerProfile(main, hub, server, openLibrary.PerformClick);

                        // A description typed: Save offered, the server's profile locked for Ann while she edits it.
                        Assert.True(EditDescription(main, editor));
                        Assert.Equal("ann@example.org", StoredLibrary(Path.Combine(server.DataFolder, "libraries", "ann@example.org", "Interfaces")).GetDocumentByRootNameAndName("Interfaces", "Admission.cxp").LockOwner);
                        Assert.Empty(watcher.Closed);
                    }
                }
            }
        }

        /// <summary>
        /// The Workgroup started with its default settings (the library on the server) and no server: the login that the
        /// library asks for while its wait icon is up takes the user's Cancel; the program goes on, its window enabled.
        /// </summary>
        [Fact]
        public void Start_NoServer_LoginCancelled_GoesOnWithItsWindowEnabled()
        {
            string folder = Path.Combine(Path.GetTempPath(), "workgroup-" + Guid.NewGuid().ToString("N"));
            using (var main = new Form())
            using (var watcher = new DialogWatcher(p => p == main || p is ServerLogin))
            {
                DocumentLibraryAndInterfaceViewControlPresenter presenter = ShowWorkgroup(main, folder);
                ApplicationContext.Instance.StartApplicationArgs = new string[0];
                bool loginEnabled = false;

                // As MainPresenter.RegisterView with the default settings: the server used, then the work area's data.
                Adapter.Instance.SetUseServer(true);
                DialogSteps.Run<ServerLogin>(presenter.DisplayData,
                    dialog => Application.OpenForms.OfType<WaitIcon>().Any(),
                    dialog =>
                    {
                        // Cancel as the user clicks it (a disabled dialog takes no click: it is closed all the same).
                        loginEnabled = dialog.Enabled;
                        if (loginEnabled)
                        {
                            DialogSteps.Click(dialog, "btnCancel");
                        }
                        else
                        {
                            dialog.DialogResult = DialogResult.Cancel;
                        }
                        return true;
                    });
                DialogWatcher.WaitFor(() => Application.OpenForms.OfType<WaitIcon>().Any() ? null : main);

                Assert.True(loginEnabled, "the login was disabled behind the wait icon");
                Assert.True(main.Enabled, "the main window stayed disabled");
                Assert.Empty(watcher.Closed);
                Assert.False(Adapter.Instance.IsConnected);
            }
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// The Workgroup's work area (document library hub and menus) in its main form, as the Workgroup shows it after
        /// registration, with its settings in the stand-in's folder.
        /// </summary>
        internal static DocumentLibraryAndInterfaceViewControlPresenter ShowWorkgroup(Form main, LibraryServer server)
        {
            return ShowWorkgroup(main, server.DataFolder);
        }

        private static DocumentLibraryAndInterfaceViewControlPresenter ShowWorkgroup(Form main, string folder)
        {
            Start(ApplicationCode.Workgroup, folder);
            var workArea = new DocumentLibraryAndInterfaceViewControl(new DocumentLibraryAndInterfaceViewControlPresenter()) { Dock = DockStyle.Fill };
            main.Controls.Add(workArea);
            main.Show();
            return (DocumentLibraryAndInterfaceViewControlPresenter)typeof(DocumentLibraryAndInterfaceViewControl).GetField("_presenter", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(workArea);
        }

        /// <summary>
        /// The document library hub of the Reader or the Conformance in its main form (as the program's NavigationManager
        /// adds it), with the program's settings in the stand-in's folder.
        /// </summary>
        private static DocumentLibraryControlPresenter ShowHub(Form main, LibraryServer server, ApplicationCode code)
        {
            Start(code, server.DataFolder);
            main.Controls.Add(new DocumentLibraryControl(new DocumentLibraryControlPresenter()) { Dock = DockStyle.Fill });
            main.Show();
            return Hub(main);
        }

        /// <summary>
        /// Starts the program's settings and adapter as a program starting has them (no server, library or session of an
        /// earlier test or program), its settings file in the stand-in's "client" folder.
        /// </summary>
        private static void Start(ApplicationCode code, string folder)
        {
            string root = Path.Combine(folder, "client");
            Directory.CreateDirectory(root);
            DocumentLibraryTests.Start(code, root);
            ApplicationContext.Instance.AppSettings = AppSettingsUtil.LoadAppSettingsXml();
            var info = new Almevan.ServerAdapter.AdapterInfo { SaveChanges = true };
            typeof(Adapter).GetField("_info", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Adapter.Instance, info);
            typeof(Adapter).GetField("_info", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Almevan.ServerAdapter.HL7.Adapter.Instance, info);
        }

        /// <summary>
        /// Ann's library "Interfaces" with the profile Admission.cxp, as she made it in the Workgroup.
        /// </summary>
        private static void FillLibrary(LibraryServer server)
        {
            using (var main = new Form())
            {
                DocumentLibraryAndInterfaceViewControlPresenter presenter = ShowWorkgroup(main, server);
                bool answering = false;
                using (new DialogWatcher(p => p == main || p is ServerLogin || (answering && p is Almevan.Shared.UI.MessageBox)))
                {
                    CreateAccount(presenter.Login, server, "ann@example.org", "secret");
                    OpenLibrary(presenter.OpenLibrary, "secret", "Interfaces");
                    string profilePath = Path.Combine(server.DataFolder, "client", "Admission.cxp");
                    DocumentLibraryTests.SaveProfile(profilePath);
                    TreeView tree = DialogWatcher.Descendants(main).OfType<TreeView>().First();
                    answering = true;
                    DropFile(tree, profilePath, DocumentLibraryTests.Find(tree.Nodes, "Interfaces"), DialogResult.Yes);
                }
            }
        }

        /// <summary>
        /// Server status > Login, then the Open library given (the library "Interfaces"), and Open on its profile in the
        /// hub: gives the profile editor.
        /// </summary>
        private static ProfileEditorControl OpenServerProfile(Form main, DocumentLibraryControlPresenter hub, LibraryServer server, Action openLibrary)
        {
            DialogSteps.Run<ServerLogin>(hub.Login,
                dialog => dialog.ServerLoginData != null,
                dialog =>
                {
                    DialogSteps.Type(dialog, "txtUrl", server.Url);
                    DialogSteps.Type(dialog, "txtUsername", "ann@example.org");
                    DialogSteps.Type(dialog, "txtPassword", "secret");
                    DialogSteps.Click(dialog, "btnLogin");
                    return true;
                });
            OpenLibrary(openLibrary, "secret", "Interfaces");
            TreeView tree = DialogWatcher.Descendants(main).OfType<TreeView>().First();
            tree.SelectedNode = DocumentLibraryTests.Find(DocumentLibraryTests.Find(tree.Nodes, "Interfaces").Nodes, "Admission.cxp");
            DocumentLibraryTests.Perform(hub, "Open");
            return DialogWatcher.Descendants(main).OfType<ProfileEditorControl>().Single();
        }

        /// <summary>
        /// Types a description in the element detail of the profile's node; tells whether the editor's Save is then enabled.
        /// </summary>
        private static bool EditDescription(Form main, ProfileEditorControl editor)
        {
            editor.SelectedNode = DialogWatcher.Descendants(editor).OfType<TreeView>().First().Nodes[0];
            Application.DoEvents();
            ElementDetailControl detail = DialogWatcher.Descendants(main).OfType<ElementDetailControl>().Single();
            DialogWatcher.Descendants(detail).OfType<TextBox>().Single(p => p.Multiline).Text = "Admissions";
            Application.DoEvents();
            return DialogWatcher.Descendants(editor).OfType<ToolStrip>().First().Items.Cast<ToolStripItem>().Single(p => p.Text == "Save").Enabled;
        }

        /// <summary>
        /// Reads the library as the stand-in keeps it (library.cxl in the library's folder).
        /// </summary>
        internal static Library StoredLibrary(string libraryFolder)
        {
            using (Stream stream = File.OpenRead(Path.Combine(libraryFolder, "library.cxl")))
            {
                return LibraryUtil.LoadLibraryXml(stream);
            }
        }

        /// <summary>
        /// Drops a file of the computer on a node of the hub's tree, answering the question asked (Yes: import, No: shortcut).
        /// </summary>
        internal static void DropFile(TreeView tree, string path, TreeNode target, DialogResult answer)
        {
            var data = new DataObject();
            data.SetData(DataFormats.FileDrop, new[] { path });
            tree.SelectedNode = target;
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (sender, e) => DocumentLibraryTests.AnswerQuestion(answer);
                timer.Start();
                typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.Copy) });
            }
            Application.DoEvents();
        }

        /// <summary>
        /// Drops a node of the hub's tree on another, as a drag with the mouse ends there (with Ctrl held: a copy).
        /// </summary>
        private static void Drop(TreeView tree, TreeNode node, TreeNode target, bool copy)
        {
            var data = new DataObject();
            data.SetData(typeof(TreeNode), node);
            tree.SelectedNode = target;
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { new DragEventArgs(data, copy ? 8 : 0, 0, 0, DragDropEffects.All, copy ? DragDropEffects.Copy : DragDropEffects.Move) });
            Application.DoEvents();
        }

        /// <summary>
        /// Gets the presenter of the document library hub of the Workgroup's work area.
        /// </summary>
        internal static DocumentLibraryControlPresenter Hub(Form main)
        {
            DocumentLibraryControl control = DialogWatcher.Descendants(main).OfType<DocumentLibraryControl>().Single();
            return (DocumentLibraryControlPresenter)typeof(DocumentLibraryControl).GetField("_presenter", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
        }

        /// <summary>
        /// In the login dialog that the action opens: Register, the new account's details, Create user.
        /// </summary>
        internal static void CreateAccount(Action login, LibraryServer server, string username, string password)
        {
            DialogSteps.Run<ServerLogin>(login,
                dialog => dialog.ServerLoginData != null,
                dialog => { DialogSteps.ClickLink(dialog, "btnRegister"); return true; },
                dialog =>
                {
                    DialogSteps.Type(dialog, "txtUrl", server.Url);
                    DialogSteps.Type(dialog, "txtUsername", username);
                    DialogSteps.Type(dialog, "txtPassword", password);
                    DialogSteps.Type(dialog, "txtConfirmPassword", password);
                    DialogSteps.Type(dialog, "txtFirstName", "First " + username);
                    DialogSteps.Type(dialog, "txtLastName", "Last");
                    DialogSteps.Type(dialog, "txtOrganization", "Acme");
                    DialogSteps.Click(dialog, "btnCreateUser");
                    return true;
                });
        }

        /// <summary>
        /// In the login dialog with library selection that the action opens: the password, Login, then the library of that
        /// name, or a new library of that name when the server offers none.
        /// </summary>
        internal static void OpenLibrary(Action openLibrary, string password, string libraryName)
        {
            DialogSteps.Run<ServerLogin>(openLibrary,
                dialog => dialog.ServerLoginData != null,
                dialog =>
                {
                    DialogSteps.Type(dialog, "txtPassword", password);
                    DialogSteps.Click(dialog, "btnLogin");
                    return true;
                },
                dialog =>
                {
                    LibraryInfo library = (dialog.AvailableLibraries ?? new System.Collections.Generic.List<LibraryInfo>()).FirstOrDefault(p => p.DisplayName == libraryName);
                    if (library != null)
                    {
                        DialogSteps.Get<ComboBox>(dialog, "cbxLibrary").SelectedValue = library.Path;
                        DialogSteps.Click(dialog, "btnSelectLibrary");
                        return true;
                    }
                    DialogSteps.Type(dialog, "txtNewLibraryName", libraryName);
                    DialogSteps.Click(dialog, "btnCreateLibrary");
                    return true;
                });
        }
    }
}
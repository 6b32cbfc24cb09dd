using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Almevan.Conformance.Shared;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Xunit;
using Adapter = Almevan.ServerAdapter.HL7.Adapter;
using ApplicationContext = Almevan.Shared.ApplicationContext;
using Timer = System.Windows.Forms.Timer;

namespace Almevan.Tests
{
    /// <summary>
    /// The document library hub as Workgroup shows it behind its licence check: a local library opened, a folder
    /// added and renamed, a profile imported into it through the open dialog, the library searched, and the folder deleted.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class DocumentLibraryTests
    {
        [Fact]
        public void DocumentLibrary_LocalLibrary_NewFolderAndImportedFileAreWrittenToTheLibrary()
        {
            string root = Path.Combine(Path.GetTempPath(), "AlmevanLibrary_" + Guid.NewGuid().ToString("N"));
            string libraryFolder = Path.Combine(root, "Library");
            Directory.CreateDirectory(Path.Combine(libraryFolder, "Interfaces"));
            string libraryPath = Path.Combine(libraryFolder, "library.cxl");
            File.WriteAllText(libraryPath, "<Library><Folder Name=\"Interfaces\" /></Library>");
            string profilePath = Path.Combine(root, "Admission.cxp");
            SaveProfile(profilePath);

            // A Workgroup user reaches a local library with AllowAccessReferenceLibrary.
            Start(ApplicationCode.Workgroup, root);
            ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.AllowAccessReferenceLibrary, true);

            var form = new Form();
            try
            {
                // The hub as Workgroup's NavigationManager.ShowDocumentLibrary creates it.
                var presenter = new DocumentLibraryControlPresenter();
                presenter.CustomTemplateEnabled = true;
                presenter.ExportSpecificationXmlSchemaEnabled = true;
                presenter.ImportElementEnabled = true;
                presenter.ReverseEngineeringEnabled = true;
                var control = new DocumentLibraryControl(presenter) { Dock = DockStyle.Fill };
                form.Controls.Add(control);
                form.Show();
                string libraryName = null;
                presenter.CurrentLibrary_Changed += (sender, e) => libraryName = e.Object as string;

                // File > Open local library: the main window's menus follow the library's name (none while no library is open).
                presenter.OpenLocalLibrary(libraryPath);
                Assert.Equal("library.cxl", libraryName);
                TreeView tree = Descendants(control).OfType<TreeView>().First();
                TreeNode interfaces = Find(tree.Nodes, "Interfaces");
                Assert.NotNull(interfaces);

                // Actions > New > New folder, named in the tree.
                tree.SelectedNode = interfaces;
                Perform(presenter, "New", "New folder");
                TreeNode newFolder = tree.SelectedNode;
                Assert.NotSame(interfaces, newFolder);
                TextBox editor = Descendants(tree).OfType<TextBox>().First();
                editor.Text = "ADT";
                newFolder.EndEdit(false);
                Application.DoEvents();
                Assert.Equal("ADT", newFolder.Text);

                // Actions > Import document: the profile chosen in the open dialog.
                using (var timer = new Timer { Interval = 200 })
                {
                    int ticks = 0;
                    timer.Tick += (sender, e) => AnswerOpenDialog(profilePath, ref ticks);
                    timer.Start();
                    Perform(presenter, "Import");
                }
                Assert.True(File.Exists(Path.Combine(libraryFolder, "Interfaces", "ADT", "Admission.cxp")));
                Assert.True(Find(tree.Nodes, "Admission.cxp").Tag is Almevan.Shared.HL7.UI.Presentation.SpecificationTreeTag);

                // Actions > Find: the search box's text searched in the library.
                tree.SelectedNode = interfaces;
                control.SearchText = "admission";
                Perform(presenter, "Find");
                SearchResultsControl results = Descendants(control).OfType<SearchResultsControl>().Single();
                Assert.Equal(new[] { "Admission.cxp" }, results.SearchResultsModel.SearchResultEntries.OfType<SearchDocumentResultEntry>().Select(p => p.Name).ToArray());

                // The library file written back holds the folder and the profile (the type the HL7 providers are registered under).
                Library written;
                using (var stream = File.OpenRead(libraryPath))
                {
                    written = LibraryUtil.LoadLibraryXml(stream);
                }
                LibraryFolder adt = written.GetFolder("Interfaces/ADT", true);
                Assert.NotNull(adt);
                Assert.Equal(new[] { "Admission.cxp" }, adt.LibraryDocuments.Select(p => p.Name).ToArray());
                Assert.Equal(DocumentPackageType.HL7, adt.LibraryDocuments[0].Type);

                // Actions > Delete on the folder, confirmed: gone from the disk and from the library file.
                tree.SelectedNode = Find(tree.Nodes, "ADT");
                using (var timer = new Timer { Interval = 200 })
                {
                    timer.Tick += (sender, e) => AnswerQuestion(DialogResult.Yes);
                    timer.Start();
                    Perform(presenter, "Delete");
                }
                Assert.False(Directory.Exists(Path.Combine(libraryFolder, "Interfaces", "ADT")));
                using (var stream = File.OpenRead(libraryPath))
                {
                    Assert.Null(LibraryUtil.LoadLibraryXml(stream).GetFolder("Interfaces/ADT", true));
                }
            }
            finally
            {
                form.Dispose();
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void DocumentLibrary_SearchFieldDragAndDropKeysAndShortcut_WorkInTheTree()
        {
            string root = Path.Combine(Path.GetTempPath(), "AlmevanHub_" + Guid.NewGuid().ToString("N"));
            string libraryFolder = Path.Combine(root, "Library");
            Directory.CreateDirectory(Path.Combine(libraryFolder, "Interfaces"));
            Directory.CreateDirectory(Path.Combine(libraryFolder, "Archive"));
            string libraryPath = Path.Combine(libraryFolder, "library.cxl");
            File.WriteAllText(libraryPath, "<Library><Folder Name=\"Interfaces\"><Document Id=\"1\" Name=\"Admission.cxp\" Type=\"HL7\" /></Folder><Folder Name=\"Archive\" /></Library>");
            SaveProfile(Path.Combine(libraryFolder, "Interfaces", "Admission.cxp"));
            string logPath = Path.Combine(root, "outside.hl7");
            File.WriteAllText(logPath, "MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240101120000||ADT^A01|1|P|2.5\r");

            Start(ApplicationCode.Workgroup, root);
            ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.AllowAccessReferenceLibrary, true);

            var form = new Form();
            try
            {
                var presenter = new DocumentLibraryControlPresenter();
                var control = new DocumentLibraryControl(presenter) { Dock = DockStyle.Fill };
                form.Controls.Add(control);
                form.Show();
                presenter.OpenLocalLibrary(libraryPath);
                TreeView tree = Descendants(control).OfType<TreeView>().First();
                tree.ExpandAll();

                // The search field: a name typed, Enter; Escape closes the results.
                var search = Descendants(control).OfType<ToolStrip>().SelectMany(p => p.Items.OfType<ToolStripTextBox>()).Single();
                Assert.True(search.Width >= 100, "search field " + search.Bounds);
                search.Text = "admission";
                KeyDown(search.TextBox, Keys.Enter);
                SearchResultsControl results = Descendants(control).OfType<SearchResultsControl>().Single();
                Assert.Equal(new[] { "Admission.cxp" }, results.SearchResultsModel.SearchResultEntries.OfType<SearchDocumentResultEntry>().Select(p => p.Name).ToArray());
                KeyDown(search.TextBox, Keys.Escape);
                Assert.Empty(Descendants(control).OfType<SearchResultsControl>());

                // A name typed in the field, Ctrl+F in the tree: what the field shows is searched.
                search.Text = "admission";
                tree.SelectedNode = Find(tree.Nodes, "Interfaces");
                KeyDown(tree, Keys.Control | Keys.F);
                Assert.Single(Descendants(control).OfType<SearchResultsControl>().Single().SearchResultsModel.SearchResultEntries.OfType<SearchDocumentResultEntry>());
                KeyDown(search.TextBox, Keys.Escape);

                // The profile dragged (the node and its library, as the tree's drag carries them) onto the Archive folder:
                // moved there on the disk and in the library file; dragged back with Ctrl held (Mono's drag carries no key
                // state): copied.
                Assert.Equal(DragDropEffects.Move, Drag(control, "Admission.cxp", "Archive"));
                Assert.True(File.Exists(Path.Combine(libraryFolder, "Archive", "Admission.cxp")));
                Assert.Equal(new[] { "Admission.cxp" }, LoadLibrary(libraryPath).GetFolder("Archive", true).LibraryDocuments.Select(p => p.Name).ToArray());
                System.Drawing.Point pointer = tree.PointToScreen(new System.Drawing.Point(5, 5));
                Process.Start("xdotool", "mousemove " + pointer.X + " " + pointer.Y + " keydown ctrl").WaitForExit();
                try
                {
                    for (int i = 0; i < 50 && Control.ModifierKeys != Keys.Control; i++)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(20);
                    }
                    Assert.Equal(DragDropEffects.Copy, Drag(control, "Admission.cxp", "Interfaces"));
                }
                finally
                {
                    Process.Start("xdotool", "keyup ctrl").WaitForExit();
                    Application.DoEvents();
                }
                Assert.True(File.Exists(Path.Combine(libraryFolder, "Interfaces", "Admission.cxp")) && File.Exists(Path.Combine(libraryFolder, "Archive", "Admission.cxp")));

                // F2 on the profile renames it in the tree's editor; Delete, confirmed, deletes it.
                tree.SelectedNode = Find(Find(tree.Nodes, "Archive").Nodes, "Admission.cxp");
                KeyDown(tree, Keys.F2);
                TextBox editor = Descendants(tree).OfType<TextBox>().First();
                editor.Text = "Discharge.cxp";
                tree.SelectedNode.EndEdit(false);
                Application.DoEvents();
                Assert.True(File.Exists(Path.Combine(libraryFolder, "Archive", "Discharge.cxp")));
                tree.SelectedNode = Find(tree.Nodes, "Discharge.cxp");
                using (var timer = new Timer { Interval = 200 })
                {
                    timer.Tick += (sender, e) => AnswerQuestion(DialogResult.Yes);
                    timer.Start();
                    KeyDown(tree, Keys.Delete);
                }
                Assert.False(File.Exists(Path.Combine(libraryFolder, "Archive", "Discharge.cxp")));
                Assert.Null(Find(tree.Nodes, "Discharge.cxp"));

                // New > New shortcut to a file outside the library: still there when the library is opened again.
                tree.SelectedNode = Find(tree.Nodes, "Interfaces");
                using (var timer = new Timer { Interval = 200 })
                {
                    int ticks = 0;
                    timer.Tick += (sender, e) => AnswerOpenDialog(logPath, ref ticks);
                    timer.Start();
                    Perform(presenter, "New", "New shortcut");
                }
                Assert.NotNull(Find(tree.Nodes, "outside.hl7"));
                presenter.OpenLocalLibrary(libraryPath);
                Assert.Equal(logPath, LoadLibrary(libraryPath).GetFolder("Interfaces", true).LibraryDocuments.Single(p => p.ShortcutPath != null).ShortcutPath);
                Assert.NotNull(Find(tree.Nodes, "outside.hl7"));
            }
            finally
            {
                form.Dispose();
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void DocumentLibrary_FileDroppedAndQuestionCancelled_ImportsNothing()
        {
            string root = Path.Combine(Path.GetTempPath(), "AlmevanHub_" + Guid.NewGuid().ToString("N"));
            string libraryFolder = Path.Combine(root, "Library");
            Directory.CreateDirectory(Path.Combine(libraryFolder, "Interfaces"));
            string libraryPath = Path.Combine(libraryFolder, "library.cxl");
            File.WriteAllText(libraryPath, "<Library><Folder Name=\"Interfaces\" /></Library>");
            string profilePath = Path.Combine(root, "Admission.cxp");
            SaveProfile(profilePath);

            Start(ApplicationCode.Workgroup, root);
            ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.AllowAccessReferenceLibrary, true);

            var form = new Form();
            try
            {
                var presenter = new DocumentLibraryControlPresenter();
                var control = new DocumentLibraryControl(presenter) { Dock = DockStyle.Fill };
                form.Controls.Add(control);
                form.Show();
                presenter.OpenLocalLibrary(libraryPath);
                TreeView tree = Descendants(control).OfType<TreeView>().First();

                // A profile dropped from the computer on Interfaces, Cancel in the import-or-shortcut question: nothing added.
                ServerLibraryTests.DropFile(tree, profilePath, Find(tree.Nodes, "Interfaces"), DialogResult.Cancel);
                Assert.False(File.Exists(Path.Combine(libraryFolder, "Interfaces", "Admission.cxp")));
                Assert.Null(Find(tree.Nodes, "Admission.cxp"));
            }
            finally
            {
                form.Dispose();
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void DocumentLibrary_FileDroppedAndQuestionClosed_ImportsNothing()
        {
            string root = Path.Combine(Path.GetTempPath(), "AlmevanHub_" + Guid.NewGuid().ToString("N"));
            string libraryFolder = Path.Combine(root, "Library");
            Directory.CreateDirectory(Path.Combine(libraryFolder, "Interfaces"));
            string libraryPath = Path.Combine(libraryFolder, "library.cxl");
            File.WriteAllText(libraryPath, "<Library><Folder Name=\"Interfaces\" /></Library>");
            string profilePath = Path.Combine(root, "Admission.cxp");
            SaveProfile(profilePath);

            Start(ApplicationCode.Workgroup, root);
            ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.AllowAccessReferenceLibrary, true);

            var form = new Form();
            try
            {
                var presenter = new DocumentLibraryControlPresenter();
                var control = new DocumentLibraryControl(presenter) { Dock = DockStyle.Fill };
                form.Controls.Add(control);
                form.Show();
                presenter.OpenLocalLibrary(libraryPath);
                TreeView tree = Descendants(control).OfType<TreeView>().First();

                // A profile dropped from the computer on Interfaces, the import-or-shortcut question closed unanswered: nothing added.
                var data = new DataObject();
                data.SetData(DataFormats.FileDrop, new[] { profilePath });
                tree.SelectedNode = Find(tree.Nodes, "Interfaces");
                using (var timer = new Timer { Interval = 200 })
                {
                    timer.Tick += (sender, e) => Application.OpenForms.OfType<Almevan.Shared.UI.MessageBox>().FirstOrDefault(p => p.Visible)?.Close();
                    timer.Start();
                    typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.Copy) });
                }
                Application.DoEvents();
                Assert.False(File.Exists(Path.Combine(libraryFolder, "Interfaces", "Admission.cxp")));
                Assert.Null(Find(tree.Nodes, "Admission.cxp"));
            }
            finally
            {
                form.Dispose();
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void Reader_ProfileOpenedFromTheLibrary_IsReadOnly()
        {
            string root = Path.Combine(Path.GetTempPath(), "AlmevanReader_" + Guid.NewGuid().ToString("N"));
            string profilesFolder = Path.Combine(root, "Profiles");
            Directory.CreateDirectory(profilesFolder);
            string libraryPath = Path.Combine(root, "library.cxl");
            File.WriteAllText(libraryPath, "<Library><Folder Name=\"Profiles\"><Document Id=\"1\" Name=\"ADT.cxp\" Type=\"HL7\" /></Folder></Library>");
            string profilePath = Path.Combine(profilesFolder, "ADT.cxp");
            SaveProfile(profilePath);
            byte[] profileBytes = File.ReadAllBytes(profilePath);

            Start(ApplicationCode.Reader, root);

            var form = new Form();
            try
            {
                // The hub as Reader's NavigationManager.ShowDocumentLibraryControl creates it, read only as its MainPresenter sets it.
                var presenter = new DocumentLibraryControlPresenter();
                var control = new DocumentLibraryControl(presenter) { Dock = DockStyle.Fill };
                form.Controls.Add(control);
                form.Show();
                presenter.IsReadOnly = true;

                // File > Open library, then the profile selected in the tree.
                presenter.OpenLocalLibrary(libraryPath);
                TreeView tree = Descendants(control).OfType<TreeView>().First();
                tree.SelectedNode = Find(tree.Nodes, "Profiles");
                Assert.All(Entries(presenter.GetActions()).Where(p => p.EventHandler != null && !p.DisplayName.StartsWith("Find") && !p.DisplayName.StartsWith("Refresh")), p => Assert.False(p.Enabled, p.DisplayName));
                tree.SelectedNode = Find(tree.Nodes, "ADT.cxp");
                Assert.DoesNotContain(Entries(presenter.GetActions()), p => p.Enabled && (p.DisplayName.StartsWith("Rename") || p.DisplayName.StartsWith("Delete")));

                // Actions > Open: the profile editor shows it without New and Save; its Save leaves the file as it was.
                Perform(presenter, "Open");
                ProfileEditorControl editor = Descendants(control).OfType<ProfileEditorControl>().Single();
                ToolStrip commands = Descendants(editor).OfType<ToolStrip>().First();
                Assert.False(commands.Items.Cast<ToolStripItem>().Single(p => p.Text == "Save").Enabled, "Save");
                Assert.False(commands.Items.Cast<ToolStripItem>().Single(p => p.Text == "New").Enabled, "New");
                commands.Items.Cast<ToolStripItem>().Single(p => p.Text == "Save").PerformClick();
                Assert.Equal(profileBytes, File.ReadAllBytes(profilePath));

                // Actions > Find, then a double click on the result: the profile opens read only as well.
                tree.SelectedNode = Find(tree.Nodes, "Profiles");
                control.SearchText = "ADT";
                Perform(presenter, "Find");
                ListView results = Descendants(control).OfType<SearchResultsControl>().Single().Controls.OfType<ListView>().Single();
                Rectangle bounds = results.Items[0].Bounds;
                typeof(Control).GetMethod("OnMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(results, new object[] { new MouseEventArgs(MouseButtons.Left, 2, bounds.X + 2, bounds.Y + 2, 0) });
                ProfileEditorControl searchedEditor = Descendants(control).OfType<ProfileEditorControl>().Single();
                Assert.NotSame(editor, searchedEditor);
                commands = Descendants(searchedEditor).OfType<ToolStrip>().First();
                Assert.False(commands.Items.Cast<ToolStripItem>().Single(p => p.Text == "Save").Enabled, "Save");
            }
            finally
            {
                form.Dispose();
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void LibraryDialog_FolderRenamedAndProfileDragged_AreWrittenToTheLibrary_KeysBrowseTheFolders()
        {
            string root = Path.Combine(Path.GetTempPath(), "AlmevanDialog_" + Guid.NewGuid().ToString("N"));
            string libraryFolder = Path.Combine(root, "Library");
            Directory.CreateDirectory(Path.Combine(libraryFolder, "Interfaces"));
            Directory.CreateDirectory(Path.Combine(libraryFolder, "Archive"));
            string libraryPath = Path.Combine(libraryFolder, "library.cxl");
            File.WriteAllText(libraryPath, "<Library><Folder Name=\"Interfaces\"><Document Id=\"1\" Name=\"Admission.cxp\" Type=\"HL7\" /></Folder><Folder Name=\"Archive\" /></Library>");
            SaveProfile(Path.Combine(libraryFolder, "Interfaces", "Admission.cxp"));
            Start(ApplicationCode.Workgroup, root);
            ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.AllowAccessReferenceLibrary, true);
            Almevan.ServerAdapter.Adapter.Instance.SetLocalLibraryPath(libraryPath);

            var form = new Form();
            try
            {
                form.Show();
                // A program's Open, the Workgroup's library shown in its dialog.
                int steps = DialogSteps.Run<OpenSaveLibraryItem>(() => Almevan.Shared.UI.Util.FormUtil.ShowOpenDialog(form, "Open", DocumentPackageType.HL7, OpenDialogType.Single), dialog =>
                {
                    TreeView tree = DialogSteps.Get<TreeView>(dialog, "trvLibrary");
                    tree.ExpandAll();

                    // Right-click on Interfaces, Rename, the new name typed: the folder renamed on the disk.
                    Assert.Equal(new[] { "New", "Rename", "Delete", "Refresh" }, LibraryDialogMenu(dialog, Find(tree.Nodes, "Interfaces"), false, "Rename"));
                    EditLabel(tree, "Inbound");
                    Assert.True(Directory.Exists(Path.Combine(libraryFolder, "Inbound")), "not renamed on the disk");

                    // The profile dragged onto Archive: moved there.
                    Assert.Equal(DragDropEffects.Move, DragInTree(tree, Find(tree.Nodes, "Admission.cxp"), Find(tree.Nodes, "Archive")));
                    Assert.True(File.Exists(Path.Combine(libraryFolder, "Archive", "Admission.cxp")), "not moved on the disk");

                    // Backspace on the profile goes to its folder; Enter on a closed folder opens it.
                    tree.SelectedNode = Find(tree.Nodes, "Admission.cxp");
                    KeyDown(tree, Keys.Back);
                    Assert.Equal("Archive", tree.SelectedNode.Text);
                    tree.CollapseAll();
                    KeyDown(tree, Keys.Enter);
                    Assert.True(tree.SelectedNode.IsExpanded, "Enter left the folder closed");
                    DialogSteps.Click(dialog, "btnCancel");
                    return true;
                });
                Assert.Equal(1, steps);

                // The library file holds the folder's new name and the profile in Archive.
                Library written = LoadLibrary(libraryPath);
                Assert.NotNull(written.GetFolder("Inbound", true));
                Assert.Null(written.GetFolder("Interfaces", true));
                Assert.Equal(new[] { "Admission.cxp" }, written.GetFolder("Archive", true).LibraryDocuments.Select(p => p.Name).ToArray());
            }
            finally
            {
                form.Dispose();
                Almevan.ServerAdapter.Adapter.Instance.ResetLocalLibraryPath();
                Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// A profile added to no folder is not added: no document, and nothing thrown.
        /// </summary>
        [Fact]
        public void AddSpecificationDefinitionToFolder_NoFolder_AddsNothing()
        {
            Assert.Null(Almevan.ServerAdapter.HL7.DocumentLibraryHL7Util.AddSpecificationDefinitionToFolder(new Library(), null, "Admission.cxp", new Almevan.Shared.HL7.Specification.SpecificationDefinition(), false));
        }

        /// <summary>
        /// What the program's Main does before its main form (its settings in the test's folder).
        /// </summary>
        internal static void Start(ApplicationCode code, string root)
        {
            AppSettingsUtil.SetFilePath(Path.Combine(root, code + ".config"));
            ApplicationContext.Instance.ApplicationCode = code;
            Almevan.ServerAdapter.DocumentLibraryUtilProvider.AddProvider(DocumentPackageType.HL7, typeof(Almevan.ServerAdapter.HL7.DocumentLibraryHL7Util));
            LibraryEntryTreeTagProvider.AddProvider(DocumentPackageType.HL7, typeof(Almevan.Shared.HL7.UI.Presentation.SpecificationTreeTag));
            Almevan.Shared.UI.Presentation.Util.DocumentSelectionTreeModelUtilProvider.AddProvider(DocumentPackageType.HL7, typeof(Almevan.Shared.HL7.UI.Presentation.Util.DocumentSelectionTreeModelHL7Util));
            Almevan.Shared.UI.Util.ApplicationInitializer.Initialize();
        }

        internal static void SaveProfile(string path)
        {
            using (var stream = File.Create(path))
            {
                Almevan.Shared.HL7.Util.SpecificationDefinitionUtil.SaveSpecificationDefinitionPackage(new Almevan.Shared.HL7.Specification.SpecificationDefinition(), stream);
            }
        }

        internal static Library LoadLibrary(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                return LibraryUtil.LoadLibraryXml(stream);
            }
        }

        /// <summary>
        /// Drags the node onto the folder's (the node and its library, as the tree's drag carries them); gives the drop's effect.
        /// </summary>
        private static DragDropEffects Drag(DocumentLibraryControl control, string node, string folder)
        {
            TreeView tree = Descendants(control).OfType<TreeView>().First();
            var dragged = new DataObject();
            dragged.SetData(Find(tree.Nodes, node));
            dragged.SetData(control.DocumentSelectionTree.Library);
            System.Drawing.Point target = tree.PointToScreen(Find(tree.Nodes, folder).Bounds.Location + new System.Drawing.Size(5, 5));
            var drag = new DragEventArgs(dragged, 0, target.X, target.Y, DragDropEffects.Move | DragDropEffects.Copy, DragDropEffects.None);
            typeof(Control).GetMethod("OnDragOver", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { drag });
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { drag });
            return drag.Effect;
        }

        /// <summary>
        /// In the library's open/save dialog, opens the menu of the node (a right-click on it, or the Actions button once
        /// it is selected) and clicks the item of that path; gives the texts of the menu's entries.
        /// </summary>
        internal static string[] LibraryDialogMenu(OpenSaveLibraryItem dialog, TreeNode node, bool actionsButton, params string[] path)
        {
            TreeView tree = node.TreeView;
            var menu = (ContextMenuStrip)typeof(OpenSaveLibraryItem).GetField("ctxMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            tree.SelectedNode = node;
            if (actionsButton)
            {
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(DialogSteps.Get<Control>(dialog, "pbActions"), new object[] { EventArgs.Empty });
            }
            else
            {
                typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { new MouseEventArgs(MouseButtons.Right, 1, node.Bounds.X + 5, node.Bounds.Y + 5, 0) });
            }
            string[] texts = menu.Items.OfType<ToolStripMenuItem>().Select(p => p.Text).ToArray();
            ToolStripItemCollection items = menu.Items;
            ToolStripItem item = null;
            foreach (string text in path)
            {
                item = items.Cast<ToolStripItem>().First(p => p.Text == text);
                items = (item as ToolStripMenuItem)?.DropDownItems;
            }
            menu.Close();
            item.PerformClick();
            Application.DoEvents();
            return texts;
        }

        /// <summary>
        /// Types the text in the tree's label editor and leaves it.
        /// </summary>
        internal static void EditLabel(TreeView tree, string text)
        {
            Descendants(tree).OfType<TextBox>().First().Text = text;
            tree.SelectedNode.EndEdit(false);
            Application.DoEvents();
        }

        /// <summary>
        /// Drags a node of the tree onto another (the node, as the tree's drag carries it); gives the drop's effect.
        /// </summary>
        internal static DragDropEffects DragInTree(TreeView tree, TreeNode node, TreeNode target)
        {
            var dragged = new DataObject();
            dragged.SetData(node);
            System.Drawing.Point point = tree.PointToScreen(target.Bounds.Location + new System.Drawing.Size(5, 5));
            var drag = new DragEventArgs(dragged, 0, point.X, point.Y, DragDropEffects.Move, DragDropEffects.None);
            typeof(Control).GetMethod("OnDragOver", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { drag });
            if (drag.Effect != DragDropEffects.None)
            {
                typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { drag });
            }
            Application.DoEvents();
            return drag.Effect;
        }

        /// <summary>
        /// A key pressed in the control (its KeyDown, as the control raises it).
        /// </summary>
        internal static void KeyDown(Control control, Keys keys)
        {
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new KeyEventArgs(keys) });
        }

        internal static IEnumerable<MenuEntry> Entries(IEnumerable<MenuEntry> entries)
        {
            return entries.SelectMany(p => new[] { p }.Concat(Entries(p.MenuEntries)));
        }

        /// <summary>
        /// Performs the action of the main window's Actions menu (the presenter's actions for the selected node) of that path.
        /// </summary>
        internal static void Perform(DocumentLibraryControlPresenter presenter, params string[] path)
        {
            List<MenuEntry> entries = presenter.GetActions();
            MenuEntry entry = null;
            foreach (string name in path)
            {
                entry = entries.First(p => p.DisplayName != null && p.DisplayName.StartsWith(name, StringComparison.OrdinalIgnoreCase));
                entries = entry.MenuEntries;
            }
            presenter.PerformAction(new MenuEntryEventArgs(entry));
        }

        /// <summary>
        /// Types the file's path in the open dialog shown (Mono's own file dialog) and clicks its Open button.
        /// </summary>
        internal static void AnswerOpenDialog(string path, ref int ticks, bool wholePath = false)
        {
            Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(p => p.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
            // The dialog lists its folder on a thread of its own: it is answered once that is done.
            if (dialog == null || !dialog.Visible || ++ticks < 10)
            {
                return;
            }
            object fileDialog = dialog.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            var fileName = (ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fileDialog);
            var open = (System.Windows.Forms.Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fileDialog);
            // As a user does: the folder first, then the file's name in it (a whole path is refused when the dialog shows
            // another folder); a save dialog, or a caller asking for it, takes the whole path at once (a save dialog would
            // take a folder as the file's name). The click is posted, so that the timer goes on while the dialog answers it.
            fileName.Text = wholePath || fileDialog is SaveFileDialog ? path : ticks == 10 ? Path.GetDirectoryName(path) : Path.GetFileName(path);
            dialog.BeginInvoke((Action)open.PerformClick);
        }

        /// <summary>
        /// Clicks the button of that answer in the question shown.
        /// </summary>
        internal static void AnswerQuestion(DialogResult answer)
        {
            Almevan.Shared.UI.MessageBox question = Application.OpenForms.OfType<Almevan.Shared.UI.MessageBox>().FirstOrDefault(p => p.Visible);
            if (question != null)
            {
                Descendants(question).OfType<System.Windows.Forms.Button>().First(p => p.DialogResult == answer).PerformClick();
            }
        }

        internal static TreeNode Find(TreeNodeCollection nodes, string text)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Text == text)
                {
                    return node;
                }
                TreeNode found = Find(node.Nodes, text);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static IEnumerable<Control> Descendants(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control descendant in Descendants(child))
                {
                    yield return descendant;
                }
            }
        }
    }
}

/*
 * Drives the workgroup document library UI end to end against an in-process LibraryServer. Each
 * test signs up an account, opens the Interfaces library, drops a profile file into its tree, and
 * then works the version dialogs, the profile editor or the lock state through the UI. It checks
 * both what the dialogs show and what the server stored under its DataFolder. A DialogWatcher
 * built per test records the forms its predicate rejects in Closed, so each test ends by asserting
 * what was recorded there. The local answering flag lets message boxes through that predicate only
 * while a question is expected. History, Select and Versions are shared helpers that open the
 * version history dialog, pick rows in its grid and read the stored version list.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Almevan.Shared.UI.Presentation;
using Telerik.WinControls.UI;
using System.Windows.Forms;
using Almevan.Conformance.Shared;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.UI;
using Almevan.Shared.Util;
using Almevan.Workgroup.Presentation;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace Almevan.Tests
{
    /// <summary>
    /// Versions of a document of a server library (the library server stand-in): new minor and major versions, the
    /// version history (view, restore, compare, delete a version).
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class DocumentVersionTests
    {
        /// <summary>
        /// The import creates 0.1, the Minor pass 0.2 and the Major pass 1.0; restoring 0.1 then
        /// adds 1.1 and deleting 0.2 leaves 0.1, 1.0 and 1.1 on disk.
        /// </summary>
        [Fact]
        public void NewVersions_AreListedInTheHistory_WhichViewsRestoresAndDeletesThem()
        {
            using (var server = new LibraryServer())
            using (var main = new Form())
            {
                DocumentLibraryAndInterfaceViewControlPresenter presenter = ServerLibraryTests.ShowWorkgroup(main, server);
                bool answering = false;
                // The main form and the login, commit and version history dialogs are accepted for
                // the whole test; message boxes are accepted only while answering is true.
                using (var watcher = new DialogWatcher(p => p == main || p is ServerLogin || p is ServerCommit || p is ManageDocumentVersion || (answering && p is Almevan.Shared.UI.MessageBox)))
                {
                    ServerLibraryTests.CreateAccount(presenter.Login, server, "ann@example.org", "secret");
                    ServerLibraryTests.OpenLibrary(presenter.OpenLibrary, "secret", "Interfaces");
                    TreeView tree = DialogWatcher.Descendants(main).OfType<TreeView>().First();
                    DocumentLibraryControlPresenter hub = ServerLibraryTests.Hub(main);
                    // The library folder is built from the account and library names, so the test
                    // can read what the server stored; profilePath is the client-side file that
                    // gets dropped.
                    string libraryFolder = Path.Combine(server.DataFolder, "libraries", "ann@example.org", "Interfaces");
                    string profilePath = Path.Combine(server.DataFolder, "client", "Admission.cxp");
                    DocumentLibraryTests.SaveProfile(profilePath);
                    // Dropping the file asks a question that DropFile answers with Yes, so message
                    // boxes are let through only for the length of the drop.
                    answering = true;
                    ServerLibraryTests.DropFile(tree, profilePath, DocumentLibraryTests.Find(tree.Nodes, "Interfaces"), DialogResult.Yes);
                    answering = false;

                    // Actions > New Version..: a minor version, then a major one, each with its comment.
                    foreach (string kind in new[] { "Minor", "Major" })
                    {
                        // New Version acts on the selected tree node, so the profile is selected
                        // again before each pass.
                        tree.SelectedNode = DocumentLibraryTests.Find(tree.Nodes, "Admission.cxp");
                        // Run is given the action that opens ServerCommit, a readiness check that
                        // its commit model is loaded, and the step to take in the dialog.
                        DialogSteps.Run<ServerCommit>(() => DocumentLibraryTests.Perform(hub, "New Version"),
                            dialog => dialog.CurrentServerCommitModel != null,
                            dialog =>
                            {
                                // The "Add a comment" watermark gives way to the comment typed, and stays hidden when the version is chosen.
                                DialogSteps.Get<Control>(dialog, "txtAddComment").Focus();
                                DialogSteps.Get<Control>(dialog, "txtAddComment").Text = kind + " change";
                                // Focusing the radio button moves focus off the comment box, which
                                // is the moment the watermark label would come back if the box
                                // were empty; the assertion below checks that it stays hidden.
                                DialogSteps.Get<RadioButton>(dialog, "rdb" + kind + "Version").Focus();
                                DialogSteps.Get<RadioButton>(dialog, "rdb" + kind + "Version").Checked = true;
                                // Only the version chosen is ticked (each choice sits in its own panel).
                                Assert.False(DialogSteps.Get<RadioButton>(dialog, kind == "Minor" ? "rdbMajorVersion" : "rdbMinorVersion").Checked);
                                Assert.False(DialogSteps.Get<Label>(dialog, "lblAddComment").Visible);
                                DialogSteps.Click(dialog, "btnApply");
                                return true;
                            });
                    }
                    // After both passes the stored document reads 1.0: the import gave 0.1, Minor
                    // raised it to 0.2, and Major moved it to 1.0.
                    Assert.Equal("1.0", ServerLibraryTests.StoredLibrary(libraryFolder).GetDocumentByRootNameAndName("Interfaces", "Admission.cxp").Version);

                    // Actions > Version History: the three versions, newest first; View of the first one opens it.
                    string[] listed = null;
                    History(tree, hub, dialog =>
                    {
                        // Each entry is the version, a space and its commit comment; the imported
                        // version has no comment, so it reads "0.1 " with a trailing space.
                        listed = dialog.ManageDocumentVersionData.DocumentVersions.Select(p => p.Version + " " + p.CommitComment).ToArray();
                        Select(dialog, "0.1");
                        DialogSteps.Click(dialog, "btnView");
                    });
                    Assert.Equal(new[] { "1.0 Major change", "0.2 Minor change", "0.1 " }, listed);
                    // View opened the profile in an editor inside the main form; Single also
                    // requires that only one editor is shown.
                    Assert.Single(DialogWatcher.Descendants(main).OfType<ProfileEditorControl>());

                    // Restore 0.1, confirmed: a new version with its content; then 0.2 deleted (its delete cell, confirmed).
                    answering = true;
                    // A Windows Forms timer ticks on the UI thread whenever messages are pumped,
                    // including inside the dialog's modal loop, so it confirms the restore and
                    // delete questions with Yes every 200 ms.
                    using (var timer = new Timer { Interval = 200 })
                    {
                        timer.Tick += (sender, e) => DocumentLibraryTests.AnswerQuestion(DialogResult.Yes);
                        timer.Start();
                        History(tree, hub, dialog =>
                        {
                            Select(dialog, "0.1");
                            DialogSteps.Click(dialog, "btnRestore");
                            // The dialog waits (disabled) while the restored version is saved.
                            DateTime end = DateTime.Now.AddSeconds(10);
                            // Restore disables the dialog while the restored copy is saved; the
                            // loop pumps messages, which also lets the timer and the save run,
                            // until the dialog is enabled again, is disposed, or 10 seconds pass.
                            while (!dialog.IsDisposed && !dialog.Enabled && DateTime.Now < end)
                            {
                                Application.DoEvents();
                                System.Threading.Thread.Sleep(20);
                            }
                            // The dialog can close itself after the restore, so Close is clicked
                            // only if it still exists.
                            if (!dialog.IsDisposed)
                            {
                                DialogSteps.Click(dialog, "btnClose");
                            }
                        });
                        History(tree, hub, dialog =>
                        {
                            Select(dialog, "0.2");
                            // Deleting is done through the grid's Delete column cell rather than a
                            // button, so RadGridView's non-public OnCellClick is invoked by
                            // reflection with that row and column, as a click would raise it; the
                            // timer then confirms.
                            var grid = (Telerik.WinControls.UI.RadGridView)dialog.Controls.Find("grdSpecificationDefinitionVersion", true).Single();
                            GridViewRowInfo row = grid.Rows.Single(p => ((DocumentVersionModel)p.DataBoundItem).Version == "0.2");
                            typeof(Telerik.WinControls.UI.RadGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { grid, new GridViewCellEventArgs(row, grid.Columns["Delete"], null) });
                            DialogSteps.Click(dialog, "btnClose");
                        });
                    }
                    answering = false;
                    // Versions reads versions.xml in stored order: 0.2 is gone, and the restore
                    // appended 1.1 after 1.0.
                    Assert.Equal(new[] { "0.1", "1.0", "1.1" }, Versions(libraryFolder));
                    Assert.Equal("1.1", ServerLibraryTests.StoredLibrary(libraryFolder).GetDocumentByRootNameAndName("Interfaces", "Admission.cxp").Version);
                    // Exactly one form outside the predicate is recorded over the whole test.
                    Assert.Single(watcher.Closed);
                }
            }
        }

        /// <summary>
        /// The profile is imported twice with a different PID-3 length. Version 0.1 is then
        /// compared with the working copy, and with 0.2, through the grid's context menu; each gap
        /// analysis must list only Patient Identifier List as a differing field.
        /// </summary>
        [Fact]
        public void CompareAVersion_WithTheWorkingCopyOrAnotherVersion_ShowsTheFieldThatDiffers()
        {
            using (var server = new LibraryServer())
            using (var main = new Form())
            {
                DocumentLibraryAndInterfaceViewControlPresenter presenter = ServerLibraryTests.ShowWorkgroup(main, server);
                bool answering = false;
                using (var watcher = new DialogWatcher(p => p == main || p is ServerLogin || p is ManageDocumentVersion || p is GapAnalysis || (answering && p is Almevan.Shared.UI.MessageBox)))
                {
                    ServerLibraryTests.CreateAccount(presenter.Login, server, "ann@example.org", "secret");
                    ServerLibraryTests.OpenLibrary(presenter.OpenLibrary, "secret", "Interfaces");
                    TreeView tree = DialogWatcher.Descendants(main).OfType<TreeView>().First();
                    DocumentLibraryControlPresenter hub = ServerLibraryTests.Hub(main);
                    // Closed is cleared after sign-in and library opening, so only forms from the
                    // imports and comparisons count toward the final Assert.Empty.
                    watcher.Closed.Clear();

                    // The profile imported, then imported again with PID-3 longer (replacing it: version 0.2).
                    string profilePath = Path.Combine(server.DataFolder, "client", "Admission.cxp");
                    answering = true;
                    // Length 0, then 20: the first drop creates 0.1, and the second replaces the
                    // file and gives 0.2, differing only in the length of PID-3 (FieldReferences
                    // index 2, zero-based).
                    foreach (int length in new[] { 0, 20 })
                    {
                        SpecificationDefinition profile = ProfileLibrary.CreateProfile();
                        profile.Segments["PID"].FieldReferences[2].Length = length;
                        // GetStream's result is cast to MemoryStream to take its bytes, which
                        // become the .cxp file that is dropped.
                        File.WriteAllBytes(profilePath, ((MemoryStream)new SpecificationPackage(profile).GetStream()).ToArray());
                        ServerLibraryTests.DropFile(tree, profilePath, DocumentLibraryTests.Find(tree.Nodes, "Interfaces"), DialogResult.Yes);
                    }
                    answering = false;

                    // Version History: 0.1 compared with the working copy, then both versions selected, Compare versions:
                    // each time the gap analysis shows PID-3.
                    foreach (string[] compare in new[] { new[] { "ctxVersionsCompareWithWorkingCopy", "0.1" }, new[] { "ctxVersionsCompareVersions", "0.1", "0.2" } })
                    {
                        History(tree, hub, dialog =>
                        {
                            Select(dialog, compare.Skip(1).ToArray());
                            DialogSteps.Get<Control>(dialog, "grdSpecificationDefinitionVersion").ContextMenuStrip.Items[compare[0]].PerformClick();
                        });
                        // The gap analysis opens as its own form outside the history dialog;
                        // Single holds on the second pass because the first pass disposes its form
                        // in finally.
                        GapAnalysis form = Application.OpenForms.OfType<GapAnalysis>().Single();
                        try
                        {
                            // The result control is created after the form opens, so WaitFor keeps
                            // checking until a GapAnalysisResultControl exists under it.
                            GapAnalysisResultControl result = DialogWatcher.WaitFor(() => DialogWatcher.Descendants(form).OfType<GapAnalysisResultControl>().FirstOrDefault());
                            CxGridView fields = DialogWatcher.Descendants(result).OfType<CxGridView>().Single(g => g.Name == "grdField1");
                            // grdField1 is read through its VirtualDataSource, one
                            // FieldComparisonEntry per row up to RowCount, and only the entries'
                            // names are compared.
                            Assert.Equal(new[] { "Patient Identifier List" }, Enumerable.Range(0, fields.RowCount).Select(i => ((FieldComparisonEntry)fields.VirtualDataSource[i]).Name).ToArray());
                        }
                        finally
                        {
                            form.Dispose();
                        }
                    }
                    Assert.Empty(watcher.Closed);
                }
            }
        }

        /// <summary>
        /// Writes a lock held by another account straight into the stored library file. Opening and
        /// editing the profile must then report that owner, keep Save disabled, and leave the
        /// stored lock and version untouched.
        /// </summary>
        [Fact]
        public void DocumentLockedByAnotherUser_OpensReadOnly_WithTheOwnersName()
        {
            using (var server = new LibraryServer())
            using (var main = new Form())
            {
                DocumentLibraryAndInterfaceViewControlPresenter presenter = ServerLibraryTests.ShowWorkgroup(main, server);
                bool answering = false;
                using (var watcher = new DialogWatcher(p => p == main || p is ServerLogin || (answering && p is Almevan.Shared.UI.MessageBox)))
                {
                    ServerLibraryTests.CreateAccount(presenter.Login, server, "ann@example.org", "secret");
                    ServerLibraryTests.OpenLibrary(presenter.OpenLibrary, "secret", "Interfaces");
                    TreeView tree = DialogWatcher.Descendants(main).OfType<TreeView>().First();
                    DocumentLibraryControlPresenter hub = ServerLibraryTests.Hub(main);
                    string libraryFolder = Path.Combine(server.DataFolder, "libraries", "ann@example.org", "Interfaces");
                    string profilePath = Path.Combine(server.DataFolder, "client", "Admission.cxp");
                    DocumentLibraryTests.SaveProfile(profilePath);
                    answering = true;
                    ServerLibraryTests.DropFile(tree, profilePath, DocumentLibraryTests.Find(tree.Nodes, "Interfaces"), DialogResult.Yes);
                    answering = false;
                    // Closed is cleared after setup, so the one entry asserted later comes from
                    // the editing step.
                    watcher.Closed.Clear();

                    // Bob edits the profile meanwhile: the server keeps his lock.
                    Library stored = ServerLibraryTests.StoredLibrary(libraryFolder);
                    // The lock is set in the server's stored library.cxl rather than through the
                    // client, so the client can learn about it only from the server.
                    stored.GetDocumentByRootNameAndName("Interfaces", "Admission.cxp").LockOwner = "bob@example.org";
                    using (Stream stream = File.Create(Path.Combine(libraryFolder, "library.cxl")))
                    {
                        LibraryUtil.SaveLibraryXml(stream, stored);
                    }

                    // Ann opens it and types in it: told Bob has it, the editor stays read-only, the server keeps Bob's lock.
                    tree.SelectedNode = DocumentLibraryTests.Find(tree.Nodes, "Admission.cxp");
                    DocumentLibraryTests.Perform(hub, "Open");
                    ProfileEditorControl editor = DialogWatcher.Descendants(main).OfType<ProfileEditorControl>().Single();
                    // Selecting the first node of the editor's tree and pumping messages brings up
                    // the ElementDetailControl that the next line requires exactly one of.
                    editor.SelectedNode = DialogWatcher.Descendants(editor).OfType<TreeView>().First().Nodes[0];
                    Application.DoEvents();
                    ElementDetailControl detail = DialogWatcher.Descendants(main).OfType<ElementDetailControl>().Single();
                    // Typing into the multiline text box is the edit that makes the editor try to
                    // take the lock.
                    DialogWatcher.Descendants(detail).OfType<TextBox>().Single(p => p.Multiline).Text = "Admissions";
                    DateTime end = DateTime.Now.AddSeconds(5);
                    // The message about the other owner is a message box the watcher rejects,
                    // because answering is false here; the loop pumps messages for up to 5 seconds
                    // until something is recorded.
                    while (watcher.Closed.Count == 0 && DateTime.Now < end)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(20);
                    }

                    // Assert.Single returns the one recorded entry, whose text must contain the
                    // owner's account name.
                    Assert.Contains("bob@example.org", Assert.Single(watcher.Closed));
                    // A disabled Save button on the editor's first tool strip is how read-only is
                    // checked.
                    Assert.False(DialogWatcher.Descendants(editor).OfType<ToolStrip>().First().Items.Cast<ToolStripItem>().Single(p => p.Text == "Save").Enabled);
                    LibraryDocument document = ServerLibraryTests.StoredLibrary(libraryFolder).GetDocumentByRootNameAndName("Interfaces", "Admission.cxp");
                    Assert.Equal("bob@example.org", document.LockOwner);
                    // The version is still 0.1, so nothing was saved over the other account's
                    // lock.
                    Assert.Equal("0.1", document.Version);
                }
            }
        }

        /// <summary>
        /// Editing one profile takes its lock for the signed-in account. Opening a second profile
        /// closes the first editor, with No given to the save question; the first document's lock
        /// is then released and its version unchanged.
        /// </summary>
        [Fact]
        public void DocumentEdited_IsLockedByItsEditor_AndReleasedWhenTheEditorCloses()
        {
            using (var server = new LibraryServer())
            using (var main = new Form())
            {
                DocumentLibraryAndInterfaceViewControlPresenter presenter = ServerLibraryTests.ShowWorkgroup(main, server);
                bool answering = false;
                using (var watcher = new DialogWatcher(p => p == main || p is ServerLogin || (answering && p is Almevan.Shared.UI.MessageBox)))
                {
                    ServerLibraryTests.CreateAccount(presenter.Login, server, "ann@example.org", "secret");
                    ServerLibraryTests.OpenLibrary(presenter.OpenLibrary, "secret", "Interfaces");
                    TreeView tree = DialogWatcher.Descendants(main).OfType<TreeView>().First();
                    DocumentLibraryControlPresenter hub = ServerLibraryTests.Hub(main);
                    string libraryFolder = Path.Combine(server.DataFolder, "libraries", "ann@example.org", "Interfaces");
                    answering = true;
                    // answering stays true from here to the end, so message boxes are accepted for
                    // the rest of the test; each profile's drop is confirmed with Yes.
                    foreach (string name in new[] { "Admission.cxp", "Discharge.cxp" })
                    {
                        string profilePath = Path.Combine(server.DataFolder, "client", name);
                        DocumentLibraryTests.SaveProfile(profilePath);
                        ServerLibraryTests.DropFile(tree, profilePath, DocumentLibraryTests.Find(tree.Nodes, "Interfaces"), DialogResult.Yes);
                    }

                    // Ann opens Admission and types in it: the server keeps her lock.
                    tree.SelectedNode = DocumentLibraryTests.Find(tree.Nodes, "Admission.cxp");
                    DocumentLibraryTests.Perform(hub, "Open");
                    ProfileEditorControl editor = DialogWatcher.Descendants(main).OfType<ProfileEditorControl>().Single();
                    editor.SelectedNode = DialogWatcher.Descendants(editor).OfType<TreeView>().First().Nodes[0];
                    Application.DoEvents();
                    // The edit takes the lock, which the next assertion reads back from the stored
                    // library.
                    DialogWatcher.Descendants(DialogWatcher.Descendants(main).OfType<ElementDetailControl>().Single()).OfType<TextBox>().Single(p => p.Multiline).Text = "Admissions";
                    Application.DoEvents();
                    Assert.Equal("ann@example.org", ServerLibraryTests.StoredLibrary(libraryFolder).GetDocumentByRootNameAndName("Interfaces", "Admission.cxp").LockOwner);

                    // She opens Discharge: Admission's editor closes (its changes not saved, No in the question asked), its lock is released.
                    tree.SelectedNode = DocumentLibraryTests.Find(tree.Nodes, "Discharge.cxp");
                    // Opening Discharge asks whether to save Admission's changes; the timer
                    // answers No while Perform pumps messages.
                    using (var timer = new Timer { Interval = 200 })
                    {
                        timer.Tick += (sender, e) => DocumentLibraryTests.AnswerQuestion(DialogResult.No);
                        timer.Start();
                        DocumentLibraryTests.Perform(hub, "Open");
                    }
                    LibraryDocument admission = ServerLibraryTests.StoredLibrary(libraryFolder).GetDocumentByRootNameAndName("Interfaces", "Admission.cxp");
                    Assert.Null(admission.LockOwner);
                    Assert.Equal("0.1", admission.Version);
                    // A different editor instance means the Admission editor was replaced by one
                    // for Discharge.
                    Assert.NotSame(editor, DialogWatcher.Descendants(main).OfType<ProfileEditorControl>().Single());
                    // Recorded entries that start with "Administration: No library" are allowed;
                    // any other entry fails the test.
                    Assert.Empty(watcher.Closed.Where(p => !p.StartsWith("Administration: No library")));
                }
            }
        }

        /// <summary>
        /// Actions > Version History on the profile, with a step taken in the dialog once it shows the versions.
        /// </summary>
        private static void History(TreeView tree, DocumentLibraryControlPresenter hub, Action<ManageDocumentVersion> step)
        {
            // Version History acts on the selected node, so the profile is selected first. Run
            // waits until the dialog's version data is loaded before the step runs, and the step
            // always reports true.
            tree.SelectedNode = DocumentLibraryTests.Find(tree.Nodes, "Admission.cxp");
            DialogSteps.Run<ManageDocumentVersion>(() => DocumentLibraryTests.Perform(hub, "Version History"),
                dialog => dialog.ManageDocumentVersionData != null,
                dialog => { step(dialog); return true; });
        }

        /// <summary>
        /// Gets the versions the stand-in keeps of the library's one document.
        /// </summary>
        private static string[] Versions(string libraryFolder)
        {
            // Single fails unless exactly one versions.xml exists anywhere under the library
            // folder. Each child of its root gives its Version attribute, in document order.
            return System.Xml.Linq.XDocument.Load(Directory.GetFiles(libraryFolder, "versions.xml", SearchOption.AllDirectories).Single()).Root.Elements().Select(p => (string)p.Attribute("Version")).ToArray();
        }

        /// <summary>
        /// Selects the rows of those versions in the version dialog.
        /// </summary>
        private static void Select(ManageDocumentVersion dialog, params string[] versions)
        {
            // Controls.Find with true searches nested controls, since the grid is not a direct
            // child of the dialog.
            var grid = (Telerik.WinControls.UI.RadGridView)dialog.Controls.Find("grdSpecificationDefinitionVersion", true).Single();
            foreach (GridViewRowInfo row in grid.Rows)
            {
                // Every row is set, so rows not named are deselected; passing two versions selects
                // both, as Compare Versions needs.
                row.IsSelected = versions.Contains(((DocumentVersionModel)row.DataBoundItem).Version);
            }
        }
    }
}

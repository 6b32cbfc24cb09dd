/*
 * Drives the Conformance hub's editors through their WinForms controls as a user would: the
 * profile editor, the segment library editor, the table editor, the custom template editor and the
 * reverse engineering wizard. It then checks the profiles, library documents and common settings
 * they write. Most tests build a form, open an editor (directly or by double-clicking a profile in
 * the hub's library tree) and walk its dialogs with the private helpers at the end, which find
 * controls by type, name or text, click them and pump the message loop. Modal questions and
 * dialogs are answered from WinForms timers that tick inside the dialog's own message loop. The
 * class is in an xUnit collection, so its tests do not run in parallel with the rest of that
 * collection, and xUnit makes a new instance per test, with a temporary folder and library that
 * Dispose removes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Almevan.Conformance.Shared;
using Almevan.Conformance.Shared.Presentation;
using Almevan.ServerAdapter;
using Almevan.ServerAdapter.HL7;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Xunit;
using SpecificationDefinition = Almevan.Shared.HL7.Specification.SpecificationDefinition;
using SegmentDefinition = Almevan.Shared.HL7.Specification.SegmentDefinition;
using Message = Almevan.Shared.HL7.Message.Message;
using HL7Context = Almevan.Shared.HL7.UI.Presentation.Context;

namespace Almevan.Tests
{
    /// <summary>
    /// The Conformance hub's editors, behind the licence check (the program creates them once registered):
    /// an HL7 v2 profile edited, and a profile reverse-engineered from a message log.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class ConformanceHubTests : IDisposable
    {
        /// <summary>
        /// Two ADT A01 messages, each made of MSH, EVN, PID and PV1 segments ending in CR, with a
        /// CRLF line after each message. The MSH control ids are 1 and 2, and PID-8 holds M in the
        /// first message and F in the second. Tests below copy and edit this text to make logs of
        /// three or four messages.
        /// </summary>
        private const string LOG =
            "MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240101120000||ADT^A01^ADT_A01|1|P|2.5\r" +
            "EVN|A01|20240101120000\r" +
            "PID|1||1001||SMITH^JOHN||19700101|M\r" +
            "PV1|1|I|2000^2012^01\r" +
            "\r\n" +
            "MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240101120100||ADT^A01^ADT_A01|2|P|2.5\r" +
            "EVN|A01|20240101120100\r" +
            "PID|1||1002||DOE^JANE||19800101|F\r" +
            "PV1|1|O|2000^2012^02\r" +
            "\r\n";

        /// <summary>
        /// A new folder under the temp path for each test instance. The Guid in N format (32 hex
        /// digits, no hyphens) keeps runs from sharing it, and Dispose deletes it together with the
        /// logs and profile files the test wrote there.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "almevan-hub-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Disposed after each test. Tests rely on it holding adt.cxp in the library's Profiles
        /// folder, and some add further profiles to it through AddProfile.
        /// </summary>
        private readonly ProfileLibrary _library = new ProfileLibrary();

        public ConformanceHubTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            // The library is disposed first, then the folder is removed recursively;
            // Directory.Delete throws if a file inside is still held open.
            _library.Dispose();
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Edits a profile's description in its element detail and checks that Save writes the new
        /// text to the profile file.
        /// </summary>
        [Fact]
        public void ProfileEditor_DescriptionEditedInElementDetail_IsSavedInTheProfileFile()
        {
            // The profile file is written straight into the temp folder, holding only a version
            // and the description Before, so the end of the test can read it back with
            // ImportSpecificationDefinition.
            string path = Path.Combine(_folder, "ADT.cxp");
            DocumentLibraryHL7Util.ExportDocumentToLocalFolder(new SpecificationDefinition { HL7Version = "2.5", Description = "Before" }, path);

            var form = new Form { Size = new System.Drawing.Size(1024, 768) };
            // The form and the wait icon are the only windows this test expects to open; Closed is
            // asserted empty after opening and after saving.
            using (var dialogs = new DialogWatcher(open => open == form || open is WaitIcon))
            {
                try
                {
                    // Opened as the hub opens a profile: the editor in its panel, then the profile file.
                    var presenter = new ProfileEditorControlPresenter();
                    var editor = new ProfileEditorControl(presenter) { Dock = DockStyle.Fill };
                    form.Controls.Add(editor);
                    form.Show();
                    // Opened through an OpenSaveEntry made from the file name, so the Save below
                    // writes back to this same path.
                    presenter.OpenExistingProfile(DocumentLibraryUtil.GetOpenSaveEntryFromFileName(path));
                    Assert.Empty(dialogs.Closed);

                    // The profile's node selected: its element detail shows; the description is typed there.
                    editor.SelectedNode = DialogWatcher.Descendants(editor).OfType<TreeView>().Single().Nodes[0];
                    Application.DoEvents();
                    ElementDetailControl detail = DialogWatcher.Descendants(form).OfType<ElementDetailControl>().Single();
                    // The detail's only multiline TextBox is taken as the description box; Single
                    // throws if there is none or more than one.
                    TextBox description = DialogWatcher.Descendants(detail).OfType<TextBox>().Single(textBox => textBox.Multiline);
                    Assert.Equal("Before", description.Text);
                    description.Text = "Admissions of the lab";
                    // Pumped so the typed text reaches the profile before Save runs.
                    Application.DoEvents();

                    presenter.Save();

                    Assert.Empty(dialogs.Closed);
                    // Read back from disk rather than from the editor, so the assertion shows that
                    // the description was written to the file.
                    Assert.Equal("Admissions of the lab", DocumentLibraryHL7Util.ImportSpecificationDefinition(new FileInfo(path)).Description);
                }
                finally
                {
                    form.Dispose();
                }
            }
        }

        /// <summary>
        /// Builds a profile from a blank one through the tree's context menus: a trigger event, a
        /// segment, two fields, a user table with imported entries, a Replace of data types and a
        /// validation rule. It saves the profile under a typed name and reopens it from the library
        /// to check every part.
        /// </summary>
        [Fact]
        public void ProfileEditor_BlankProfile_IsBuiltThroughTheTreeMenuAndSavedUnderTheTypedName()
        {
            string textPath = Path.Combine(_folder, "sex.txt");
            // Two tab-separated value and description lines, M and U, later put on the clipboard
            // for the table import. With the F row typed afterwards, the saved table holds F, M, U
            // in that order.
            File.WriteAllText(textPath, "M\tMale\nU\tUnknown\n");
            var form = new Form { Size = new System.Drawing.Size(1024, 768) };
            // answering is a captured local, so the watcher's predicate reads its current value
            // and accepts message boxes only while a timer is answering the Add Field question.
            bool answering = false;
            using (var dialogs = new DialogWatcher(open => !(open is Almevan.Shared.UI.MessageBox) || answering))
            {
                try
                {
                    var presenter = new ProfileEditorControlPresenter();
                    var editor = new ProfileEditorControl(presenter) { Dock = DockStyle.Fill };
                    form.Controls.Add(editor);
                    form.Show();
                    // The first TreeView under the editor is the profile tree that ContextMenu
                    // works on.
                    TreeView tree = DialogWatcher.Descendants(editor).OfType<TreeView>().First();

                    // New: a blank profile; its node's menu adds a trigger event.
                    Command(editor, "New");
                    // New leaves a blank profile; its root node is selected because ContextMenu
                    // acts on the selected node.
                    tree.SelectedNode = tree.Nodes[0];
                    ContextMenu(tree, "Add", "Add Trigger Event..");
                    Assert.True(SpecificationDefinitionTreeModel.IsMessageNode(tree.SelectedNode));

                    // Manage Segments: a segment made in the library editor; Add Segment picks it for the trigger event.
                    ContextMenu(tree, "Manage Segments..");
                    // The segment library editor opens as a GenericDialog; Last takes the newest
                    // one if earlier GenericDialogs are still among the open forms.
                    Form library = Application.OpenForms.OfType<GenericDialog>().Last();
                    Command(library, "Add Segment..");
                    Command(library, "OK");
                    ContextMenu(tree, "Add", "Add Segment..");
                    // The selector lists library elements by key; the segment made in the library
                    // editor is picked by the SEG prefix.
                    Select(Application.OpenForms.OfType<LibraryElementSelector>().Single(), "SEG");
                    TreeNode segment = tree.SelectedNode;
                    Assert.True(SpecificationDefinitionTreeModel.IsSegmentNode(segment));

                    // Add Field (confirmed), twice: a string and a numeric field.
                    foreach (string dataType in new[] { "ST ", "NM " })
                    {
                        tree.SelectedNode = segment;
                        // Add Field asks a question in a modal message box. A WinForms timer ticks
                        // on the UI thread inside that box's message loop and answers Yes every
                        // 200 ms, and answering is true only around the click, so the watcher
                        // accepts the box.
                        using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
                        {
                            timer.Tick += (sender, e) => DocumentLibraryTests.AnswerQuestion(DialogResult.Yes);
                            timer.Start();
                            answering = true;
                            ContextMenu(tree, "Add", "Add Field..");
                            answering = false;
                        }
                        // Once the question is answered, the data type selector opens, and the
                        // field gets the type this pass names.
                        Select(Application.OpenForms.OfType<LibraryElementSelector>().Single(), dataType);
                    }

                    // Manage Data Tables: a user table, an entry typed and two from a text file's content (Import Data..., Text).
                    ContextMenu(tree, "Manage Data Tables..");
                    Form tables = Application.OpenForms.OfType<TableEditor>().Single();
                    ((ToolStripMenuItem)typeof(TableEditor).GetField("ctxTableAddTableUser", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(tables)).PerformClick();
                    // Add... puts one entry row into the new table. It stays row 0 after the
                    // import and is filled with F below.
                    Link(tables, "Add...");
                    Link(tables, "Import Data...");
                    Form import = Application.OpenForms.OfType<TableImport>().Single();
                    DialogWatcher.Descendants(import).OfType<ComboBox>().Single().SelectedIndex = 2;
                    // Keep current values makes the import add M and U after the existing row
                    // instead of replacing it.
                    DialogWatcher.Descendants(import).OfType<CheckBox>().Single(p => p.Text == "Keep current values").Checked = true;
                    // The text file's content is placed on the clipboard, which Load content from
                    // clipboard reads; Clipboard calls need an STA thread.
                    Clipboard.SetText(File.ReadAllText(textPath));
                    Button(import, "Load content from clipboard");
                    Button(import, "Ok");
                    // The entries grid's first row is the one Add... made; its Value and
                    // Description cells are set directly.
                    CxGridView entries = DialogWatcher.Descendants(tables).OfType<CxGridView>().Single();
                    entries.Rows[0].Cells["Value"].Value = "F";
                    entries.Rows[0].Cells["Description"].Value = "Female";
                    Button(tables, "OK");

                    // Replace...: the string data type found in the segment and replaced by the numeric one.
                    tree.SelectedNode = tree.Nodes[0];
                    ContextMenu(tree, "Replace...");
                    FindAndReplace replace = Application.OpenForms.OfType<FindAndReplace>().Single();
                    // Raising Application.Idle lets handlers hooked on it run now, before the
                    // dialog's tabs and lists are used, since a test gives the loop no real idle
                    // time.
                    Application.RaiseIdle(EventArgs.Empty);
                    ((Almevan.Shared.UI.TabControl)DialogWatcher.Descendants(replace).Single(p => p.Name == "tabFindAndReplace")).SelectedIndex = 1;
                    ComboBox findTypes = DialogWatcher.Descendants(replace).OfType<ComboBox>().Single(p => p.Name == "cbxFindObjectType2");
                    // The find list offers exactly these three object types, in this order.
                    Assert.Equal("Segment|Data Type|Table", string.Join("|", findTypes.Items.Cast<object>().Select(p => findTypes.GetItemText(p))));
                    Combo(replace, "cbxFindObjectType2", "Data Type");
                    Combo(replace, "cbxFindObject2", "ST - ");
                    Button(replace, "btnFind2");
                    // Find must return exactly one entry, the segment's ST field; Assert.Single
                    // hands it back, and marking it Selected is what Replace acts on.
                    Assert.Single(replace.FindAndReplaceData.FindAndReplaceEntries).Selected = true;
                    Combo(replace, "cbxReplaceObject", "NM - ");
                    Button(replace, "Replace");
                    Button(replace, "OK");

                    // The first field's validation rule (Add... in its detail): it must equal F.
                    tree.Nodes[0].ExpandAll();
                    tree.SelectedNode = Nodes(tree.Nodes).First(p => SpecificationDefinitionTreeModel.IsFieldNode(p));
                    Application.DoEvents();
                    var rules = DialogWatcher.Descendants(editor).OfType<HL7FieldValidationRuleControl>().Single();
                    Link(rules, "Add...");
                    CxGridView rule = DialogWatcher.Descendants(rules).OfType<CxGridView>().Single();
                    // Add... made row 0; Equals with F as criteria is the rule the saved profile
                    // must hold.
                    rule.Rows[0].Cells["OperationType"].Value = FilterOperationType.Equals;
                    rule.Rows[0].Cells["Criteria"].Value = "F";

                    // Save: the library's save dialog, the name typed in it, the Profiles folder, OK.
                    using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
                    {
                        timer.Tick += (sender, e) =>
                        {
                            OpenSaveLibraryItem save = Application.OpenForms.OfType<OpenSaveLibraryItem>().FirstOrDefault(p => p.Visible);
                            if (save != null)
                            {
                                timer.Stop();
                                TreeView folders = DialogWatcher.Descendants(save).OfType<TreeView>().First();
                                folders.SelectedNode = folders.Nodes.Cast<TreeNode>().Single(p => p.Text == "Profiles");
                                DialogWatcher.Descendants(save).OfType<CxValidationTextBox>().Single().Text = "Lab orders";
                                Button(save, "btnOk");
                            }
                        };
                        timer.Start();
                        // Command returns only after the modal save dialog has closed.
                        Command(editor, "Save");
                    }
                    Assert.Empty(dialogs.Closed);

                    // Opened again from the library: all of it is there.
                    presenter.OpenExistingProfile(Almevan.ServerAdapter.DocumentLibraryUtilProvider.GetOpenSaveEntry(DocumentLibraryUtil.ReuseOrGetLibrary().GetFolder("Profiles", true).LibraryDocuments.Single(p => p.Name == "Lab orders.cxp")));
                    SpecificationDefinition saved = editor.SpecificationDefinitionTree.SpecificationDefinition;
                    SegmentDefinition savedSegment = saved.Segments.Values.Single();
                    // The trigger event's only child refers to the single saved segment.
                    Assert.Equal(new[] { savedSegment.Name }, saved.Messages.Values.Single().GetChildrenList().Select(p => p.SegmentReference.Name).ToArray());
                    // Both fields are NM: the second was added as NM, and Replace turned the first
                    // from ST into NM.
                    Assert.Equal(new[] { "NM", "NM" }, savedSegment.FieldReferences.Select(p => p.DataType).ToArray());
                    // F comes from the typed row 0, then M and U from the clipboard import.
                    Assert.Equal(new[] { "F", "M", "U" }, saved.TableLibrary.TableEntries.Values.Single().Table.Entries.Select(p => p.Value).ToArray());
                    // The first field carries the single Equals F rule added in its detail.
                    HL7FieldValidationRule savedRule = Assert.Single(savedSegment.FieldReferences[0].ValidationRules);
                    Assert.Equal(new object[] { FilterOperationType.Equals, "F" }, new object[] { savedRule.OperationType, savedRule.Criteria });
                }
                finally
                {
                    form.Dispose();
                }
            }
        }

        /// <summary>
        /// Opens the reverse engineering wizard only to check that its first step appears, then
        /// runs the wizard's two analysis steps directly on the log's messages.
        /// </summary>
        [Fact]
        public void ReverseEngineering_LogOfTwoMessages_GivesAProfileWithTheirSegments()
        {
            string logPath = Path.Combine(_folder, "adt.hl7");
            File.WriteAllText(logPath, LOG);

            // The wizard as the hub opens it ("New specification with reverse engineering"): its first step asks for the log.
            var wizardPresenter = new ReverseEngineeringPresenter(null);
            var wizard = new Almevan.Conformance.Shared.ReverseEngineering(wizardPresenter);
            using (var dialogs = new DialogWatcher(open => open == wizard || open is WaitIcon))
            {
                try
                {
                    wizard.Show();
                    // PumpUntil pumps messages for up to 20 seconds until the selector is among
                    // the wizard's controls.
                    PumpUntil(() => DialogWatcher.Descendants(wizard).OfType<LogReferenceSelectorControl>().Any());
                    Assert.Empty(dialogs.Closed);
                }
                finally
                {
                    // Closed and disposed in finally, so the wizard does not stay among the open
                    // forms when an assertion fails.
                    wizard.Close();
                    wizard.Dispose();
                }
            }

            // The steps the wizard's process runs, on the messages the log selection loads.
            List<Message> messages = HL7MessageReader.LoadMessagesFromFile(logPath, HL7Context.Instance.MessageBeginningDelimiterRegex, HL7Context.Instance.MessageEndingDelimiterRegex, HL7Context.Instance.SegmentEndingDelimiterRegex, true, null);
            // The reference is a 2.5 profile with no content; the engine works from the loaded
            // messages and the segments extracted from them.
            var engine = new Almevan.Shared.HL7.ReverseEngineering
            {
                ReferenceSpecificationDefinition = new SpecificationDefinition { HL7Version = "2.5" },
                Messages = messages,
                Segments = MessageSegmentPair.ExtractSegmentFromMessage(messages)
            };
            // The grouping step is not run; the extracted segments themselves are handed in as the
            // grouping.
            engine.SegmentGrouping = engine.Segments;
            // An AutoResetEvent goes back to unsignalled after releasing one WaitOne, so one event
            // serves both steps. The error handler signals it too, so a failing step ends the wait
            // at once instead of at the timeout.
            var finished = new AutoResetEvent(false);
            Exception error = null;
            engine.InitializationStep_Finished += (sender, e) => finished.Set();
            engine.SegmentAnalysisStep_Finished += (sender, e) => finished.Set();
            // The exception is kept and asserted null after both steps.
            engine.ReverseEngineering_Error += (sender, e) => { error = e.Exception; finished.Set(); };

            engine.StartInitializationStep();
            // WaitOne returns false if no signal comes within 30 seconds, which fails the
            // assertion.
            Assert.True(finished.WaitOne(TimeSpan.FromSeconds(30)));
            engine.ResetThread();
            // The segment analysis starts only once the initialization step has signalled and
            // ResetThread has been called.
            engine.StartSegmentAnalysisStep();
            Assert.True(finished.WaitOne(TimeSpan.FromSeconds(30)));

            Assert.Null(error);
            SpecificationDefinition profile = engine.GeneratedSpecificationDefinition;
            // All four segment kinds of the log are found, compared sorted by name.
            Assert.Equal(new[] { "EVN", "MSH", "PID", "PV1" }, profile.Segments.Keys.OrderBy(name => name).ToArray());
            Assert.Contains("ADT_A01", profile.Messages.Keys);
        }

        /// <summary>
        /// Runs the whole wizard by its controls on a log of four messages and checks that the
        /// saved profile holds both trigger events.
        /// </summary>
        [Fact]
        public void ReverseEngineering_WizardOnALogOfFourMessagesOfTwoTypes_SavesAProfileHoldingBoth()
        {
            string logPath = Path.Combine(_folder, "lab.hl7");
            // Four messages: LOG, then a copy whose events are A08 but keep the ADT_A01 structure,
            // with control ids 1 and 2 renumbered to 3 and 4 so that no id repeats. The |1|P| and
            // |2|P| patterns occur only on LOG's MSH lines, so nothing else changes.
            File.WriteAllText(logPath, LOG + LOG.Replace("ADT^A01^ADT_A01", "ADT^A08^ADT_A01").Replace("|1|P|", "|3|P|").Replace("|2|P|", "|4|P|"));
            // The test library is marked HL7 and the HL7 tree tag type is registered for that
            // package type before the wizard is made.
            _library.Document.Type = DocumentPackageType.HL7;
            Almevan.Shared.UI.Presentation.LibraryEntryTreeTagProvider.AddProvider(DocumentPackageType.HL7, typeof(SpecificationTreeTag));
            var wizard = new Almevan.Conformance.Shared.ReverseEngineering(new ReverseEngineeringPresenter(null));
            // Besides the wizard, any form whose type name ends in Icon counts as expected.
            using (var dialogs = new DialogWatcher(open => open == wizard || open.GetType().Name.EndsWith("Icon")))
            {
                try
                {
                    // The log dropped on the selector's file list, Next; the library's profile as reference, Next.
                    wizard.Show();
                    PumpUntil(() => DialogWatcher.Descendants(wizard).OfType<LogReferenceSelectorControl>().Any());
                    LogReferenceSelectorControl selector = DialogWatcher.Descendants(wizard).OfType<LogReferenceSelectorControl>().Single();
                    // OnDragDrop is protected, so it is invoked by reflection on the selector's
                    // list box, with a FileDrop data object holding the log path, as a drop of
                    // that file would raise it.
                    typeof(Control).GetMethod("OnDragDrop", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(DialogWatcher.Descendants(selector).OfType<ListBox>().Single(),
                        new object[] { new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { logPath }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
                    Button(selector, "Next");
                    // Next replaces the step's control, so the wait is for a selector that is not
                    // the old instance, and the new one is looked up again.
                    PumpUntil(() => DialogWatcher.Descendants(wizard).OfType<LogReferenceSelectorControl>().Any(p => p != selector));
                    selector = DialogWatcher.Descendants(wizard).OfType<LogReferenceSelectorControl>().Single();
                    TreeView tree = DialogWatcher.Descendants(selector).OfType<TreeView>().First();
                    tree.SelectedNode = Nodes(tree.Nodes).Single(p => p.Text == "adt.cxp");
                    // Setting SelectedNode raises no mouse click, so the protected
                    // OnNodeMouseClick is invoked by reflection for adt.cxp; the assertion then
                    // requires Next to be enabled.
                    typeof(TreeView).GetMethod("OnNodeMouseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(tree.SelectedNode, MouseButtons.Left, 1, 0, 0) });
                    Assert.True(selector.NextEnabled);
                    Button(selector, "Next");

                    // The messages (all), Next; then each step of the process, Next, the profile named before the last.
                    PumpUntil(() => DialogWatcher.Descendants(wizard).OfType<LogFilterSelectorControl>().Any());
                    Button(DialogWatcher.Descendants(wizard).OfType<LogFilterSelectorControl>().Single(), "Next");
                    // The process steps run on their own and enable Next as each one finishes;
                    // this loop polls for up to 60 seconds while the wizard stays visible.
                    var watch = Stopwatch.StartNew();
                    while (wizard.Visible && watch.Elapsed < TimeSpan.FromSeconds(60))
                    {
                        ReverseEngineeringProcessControl process = DialogWatcher.Descendants(wizard).OfType<ReverseEngineeringProcessControl>().SingleOrDefault();
                        System.Windows.Forms.Button next = process == null ? null : DialogWatcher.Descendants(process).OfType<System.Windows.Forms.Button>().Single(p => p.Name == "btnNext");
                        // Only an enabled, visible Next is clicked; the name Lab is typed before
                        // every click, so it is in place whichever step reads it.
                        if (next != null && next.Enabled && next.Visible)
                        {
                            DialogWatcher.Descendants(process).Single(p => p.Name == "txtSpecificationName").Text = "Lab";
                            next.PerformClick();
                        }
                        // Pumping between polls lets the steps' completions reach the UI; the 20
                        // ms sleep keeps the loop from spinning.
                        Application.DoEvents();
                        Thread.Sleep(20);
                    }
                    // The failure message joins whatever Closed recorded, so a failure lists them.
                    Assert.True(dialogs.Closed.Count == 0, string.Join(" | ", dialogs.Closed));
                    // If the wizard is still visible, the 60 seconds ran out before the last Next
                    // closed it.
                    Assert.False(wizard.Visible);
                }
                finally
                {
                    wizard.Close();
                    wizard.Dispose();
                }
            }
            // The saved profile is looked up in the library's root folder by its Lab prefix.
            LibraryDocument profile = DocumentLibraryUtil.ReuseOrGetLibrary().GetFolder(_library.Document.RootName, true).LibraryDocuments.Single(p => p.Name.StartsWith("Lab"));
            SpecificationDefinition generated = DocumentLibraryHL7Util.GetSpecificationDefinition(profile);
            // The message keys follow the events, ADT_A01 and ADT_A08, although all four messages
            // share the ADT_A01 structure.
            Assert.Equal(new[] { "ADT_A01", "ADT_A08" }, generated.Messages.Keys.OrderBy(p => p).ToArray());
        }

        /// <summary>
        /// Makes a template in Manage extra content, assigns it to adt.cxp from the hub, saves, and
        /// checks that the profile package carries the template.
        /// </summary>
        [Fact]
        public void ExtraContent_TemplateMadeInManageExtraContent_IsAssignedAndSavedWithTheProfile()
        {
            // A six-character Guid suffix makes a name unlikely to match any template already in
            // the shared common settings.
            string templateName = "Lab notes " + Guid.NewGuid().ToString("N").Substring(0, 6);
            var form = new Form { Size = new System.Drawing.Size(1024, 768) };
            using (var dialogs = new DialogWatcher(open => !(open is Almevan.Shared.UI.MessageBox)))
            {
                try
                {
                    // The providers Workgroup's Program registers; the profile typed as the hub's import writes it.
                    Almevan.ServerAdapter.DocumentLibraryUtilProvider.AddProvider(DocumentPackageType.HL7, typeof(DocumentLibraryHL7Util));
                    Almevan.Shared.UI.Presentation.LibraryEntryTreeTagProvider.AddProvider(DocumentPackageType.HL7, typeof(SpecificationTreeTag));
                    Almevan.Shared.UI.Presentation.Util.DocumentSelectionTreeModelUtilProvider.AddProvider(DocumentPackageType.HL7, typeof(Almevan.Shared.HL7.UI.Presentation.Util.DocumentSelectionTreeModelHL7Util));
                    _library.Document.Type = DocumentPackageType.HL7;
                    // The library is saved after its type change, before the hub reads it.
                    DocumentLibraryUtil.SaveLibrary(DocumentLibraryUtil.ReuseOrGetLibrary());
                    // The default template comes with common settings read from their file: saved once, read again.
                    Almevan.Shared.ApplicationContext.Instance.SaveCommonSettings();
                    Almevan.Shared.ApplicationContext.Instance.CommonSettings = Almevan.Shared.Util.CommonSettingsUtil.LoadCommonSettingsXml();

                    // The hub as Workgroup's NavigationManager.ShowDocumentLibrary makes it, on the library.
                    var hubPresenter = new DocumentLibraryControlPresenter { CustomTemplateEnabled = true };
                    var hub = new DocumentLibraryControl(hubPresenter) { Dock = DockStyle.Fill };
                    form.Controls.Add(hub);
                    form.Show();
                    hubPresenter.OpenLocalLibrary(Almevan.ServerAdapter.Adapter.Instance.LocalLibraryPath);

                    // Tools > Manage extra content: the default template listed; New..., its name, OK; OK.
                    hubPresenter.OpenCustomTemplateEditor(true);
                    Application.DoEvents();
                    // Idle handlers are run before the editor's list and grids are read.
                    Application.RaiseIdle(EventArgs.Empty);
                    CustomTemplateEditor templates = Application.OpenForms.OfType<CustomTemplateEditor>().Single();
                    ListBox list = DialogWatcher.Descendants(templates).OfType<ListBox>().Single(p => p.Name == "lstTemplates");
                    Assert.Contains("Default", list.Items.Cast<object>().Select(p => list.GetItemText(p)));
                    // The Type columns of the controls and columns grids offer the first commit's control and column types, each once.
                    Func<string, object> types = grid => ((Telerik.WinControls.UI.GridViewComboBoxColumn)((CxGridView)typeof(CustomTemplateEditor).GetField(grid, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(templates)).Columns["Type"]).DataSource;
                    Assert.Equal("Grid Image Text List", string.Join(" ", ((List<KeyValuePair<string, CustomControlType>>)types("grdCustomControls")).Select(p => p.Value)));
                    Assert.Equal("Text ComboBox CheckBox TableEntries Date Link", string.Join(" ", ((List<KeyValuePair<string, CustomColumnType>>)types("grdCustomColumns")).Select(p => p.Value)));
                    // Its tabs: the first commit's four kinds of custom controls.
                    var tabs = (Almevan.Shared.UI.TabControl)DialogWatcher.Descendants(templates).Single(p => p.Name == "tabCustomControls");
                    Assert.Equal("Specification Definition Custom Controls|Message Custom Controls|Field Custom Controls|Table Custom Controls", string.Join("|", tabs.TabPages.Select(p => p.Text)));
                    // The last tab's rectangle must end within the tab control's width, so that
                    // tab is not cut off.
                    Assert.True(tabs.GetTabRect(3).Right <= tabs.Width, "the Table tab ends at " + tabs.GetTabRect(3).Right + " of " + tabs.Width);
                    ((ToolStripMenuItem)typeof(CustomTemplateEditor).GetField("ctxTemplateNew", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(templates)).PerformClick();
                    Application.DoEvents();
                    NameCustomTemplate name = Application.OpenForms.OfType<NameCustomTemplate>().Single();
                    DialogWatcher.Descendants(name).OfType<TextBox>().Single().Text = templateName;
                    Button(name, "Ok");
                    // The new name is listed as soon as the name dialog's Ok has run.
                    Assert.Contains(templateName, list.Items.Cast<object>().Select(p => list.GetItemText(p)));
                    Button(templates, "OK");

                    // The profile opened from the hub's tree; its node's menu, Assign extra content: the template picked.
                    TreeView libraryTree = DialogWatcher.Descendants(hub).OfType<TreeView>().First();
                    TreeNode profileNode = Nodes(libraryTree.Nodes).Single(p => p.Text == "adt.cxp");
                    libraryTree.SelectedNode = profileNode;
                    // The protected OnNodeMouseDoubleClick is invoked by reflection, as a
                    // double-click on adt.cxp raises it, and the hub opens the profile in its
                    // editor.
                    typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(libraryTree, new object[] { new TreeNodeMouseClickEventArgs(profileNode, MouseButtons.Left, 2, 0, 0) });
                    Application.DoEvents();
                    ProfileEditorControl editor = DialogWatcher.Descendants(hub).OfType<ProfileEditorControl>().Single();
                    TreeView tree = DialogWatcher.Descendants(editor).OfType<TreeView>().First();
                    tree.SelectedNode = tree.Nodes[0];
                    ContextMenu(tree, "Assign extra content");
                    Form selector = Application.OpenForms.OfType<CustomTemplateSelector>().Single();
                    ListBox choices = DialogWatcher.Descendants(selector).OfType<ListBox>().Single();
                    // FindIndex gives -1 when no item has that text, and SelectedIndex -1 clears
                    // the selection, so a missing template leaves nothing picked.
                    choices.SelectedIndex = choices.Items.Cast<object>().ToList().FindIndex(p => choices.GetItemText(p) == templateName);
                    Button(selector, "Ok");

                    // Saved in place (a profile opened from the library is saved to its document): the profile file holds the template.
                    Command(editor, "Save");
                    Assert.True(dialogs.Closed.Count == 0, string.Join(" | ", dialogs.Closed));
                    // The profile saved in place in the local library's Profiles folder.
                    string path = Path.Combine(Almevan.ServerAdapter.Adapter.Instance.LocalLibraryDirectoryPath, "Profiles", "adt.cxp");
                    using (var package = new System.IO.Compression.ZipArchive(File.OpenRead(path), System.IO.Compression.ZipArchiveMode.Read))
                    {
                        System.IO.Compression.ZipArchiveEntry entry = package.GetEntry("custom/customTemplate.xml");
                        Assert.NotNull(entry);
                        Assert.Contains(templateName, new StreamReader(entry.Open()).ReadToEnd());
                    }
                }
                finally
                {
                    // Dialogs left open by a failing step are disposed. ToList copies OpenForms
                    // first, because disposing a form takes it out of that collection during the
                    // loop.
                    foreach (Form open in Application.OpenForms.Cast<Form>().Where(p => p is CustomTemplateEditor || p is NameCustomTemplate || p is CustomTemplateSelector).ToList())
                    {
                        open.Dispose();
                    }
                    form.Dispose();
                }
            }
        }

        /// <summary>
        /// Adds a TableEntries column to a Field template in Manage extra content and checks that
        /// both columns, with the new one's table, are kept in the common settings.
        /// </summary>
        [Fact]
        public void ExtraContent_ManageExtraContent_FieldTabShowsTheTemplatesColumns_AddedColumnAndItsTableAreSaved()
        {
            // A Field template whose grid has one Reviewer text column; AddTemplate stores it
            // under FieldCustomControls.
            CustomTemplate template = AddTemplate("Field", new CustomControlGrid(string.Empty, new List<CustomColumn> { new CustomColumn(8, "Reviewer", "Reviewer", CustomColumnType.Text, true, true) }));
            var form = new Form { Size = new System.Drawing.Size(1024, 768) };
            using (var dialogs = new DialogWatcher(open => !(open is Almevan.Shared.UI.MessageBox)))
            {
                try
                {
                    // Tools > Manage extra content, the template picked, its Field tab: the columns every field grid has, then the template's.
                    CustomTemplateEditor editor = OpenTemplate(form, template);
                    Tab(editor, "Field Custom Controls");
                    CxGridView columns = DialogSteps.Get<CxGridView>(editor, "grdCustomColumns");
                    // The field grid's fixed columns come first, then the template's Reviewer, in
                    // exactly this order.
                    Assert.Equal("SEQ IGNORE LENGTH DT OPT RPT / # TBL # NAME Reviewer", string.Join(" ", columns.Rows.Select(p => p.Cells["DisplayName"].Value)));

                    // Add: a column, typed Table entries, the table entered for its values; OK.
                    typeof(CxGridView).GetMethod("OnAddClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(columns, new object[] { columns, EventArgs.Empty });
                    Telerik.WinControls.UI.GridViewRowInfo added = columns.Rows.Last();
                    Assert.Equal("Column 2", added.Cells["DisplayName"].Value);
                    // Typed TableEntries, made current and then pumped, so the editor shows the
                    // box for this column's table.
                    added.Cells["Type"].Value = CustomColumnType.TableEntries;
                    columns.CurrentRow = added;
                    Application.DoEvents();
                    ComboBox table = DialogSteps.Get<ComboBox>(editor, "cbxCustomColumnsTableValues");
                    Assert.True(table.Visible, "the table of the values is not offered");
                    table.Text = "0001";
                    // OnValidated is raised by reflection so that the typed table id is taken as
                    // if focus had left the box.
                    typeof(Control).GetMethod("OnValidated", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(table, new object[] { EventArgs.Empty });
                    Button(editor, "OK");

                    // Kept in the common settings: the template's field grid holds both columns, the new one with its table.
                    CustomTemplate saved = Almevan.Shared.ApplicationContext.Instance.CommonSettings.CustomTemplates.Single(p => p.Id == template.Id);
                    List<CustomColumn> fields = saved.CustomControls["FieldCustomControls"].GetCustomColumn(string.Empty);
                    Assert.Equal("Reviewer Column 2", string.Join(" ", fields.Select(p => p.DisplayName)));
                    // The second column, the one added, keeps the table id typed for its values.
                    Assert.Equal("0001", fields[1].TableId);
                    Assert.Empty(dialogs.Closed);
                }
                finally
                {
                    // Removed from the shared settings whether or not the test passed, so later
                    // tests do not see it.
                    Almevan.Shared.ApplicationContext.Instance.CommonSettings.CustomTemplates.RemoveAll(p => p.Id == template.Id);
                    Application.OpenForms.OfType<CustomTemplateEditor>().ToList().ForEach(p => p.Dispose());
                    form.Dispose();
                }
            }
        }

        /// <summary>
        /// Adds a grid control to a profile template's List control, then empties the values,
        /// columns and controls grids with Delete all, checking where a question is asked.
        /// </summary>
        [Fact]
        public void ExtraContent_ManageExtraContent_AddControlAndDeleteAll_EmptyTheTemplatesProfileControls()
        {
            // A combo box column with two possible values, D and F, so the values grid below has
            // two rows.
            var status = new CustomColumn(0, "Status", "Status", CustomColumnType.ComboBox, true, true);
            status.PossibleValues.Add(new KeyValuePair<string, string>("D", "Draft"));
            status.PossibleValues.Add(new KeyValuePair<string, string>("F", "Final"));
            // Kind SpecificationDefinition makes AddTemplate use a List control, with the Notes
            // grid as its only member.
            CustomTemplate template = AddTemplate("SpecificationDefinition", new CustomControlGrid("Notes", new List<CustomColumn> { status }));
            var form = new Form { Size = new System.Drawing.Size(1024, 768) };
            bool answering = false;
            using (var dialogs = new DialogWatcher(open => !(open is Almevan.Shared.UI.MessageBox) || answering))
            {
                try
                {
                    // The profile tab lists the template's controls; Add puts a grid control after them.
                    CustomTemplateEditor editor = OpenTemplate(form, template);
                    Tab(editor, "Specification Definition Custom Controls");
                    CxGridView controls = DialogSteps.Get<CxGridView>(editor, "grdCustomControls");
                    typeof(CxGridView).GetMethod("OnAddClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(controls, new object[] { controls, EventArgs.Empty });
                    // Add appends a grid control after Notes; its default name is Sub Control 2.
                    Assert.Equal("Notes Sub Control 2", string.Join(" ", controls.Rows.Select(p => p.Cells["Name"].Value)));
                    // In a group of its own (the profile shows each control under its group).
                    Assert.Equal("Sub Control 2", controls.Rows[1].Cells["Group"].Value);

                    // The grid control selected shows its columns, its combo box column its possible values.
                    controls.CurrentRow = controls.Rows[0];
                    CxGridView columns = DialogSteps.Get<CxGridView>(editor, "grdCustomColumns");
                    Assert.Equal("Status", columns.Rows.Single().Cells["DisplayName"].Value);
                    columns.CurrentRow = columns.Rows[0];
                    CxGridView values = DialogSteps.Get<CxGridView>(editor, "grdCustomColumnsPossibleValues");
                    Assert.Equal(2, values.Rows.Count);

                    // Each grid's Delete all (as its header's image raises it), confirmed where it deletes more than one entry.
                    answering = true;
                    Assert.True(DeleteAll(values));
                    Assert.Empty(values.Rows);
                    Assert.False(DeleteAll(columns));
                    Assert.Empty(columns.Rows);
                    Assert.True(DeleteAll(controls));
                    Assert.Empty(controls.Rows);
                    answering = false;
                    Button(editor, "OK");
                    Assert.Empty(dialogs.Closed);

                    CustomTemplate saved = Almevan.Shared.ApplicationContext.Instance.CommonSettings.CustomTemplates.Single(p => p.Id == template.Id);
                    // OK saved the template with no controls left under its profile kind.
                    Assert.Empty(saved.CustomControls["SpecificationDefinitionCustomControls"].Controls);
                }
                finally
                {
                    Almevan.Shared.ApplicationContext.Instance.CommonSettings.CustomTemplates.RemoveAll(p => p.Id == template.Id);
                    Application.OpenForms.OfType<CustomTemplateEditor>().ToList().ForEach(p => p.Dispose());
                    form.Dispose();
                }
            }
        }

        /// <summary>
        /// Assigns a template with a Field custom column to adt.cxp from the hub and checks that a
        /// PID field's element grid shows that column.
        /// </summary>
        [Fact]
        public void ExtraContent_TemplateAssignedToTheProfile_AddsItsFieldColumnToTheFieldsElementDetail()
        {
            // A template with a Field custom column, of the type Manage extra content keeps it under.
            var template = new CustomTemplate { Id = Guid.NewGuid().ToString(), Name = "Lab notes", Type = CustomTemplateType.SpecificationDefinition, LastUpdatedDate = DateTime.Now };
            var fieldControls = new CustomControl(string.Empty, CustomControlType.Grid);
            fieldControls.Controls.Add(new CustomControlGrid(string.Empty, new List<CustomColumn> { new CustomColumn(0, "Reviewer", "Reviewer", CustomColumnType.Text, true, true) }));
            template.CustomControls.Add(Almevan.Shared.HL7.Specification.SpecificationDefinitionCustomControlType.FieldCustomControls.ToString(), fieldControls);
            // Added to the shared settings before the hub opens, so the selector lists it; removed
            // again in finally.
            Almevan.Shared.ApplicationContext.Instance.CommonSettings.CustomTemplates.Add(template);
            var form = new Form { Size = new System.Drawing.Size(1024, 768) };
            using (new DialogWatcher(open => !(open is Almevan.Shared.UI.MessageBox)))
            {
                try
                {
                    // The profile opened from the hub; its node's menu, Assign extra content: the template picked.
                    TreeView tree = DialogWatcher.Descendants(OpenFromHub(form, "adt.cxp")).OfType<TreeView>().First();
                    tree.SelectedNode = tree.Nodes[0];
                    ContextMenu(tree, "Assign extra content");
                    Form selector = Application.OpenForms.OfType<CustomTemplateSelector>().Single();
                    ListBox choices = DialogWatcher.Descendants(selector).OfType<ListBox>().Single();
                    choices.SelectedIndex = choices.Items.Cast<object>().ToList().FindIndex(p => choices.GetItemText(p) == "Lab notes");
                    Button(selector, "Ok");

                    // A field of PID selected: its element detail grid has the template's column.
                    TreeNode message = Nodes(tree.Nodes).First(p => SpecificationDefinitionTreeModel.IsMessageNode(p));
                    message.Expand();
                    TreeNode pid = message.Nodes.Cast<TreeNode>().First(p => p.Text.StartsWith("PID"));
                    pid.Expand();
                    tree.SelectedNode = pid.Nodes[0];
                    Application.DoEvents();
                    // grdElement is found by name in the single element control; a header reading
                    // Reviewer shows the template's column.
                    CxGridView element = DialogSteps.Get<CxGridView>(DialogWatcher.Descendants(form).OfType<ElementControl>().Single(), "grdElement");
                    Assert.Contains("Reviewer", element.Columns.Select(p => p.HeaderText));
                }
                finally
                {
                    Almevan.Shared.ApplicationContext.Instance.CommonSettings.CustomTemplates.Remove(template);
                    form.Dispose();
                }
            }
        }

        /// <summary>
        /// Adds one table of each kind in a new profile's table editor and checks that each lands
        /// under its own kind node.
        /// </summary>
        [Fact]
        public void TableEditor_AddNewTable_PutsEachTableUnderItsKind()
        {
            var form = new Form { Size = new System.Drawing.Size(1024, 768) };
            using (new DialogWatcher(open => !(open is Almevan.Shared.UI.MessageBox)))
            {
                try
                {
                    var presenter = new ProfileEditorControlPresenter();
                    var editor = new ProfileEditorControl(presenter) { Dock = DockStyle.Fill };
                    form.Controls.Add(editor);
                    form.Show();
                    TreeView tree = DialogWatcher.Descendants(editor).OfType<TreeView>().First();

                    // A new profile's Manage Data Tables: Add New Table > HL7 Standard, User Defined, Local and Pre-Loaded, once each.
                    Command(editor, "New");
                    tree.SelectedNode = tree.Nodes[0];
                    ContextMenu(tree, "Manage Data Tables..");
                    Form tables = Application.OpenForms.OfType<TableEditor>().Single();
                    // The four private Add New Table items are clicked in turn, each followed by
                    // pumping, so each table is placed before the next is made.
                    foreach (string item in new[] { "ctxTableAddTableHL7", "ctxTableAddTableUser", "ctxTableAddTableLocal", "ctxTableAddTablePreLoaded" })
                    {
                        ((ToolStripMenuItem)typeof(TableEditor).GetField(item, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(tables)).PerformClick();
                        Application.DoEvents();
                    }
                    TreeView kinds = DialogWatcher.Descendants(tables).OfType<TreeView>().First();
                    // The kinds tree's top nodes with their child counts; for example HL7: 1 means
                    // one table under the HL7 kind.
                    Assert.Equal("HL7: 1|User: 1|Local: 1|Pre Loaded: 1", string.Join("|", kinds.Nodes.Cast<TreeNode>().Select(p => p.Text + ": " + p.Nodes.Count)));
                }
                finally
                {
                    foreach (Form open in Application.OpenForms.Cast<Form>().Where(p => p is TableEditor).ToList())
                    {
                        open.Dispose();
                    }
                    form.Dispose();
                }
            }
        }

        /// <summary>
        /// Opens adt.cxp from the hub, checks its layout and that the XML schema export is enabled,
        /// then imports lab.cxp's table through the library picker.
        /// </summary>
        [Fact]
        public void Hub_ProfileOpened_IsLaidOutAndImportsATableOfAnotherLibraryProfile()
        {
            // lab.cxp gets table 0001 with a single F entry; the last assertion checks that this
            // entry reaches adt.cxp.
            _library.AddProfile("lab.cxp", p => p.TableLibrary.CreateTableIfMissing("0001").Table.Entries.Add(new Almevan.Shared.Table.TableEntry("F", "Female", null)));
            var form = new Form { Size = new System.Drawing.Size(1024, 768) };
            using (var dialogs = new DialogWatcher(open => !(open is Almevan.Shared.UI.MessageBox)))
            {
                try
                {
                    // Opened from the library: the editor fills the hub's panel, its tree runs down its height.
                    ProfileEditorControl editor = OpenFromHub(form, "adt.cxp");
                    TreeView tree = DialogWatcher.Descendants(editor).OfType<TreeView>().First();
                    // In the 1024 x 768 form the editor must be wider than 600 pixels and its tree
                    // taller than 500; the message gives both bounds.
                    Assert.True(editor.Width > 600 && tree.Height > 500, editor.Bounds + " " + tree.Bounds);

                    // Export Specification XML Schema.. offered; Import > Import Table..: the other profile picked in the library (its
                    // type list offers all files and profiles), its table chosen, Apply.
                    tree.SelectedNode = tree.Nodes[0];
                    // The menu is shown only to read the export item's state, and closed before
                    // the import.
                    tree.ContextMenuStrip.Show(tree, new System.Drawing.Point(10, 10));
                    Assert.True(DialogWatcher.MenuItems(tree.ContextMenuStrip.Items).Single(p => p.Text == "Export Specification XML Schema..").Enabled);
                    tree.ContextMenuStrip.Close();
                    string[] types = null;
                    // Import Table.. opens the library picker. The step reads the picker's type
                    // list, picks lab.cxp and presses OK.
                    DialogSteps.Run<OpenSaveLibraryItem>(() => ContextMenu(tree, "Import", "Import Table.."), picker =>
                    {
                        types = DialogSteps.Get<ComboBox>(picker, "cboFilters").Items.Cast<KeyValuePair<string, DocumentPackageType>>().Select(p => p.Key).ToArray();
                        TreeView documents = DialogWatcher.Descendants(picker).OfType<TreeView>().First();
                        documents.SelectedNode = Nodes(documents.Nodes).Single(p => p.Text == "lab.cxp");
                        Button(picker, "btnOk");
                        return true;
                    });
                    Assert.Equal(new[] { "All files (*.*)", "Conformance Profile (*.cxp;*.crx)" }, types);
                    // The element filter opens inside a GenericDialog; ticking the visible Select
                    // all elements box chooses everything, and Apply imports it.
                    Control filter = Application.OpenForms.OfType<GenericDialog>().SelectMany(p => DialogWatcher.Descendants(p)).OfType<Almevan.Conformance.Shared.SpecificationFilterSelector>().Single();
                    DialogWatcher.Descendants(filter).OfType<CheckBox>().Single(p => p.Text == "Select all elements" && p.Visible).Checked = true;
                    Button(filter, "btnApply");
                    Assert.True(dialogs.Closed.Count == 0, string.Join(" | ", dialogs.Closed));
                    Assert.Equal(new[] { "F" }, editor.SpecificationDefinitionTree.SpecificationDefinition.TableLibrary.GetTableById("0001").Entries.Select(p => p.Value).ToArray());
                }
                finally
                {
                    form.Dispose();
                }
            }
        }

        /// <summary>
        /// Export Specification XML Schema.. of a profile whose trigger event holds a segment group: the schema written loads.
        /// </summary>
        [Fact]
        public void ExportSpecificationXmlSchema_TriggerEventWithASegmentGroup_WritesASchemaThatLoads()
        {
            // ADT_A01's second reference is moved into a required PATIENT group of at most one, so
            // the trigger event holds its first reference followed by the group.
            SpecificationDefinition profile = ProfileLibrary.CreateProfile();
            var patient = new Almevan.Shared.HL7.Specification.SegmentGroupLink { Name = "PATIENT", Usage = Almevan.Shared.HL7.Specification.UsageType.R, Max = "1" };
            patient.SegmentGroupOrSegmentReferences = new List<Almevan.Shared.HL7.Specification.SegmentGroupOrSegmentLink> { profile.Messages["ADT_A01"].SegmentGroupOrSegmentReferences[1] };
            profile.Messages["ADT_A01"].SegmentGroupOrSegmentReferences = new List<Almevan.Shared.HL7.Specification.SegmentGroupOrSegmentLink> { profile.Messages["ADT_A01"].SegmentGroupOrSegmentReferences[0], new Almevan.Shared.HL7.Specification.SegmentGroupOrSegmentLink(patient) };

            var schemas = new System.Xml.Schema.XmlSchemaSet();
            // The writer's schema text is parsed and added; Compile throws if the schema is
            // invalid, and IsCompiled confirms that it compiled.
            schemas.Add(System.Xml.Schema.XmlSchema.Read(new StringReader(XsdSpecificationWriter.WriteXmlSchemaForSpecification(profile)), null));
            schemas.Compile();
            Assert.True(schemas.IsCompiled);
        }

        /// <summary>
        /// A profile built from a log (the log kept as its source, as the reverse engineering wizard keeps it) opened from
        /// the hub, PID-8 (a field of table 0001) selected: the Data Distribution tab counts its values in the log, in all
        /// messages, then in those of the trigger event only.
        /// </summary>
        [Fact]
        public void ProfileEditor_FieldOfATableInAProfileBuiltFromALog_DataDistributionCountsItsValuesInTheLog()
        {
            string logPath = Path.Combine(_folder, "adt.hl7");
            // Three messages: LOG's two A01 messages (PID-8 M, then F) and a copy of the second
            // made into an A04 with control id 3. Over all messages that gives F 2 and M 1; over
            // the A01 event alone, F 1 and M 1.
            File.WriteAllText(logPath, LOG + LOG.Substring(LOG.IndexOf("\r\n") + 2).Replace("ADT^A01^ADT_A01|2|", "ADT^A04^ADT_A04|3|"));
            // PID gets three fields appended, the last tied to table 0001, and the log path is
            // kept as the profile's reverse engineering source.
            _library.AddProfile("lab.cxp", profile =>
            {
                List<Almevan.Shared.HL7.Specification.FieldLink> fields = profile.Segments["PID"].FieldReferences;
                fields.Add(new Almevan.Shared.HL7.Specification.FieldLink { Name = "Mother's Maiden Name", DataType = "ST" });
                fields.Add(new Almevan.Shared.HL7.Specification.FieldLink { Name = "Date/Time of Birth", DataType = "ST" });
                fields.Add(new Almevan.Shared.HL7.Specification.FieldLink { Name = "Administrative Sex", DataType = "ST", Table = "0001" });
                profile.TableLibrary.CreateTableIfMissing("0001");
                profile.ReverseEngineeringSourceFiles.Add(new OpenSaveEntry(logPath));
            });
            var form = new Form { Size = new System.Drawing.Size(1024, 768) };
            using (var dialogs = new DialogWatcher(open => !(open is Almevan.Shared.UI.MessageBox)))
            {
                try
                {
                    TreeView tree = DialogWatcher.Descendants(OpenFromHub(form, "lab.cxp")).OfType<TreeView>().First();
                    // The ADT_A01 trigger event is selected and fully expanded, then its
                    // Administrative Sex field is selected.
                    tree.SelectedNode = Nodes(tree.Nodes).First(p => SpecificationDefinitionTreeModel.IsMessageNode(p) && p.Text.Contains("ADT_A01"));
                    tree.SelectedNode.ExpandAll();
                    tree.SelectedNode = Nodes(tree.SelectedNode.Nodes).First(p => p.Text.Contains("Administrative Sex"));
                    Application.DoEvents();

                    ElementTableDetailControl detail = DialogWatcher.Descendants(form).OfType<ElementTableDetailControl>().Single();
                    Almevan.Shared.UI.CxGridView distribution = DialogWatcher.Descendants(detail).OfType<Almevan.Shared.UI.CxGridView>().Single(grid => grid.Name == "grdDataDistribution");
                    // Each row becomes its value and count, sorted so the grid's row order does
                    // not matter; PID_8 holds the field's values and Occurences their counts.
                    Func<string[]> counts = () => distribution.Rows.Select(row => row.Cells["PID_8"].Value + " " + row.Cells["Occurences"].Value).OrderBy(text => text).ToArray();
                    Assert.Equal(new[] { "F 2", "M 1" }, counts());
                    // The link narrows the counts to the trigger event, and the label then names
                    // ADT_A01.
                    Link(detail, "Show values for trigger event only");
                    Assert.Equal(new[] { "F 1", "M 1" }, counts());
                    Assert.Contains("trigger event ADT_A01.", DialogWatcher.Descendants(detail).OfType<Label>().Single(label => label.Name == "lblDataDistribution").Text);
                    Assert.True(dialogs.Closed.Count == 0, string.Join(" | ", dialogs.Closed));
                }
                finally
                {
                    form.Dispose();
                }
            }
        }

        /// <summary>
        /// Opens lab.cxp from the hub while adt.cxp is shown with a trigger event selected, and
        /// checks that the editor switches with no unexpected dialog.
        /// </summary>
        [Fact]
        public void Hub_ProfileOpenedWhileATriggerEventIsSelected_TakesTheEditorsPlaceWithNoError()
        {
            // A second, unchanged profile to open while adt.cxp is shown.
            _library.AddProfile("lab.cxp", p => { });
            var form = new Form { Size = new System.Drawing.Size(1024, 768) };
            using (var dialogs = new DialogWatcher(open => !(open is Almevan.Shared.UI.MessageBox)))
            {
                try
                {
                    // adt.cxp opened from the hub, its trigger event selected; then lab.cxp opened from the hub's tree.
                    TreeView tree = DialogWatcher.Descendants(OpenFromHub(form, "adt.cxp")).OfType<TreeView>().First();
                    tree.SelectedNode = Nodes(tree.Nodes).First(p => SpecificationDefinitionTreeModel.IsMessageNode(p));
                    Application.DoEvents();
                    // The library tree is the first TreeView in the form that is not the profile
                    // tree.
                    TreeView libraryTree = DialogWatcher.Descendants(form).OfType<TreeView>().First(p => p != tree);
                    libraryTree.SelectedNode = Nodes(libraryTree.Nodes).Single(p => p.Text == "lab.cxp");
                    typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(libraryTree, new object[] { new TreeNodeMouseClickEventArgs(libraryTree.SelectedNode, MouseButtons.Left, 2, 0, 0) });
                    Application.DoEvents();

                    // A single profile editor remains, now holding lab.cxp.
                    Assert.Equal("lab.cxp", DialogWatcher.Descendants(form).OfType<ProfileEditorControl>().Single().SpecificationDefinitionTree.LibraryDocument.Name);
                    Assert.True(dialogs.Closed.Count == 0, string.Join(" | ", dialogs.Closed));
                }
                finally
                {
                    form.Dispose();
                }
            }
        }

        /// <summary>
        /// Quits the segment library editor and opens it again from the menu, expecting a new
        /// dialog with all of its commands on the strip.
        /// </summary>
        [Fact]
        public void ProfileEditor_ManageSegmentsQuitAndAskedAgain_OpensTheLibraryEditorAgain()
        {
            var form = new Form { Size = new System.Drawing.Size(1024, 768) };
            using (var dialogs = new DialogWatcher(open => !(open is Almevan.Shared.UI.MessageBox)))
            {
                try
                {
                    TreeView tree = DialogWatcher.Descendants(OpenFromHub(form, "adt.cxp")).OfType<TreeView>().First();
                    tree.SelectedNode = tree.Nodes[0];
                    ContextMenu(tree, "Manage Segments..");
                    Form first = Application.OpenForms.OfType<GenericDialog>().Single(p => p.Visible);
                    // Its commands all in sight: none left to the overflow, which Mono draws over the others.
                    Assert.All(DialogWatcher.Descendants(first).OfType<ToolStrip>().First().Items.Cast<ToolStripItem>(), p => Assert.Equal(ToolStripItemPlacement.Main, p.Placement));
                    Command(first, "Quit");
                    // Quit hides the dialog.
                    Assert.False(first.Visible);

                    ContextMenu(tree, "Manage Segments..");
                    Form second = Application.OpenForms.OfType<GenericDialog>().Single(p => p.Visible);
                    // A new dialog instance each time, not the hidden one shown again.
                    Assert.NotSame(first, second);
                    Assert.True(dialogs.Closed.Count == 0, string.Join(" | ", dialogs.Closed));
                    second.Close();
                }
                finally
                {
                    form.Dispose();
                }
            }
        }

        [Fact]
        public void LibraryEditor_DataTypeChosenThenImport_ShowsItsDetailAndAddsTheDataTypesOfAnotherLibraryProfile()
        {
            // lab.cxp gets an extra data type ZZ, which the import below must bring into adt.cxp's
            // library editor.
            _library.AddProfile("lab.cxp", p => p.Fields.Add("ZZ", new Almevan.Shared.HL7.Specification.FieldDefinition { DataType = "ZZ", Name = "Extra Data", BasicType = Almevan.Shared.HL7.Specification.BasicDataType.String }));
            var form = new Form { Size = new System.Drawing.Size(1024, 768) };
            using (var dialogs = new DialogWatcher(open => !(open is Almevan.Shared.UI.MessageBox)))
            {
                try
                {
                    TreeView tree = DialogWatcher.Descendants(OpenFromHub(form, "adt.cxp")).OfType<TreeView>().First();
                    tree.SelectedNode = tree.Nodes[0];
                    ContextMenu(tree, "Manage Segments..");
                    Form libraryEditor = Application.OpenForms.OfType<GenericDialog>().Single(p => p.Visible);

                    // The data type tree entered, ST chosen: its detail is shown.
                    TreeView dataTypes = DialogWatcher.Descendants(libraryEditor).OfType<TreeView>().Single(p => p.Nodes.Cast<TreeNode>().Any(node => node.Text.StartsWith("ST")));
                    dataTypes.Focus();
                    dataTypes.SelectedNode = dataTypes.Nodes.Cast<TreeNode>().Single(node => node.Text.StartsWith("ST"));
                    Application.DoEvents();
                    // A visible label names ST's element detail.
                    Assert.Contains(DialogWatcher.Descendants(libraryEditor).OfType<Label>(), p => p.Visible && p.Text == "Element Detail (ST)");

                    // Import: the other profile picked in the library, all its data types chosen, Apply.
                    DialogSteps.Run<OpenSaveLibraryItem>(() => Command(libraryEditor, "Import"), picker =>
                    {
                        TreeView documents = DialogWatcher.Descendants(picker).OfType<TreeView>().First();
                        documents.SelectedNode = Nodes(documents.Nodes).Single(p => p.Text == "lab.cxp");
                        Button(picker, "btnOk");
                        return true;
                    });
                    Control filter = Application.OpenForms.OfType<GenericDialog>().SelectMany(p => DialogWatcher.Descendants(p)).OfType<Almevan.Conformance.Shared.SpecificationFilterSelector>().Single();
                    DialogWatcher.Descendants(filter).OfType<CheckBox>().Single(p => p.Text == "Select all elements" && p.Visible).Checked = true;
                    Button(filter, "btnApply");
                    Assert.True(dialogs.Closed.Count == 0, string.Join(" | ", dialogs.Closed));
                    // ZZ reaches the library editor's own copy of the profile.
                    Assert.Contains("ZZ", DialogWatcher.Descendants(libraryEditor).OfType<LibraryEditor>().Single().LibraryEditorData.SpecificationDefinition.Fields.Keys);
                    libraryEditor.Close();
                }
                finally
                {
                    form.Dispose();
                }
            }
        }

        /// <summary>
        /// Empties the name in the save dialog of a new profile, presses OK, then cancels, and
        /// checks that nothing new is saved.
        /// </summary>
        [Fact]
        public void ProfileEditor_SaveDialogWithTheNameEmptied_SavesNothing()
        {
            var form = new Form { Size = new System.Drawing.Size(1024, 768) };
            using (new DialogWatcher(open => !(open is Almevan.Shared.UI.MessageBox)))
            {
                try
                {
                    var presenter = new ProfileEditorControlPresenter();
                    var editor = new ProfileEditorControl(presenter) { Dock = DockStyle.Fill };
                    form.Controls.Add(editor);
                    form.Show();
                    Command(editor, "New");

                    // Save: the Profiles folder, the name emptied, OK: the dialog stays; Cancel.
                    int steps = DialogSteps.Run<OpenSaveLibraryItem>(() => Command(editor, "Save"), save =>
                    {
                        TreeView folders = DialogWatcher.Descendants(save).OfType<TreeView>().First();
                        folders.SelectedNode = folders.Nodes.Cast<TreeNode>().Single(p => p.Text == "Profiles");
                        DialogWatcher.Descendants(save).OfType<CxValidationTextBox>().Single().Text = string.Empty;
                        Button(save, "btnOk");
                        return true;
                    }, save =>
                    {
                        Button(save, "btnCancel");
                        return true;
                    });
                    Assert.Equal(2, steps);
                    // Only the library's existing adt.cxp remains in Profiles, so nothing was
                    // saved.
                    Assert.Equal(new[] { "adt.cxp" }, DocumentLibraryUtil.ReuseOrGetLibrary().GetFolder("Profiles", true).LibraryDocuments.Select(p => p.Name).ToArray());
                }
                finally
                {
                    form.Dispose();
                }
            }
        }

        /// <summary>
        /// Opens the Usage editor of a PID field and checks its nine entries, and that opening it
        /// neither asks anything nor leaves edit mode.
        /// </summary>
        [Fact]
        public void ProfileEditor_UsageListOfAFieldRow_OffersTheNineUsages()
        {
            var form = new Form { Size = new System.Drawing.Size(1024, 768) };
            using (var watcher = new DialogWatcher(open => !(open is Almevan.Shared.UI.MessageBox)))
            {
                try
                {
                    // PID selected in the profile's tree: its fields in the children grid; the Usage cell of its first field edited.
                    TreeView tree = DialogWatcher.Descendants(OpenFromHub(form, "adt.cxp")).OfType<TreeView>().First();
                    TreeNode message = Nodes(tree.Nodes).First(p => SpecificationDefinitionTreeModel.IsMessageNode(p));
                    message.Expand();
                    tree.SelectedNode = message.Nodes.Cast<TreeNode>().First(p => p.Text.StartsWith("PID"));
                    Application.DoEvents();
                    // The current cell is put on the first field's Usage column, so BeginEdit
                    // opens that cell's list.
                    CxGridView fields = DialogSteps.Get<CxGridView>(DialogWatcher.Descendants(form).OfType<ElementChildrenControl>().Single(), "grdChildren");
                    fields.CurrentRow = fields.Rows[0];
                    fields.CurrentColumn = fields.Columns[ElementChildrenControl.COLUMN_USAGE];
                    ComboBox usages = null;
                    // The handler takes the editor while it is set up and keeps its hosted
                    // ComboBox for the assertion.
                    fields.CellEditorInitialized += (sender, e) => usages = (ComboBox)((Telerik.WinControls.UI.RadDropDownListEditorElement)e.ActiveEditor.EditorElement).HostedControl;
                    Assert.True(fields.BeginEdit());

                    Assert.Equal(new[] { "R - Required", "RE - Required or Empty", "O - Optional", "C - Conditional", "CE - Conditional or Empty", "X - Not Supported", "W - Withdrawn", "B - Backward Compatible", "NONE - None" },
                        usages.Items.Cast<object>().Select(p => usages.GetItemText(p)).ToArray());
                    // The list opened on the field's own usage: nothing changed, so no question and the list stays open.
                    Assert.Empty(watcher.Closed);
                    // The grid is still editing, so the list was not closed by a question.
                    Assert.True(fields.IsInEditMode);
                }
                finally
                {
                    form.Dispose();
                }
            }
        }

        /// <summary>
        /// The profile editor's children grid (multi-select) by the mouse: a field clicked, then another with Ctrl held: both
        /// are selected (the Telerik stand-in selected the second alone as the grid's MouseDown made it current, and the
        /// press then took it out of the selection: nothing selected).
        /// </summary>
        [Fact]
        public void ProfileEditor_FieldClickedThenAnotherCtrlClicked_BothAreSelected()
        {
            var form = new Form { Size = new System.Drawing.Size(1024, 768) };
            using (new DialogWatcher(open => !(open is Almevan.Shared.UI.MessageBox)))
            {
                try
                {
                    TreeView tree = DialogWatcher.Descendants(OpenFromHub(form, "adt.cxp")).OfType<TreeView>().First();
                    TreeNode message = Nodes(tree.Nodes).First(p => SpecificationDefinitionTreeModel.IsMessageNode(p));
                    message.Expand();
                    tree.SelectedNode = message.Nodes.Cast<TreeNode>().First(p => p.Text.StartsWith("MSH"));
                    Application.DoEvents();
                    CxGridView fields = DialogSteps.Get<CxGridView>(DialogWatcher.Descendants(form).OfType<ElementChildrenControl>().Single(), "grdChildren");
                    // Row 1 is clicked on its sequence cell first, with no key held.
                    DialogWatcher.ClickCell(fields, fields.Rows[1], ElementChildrenControl.COLUMN_SEQUENCE);
                    // Ctrl held through X (as the library hub's Ctrl+drag test holds it) while the other field is clicked.
                    Process.Start("xdotool", "keydown ctrl").WaitForExit();
                    try
                    {
                        // Up to 50 polls of 20 ms, about one second, for ModifierKeys to report
                        // Ctrl alone.
                        for (int i = 0; i < 50 && Control.ModifierKeys != Keys.Control; i++)
                        {
                            Application.DoEvents();
                            Thread.Sleep(20);
                        }
                        DialogWatcher.ClickCell(fields, fields.Rows[5], ElementChildrenControl.COLUMN_SEQUENCE);
                    }
                    finally
                    {
                        // Ctrl is released in finally, so a failed click does not leave it held
                        // for later tests.
                        Process.Start("xdotool", "keyup ctrl").WaitForExit();
                        Application.DoEvents();
                    }

                    // Rows 1 and 5 are both selected, in the order they were clicked.
                    Assert.Equal(new[] { fields.Rows[1], fields.Rows[5] }, fields.SelectedRows.ToArray());
                }
                finally
                {
                    form.Dispose();
                }
            }
        }

        /// <summary>
        /// Adds to the common settings a profile template holding the grid control in its custom control of that kind.
        /// </summary>
        private static CustomTemplate AddTemplate(string kind, CustomControlGrid grid)
        {
            // The random suffix keeps each template's name distinct from templates already in the
            // shared settings; Id is a new Guid, which the tests use to find and remove it.
            var template = new CustomTemplate { Id = Guid.NewGuid().ToString(), Name = "Lab notes " + Guid.NewGuid().ToString("N").Substring(0, 6), Type = CustomTemplateType.SpecificationDefinition, LastUpdatedDate = DateTime.Now };
            // The profile kind gets a List control, every other kind a Grid control; either way,
            // the given grid is its only member.
            var customControl = new CustomControl(string.Empty, kind == "SpecificationDefinition" ? CustomControlType.List : CustomControlType.Grid);
            customControl.Controls.Add(grid);
            // Stored under kind plus CustomControls, so Field gives FieldCustomControls and
            // SpecificationDefinition gives SpecificationDefinitionCustomControls.
            template.CustomControls.Add(kind + "CustomControls", customControl);
            // Added to the shared common settings; callers remove it in their finally blocks.
            Almevan.Shared.ApplicationContext.Instance.CommonSettings.CustomTemplates.Add(template);
            return template;
        }

        /// <summary>
        /// The hub's Tools > Manage extra content, on the library, with the template picked in its list.
        /// </summary>
        private static CustomTemplateEditor OpenTemplate(Form form, CustomTemplate template)
        {
            // The providers are registered before the hub opens the local library.
            Almevan.ServerAdapter.DocumentLibraryUtilProvider.AddProvider(DocumentPackageType.HL7, typeof(DocumentLibraryHL7Util));
            Almevan.Shared.UI.Presentation.LibraryEntryTreeTagProvider.AddProvider(DocumentPackageType.HL7, typeof(SpecificationTreeTag));
            var hubPresenter = new DocumentLibraryControlPresenter { CustomTemplateEnabled = true };
            form.Controls.Add(new DocumentLibraryControl(hubPresenter) { Dock = DockStyle.Fill });
            form.Show();
            hubPresenter.OpenLocalLibrary(Almevan.ServerAdapter.Adapter.Instance.LocalLibraryPath);
            // The template editor is then found among Application.OpenForms; Single throws if it
            // is not open or is open twice.
            hubPresenter.OpenCustomTemplateEditor(true);
            Application.DoEvents();
            Application.RaiseIdle(EventArgs.Empty);
            CustomTemplateEditor editor = Application.OpenForms.OfType<CustomTemplateEditor>().Single();
            ListBox list = DialogSteps.Get<ListBox>(editor, "lstTemplates");
            // The template is picked by its name; FindIndex gives -1 if it is not listed, which
            // leaves nothing selected.
            list.SelectedIndex = list.Items.Cast<object>().ToList().FindIndex(p => list.GetItemText(p) == template.Name);
            Application.DoEvents();
            return editor;
        }

        /// <summary>
        /// Selects the tab of that text in the custom template editor.
        /// </summary>
        private static void Tab(CustomTemplateEditor editor, string text)
        {
            var tabs = DialogSteps.Get<Almevan.Shared.UI.TabControl>(editor, "tabCustomControls");
            // Single throws unless exactly one tab has that text.
            tabs.SelectedTab = tabs.TabPages.Single(p => p.Text == text);
            Application.DoEvents();
        }

        /// <summary>
        /// The grid's Delete all (as its header's image raises it), a question asked answered Yes; tells whether one was asked.
        /// </summary>
        private static bool DeleteAll(CxGridView grid)
        {
            bool asked = false;
            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                // The timer ticks inside the modal loop of any question Delete all raises. It
                // records whether a visible message box was present, then answers Yes; |= keeps
                // true once any tick has seen one.
                timer.Tick += (sender, e) =>
                {
                    asked |= Application.OpenForms.OfType<Almevan.Shared.UI.MessageBox>().Any(p => p.Visible);
                    DocumentLibraryTests.AnswerQuestion(DialogResult.Yes);
                };
                timer.Start();
                // OnDeleteAll_Clicked is called directly, as the header image would; it returns
                // once any question has been answered.
                grid.OnDeleteAll_Clicked();
            }
            // Pumped after the timer is disposed so the grid shows the removed rows before the
            // caller checks them.
            Application.DoEvents();
            return asked;
        }

        /// <summary>
        /// Opens the profile of that name from the library hub, made as Conformance's NavigationManager makes it, in the form.
        /// </summary>
        private static ProfileEditorControl OpenFromHub(Form form, string name)
        {
            // All three HL7 providers are registered before the hub opens the library, so its tree
            // lists and opens profiles.
            Almevan.ServerAdapter.DocumentLibraryUtilProvider.AddProvider(DocumentPackageType.HL7, typeof(DocumentLibraryHL7Util));
            Almevan.Shared.UI.Presentation.LibraryEntryTreeTagProvider.AddProvider(DocumentPackageType.HL7, typeof(SpecificationTreeTag));
            Almevan.Shared.UI.Presentation.Util.DocumentSelectionTreeModelUtilProvider.AddProvider(DocumentPackageType.HL7, typeof(Almevan.Shared.HL7.UI.Presentation.Util.DocumentSelectionTreeModelHL7Util));
            // These flags turn on the hub commands the tests use: reverse engineering, schema
            // export, element import and extra content.
            var hubPresenter = new DocumentLibraryControlPresenter { ReverseEngineeringEnabled = true, ExportSpecificationXmlSchemaEnabled = true, ImportElementEnabled = true, CustomTemplateEnabled = true };
            var hub = new DocumentLibraryControl(hubPresenter) { Dock = DockStyle.Fill };
            form.Controls.Add(hub);
            form.Show();
            hubPresenter.OpenLocalLibrary(Almevan.ServerAdapter.Adapter.Instance.LocalLibraryPath);
            TreeView libraryTree = DialogWatcher.Descendants(hub).OfType<TreeView>().First();
            libraryTree.SelectedNode = Nodes(libraryTree.Nodes).Single(p => p.Text == name);
            // Selecting a node raises no double-click, so the protected OnNodeMouseDoubleClick is
            // invoked by reflection; the hub then puts the profile editor into its panel.
            typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(libraryTree, new object[] { new TreeNodeMouseClickEventArgs(libraryTree.SelectedNode, MouseButtons.Left, 2, 0, 0) });
            Application.DoEvents();
            // Single throws unless exactly one profile editor is in the hub after the open.
            return DialogWatcher.Descendants(hub).OfType<ProfileEditorControl>().Single();
        }

        /// <summary>
        /// Picks the element whose text starts so in the library element selector, OK.
        /// </summary>
        private static void Select(LibraryElementSelector selector, string text)
        {
            ListBox elements = DialogWatcher.Descendants(selector).OfType<ListBox>().Single();
            // The items are key and object pairs; the first key starting with the text is
            // selected, or none if FindIndex returns -1.
            elements.SelectedIndex = elements.Items.Cast<KeyValuePair<string, object>>().ToList().FindIndex(p => p.Key.StartsWith(text));
            Button(selector, "OK");
        }

        /// <summary>
        /// Selects the first item of the named ComboBox whose displayed text starts with the given
        /// text, then pumps events so the combo's change handlers run.
        /// </summary>
        private static void Combo(Control form, string name, string text)
        {
            ComboBox combo = DialogWatcher.Descendants(form).OfType<ComboBox>().Single(p => p.Name == name);
            combo.SelectedIndex = combo.Items.Cast<object>().ToList().FindIndex(p => combo.GetItemText(p).StartsWith(text));
            Application.DoEvents();
        }

        /// <summary>
        /// Flattens a tree into depth-first order, each parent before its children: a root A with
        /// children B (holding C) and D gives A, B, C, D.
        /// </summary>
        private static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(p => new[] { p }.Concat(Nodes(p.Nodes)));
        }

        /// <summary>
        /// Finds the single Button whose Name or Text equals the given text, clicks it and pumps
        /// events. Single throws on no match or on several.
        /// </summary>
        private static void Button(Control form, string text)
        {
            DialogWatcher.Descendants(form).OfType<System.Windows.Forms.Button>().Single(p => p.Name == text || p.Text == text).PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// Raises the named LinkLabel's click through the protected OnLinkClicked with its first
        /// link, as a click would, then pumps events.
        /// </summary>
        private static System.Windows.Forms.LinkLabel Link(Control form, string text)
        {
            var link = DialogWatcher.Descendants(form).OfType<System.Windows.Forms.LinkLabel>().Single(p => p.Text == text);
            typeof(System.Windows.Forms.LinkLabel).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
            Application.DoEvents();
            return link;
        }

        /// <summary>
        /// Clicks the editor's tool strip button of that text.
        /// </summary>
        private static void Command(Control editor, string text)
        {
            // Only the first ToolStrip under the control is searched, and Single requires exactly
            // one item with that text.
            DialogWatcher.Descendants(editor).OfType<ToolStrip>().First().Items.Cast<ToolStripItem>().Single(p => p.Text == text).PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// Opens the tree's context menu on its selected node and clicks the item of that path.
        /// </summary>
        private static void ContextMenu(TreeView tree, params string[] path)
        {
            ContextMenuStrip menu = tree.ContextMenuStrip;
            // Shown so the menu's items exist in their opened state before the path is walked.
            menu.Show(tree, new System.Drawing.Point(10, 10));
            ToolStripItemCollection items = menu.Items;
            ToolStripItem item = null;
            foreach (string text in path)
            {
                // Each text is looked up among the current level's items; a missing one fails with
                // the texts that level does offer.
                item = items.Cast<ToolStripItem>().FirstOrDefault(p => p.Text == text);
                Assert.True(item != null, text + " not in " + string.Join(", ", items.Cast<ToolStripItem>().Select(p => p.Text)));
                // The next level is the found item's drop-down, or null if the item is not a menu
                // item; a longer path would then fail on that null.
                items = (item as ToolStripMenuItem)?.DropDownItems;
            }
            // The last item must be enabled, and the failure message names it.
            Assert.True(item.Enabled, path.Last());
            // The menu is closed before the click, so it is no longer shown while the item's
            // handler runs and possibly opens a modal dialog.
            menu.Close();
            item.PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// Pumps messages every 20 ms until the condition holds or 20 seconds pass, then asserts
        /// the condition, so a timeout fails the test.
        /// </summary>
        private static void PumpUntil(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.Elapsed < TimeSpan.FromSeconds(20))
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(condition());
        }
    }
}

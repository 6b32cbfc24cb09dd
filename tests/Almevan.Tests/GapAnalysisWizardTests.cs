using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Almevan.Conformance.Shared;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation.Util;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Xunit;
using Button = System.Windows.Forms.Button;

namespace Almevan.Tests
{
    /// <summary>
    /// Gap analysis, clicked through its window (Gap Analysis > New): the selector, the filters dialog, then the result
    /// screen with its element filter, difference grids, difference filters, report and profile updates.
    /// </summary>
    public abstract class GapAnalysisWizardTestBase : IDisposable
    {
        protected readonly string _root = Path.Combine(Path.GetTempPath(), "AlmevanGapAnalysis_" + Guid.NewGuid().ToString("N"));
        protected readonly ProfileLibrary _library;
        private protected readonly TestThreadContext _context = new TestThreadContext();
        protected readonly SynchronizationContext _testContext = SynchronizationContext.Current;
        protected GapAnalysis _form;
        protected DialogWatcher _dialogs;
        protected bool _answering;

        protected GapAnalysisWizardTestBase()
        {
            Directory.CreateDirectory(_root);
            DocumentLibraryTests.Start(ApplicationCode.Conformance, _root);
            _library = new ProfileLibrary();
            // The log loads in the background and reports back to this thread, as under Application.Run.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(_context);
        }

        public void Dispose()
        {
            // Closing asks whether to save the gap analysis: the watcher says no.
            _form?.Dispose();
            _dialogs?.Dispose();
            _library.Dispose();
            WindowsFormsSynchronizationContext.AutoInstall = true;
            SynchronizationContext.SetSynchronizationContext(_testContext);
            Directory.Delete(_root, true);
        }

        /// <summary>
        /// Runs an action that asks: the question is answered as given, the file dialog with the path.
        /// </summary>
        protected void Answering(Action action, DialogResult answer, string path = null)
        {
            using (var answers = new System.Windows.Forms.Timer { Interval = 200 })
            {
                int ticks = 0;
                answers.Tick += (sender, e) =>
                {
                    DocumentLibraryTests.AnswerQuestion(answer);
                    DocumentLibraryTests.AnswerOpenDialog(path, ref ticks, true);
                };
                answers.Start();
                _answering = true;
                action();
                _answering = false;
            }
        }

        protected static ToolStripItem MenuItem(Form form, string name)
        {
            return DialogWatcher.MenuItems(form.MainMenuStrip.Items).Single(item => item.Name == name);
        }

        protected GapAnalysisResultControl CompareWithProfile()
        {
            LibraryDocument other = _library.AddProfile("adt2.cxp", profile =>
            {
                profile.Segments["PID"].FieldReferences[2].Length = 20;
                profile.Segments["PID"].FieldReferences[4].Usage = UsageType.R;
                profile.Segments["PID"].FieldReferences[4].Max = "*";
            });
            LogReferenceSelectorControl selector = OpenSelector();
            List<TreeView> trees = DialogWatcher.Descendants(selector).OfType<TreeView>().ToList();
            Click(trees[1], other);
            return Compare(selector);
        }

        /// <summary>
        /// Opens a new gap analysis (as the hub's Gap Analysis > New does) and picks the library's profile as reference.
        /// </summary>
        protected LogReferenceSelectorControl OpenSelector()
        {
            _form = new GapAnalysis(new GapAnalysisPresenter((OpenSaveEntry)null));
            _dialogs = new DialogWatcher(f => f == _form || f is GenericDialog || (_answering && f is Almevan.Shared.UI.MessageBox) || f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
            _form.Show();
            LogReferenceSelectorControl selector = WaitFor<LogReferenceSelectorControl>(_form);
            Click(DialogWatcher.Descendants(selector).OfType<TreeView>().First(), _library.Document);
            return selector;
        }

        /// <summary>
        /// Next, OK in the filters dialog (bidirectional), then Select all and Apply in the result's element filter.
        /// </summary>
        protected GapAnalysisResultControl Compare(LogReferenceSelectorControl selector)
        {
            DialogWatcher.Descendants(selector).OfType<Button>().Single(b => b.Text == "Next").PerformClick();
            GapAnalysisFiltersSelectorControl filters = WaitFor<GapAnalysisFiltersSelectorControl>(Application.OpenForms.Cast<Form>().ToArray());
            DialogWatcher.Descendants(filters).OfType<Button>().Single(b => b.Text == "OK").PerformClick();
            GapAnalysisResultControl result = WaitFor<GapAnalysisResultControl>(_form);
            // A wait icon (the log's loading) holds the window disabled until the icon's own thread has closed it.
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!_form.Enabled && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            DialogWatcher.Descendants(result).OfType<CheckBox>().First(c => c.Name == "chkSelectAllElement").Checked = true;
            DialogWatcher.Descendants(result).OfType<Button>().First(b => b.Text == "Apply").PerformClick();
            return result;
        }

        protected static CxGridView Grid(GapAnalysisResultControl result, string name)
        {
            return DialogWatcher.Descendants(result).OfType<CxGridView>().Single(g => g.Name == name);
        }

        /// <summary>
        /// Adds the profile's node to a tree of the selector, as the tree lists a library's profiles, and clicks it (the
        /// trees' own listing of the library is the log selector's).
        /// </summary>
        protected static void Click(TreeView tree, LibraryDocument document)
        {
            TreeNode node = document.CreateSpecificationNode(null);
            tree.Nodes.Add(node);
            tree.SelectedNode = node;
            typeof(TreeView).GetMethod("OnNodeMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0) });
        }

        protected static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Runs the message loop (and what background work posts back) until a control of the type shows in one of the forms.
        /// </summary>
        protected T WaitFor<T>(params Control[] parents) where T : Control
        {
            T found = null;
            DateTime end = DateTime.Now.AddSeconds(30);
            while ((found = parents.SelectMany(DialogWatcher.Descendants).OfType<T>().FirstOrDefault()) == null && DateTime.Now < end)
            {
                // The window registers with its presenter when the message loop is idle.
                Application.RaiseIdle(EventArgs.Empty);
                Application.DoEvents();
                _context.RunPosted();
                Thread.Sleep(20);
                parents = parents.Length > 1 ? Application.OpenForms.Cast<Form>().ToArray() : parents;
            }
            Assert.True(found != null, typeof(T).Name + ": " + string.Join(" | ", _dialogs.Closed));
            return found;
        }
    }

    /// <summary>
    /// Gap analysis: two profiles compared and a difference filter, the .xlsx report.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class GapAnalysisWizardTests : GapAnalysisWizardTestBase
    {
        /// <summary>
        /// Two profiles (the second with PID-3 longer and PID-5 required and repeated): the element filter's Select all and Apply show
        /// both fields in the field grid; the grid's filter "Fields - OPT O vs. R" (its dialog's OK and Cancel inside it, its
        /// grid's headers from the resources, its Side column Left and Right) keeps PID-5 only.
        /// </summary>
        [Fact]
        public void TwoProfiles_ShowTheFieldsThatDiffer_AndADifferenceFilterKeepsTheUsageChange()
        {
            GapAnalysisResultControl result = CompareWithProfile();

            CxGridView fields = Grid(result, "grdField1");
            Assert.Equal(new[] { "Patient Identifier List", "Patient Name" }, Enumerable.Range(0, fields.RowCount).Select(i => ((FieldComparisonEntry)fields.VirtualDataSource[i]).Name).ToArray());

            Click(DialogWatcher.Descendants(result).Single(c => c.Name == "pbFieldFilter"));
            GapAnalysisDifferenceFilterControl filter = WaitFor<GapAnalysisDifferenceFilterControl>(Application.OpenForms.Cast<Form>().ToArray());
            ComboBox templates = DialogWatcher.Descendants(filter).OfType<ComboBox>().Single();
            templates.SelectedIndex = templates.Items.Cast<KeyValuePair<string, string>>().ToList().FindIndex(t => t.Key == "Fields - OPT O vs. R");
            // The dialog shows its OK and Cancel, and its grid the filters' headers (not their property names).
            Assert.Empty(FormLayout.Problems(filter.FindForm(), false));
            DataGridView grid = DialogWatcher.Descendants(filter).OfType<DataGridView>().Single();
            Assert.Equal(new[] { "", "SIDE", "COLUMN", "IS", "OPERATOR", "CRITERIA" }, grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).Select(c => c.HeaderText));
            // The template's filters test the left profile's usage, then the right one's.
            Assert.Equal(new[] { "Left", "Right" }, grid.Rows.Cast<DataGridViewRow>().Select(row => row.Cells["GapAnalysisSide"].FormattedValue));
            DialogWatcher.Descendants(filter).OfType<Button>().Single(b => b.Text == "OK").PerformClick();

            Assert.Equal(new[] { false, true }, fields.Rows.Select(row => row.IsVisible).ToArray());
            // The row shown is PID-5's, with its own values.
            DataGridView shown = DialogWatcher.Descendants(fields).OfType<DataGridView>().Single();
            Assert.Contains(shown.Rows[0].Cells.Cast<DataGridViewCell>(), cell => "Patient Name".Equals(cell.Value));
            Assert.Empty(_dialogs.Closed);
        }

        /// <summary>
        /// Two profiles assigned the same extra content, whose template has a Message custom column: the element filter's
        /// Segment attributes offer that column after the segment's own (and the DataType page its field attributes).
        /// </summary>
        [Fact]
        public void TwoProfilesOfOneExtraContent_TheSegmentAttributesOfferItsMessageColumn()
        {
            // The template as Manage extra content keeps it.
            var template = new CustomTemplate { Id = Guid.NewGuid().ToString(), Name = "Lab notes", Type = CustomTemplateType.SpecificationDefinition, LastUpdatedDate = DateTime.Now };
            var messageControls = new CustomControl(string.Empty, CustomControlType.Grid);
            messageControls.Controls.Add(new CustomControlGrid(string.Empty, new List<CustomColumn> { new CustomColumn(0, "Reviewer", "Reviewer", CustomColumnType.Text, true, true) }));
            template.CustomControls.Add(SpecificationDefinitionCustomControlType.MessageCustomControls.ToString(), messageControls);
            Almevan.Shared.ApplicationContext.Instance.CommonSettings.CustomTemplates.Add(template);
            try
            {
                LogReferenceSelectorControl selector = OpenSelector();
                List<TreeView> trees = DialogWatcher.Descendants(selector).OfType<TreeView>().ToList();
                Click(trees[0], _library.AddProfile("lab1.cxp", profile => profile.CustomTemplateId = template.Id));
                Click(trees[1], _library.AddProfile("lab2.cxp", profile => profile.CustomTemplateId = template.Id));
                GapAnalysisResultControl result = Compare(selector);

                List<ListBox> attributes = DialogWatcher.Descendants(result).OfType<GapAnalysisFilterAttributeControl>().Select(p => DialogWatcher.Descendants(p).OfType<ListBox>().Single()).ToList();
                Assert.Equal(new[] { "Message", "Segment", "DataType", "Table" }, attributes.Select(p => p.Parent.Parent.Text));
                Assert.Equal(new[] { "Position", "Usage", "Max", "Reviewer" }, attributes[1].Items.Cast<string>());
                Assert.Equal(new[] { "Position", "Usage", "Max", "Length", "Data Type", "Table", "Entries" }, attributes[2].Items.Cast<string>());
                Assert.Empty(_dialogs.Closed);
            }
            finally
            {
                Almevan.Shared.ApplicationContext.Instance.CommonSettings.CustomTemplates.Remove(template);
            }
        }

        /// <summary>
        /// The reference profile with a log dropped on the selector's file list: the profile the messages show is compared.
        /// </summary>
        [Fact]
        public void ProfileWithLog_ShowsWhatTheMessagesDoDifferently()
        {
            string log = Path.Combine(_root, "adt.hl7");
            File.WriteAllText(log, "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|1|P|2.5\rPID|1||1234567890123456789012345||SMITH^JOHN|||F\r");
            LogReferenceSelectorControl selector = OpenSelector();
            ListBox files = DialogWatcher.Descendants(selector).OfType<ListBox>().Single();
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(files, new object[] { new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { log }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
            GapAnalysisResultControl result = Compare(selector);

            CxGridView fields = Grid(result, "grdField2");
            Assert.Equal(new[] { "PID.6", "PID.7", "PID.8" }, Enumerable.Range(0, fields.RowCount).Select(i => ((FieldComparisonEntry)fields.VirtualDataSource[i]).Name).ToArray());
            Assert.Equal("1", ((FieldComparisonEntry)fields.VirtualDataSource[2]).Length);
            // The log side named so, in the header and its missing-entries check box, its grid beside the element filter.
            Assert.Equal("Log", DialogWatcher.Descendants(result).Single(c => c.Name == "lblRightSpecificationName").Text);
            Assert.Equal("Missing in Log", DialogWatcher.Descendants(result).First(c => c.Name == "chkMissingInComparedProfile").Text);
            Assert.True(fields.Width > result.Width / 3, fields.Width + " px of " + result.Width);
            Assert.Empty(_dialogs.Closed);
        }

        /// <summary>
        /// File > Export report, answered Yes (this machine opens no .xlsx) and a file in the save dialog: the workbook
        /// lists the field that differs.
        /// </summary>
        [Fact]
        public void ExportReport_WritesTheXlsxOfTheDifferences()
        {
            CompareWithProfile();
            string reportPath = Path.Combine(_root, "report.xlsx");
            Answering(() => MenuItem(_form, "mnuMenuFileExportReport").PerformClick(), DialogResult.Yes, reportPath);

            ExcelFileValues report = ExcelFileValues.LoadFromFile(reportPath);
            List<string> fieldSheet = report.Worksheets.Single(sheet => sheet.Name == "Field").Values.SelectMany(column => column).ToList();
            Assert.Contains("Patient Identifier List", fieldSheet);
            Assert.Contains("20", fieldSheet);
            Assert.Empty(_dialogs.Closed);
        }
    }

    /// <summary>
    /// Gap analysis: the profile updated from a difference (a runner of its own: the library's saved profile stays in
    /// the program's caches).
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class GapAnalysisProfileUpdateTests : GapAnalysisWizardTestBase
    {
        /// <summary>
        /// The field row's task menu, Update Profile > Set Attribute Value on the reference side, then File > Save profile >
        /// Left: the library's profile takes the other profile's PID-3 length.
        /// </summary>
        [Fact]
        public void UpdateProfileFromADifference_SavesTheOtherSidesValueInTheLibrary()
        {
            GapAnalysisResultControl result = CompareWithProfile();
            Grid(result, "grdField1").Rows[0].IsSelected = true;
            CxGridView tasks = Grid(result, "grdFieldTasks");
            typeof(CxGridView).GetMethod("ShowCtxActions", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tasks, new object[] { GridViewSelectionType.Row, null, tasks.VirtualDataSource[0] });
            ToolStripMenuItem update = tasks.ContextMenuStrip.Items.OfType<ToolStripMenuItem>().First(item => item.Text == "Update Profile " + _library.Document.Name);
            tasks.ContextMenuStrip.Close();
            Answering(update.DropDownItems.OfType<ToolStripMenuItem>().Single().PerformClick, DialogResult.OK);
            MenuItem(_form, "mnuMenuFileSaveSpecificationLeft").PerformClick();

            SpecificationDefinition saved = Almevan.ServerAdapter.HL7.DocumentLibraryHL7Util.GetSpecificationDefinition(_library.Document.Id);
            Assert.Equal(20, saved.Segments["PID"].FieldReferences[2].Length);
            Assert.Empty(_dialogs.Closed);
        }
    }
}

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using iTextSharp.text.pdf;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace Almevan.Tests
{
    /// <summary>
    /// Two message logs compared in the message gap analysis window, and the PDF report of their difference created from it.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class MessageGapAnalysisTests
    {
        [Fact]
        public void TwoLogsCompared_CreateReport_WritesThePdfReportOfTheDifference()
        {
            string folder = Path.Combine(Path.GetTempPath(), "AlmevanMessageGapAnalysis_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string log1 = Path.Combine(folder, "reference.hl7");
            string log2 = Path.Combine(folder, "compared.hl7");
            string reportPath = Path.Combine(folder, "report.pdf");
            File.WriteAllText(log1, "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|1|P|2.5\rPID|1||12345||SMITH^JOHN\r");
            File.WriteAllText(log2, "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|1|P|2.5\rPID|1||12345||SMYTHE^JOHN\r");
            Form form = null;
            // Mono's file dialog opens on the folder it last closed in, else the current folder; on the desktop folder, which
            // this machine's account lacks, when that folder is gone: the test's folder stands for it.
            string desktop = Environment.GetEnvironmentVariable("XDG_DESKTOP_DIR");
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", folder);
            SynchronizationContext testContext = SynchronizationContext.Current;
            try
            {
                using (var dialogs = new DialogWatcher(f => f == form || f is Almevan.Shared.UI.SimpleTextEntry || f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm"))
                using (var answers = new Timer { Interval = 200 })
                {
                    // Gap Analysis > Message gap analysis: the window as the hub opens it.
                    NavigationManager.Instance.ShowMessageGapAnalysis(null);
                    form = Application.OpenForms.Cast<Form>().Single(f => DialogWatcher.Descendants(f).OfType<MessageGapAnalysisControl>().Any());
                    MessageGapAnalysisControl control = DialogWatcher.Descendants(form).OfType<MessageGapAnalysisControl>().Single();

                    // A log dropped on each side, then Compare.
                    List<FileSelectorControl> selectors = DialogWatcher.Descendants(control).OfType<FileSelectorControl>().ToList();
                    Drop(selectors[0], log1);
                    Drop(selectors[1], log2);
                    // The logs load in the background and report back to this thread, as under Application.Run.
                    var context = new TestThreadContext();
                    WindowsFormsSynchronizationContext.AutoInstall = false;
                    SynchronizationContext.SetSynchronizationContext(context);
                    DialogWatcher.Descendants(control).OfType<Button>().Single(b => b.Text == "Compare").PerformClick();
                    Button createReport = DialogWatcher.Descendants(control).OfType<Button>().Single(b => b.Name == "btnCreateReport");
                    PumpUntil(() => createReport.Enabled, context, dialogs);
                    Assert.Contains("1 changed", DialogWatcher.Descendants(control).OfType<Label>().Select(l => l.Text).Single(t => t.Contains("compared")));

                    // Create report > PDF report: a comment, then the file in the save dialog.
                    int ticks = 0;
                    answers.Tick += (sender, e) => AnswerDialogs("Nightly feed check", reportPath, ref ticks);
                    answers.Start();
                    createReport.PerformClick();
                    ContextMenuStrip menu = (ContextMenuStrip)typeof(MessageGapAnalysisControl).GetField("_mnuCreateReport", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control);
                    ToolStripItem pdf = menu.Items.Cast<ToolStripItem>().Single(i => i.Name == "mnuCreateReportPdf");
                    menu.Close();
                    pdf.PerformClick();
                    answers.Stop();

                    Assert.Empty(dialogs.Closed);
                    var pdfReader = new PdfReader(reportPath);
                    try
                    {
                        string summaryPage = Encoding.GetEncoding(1252).GetString(pdfReader.GetPageContent(1));
                        string resultsPage = Encoding.GetEncoding(1252).GetString(pdfReader.GetPageContent(pdfReader.NumberOfPages));
                        Assert.Contains("Nightly feed check", summaryPage);
                        Assert.Contains("(SMITH)", resultsPage);
                        Assert.Contains("(SMYTHE)", resultsPage);
                    }
                    finally
                    {
                        pdfReader.Close();
                    }
                }
            }
            finally
            {
                form?.Dispose();
                WindowsFormsSynchronizationContext.AutoInstall = true;
                SynchronizationContext.SetSynchronizationContext(testContext);
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", desktop);
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Filter... opens the options on their filters, with the filter's type (Exclude by default) ticked and no error;
        /// Include clicked, only Include is ticked.
        /// </summary>
        [Fact]
        public void Filter_OpensTheOptionsWithTheFilterTypeTicked()
        {
            Form form = null;
            try
            {
                using (var dialogs = new DialogWatcher(f => f == form || f is MessageGapAnalysisOption))
                {
                    NavigationManager.Instance.ShowMessageGapAnalysis(null);
                    form = Application.OpenForms.Cast<Form>().Single(f => DialogWatcher.Descendants(f).OfType<MessageGapAnalysisControl>().Any());
                    DialogWatcher.Descendants(form).OfType<Button>().Single(b => b.Name == "btnFilter").PerformClick();
                    using (MessageGapAnalysisOption options = Application.OpenForms.OfType<MessageGapAnalysisOption>().Single())
                    {
                        Application.RaiseIdle(EventArgs.Empty);
                        Assert.True(DialogWatcher.Descendants(options).OfType<RadioButton>().Single(r => r.Name == "rbFilterExclude").Checked);
                        Assert.False(DialogWatcher.Descendants(options).OfType<RadioButton>().Single(r => r.Name == "rbFilterInclude").Checked);
                        // Include clicked: Exclude, in its own panel, is no longer ticked.
                        DialogWatcher.Descendants(options).OfType<RadioButton>().Single(r => r.Name == "rbFilterInclude").PerformClick();
                        Assert.False(DialogWatcher.Descendants(options).OfType<RadioButton>().Single(r => r.Name == "rbFilterExclude").Checked);
                    }
                    Assert.Empty(dialogs.Closed);
                }
            }
            finally
            {
                form?.Dispose();
            }
        }

        /// <summary>
        /// Drops the file on the path box of the file selector, as from the file manager.
        /// </summary>
        internal static void Drop(FileSelectorControl selector, string path)
        {
            TextBox box = DialogWatcher.Descendants(selector).OfType<TextBox>().Single();
            var data = new DataObject(DataFormats.FileDrop, new[] { path });
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
        }

        /// <summary>
        /// Types the comment and clicks OK in the comment dialog; types the file's whole path in the open or save dialog
        /// (Mono's own file dialog, whichever folder it shows) and clicks its button; a dialog that does not close by then
        /// is cancelled.
        /// </summary>
        internal static void AnswerDialogs(string comment, string path, ref int ticks)
        {
            Almevan.Shared.UI.SimpleTextEntry entry = Application.OpenForms.OfType<Almevan.Shared.UI.SimpleTextEntry>().FirstOrDefault(f => f.Visible);
            if (entry != null)
            {
                DialogWatcher.Descendants(entry).OfType<TextBox>().Single().Text = comment;
                DialogWatcher.Descendants(entry).OfType<Button>().Single(b => b.DialogResult == DialogResult.OK).PerformClick();
                return;
            }
            Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
            // The dialog lists its folder on a thread of its own: it is answered once that is done.
            if (dialog == null || !dialog.Visible || ++ticks < 10)
            {
                return;
            }
            if (ticks > 20)
            {
                dialog.Close();
                return;
            }
            object fileDialog = dialog.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            var fileName = (ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fileDialog);
            var save = (Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fileDialog);
            fileName.Text = path;
            dialog.BeginInvoke((Action)save.PerformClick);
        }

        internal static void PumpUntil(Func<bool> condition, TestThreadContext context, DialogWatcher dialogs)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                context.RunPosted();
                Thread.Sleep(20);
            }
            Assert.True(condition(), string.Join(" | ", dialogs.Closed));
        }

    }

    /// <summary>
    /// The options of the message gap analysis window loaded from and saved to a configuration file (a runner of its
    /// own: Mono's runner does not unload after this window and the report's, each with its file dialogs, in one process).
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class MessageGapAnalysisConfigurationTests
    {
        /// <summary>
        /// File > Load configuration... reads the options of a message comparison configuration file, and File > Save
        /// configuration... writes them back; the File menu then lists both files, the last one first.
        /// </summary>
        [Fact]
        public void FileMenuLoadConfiguration_ThenSaveConfiguration_WritesTheOptionsLoadedAndListsBoth()
        {
            string folder = Path.Combine(Path.GetTempPath(), "AlmevanMessageGapAnalysis_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string loadedPath = Path.Combine(folder, "loaded.xml");
            string savedPath = Path.Combine(folder, "saved.xml");
            var configuration = new MessageComparisonConfiguration
            {
                CompareMessageBy = CompareMessageByType.Field,
                IgnoreEmptyFields = true,
                MaximumDifferencesCount = 25,
                MessageComparisonFilter = new HL7MessageComparisonFilter(),
                MessageComparisonIdentification = new HL7MessageComparisonIdentification()
            };
            configuration.MessageComparisonIdentification.Fields.Add(new HL7MessageComparisonIdentificationField("MSH", 10));
            MessageComparisonConfigurationUtil.SaveMessageComparisonConfiguration(loadedPath, configuration);
            Form form = null;
            string desktop = Environment.GetEnvironmentVariable("XDG_DESKTOP_DIR");
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", folder);
            try
            {
                using (var dialogs = new DialogWatcher(f => f == form || f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm"))
                using (var answers = new Timer { Interval = 200 })
                {
                    NavigationManager.Instance.ShowMessageGapAnalysis(null);
                    form = Application.OpenForms.Cast<Form>().Single(f => DialogWatcher.Descendants(f).OfType<MessageGapAnalysisControl>().Any());
                    MessageGapAnalysisControl control = DialogWatcher.Descendants(form).OfType<MessageGapAnalysisControl>().Single();
                    int ticks = 0;
                    string path = loadedPath;
                    answers.Tick += (sender, e) => MessageGapAnalysisTests.AnswerDialogs(null, path, ref ticks);
                    answers.Start();

                    ClickFileMenu(control, "mnuFileLoadConfiguration");
                    ticks = 0;
                    path = savedPath;
                    ClickFileMenu(control, "mnuFileSaveConfiguration");
                    answers.Stop();
                    Assert.Equal(new[] { "&1 saved.xml", "&2 loaded.xml" }, ClickFileMenu(control, null).Skip(3).Select(item => item.Text));

                    Assert.Empty(dialogs.Closed);
                    MessageComparisonConfiguration saved = MessageComparisonConfigurationUtil.LoadMessageComparisonConfiguration(savedPath);
                    Assert.Equal(CompareMessageByType.Field, saved.CompareMessageBy);
                    Assert.True(saved.IgnoreEmptyFields);
                    Assert.Equal(25, saved.MaximumDifferencesCount);
                    Assert.Equal("MSH", saved.MessageComparisonIdentification.Fields.Single().Segment);
                }
            }
            finally
            {
                form?.Dispose();
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", desktop);
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Opens the window's File menu (the recent configurations listed), then clicks its item of that name; gives the
        /// menu's items.
        /// </summary>
        internal static List<ToolStripItem> ClickFileMenu(MessageGapAnalysisControl control, string name)
        {
            ToolStripMenuItem file = DialogWatcher.Descendants(control).OfType<MenuStrip>().Single().Items.OfType<ToolStripMenuItem>().Single(item => item.Name == "mnuFile");
            file.ShowDropDown();
            List<ToolStripItem> items = file.DropDownItems.Cast<ToolStripItem>().ToList();
            file.HideDropDown();
            items.SingleOrDefault(item => item.Name == name || item.Text.EndsWith(" " + name))?.PerformClick();
            return items;
        }
    }

    /// <summary>
    /// Two logs compared with a loaded configuration whose filter excludes a field (a runner of its own, as above).
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class MessageGapAnalysisFilterTests
    {
        /// <summary>
        /// A configuration excluding MSH-7 (the whole field: its component left empty) loaded from the File menu's recent
        /// configurations, then two logs that differ only in MSH-7 compared: the pair is identical.
        /// </summary>
        [Fact]
        public void RecentConfigurationExcludingAField_Compare_ReportsThePairIdentical()
        {
            string folder = Path.Combine(Path.GetTempPath(), "AlmevanMessageGapAnalysis_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string configurationPath = Path.Combine(folder, "exclude-msh7.xml");
            string log1 = Path.Combine(folder, "reference.hl7");
            string log2 = Path.Combine(folder, "compared.hl7");
            File.WriteAllText(log1, "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|1|P|2.5\rPID|1||12345||SMITH^JOHN\r");
            File.WriteAllText(log2, "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240102080000||ADT^A01|1|P|2.5\rPID|1||12345||SMITH^JOHN\r");
            var configuration = new MessageComparisonConfiguration
            {
                MessageComparisonFilter = new HL7MessageComparisonFilter { Type = HL7MessageComparisonFilterType.Exclude },
                MessageComparisonIdentification = new HL7MessageComparisonIdentification()
            };
            configuration.MessageComparisonFilter.Fields.Add(new HL7MessageComparisonFilterEntry { Segment = "MSH", Field = 7 });
            MessageComparisonConfigurationUtil.SaveMessageComparisonConfiguration(configurationPath, configuration);
            RecentlyOpenedFiles.AddRecentFile(DocumentPackageType.Xml, new OpenSaveEntry(configurationPath), null);
            Form form = null;
            SynchronizationContext testContext = SynchronizationContext.Current;
            try
            {
                using (var dialogs = new DialogWatcher(f => f == form))
                {
                    NavigationManager.Instance.ShowMessageGapAnalysis(null);
                    form = Application.OpenForms.Cast<Form>().Single(f => DialogWatcher.Descendants(f).OfType<MessageGapAnalysisControl>().Any());
                    MessageGapAnalysisControl control = DialogWatcher.Descendants(form).OfType<MessageGapAnalysisControl>().Single();
                    MessageGapAnalysisConfigurationTests.ClickFileMenu(control, "exclude-msh7.xml");

                    List<FileSelectorControl> selectors = DialogWatcher.Descendants(control).OfType<FileSelectorControl>().ToList();
                    MessageGapAnalysisTests.Drop(selectors[0], log1);
                    MessageGapAnalysisTests.Drop(selectors[1], log2);
                    var context = new TestThreadContext();
                    WindowsFormsSynchronizationContext.AutoInstall = false;
                    SynchronizationContext.SetSynchronizationContext(context);
                    DialogWatcher.Descendants(control).OfType<Button>().Single(b => b.Text == "Compare").PerformClick();
                    Func<string> counts = () => DialogWatcher.Descendants(control).OfType<Label>().Select(l => l.Text).Single(t => t.Contains("compared:"));
                    MessageGapAnalysisTests.PumpUntil(() => counts().StartsWith("1 compared"), context, dialogs);

                    Assert.Contains("0 changed", counts());
                    Assert.Contains("1 identical", counts());
                    Assert.Empty(dialogs.Closed);
                }
            }
            finally
            {
                form?.Dispose();
                WindowsFormsSynchronizationContext.AutoInstall = true;
                SynchronizationContext.SetSynchronizationContext(testContext);
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// A configuration with a limit of one difference loaded, then two logs of two changed pairs compared: the warning
        /// that the limit is reached shows, and its link opens the options.
        /// </summary>
        [Fact]
        public void LimitReached_ShowsTheWarning_WhoseLinkOpensTheOptions()
        {
            string folder = Path.Combine(Path.GetTempPath(), "AlmevanMessageGapAnalysis_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string configurationPath = Path.Combine(folder, "limit.xml");
            string log1 = Path.Combine(folder, "reference.hl7");
            string log2 = Path.Combine(folder, "compared.hl7");
            File.WriteAllText(log1, "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|1|P|2.5\rPID|1||12345||SMITH^JOHN\rMSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|2|P|2.5\rPID|1||12345||BROWN^JOHN\r");
            File.WriteAllText(log2, "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|1|P|2.5\rPID|1||12345||SMYTHE^JOHN\rMSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|2|P|2.5\rPID|1||12345||BRAUN^JOHN\r");
            MessageComparisonConfigurationUtil.SaveMessageComparisonConfiguration(configurationPath, new MessageComparisonConfiguration
            {
                MaximumDifferencesCount = 1,
                MessageComparisonFilter = new HL7MessageComparisonFilter(),
                MessageComparisonIdentification = new HL7MessageComparisonIdentification()
            });
            Form form = null;
            string desktop = Environment.GetEnvironmentVariable("XDG_DESKTOP_DIR");
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", folder);
            SynchronizationContext testContext = SynchronizationContext.Current;
            try
            {
                using (var dialogs = new DialogWatcher(f => f == form || f is MessageGapAnalysisOption || f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm"))
                using (var answers = new Timer { Interval = 200 })
                {
                    NavigationManager.Instance.ShowMessageGapAnalysis(null);
                    form = Application.OpenForms.Cast<Form>().Single(f => DialogWatcher.Descendants(f).OfType<MessageGapAnalysisControl>().Any());
                    MessageGapAnalysisControl control = DialogWatcher.Descendants(form).OfType<MessageGapAnalysisControl>().Single();
                    int ticks = 0;
                    answers.Tick += (sender, e) => MessageGapAnalysisTests.AnswerDialogs(null, configurationPath, ref ticks);
                    answers.Start();
                    MessageGapAnalysisConfigurationTests.ClickFileMenu(control, "mnuFileLoadConfiguration");
                    answers.Stop();

                    List<FileSelectorControl> selectors = DialogWatcher.Descendants(control).OfType<FileSelectorControl>().ToList();
                    MessageGapAnalysisTests.Drop(selectors[0], log1);
                    MessageGapAnalysisTests.Drop(selectors[1], log2);
                    var context = new TestThreadContext();
                    WindowsFormsSynchronizationContext.AutoInstall = false;
                    SynchronizationContext.SetSynchronizationContext(context);
                    DialogWatcher.Descendants(control).OfType<Button>().Single(b => b.Text == "Compare").PerformClick();
                    LinkLabel warning = DialogWatcher.Descendants(control).OfType<LinkLabel>().Single(l => l.Parent == control);
                    MessageGapAnalysisTests.PumpUntil(() => warning.Visible, context, dialogs);
                    Assert.Contains("maximum number of displayed differences is 1", warning.Text);

                    typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(warning, new object[] { new LinkLabelLinkClickedEventArgs(warning.Links[0]) });
                    MessageGapAnalysisTests.PumpUntil(() => Application.OpenForms.OfType<MessageGapAnalysisOption>().Any(f => f.Visible), context, dialogs);
                    Application.OpenForms.OfType<MessageGapAnalysisOption>().Single().Dispose();
                    Assert.Empty(dialogs.Closed);
                }
            }
            finally
            {
                form?.Dispose();
                WindowsFormsSynchronizationContext.AutoInstall = true;
                SynchronizationContext.SetSynchronizationContext(testContext);
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", desktop);
                Directory.Delete(folder, true);
            }
        }
    }

    /// <summary>
    /// The compared pairs' own menus (a runner of its own, as above): the pair menu's actions and a kind's Show
    /// next / Show previous.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class MessageGapAnalysisPairActionsTests
    {
        /// <summary>
        /// Right click on PID-5 in the first pair's left message, Filter: the field is excluded and the logs compared again,
        /// so that the pair that differed only there is identical.
        /// </summary>
        [Fact]
        public void PairMenuFilter_ExcludesTheElementAndComparesAgain()
        {
            Compare(new[] { "SMITH", "JONES" }, new[] { "SMYTHE", "JONES" }, (control, context, dialogs) =>
            {
                MessageComparisonControl pair = DialogWatcher.Descendants(control).OfType<MessageComparisonControl>().Last();
                RichTextBox left = DialogWatcher.Descendants(pair).OfType<RichTextBox>().First();
                MessageComparisonActionsNeededEventArgs actions = null;
                pair.Actions_Needed += (sender, e) => actions = e;
                left.SelectionStart = left.Text.IndexOf("SMITH");
                left.SelectionLength = 0;
                typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(left, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
                Assert.Equal(new[] { "Transformation...", "Filter", "Replace selected Data Filters with selected data filters", "Message Comparison Key", "Fields", "Switch Filter" }, actions.TextSelectionActionsNeededArgs.Actions.Select(a => a.DisplayName));

                actions.TextSelectionActionsNeededArgs.Actions.Single(a => a.DisplayName == "Filter").PerformAction();
                MessageGapAnalysisTests.PumpUntil(() => Counts(control).Contains("2 identical"), context, dialogs);
            });
        }

        /// <summary>
        /// Filter on PID-5 in the first pair (its only difference), then Replace selected Data Filters on PID-3 in the
        /// second (the others' difference): only PID-3 is left out; Switch Filter then compares PID-3 alone.
        /// </summary>
        [Fact]
        public void PairMenuReplaceFiltersThenSwitchFilter_ComparesAgainWithTheNewFilter()
        {
            Compare(new[] { "SMITH", "1||JONES^JOHN", "2||BROWN^JOHN" }, new[] { "SMYTHE", "9||JONES^JOHN", "8||BROWN^JOHN" }, (control, context, dialogs) =>
            {
                PairAction(control, 0, "SMITH", "Filter");
                MessageGapAnalysisTests.PumpUntil(() => Counts(control).EndsWith("2 changed, 0 unmatched, 1 identical"), context, dialogs);
                PairAction(control, 1, "1||JONES", "Replace selected Data Filters with selected data filters");
                MessageGapAnalysisTests.PumpUntil(() => Counts(control).EndsWith("1 changed, 0 unmatched, 2 identical"), context, dialogs);
                PairAction(control, 1, "1||JONES", "Switch Filter");
                MessageGapAnalysisTests.PumpUntil(() => Counts(control).EndsWith("2 changed, 0 unmatched, 1 identical"), context, dialogs);
            });
        }

        /// <summary>
        /// A pair differing in PID-3 and PID-5, Fields: both fields are left out, so every pair compared again is identical.
        /// </summary>
        [Fact]
        public void PairMenuFields_LeavesOutEveryFieldThatDiffersInThePair()
        {
            Compare(new[] { "1||SMITH^JOHN", "JONES" }, new[] { "2||SMYTHE^JOHN", "JONES" }, (control, context, dialogs) =>
            {
                PairAction(control, 0, "SMITH", "Fields");
                MessageGapAnalysisTests.PumpUntil(() => Counts(control).EndsWith("0 changed, 0 unmatched, 2 identical"), context, dialogs);
            });
        }

        /// <summary>
        /// The second patient's identifier changed (by position, the second pair differs), Message Comparison Key on PID-3:
        /// the messages are paired by identifier, so the second patient's two messages are unmatched.
        /// </summary>
        [Fact]
        public void PairMenuMessageComparisonKey_PairsTheMessagesByTheElement()
        {
            Compare(new[] { "1||SMITH^JOHN", "2||JONES^JOHN" }, new[] { "1||SMITH^JOHN", "3||JONES^JOHN" }, (control, context, dialogs) =>
            {
                PairAction(control, 0, "1||SMITH", "Message Comparison Key");
                MessageGapAnalysisTests.PumpUntil(() => Counts(control) == "3 compared: 0 changed, 2 unmatched, 1 identical", context, dialogs);
            });
        }

        /// <summary>
        /// The changed pairs' Show next from the first pair selects the third (the second is identical), Show previous the
        /// first again.
        /// </summary>
        [Fact]
        public void ShowNextAndPrevious_SelectTheNextPairOfThatKind()
        {
            Compare(new[] { "SMITH", "JONES", "BROWN" }, new[] { "SMYTHE", "JONES", "BRAUN" }, (control, context, dialogs) =>
            {
                List<MessageComparisonControl> pairs = DialogWatcher.Descendants(control).OfType<MessageComparisonControl>().Reverse().ToList();
                pairs[0].Selected = true;
                CheckBox hideChanged = DialogWatcher.Descendants(control).OfType<CheckBox>().Single(c => c.Text.Contains("changed"));
                hideChanged.ContextMenuStrip.Items[0].PerformClick();
                Assert.True(pairs[2].Selected);
                Assert.False(pairs[0].Selected);
                hideChanged.ContextMenuStrip.Items[1].PerformClick();
                Assert.True(pairs[0].Selected);
            });
        }

        /// <summary>
        /// A pair differing in PID-5.1: each view shows one segment a line with the changed value marked on its field, and
        /// the pair menu's Transformation... shows both messages' trees and their difference.
        /// </summary>
        [Fact]
        public void PairViewsAndTransformation_ShowTheSegmentsAndTheChangeOnItsField()
        {
            Compare(new[] { "SMITH" }, new[] { "SMYTHE" }, (control, context, dialogs) =>
            {
                MessageComparisonControl pair = DialogWatcher.Descendants(control).OfType<MessageComparisonControl>().Single();
                RichTextBox right = DialogWatcher.Descendants(pair).OfType<RichTextBox>().Last();
                Assert.Equal(new[] { "MSH", "PID" }, right.Lines.Select(line => line.Substring(0, 3)));
                right.Select(right.Text.IndexOf("SMYTHE"), 1);
                Assert.Equal(Color.Red.ToArgb(), right.SelectionColor.ToArgb());
                right.Select(right.Text.IndexOf("PID|1"), 1);
                Assert.NotEqual(Color.Red.ToArgb(), right.SelectionColor.ToArgb());

                PairAction(control, 0, "SMITH", "Transformation...");
                using (MessageGapAnalysisTransformation transformation = Application.OpenForms.OfType<MessageGapAnalysisTransformation>().Single())
                {
                    List<Almevan.Shared.UI.CxTreeView> trees = DialogWatcher.Descendants(transformation).OfType<Almevan.Shared.UI.CxTreeView>().ToList();
                    Assert.All(trees, tree => Assert.Equal(new[] { "MSH", "PID" }, tree.Nodes.Select(node => node.Text.Substring(0, 3))));
                    ListBox differences = DialogWatcher.Descendants(transformation).OfType<ListBox>().Single();
                    Assert.Equal("Component value differs", differences.GetItemText(differences.Items.Cast<object>().Single()));

                    // The difference clicked: its field is selected in both trees.
                    differences.SelectedIndex = 0;
                    typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(differences, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                    Assert.All(trees, tree => Assert.StartsWith("PID.5 ", tree.SelectedNode.Text));
                }
            });
        }

        /// <summary>
        /// A log dropped on the right of a pair becomes the right log: the logs are compared again, so that the pair
        /// that differed is identical.
        /// </summary>
        [Fact]
        public void LogDroppedOnTheRightOfAPair_IsComparedInstead()
        {
            Compare(new[] { "SMITH" }, new[] { "SMYTHE" }, (control, context, dialogs) =>
            {
                string log = Path.Combine(Path.GetTempPath(), "AlmevanMessageGapAnalysis_" + Guid.NewGuid().ToString("N") + ".hl7");
                File.WriteAllText(log, "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|0|P|2.5\rPID|1||12345||SMITH^JOHN\r");
                try
                {
                    MessageComparisonControl pair = DialogWatcher.Descendants(control).OfType<MessageComparisonControl>().Single();
                    typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(DialogWatcher.Descendants(pair).OfType<RichTextBox>().Last(), new object[] { new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { log }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
                    MessageGapAnalysisTests.PumpUntil(() => Counts(control).EndsWith("0 changed, 0 unmatched, 1 identical"), context, dialogs);
                    Assert.Equal(log, DialogWatcher.Descendants(DialogWatcher.Descendants(control).OfType<FileSelectorControl>().Last()).OfType<TextBox>().Single().Text);
                }
                finally
                {
                    File.Delete(log);
                }
            });
        }

        /// <summary>
        /// The mouse over the changed name in a pair's right message: its tip gives the field and its value.
        /// </summary>
        [Fact]
        public void PairHoveredOnAName_TipGivesTheFieldAndItsValue()
        {
            Compare(new[] { "SMITH" }, new[] { "SMYTHE" }, (control, context, dialogs) =>
            {
                MessageComparisonControl pair = DialogWatcher.Descendants(control).OfType<MessageComparisonControl>().Single();
                RichTextBox right = DialogWatcher.Descendants(pair).OfType<RichTextBox>().Last();
                Point name = right.GetPositionFromCharIndex(right.Text.IndexOf("SMYTHE") + 1);
                typeof(Control).GetMethod("OnMouseMove", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(right, new object[] { new MouseEventArgs(MouseButtons.None, 0, name.X + 2, name.Y + 2, 0) });
                var tip = (ToolTip)typeof(MessageComparisonControl).GetField("_toolTip", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(pair);
                // The tip shown (Mono's tool tip window).
                var window = (Control)typeof(ToolTip).GetField("tooltip_window", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tip);
                Assert.True(window.Visible);
                Assert.Equal("PID.5.1 = SMYTHE", window.Text);
            });
        }

        /// <summary>
        /// Right click on a side's files: the logs opened lately; the reference log clicked on the right side is compared
        /// with itself.
        /// </summary>
        [Fact]
        public void FileSelectorRightClick_RecentLogClicked_IsSelectedAndCompared()
        {
            Compare(new[] { "SMITH" }, new[] { "SMYTHE" }, (control, context, dialogs) =>
            {
                FileSelectorControl right = DialogWatcher.Descendants(control).OfType<FileSelectorControl>().Last();
                TextBox path = DialogWatcher.Descendants(right).OfType<TextBox>().Single();
                string reference = DialogWatcher.Descendants(DialogWatcher.Descendants(control).OfType<FileSelectorControl>().First()).OfType<TextBox>().Single().Text;
                typeof(ContextMenu).GetMethod("OnPopup", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(path.ContextMenu, new object[] { EventArgs.Empty });
                List<MenuItem> recent = path.ContextMenu.MenuItems.Cast<MenuItem>().ToList();
                Assert.Equal(new[] { path.Text, reference }, recent.Select(item => item.Text).Take(2));

                recent[1].PerformClick();
                Assert.Equal(reference, path.Text);
                DialogWatcher.Descendants(control).OfType<Button>().Single(b => b.Text == "Compare").PerformClick();
                MessageGapAnalysisTests.PumpUntil(() => Counts(control).EndsWith("0 changed, 0 unmatched, 1 identical"), context, dialogs);
            });
        }

        /// <summary>
        /// A log without message compared on the right: that side's tip says no message was found, and its links offer
        /// the logs opened lately and the database selection; the reference log's link chosen, it is compared with itself.
        /// </summary>
        [Fact]
        public void LogWithoutMessageCompared_SideTipAndLinksOfferAnotherLog()
        {
            Compare(new[] { "SMITH" }, new string[0], (control, context, dialogs) =>
            {
                Assert.EndsWith("0 changed, 1 unmatched, 0 identical", Counts(control));
                var tip = (ToolTip)typeof(MessageGapAnalysisControl).GetField("_toolTip", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control);
                var window = (Control)typeof(ToolTip).GetField("tooltip_window", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tip);
                Assert.True(window.Visible);
                Assert.Equal("No message found.", window.Text);
                List<System.Windows.Forms.LinkLabel> links = DialogWatcher.Descendants(control).OfType<System.Windows.Forms.LinkLabel>().Where(label => label.Parent is FlowLayoutPanel && label.Parent.Visible).ToList();
                Assert.Equal(new[] { "compared.hl7", "reference.hl7" }, links.Take(2).Select(link => link.Text));
                Assert.Equal("Database selection", links.Last().Text);

                Control panel = links[1].Parent;
                typeof(System.Windows.Forms.LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(links[1], new object[] { new LinkLabelLinkClickedEventArgs(links[1].Links[0]) });
                MessageGapAnalysisTests.PumpUntil(() => !panel.Visible, context, dialogs);
                DialogWatcher.Descendants(control).OfType<Button>().Single(b => b.Text == "Compare").PerformClick();
                MessageGapAnalysisTests.PumpUntil(() => Counts(control).EndsWith("0 changed, 0 unmatched, 1 identical"), context, dialogs);
            });
        }

        /// <summary>
        /// Right click on the right side's files, Database selection: the log selector opens on Database; a connection made
        /// there to a PostgreSQL query returning the reference message, Next: the side reads the query's messages, which are
        /// compared identical.
        /// </summary>
        [Fact]
        public void FileSelectorRightClick_DatabaseSelection_ComparesTheMessagesOfTheQuery()
        {
            using (var database = new PostgreSqlServer())
            {
                database.Run("CREATE TABLE messages (id serial primary key, content text); INSERT INTO messages (content) VALUES ('MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|0|P|2.5' || chr(13) || 'PID|1||12345||SMITH^JOHN');");
                // The database connections' handlers, as the program's start sets them.
                Almevan.Shared.UI.Util.ApplicationInitializer.Initialize();
                try
                {
                    Compare(new[] { "SMITH" }, new[] { "SMYTHE" }, (control, context, dialogs) =>
                    {
                        TextBox path = DialogWatcher.Descendants(DialogWatcher.Descendants(control).OfType<FileSelectorControl>().Last()).OfType<TextBox>().Single();
                        typeof(ContextMenu).GetMethod("OnPopup", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(path.ContextMenu, new object[] { EventArgs.Empty });
                        path.ContextMenu.MenuItems.Cast<MenuItem>().Last(item => item.Text == "Database selection").PerformClick();
                        LogReferenceSelectorControl selector = DialogWatcher.Descendants(Application.OpenForms.OfType<HL7ReferenceSelector>().Last()).OfType<LogReferenceSelectorControl>().Single();
                        Assert.True(DialogWatcher.Descendants(selector).OfType<RadioButton>().Single(radio => radio.Text == "Database").Checked);
                        PinpointTests.MakeConnections(selector, "Messages of hl7log", Almevan.Connectors.Util.DataImporterUtil.CustomDataAccessProviderName, new DatabaseConnection(null, DatabaseType.PostgreSQL, database.ConnectionString),
                            editor => DialogSteps.Get<Control>(editor, "txtQuery").Text = "SELECT content FROM messages ORDER BY id");
                        ComboBox connections = DialogWatcher.Descendants(selector).OfType<ComboBox>().Single();
                        connections.SelectedItem = connections.Items.OfType<DataAccessConnection>().Single(connection => connection.Name == "Messages of hl7log");
                        typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(connections, new object[] { EventArgs.Empty });
                        DialogWatcher.Descendants(selector).OfType<Button>().Single(button => button.Text == "Next").PerformClick();
                        Assert.Equal("Messages of hl7log", path.Text);

                        DialogWatcher.Descendants(control).OfType<Button>().Single(b => b.Text == "Compare").PerformClick();
                        MessageGapAnalysisTests.PumpUntil(() => Counts(control).EndsWith("0 changed, 0 unmatched, 1 identical"), context, dialogs);
                    }, f => f is HL7ReferenceSelector || f is Almevan.Shared.UI.DataAccessConnectionEditor || f is Almevan.Shared.UI.DatabaseConnectionEditor);
                }
                finally
                {
                    PinpointTests.RemoveConnections("Messages of hl7log");
                }
            }
        }

        /// <summary>
        /// Right click at the text in a pair's left message, then the pair menu's action of that name.
        /// </summary>
        private static void PairAction(MessageGapAnalysisControl control, int pairIndex, string text, string action)
        {
            MessageComparisonControl pair = DialogWatcher.Descendants(control).OfType<MessageComparisonControl>().Reverse().ElementAt(pairIndex);
            RichTextBox left = DialogWatcher.Descendants(pair).OfType<RichTextBox>().First();
            MessageComparisonActionsNeededEventArgs actions = null;
            pair.Actions_Needed += (sender, e) => actions = e;
            left.SelectionStart = left.Text.IndexOf(text);
            left.SelectionLength = 0;
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(left, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
            actions.TextSelectionActionsNeededArgs.Actions.Single(a => a.DisplayName == action).PerformAction();
        }

        private static string Counts(MessageGapAnalysisControl control)
        {
            return DialogWatcher.Descendants(control).OfType<Label>().Select(l => l.Text).Single(t => t.Contains("compared:"));
        }

        /// <summary>
        /// Opens the window, compares a log of one message per name with a log of the other names (changed where they
        /// differ), then does what is given.
        /// </summary>
        private static void Compare(string[] names1, string[] names2, Action<MessageGapAnalysisControl, TestThreadContext, DialogWatcher> then, Func<Form, bool> alsoExpected = null)
        {
            string folder = Path.Combine(Path.GetTempPath(), "AlmevanMessageGapAnalysis_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string log1 = Path.Combine(folder, "reference.hl7");
            string log2 = Path.Combine(folder, "compared.hl7");
            Func<string[], string> log = names => string.Concat(names.Select((name, index) => "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|" + index + "|P|2.5\rPID|1||" + (name.Contains("|") ? name : "12345||" + name + "^JOHN") + "\r"));
            File.WriteAllText(log1, log(names1));
            File.WriteAllText(log2, log(names2));
            Form form = null;
            SynchronizationContext testContext = SynchronizationContext.Current;
            try
            {
                using (var dialogs = new DialogWatcher(f => f == form || alsoExpected != null && alsoExpected(f)))
                {
                    NavigationManager.Instance.ShowMessageGapAnalysis(null);
                    form = Application.OpenForms.Cast<Form>().Single(f => DialogWatcher.Descendants(f).OfType<MessageGapAnalysisControl>().Any());
                    MessageGapAnalysisControl control = DialogWatcher.Descendants(form).OfType<MessageGapAnalysisControl>().Single();
                    List<FileSelectorControl> selectors = DialogWatcher.Descendants(control).OfType<FileSelectorControl>().ToList();
                    MessageGapAnalysisTests.Drop(selectors[0], log1);
                    MessageGapAnalysisTests.Drop(selectors[1], log2);
                    var context = new TestThreadContext();
                    WindowsFormsSynchronizationContext.AutoInstall = false;
                    SynchronizationContext.SetSynchronizationContext(context);
                    DialogWatcher.Descendants(control).OfType<Button>().Single(b => b.Text == "Compare").PerformClick();
                    MessageGapAnalysisTests.PumpUntil(() => Counts(control).StartsWith(names1.Length + " compared"), context, dialogs);
                    then(control, context, dialogs);
                    Assert.Empty(dialogs.Closed);
                }
            }
            finally
            {
                form?.Dispose();
                WindowsFormsSynchronizationContext.AutoInstall = true;
                SynchronizationContext.SetSynchronizationContext(testContext);
                Directory.Delete(folder, true);
            }
        }
    }
}

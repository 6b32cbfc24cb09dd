/*
 * Drives Cloak's Windows Forms interface in the test's own process: the main window, the
 * de-identification control with its rules grid, menus and dialogs. Logs load in the background
 * and post back to a TestThreadContext installed as the current synchronization context. The waits
 * therefore alternate Application.DoEvents with RunPosted until a state appears or 60 seconds
 * pass. Tests that install the context restore it, and
 * WindowsFormsSynchronizationContext.AutoInstall, in finally. Dialogs are answered from timers or
 * DialogSteps, DialogWatcher collects the message boxes it closes, and some tests move the real
 * mouse with xdotool.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Almevan.Cloak;
using Almevan.Cloak.Presentation;
using Almevan.Cloak.Shared;
using Almevan.Cloak.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using Xunit;
using Message = Almevan.Shared.HL7.Message.Message;
using ConfigureWebService = Almevan.Cloak.Common.ConfigureWebService;
using WebServiceStatistics = Almevan.Cloak.Common.WebServiceStatistics;

namespace Almevan.Tests
{
    /// <summary>
    /// Cloak, the HL7 de-identification program: its start and its de-identification of a message log.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class CloakTests
    {
        /// <summary>
        /// Three messages, each ended by CR LF while its segments are separated by CR alone.
        /// Splitting on CR LF gives the messages and on CR their segments. Messages 1 and 3 are the
        /// same patient. AssertDeIdentified relies on this layout.
        /// </summary>
        private const string LOG =
            "MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240101120000||ADT^A01|1|P|2.6\rPID|1||123456^^^HOSP^MR||DOE^JOHN||19700101|M|||12 Main Street^^Boston^MA^02110||||||||123-45-6789\r\n" +
            "MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240101120500||ADT^A08|2|P|2.6\rPID|1||654321^^^HOSP^MR||ROE^JANE||19800101|F|||34 Elm Street^^Salem^MA^01970||||||||987-65-4321\r\n" +
            "MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240101121000||ADT^A08|3|P|2.6\rPID|1||123456^^^HOSP^MR||DOE^JOHN||19700101|M|||12 Main Street^^Boston^MA^02110||||||||123-45-6789\r\n";

        [Fact]
        public void Start_ShowsTheMainFormWithTheDeIdentificationControl()
        {
            // The application code is process-wide and is set before Main is built, so the window
            // is built as Cloak.
            Almevan.Shared.ApplicationContext.Instance.ApplicationCode = ApplicationCode.Cloak;

            using (var main = new Main(new MainPresenter()))
            {
                main.Show();
                // Pending messages are handled once after Show, before the control tree is
                // searched.
                Application.DoEvents();

                // Find searches the whole control tree. Single checks that there is exactly one
                // de-identification control, and Assert.Single that it holds exactly one log
                // de-identifier.
                DeIdentificationControl control = Find<DeIdentificationControl>(main).Single();
                Assert.Single(Find<LogDeIdentifierControl>(control));

                main.Close();
            }
        }

        [Fact]
        public void OpenLog_WithTheDefaultRules_PreviewChangesThePatientIdentity()
        {
            string root = Path.Combine(Path.GetTempPath(), "AlmevanCloak_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            string logPath = Path.Combine(root, "adt.hl7");
            File.WriteAllText(logPath,
                "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|1|P|2.6\rPID|1||123456^^^HOSP^MR||||19700101|M|||||||||||123-45-6789\r\n" +
                "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120500||ADT^A08|2|P|2.6\rPID|1||654321^^^HOSP^MR||||19800101|F|||||||||||987-65-4321\r\n" +
                "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101121000||ADT^A08|3|P|2.6\rPID|1||123456^^^HOSP^MR||||19700101|M|||||||||||123-45-6789\r\n");
            // The current context is saved so finally can put it back, along with AutoInstall, for
            // the tests that follow.
            SynchronizationContext testContext = SynchronizationContext.Current;
            try
            {
                var presenter = new DeIdentificationControlPresenter();
                using (var form = new Form())
                {
                    var control = new DeIdentificationControl(presenter, "Cloak") { Dock = DockStyle.Fill };
                    form.Controls.Add(control);
                    form.Show();

                    // The default rules are opened before the log, so the preview of the loaded
                    // messages already applies them.
                    DialogWatcher.MenuItems(control.Controls.OfType<MenuStrip>().Single().Items).Single(item => item.Name == "mnuMenuFileOpenDefaultDeIdentificationSettings").PerformClick();
                    // The log loads in the background and reports back to this thread, as under Application.Run.
                    var context = new TestThreadContext();
                    // With AutoInstall off, creating controls does not replace the current context
                    // with a WindowsFormsSynchronizationContext. The test context then stays
                    // current for OpenLog.
                    WindowsFormsSynchronizationContext.AutoInstall = false;
                    SynchronizationContext.SetSynchronizationContext(context);
                    presenter.OpenLog(new OpenSaveEntry(new FileInfo(logPath)));

                    var stopwatch = Stopwatch.StartNew();
                    Func<DeIdentificationSettingsModel> settings = () => control.LogDeIdentifier.DeIdentificationSettings;
                    // Waits until the three originals are loaded and three de-identified messages
                    // are selected. The settings are read again on every pass, and after 60
                    // seconds the loop stops and the assertions report what is missing.
                    while ((settings().Messages == null || settings().Messages.Count < 3 || settings().SelectedMessages.Count < 3) && stopwatch.Elapsed < TimeSpan.FromSeconds(60))
                    {
                        Application.DoEvents();
                        context.RunPosted();
                    }

                    // Messages holds the messages as read and SelectedMessages the de-identified
                    // ones, in the same order.
                    var before = settings().Messages;
                    var after = settings().SelectedMessages;
                    Assert.True(settings().Fields.Count > 0);
                    Assert.Equal(3, after.Count);
                    // Field 3 becomes nine digits with its other components kept. Fields 7 and 19
                    // change, while field 8 and the message control id are kept.
                    Assert.Equal("123456^^^HOSP^MR", before[0].GetFieldFirstValue("PID", 3));
                    Assert.Matches("^[0-9]{9}\\^\\^\\^HOSP\\^MR$", after[0].GetFieldFirstValue("PID", 3));
                    Assert.Equal("19700101", before[0].GetFieldFirstValue("PID", 7));
                    Assert.NotEqual("19700101", after[0].GetFieldFirstValue("PID", 7));
                    Assert.Equal("987-65-4321", before[1].GetFieldFirstValue("PID", 19));
                    Assert.NotEqual("987-65-4321", after[1].GetFieldFirstValue("PID", 19));
                    Assert.Equal("M", after[0].GetFieldFirstValue("PID", 8));
                    Assert.Equal(before[1].MessageControlID, after[1].MessageControlID);
                    // One patient (messages 1 and 3), one value.
                    Assert.Equal(after[0].GetFieldFirstValue("PID", 3), after[2].GetFieldFirstValue("PID", 3));
                }
            }
            finally
            {
                WindowsFormsSynchronizationContext.AutoInstall = true;
                SynchronizationContext.SetSynchronizationContext(testContext);
                Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// File > Configure WebService... exports the rules (the defaults but one), clears the service's cache, resets it
        /// to its defaults, shows the calls it counted and opens the licence, which the service refuses; once the service
        /// is stopped, the dialog's own error.
        /// </summary>
        [Fact]
        public void ConfigureWebService_ExportsResetsClearsCacheAndShowsTheCallsCounted()
        {
            // The application code is set to Cloak before the control is built.
            Almevan.Shared.ApplicationContext.Instance.ApplicationCode = ApplicationCode.Cloak;
            var presenter = new DeIdentificationControlPresenter();
            // A local web service object records every call it receives as a line. The watcher is
            // given the form and the three dialogs this test opens; its Closed list is expected to
            // stay empty until the service is stopped.
            using (var service = new WebServicesStandIn())
            using (var form = new Form())
            using (var dialogs = new DialogWatcher(f => f == form || f is ConfigureWebService || f is WebServiceStatistics || f is ManageWebServiceLicense))
            {
                var control = new DeIdentificationControl(presenter, "Cloak") { Dock = DockStyle.Fill };
                form.Controls.Add(control);
                form.Show();
                List<ToolStripItem> menu = DialogWatcher.MenuItems(control.Controls.OfType<MenuStrip>().Single().Items).ToList();
                menu.Single(item => item.Name == "mnuMenuFileOpenDefaultDeIdentificationSettings").PerformClick();
                // The default rules are counted, then one is removed. Export should send defaults
                // - 1 rules and reset bring back all of them; with 20 defaults, that is 19 then
                // 20.
                int defaults = control.LogDeIdentifier.DeIdentificationSettings.Fields.Count;
                control.LogDeIdentifier.DeIdentificationSettings.Fields.RemoveAt(0);
                menu.Single(item => item.Name == "mnuMenuFileConfigureWebService").PerformClick();
                // The dialog opens asynchronously, so WaitFor polls until it exists with its data
                // loaded.
                ConfigureWebService configure = DialogWatcher.WaitFor(() => Application.OpenForms.OfType<ConfigureWebService>().SingleOrDefault(f => f.ConfigureWebServiceData != null));
                try
                {
                    // The dialog is pointed at the local service before any button is used.
                    DialogWatcher.Descendants(configure).Single(c => c.Name == "txtUrl").Text = service.CloakServiceUrl;
                    DialogWatcher.ClickLink(configure, "btnExport");
                    DialogWatcher.ClickLink(configure, "btnClearCache");
                    DialogWatcher.ClickLink(configure, "btnResetToDefault");
                    // Export makes two calls, rules then delimiters, and clear cache and reset one
                    // each. Those are calls 1 to 4, and the statistics request brings the count to
                    // 5.
                    DialogWatcher.ClickLink(configure, "btnGetStatistics");
                    WebServiceStatistics statistics = DialogWatcher.WaitFor(() => Application.OpenForms.OfType<WebServiceStatistics>().SingleOrDefault(f => f.WebServiceStatisticsData != null));
                    Control calls = DialogWatcher.Descendants(statistics).Single(c => c.Name == "txtNbCalls");
                    Assert.Equal("5", calls.Text);
                    statistics.Close();

                    DialogWatcher.ClickLink(configure, "btnManageLicense");
                    ManageWebServiceLicense license = DialogWatcher.WaitFor(() => Application.OpenForms.OfType<ManageWebServiceLicense>().SingleOrDefault());
                    // Waits until the service has recorded the licence request before reading the
                    // dialog.
                    DialogWatcher.WaitFor(() => service.Lines.FirstOrDefault(line => line.StartsWith("Cloak GetServerLicense")));
                    Application.DoEvents();
                    // The server's licence record, with no key.
                    Assert.Empty(DialogWatcher.WaitFor(() => license.ServiceLicense).Key);
                    license.Close();

                    List<string> lines = service.Lines;
                    // The recorded rule counts are defaults - 1 for the export and defaults for
                    // the reset.
                    Assert.Contains(lines, line => line.StartsWith("Cloak SetHL7DeIdentificationSettings: call 1,") && line.Contains("HL7 rules " + (defaults - 1) + ","));
                    Assert.Contains(lines, line => line.StartsWith("Cloak SetHL7MessageReaderDelimiters: call 2,"));
                    Assert.Contains(lines, line => line.StartsWith("Cloak ClearCache: call 3,"));
                    Assert.Contains(lines, line => line.StartsWith("Cloak ResetToDefault: call 4,") && line.Contains("HL7 rules " + defaults + ","));
                    // No error box has appeared so far.
                    Assert.Empty(dialogs.Closed);

                    // Disposing the service object stops it, so the next export cannot connect and
                    // raises the dialog's error.
                    service.Dispose();
                    DialogWatcher.ClickLink(configure, "btnExport");
                    DialogWatcher.WaitFor(() => dialogs.Closed.FirstOrDefault());
                    // The dialog's own error (its title; the ManageException path says "Generic Error").
                    Assert.StartsWith("Error while connecting:", Assert.Single(dialogs.Closed));
                }
                finally
                {
                    // Closing the dialog in finally keeps a failed assertion from leaving it open
                    // for later tests.
                    configure.Close();
                }
            }
        }

        /// <summary>
        /// De-identification with rules edited in Cloak's window (as Program.Main builds it, the log on its command line): the rules
        /// selected one after another show their generator's type and stay as they were; PID-5.1 made a Static
        /// ANONYMOUS and PID-7 given the output format yyyy-MM-dd show in the preview and the written file, and in no
        /// other field.
        /// </summary>
        [Fact]
        public void EditRules_SelectedInTurnThenStaticNameAndDateFormat_ShowInThePreviewAndTheWrittenFile()
        {
            Almevan.Shared.ApplicationContext.Instance.ApplicationCode = ApplicationCode.Cloak;
            string root = Path.Combine(Path.GetTempPath(), "AlmevanCloak_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            string logPath = Path.Combine(root, "adt.hl7");
            string resultPath = Path.Combine(root, "result.hl7");
            File.WriteAllText(logPath, LOG);
            SynchronizationContext testContext = SynchronizationContext.Current;
            var context = new TestThreadContext();
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(context);
            // Main reads StartApplicationArgs as its command line and loads the log it names.
            Almevan.Shared.ApplicationContext.Instance.StartApplicationArgs = new[] { logPath };
            try
            {
                // The watcher is given the main window, the split-results dialog and the common
                // file dialog's form. Any other window it closes shows up in Closed.
                using (var main = new Main(new MainPresenter()))
                using (var dialogs = new DialogWatcher(f => f == main || f is Almevan.Shared.UI.SplittedResultsFile || f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm"))
                {
                    main.Show();
                    DeIdentificationControl control = Find<DeIdentificationControl>(main).Single();
                    Func<DeIdentificationSettingsModel> settings = () => control.LogDeIdentifier.DeIdentificationSettings;
                    var stopwatch = Stopwatch.StartNew();
                    // The log loads in the background; then File > Open default rules.
                    for (int step = 0; step < 2; step++)
                    {
                        // Step 0 waits for the log's three messages. Step 1, after the defaults
                        // are opened, also needs Fields.Count to reach 1, since step is 1. The ?.
                        // covers settings that do not exist yet.
                        while ((settings()?.SelectedMessages == null || settings().SelectedMessages.Count < 3 || settings().Fields.Count < step) && stopwatch.Elapsed < TimeSpan.FromSeconds(60))
                        {
                            Application.DoEvents();
                            context.RunPosted();
                        }
                        if (step == 0)
                        {
                            DialogWatcher.MenuItems(control.Controls.OfType<MenuStrip>().Single().Items).Single(item => item.Name == "mnuMenuFileOpenDefaultDeIdentificationSettings").PerformClick();
                        }
                    }
                    // Serializes the current rules to XML text, so their state before and after
                    // the selections can be compared as strings.
                    Func<string> rules = () =>
                    {
                        var writer = new StringWriter();
                        new XmlSerializer(typeof(Almevan.Shared.HL7.DeIdentificationSettings)).Serialize(writer, new Almevan.Shared.HL7.DeIdentificationSettings { Fields = settings().GetDeIdentificationFieldObjectFromModel() });
                        return writer.ToString();
                    };
                    string before = rules();
                    // The rules grid, found by name among all descendants of the window.
                    var grid = DialogWatcher.Descendants(main).OfType<Almevan.Shared.UI.CxGridView>().Single(c => c.Name == "grdDataElement");
                    // Makes the rule's row current and lets the form react. It returns the one
                    // generator settings panel then shown.
                    Func<DeIdentificationFieldModel, Control> select = rule =>
                    {
                        grid.CurrentRow = grid.Rows.Single(row => row.DataBoundItem == rule);
                        Application.DoEvents();
                        return DialogWatcher.Descendants(main).OfType<Almevan.Shared.UI.GeneratorSettingsControl>().Single();
                    };
                    // Every rule is selected going down the list and then back up, so each one
                    // follows a different neighbour each time. The type box must show the rule's
                    // own variable type every time.
                    foreach (DeIdentificationFieldModel rule in settings().Fields.Concat(settings().Fields.Reverse()).ToList())
                    {
                        Assert.Equal(rule.Generator.Variables[0].Type, DialogSteps.Get<ComboBox>(select(rule), "cbxType").SelectedValue);
                    }
                    // Selecting rules alone must leave every rule unchanged.
                    Assert.Equal(before, rules());

                    // PID-5.1: the type Static chosen, ANONYMOUS typed; PID-7: another output format chosen.
                    var type = DialogSteps.Get<ComboBox>(select(settings().Fields.Single(f => f.Name == "Patient Last Name")), "cbxType");
                    // The Type list offers each variable type once.
                    Assert.Equal("Boolean DateTime DecryptValue DirectoryListing EncryptValue EnvironmentVariable ExcelFile HL7Field KeepOriginal LoremIpsum Numeric SQLQuery Static String Substring Table TextFile XmlField UnstructuredData", string.Join(" ", ((IEnumerable<KeyValuePair<string, VariableType>>)type.DataSource).Select(p => p.Value)));
                    // Setting SelectedValue in code does not raise SelectionChangeCommitted, which
                    // WinForms raises only for a user's choice. That handler is invoked by
                    // reflection so the rule's generator changes to Static.
                    type.SelectedValue = VariableType.Static;
                    typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(type, new object[] { EventArgs.Empty });
                    // txtValueContent is the Static generator's value box, which exists once the
                    // type has changed.
                    DialogSteps.Get<TextBox>(main, "txtValueContent").Text = "ANONYMOUS";
                    DialogSteps.Get<ComboBox>(select(settings().Fields.Single(f => f.Name == "Patient Date/Time Of Birth")), "cbxDateFormat").SelectedValue = "yyyy-MM-dd";
                    // The preview is checked by writing each selected message back to HL7 text.
                    AssertDeIdentified(settings().SelectedMessages.Select(message => Almevan.Shared.HL7.HL7MessageWriter.WriteHL7Message(message)).ToArray());

                    // De-identify: the whole log written in one file.
                    using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
                    {
                        // Counts the file dialog's steps across ticks; AnswerOpenDialog takes it
                        // by ref and advances it.
                        int ticks = 0;
                        timer.Tick += (sender, e) =>
                        {
                            // Idle is raised on each tick, as an idle message loop would do.
                            Application.RaiseIdle(EventArgs.Empty);
                            var options = Application.OpenForms.OfType<Almevan.Shared.UI.SplittedResultsFile>().FirstOrDefault(p => p.Visible && p.Enabled && p.SplittedResultsFileData != null);
                            // Save is clicked through BeginInvoke, so the click runs after this
                            // tick returns and not inside it. The button is found by its
                            // AccessibleName.
                            options?.BeginInvoke((Action)DialogWatcher.Descendants(options).OfType<Button>().First(b => b.AccessibleName == "btnSave").PerformClick);
                            DocumentLibraryTests.AnswerOpenDialog(resultPath, ref ticks);
                        };
                        timer.Start();
                        // De-identify opens modal dialogs whose own message loops keep the timer
                        // ticking, and the ticks answer them.
                        DialogWatcher.Descendants(main).OfType<Button>().Single(b => b.Name == "btnDeIdentify").PerformClick();
                        DialogWatcher.WaitFor(() => File.Exists(resultPath) ? resultPath : null);
                    }
                    // The result file holds one message per LF-ended line; empty entries are
                    // dropped.
                    AssertDeIdentified(File.ReadAllText(resultPath).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
                    // No message box was closed during the whole run.
                    Assert.Empty(dialogs.Closed);
                }
            }
            finally
            {
                WindowsFormsSynchronizationContext.AutoInstall = true;
                SynchronizationContext.SetSynchronizationContext(testContext);
                Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// The default rules' date of birth selected: its date unit list offers the seven units of the date generator, once each.
        /// </summary>
        [Fact]
        public void EditRules_DateRule_OffersEachDateUnitOnce()
        {
            using (var form = new Form { ClientSize = new System.Drawing.Size(1000, 700) })
            {
                ShowDefaultRules(form, out _);
                var grid = DialogWatcher.Descendants(form).OfType<Almevan.Shared.UI.CxGridView>().Single(c => c.Name == "grdDataElement");
                Application.DoEvents();
                // The date-of-birth rule's row is made current, which shows its date generator
                // settings.
                grid.CurrentRow = grid.Rows.Single(row => ((DeIdentificationFieldModel)row.DataBoundItem).Name == "Patient Date/Time Of Birth");
                Application.DoEvents();

                // The unit list holds KeyValuePair items whose keys are the names shown.
                var units = DialogSteps.Get<ComboBox>(form, "cbxDateModifier").Items.Cast<KeyValuePair<string, DateGeneratorInterval>>();
                // Exactly seven units, from millisecond to year, each once and in this order.
                Assert.Equal(new[] { "Millisecond", "Second", "Minute", "Hour", "Day", "Month", "Year" }, units.Select(unit => unit.Key));
            }
        }

        /// <summary>
        /// The default rules' date of birth selected: the output format picked in the list as it is shown is the rule's format.
        /// </summary>
        [Fact]
        public void EditRules_DateRule_KeepsTheOutputFormatPickedAsShown()
        {
            using (var form = new Form { ClientSize = new System.Drawing.Size(1000, 700) })
            {
                ShowDefaultRules(form, out _);
                var grid = DialogWatcher.Descendants(form).OfType<Almevan.Shared.UI.CxGridView>().Single(c => c.Name == "grdDataElement");
                Application.DoEvents();
                grid.CurrentRow = grid.Rows.Single(row => ((DeIdentificationFieldModel)row.DataBoundItem).Name == "Patient Date/Time Of Birth");
                Application.DoEvents();

                var formats = DialogSteps.Get<ComboBox>(form, "cbxDateFormat");
                // The format is picked by its shown text, as a user would pick it. The generator's
                // stored format must then equal that text.
                formats.SelectedIndex = formats.FindStringExact("yyyyMMdd HHmm");
                Assert.Equal("yyyyMMdd HHmm", DialogWatcher.Descendants(form).OfType<Almevan.Shared.UI.GeneratorSettingsDateTimeControl>().Single().GeneratorSettings.DateFormat);
            }
        }

        /// <summary>
        /// The default rules: a mouse click on a rule picks it and leaves the rules in their order (the press and release
        /// were once taken for a drag of the rule onto itself, which moved it and left no rule current).
        /// </summary>
        [Fact]
        public void EditRules_AClickOnARulePicksItAndKeepsTheOrder()
        {
            using (var form = new Form { ClientSize = new System.Drawing.Size(1000, 700), StartPosition = FormStartPosition.Manual })
            {
                ShowDefaultRules(form, out _);
                var grid = DialogWatcher.Descendants(form).OfType<Almevan.Shared.UI.CxGridView>().Single(c => c.Name == "grdDataElement");
                Application.DoEvents();
                Func<string[]> names = () => grid.Rows.Select(row => ((DeIdentificationFieldModel)row.DataBoundItem).Name).ToArray();
                string[] before = names();

                // The third row is clicked on its Name cell.
                Telerik.WinControls.UI.GridViewRowInfo rule = grid.Rows[2];
                DialogWatcher.ClickCell(grid, rule, "Name");

                // The clicked row is current, and the names keep their order.
                Assert.Same(rule, grid.CurrentRow);
                Assert.Equal(before, names());
            }
        }

        /// <summary>
        /// A mouse click on an element of the Original list (as Program.Main builds the window, the log on its command line)
        /// selects that element in both lists and Cloak goes on (each selection the lists made raised SelectionChanged
        /// again under Mono, until the stack overflowed).
        /// </summary>
        [Fact]
        public void MessageList_AClickOnAnElementSelectsItInBothLists()
        {
            Almevan.Shared.ApplicationContext.Instance.ApplicationCode = ApplicationCode.Cloak;
            string logPath = Path.Combine(Path.GetTempPath(), "AlmevanCloak_" + Guid.NewGuid().ToString("N") + ".hl7");
            File.WriteAllText(logPath, LOG);
            SynchronizationContext testContext = SynchronizationContext.Current;
            var context = new TestThreadContext();
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(context);
            Almevan.Shared.ApplicationContext.Instance.StartApplicationArgs = new[] { logPath };
            try
            {
                using (var main = new Main(new MainPresenter()))
                {
                    main.Show();
                    DeIdentificationControl control = Find<DeIdentificationControl>(main).Single();
                    var stopwatch = Stopwatch.StartNew();
                    RichTextBox[] lists = Find<LogMessageListControl>(main).Select(list => DialogWatcher.Descendants(list).OfType<RichTextBox>().Single()).ToArray();
                    // The log loads in the background; then File > Open default rules, until the name is de-identified.
                    for (int step = 0; step < 2; step++)
                    {
                        // Step 0 waits until both lists show DOE^JOHN: the log is loaded and no
                        // rules apply yet. After the defaults are opened, step 1 waits until only
                        // one list shows it, so 2 - step gives 2 then 1.
                        while (lists.Count(list => list.Text.Contains("DOE^JOHN")) != 2 - step && stopwatch.Elapsed < TimeSpan.FromSeconds(60))
                        {
                            Application.DoEvents();
                            context.RunPosted();
                        }
                        if (step == 0)
                        {
                            DialogWatcher.MenuItems(control.Controls.OfType<MenuStrip>().Single().Items).Single(item => item.Name == "mnuMenuFileOpenDefaultDeIdentificationSettings").PerformClick();
                        }
                    }
                    RichTextBox original = lists.Single(list => list.Text.Contains("DOE^JOHN"));
                    // A screen point just inside the first HOSP of the original list.
                    System.Drawing.Point point = original.PointToScreen(original.GetPositionFromCharIndex(original.Text.IndexOf("HOSP") + 1));
                    // xdotool moves the real pointer and clicks, so the click arrives as system
                    // input. The Y offset of half the font height aims at the middle of the text
                    // line, and WaitForExit waits for the click to be sent.
                    Process.Start("xdotool", "mousemove " + (point.X + 2) + " " + (point.Y + original.Font.Height / 2) + " click 1").WaitForExit();
                    // About half a second of message handling lets the selection reach the other
                    // list.
                    for (int i = 0; i < 25; i++)
                    {
                        Application.DoEvents();
                        Thread.Sleep(20);
                    }

                    // Both lists show HOSP selected, the other one following the click in the
                    // original.
                    Assert.Equal(2, lists.Length);
                    Assert.All(lists, list => Assert.Equal("HOSP", list.SelectedText));
                }
            }
            finally
            {
                WindowsFormsSynchronizationContext.AutoInstall = true;
                SynchronizationContext.SetSynchronizationContext(testContext);
                File.Delete(logPath);
            }
        }

        /// <summary>
        /// Tools > Options, with the mouse: "Use a reference specification" is shown ticked, as Cloak reads it by default;
        /// unticked and ticked again it makes the library tree usable at once, a profile clicked in it becomes the reference
        /// profile on OK, whose data types the rules are then given.
        /// </summary>
        [Fact]
        public void Options_ReferenceProfileTickedAndClicked_BecomesTheReferenceOnOk()
        {
            Almevan.Shared.ApplicationContext.Instance.ApplicationCode = ApplicationCode.Cloak;
            // The profiles' tree tag, as Cloak's start registers it.
            LibraryEntryTreeTagProvider.AddProvider(DocumentPackageType.HL7, typeof(SpecificationTreeTag));
            // The profile library supplies the profile; its document's id is the reference
            // expected after OK.
            using (var library = new ProfileLibrary())
            using (var form = new Form { ClientSize = new System.Drawing.Size(1000, 700) })
            {
                var control = new DeIdentificationControl(new DeIdentificationControlPresenter(), "Cloak") { Dock = DockStyle.Fill };
                form.Controls.Add(control);
                form.Show();
                TreeView tree = null;
                CheckBox box = null;
                bool shownTicked = false;
                // Clicks with the real mouse. On a tree it aims 8 pixels into the first child of
                // the first root node, for example a node at (20, 40) of height 16 gives (28, 48).
                // On any other control it aims 8 pixels in, at mid height.
                Action<Control> click = target =>
                {
                    System.Drawing.Rectangle bounds = target is TreeView ? ((TreeView)target).Nodes[0].Nodes[0].Bounds : target.ClientRectangle;
                    System.Drawing.Point point = target.PointToScreen(new System.Drawing.Point(bounds.X + 8, bounds.Y + bounds.Height / 2));
                    Process.Start("xdotool", "mousemove " + point.X + " " + point.Y + " click 1").WaitForExit();
                };
                // After Tools > Options is clicked, each step below is given the dialog. A step
                // returns false while the dialog is not ready for it yet.
                DialogSteps.Run<Option>(DialogWatcher.MenuItems(control.Controls.OfType<MenuStrip>().Single().Items).Single(item => item.Name == "mnuMenuToolsOptions").PerformClick,
                    dialog =>
                    {
                        tree = DialogWatcher.Descendants(dialog).OfType<TreeView>().SingleOrDefault();
                        // Not ready until the tree exists and has loaded its nodes.
                        if (tree == null || tree.Nodes.Count == 0)
                        {
                            return false;
                        }
                        box = DialogWatcher.Descendants(dialog).OfType<CheckBox>().Single(p => p.Name == "chkUseReferenceSpecification");
                        // The box's state is recorded before the first click unticks it.
                        shownTicked = box.Checked;
                        click(box);
                        return true;
                    },
                    dialog =>
                    {
                        // The second click ticks the box again.
                        click(box);
                        return true;
                    },
                    dialog =>
                    {
                        // Expanding the whole tree gives the first child node bounds that can be
                        // clicked.
                        tree.ExpandAll();
                        click(tree);
                        return true;
                    },
                    dialog =>
                    {
                        // OK is pressed only once the click has selected a node.
                        if (tree.SelectedNode == null)
                        {
                            return false;
                        }
                        DialogWatcher.Descendants(dialog).OfType<Button>().Single(button => button.Name == "btnOk").PerformClick();
                        return true;
                    });

                Assert.True(shownTicked);
                // The shared context's reference id is the library document's id. The rules then
                // know the XPN data type from that profile.
                Assert.Equal(library.Document.Id, Almevan.Shared.HL7.UI.Presentation.Context.Instance.ReferenceSpecificationId);
                Assert.True(control.LogDeIdentifier.ReferenceSpecificationDefinition.Fields.ContainsKey("XPN"));
            }
        }

        /// <summary>
        /// A right click on a rule of the Fields grid offers to copy it, import and export the rules; Copy adds the rule
        /// again under a name of its own, with a generator of its own, and selects it.
        /// </summary>
        [Fact]
        public void RulesGrid_RightClickCopyField_AddsTheRuleAgainUnderANameOfItsOwn()
        {
            using (var form = new Form { ClientSize = new System.Drawing.Size(1000, 700) })
            {
                DeIdentificationControl control = ShowDefaultRules(form, out _);
                DeIdentificationSettingsModel settings = control.LogDeIdentifier.DeIdentificationSettings;
                var grid = DialogWatcher.Descendants(form).OfType<Almevan.Shared.UI.CxGridView>().Single(c => c.Name == "grdDataElement");
                Application.DoEvents();
                DeIdentificationFieldModel first = settings.Fields[0];
                int count = settings.Fields.Count;

                // Separators are dropped, leaving the three entries in this order.
                List<ToolStripItem> menu = RightClickFirstRow(grid).Where(item => !(item is ToolStripSeparator)).ToList();
                Assert.Equal(new[] { "Copy Field De-identification Rule", "Import De-Identification Settings", "Export De-Identification Settings" }, menu.Select(item => item.Text));
                menu[0].PerformClick();

                Assert.Equal(count + 1, settings.Fields.Count);
                DeIdentificationFieldModel copy = settings.Fields.Last();
                Assert.NotEqual(first.Name, copy.Name);
                // Segment, field and component are compared as one string such as PID-5.1, so the
                // copy targets the same element.
                Assert.Equal(first.Segment + "-" + first.Field + "." + first.Component, copy.Segment + "-" + copy.Field + "." + copy.Component);
                // The copy has its own generator object, with the same variable type.
                Assert.NotSame(first.Generator, copy.Generator);
                Assert.Equal(first.Generator.Variables[0].Type, copy.Generator.Variables[0].Type);
                Assert.Same(copy, grid.CurrentRow.DataBoundItem);
            }
        }

        /// <summary>
        /// The default rules with a rule copied, exported from the Fields grid's right-click menu, all deleted from its
        /// header, then imported (File > Import De-id Rules...): every rule is back under its own name, the copy too (each
        /// was renamed with "_1", and the renamed original then equalled the copy, which was left out).
        /// </summary>
        [Fact]
        public void RulesGrid_ExportDeleteAllThenImport_BringsEveryRuleBackUnderItsOwnName()
        {
            string root = Path.Combine(Path.GetTempPath(), "AlmevanCloak_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            string rulesPath = Path.Combine(root, "rules.cxd");
            try
            {
                using (var form = new Form { ClientSize = new System.Drawing.Size(1000, 700) })
                using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
                {
                    DeIdentificationControl control = ShowDefaultRules(form, out List<ToolStripItem> menu);
                    DeIdentificationSettingsModel settings = control.LogDeIdentifier.DeIdentificationSettings;
                    var grid = DialogWatcher.Descendants(form).OfType<Almevan.Shared.UI.CxGridView>().Single(c => c.Name == "grdDataElement");
                    Application.DoEvents();
                    Action<string> rightClick = text => RightClickFirstRow(grid).Single(item => item.Text == text).PerformClick();
                    rightClick("Copy Field De-identification Rule");
                    // The names are recorded after the copy, so the copy's own name is among those
                    // expected back.
                    List<string> names = settings.Fields.Select(field => field.Name).ToList();

                    int ticks = 0;
                    // The timer answers the export's save dialog, and later the import's open
                    // dialog, with the same rules path.
                    timer.Tick += (sender, e) => DocumentLibraryTests.AnswerOpenDialog(rulesPath, ref ticks, true);
                    timer.Start();
                    rightClick("Export De-Identification Settings");
                    Assert.True(File.Exists(rulesPath));
                    // Delete-all is called directly on the grid, as its header command would be.
                    grid.OnDeleteAll_Clicked();
                    Assert.Empty(settings.Fields);
                    // The counter is reset so the answerer starts again for the import's dialog.
                    ticks = 0;
                    menu.Single(item => item.Name == "mnuMenuFileImportDeIdentificationSettings").PerformClick();

                    // The same names come back, in the same order.
                    Assert.Equal(names, settings.Fields.Select(field => field.Name));
                }
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// File > Open De-Identification Rules on a file that holds no rules (a log): the user is told it cannot be read,
        /// and the rules shown stay.
        /// </summary>
        [Fact]
        public void OpenRules_FileThatIsNotARulesFile_SaysSoAndKeepsTheRules()
        {
            string root = Path.Combine(Path.GetTempPath(), "AlmevanCloak_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            string logPath = Path.Combine(root, "adt.hl7");
            File.WriteAllText(logPath, LOG);
            // The form is disposed in finally, after the watcher that refers to it.
            Form form = new Form();
            try
            {
                using (var dialogs = new DialogWatcher(f => f == form || f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm"))
                using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
                {
                    DeIdentificationControl control = ShowDefaultRules(form, out List<ToolStripItem> menu);
                    DeIdentificationSettingsModel settings = control.LogDeIdentifier.DeIdentificationSettings;
                    int count = settings.Fields.Count;

                    int ticks = 0;
                    // The open dialog is answered with the log, a file that holds no rules.
                    timer.Tick += (sender, e) => DocumentLibraryTests.AnswerOpenDialog(logPath, ref ticks, true);
                    timer.Start();
                    menu.Single(item => item.Name == "mnuMenuFileOpenDeIdentificationSettings").PerformClick();
                    DialogWatcher.WaitFor(() => dialogs.Closed.FirstOrDefault());

                    Assert.StartsWith("Cannot load De-Identification rules file.", Assert.Single(dialogs.Closed));
                    Assert.Contains("adt.hl7", dialogs.Closed[0]);
                    // The same settings object is kept, with its rule count unchanged.
                    Assert.Same(settings, control.LogDeIdentifier.DeIdentificationSettings);
                    Assert.Equal(count, settings.Fields.Count);
                }
            }
            finally
            {
                form.Dispose();
                Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// The three messages of <see cref="LOG"/> de-identified with the default rules but a Static ANONYMOUS for PID-5.1
        /// and the output format yyyy-MM-dd for PID-7: those two in every message, the other rules' values elsewhere,
        /// one patient (messages 1 and 3) given the same values, the MSH and the fields without a rule kept.
        /// </summary>
        private static void AssertDeIdentified(string[] messages)
        {
            // The originals: LOG split into messages on CR LF, and each message into segments on
            // CR.
            string[][] original = LOG.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Select(message => message.Split('\r')).ToArray();
            Assert.Equal(3, messages.Length);
            // Messages 1 and 3 (indexes 0 and 2) are one patient, so their PID segments must be
            // identical.
            Assert.Equal(messages[0].Trim().Split('\r')[1], messages[2].Trim().Split('\r')[1]);
            for (int i = 0; i < 3; i++)
            {
                // Trim drops the trailing line ends before the message is split into segments.
                string[] segments = messages[i].Trim().Split('\r');
                string[] pid = segments[1].Split('|');
                Assert.Equal(original[i][0], segments[0]);
                // PID-5: the family name is ANONYMOUS, and the given name, component 2, differs
                // from the original.
                Assert.Equal("ANONYMOUS", pid[5].Split('^')[0]);
                Assert.NotEqual(original[i][1].Split('|')[5].Split('^')[1], pid[5].Split('^')[1]);
                // The date of birth uses the yyyy-MM-dd output format, the id keeps its other
                // components, and field 19 keeps its digit groups.
                Assert.Matches("^[0-9]{4}-[0-9]{2}-[0-9]{2}$", pid[7]);
                Assert.Matches("^[0-9]{9}\\^\\^\\^HOSP\\^MR$", pid[3]);
                Assert.Matches("^[0-9]{3}-[0-9]{3}-[0-9]{4}$", pid[19]);
                // The street in PID-11 is changed, and not to the Static ANONYMOUS value.
                Assert.DoesNotContain("ANONYMOUS", pid[11]);
                Assert.NotEqual(original[i][1].Split('|')[11].Split('^')[0], pid[11].Split('^')[0]);
                // Field 8 has no rule and is kept.
                Assert.Equal(original[i][1].Split('|')[8], pid[8]);
            }
        }

        /// <summary>
        /// Shows Cloak's de-identification control in the form and opens the default rules from its File menu, whose entries
        /// it gives.
        /// </summary>
        private static DeIdentificationControl ShowDefaultRules(Form form, out List<ToolStripItem> menu)
        {
            var control = new DeIdentificationControl(new DeIdentificationControlPresenter(), "Cloak") { Dock = DockStyle.Fill };
            form.Controls.Add(control);
            form.Show();
            menu = DialogWatcher.MenuItems(control.Controls.OfType<MenuStrip>().Single().Items).ToList();
            menu.Single(item => item.Name == "mnuMenuFileOpenDefaultDeIdentificationSettings").PerformClick();
            return control;
        }

        /// <summary>
        /// Presses the right button on the first row's second cell of the rules grid, as the grid's view reports it, and gives
        /// the entries of the menu it shows.
        /// </summary>
        private static IEnumerable<ToolStripItem> RightClickFirstRow(Almevan.Shared.UI.CxGridView grid)
        {
            // The grid wraps a DataGridView, and the right press is sent to that view.
            DataGridView view = grid.Controls.OfType<DataGridView>().Single();
            // The cell at column 1, row 0, whole rather than clipped to the view.
            System.Drawing.Rectangle cell = view.GetCellDisplayRectangle(1, 0, false);
            // OnMouseDown is protected, so it is invoked by reflection with a right-button press 5
            // pixels inside the cell. The grid then shows its context menu.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Right, 1, cell.X + 5, cell.Y + 5, 0) });
            // The menu is closed at once, and its items are still read afterwards.
            grid.ContextMenuStrip.Close();
            return DialogWatcher.MenuItems(grid.ContextMenuStrip.Items);
        }

        /// <summary>
        /// Searches depth first, yielding each control before its own descendants and every match
        /// at any depth, including matches nested inside other matches.
        /// </summary>
        private static IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T)
                {
                    yield return (T)child;
                }
                foreach (T found in Find<T>(child))
                {
                    yield return found;
                }
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.UI;
using Xunit;
using ApplicationContext = Almevan.Shared.ApplicationContext;
using Timer = System.Windows.Forms.Timer;

namespace Almevan.Tests
{
    /// <summary>
    /// Almevan Pinpoint: the program start, and the search-and-filter job (P2) behind its licence check.
    /// </summary>
    [Collection(PinpointFormsCollection.Name)]
    public class PinpointTests
    {
        private const string LOG =
            "MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240101120000||ADT^A01|1|P|2.5\r" +
            "PID|1||1001||SMITH^JOHN||19700101|M\r" +
            "\r\n" +
            "MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240101120100||ADT^A08|2|P|2.5\r" +
            "PID|1||1002||DOE^JANE||19800101|F\r" +
            "\r\n" +
            "MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240101120200||ADT^A03|3|P|2.5\r" +
            "PID|1||1003||SMITH^ANNA||19900101|F\r" +
            "\r\n";

        [Fact]
        public void Pinpoint_WithoutLicence_StopsAtRegistrationAndCloses()
        {
            ApplicationContext.Instance.ApplicationCode = ApplicationCode.Pinpoint;
            Almevan.Pinpoint.Main form = Almevan.Pinpoint.NavigationManager.Instance.ShowMain();

            bool registrationShown = false;
            bool searchAndFilterShown = true;
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (sender, e) =>
                {
                    Registration registration = Application.OpenForms.OfType<Registration>().FirstOrDefault();
                    if (registration != null)
                    {
                        registrationShown = true;
                        searchAndFilterShown = Descendants(form).OfType<Almevan.Pinpoint.Shared.SearchAndFilterControl>().Any();
                        registration.Close();
                    }
                };
                timer.Start();
                Application.Run(form);
            }

            Assert.True(registrationShown);
            Assert.True(form.IsDisposed);
            Assert.False(searchAndFilterShown);
        }

        [Fact]
        public void SearchAndFilter_LogFileWithFilterRules_KeepsTheMatchingMessages()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pinpoint-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string logPath = Path.Combine(folder, "adt.hl7");
            string rulesPath = Path.Combine(folder, "smith.cxf");
            File.WriteAllText(logPath, LOG);
            var rules = new LogFilterSelectorPreference();
            rules.DataFilters.Add(new DataFilter { Enabled = true, Segment = "PID", Field = 5, Component = 1, IsType = FilterIsType.Is, OperationType = FilterOperationType.Equal, Criteria = "SMITH" });
            LogFilterSelectorPreferenceUtil.SaveLogFilterSelectorPreference(rulesPath, rules);

            SynchronizationContext previousContext = SynchronizationContext.Current;
            var context = new PumpedSynchronizationContext();
            var form = new Form();
            try
            {
                // The panel as Pinpoint's NavigationManager shows it, and the log selection as SearchAndFilterControlPresenter sets it.
                var presenter = new LogFilterSelectorControlPresenter();
                var control = new LogFilterSelectorControl(presenter) { SaveResultVisible = true, ShowDataDistribution = true, Dock = DockStyle.Fill };
                form.Controls.Add(control);
                form.Show();
                // The controls created from here on keep this context (they put the Windows Forms one back by default).
                WindowsFormsSynchronizationContext.AutoInstall = false;
                SynchronizationContext.SetSynchronizationContext(context);

                var selection = new LogFilterSelectionModel(LogReferenceSelectionType.OpenedFiles)
                {
                    MessageBeginningDelimiterRegex = Context.Instance.MessageBeginningDelimiterRegex,
                    MessageEndingDelimiterRegex = Context.Instance.MessageEndingDelimiterRegex,
                    SegmentEndingDelimiterRegex = Context.Instance.SegmentEndingDelimiterRegex,
                    DisplayRetrieveSelectionDataDistribution = true,
                    LazyLoad = true,
                    LowMemoryUsageModeVisible = true,
                    PasteEnabled = true
                };
                LogFilterSelectionModel shown = null;
                var steps = new List<LoadingProgressEventArgs>();
                presenter.FilterSelection_Changed += (sender, e) => shown = e.LogFilterSelection;
                presenter.Loading_Step += (sender, e) => steps.Add(e);
                presenter.DisplayData(selection, false);

                // File > Open: the log is loaded in the background, then shown whole.
                OpenSaveEntry log = Almevan.ServerAdapter.DocumentLibraryUtil.GetOpenSaveEntryFromFileName(logPath);
                selection.LowMemoryUsageModeEnabled = HL7MessageReader.ShouldUseLargeFileModeForFiles(new[] { log.LocalFullName });
                selection.FileMessages = new Dictionary<OpenSaveEntry, List<string>> { { log, new List<string>() } };
                shown = null;
                presenter.DisplayData(selection, false);
                context.PumpUntil(() => shown != null && shown.TotalMessageQuantity == 3);
                Assert.Equal(3, shown.LogDataOrder.SelectedMessages.Count);
                Assert.Contains(steps, step => step.Finished);

                // File > Open search and filter rules: only the messages the rules keep are listed.
                shown = null;
                presenter.OpenSearchAndFilterSettings(Almevan.ServerAdapter.DocumentLibraryUtil.GetOpenSaveEntryFromFileName(rulesPath));
                context.PumpUntil(() => shown != null);

                Assert.True(shown.LogDataFilter.ContainsDataFilters);
                Assert.Equal(new[] { "1001", "1003" }, shown.LogDataOrder.SelectedMessages.Select(message => HL7MessageWriter.WriteHL7Message(message).Split('\r')[1].Split('|')[3]).ToArray());
            }
            finally
            {
                form.Dispose();
                WindowsFormsSynchronizationContext.AutoInstall = true;
                SynchronizationContext.SetSynchronizationContext(previousContext);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void SearchAndFilter_SaveSettingsThenOpenThem_FilterAndSortComeBackAndApply()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pinpoint-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string logPath = Path.Combine(folder, "adt.hl7");
            string rulesPath = Path.Combine(folder, "smith.cxf");
            File.WriteAllText(logPath, LOG);

            SynchronizationContext previousContext = SynchronizationContext.Current;
            var context = new PumpedSynchronizationContext();
            var form = new Form();
            try
            {
                var presenter = new LogFilterSelectorControlPresenter();
                var control = new LogFilterSelectorControl(presenter) { SaveResultVisible = true, Dock = DockStyle.Fill };
                form.Controls.Add(control);
                form.Show();
                WindowsFormsSynchronizationContext.AutoInstall = false;
                SynchronizationContext.SetSynchronizationContext(context);
                LogFilterSelectionModel shown = null;
                presenter.FilterSelection_Changed += (sender, e) => shown = e.LogFilterSelection;

                // The log, filtered on PID-5.1 = SMITH and sorted on PID-3 descending.
                var filter = new LogDataFilterModel();
                filter.DataFilters.Add(new LogDataFilterEntryModel(new DataFilter { Enabled = true, Segment = "PID", Field = 5, Component = 1, IsType = FilterIsType.Is, OperationType = FilterOperationType.Equal, Criteria = "SMITH" }));
                var order = new LogDataOrderModel();
                order.ResetDataOrders(new List<LogDataOrderEntryModel> { new LogDataOrderEntryModel(new DataOrder { Enabled = true, Segment = "PID", Field = 3, OrderType = LogDataOrderType.Descending }) });
                var selection = new LogFilterSelectionModel(LogReferenceSelectionType.OpenedFiles)
                {
                    MessageBeginningDelimiterRegex = Context.Instance.MessageBeginningDelimiterRegex,
                    MessageEndingDelimiterRegex = Context.Instance.MessageEndingDelimiterRegex,
                    SegmentEndingDelimiterRegex = Context.Instance.SegmentEndingDelimiterRegex,
                    LazyLoad = true,
                    FileMessages = new Dictionary<OpenSaveEntry, List<string>> { { Almevan.ServerAdapter.DocumentLibraryUtil.GetOpenSaveEntryFromFileName(logPath), new List<string>() } },
                    LogDataFilter = filter,
                    LogDataOrder = order
                };
                presenter.DisplayData(selection, true);
                context.PumpUntil(() => shown != null && shown.LogDataOrder.SelectedMessages.Count == 2);

                // File > Save search and filter settings, then the filters cleared as File > New does. (Mono's save dialog
                // starts on the desktop folder, which this machine lacks: it is the test's folder here.)
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", folder);
                using (var timer = new Timer { Interval = 200 })
                {
                    int ticks = 10; // the dialog is in the folder already: only the file name is typed
                    timer.Tick += (sender, e) => DocumentLibraryTests.AnswerOpenDialog(rulesPath, ref ticks);
                    timer.Start();
                    presenter.SaveSearchAndFilterSettings();
                }
                Assert.True(File.Exists(rulesPath));
                presenter.ClearDataFilterDataSortDataDistributionField();
                presenter.UpdateDataFilter(shown);
                context.PumpUntil(() => shown.LogDataOrder.SelectedMessages.Count == 3);

                // File > Open search and filter settings: the filter and the sort are back and applied.
                shown = null;
                using (var timer = new Timer { Interval = 200 })
                {
                    int ticks = 0;
                    timer.Tick += (sender, e) => DocumentLibraryTests.AnswerOpenDialog(rulesPath, ref ticks);
                    timer.Start();
                    presenter.OpenSearchAndFilterSettings();
                }
                context.PumpUntil(() => shown != null);

                Assert.True(shown.LogDataFilter.ContainsDataFilters);
                Assert.True(shown.LogDataOrder.ContainsDataOrders);
                Assert.Equal(new[] { "1003", "1001" }, shown.LogDataOrder.SelectedMessages.Select(message => HL7MessageWriter.WriteHL7Message(message).Split('\r')[1].Split('|')[3]).ToArray());
            }
            finally
            {
                form.Dispose();
                WindowsFormsSynchronizationContext.AutoInstall = true;
                SynchronizationContext.SetSynchronizationContext(previousContext);
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", null);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void SearchAndFilter_SaveResultSplitByMessageCount_EachFileHoldsOneFilteredMessage()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pinpoint-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string logPath = Path.Combine(folder, "adt.hl7");
            File.WriteAllText(logPath, LOG);

            SynchronizationContext previousContext = SynchronizationContext.Current;
            var context = new PumpedSynchronizationContext();
            var form = new Form();
            try
            {
                var presenter = new LogFilterSelectorControlPresenter();
                var control = new LogFilterSelectorControl(presenter) { SaveResultVisible = true, Dock = DockStyle.Fill };
                form.Controls.Add(control);
                form.Show();
                WindowsFormsSynchronizationContext.AutoInstall = false;
                SynchronizationContext.SetSynchronizationContext(context);
                LogFilterSelectionModel shown = null;
                bool saved = false;
                presenter.FilterSelection_Changed += (sender, e) => shown = e.LogFilterSelection;
                presenter.SaveResult_Done += (sender, e) => saved = true;

                // The log filtered on PID-5.1 = SMITH.
                var filter = new LogDataFilterModel();
                filter.DataFilters.Add(new LogDataFilterEntryModel(new DataFilter { Enabled = true, Segment = "PID", Field = 5, Component = 1, IsType = FilterIsType.Is, OperationType = FilterOperationType.Equal, Criteria = "SMITH" }));
                var selection = new LogFilterSelectionModel(LogReferenceSelectionType.OpenedFiles)
                {
                    LazyLoad = true,
                    FileMessages = new Dictionary<OpenSaveEntry, List<string>> { { Almevan.ServerAdapter.DocumentLibraryUtil.GetOpenSaveEntryFromFileName(logPath), new List<string>() } },
                    LogDataFilter = filter
                };
                presenter.DisplayData(selection, true);
                context.PumpUntil(() => shown != null && shown.LogDataOrder.SelectedMessages.Count == 2);

                // File > Save > Messages: split by message count (1), saved as result.hl7 in the save dialog (Mono's
                // starts on the desktop folder, which this machine lacks: it is the test's folder here).
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", folder);
                using (var timer = new Timer { Interval = 200 })
                {
                    int ticks = 10;
                    timer.Tick += (sender, e) =>
                    {
                        // The dialog registers with its presenter when the program's message loop is idle.
                        Application.RaiseIdle(EventArgs.Empty);
                        SplittedResultsFile options = Application.OpenForms.OfType<SplittedResultsFile>().FirstOrDefault(p => p.Visible && p.Enabled && p.SplittedResultsFileData != null);
                        if (options != null)
                        {
                            options.SplittedResultsFileData.SplitResultsOption = SplitResultsOptions.MessageCount;
                            options.SplittedResultsFileData.MessageCount = 1;
                            options.BeginInvoke((Action)Descendants(options).OfType<System.Windows.Forms.Button>().First(b => b.AccessibleName == "btnSave").PerformClick);
                        }
                        DocumentLibraryTests.AnswerOpenDialog(Path.Combine(folder, "result.hl7"), ref ticks);
                    };
                    timer.Start();
                    presenter.SaveResult();
                    context.PumpUntil(() => saved);
                }

                string[] files = Directory.GetFiles(folder, "result_*.hl7").OrderBy(f => f).ToArray();
                Assert.Equal(new[] { "result_1.hl7", "result_2.hl7" }, files.Select(Path.GetFileName).ToArray());
                Assert.Equal(new[] { "1001", "1003" }, files.Select(f => File.ReadAllText(f).Split('\r')[1].Split('|')[3]).ToArray());
            }
            finally
            {
                form.Dispose();
                WindowsFormsSynchronizationContext.AutoInstall = true;
                SynchronizationContext.SetSynchronizationContext(previousContext);
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", null);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void SearchAndFilter_LogFromPostgreSqlQuery_ListsTheMessagesTheQueryReturns()
        {
            using (var database = new PostgreSqlServer())
            {
                database.Run("CREATE TABLE messages (id serial primary key, content text); INSERT INTO messages (content) VALUES "
                    + string.Join(", ", LOG.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Select(message => "('" + message + "')")) + ";");
                // The connections as the database and data access connection editors keep them in the common settings (not saved here).
                Almevan.Shared.UI.Util.ApplicationInitializer.Initialize();
                var databaseConnection = new DatabaseConnection("hl7log " + Guid.NewGuid().ToString("N"), DatabaseType.PostgreSQL, database.ConnectionString);
                ApplicationContext.Instance.CommonSettings.DatabaseConnections.Add(databaseConnection);
                var dataAccessConnection = new DataAccessConnection("Messages of hl7log", Almevan.Connectors.Util.DataImporterUtil.CustomDataAccessProviderName);
                dataAccessConnection.SetParameterValue("DatabaseConnectionName", databaseConnection.Name, true, false);
                dataAccessConnection.SetParameterValue("Query", "SELECT content FROM messages WHERE content LIKE '%SMITH%' ORDER BY id", true, false);

                SynchronizationContext previousContext = SynchronizationContext.Current;
                var context = new PumpedSynchronizationContext();
                var form = new Form();
                try
                {
                    var presenter = new LogFilterSelectorControlPresenter();
                    form.Controls.Add(new LogFilterSelectorControl(presenter) { SaveResultVisible = true, Dock = DockStyle.Fill });
                    form.Show();
                    WindowsFormsSynchronizationContext.AutoInstall = false;
                    SynchronizationContext.SetSynchronizationContext(context);
                    LogFilterSelectionModel shown = null;
                    presenter.FilterSelection_Changed += (sender, e) => shown = e.LogFilterSelection;

                    // The log selected as the reference selector hands it on: the data access connection, no file.
                    var selection = new LogFilterSelectionModel(LogReferenceSelectionType.DatabaseOrFile)
                    {
                        LazyLoad = true,
                        FileMessages = new Dictionary<OpenSaveEntry, List<string>>(),
                        DataAccessConnection = dataAccessConnection
                    };
                    using (var watcher = new DialogWatcher(f => f == form))
                    {
                        presenter.DisplayData(selection, false);
                        context.PumpUntil(() => shown != null && shown.LogDataOrder.SelectedMessages.Count == 2 || watcher.Closed.Count > 0);
                        Assert.True(watcher.Closed.Count == 0, string.Join(" | ", watcher.Closed));
                    }
                    Assert.Equal(new[] { "1001", "1003" }, shown.LogDataOrder.SelectedMessages.Select(message => HL7MessageWriter.WriteHL7Message(message).Split('\r')[1].Split('|')[3]).ToArray());
                }
                finally
                {
                    form.Dispose();
                    WindowsFormsSynchronizationContext.AutoInstall = true;
                    SynchronizationContext.SetSynchronizationContext(previousContext);
                    ApplicationContext.Instance.CommonSettings.DatabaseConnections.Remove(databaseConnection);
                }
            }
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

        /// <summary>
        /// The synchronization context of the test's thread: what the background loading posts back runs on that
        /// thread while the test pumps, as it runs on the form's thread in the program.
        /// </summary>
        private class PumpedSynchronizationContext : SynchronizationContext
        {
            private readonly System.Collections.Concurrent.ConcurrentQueue<Tuple<SendOrPostCallback, object>> _posted = new System.Collections.Concurrent.ConcurrentQueue<Tuple<SendOrPostCallback, object>>();

            public override void Post(SendOrPostCallback callback, object state)
            {
                _posted.Enqueue(Tuple.Create(callback, state));
            }

            /// <summary>
            /// Runs the posted callbacks and the message loop until the condition holds (at most 20 seconds).
            /// </summary>
            public void PumpUntil(Func<bool> condition)
            {
                var watch = Stopwatch.StartNew();
                while (!condition() && watch.Elapsed < TimeSpan.FromSeconds(20))
                {
                    Tuple<SendOrPostCallback, object> posted;
                    while (_posted.TryDequeue(out posted))
                    {
                        posted.Item1(posted.Item2);
                    }
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                Assert.True(condition());
            }
        }
    }

    /// <summary>
    /// The Pinpoint tests run its forms' message loop: alone, not beside other tests.
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class PinpointFormsCollection
    {
        public const string Name = "Pinpoint forms";
    }
}

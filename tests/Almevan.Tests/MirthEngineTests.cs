/*
 * Drives the program's WinForms dialogs end to end against the two Mirth connector types, each
 * test reading from an engine database that an Engine instance builds and fills. The dialogs
 * covered are the search-and-filter log selector, the diagram editor's import, the network
 * connection import and the connection editors. Engine adds a database connection and a data
 * access connection to the shared ApplicationContext settings, and the helpers look them up by
 * name, so an Engine must exist before any helper is called. Each helper watches the open forms
 * with a DialogWatcher and asserts that no unexpected dialog appeared. Its finally block disposes
 * the forms and restores the shared settings, the synchronization context and the reference
 * profile flag for the next test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Almevan.AssetManagement.Shared;
using Almevan.AssetManagement.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Xunit;
using ApplicationContext = Almevan.Shared.ApplicationContext;

namespace Almevan.Tests
{
    /// <summary>
    /// The Mirth Connect (Almevan.Connectors.Mirth) and Mirth Connect 3 (Almevan.Connectors.Mirth3) connectors on their engine's database: the plain
    /// stand-ins stubs/engines/mirth and stubs/engines/mirth3 on a PostgreSQL server of the test, loaded by their scripts
    /// with two channels (ADT in, ORU in), and reached through a database connection and a data access connection.
    /// </summary>
    public class MirthEngineTests
    {
        /// <summary>
        /// Three ADT messages, each an MSH and a PID segment joined by \r and ended by \r\r\n, with
        /// MSH-10 control IDs 1, 2 and 3. These are the values ReadMessages returns, and all their
        /// MSH-7 timestamps fall on the same day.
        /// </summary>
        private const string ADT =
            "MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240101120000||ADT^A01|1|P|2.5\rPID|1||1001||SMITH^JOHN||19700101|M\r\r\n" +
            "MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240101120100||ADT^A08|2|P|2.5\rPID|1||1002||DOE^JANE||19800101|F\r\r\n" +
            "MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240101120200||ADT^A03|3|P|2.5\rPID|1||1003||SMITH^ANNA||19900101|F\r\r\n";

        /// <summary>
        /// A single ORU message with control ID 4, loaded on the second channel, so it must not
        /// appear when only ADT in is chosen.
        /// </summary>
        private const string ORU =
            "MSH|^~\\&|LAB|HOSP|EMR|HOSP|20240101123000||ORU^R01|4|P|2.5\rPID|1||1001||SMITH^JOHN||19700101|M\r\r\n";

        /// <summary>
        /// The day the messages carry lists all three ADT control IDs, while a day a year earlier
        /// lists none, which shows that both the channel and the date range filter.
        /// </summary>
        [Fact]
        public void Mirth_SearchAndFilter_MessagesOfAChannelBetweenTwoDates_ListsTheChannelsMessagesOfThoseDatesOnly()
        {
            using (var engine = new Engine("Mirth Connect"))
            {
                // Only this first read rebuilds the connection through the editors; the second
                // read uses the one Engine put in the settings.
                Assert.Equal(new[] { "1", "2", "3" }, ReadMessages(engine.DataAccessConnection, selector => TickChannel(selector, "ADT in"), new DateTime(2024, 1, 1), madeInEditor: true));
                Assert.Empty(ReadMessages(engine.DataAccessConnection, selector => TickChannel(selector, "ADT in"), new DateTime(2023, 1, 1)));
            }
        }

        /// <summary>
        /// The same check for Mirth 3, whose configuration picks the channel in a combo box instead
        /// of ticking it in a grid.
        /// </summary>
        [Fact]
        public void Mirth3_SearchAndFilter_MessagesOfAChannelBetweenTwoDates_ListsTheChannelsMessagesOfThoseDatesOnly()
        {
            using (var engine = new Engine("Mirth Connect 3"))
            {
                Assert.Equal(new[] { "1", "2", "3" }, ReadMessages(engine.DataAccessConnection, selector => PickChannel(selector, "ADT in"), new DateTime(2024, 1, 1), madeInEditor: true));
                Assert.Empty(ReadMessages(engine.DataAccessConnection, selector => PickChannel(selector, "ADT in"), new DateTime(2023, 1, 1)));
            }
        }

        /// <summary>
        /// Both connector types must yield the identical diagram that AssertImportedDiagram
        /// describes.
        /// </summary>
        [Fact]
        public void Mirth_DiagramEditor_ImportFromInterfaceEngine_DrawsTheEngineTheChannelsSystemsAndTheirDataflows()
        {
            using (var engine = new Engine("Mirth Connect"))
            {
                AssertImportedDiagram(ImportDiagram(engine.DataAccessConnection));
            }
        }

        [Fact]
        public void Mirth3_DiagramEditor_ImportFromInterfaceEngine_DrawsTheEngineTheChannelsSystemsAndTheirDataflows()
        {
            using (var engine = new Engine("Mirth Connect 3"))
            {
                AssertImportedDiagram(ImportDiagram(engine.DataAccessConnection));
            }
        }

        [Fact]
        public void Mirth_NetworkConnections_ImportTheChannelsLlpListener_AddsItAsAConnectionToTheEngineHost()
        {
            using (var engine = new Engine("Mirth Connect"))
            {
                NetworkConnectionModel connection = ImportNetworkConnection(engine.DataAccessConnection, new[] { "ADT in", "ORU in" }, "ADT in");
                // Ip, Port and Timeout are joined into one string so a single assertion shows all
                // three when it fails; Mirth's listener carries a timeout of 5.
                Assert.Equal("localhost 6661 5", connection.Ip + " " + connection.Port + " " + connection.Timeout);
            }
        }

        [Fact]
        public void Mirth3_NetworkConnections_ImportTheChannelsMllpListener_AddsItAsAConnectionToTheEngineHost()
        {
            using (var engine = new Engine("Mirth Connect 3"))
            {
                NetworkConnectionModel connection = ImportNetworkConnection(engine.DataAccessConnection, new[] { "ADT in", "ORU in" }, "ADT in");
                // For Mirth 3 the same ADT in listener comes back with a timeout of 0.
                Assert.Equal("localhost 6661 0", connection.Ip + " " + connection.Port + " " + connection.Timeout);
            }
        }

        [Fact]
        public void Mirth3_NetworkConnections_ImportAChannelNamedWithAnAccent_ListsItUnderItsName()
        {
            // The second channel is loaded under the accented name instead of ORU in, keeping ORU
            // in's listener port 6663.
            using (var engine = new Engine("Mirth Connect 3", "Résultats in"))
            {
                NetworkConnectionModel connection = ImportNetworkConnection(engine.DataAccessConnection, new[] { "ADT in", "Résultats in" }, "Résultats in");
                Assert.Equal("localhost 6663 0", connection.Ip + " " + connection.Port + " " + connection.Timeout);
            }
        }

        /// <summary>
        /// Makes two data access connections through the editors on one database and checks that
        /// the editor's database box follows whichever connection is shown.
        /// </summary>
        [Fact]
        public void Mirth_EditConnections_CustomConnectionAfterMirthsOwn_ListsItsDatabaseAndKeepsTheOneChosen()
        {
            using (var database = new PostgreSqlServer())
            {
                // Called here because this test has no Engine, whose constructor otherwise
                // initializes the application before forms are made.
                Almevan.Shared.UI.Util.ApplicationInitializer.Initialize();
                var form = new Form();
                try
                {
                    var presenter = new LogFilterSelectorControlPresenter();
                    form.Controls.Add(new LogFilterSelectorControl(presenter) { SaveResultVisible = true, Dock = DockStyle.Fill });
                    form.Show();
                    // The predicate names the forms this flow is expected to open; the texts of
                    // any other dialog end up in watcher.Closed, which is asserted empty below.
                    using (var watcher = new DialogWatcher(f => f == form || f is HL7ReferenceSelector || f is DataAccessConnectionEditor || f is DatabaseConnectionEditor))
                    {
                        // Mirth's connection with its database made through Mirth's own Connections link, then New, Custom: that database chosen.
                        PinpointTests.OpenLog(presenter, form, PinpointTests.CreateSelection(), selector =>
                        {
                            DialogWatcher.Descendants(selector).OfType<RadioButton>().Single(radio => radio.Text == "Database").PerformClick();
                            PinpointTests.MakeConnections(selector, "Mirth made", "Mirth Connect", new DatabaseConnection(null, DatabaseType.PostgreSQL, database.ConnectionString), editor =>
                            {
                                // Another database made through Mirth's own Connections link: Mirth's box shows the one the connection now holds.
                                PinpointTests.MakeDatabaseConnection(editor, new DatabaseConnection(null, DatabaseType.PostgreSQL, database.ConnectionString));
                                // The database connection made through the editor just now is the
                                // last one in the settings.
                                string mirthDatabase = ApplicationContext.Instance.CommonSettings.DatabaseConnections.Last().Name;
                                Assert.Equal(mirthDatabase, DialogWatcher.Descendants(editor).OfType<ComboBox>().Single(combo => combo.Name == "cbxDatabaseConnection" && combo.Visible).Text);
                                DialogSteps.Click(editor, "btnNew");
                                DialogSteps.Type(editor, "txtName", "Custom made");
                                ComboBox databases = DialogWatcher.Descendants(editor).OfType<ComboBox>().Single(combo => combo.Name == "cbxDatabaseConnection" && combo.Visible);
                                // FindIndex gives -1 if no item carries that name, which would
                                // leave the box with no choice.
                                databases.SelectedIndex = databases.Items.Cast<DatabaseConnection>().ToList().FindIndex(connection => connection.Name == mirthDatabase);
                                // Mirth's connection shown, then the Custom one again: its box shows the database it holds.
                                CxGridView grid = DialogSteps.Get<CxGridView>(editor, "grdDataAccessConnection");
                                // Moving the current row away from the Custom connection and back
                                // makes the editor load that connection's values into the box
                                // again.
                                grid.CurrentRow = grid.Rows.First();
                                grid.CurrentRow = grid.Rows.Last();
                                Assert.Equal(mirthDatabase, databases.Text);
                                // Another database made through the Custom's Connections link: the box shows the one it now holds.
                                PinpointTests.MakeDatabaseConnection(editor, new DatabaseConnection(null, DatabaseType.PostgreSQL, database.ConnectionString));
                                Assert.Equal(ApplicationContext.Instance.CommonSettings.DatabaseConnections.Last().Name, databases.Text);
                                // Mirth's database is chosen again, so both connections end up on
                                // the same database, which the assertions after the dialog
                                // compare.
                                databases.SelectedIndex = databases.Items.Cast<DatabaseConnection>().ToList().FindIndex(connection => connection.Name == mirthDatabase);
                            });
                        });
                        Assert.True(watcher.Closed.Count == 0, string.Join(" | ", watcher.Closed));
                    }
                    // NotNull first, so two missing values cannot pass the equality check that
                    // follows.
                    Assert.NotNull(ApplicationContext.Instance.CommonSettings.GetDataAccessConnectionByName("Mirth made").GetParameterValue("DatabaseConnectionName"));
                    Assert.Equal(ApplicationContext.Instance.CommonSettings.GetDataAccessConnectionByName("Mirth made").GetParameterValue("DatabaseConnectionName"),
                        ApplicationContext.Instance.CommonSettings.GetDataAccessConnectionByName("Custom made").GetParameterValue("DatabaseConnectionName"));
                }
                finally
                {
                    // HL7ReferenceSelector dialogs can outlive the form; disposing them stops
                    // later searches of Application.OpenForms from finding stale ones.
                    Application.OpenForms.OfType<HL7ReferenceSelector>().ToList().ForEach(dialog => dialog.Dispose());
                    form.Dispose();
                    // Database connections made through the editors here get default names
                    // starting with this text, so they are removed by that prefix.
                    ApplicationContext.Instance.CommonSettings.DatabaseConnections.RemoveAll(connection => connection.Name.StartsWith("New Database Connection Name"));
                    PinpointTests.RemoveConnections("Custom made");
                    PinpointTests.RemoveConnections("Mirth made");
                }
            }
        }

        #region Jobs

        /// <summary>
        /// Search and filter's File > Open: Database, the engine's data access connection, the channel chosen in the
        /// connector's configuration, messages received on the day given; returns the MSH-10 of the messages listed (or,
        /// given the start of the text of a dialog the reading shows instead, the texts of the dialogs shown up to it).
        /// Made in the editor: the connection is taken out of the settings and made again in the log selector's editors with
        /// its values, on a new database connection with its database connection's values (the settings put back after); a
        /// folder parameter given as browsed is chosen with the editor's Browse button instead of typed (its box then shows it).
        /// </summary>
        internal static string[] ReadMessages(DataAccessConnection dataAccessConnection, Action<LogReferenceSelectorControl> chooseChannel, DateTime day, string dialog = null, bool madeInEditor = false, string browsed = null)
        {
            // Looked up before the data access connection is removed, because rebuilding it
            // through the editors needs this database connection's values.
            DatabaseConnection databaseConnection = ApplicationContext.Instance.CommonSettings.GetDatabaseConnectionByName(dataAccessConnection.GetParameterValue("DatabaseConnectionName"));
            if (madeInEditor)
            {
                // Taken out of the settings so the editor can make a connection under the same
                // name without a clash.
                ApplicationContext.Instance.CommonSettings.DataAccessConnections.Remove(dataAccessConnection);
            }
            // The current context is kept so the finally block can put it back after the pumped
            // one has been used.
            SynchronizationContext previousContext = SynchronizationContext.Current;
            // Continuations posted to this context run only while PumpUntil pumps it, so the waits
            // below decide when the selector's background work completes.
            var context = new PinpointTests.PumpedSynchronizationContext();
            var form = new Form();
            // The log is read without a reference profile: another class may have left one chosen in the settings.
            bool useReferenceSpecification = Almevan.Shared.HL7.UI.Presentation.Context.Instance.UseReferenceSpecification;
            Almevan.Shared.HL7.UI.Presentation.Context.Instance.UseReferenceSpecification = false;
            try
            {
                var presenter = new LogFilterSelectorControlPresenter();
                form.Controls.Add(new LogFilterSelectorControl(presenter) { SaveResultVisible = true, Dock = DockStyle.Fill });
                form.Show();
                // With AutoInstall off, creating controls does not install a
                // WindowsFormsSynchronizationContext over the pumped one; it is switched back on
                // in finally.
                WindowsFormsSynchronizationContext.AutoInstall = false;
                SynchronizationContext.SetSynchronizationContext(context);
                LogFilterSelectionModel shown = null;
                // The presenter raises FilterSelection_Changed once the log has been read, so
                // shown stays null until then.
                presenter.FilterSelection_Changed += (sender, e) => shown = e.LogFilterSelection;

                // The folder browser runs as a CommonDialog+DialogForm, which is accepted only
                // when a parameter is to be browsed.
                using (var watcher = new DialogWatcher(f => f == form || f is HL7ReferenceSelector || f is DataAccessConnectionEditor || f is DatabaseConnectionEditor || (browsed != null && f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm")))
                {
                    PinpointTests.OpenLog(presenter, form, PinpointTests.CreateSelection(), selector =>
                    {
                        DialogWatcher.Descendants(selector).OfType<RadioButton>().Single(radio => radio.Text == "Database").PerformClick();
                        if (madeInEditor)
                        {
                            // Each parameter except DatabaseConnectionName, which MakeConnections
                            // sets from the database connection, is entered into the editor's
                            // "txt" plus parameter name box.
                            PinpointTests.MakeConnections(selector, dataAccessConnection.Name, dataAccessConnection.Type, databaseConnection, editor =>
                                dataAccessConnection.Parameters.Where(parameter => parameter.Name != "DatabaseConnectionName").ToList().ForEach(parameter =>
                                {
                                    if (parameter.Name != browsed)
                                    {
                                        DialogSteps.Type(editor, "txt" + parameter.Name, parameter.Value);
                                        return;
                                    }
                                    // The path is made absolute because that is what the folder
                                    // dialog answers and what the box must show.
                                    string folder = Path.GetFullPath(parameter.Value);
                                    // A different value is typed first, so the final assertion
                                    // proves that Browse replaced the text.
                                    DialogSteps.Type(editor, "txt" + parameter.Name, folder + "-typed");
                                    int ticks = 0;
                                    using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
                                    {
                                        // PerformClick blocks while the folder dialog is modal, so
                                        // a timer firing every 200 ms answers it, counting its
                                        // attempts in ticks.
                                        timer.Tick += (sender, e) => XmlSearchAndFilterTests.AnswerFolderDialog(folder, ref ticks);
                                        timer.Start();
                                        DialogSteps.Get<System.Windows.Forms.Button>(editor, "btnBrowse").PerformClick();
                                    }
                                    Assert.Equal(folder, DialogSteps.Get<Control>(editor, "txt" + parameter.Name).Text);
                                }));
                        }
                        // The connection box is the first combo box on the selector that holds
                        // DataAccessConnection items.
                        ComboBox connections = DialogWatcher.Descendants(selector).OfType<ComboBox>().First(combo => combo.Items.OfType<DataAccessConnection>().Any());
                        connections.SelectedItem = connections.Items.OfType<DataAccessConnection>().Single(connection => connection.Name == dataAccessConnection.Name);
                        // Setting SelectedItem in code does not raise SelectionChangeCommitted,
                        // which only a user's choice raises. Invoking the protected
                        // OnSelectionChangeCommitted by reflection makes the selector load that
                        // connection's configuration as it would for a click.
                        typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(connections, new object[] { EventArgs.Empty });
                        chooseChannel(selector);
                        DialogWatcher.Descendants(selector).OfType<DateTimePicker>().Single(picker => picker.Name == "datStartDate").Value = day;
                        // The end is a day later less one second, so the window covers the whole
                        // day from midnight to 23:59:59.
                        DialogWatcher.Descendants(selector).OfType<DateTimePicker>().Single(picker => picker.Name == "datEndDate").Value = day.AddDays(1).AddSeconds(-1);
                        // A configuration that loads its channels for more than 250 ms shows the wait icon, a dialog on its own
                        // thread that under Mono disables the selector until it closes itself: Next is waited for, as a user does
                        // (or the dialog given, when the configuration cannot be read).
                        context.PumpUntil(() => selector.NextEnabled || watcher.Closed.Any(text => dialog != null && text.StartsWith(dialog)));
                    });
                    // With no dialog expected, any closed dialog ends the wait so the assertion
                    // below reports it instead of the wait running on; with one expected, only
                    // that dialog's text ends it.
                    context.PumpUntil(() => shown != null || watcher.Closed.Any(text => dialog == null || text.StartsWith(dialog)));
                    if (dialog != null)
                    {
                        // When a dialog is expected, the texts of the dialogs shown up to it are
                        // returned in place of message IDs.
                        return watcher.Closed.ToArray();
                    }
                    Assert.True(watcher.Closed.Count == 0, string.Join(" | ", watcher.Closed));
                }
                // MSH is the first segment, and splitting it on '|' puts "MSH" at index 0 and
                // MSH-2 at index 1, so index 9 is MSH-10. For the first ADT message that gives
                // "1".
                return shown.LogDataOrder.SelectedMessages.Select(message => HL7MessageWriter.WriteHL7Message(message).Split('\r')[0].Split('|')[9]).ToArray();
            }
            finally
            {
                Application.OpenForms.OfType<HL7ReferenceSelector>().ToList().ForEach(dialog => dialog.Dispose());
                form.Dispose();
                // The reference profile flag, the AutoInstall setting and the synchronization
                // context are restored even when an assertion has thrown.
                Almevan.Shared.HL7.UI.Presentation.Context.Instance.UseReferenceSpecification = useReferenceSpecification;
                WindowsFormsSynchronizationContext.AutoInstall = true;
                SynchronizationContext.SetSynchronizationContext(previousContext);
                if (madeInEditor)
                {
                    PinpointTests.RemoveConnections(dataAccessConnection.Name);
                    // The database connection is put back only if it exists and the settings no
                    // longer hold it; Except keeps a second copy from being added.
                    ApplicationContext.Instance.CommonSettings.DatabaseConnections.AddRange(new[] { databaseConnection }.Where(connection => connection != null).Except(ApplicationContext.Instance.CommonSettings.DatabaseConnections));
                    // Put back so Engine.Dispose and later calls still find the connection in the
                    // settings.
                    ApplicationContext.Instance.CommonSettings.DataAccessConnections.Add(dataAccessConnection);
                }
            }
        }

        /// <summary>
        /// Mirth's configuration: the channel ticked in its channel list.
        /// </summary>
        private static void TickChannel(Control selector, string name)
        {
            CxGridView channels = DialogWatcher.Descendants(selector).OfType<CxGridView>().Single(grid => grid.Name == "grdChannel");
            // Unticked first: a channel ticked when the selector opened again is ticked anew, as a user's click does.
            channels.Rows.Single(row => (string)row.Cells["Name"].Value == name).Cells["Selected"].Value = false;
            channels.Rows.Single(row => (string)row.Cells["Name"].Value == name).Cells["Selected"].Value = true;
        }

        /// <summary>
        /// Mirth 3's configuration: the channel picked in its channel list.
        /// </summary>
        private static void PickChannel(Control selector, string name)
        {
            // Single fails if the selector shows no channel box or more than one.
            ComboBox channels = DialogWatcher.Descendants(selector).OfType<ComboBox>().Single(combo => combo.Name == "cbxChannel");
            // Items are matched by the text the box displays, so the channel's display name must
            // match exactly one entry.
            channels.SelectedIndex = Enumerable.Range(0, channels.Items.Count).Single(index => channels.GetItemText(channels.Items[index]) == name);
        }

        /// <summary>
        /// The diagram editor's Diagram > Import Diagram...: from interface engine, the engine's data access connection,
        /// OK, then Import in the selection of what to import; returns the diagram drawn (after the next steps given,
        /// taken in the editor while it is open).
        /// </summary>
        internal static DiagramModel ImportDiagram(DataAccessConnection dataAccessConnection, Action<DiagramControl, DialogWatcher> then = null)
        {
            // The owner form is shown first so the diagram editor has a visible parent to open
            // from.
            var owner = new Form();
            owner.Show();
            try
            {
                using (var watcher = new DialogWatcher(f => f == owner || f is GenericDialog || f is ImportInterfaceEngineSelector || f is ImportDiagramSelector || f is ExportInterfaceSelector))
                {
                    Almevan.AssetManagement.Shared.NavigationManager.Instance.ShowDiagramEditor(owner);
                    // Last is the editor just opened, in case another GenericDialog is still open.
                    GenericDialog editor = Application.OpenForms.OfType<GenericDialog>().Last();
                    MenuStrip menu = DialogWatcher.Descendants(editor).OfType<MenuStrip>().Single();
                    DialogWatcher.MenuItems(menu.Items).Single(item => item.Name == "mnuImportDiagram").PerformClick();

                    ImportInterfaceEngineSelector selector = WaitForForm<ImportInterfaceEngineSelector>(watcher);
                    DialogWatcher.Descendants(selector).OfType<RadioButton>().Single(radio => radio.Text == "From interface engine").PerformClick();
                    ComboBox connections = DialogWatcher.Descendants(selector).OfType<ComboBox>().Single();
                    connections.SelectedItem = connections.Items.OfType<DataAccessConnection>().Single(connection => connection.Name == dataAccessConnection.Name);
                    // OK closes the first selector, and the selection of what to import opens
                    // next, which WaitForForm waits for.
                    DialogWatcher.Descendants(selector).OfType<System.Windows.Forms.Button>().Single(button => button.Text == "OK").PerformClick();

                    ImportDiagramSelector selection = WaitForForm<ImportDiagramSelector>(watcher);
                    DialogWatcher.Descendants(selection).OfType<System.Windows.Forms.Button>().Single(button => button.Text == "Import").PerformClick();
                    // DoEvents runs the pending window messages so the import has drawn the
                    // diagram before it is checked.
                    Application.DoEvents();
                    Assert.True(watcher.Closed.Count == 0, string.Join(" | ", watcher.Closed));
                    DiagramControl diagramControl = DialogWatcher.Descendants(editor).OfType<DiagramControl>().Single();
                    // The extra steps run while the editor is still open, before the finally block
                    // disposes it.
                    then?.Invoke(diagramControl, watcher);
                    return diagramControl.Diagram;
                }
            }
            finally
            {
                // Every dialog this import can open is disposed, whether or not the steps
                // finished, leaving only the owner to dispose next.
                Application.OpenForms.Cast<Form>().Where(f => f != owner && (f is GenericDialog || f is ImportInterfaceEngineSelector || f is ImportDiagramSelector || f is ExportInterfaceSelector)).ToList().ForEach(f => f.Dispose());
                owner.Dispose();
            }
        }

        /// <summary>
        /// The engine, one system per channel's source and destination, one dataflow per channel from its source through
        /// the engine to its destination.
        /// </summary>
        private static void AssertImportedDiagram(DiagramModel diagram)
        {
            // Names are sorted so the order in which the import adds items does not matter: the
            // engine plus one source and one destination per channel, five items in all.
            Assert.Equal(new[] { "Destination Name: ADT in, Destination 1", "Destination Name: ORU in, Destination 1", "Mirth engine", "Source Name: ADT in", "Source Name: ORU in" },
                diagram.RootItem.Items.Select(item => item.Name).OrderBy(name => name).ToArray());
            // Each dataflow has two segments, source to engine and engine to destination. The text
            // takes both ends of the first segment and the end of the second, resolved to item
            // names and sorted.
            Assert.Equal(new[] { "ADT in to 1: Source Name: ADT in > Mirth engine > Destination Name: ADT in, Destination 1", "ORU in to 1: Source Name: ORU in > Mirth engine > Destination Name: ORU in, Destination 1" },
                diagram.Dataflows.Select(dataflow => dataflow.Name + ": " + string.Join(" > ", new[] { dataflow.Segments[0].Item1.Id, dataflow.Segments[0].Item2.Id, dataflow.Segments[1].Item2.Id }.Select(id => diagram.GetDiagramItem(id).Name)))
                    .OrderBy(text => text).ToArray());
        }

        /// <summary>
        /// The Network Connections editor's Import Network Connections: the engine's data access connection, the
        /// connections it offers (by name, as listed), the one of the channel ticked, Import; returns the connection the
        /// editor lists for it.
        /// </summary>
        internal static NetworkConnectionModel ImportNetworkConnection(DataAccessConnection dataAccessConnection, string[] listed, string channel)
        {
            var owner = new Form();
            owner.Show();
            try
            {
                using (var watcher = new DialogWatcher(f => f == owner || f is NetworkConnectionEditor || f is ImportNetworkConnection))
                {
                    // Passing null opens the editor without a preset connection; the editor is
                    // then found through WaitForForm.
                    Almevan.Shared.UI.NavigationManager.Instance.ShowNetworkConnectionEditor(owner, null);
                    NetworkConnectionEditor editor = WaitForForm<NetworkConnectionEditor>(watcher);
                    CxGridView editorConnections = DialogWatcher.Descendants(editor).OfType<CxGridView>().Single();
                    // OnImportClick is non-public, so it is invoked by reflection with the grid
                    // itself as sender, as its Import button would.
                    typeof(CxGridView).GetMethod("OnImportClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editorConnections, new object[] { editorConnections, EventArgs.Empty });

                    ImportNetworkConnection import = WaitForForm<ImportNetworkConnection>(watcher);
                    ComboBox connections = DialogWatcher.Descendants(import).OfType<ComboBox>().Single();
                    connections.SelectedItem = connections.Items.OfType<DataAccessConnection>().Single(connection => connection.Name == dataAccessConnection.Name);
                    CxGridView listeners = DialogWatcher.Descendants(import).OfType<CxGridView>().Single();
                    // The listeners' names are sorted before comparing, so callers pass listed in
                    // sorted order.
                    Assert.Equal(listed, listeners.Rows.Select(row => (string)row.Cells["Name"].Value).OrderBy(name => name).ToArray());
                    // Ticking Enabled on the channel's row chooses that listener alone for the
                    // import.
                    listeners.Rows.Single(row => (string)row.Cells["Name"].Value == channel).Cells["Enabled"].Value = true;
                    DialogWatcher.Descendants(import).OfType<System.Windows.Forms.Button>().Single(button => button.Text == "Import").PerformClick();
                    Application.DoEvents();

                    Assert.True(watcher.Closed.Count == 0, string.Join(" | ", watcher.Closed));
                    // Assert.Single fails when no connection, or more than one, carries import
                    // information, and otherwise returns it.
                    return Assert.Single(editor.NetworkConnectionEditorModel.Connections.Where(connection => connection.ContainsImportInformation));
                }
            }
            finally
            {
                Application.OpenForms.Cast<Form>().Where(f => f is NetworkConnectionEditor || f is ImportNetworkConnection).ToList().ForEach(f => f.Dispose());
                owner.Dispose();
            }
        }

        /// <summary>
        /// Waits for a dialog to open and register with its presenter (which it does when the program is idle).
        /// </summary>
        internal static T WaitForForm<T>(DialogWatcher watcher) where T : Form
        {
            var watch = Stopwatch.StartNew();
            T form;
            // Polls every 20 ms for up to 20 seconds, running DoEvents so a dialog opened
            // asynchronously gets created; LastOrDefault takes the most recent one.
            while ((form = Application.OpenForms.OfType<T>().LastOrDefault()) == null && watch.Elapsed < TimeSpan.FromSeconds(20))
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // On a timeout, the message lists the dialogs that appeared instead.
            Assert.True(form != null, typeof(T).Name + " not shown: " + string.Join(" | ", watcher.Closed));
            // Raising Idle here lets the form register with its presenter before it is returned,
            // instead of at the next idle moment.
            Application.RaiseIdle(EventArgs.Empty);
            return form;
        }

        #endregion

        /// <summary>
        /// The engine's database, made by the stand-in's schema.sql and loaded by its load-log.sh with the channels ADT in
        /// (listener 6661) and ORU in (listener 6663; Mirth 3: the name given); a database connection to it and a data access connection "Mirth
        /// engine" of the connector's type in the common settings, as their editors keep them (not saved).
        /// </summary>
        private sealed class Engine : IDisposable
        {
            /// <summary>
            /// Each Engine owns its own database server, released in Dispose.
            /// </summary>
            private readonly PostgreSqlServer _database = new PostgreSqlServer();
            /// <summary>
            /// Holds the message files handed to the load script; it is deleted with everything in
            /// it in Dispose.
            /// </summary>
            private readonly string _folder = Path.Combine(Path.GetTempPath(), "mirth-" + Guid.NewGuid().ToString("N"));
            private readonly DatabaseConnection _databaseConnection;

            public Engine(string type, string oruChannel = "ORU in")
            {
                bool mirth3 = type == "Mirth Connect 3";
                // The stubs folder is found three levels above the test assembly's folder.
                string stubs = Path.Combine(Path.GetDirectoryName(typeof(MirthEngineTests).Assembly.Location), "..", "..", "..", "stubs", "engines", mirth3 ? "mirth3" : "mirth");
                Directory.CreateDirectory(_folder);
                File.WriteAllText(Path.Combine(_folder, "adt.hl7"), ADT);
                File.WriteAllText(Path.Combine(_folder, "oru.hl7"), ORU);
                // The schema runs before the loads, which insert into its tables.
                _database.Run(File.ReadAllText(Path.Combine(stubs, "schema.sql")));
                if (mirth3)
                {
                    // Mirth 3's load script takes an extra argument, "1" or "2", right after the
                    // message file, which Mirth's script does not.
                    _database.RunScript(Path.Combine(stubs, "load-log.sh"), Path.Combine(_folder, "adt.hl7"), "1", "5b4ad1e6-6c8c-4b0e-9d0e-000000000001", "ADT in", "6661", "localhost", "6662");
                    // Only Mirth 3 takes the second channel's name from oruChannel; for Mirth it
                    // stays ORU in.
                    _database.RunScript(Path.Combine(stubs, "load-log.sh"), Path.Combine(_folder, "oru.hl7"), "2", "5b4ad1e6-6c8c-4b0e-9d0e-000000000002", oruChannel, "6663", "localhost", "6664");
                }
                else
                {
                    _database.RunScript(Path.Combine(stubs, "load-log.sh"), Path.Combine(_folder, "adt.hl7"), "5b4ad1e6-6c8c-4b0e-9d0e-000000000001", "ADT in", "6661", "localhost", "6662");
                    _database.RunScript(Path.Combine(stubs, "load-log.sh"), Path.Combine(_folder, "oru.hl7"), "5b4ad1e6-6c8c-4b0e-9d0e-000000000002", "ORU in", "6663", "localhost", "6664");
                }

                Almevan.Shared.UI.Util.ApplicationInitializer.Initialize();
                // A unique name keeps the database connections of Engines from different tests
                // apart in the shared settings.
                _databaseConnection = new DatabaseConnection("mirth " + Guid.NewGuid().ToString("N"), DatabaseType.PostgreSQL, _database.ConnectionString);
                ApplicationContext.Instance.CommonSettings.DatabaseConnections.Add(_databaseConnection);
                DataAccessConnection = new DataAccessConnection("Mirth engine", type);
                // The data access connection reaches its database only through this parameter,
                // which names the database connection added above.
                DataAccessConnection.SetParameterValue("DatabaseConnectionName", _databaseConnection.Name, true, false);
                ApplicationContext.Instance.CommonSettings.DataAccessConnections.Add(DataAccessConnection);
            }

            public DataAccessConnection DataAccessConnection { get; }

            public void Dispose()
            {
                // Both connections leave the shared settings before the database stops and the
                // message folder is deleted.
                ApplicationContext.Instance.CommonSettings.DatabaseConnections.Remove(_databaseConnection);
                ApplicationContext.Instance.CommonSettings.DataAccessConnections.Remove(DataAccessConnection);
                _database.Dispose();
                Directory.Delete(_folder, true);
            }
        }
    }
}

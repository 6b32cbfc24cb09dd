/*
 * Runs the Iguana connector against a local Python HTTP server, started for each test by the
 * Engine class. It reuses the MirthEngineTests helpers for search and filter, diagram import and
 * export, and network connection import through a DataAccessConnection of type Iguana. Engine
 * loads the messages it is given, by default the three of ADT, into a channel named ADT in, and
 * starts the server on a free port. It registers the connection in CommonSettings, and its Dispose
 * undoes all of this, so each test wraps it in using. PickChannel is passed to the helpers to
 * select the channel in the connector's grid.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Almevan.AssetManagement.Shared;
using Almevan.Connectors.Iguana.UI.Presentation;
using Almevan.Connectors.Iguana.UI.Presentation.Util;
using Almevan.Shared.UI;
using Almevan.Shared;
using Almevan.AssetManagement.Shared.Presentation;
using Almevan.Shared.UI.Presentation;
using Xunit;
using ApplicationContext = Almevan.Shared.ApplicationContext;

namespace Almevan.Tests
{
    /// <summary>
    /// The Iguana connector (Almevan.Connectors.Iguana) on its engine's HTTP API: the plain stand-in stubs/engines/iguana on a free
    /// localhost port, loaded by its --load with a channel "ADT in" of three messages, reached through a data access
    /// connection of type "Iguana".
    /// </summary>
    public class IguanaEngineTests
    {
        /// <summary>
        /// Three messages with control ids 1, 2 and 3, which the search tests expect back. Each is
        /// an MSH and a PID segment joined by \r.
        /// </summary>
        private const string ADT =
            "MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240101120000||ADT^A01|1|P|2.5\rPID|1||1001||SMITH^JOHN||19700101|M\r" +
            "MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240101120100||ADT^A08|2|P|2.5\rPID|1||1002||DOE^JANE||19800101|F\r" +
            "MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240101120200||ADT^A03|3|P|2.5\rPID|1||1003||SMITH^ANNA||19900101|F\r";

        [Fact]
        public void Iguana_SearchAndFilter_MessagesOfAChannelBetweenTwoDates_ListsTheChannelsMessagesOfThoseDatesOnly()
        {
            using (var engine = new Engine())
            {
                // Searching with today lists the three loaded messages. Searching with two days
                // earlier lists none, so the dates given limit what is read.
                Assert.Equal(new[] { "1", "2", "3" }, MirthEngineTests.ReadMessages(engine.DataAccessConnection, selector => PickChannel(selector, "ADT in"), DateTime.Today, madeInEditor: true));
                Assert.Empty(MirthEngineTests.ReadMessages(engine.DataAccessConnection, selector => PickChannel(selector, "ADT in"), DateTime.Today.AddDays(-2)));
            }
        }

        [Fact]
        public void Iguana_SearchAndFilter_OnAMachineWritingDatesWithDots_ListsTheChannelsMessagesOfThatDay()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // Both the current and the default thread culture are set to de-DE, whose dates are
            // written with dots, so threads started during the search format dates the same way.
            // The finally block restores them.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                using (var engine = new Engine())
                {
                    Assert.Equal(new[] { "1", "2", "3" }, MirthEngineTests.ReadMessages(engine.DataAccessConnection, selector => PickChannel(selector, "ADT in"), DateTime.Today));
                }
            }
            finally
            {
                CultureInfo.DefaultThreadCurrentCulture = null;
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void Iguana_SearchAndFilter_WrongPassword_ReadingTheMessagesGivesTheServersUnauthorizedAnswer()
        {
            using (var engine = new Engine())
            {
                // The channel list cannot be read either (no channel to pick: the messages of all channels are asked).
                engine.DataAccessConnection.SetParameterValue("Password", "wrong", true, false);
                string[] dialogs = MirthEngineTests.ReadMessages(engine.DataAccessConnection, selector => { }, DateTime.Today, "Loading Error: ");
                // The first dialog is the channel list failure, and the last one carries the
                // server's 401 answer.
                Assert.StartsWith("Connection Manager Error: An unexpected error occurred while retrieving the list of available channels.", dialogs[0]);
                Assert.StartsWith("Loading Error: The remote server returned an error: (401) Unauthorized.", dialogs.Last());
            }
        }

        [Fact]
        public void Iguana_DiagramEditor_ImportFromInterfaceEngine_DrawsTheEngineTheChannelsSystemsAndTheirDataflows()
        {
            using (var engine = new Engine())
            {
                DiagramModel diagram = MirthEngineTests.ImportDiagram(engine.DataAccessConnection);
                Assert.Single(diagram.Dataflows);
                // The import yields one dataflow and three items: the engine, and a source and a
                // destination named after the channel. The names are sorted, so their order in the
                // diagram does not matter.
                Assert.Equal(new[] { "Destination Name: ADT in", "Iguana engine", "Source Name: ADT in" }, diagram.RootItem.Items.Select(item => item.Name).OrderBy(name => name).ToArray());
            }
        }

        [Fact]
        public void Iguana_NetworkConnections_ImportTheChannelsLlpListener_AddsItAsAConnectionToTheEngineHost()
        {
            using (var engine = new Engine())
            {
                NetworkConnectionModel connection = MirthEngineTests.ImportNetworkConnection(engine.DataAccessConnection, new[] { "ADT in" }, "ADT in");
                // The listener is found on localhost at 6661, the port given to --load for the
                // channel.
                Assert.Equal("localhost 6661", connection.Ip + " " + connection.Port);
            }
        }

        [Fact]
        public void Iguana_DiagramEditor_ExportADataflowToAnEngine_CreatesItsChannelThereFromTheDataflowsEnds()
        {
            // The target is created with no log, so it starts without channels, and the one
            // channel found later must be the exported one.
            using (var source = new Engine())
            using (var target = new Engine("Iguana test engine", null))
            {
                MirthEngineTests.ImportDiagram(source.DataAccessConnection, (diagram, watcher) =>
                {
                    // The imported dataflow selected and right-clicked: Export Dataflow > Iguana..., the other engine chosen, Export.
                    diagram.SetSelectedDataflow(diagram.Diagram.Dataflows.Single(dataflow => dataflow.Name == "ADT in"));
                    // The right-click handler and ctxMenu are private, so the handler is invoked
                    // by reflection with null arguments, and the menu it fills is read from the
                    // field.
                    typeof(DiagramControl).GetMethod("panDiagramCanvas_Dataflow_RightClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(diagram, new object[] { null, new ObjectEventArgs(null) });
                    var menu = (ContextMenuStrip)typeof(DiagramControl).GetField("ctxMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(diagram);
                    DialogWatcher.MenuItems(menu.Items).Single(item => item.Text == "Iguana...").PerformClick();
                    menu.Close();

                    ExportInterfaceSelector selector = MirthEngineTests.WaitForForm<ExportInterfaceSelector>(watcher);
                    ComboBox connections = DialogWatcher.Descendants(selector).OfType<ComboBox>().Single(combo => combo.Name == "cbxDataAccessConnection");
                    connections.SelectedItem = connections.Items.OfType<DataAccessConnection>().Single(connection => connection.Name == target.DataAccessConnection.Name);
                    DialogWatcher.Descendants(selector).OfType<System.Windows.Forms.Button>().Single(button => button.Name == "btnExport").PerformClick();
                    Application.DoEvents();
                    // Any dialog closed during the export fails the test, and their texts are
                    // joined into the failure message.
                    Assert.True(watcher.Closed.Count == 0, string.Join(" | ", watcher.Closed));
                });

                // The engine lists the channel, from an LLP listener on the source's port to a translator.
                ChannelDefinition channel = Assert.Single(IguanaApiUtil.GetDashboardData(target.Url, "admin", "password").Channels);
                Assert.Equal("ADT in: LLPListener > ToTranslator", channel.Name + ": " + channel.Source.Name + " > " + channel.Destination.Name);
                // The port is read from the source end point of the new channel's status.
                Assert.Equal("6661", IguanaApiUtil.GetChannelStatusData(target.Url, "admin", "password", channel.Guid).SourceEndPointStatus.GetProperty(ChannelStatusPropertyType.Port));
            }
        }

        /// <summary>
        /// Iguana's configuration: the channel selected in its channel list (read from the engine's dashboard).
        /// </summary>
        private static void PickChannel(System.Windows.Forms.Control selector, string name)
        {
            CxGridView channels = DialogWatcher.Descendants(selector).OfType<CxGridView>().Single(grid => grid.Name == "grdChannel");
            // The row whose Name cell equals the channel name becomes the current row. Single
            // fails if no row or several rows match.
            channels.CurrentRow = channels.Rows.Single(row => (string)row.Cells["Name"].Value == name);
        }

        /// <summary>
        /// The stand-in on a free port with its state file in a folder of the test, and a data access connection
        /// "Iguana engine" to it in the common settings (not saved).
        /// </summary>
        private sealed class Engine : IDisposable
        {
            /// <summary>
            /// Each engine has its own temporary folder for state.json and the log, and Dispose
            /// deletes it.
            /// </summary>
            private readonly string _folder = Path.Combine(Path.GetTempPath(), "iguana-" + Guid.NewGuid().ToString("N"));
            private readonly Process _process;

            public Engine(string name = "Iguana engine", string log = ADT)
            {
                // The script's path is built from the test assembly's directory, three folders up,
                // then stubs/engines/iguana.
                string standIn = Path.Combine(Path.GetDirectoryName(typeof(IguanaEngineTests).Assembly.Location), "..", "..", "..", "stubs", "engines", "iguana", "iguana_standin.py");
                string state = Path.Combine(_folder, "state.json");
                Directory.CreateDirectory(_folder);
                if (log != null)
                {
                    File.WriteAllText(Path.Combine(_folder, "adt.hl7"), log);
                    // The script is run once with --load to write the channel and its messages
                    // into state.json. WaitForExit makes that state complete before the server
                    // reads it.
                    Process.Start(new ProcessStartInfo("python3", string.Format("\"{0}\" --load \"{1}\" \"ADT in\" \"{2}\" 6661", standIn, state, Path.Combine(_folder, "adt.hl7"))) { UseShellExecute = false }).WaitForExit();
                }
                // A listener on port 0 gets a free port from the system. It is stopped at once so
                // the server can bind that port.
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                _process = Process.Start(new ProcessStartInfo("python3", string.Format("\"{0}\" {1} \"{2}\"", standIn, port, state)) { UseShellExecute = false, RedirectStandardOutput = true });
                // Reading one line of the redirected output blocks the constructor until the
                // server has written its first line.
                _process.StandardOutput.ReadLine();

                Almevan.Shared.UI.Util.ApplicationInitializer.Initialize();
                Url = "http://localhost:" + port;
                DataAccessConnection = new DataAccessConnection(name, "Iguana");
                DataAccessConnection.SetParameterValue("Url", Url, true, false);
                DataAccessConnection.SetParameterValue("Username", "admin", true, false);
                DataAccessConnection.SetParameterValue("Password", "password", true, false);
                // Adding the connection to CommonSettings lets the export test choose the target
                // engine by name in the selector's combo box.
                ApplicationContext.Instance.CommonSettings.DataAccessConnections.Add(DataAccessConnection);
            }

            public DataAccessConnection DataAccessConnection { get; }

            public string Url { get; }

            public void Dispose()
            {
                // The connection is removed, then the server is killed and awaited, before its
                // folder is deleted.
                ApplicationContext.Instance.CommonSettings.DataAccessConnections.Remove(DataAccessConnection);
                _process.Kill();
                _process.WaitForExit();
                Directory.Delete(_folder, true);
            }
        }
    }
}

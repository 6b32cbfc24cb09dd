using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Almevan.Shared.UI;
using Almevan.Shared;
using Almevan.AssetManagement.Shared.Presentation;
using Almevan.Shared.UI.Presentation;
using Xunit;
using ApplicationContext = Almevan.Shared.ApplicationContext;

namespace Almevan.Tests
{
    /// <summary>
    /// The Iguana connector (011/012/013) on its engine's HTTP API: the plain stand-in stubs/engines/iguana on a free
    /// localhost port, loaded by its --load with a channel "ADT in" of three messages, reached through a data access
    /// connection of type "Iguana".
    /// </summary>
    public class IguanaEngineTests
    {
        private const string ADT =
            "MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240101120000||ADT^A01|1|P|2.5\rPID|1||1001||SMITH^JOHN||19700101|M\r" +
            "MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240101120100||ADT^A08|2|P|2.5\rPID|1||1002||DOE^JANE||19800101|F\r" +
            "MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240101120200||ADT^A03|3|P|2.5\rPID|1||1003||SMITH^ANNA||19900101|F\r";

        [Fact]
        public void Iguana_SearchAndFilter_MessagesOfAChannelBetweenTwoDates_ListsTheChannelsMessagesOfThoseDatesOnly()
        {
            using (var engine = new Engine())
            {
                Assert.Equal(new[] { "1", "2", "3" }, MirthEngineTests.ReadMessages(engine.DataAccessConnection, selector => PickChannel(selector, "ADT in"), DateTime.Today));
                Assert.Empty(MirthEngineTests.ReadMessages(engine.DataAccessConnection, selector => PickChannel(selector, "ADT in"), DateTime.Today.AddDays(-2)));
            }
        }

        [Fact]
        public void Iguana_DiagramEditor_ImportFromInterfaceEngine_DrawsTheEngineTheChannelsSystemsAndTheirDataflows()
        {
            using (var engine = new Engine())
            {
                DiagramModel diagram = MirthEngineTests.ImportDiagram(engine.DataAccessConnection);
                Assert.Single(diagram.Dataflows);
                Assert.Equal(new[] { "Destination Name: ADT in", "Iguana engine", "Source Name: ADT in" }, diagram.RootItem.Items.Select(item => item.Name).OrderBy(name => name).ToArray());
            }
        }

        [Fact]
        public void Iguana_NetworkConnections_ImportTheChannelsLlpListener_AddsItAsAConnectionToTheEngineHost()
        {
            using (var engine = new Engine())
            {
                NetworkConnectionModel connection = MirthEngineTests.ImportNetworkConnection(engine.DataAccessConnection, new[] { "ADT in" }, "ADT in");
                Assert.Equal("localhost 6661", connection.Ip + " " + connection.Port);
            }
        }

        /// <summary>
        /// Iguana's configuration: the channel selected in its channel list (read from the engine's dashboard).
        /// </summary>
        private static void PickChannel(System.Windows.Forms.Control selector, string name)
        {
            CxGridView channels = DialogWatcher.Descendants(selector).OfType<CxGridView>().Single(grid => grid.Name == "grdChannel");
            channels.CurrentRow = channels.Rows.Single(row => (string)row.Cells["Name"].Value == name);
        }

        /// <summary>
        /// The stand-in on a free port with its state file in a folder of the test, and a data access connection
        /// "Iguana engine" to it in the common settings (not saved).
        /// </summary>
        private sealed class Engine : IDisposable
        {
            private readonly string _folder = Path.Combine(Path.GetTempPath(), "iguana-" + Guid.NewGuid().ToString("N"));
            private readonly Process _process;

            public Engine()
            {
                string standIn = Path.Combine(Path.GetDirectoryName(typeof(IguanaEngineTests).Assembly.Location), "..", "..", "..", "stubs", "engines", "iguana", "iguana_standin.py");
                string state = Path.Combine(_folder, "state.json");
                Directory.CreateDirectory(_folder);
                File.WriteAllText(Path.Combine(_folder, "adt.hl7"), ADT);
                Process.Start(new ProcessStartInfo("python3", string.Format("\"{0}\" --load \"{1}\" \"ADT in\" \"{2}\" 6661", standIn, state, Path.Combine(_folder, "adt.hl7"))) { UseShellExecute = false }).WaitForExit();
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                _process = Process.Start(new ProcessStartInfo("python3", string.Format("\"{0}\" {1} \"{2}\"", standIn, port, state)) { UseShellExecute = false, RedirectStandardOutput = true });
                _process.StandardOutput.ReadLine();

                Almevan.Shared.UI.Util.ApplicationInitializer.Initialize();
                DataAccessConnection = new DataAccessConnection("Iguana engine", "Iguana");
                DataAccessConnection.SetParameterValue("Url", "http://localhost:" + port, true, false);
                DataAccessConnection.SetParameterValue("Username", "admin", true, false);
                DataAccessConnection.SetParameterValue("Password", "password", true, false);
                ApplicationContext.Instance.CommonSettings.DataAccessConnections.Add(DataAccessConnection);
            }

            public DataAccessConnection DataAccessConnection { get; }

            public void Dispose()
            {
                ApplicationContext.Instance.CommonSettings.DataAccessConnections.Remove(DataAccessConnection);
                _process.Kill();
                _process.WaitForExit();
                Directory.Delete(_folder, true);
            }
        }
    }
}

/*
 * Each test builds an Engine, which writes two HL7 files, runs schema.sql and load-log.sh on a
 * MariaDbServer and registers a DatabaseConnection and a DataAccessConnection in
 * ApplicationContext's shared CommonSettings. Disposing the Engine removes both connections, stops
 * the server and deletes the files. The tests pass that DataAccessConnection to MirthEngineTests'
 * helpers ReadMessages, ImportDiagram and ImportNetworkConnection. They assert on the messages
 * listed, the diagram's items and dataflows, and one network port. TickSource picks a source by
 * name in the selector's grid.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Almevan.AssetManagement.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Xunit;
using ApplicationContext = Almevan.Shared.ApplicationContext;

namespace Almevan.Tests
{
    /// <summary>
    /// The Ensemble connector (Almevan.Connectors.Ensemble) on its engine's database: the plain stand-in stubs/engines/ensemble on a
    /// MariaDB server of the test, loaded by its script with two interfaces of a production (ADTIn, a TCP service, to
    /// LabOut, a TCP operation; LabFileIn, a file service, to EmrOut), reached through a database connection of type
    /// MySQL and a data access connection of type Ensemble.
    /// </summary>
    public class EnsembleEngineTests
    {
        /// <summary>
        /// Segments end in \r and each message in \r\r\n. The control ids in the tenth MSH field
        /// run 1, 2, 3, the values the first test expects for ADTIn.
        /// </summary>
        private const string ADT =
            "MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240101120000||ADT^A01|1|P|2.5\rPID|1||1001||SMITH^JOHN||19700101|M\r\r\n" +
            "MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240101120100||ADT^A08|2|P|2.5\rPID|1||1002||O'BRIEN^JANE||19800101|F\r\r\n" +
            "MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240101120200||ADT^A03|3|P|2.5\rPID|1||1003||SMITH^ANNA||19900101|F\r\r\n";

        /// <summary>
        /// This message is loaded under LabFileIn, so a read with only ADTIn ticked must not list
        /// its control id 4.
        /// </summary>
        private const string ORU =
            "MSH|^~\\&|LAB|HOSP|EMR|HOSP|20240101123000||ORU^R01|4|P|2.5\rPID|1||1001||SMITH^JOHN||19700101|M\r\r\n";

        [Fact]
        public void SearchAndFilter_MessagesOfASourceBetweenTwoDates_ListsThatSourcesMessagesOfThoseDatesOnly()
        {
            // The using block disposes the Engine, so its connections leave the shared settings
            // even when an assert fails.
            using (var engine = new Engine())
            {
                Assert.Equal(new[] { "1", "2", "3" }, MirthEngineTests.ReadMessages(engine.DataAccessConnection, selector =>
                {
                    // The Source argument is required: with no source ticked the selector does not go on.
                    DialogWatcher.Descendants(selector).OfType<DateTimePicker>().Single(picker => picker.Name == "datStartDate").Value = new DateTime(2024, 1, 1);
                    Assert.False(selector.NextEnabled);
                    TickSource(selector, "ADTIn");
                }, new DateTime(2024, 1, 1), madeInEditor: true));
                // The same source read with a start a year earlier must list nothing; this
                // selector ticks the source but does not touch datStartDate.
                Assert.Empty(MirthEngineTests.ReadMessages(engine.DataAccessConnection, selector => TickSource(selector, "ADTIn"), new DateTime(2023, 1, 1)));
            }
        }

        [Fact]
        public void DiagramEditor_ImportFromInterfaceEngine_DrawsTheEngineTheItemsWithTheirAddressesAndTheInterfaces()
        {
            using (var engine = new Engine())
            {
                DiagramModel diagram = MirthEngineTests.ImportDiagram(engine.DataAccessConnection);
                // ADTIn and LabFileIn end in a bare space because their settings carry a Port or
                // FilePath but no IPAddress. LabOut and EmrOut show the IPAddress each was loaded
                // with.
                Assert.Equal(new[] { "ADTIn ", "EmrOut 10.0.0.6", "Ensemble engine localhost", "LabFileIn ", "LabOut 10.0.0.5" },
                    diagram.RootItem.Items.Select(item => item.Name + " " + item.IpAddress).OrderBy(text => text).ToArray());
                // Each dataflow is expected to have two segments, source to engine and engine to
                // target, so the name path is Segments[0].Item1, Segments[0].Item2 and
                // Segments[1].Item2.
                Assert.Equal(new[] { "ADTIn to LabOut: ADTIn > Ensemble engine > LabOut", "LabFileIn to EmrOut: LabFileIn > Ensemble engine > EmrOut" },
                    diagram.Dataflows.Select(dataflow => dataflow.Name + ": " + string.Join(" > ", new[] { dataflow.Segments[0].Item1.Id, dataflow.Segments[0].Item2.Id, dataflow.Segments[1].Item2.Id }.Select(id => diagram.GetDiagramItem(id).Name)))
                        .OrderBy(text => text).ToArray());
            }
        }

        [Fact]
        public void NetworkConnections_ImportTheInterfaceOfATcpService_AddsItsPortOnTheEngineHost()
        {
            using (var engine = new Engine())
            {
                // ADTIn's settings give only Port=6661, so the connection is expected on the
                // engine's host with that port.
                NetworkConnectionModel connection = MirthEngineTests.ImportNetworkConnection(engine.DataAccessConnection, new[] { "ADTIn to LabOut" }, "ADTIn to LabOut");
                Assert.Equal("localhost 6661", connection.Ip + " " + connection.Port);
            }
        }

        /// <summary>
        /// Ensemble's configuration: the source ticked in its list of sources.
        /// </summary>
        private static void TickSource(Control selector, string name)
        {
            // Single throws unless exactly one grid named grdSource and exactly one row with that
            // Name exist, which fails the test with a clear cause.
            CxGridView sources = DialogWatcher.Descendants(selector).OfType<CxGridView>().Single(grid => grid.Name == "grdSource");
            sources.Rows.Single(row => (string)row.Cells["Name"].Value == name).Cells["Selected"].Value = true;
        }

        /// <summary>
        /// The engine's database, made by the stand-in's schema.sql and loaded by its load-log.sh; a database connection
        /// (MySQL) to it and a data access connection "Ensemble engine" in the common settings, as their editors keep
        /// them (not saved).
        /// </summary>
        private sealed class Engine : IDisposable
        {
            /// <summary>
            /// Disposed when the constructor fails and in Dispose.
            /// </summary>
            private readonly MariaDbServer _database = new MariaDbServer();
            /// <summary>
            /// A Guid in the folder name keeps concurrent or leftover Engine folders apart.
            /// </summary>
            private readonly string _folder = Path.Combine(Path.GetTempPath(), "ensemble-" + Guid.NewGuid().ToString("N"));
            private readonly DatabaseConnection _databaseConnection;

            public Engine()
            {
                // Walks three levels up from the test assembly's folder to reach
                // stubs/engines/ensemble.
                string stubs = Path.Combine(Path.GetDirectoryName(typeof(EnsembleEngineTests).Assembly.Location), "..", "..", "..", "stubs", "engines", "ensemble");
                Directory.CreateDirectory(_folder);
                // The HL7 files are written before the scripts run because load-log.sh is given
                // their paths.
                File.WriteAllText(Path.Combine(_folder, "adt.hl7"), ADT);
                File.WriteAllText(Path.Combine(_folder, "oru.hl7"), ORU);
                try
                {
                    _database.RunFile(Path.Combine(stubs, "schema.sql"));
                    // In both calls the arguments after the file run: production name, source
                    // name, source settings, target name, target settings.
                    _database.RunScript(Path.Combine(stubs, "load-log.sh"), Path.Combine(_folder, "adt.hl7"), "Hospital", "ADTIn", "Port=6661", "LabOut", "IPAddress=10.0.0.5,Port=6662");
                    _database.RunScript(Path.Combine(stubs, "load-log.sh"), Path.Combine(_folder, "oru.hl7"), "Hospital", "LabFileIn", "FilePath=/data/in", "EmrOut", "IPAddress=10.0.0.6,Port=6664");
                }
                catch
                {
                    // A constructor that throws leaves no object for using to dispose, so the
                    // server and folder are released here before rethrowing.
                    _database.Dispose();
                    Directory.Delete(_folder, true);
                    throw;
                }

                Almevan.Shared.UI.Util.ApplicationInitializer.Initialize();
                // The Guid in the name keeps this connection from clashing with any other in the
                // shared settings.
                _databaseConnection = new DatabaseConnection("ensemble " + Guid.NewGuid().ToString("N"), DatabaseType.MySQL,
                    "Server=localhost;Port=" + _database.Port + ";Database=ensemble;User Id=almevan;Password=almevan");
                ApplicationContext.Instance.CommonSettings.DatabaseConnections.Add(_databaseConnection);
                DataAccessConnection = new DataAccessConnection("Ensemble engine", "Ensemble");
                // The data access connection finds its database by the DatabaseConnection's name.
                DataAccessConnection.SetParameterValue("DatabaseConnectionName", _databaseConnection.Name, true, false);
                ApplicationContext.Instance.CommonSettings.DataAccessConnections.Add(DataAccessConnection);
            }

            public DataAccessConnection DataAccessConnection { get; }

            public void Dispose()
            {
                // Both are removed from the shared CommonSettings so that later tests do not see
                // this Engine's connections.
                ApplicationContext.Instance.CommonSettings.DatabaseConnections.Remove(_databaseConnection);
                ApplicationContext.Instance.CommonSettings.DataAccessConnections.Remove(DataAccessConnection);
                _database.Dispose();
                Directory.Delete(_folder, true);
            }
        }
    }
}

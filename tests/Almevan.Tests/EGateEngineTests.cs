/*
 * Tests the eGate connector through its command-line tools. Registry builds a temporary registry
 * folder named by EGATE_REGISTRY and a data access connection whose WorkingPath is the
 * stubs/engines/egate folder next to the test output. Registry sets these up in its constructor,
 * fills the folder with messages and Monk structures through AddMessage and AddStructure, and
 * undoes all of it in Dispose; each test wraps its work in one Registry. The message searches go
 * through MirthEngineTests.ReadMessages, with PickPublisherMessage choosing the IQ. The import
 * test walks the connector's dialogs in the order Steps lists, finding each one with WaitForForm.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Almevan.Connectors.HL7.Util;
using Almevan.Shared;
using Almevan.Shared.UI;
using Xunit;
using ApplicationContext = Almevan.Shared.ApplicationContext;

namespace Almevan.Tests
{
    /// <summary>
    /// The eGate connector (Almevan.Connectors.EGate) through e*Gate's command-line tools: the plain stand-ins stubs/engines/egate
    /// (stcregutil.exe, stciqutil.exe) over a registry folder of the test (EGATE_REGISTRY), reached through a data access
    /// connection of type "Almevan EGate HL7 Connector" whose WorkingPath is the stand-ins' folder.
    /// </summary>
    public class EGateEngineTests
    {
        /// <summary>
        /// Two messages fall on the searched day, one live and one archived, while the third is
        /// live but from an earlier year, so the date filter drops it.
        /// </summary>
        [Fact]
        public void EGate_SearchAndFilter_MessagesOfAnIQ_ListsItsLiveAndArchivedMessagesOfThoseDates()
        {
            using (var registry = new Registry())
            {
                registry.AddMessage("live", "1", new DateTime(2024, 1, 1, 12, 0, 0));
                registry.AddMessage("archive", "2", new DateTime(2024, 1, 1, 13, 0, 0));
                registry.AddMessage("live", "3", new DateTime(2023, 6, 1, 12, 0, 0));

                // The ids are sorted before comparing, so the order in which the tool lists them
                // does not matter.
                Assert.Equal(new[] { "1", "2" }, MirthEngineTests.ReadMessages(registry.DataAccessConnection, selector => PickPublisherMessage(selector, "IQ_ADT"), new DateTime(2024, 1, 1), madeInEditor: true, browsed: "WorkingPath").OrderBy(id => id).ToArray());
                // Archived messages only (stciqutil -ar).
                Assert.Equal(new[] { "2" }, MirthEngineTests.ReadMessages(registry.DataAccessConnection, selector =>
                {
                    PickPublisherMessage(selector, "IQ_ADT");
                    // With archived only ticked, the live message of the same day is left out and
                    // just id 2 remains.
                    DialogWatcher.Descendants(selector).OfType<CheckBox>().Single(check => check.Name == "chkArchivedMessagesOnly").Checked = true;
                }, new DateTime(2024, 1, 1)));
            }
        }

        [Fact]
        public void EGate_SearchAndFilter_WrongPassword_ShowsTheToolsAccessDeniedLine()
        {
            using (var registry = new Registry())
            {
                // The schema export, which lists the publishers, is refused: its error is shown, not an empty list.
                registry.DataAccessConnection.SetParameterValue("Password", "wrong", true, true);
                // The step does nothing because the publisher list is never filled; exactly one
                // dialog is expected, and it must begin with the tools' access denied text.
                string[] dialogs = MirthEngineTests.ReadMessages(registry.DataAccessConnection, selector => { }, new DateTime(2024, 1, 1), "Connection Manager Error: ");
                Assert.StartsWith("Connection Manager Error: Access Denied", Assert.Single(dialogs));
            }
        }

        /// <summary>
        /// Two event type structures are written into the schema. The import picks ADT_A01, so the
        /// profile must hold one message with PID and without the other structure's OBX segment.
        /// </summary>
        [Fact]
        public void EGate_NewProfileWithConnector_ImportsTheEventTypeChosenFromTheSchemasStructures()
        {
            using (var registry = new Registry())
            {
                registry.AddStructure("ADT_A01", "PID", "PID-5_Patient_Name");
                registry.AddStructure("ORU_R01", "OBX", "OBX-5_Observation_Value");
                Almevan.Shared.HL7.Specification.SpecificationDefinition imported = null;
                // SpecificationUtil's Finished event is static, so the handler is attached just
                // before the import starts and removed in finally.
                EventHandler<ImportSpecificationDefinitionEventArgs> finished = (sender, e) => imported = e.SpecificationDefinition;
                var form = new Form();
                form.Show();
                try
                {
                    // The host form and the dialogs named in Steps are accepted; any other form is
                    // recorded in Closed.
                    using (var watcher = new DialogWatcher(f => f == form || Steps.Contains(f.GetType().Name)))
                    {
                        // New profile with connector > eGate: the schema of the data access connection, then its event type ADT_A01.
                        SpecificationUtil.ImportSpecificationDefinition_Finished += finished;
                        // The import runs asynchronously, and this thread drives its dialogs by
                        // waiting for each one in turn.
                        SpecificationUtil.ImportSpecificationDefinitionAsync(SpecificationUtil.GetSpecificationDefinitionImporterConnectors().Single(p => p.Name == "Almevan EGate HL7 Connector"), form);
                        Form schemaSelector = WaitForForm("SchemaSelector");
                        ComboBox connections = DialogWatcher.Descendants(schemaSelector).OfType<ComboBox>().Single();
                        // The combo box lists connection objects, and the one Registry added is
                        // picked by its name.
                        connections.SelectedItem = connections.Items.OfType<Almevan.Connectors.BaseDataAccessConnection>().Single(connection => connection.Name == registry.DataAccessConnection.Name);
                        DialogWatcher.Descendants(schemaSelector).OfType<System.Windows.Forms.Button>().Single(button => button.Name == "btnConnect").PerformClick();

                        Form eventTypeSelector = WaitForForm("EventTypeSelector");
                        CxGridView eventTypes = DialogWatcher.Descendants(eventTypeSelector).OfType<CxGridView>().Single();
                        // Both structures written above must be offered as event types; the names
                        // are sorted before comparing.
                        Assert.Equal(new[] { "ADT_A01", "ORU_R01" }, eventTypes.Rows.Select(row => (string)row.Cells["Name"].Value).OrderBy(name => name).ToArray());
                        eventTypes.CurrentRow = eventTypes.Rows.Single(row => (string)row.Cells["Name"].Value == "ADT_A01");
                        DialogWatcher.Descendants(eventTypeSelector).OfType<System.Windows.Forms.Button>().Single(button => button.Name == "btnImport").PerformClick();

                        Form triggerEvents = WaitForForm("TriggerEventConfiguration");
                        DialogWatcher.Descendants(triggerEvents).OfType<System.Windows.Forms.Button>().Single(button => button.Name == "btnFinish").PerformClick();
                        // WaitFor keeps checking until the Finished handler has stored the
                        // imported definition.
                        DialogWatcher.WaitFor(() => imported);
                        // The failure message joins the recorded forms, so an unexpected dialog
                        // shows up in the test output.
                        Assert.True(watcher.Closed.Count == 0, string.Join(" | ", watcher.Closed));
                    }
                }
                finally
                {
                    SpecificationUtil.ImportSpecificationDefinition_Finished -= finished;
                    // Step dialogs still open after a failed assertion are disposed, so they do
                    // not linger for later tests.
                    Application.OpenForms.Cast<Form>().Where(f => Steps.Contains(f.GetType().Name)).ToList().ForEach(f => f.Dispose());
                    form.Dispose();
                }

                // Assert.Single returns the one message of the imported definition.
                Almevan.Shared.HL7.Specification.MessageDefinition message = Assert.Single(imported.Messages.Values);
                Assert.Equal("ADT_A01", message.MsgStructID);
                Assert.True(imported.ContainsSegment("PID"));
                Assert.False(imported.ContainsSegment("OBX"));
            }
        }

        /// <summary>
        /// The connector's dialogs of the profile import, in their order (the plug-in is loaded from Connectors/: by name).
        /// </summary>
        private static readonly string[] Steps = { "SchemaSelector", "EventTypeSelector", "TriggerEventConfiguration" };

        /// <summary>
        /// Waits for the connector's dialog to open and register with its presenter.
        /// </summary>
        private static Form WaitForForm(string type)
        {
            // LastOrDefault takes the newest visible form of that type name; WaitFor keeps
            // checking until there is one.
            Form form = DialogWatcher.WaitFor(() => Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == type && f.Visible));
            // Raising Idle runs the application's idle handlers before the test touches the form.
            Application.RaiseIdle(EventArgs.Empty);
            return form;
        }

        /// <summary>
        /// eGate's configuration: the IQ's publisher message selected in the list the schema export gives.
        /// </summary>
        private static void PickPublisherMessage(Control selector, string iq)
        {
            // The grid's rows come from the schema export, so the current context is cast to
            // PumpedSynchronizationContext and pumped until any rows exist. Single then requires
            // exactly one row for the IQ.
            CxGridView publisherMessages = DialogWatcher.Descendants(selector).OfType<CxGridView>().Single(grid => grid.Name == "grdPublisherMessages");
            ((PinpointTests.PumpedSynchronizationContext)SynchronizationContext.Current).PumpUntil(() => publisherMessages.Rows.Count > 0);
            publisherMessages.CurrentRow = publisherMessages.Rows.Single(row => (string)row.Cells["IQLogicalName"].Value == iq);
        }

        /// <summary>
        /// A registry folder with the user Administrator/STC and the schema MySchema, whose IQ IQ_ADT holds the event
        /// ADT_Event of the publisher ADT_in; EGATE_REGISTRY names it, and a data access connection "eGate engine" to it
        /// is in the common settings (not saved).
        /// </summary>
        private sealed class Registry : IDisposable
        {
            /// <summary>
            /// Each instance gets a new folder under the temp path, so leftovers from an earlier
            /// run cannot collide with it.
            /// </summary>
            private readonly string _folder = Path.Combine(Path.GetTempPath(), "egate-" + Guid.NewGuid().ToString("N"));

            public Registry()
            {
                Directory.CreateDirectory(Path.Combine(_folder, "MySchema", "runtime"));
                File.WriteAllText(Path.Combine(_folder, "users"), "Administrator STC\n");
                // The environment variable is process-wide, so two live Registry instances would
                // share it, with the later one winning.
                Environment.SetEnvironmentVariable("EGATE_REGISTRY", _folder);

                Almevan.Shared.UI.Util.ApplicationInitializer.Initialize();
                DataAccessConnection = new DataAccessConnection("eGate engine", "Almevan EGate HL7 Connector");
                // The tools' folder is found three levels up from the test assembly's folder,
                // under stubs/engines/egate.
                DataAccessConnection.SetParameterValue("WorkingPath", Path.Combine(Path.GetDirectoryName(typeof(EGateEngineTests).Assembly.Location), "..", "..", "..", "stubs", "engines", "egate"), true, false);
                DataAccessConnection.SetParameterValue("RegistryHost", "localhost", true, false);
                DataAccessConnection.SetParameterValue("SchemaName", "MySchema", true, false);
                DataAccessConnection.SetParameterValue("Username", "Administrator", true, false);
                DataAccessConnection.SetParameterValue("Password", "STC", true, true);
                // Adding the connection to the common settings lets the schema selector's combo
                // box list it; Dispose removes it again.
                ApplicationContext.Instance.CommonSettings.DataAccessConnections.Add(DataAccessConnection);
            }

            public DataAccessConnection DataAccessConnection { get; }

            /// <summary>
            /// A message of ADT_Event in IQ_ADT (live or archive), received at the time given (the .evt file's time).
            /// </summary>
            public void AddMessage(string kind, string id, DateTime received)
            {
                // Messages sit under schema/iq/IQ_ADT/ADT_in/ADT_Event and then the kind folder,
                // so "live" and "archive" get separate folders.
                string folder = Path.Combine(_folder, "MySchema", "iq", "IQ_ADT", "ADT_in", "ADT_Event", kind);
                Directory.CreateDirectory(folder);
                string path = Path.Combine(folder, id + ".evt");
                // The id goes into the file name and into the message text, and the received time
                // is written in yyyyMMddHHmmss form.
                File.WriteAllText(path, "MSH|^~\\&|ADT|HOSP|LAB|HOSP|" + received.ToString("yyyyMMddHHmmss") + "||ADT^A01|" + id + "|P|2.5\rPID|1||100" + id + "||SMITH^JOHN\r");
                // The file's last write time is set to the received time because the date filter
                // goes by the .evt file's time.
                File.SetLastWriteTime(path, received);
            }

            /// <summary>
            /// An event type's Monk structure (runtime/monk_scripts/common/&lt;name&gt;.ssc): the MSH segment, then a segment
            /// with a field of two components.
            /// </summary>
            public void AddStructure(string name, string segment, string field)
            {
                string folder = Path.Combine(_folder, "MySchema", "runtime", "monk_scripts", "common");
                Directory.CreateDirectory(folder);
                // Each structure goes to a file named after its event type, and that name appears
                // inside the file as well; a second call with the same name overwrites the file.
                File.WriteAllText(Path.Combine(folder, name + ".ssc"),
                    ";MsgStructure: " + name + "\n" +
                    "(define " + name + "-delm '((#\\x0D endofrec) (#\\|) (#\\~ rep) (#\\^) (#\\&)))\n" +
                    "(define " + name + "-struct ($resolve-event-definition (quote\n" +
                    "(" + name + " ON 1 1 und und und -1\n" +
                    "  (MSH ON 1 1 \"MSH\" und und -1\n" +
                    "    (segment_ID ON 1 1 und \"MSH\" und -1)\n" +
                    "    (MSH-2_Encoding_Characters ON 1 1 und und und -1)\n" +
                    "  )\n" +
                    "  (" + segment + " ON 1 1 \"" + segment + "\" und und -1\n" +
                    "    (segment_ID ON 1 1 und \"" + segment + "\" und -1)\n" +
                    "    (" + field + " ON 0 INF und und und -1\n" +
                    "      (First ON 0 1 und und und -1)\n" +
                    "      (Second ON 0 1 und und und -1)\n" +
                    "    )\n" +
                    "  )\n" +
                    ")\n" +
                    ")))\n");
            }

            public void Dispose()
            {
                // The steps of the constructor are undone: the connection is removed from the
                // common settings, the variable is cleared, and the folder is deleted with
                // everything in it.
                ApplicationContext.Instance.CommonSettings.DataAccessConnections.Remove(DataAccessConnection);
                Environment.SetEnvironmentVariable("EGATE_REGISTRY", null);
                Directory.Delete(_folder, true);
            }
        }
    }
}

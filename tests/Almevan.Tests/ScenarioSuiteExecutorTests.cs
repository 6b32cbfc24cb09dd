/*
 * These tests run one task of each kind through ScenarioSuiteExecutor.RunTask: JavaScript,
 * outbound and inbound HL7 over MLLP, HL7 file reader and command line. Each then reads the last
 * entry of the task's TaskExecutions for its Result, Verdict or Error. Two SQL tests build a query
 * result in memory and call BaseTaskExecution.GetVerdict directly. The network tests share state
 * through ApplicationContext.Instance. They add a NetworkConnection that the task finds by Id, and
 * remove it in finally. Outbound tests answer from a background peer thread on a loopback port;
 * inbound tests start the task first, then send to its port and poll until the verdict leaves
 * Running.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject;
using Almevan.Test.Shared.Presentation;
using Xunit;
using ApplicationContext = Almevan.Shared.ApplicationContext;

namespace Almevan.Tests
{
    /// <summary>
    /// The Execute-Test job of the test tool: a scenario suite's task run by the scenario suite executor.
    /// </summary>
    public class ScenarioSuiteExecutorTests
    {
        /// <summary>
        /// MSH-10 is MSG0001, MSH-11 is P and MSH-12 is 2.5, with segments ended by \r; the peer
        /// below acknowledges with MSA|AA|MSG0001, and the profile test checks MSH-11 against table
        /// 0103.
        /// </summary>
        private const string ADT = "MSH|^~\\&|APP|FAC|RCV|RFAC|20240101120000||ADT^A01|MSG0001|P|2.5\rPID|1||123^^^H||Doe^John\r";

        [Fact]
        public void RunTask_JavascriptTask_KeepsTheValueTheScriptCallsBackWith()
        {
            var suite = new ScenarioSuiteDefinition { Name = "Suite" };
            var scenario = new ScenarioDefinition { Name = "Scenario" };
            var action = new ActionDefinition { Name = "Action" };
            // The script hands its value to callback, and the test expects that value to become
            // the execution's Result.
            var task = new JavascriptTaskDefinition { Name = "Task", JsScript = new JsScript { Script = "callback('ADT^A01 sent');" } };

            new ScenarioSuiteExecutor().RunTask(suite, scenario, action, task);

            // RunTask appends a new execution to TaskExecutions, so Last() is the one this run
            // produced.
            Assert.Equal("ADT^A01 sent", task.TaskExecutions.Last().Result);
        }

        [Theory]
        [InlineData("AA", ExecutionStatus.Succeeded)]
        [InlineData("AR", ExecutionStatus.ValidationFailed)]
        public void RunTask_OutboundHL7Task_SendsToTheMllpPeerAndValidatesTheAcknowledgementField(string expectedAcknowledgementCode, ExecutionStatus verdict)
        {
            // Port 0 lets the system pick a free port, which the connection later reads back from
            // LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string received = null;
            // The peer runs as a background thread, so one still blocked in AcceptTcpClient cannot
            // keep the test process alive; received is written there and read only after Join.
            var peer = new Thread(() => received = ReceiveAndAcknowledge(listener)) { IsBackground = true };
            peer.Start();
            var connection = new NetworkConnection("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, 10) { Id = Guid.NewGuid().ToString(), Name = "Peer" };
            // The task looks this connection up by NetworkConnectionId in the shared settings; the
            // finally block removes it, so later tests never see a stale entry.
            ApplicationContext.Instance.CommonSettings.NetworkConnections.Add(connection);
            try
            {
                // With ValidationType.HL7 the validations are applied to the reply as an HL7
                // message. The peer always answers AA, so "AA" gives Succeeded and "AR" gives
                // ValidationFailed, while the Result holds the same acknowledgement in both cases.
                var task = new OutboundMessageTaskDefinition { Name = "Send", NetworkConnectionId = connection.Id, Packet = ADT, ValidationType = ValidationType.HL7 };
                // ER7 field validation: MSA-1 of the acknowledgement.
                task.Validations.Add(new HL7Validation { Enabled = true, Segment = "MSA", Field = 1, IsType = FilterIsType.Is, OperationType = FilterOperationType.Equals, RightCriteria = expectedAcknowledgementCode });

                new ScenarioSuiteExecutor().RunTask(new ScenarioSuiteDefinition { Name = "Suite" }, new ScenarioDefinition { Name = "Scenario" }, new ActionDefinition { Name = "Action" }, task);

                // Join is capped at 10 s; if the peer never finished, received stays null and the
                // Contains check below fails.
                peer.Join(10000);
                BaseTaskExecution execution = task.TaskExecutions.Last();
                Assert.Contains("PID|1||123^^^H||Doe^John", received);
                // The Result is the peer's acknowledgement, not the message that was sent.
                Assert.Contains("MSA|AA|MSG0001", execution.Result);
                Assert.Equal(verdict, execution.Verdict);
            }
            finally
            {
                ApplicationContext.Instance.CommonSettings.NetworkConnections.Remove(connection);
                // Stopping the listener makes an AcceptTcpClient that is still waiting throw
                // SocketException, which ReceiveAndAcknowledge turns into null.
                listener.Stop();
            }
        }

        [Fact]
        public void RunTask_OutboundHL7TaskWithFakeExecution_ValidatesTheAcknowledgementOfItsScriptWithoutSending()
        {
            // The connection Id is a fresh Guid that is never registered, so this run succeeds
            // only because fake execution doesn't send anything.
            var task = new OutboundMessageTaskDefinition { Name = "Send", NetworkConnectionId = Guid.NewGuid().ToString(), Packet = ADT, ValidationType = ValidationType.HL7 };
            task.Validations.Add(new HL7Validation { Enabled = true, Segment = "MSA", Field = 1, IsType = FilterIsType.Is, OperationType = FilterOperationType.Equals, RightCriteria = "AA" });
            // Simulated run: the task's default fake-execution script (an acknowledgement) enabled.
            task.FakeExecution.Enabled = true;

            new ScenarioSuiteExecutor().RunTask(new ScenarioSuiteDefinition { Name = "Suite" }, new ScenarioDefinition { Name = "Scenario" }, new ActionDefinition { Name = "Action" }, task);

            BaseTaskExecution execution = task.TaskExecutions.Last();
            // MSG00001 has five digits where the ADT has MSG0001, which shows the acknowledgement
            // comes from the fake-execution script and not from a peer answering this message.
            Assert.Contains("MSA|AA|MSG00001", execution.Result);
            Assert.Equal(ExecutionStatus.Succeeded, execution.Verdict);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void RunTask_InboundHL7Task_ReceivesTheMessageSentToItsPortAndAcknowledgesIt(bool listenUntilTimeout)
        {
            // A listener is opened on port 0 and stopped at once, only to learn a free port the
            // task can bind; another process could still take that port in between.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var connection = new NetworkConnection("127.0.0.1", port, 2) { Id = Guid.NewGuid().ToString(), Name = "Listen" };
            ApplicationContext.Instance.CommonSettings.NetworkConnections.Add(connection);
            var executor = new ScenarioSuiteExecutor();
            try
            {
                // Listening until the connection's timeout, the task ends at the timeout with what it received.
                var task = new InboundMessageTaskDefinition { Name = "Receive", NetworkConnectionId = connection.Id, ListenUntilTimeout = listenUntilTimeout };

                // For an inbound task RunTask returns while the task is still listening, which is
                // why the message is sent afterwards and the verdict is polled.
                executor.RunTask(new ScenarioSuiteDefinition { Name = "Suite" }, new ScenarioDefinition { Name = "Scenario" }, new ActionDefinition { Name = "Action" }, task);
                // The returned string is the acknowledgement that the listening task sent back for
                // the ADT.
                string acknowledgement = NetworkUtil.SendHL7MessagesToOpenSocket("127.0.0.1", port, ADT, Encoding.UTF8, 10000, 5, true);

                BaseTaskExecution execution = task.TaskExecutions.Last();
                // The loop polls every 20 ms for up to 20 s. With ListenUntilTimeout true the
                // verdict stays Running until the connection's timeout passes. If the loop gives
                // up, the verdict is still Running and the Succeeded assertion fails.
                DateTime end = DateTime.Now.AddSeconds(20);
                while (execution.Verdict == ExecutionStatus.Running && DateTime.Now < end)
                {
                    Thread.Sleep(20);
                }
                Assert.Contains("MSA|AA|MSG0001", acknowledgement);
                Assert.Contains("PID|1||123^^^H||Doe^John", execution.Result);
                Assert.Equal(ExecutionStatus.Succeeded, execution.Verdict);
            }
            finally
            {
                // CloseExecutor runs in finally, before the connection is removed, whether or not
                // the assertions passed.
                executor.CloseExecutor();
                ApplicationContext.Instance.CommonSettings.NetworkConnections.Remove(connection);
            }
        }

        /// <summary>
        /// A received message keeps its non-ASCII letters (UTF-8, two bytes each), the é of its note falling across the first
        /// 1024 bytes read (the block's start byte included).
        /// </summary>
        [Theory]
        [InlineData(ReceiverType.MLLPr2)]
        [InlineData(ReceiverType.MLLPr1)]
        public void RunTask_InboundHL7Task_KeepsTheNonAsciiLettersOfTheMessage(ReceiverType receiverType)
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var connection = new NetworkConnection("127.0.0.1", port, 2) { Id = Guid.NewGuid().ToString(), Name = "Listen" };
            ApplicationContext.Instance.CommonSettings.NetworkConnections.Add(connection);
            var executor = new ScenarioSuiteExecutor();
            // before is the message up to the L of the note. Its UTF-8 byte count sets the
            // padding, so everything up to L takes exactly 1022 bytes.
            string before = ADT + "NTE|1||Seen by Dr L";
            // Worked bytes: on the wire, byte 1 is the 0x0B start block and bytes 2 to 1023 are
            // the text through L. The two bytes of é are then bytes 1024 and 1025, so a 1024-byte
            // read splits the letter.
            string message = ADT + "NTE|1||" + new string(' ', 1022 - Encoding.UTF8.GetByteCount(before)) + "Seen by Dr L\u00e9vesque\r";
            try
            {
                var task = new InboundMessageTaskDefinition { Name = "Receive", NetworkConnectionId = connection.Id, ReceiverType = receiverType };

                executor.RunTask(new ScenarioSuiteDefinition { Name = "Suite" }, new ScenarioDefinition { Name = "Scenario" }, new ActionDefinition { Name = "Action" }, task);
                // The sender's final flag is set only when the receiver type is MLLPr2; the
                // acknowledgement is not checked here.
                NetworkUtil.SendHL7MessagesToOpenSocket("127.0.0.1", port, message, Encoding.UTF8, 10000, 5, receiverType == ReceiverType.MLLPr2);

                BaseTaskExecution execution = task.TaskExecutions.Last();
                DateTime end = DateTime.Now.AddSeconds(20);
                while (execution.Verdict == ExecutionStatus.Running && DateTime.Now < end)
                {
                    Thread.Sleep(20);
                }
                // Only the text is checked: the é must survive being split across reads.
                Assert.Contains("Seen by Dr L\u00e9vesque", execution.Result);
            }
            finally
            {
                executor.CloseExecutor();
                ApplicationContext.Instance.CommonSettings.NetworkConnections.Remove(connection);
            }
        }

        [Theory]
        [InlineData(1, ExecutionStatus.Succeeded, "")]
        [InlineData(2, ExecutionStatus.ValidationFailed, "Expected (2) Messages, Received (1) Message")]
        public void RunTask_HL7FileReaderTask_ReadsTheMessagesOfTheFileAndCountsThem(int expectedMessageCount, ExecutionStatus verdict, string error)
        {
            // The Guid in "N" format gives a unique temporary name per run, so parallel or
            // repeated runs don't share a file.
            string file = Path.Combine(Path.GetTempPath(), "reader_" + Guid.NewGuid().ToString("N") + ".hl7");
            // The file holds exactly one message. ExpectedMessageCount 1 then succeeds, and 2
            // fails with "Expected (2) Messages, Received (1) Message"; in both cases the Result
            // equals the file text unchanged.
            File.WriteAllText(file, ADT);
            try
            {
                var task = new FileReaderTaskDefinition { Name = "Read", HL7FileReaderType = HL7FileReaderType.File, Filename = file, ValidationType = ValidationType.HL7, ExpectedMessageCount = expectedMessageCount };

                new ScenarioSuiteExecutor().RunTask(new ScenarioSuiteDefinition { Name = "Suite" }, new ScenarioDefinition { Name = "Scenario" }, new ActionDefinition { Name = "Action" }, task);

                BaseTaskExecution execution = task.TaskExecutions.Last();
                Assert.Equal(ADT, execution.Result);
                Assert.Equal(verdict, execution.Verdict);
                // Error can be null on success; ?? and Trim make null, empty and whitespace all
                // compare equal to "".
                Assert.Equal(error, (execution.Error ?? string.Empty).Trim());
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// A task with no profile of its own is judged with the HL7 reference profile the Test tool's Options keep: MSH-11 in
        /// its table 0103, a table only that profile has.
        /// </summary>
        [Fact]
        public void RunTask_TaskWithNoProfile_IsJudgedWithTheOptionsReferenceProfile()
        {
            string file = Path.Combine(Path.GetTempPath(), "reader_" + Guid.NewGuid().ToString("N") + ".hl7");
            File.WriteAllText(file, ADT);
            // The copy is taken before ReferenceSpecificationId is changed, and the finally block
            // puts it back, so the shared settings don't leak into other tests.
            var before = new AppSettings(ApplicationContext.Instance.AppSettings);
            // As the Test program starts: the library's documents are read through their providers.
            Almevan.Shared.UI.Util.ApplicationInitializer.Initialize();
            try
            {
                using (var library = new ProfileLibrary())
                {
                    // Table 0103 gets one entry, P, which is the MSH-11 value of the ADT, so the
                    // InTable check below can pass only if this profile is used.
                    LibraryDocument profile = library.AddProfile("processing.cxp", p => p.TableLibrary.CreateTableIfMissing("0103").Table.Entries.Add(new Almevan.Shared.Table.TableEntry("P", "Production", null)));
                    // The task itself names no profile, so the only way it can see table 0103 is
                    // through this reference setting.
                    ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.ReferenceSpecificationId, profile.Id);
                    var task = new FileReaderTaskDefinition { Name = "Read", HL7FileReaderType = HL7FileReaderType.File, Filename = file, ValidationType = ValidationType.HL7 };
                    // InTable requires MSH-11 to be an entry of table 0103; P is in it, so the
                    // verdict is Succeeded.
                    task.Validations.Add(new HL7Validation { Enabled = true, Segment = "MSH", Field = 11, IsType = FilterIsType.Is, OperationType = FilterOperationType.InTable, RightCriteria = "0103" });

                    new ScenarioSuiteExecutor().RunTask(new ScenarioSuiteDefinition { Name = "Suite" }, new ScenarioDefinition { Name = "Scenario" }, new ActionDefinition { Name = "Action" }, task);

                    Assert.Equal(ExecutionStatus.Succeeded, task.TaskExecutions.Last().Verdict);
                }
            }
            finally
            {
                ApplicationContext.Instance.AppSettings = before;
                File.Delete(file);
            }
        }

        [Fact]
        public void RunTask_CommandLineTask_ValidatesWhatTheProcessWrites()
        {
            // The test runs /bin/echo, so it needs a system where that path exists. Echo writes
            // its parameters followed by a newline, which the Trim below removes.
            var task = new CommandLineTaskDefinition { Name = "Echo", FilePath = "/bin/echo", Parameters = "ADT^A01 sent" };
            // MustContain is a substring check: "A01 sent" is found inside "ADT^A01 sent".
            task.Validations.Add(new BasicValidation(ValidationOperationType.MustContain, "A01 sent") { Enabled = true });

            new ScenarioSuiteExecutor().RunTask(new ScenarioSuiteDefinition { Name = "Suite" }, new ScenarioDefinition { Name = "Scenario" }, new ActionDefinition { Name = "Action" }, task);

            BaseTaskExecution execution = task.TaskExecutions.Last();
            Assert.Equal("ADT^A01 sent", execution.Result.Trim());
            Assert.Equal(ExecutionStatus.Succeeded, execution.Verdict);
        }

        /// <summary>
        /// A SQL query task's result (one row: id 1, name Doe, status A) judged by its dataset validations: AND binds tighter
        /// than OR, and a closing parenthesis ends its group.
        /// </summary>
        [Fact]
        public void GetVerdict_SQLQueryTask_AndBindsTighterThanOrAndAClosingParenthesisEndsItsGroup()
        {
            // id = 1 or (name = Roe or name = Poe) and status = B
            Assert.Equal(ExecutionStatus.Succeeded, JudgeRow(
                Filter(OperatorType.None, null, "id", "1", null),
                Filter(OperatorType.Or, "(", "name", "Roe", null),
                Filter(OperatorType.Or, null, "name", "Poe", ")"),
                Filter(OperatorType.And, null, "status", "B", null)));
            // id = 2 and (name = Roe or name = Doe and status = B) or status = A
            Assert.Equal(ExecutionStatus.Succeeded, JudgeRow(
                Filter(OperatorType.None, null, "id", "2", null),
                Filter(OperatorType.And, "(", "name", "Roe", null),
                Filter(OperatorType.Or, null, "name", "Doe", null),
                Filter(OperatorType.And, null, "status", "B", ")"),
                Filter(OperatorType.Or, null, "status", "A", null)));
        }

        /// <summary>
        /// A dataset validation that a column does not exist holds for a result without that column.
        /// </summary>
        [Fact]
        public void GetVerdict_SQLQueryTask_ANegatedExistenceHoldsForAMissingColumn()
        {
            // Filter sets Equals with a null value, and the next two lines replace that with IsNot
            // Exists. The zip column is missing, so this term is true; id = 2 is false, and true
            // OR false gives Succeeded.
            var zipDoesNotExist = Filter(OperatorType.None, null, "zip", null, null);
            zipDoesNotExist.IsType = FilterIsType.IsNot;
            zipDoesNotExist.OperationType = FilterOperationType.Exists;

            // zip does not exist or id = 2
            Assert.Equal(ExecutionStatus.Succeeded, JudgeRow(zipDoesNotExist, Filter(OperatorType.Or, null, "id", "2", null)));
        }

        /// <summary>
        /// A dataset validation with its operator, parentheses and an equality to a value.
        /// </summary>
        private static DataSetValidation Filter(OperatorType operatorType, string openingParentheses, string columnName, string value, string closingParentheses)
        {
            // Every filter is enabled and uses Is with Equals, so each one compares the named
            // column of the row with value.
            return new DataSetValidation { Enabled = true, OperatorType = operatorType, OpeningParentheses = openingParentheses, ColumnName = columnName, IsType = FilterIsType.Is, OperationType = FilterOperationType.Equals, RightCriteria = value, ClosingParentheses = closingParentheses };
        }

        /// <summary>
        /// The verdict of a SQL query task whose query gave one row (id 1, name Doe, status A).
        /// </summary>
        private static ExecutionStatus JudgeRow(params DataSetValidation[] validations)
        {
            // Columns added without a type hold strings, so the values are compared as the text
            // "1", "Doe" and "A".
            var table = new System.Data.DataTable();
            table.Columns.Add("id");
            table.Columns.Add("name");
            table.Columns.Add("status");
            table.Rows.Add("1", "Doe", "A");
            var dataSet = new System.Data.DataSet();
            dataSet.Tables.Add(table);
            // ValidationType.DataSet makes GetVerdict judge the execution by its dataset
            // validations against QueryResult.
            var execution = new SQLQueryTaskExecution { ValidationType = ValidationType.DataSet, QueryResult = new CxDataSet(dataSet) };
            execution.Validations.AddRange(validations);
            // First case worked through: id = 1 is true, and (false or false) and false is false,
            // so true OR false gives Succeeded. Reading strictly left to right, (true or false)
            // and false would give false. Second case: false and (false or (true and false)) is
            // false, and OR status = A (true) gives true.
            return BaseTaskExecution.GetVerdict(execution, null, null);
        }

        /// <summary>
        /// A task that writes nothing fails while one of its validations is enabled, though another one is disabled.
        /// </summary>
        [Fact]
        public void RunTask_CommandLineTaskWritingNothing_FailsWhileOneOfItsValidationsIsEnabled()
        {
            // /bin/true writes nothing, so the enabled MSA-1 check has no acknowledgement to match
            // and the verdict is ValidationFailed. The disabled MSH-12 check is skipped, and it
            // could not rescue the verdict.
            var task = new CommandLineTaskDefinition { Name = "Nothing", FilePath = "/bin/true", ValidationType = ValidationType.HL7 };
            task.Validations.Add(new HL7Validation { Enabled = true, Segment = "MSA", Field = 1, IsType = FilterIsType.Is, OperationType = FilterOperationType.Equals, RightCriteria = "AA" });
            task.Validations.Add(new HL7Validation { Enabled = false, Segment = "MSH", Field = 12, IsType = FilterIsType.Is, OperationType = FilterOperationType.Equals, RightCriteria = "2.5" });

            new ScenarioSuiteExecutor().RunTask(new ScenarioSuiteDefinition { Name = "Suite" }, new ScenarioDefinition { Name = "Scenario" }, new ActionDefinition { Name = "Action" }, task);

            Assert.Equal(ExecutionStatus.ValidationFailed, task.TaskExecutions.Last().Verdict);
        }

        /// <summary>
        /// The MLLP peer: reads one framed message and answers an acknowledgement of it.
        /// </summary>
        private static string ReceiveAndAcknowledge(TcpListener listener)
        {
            try
            {
                // The using closes the client after the acknowledgement is written.
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    var message = new StringBuilder();
                    int b;
                    // Bytes are read until 0x1C, the MLLP end-of-block byte, or the end of the
                    // stream. Each byte is appended as one char, which keeps this ASCII message
                    // intact.
                    while ((b = stream.ReadByte()) != -1 && b != 0x1C)
                    {
                        message.Append((char)b);
                    }
                    // This read consumes the carriage return that follows 0x1C in the frame.
                    stream.ReadByte();
                    // The acknowledgement is framed with 0x0B and 0x1C\r. It always answers AA for
                    // MSG0001, whatever arrived, so the tests' verdict depends only on the
                    // expected code.
                    byte[] ack = Encoding.ASCII.GetBytes("\x0BMSH|^~\\&|RCV|RFAC|APP|FAC|20240101120001||ACK^A01|ACK0001|P|2.5\rMSA|AA|MSG0001\r\x1C\r");
                    stream.Write(ack, 0, ack.Length);
                    // The 0x0B start byte was read along with the message, so it is trimmed off
                    // the front.
                    return message.ToString().TrimStart('\x0B');
                }
            }
            catch (SocketException)
            {
                // The listener stopped before a message came.
                return null;
            }
        }
    }
}

/*
 * Drives the Test program's scenario editor end to end, one task type and its validation per test,
 * through an Editor helper. The helper hosts the editor control in a form, builds a new suite with
 * one scenario and one action, then adds tasks through the Action menu, fills their screens by
 * control name and runs them. Local endpoints (an MLLP peer, an HTTP server, a PostgreSQL server)
 * give each task something real to reach, and the tests read what those endpoints received and
 * each execution's result and verdict. Dialogs are answered by handlers registered with OnDialog
 * or AnswerQuestions, so a handler must exist before the step that opens its dialog. Connections
 * added to ApplicationContext.Instance's common settings are shared by every test, so each test
 * removes its own.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Test.BusinessObject;
using Almevan.Test.Shared;
using Almevan.Test.Shared.Presentation;
using Xunit;
using ApplicationContext = Almevan.Shared.ApplicationContext;

namespace Almevan.Tests
{
    /// <summary>
    /// The Test tool's tasks and validations set up through the scenario editor's screens (as the Test program's main
    /// presenter opens it) and run from its Action menu: one test per task type with its natural validation.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class ScenarioEditorTaskTests
    {
        /// <summary>
        /// An HL7 v2.5 ADT^A01 message in ER7 form, segments ended by carriage returns, with
        /// control id MSG0001. Tests look for its PID segment text in what peers receive and for
        /// MSG0001 in the MSA segment of acknowledgements.
        /// </summary>
        private const string ADT = "MSH|^~\\&|APP|FAC|RCV|RFAC|20240101120000||ADT^A01|MSG0001|P|2.5\rPID|1||123^^^H||Doe^John\r";

        [Fact]
        public void OutboundHL7Task_SendsTheTypedMessageToTheChosenConnectionAndChecksTheAcknowledgementField()
        {
            // The peer listens on a port the system picks. Its acknowledgement always carries
            // MSA|AA|MSG0001, which is both what the field criterion below expects and what the
            // result is checked for.
            using (var peer = new MllpPeer())
            using (var editor = new Editor())
            {
                // The connection goes into the global common settings so the connection list can
                // offer it. The editor also tracks it so that Dispose removes it again.
                var connection = editor.AddConnection(peer.Port);
                var task = editor.AddTask<OutboundMessageTaskDefinition>("OutboundHL7");
                // With the default connection unticked, the task uses the connection picked in the
                // list below (selected by its Id as the combo's value).
                editor.Check("chkUseDefaultConnection", false);
                editor.Select("cboNetworkConnection", connection.Id);
                // With no name, Find returns the first rich text box in the editor's shown
                // controls; on this task's screen that is the message text the task sends.
                editor.Type(editor.Find<RichTextBox>(null), ADT);
                // Switches to ER7 validation and adds the rule MSA-1 Is Equals "AA". The peer
                // always acknowledges with AA, so this rule passes and the verdict is Succeeded.
                editor.FieldCriteria("MSA", 1, "AA");

                // Run counts the earlier executions, clicks Action > Run on the task's node, then
                // pumps messages until a newer execution has a final verdict.
                BaseTaskExecution execution = editor.Run(task);

                Assert.Contains("PID|1||123^^^H||Doe^John", peer.Received);
                Assert.Contains("MSA|AA|MSG0001", execution.Result);
                Assert.Equal(ExecutionStatus.Succeeded, execution.Verdict);
            }
        }

        [Fact]
        public void OutboundHL7FileTask_SendsTheFileWhosePathIsTyped()
        {
            // A unique temporary file holds the message. The finally block below deletes it even
            // when an assertion fails.
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "outbound_" + Guid.NewGuid().ToString("N") + ".hl7");
            System.IO.File.WriteAllText(file, ADT);
            try
            {
                using (var peer = new MllpPeer())
                using (var editor = new Editor())
                {
                    var connection = editor.AddConnection(peer.Port);
                    var task = editor.AddTask<OutboundMessageTaskDefinition>("OutboundHL7File");
                    editor.Check("chkUseDefaultConnection", false);
                    editor.Select("cboNetworkConnection", connection.Id);
                    // For the file variant the message is read from this path, not typed. No
                    // validation is added, so the verdict depends only on sending and on the
                    // acknowledgement.
                    editor.Type("txtFilePath", file);

                    BaseTaskExecution execution = editor.Run(task);

                    // On failure the assertion's message is the execution's error text, which says
                    // why the send failed.
                    Assert.True(execution.Verdict == ExecutionStatus.Succeeded, execution.Error);
                    Assert.Contains("PID|1||123^^^H||Doe^John", peer.Received);
                }
            }
            finally
            {
                System.IO.File.Delete(file);
            }
        }

        [Fact]
        public void InboundHL7Task_ReceivesOnTheChosenConnectionAndChecksTheExpectedMessageCount()
        {
            using (var editor = new Editor())
            {
                // The task itself listens on this port, so it must be free. FreePort has the
                // system pick one and then releases it.
                var connection = editor.AddConnection(FreePort());
                var task = editor.AddTask<InboundMessageTaskDefinition>("InboundHL7");
                editor.Check("chkUseDefaultConnection", false);
                editor.Select("cboNetworkConnection", connection.Id);
                // The task listens for one message. The expected count of 1 set below matches the
                // single message sent in this test.
                editor.Type("txtListenToMessageCount", "1");
                editor.Validation("rbValidationTypeER7");
                editor.Check("ckUseExpectedMessageCount", true);
                editor.Type("txtExpectedMessageCount", "1");

                // Start and WaitForVerdict are split here rather than using Run. Run would wait
                // for a verdict that only comes after a message arrives, and the message is sent
                // only after Start returns. The returned count lets WaitForVerdict tell the new
                // execution from earlier ones.
                int runs = editor.Start(task);
                // Sends the ADT message to the task's listening port and returns the
                // acknowledgement text that the listening task sends back.
                string acknowledgement = Almevan.Shared.Util.NetworkUtil.SendHL7MessagesToOpenSocket("127.0.0.1", connection.Port, ADT, Encoding.UTF8, 10000, 10, true);
                // Waits for the execution created by this Start: the one past the earlier count
                // whose verdict is no longer Running.
                BaseTaskExecution execution = editor.WaitForVerdict(task, runs);

                // The task's own acknowledgement accepts the message and echoes its control id
                // MSG0001.
                Assert.Contains("MSA|AA|MSG0001", acknowledgement);
                // The listening task's result holds the message it received, PID segment included.
                Assert.Contains("PID|1||123^^^H||Doe^John", execution.Result);
                Assert.Equal(ExecutionStatus.Succeeded, execution.Verdict);
            }
        }

        [Fact]
        public void InboundHL7Task_ReceiverListOffersTheTwoMllpReleases()
        {
            using (var editor = new Editor())
            {
                editor.AddTask<InboundMessageTaskDefinition>("InboundHL7");
                // The receiver list's items are pairs of display text and ReceiverType. Only the
                // keys are compared, and the list must hold exactly these two, in this order.
                Assert.Equal(new[] { "MLLP Release 1", "MLLP Release 2" }, editor.Find<ComboBox>("cboReceiverType").Items.Cast<KeyValuePair<string, Almevan.Shared.HL7.ReceiverType>>().Select(p => p.Key));
            }
        }

        [Fact]
        public void OutboundHL7Tasks_ShownInTurn_TheFirstKeepsItsValuesWhenTheSecondIsEdited()
        {
            using (var editor = new Editor())
            {
                // Two tasks of one type share the same configuration controls. The test checks
                // that showing a task rebinds those controls to that task only.
                var first = editor.AddTask<OutboundMessageTaskDefinition>("OutboundHL7");
                var second = editor.AddTask<OutboundMessageTaskDefinition>("OutboundHL7");
                editor.Show(first);
                // Typed while the first task is shown. Type writes the control's bindings, so 11
                // and 2 land in the first task's properties.
                editor.Type("txtMaxWaitBeforeStart", "11");
                editor.Type("txtConnectionAttempts", "2");
                editor.Show(second);
                // The same boxes, now bound to the second task. The first task must keep 11 and 2
                // after this.
                editor.Type("txtMaxWaitBeforeStart", "44");
                editor.Type("txtConnectionAttempts", "5");

                // Each task holds exactly the values typed while it was shown: 11/2 for the first
                // and 44/5 for the second.
                Assert.Equal(new[] { 11, 2 }, new[] { first.MaxWaitBeforeStart, first.ConnectionAttempts });
                Assert.Equal(new[] { 44, 5 }, new[] { second.MaxWaitBeforeStart, second.ConnectionAttempts });
            }
        }

        [Fact]
        public void OutboundHL7Task_FormatSwitchedToXmlAndBack_ShowsTheEditorOfEachFormat()
        {
            using (var editor = new Editor())
            {
                editor.AddTask<OutboundMessageTaskDefinition>("OutboundHL7");
                // Setting Checked directly raises the radio button's change event as a click
                // would. Pump then lets the editor replace the message editor.
                editor.Find<RadioButton>("radUseXmlFormat").Checked = true;
                Editor.Pump();
                // The XML editor has no segment delimiter; the ER7 editor has one.
                Assert.False(editor.Find<Control>("cboSegmentDelimiter").Visible, "the ER7 editor stays after XML is chosen");
                // Switching back to ER7 must bring back the editor that has the segment delimiter
                // list.
                editor.Find<RadioButton>("radUseER7Format").Checked = true;
                Editor.Pump();
                Assert.True(editor.Find<Control>("cboSegmentDelimiter").Visible, "the XML editor stays after ER7 is chosen");
            }
        }

        [Fact]
        public void OutboundHL7TaskOnTheDefaultConnection_SendsToTheConnectionChosenInTheOptions()
        {
            // No default connection yet.
            ApplicationContext.Instance.DefaultOutboundNetworkConnectionId = string.Empty;
            // The peer is the target of the connection created in the Options dialog below.
            using (var peer = new MllpPeer())
            using (var editor = new Editor())
            {
                // Handler for the connection editor that the Options dialog opens. It adds a row
                // for the peer in the dialog's own grid, then clicks OK.
                editor.OnDialog<Almevan.Shared.UI.NetworkConnectionEditor>(dialog =>
                {
                    // AddRow with a parent looks for the grid among that dialog's controls instead
                    // of the editor's.
                    editor.AddRow(dialog, "grdConnections", ("Name", "Default peer"), ("Ip", "127.0.0.1"), ("Port", peer.Port), ("Timeout", 5));
                    DialogWatcher.Descendants(dialog).OfType<Button>().Single(button => button.Name == "btnOk").PerformClick();
                });
                // Handler for the Options dialog. It opens the connection editor from the outbound
                // HL7 section, waits until that editor has closed, then accepts the options.
                editor.OnDialog<Option>(options =>
                {
                    // The button's name is "btnNetworkConnections" followed by the text of the
                    // TestElementType value, one button per task type.
                    DialogWatcher.Descendants(options).OfType<Button>().Single(button => button.Name == "btnNetworkConnections" + TestElementType.OutboundHL7Task).PerformClick();
                    // This wait pumps messages while the Options handler is still running, which
                    // lets the dialog timer answer the nested connection editor.
                    editor.WaitUntil(() => !Application.OpenForms.OfType<Almevan.Shared.UI.NetworkConnectionEditor>().Any());
                    ((Button)options.AcceptButton).PerformClick();
                });
                // Tools > Options is clicked only after both handlers exist. The next line pumps
                // until the Options dialog is gone.
                editor.MenuItem("mnuMenuToolsOptions").PerformClick();
                editor.WaitUntil(() => !Application.OpenForms.OfType<Option>().Any());
                // A new task is added after the default is set; it keeps "use default connection"
                // ticked (asserted below) and so sends to the peer.
                var task = editor.AddTask<OutboundMessageTaskDefinition>("OutboundHL7");
                // No connection is chosen for the task; only the message is typed.
                editor.Type(editor.Find<RichTextBox>(null), ADT);

                BaseTaskExecution execution = editor.Run(task);

                // Proves the send went through the default connection and not through a connection
                // chosen on the task.
                Assert.True(task.UseDefaultConnection);
                Assert.Contains("PID|1||123^^^H||Doe^John", peer.Received);
                Assert.Contains("MSA|AA|MSG0001", execution.Result);
                // Removes the connection added in the Options dialog and saves the common
                // settings. It also clears the default id, so later tests start with no default
                // connection, as this one did.
                ApplicationContext.Instance.CommonSettings.NetworkConnections.RemoveAll(connection => connection.Name == "Default peer");
                ApplicationContext.Instance.SaveCommonSettings();
                ApplicationContext.Instance.DefaultOutboundNetworkConnectionId = string.Empty;
            }
        }

        [Fact]
        public void CommandLineTask_RunsTheTypedProgramAndChecksItsOutputWithABasicValidation()
        {
            using (var editor = new Editor())
            {
                var task = editor.AddTask<CommandLineTaskDefinition>("CommandLine");
                // /bin/echo prints its parameters followed by a newline, which is why the result
                // is trimmed before it is compared.
                editor.Type("txtPath", "/bin/echo");
                editor.Type("txtParameters", "ADT^A01 sent");
                editor.Validation("rbValidationTypeBasic");
                // A basic validation row: the result must contain "A01 sent". echo's output
                // "ADT^A01 sent" does, so the verdict is Succeeded.
                editor.AddRow("grdValidation", ("Operator", ValidationOperationType.MustContain), ("Value", "A01 sent"));

                BaseTaskExecution execution = editor.Run(task);

                Assert.Equal("ADT^A01 sent", execution.Result.Trim());
                Assert.Equal(ExecutionStatus.Succeeded, execution.Verdict);
            }
        }

        [Fact]
        public void CommandLineTask_UseFakeExecutionScriptTicked_RunGivesTheScriptsResult()
        {
            using (var editor = new Editor())
            {
                var task = editor.AddTask<CommandLineTaskDefinition>("CommandLine");
                editor.Type("txtPath", "/bin/echo");
                editor.Type("txtParameters", "real run");
                // Opens the fake execution tab; ticking cxEnabled makes the run use the task's
                // fake execution script instead of the program.
                editor.Tab(ScenarioEditorTabPage.FakeExecution);
                editor.Check("cxEnabled", true);

                // The program and parameters stay set, so the result "0" (not "real run") proves
                // the script ran instead of echo.
                BaseTaskExecution execution = editor.Run(task);

                // The command line task's fake execution script: callback(`0`).
                Assert.Equal("0", execution.Result);
            }
        }

        [Fact]
        public void CommandLineTask_SaveResultToFile_ShowsItsFileKeepsTheChoiceAndWritesTheResultThere()
        {
            // A unique log path that does not exist yet. It is created only by the run.
            string logsPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "command-" + Guid.NewGuid().ToString("N") + ".log");
            using (var editor = new Editor())
            {
                var task = editor.AddTask<CommandLineTaskDefinition>("CommandLine");
                editor.Type("txtPath", "/bin/echo");
                editor.Type("txtParameters", "ADT^A01 sent");
                // Ticking "Save result to file" must show the panel that holds the log file path.
                editor.Check("chkLogsEnabled", true);
                Assert.True(editor.Find<Control>("panLogsFilePath").Visible);
                // Another task shown, then this one again: "Save result to file" is still ticked.
                editor.AddTask<CommandLineTaskDefinition>("CommandLine");
                // Reselects the first task; its check box is read back from the task, so it must
                // still be ticked.
                editor.Show(task);
                Assert.True(editor.Find<CheckBox>("chkLogsEnabled").Checked);
                // The path is typed only after the reselection, so it is written to the first
                // task.
                editor.Type("txtLogsFilePath", logsPath);

                editor.Run(task);

                // The log file holds echo's output; Trim drops echo's trailing newline.
                Assert.Equal("ADT^A01 sent", System.IO.File.ReadAllText(logsPath).Trim());
            }
            // Runs after the editor is disposed; File.Delete does not throw when the file is
            // missing.
            System.IO.File.Delete(logsPath);
        }

        [Fact]
        public void CommandLineTask_VariableInsertedInItsParametersAndInABasicValidationIsRunWithItsValue()
        {
            using (var editor = new Editor())
            {
                var task = editor.AddTask<CommandLineTaskDefinition>("CommandLine");
                // A generator named ${Event} whose format "{0}" takes the value of its one static
                // variable, "A01". So at run time ${Event} is replaced by A01.
                var generator = new Almevan.Shared.Generator { Name = "${Event}", Format = "{0}" };
                generator.Variables.Add(new Almevan.Shared.StaticVariable { ValueContent = "A01" });
                // Added straight to the shown suite's generators so that the Insert variable
                // dialog offers it.
                editor.View.ScenarioSuiteTree.ScenarioSuite.Generators.Add(generator);
                // The Insert variable dialog. The generator is already in the suite, so clicking
                // OK inserts ${Event}.
                editor.OnDialog<GeneratorsDetail>(dialog =>
                {
                    // The dialog registers with its presenter once idle.
                    Application.RaiseIdle(EventArgs.Empty);
                    DialogWatcher.Descendants(dialog).OfType<Button>().Single(button => button.Name == "btnOK").PerformClick();
                });
                editor.Type("txtPath", "/bin/echo");
                var parameters = editor.Find<Almevan.Shared.UI.CxRichTextBox>("txtParameters");
                // Types "ADT^" and puts the caret after its fourth character, so the variable is
                // inserted at the end: "ADT^${Event}".
                editor.Type(parameters, "ADT^");
                parameters.Select(4, 0);

                // Opens the text box's context menu as a right click does and clicks its Insert
                // variable entry, found by its resource text.
                editor.TextMenu(parameters, "lblTaskDetailControl_MenuEntry_InsertVariable").PerformClick();
                // The dialog is answered by the timer, so the test pumps until the inserted text
                // reaches the task's parameters.
                editor.WaitUntil(() => task.Parameters == "ADT^${Event}");
                editor.Validation("rbValidationTypeBasic");
                // A row with only its operator set; its Value cell is filled through the grid's
                // Insert variable entry below.
                editor.AddRow("grdValidation", ("Operator", ValidationOperationType.MustContain));
                editor.GridMenu("grdValidation", "Value", "lblTaskDetailControl_MenuEntry_InsertVariable").PerformClick();
                // Waits until the validation's value is the variable itself. It is expanded only
                // at run time.
                editor.WaitUntil(() => task.Validations.OfType<BasicValidation>().Single().Value == "${Event}");
                BaseTaskExecution execution = editor.Run(task);

                // echo received "ADT^A01": the parameters were expanded, and the validation, once
                // expanded to A01, passed.
                Assert.Equal("ADT^A01", execution.Result.Trim());
                Assert.Equal(ExecutionStatus.Succeeded, execution.Verdict);
                // Nothing was recorded for a dialog outside the watcher's filter (the editor form,
                // registered dialog types and the file dialog).
                Assert.Empty(editor.Watcher.Closed);
            }
        }

        [Fact]
        public void ValidationGridsAndTexts_RightClickOffersInsertVariableAndInsertCriteria_CriteriaIsWrittenInTheCell()
        {
            using (var editor = new Editor())
            {
                // Yes to "the validations of the other type are lost".
                editor.AnswerQuestions(DialogResult.Yes);
                // A command line task with a basic validation row. Its Value cell and the
                // last-result text give the first two of the menus checked below.
                editor.AddTask<CommandLineTaskDefinition>("CommandLine");
                editor.Validation("rbValidationTypeBasic");
                editor.AddRow("grdValidation");
                // Collects the entries of each context menu under test: grid cells of each
                // validation type and the last-result text box.
                var menus = new List<ToolStripItem[]>
                {
                    editor.GridMenuItems("grdValidation", "Value"),
                    editor.TextMenuItems(editor.Find<Almevan.Shared.UI.CxRichTextBox>("txtLastResult")),
                };
                // Switching from basic to ER7 asks whether to drop the basic validations; the Yes
                // answer set above switches.
                editor.Validation("rbValidationTypeER7");
                // A data filter row on MSH-9 gives the ER7 grid a row whose Criteria cell can be
                // right-clicked.
                editor.AddRow("grdDataFilters", ("Segment", "MSH"), ("Field", 9));
                menus.Add(editor.GridMenuItems("grdDataFilters", "Criteria"));
                // A SQL query task offers the data set grid; its validation is the one the
                // criteria editor later writes into.
                var sql = editor.AddTask<SQLQueryTaskDefinition>("SQLQuery");
                editor.Validation("rbValidationTypeDataSet");
                editor.AddRow("grdValidations", ("ColumnName", "name"));
                menus.Add(editor.GridMenuItems("grdValidations", "RightCriteria"));
                // A manual task offers the check list grid; it is the task shown last, which
                // matters for the final assertion.
                var manual = editor.AddTask<ManualTaskDefinition>("Manual");
                editor.Validation("rbValidationTypeCheckList");
                editor.AddRow("grdValidations");
                menus.Add(editor.GridMenuItems("grdValidations", "Validation"));

                // Entries are matched by their resource text, so the assertion holds whatever
                // language the resources are in.
                string variable = Editor.EditorResources.GetString("lblTaskDetailControl_MenuEntry_InsertVariable");
                string criteria = Editor.EditorResources.GetString("lblTaskDetailControl_MenuEntry_InsertCriteria");
                // Each menu must start with Insert variable then Insert criteria. Take(2) leaves
                // any further entries unchecked.
                Assert.All(menus, items => Assert.Equal(new[] { variable, criteria }, items.Take(2).Select(item => item.Text)));
                // Insert criteria on the data set row: the criteria editor's Apply writes its criteria in the cell.
                editor.View.SelectedSuiteSourceNode = editor.View.ScenarioSuiteTree.ScenarioSuiteMainNode.LastNode.LastNode.Nodes.Cast<TreeNode>().Single(node => node.Tag == sql);
                editor.Tab(ScenarioEditorTabPage.Validation);
                // The criteria editor's handler raises Idle so the dialog can register, sets the
                // criteria, applies it and then closes the dialog itself.
                editor.OnDialog<TestCriteriaEditor>(dialog =>
                {
                    Application.RaiseIdle(EventArgs.Empty);
                    dialog.CriteriaEditorData.Criteria = "${Doe}";
                    DialogWatcher.Descendants(dialog).OfType<Button>().Single(button => button.Name == "btnApply").PerformClick();
                    dialog.Close();
                });
                // Right-clicks the data set row's RightCriteria cell and clicks Insert criteria,
                // which opens the dialog handled above.
                editor.GridMenu("grdValidations", "RightCriteria", "lblTaskDetailControl_MenuEntry_InsertCriteria").PerformClick();
                // The criteria is written by the handler on a timer tick, so the test pumps until
                // the validation holds it.
                editor.WaitUntil(() => sql.Validations.OfType<DataSetValidation>().Single().RightCriteria == "${Doe}");
                Assert.Equal("${Doe}", sql.Validations.OfType<DataSetValidation>().Single().RightCriteria);
                // Showing another task leaves the type of the task shown before.
                Assert.Equal(ValidationType.CheckList, manual.ValidationType);
            }
        }

        [Fact]
        public void ValidationGrids_HeaderCheckBoxTicksEveryRowAndDeleteAllClearsThemOnceConfirmed()
        {
            using (var editor = new Editor())
            {
                // Each tuple names the task to add, the validation radio button, the grid of that
                // validation, and the ValidationType its rows carry. ER7 is tried on a command
                // line task.
                foreach (var screen in new[] { ("CommandLine", "rbValidationTypeBasic", "grdValidation", ValidationType.Default), ("SQLQuery", "rbValidationTypeDataSet", "grdValidations", ValidationType.DataSet), ("Manual", "rbValidationTypeCheckList", "grdValidations", ValidationType.CheckList), ("CommandLine", "rbValidationTypeER7", "grdDataFilters", ValidationType.HL7) })
                {
                    // Picks the definition class from the tuple's first item; a new task is added
                    // for each tuple.
                    BaseTaskDefinition task = screen.Item1 == "SQLQuery" ? (BaseTaskDefinition)editor.AddTask<SQLQueryTaskDefinition>(screen.Item1)
                        : screen.Item1 == "Manual" ? editor.AddTask<ManualTaskDefinition>(screen.Item1) : editor.AddTask<CommandLineTaskDefinition>(screen.Item1);
                    // Two rows are added, so the header check and delete-all each act on more than
                    // one row.
                    editor.Validation(screen.Item2);
                    editor.AddRow(screen.Item3);
                    editor.AddRow(screen.Item3);

                    // Unticking the header must untick every validation of the task, whatever its
                    // type.
                    editor.HeaderCheck(screen.Item3, false);
                    Assert.True(task.Validations.All(validation => !validation.Enabled), screen.Item4 + ": a row stayed ticked");
                    editor.HeaderCheck(screen.Item3, true);
                    // Ticking must enable the rows of this grid's type; only those are required to
                    // be enabled.
                    Assert.True(task.Validations.Where(validation => validation.Type == screen.Item4).All(validation => validation.Enabled), screen.Item4 + ": a row stayed unticked");
                    // No to "delete all?" keeps the rows, Yes clears them.
                    editor.AnswerQuestions(DialogResult.No);
                    // With No answered, the delete-all question is recorded in Asked and both rows
                    // stay.
                    editor.DeleteAll(screen.Item3);
                    Assert.Contains("Do you want to delete all the", editor.Asked);
                    Assert.Equal(2, task.Validations.Count(validation => validation.Type == screen.Item4));
                    editor.AnswerQuestions(DialogResult.Yes);
                    // Yes deletes every validation of this type from the task and every row from
                    // the grid.
                    editor.DeleteAll(screen.Item3);
                    Assert.DoesNotContain(task.Validations, validation => validation.Type == screen.Item4);
                    Assert.Equal(0, editor.Find<Almevan.Shared.UI.CxGridView>(screen.Item3).Rows.Count);
                }
            }
        }

        [Fact]
        public void BasicValidation_AfterTwoRunsThePagesGoBackToTheFirstExecutionsResult()
        {
            using (var editor = new Editor())
            {
                var task = editor.AddTask<CommandLineTaskDefinition>("CommandLine");
                // date's +%N format prints the current nanoseconds, so two runs almost surely give
                // different results; the later assertion checks they do.
                editor.Type("txtPath", "/bin/date");
                editor.Type("txtParameters", "+%N");
                // This execution is the only one after Run, since Run starts the suite's
                // executions anew.
                BaseTaskExecution first = editor.Run(task);
                // Action > Run starts the suite's executions anew (the executor clears them first); Re Run adds one.
                editor.Tab(ScenarioEditorTabPage.Execution);
                // Re Run is clicked on the execution grid's first row and adds a second execution.
                editor.ExecutionAction("ReRunExecution");
                // The earlier count is 1 (the first run), so the execution waited for is the
                // second.
                BaseTaskExecution second = editor.WaitForVerdict(task, 1);

                editor.Validation("rbValidationTypeBasic");
                var lastResult = editor.Find<Almevan.Shared.UI.CxRichTextBox>("txtLastResult");
                // The last-result box shows the newest execution's result.
                Assert.Equal(second.Result.Trim(), lastResult.Text.Trim());
                // The previous-page link must page back to the first execution's result.
                editor.Click(editor.Find<System.Windows.Forms.LinkLabel>("btnPreviousPage"));

                Assert.NotEqual(second.Result, first.Result);
                Assert.Equal(first.Result.Trim(), lastResult.Text.Trim());
            }
        }

        [Fact]
        public void CommandLineTask_BrowseChoosesTheProgramAndTheLogFile()
        {
            // A unique folder with a small shell script to browse to; the finally block deletes
            // the whole folder.
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "commands_" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(folder);
            string program = System.IO.Path.Combine(folder, "notify.sh");
            System.IO.File.WriteAllText(program, "#!/bin/sh\necho notified\n");
            try
            {
                using (var editor = new Editor())
                {
                    var task = editor.AddTask<CommandLineTaskDefinition>("CommandLine");
                    // Each browse button opens an open or save dialog, which AnswerFileDialog
                    // answers with the given path while the click's call is still inside the
                    // dialog.
                    editor.AnswerFileDialog(program, () => editor.ClickControl("btnBrowse"));
                    editor.AnswerFileDialog(System.IO.Path.Combine(folder, "commands.log"), () => editor.ClickControl("btnBrowseLogsFilePath"));

                    // Browsing writes the chosen program to the task and to the path box, and the
                    // log file to the task.
                    Assert.Equal(program, task.FilePath);
                    Assert.Equal(program, editor.Find<TextBox>("txtPath").Text);
                    Assert.Equal(System.IO.Path.Combine(folder, "commands.log"), task.LogsFilePath);
                    Assert.Empty(editor.Watcher.Closed);
                }
            }
            finally
            {
                System.IO.Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ER7Validation_ProfileBrowsedInTheLibraryChecksTheResultsConformance()
        {
            // A message without PID-3, which the profile requires.
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "result_" + Guid.NewGuid().ToString("N") + ".hl7");
            // Removing "123^^^H" leaves PID-3 empty, which the profile requires, so conformance
            // must fail at PID.3.
            System.IO.File.WriteAllText(file, ADT.Replace("123^^^H", string.Empty));
            // As the Test program starts: the library's documents are read through their providers.
            Almevan.Shared.UI.Util.ApplicationInitializer.Initialize();
            // The library is disposed before the file is gone; its document is the profile that is
            // browsed to below.
            using (var library = new ProfileLibrary())
            using (var editor = new Editor())
            {
                var task = editor.AddTask<CommandLineTaskDefinition>("CommandLine");
                // /bin/cat prints the file given as parameter, so the result is the message
                // written above.
                editor.Type("txtPath", "/bin/cat");
                editor.Type("txtParameters", file);
                editor.Validation("rbValidationTypeER7");
                // The profile browser runs its own message loop, so a timer answers it every 200
                // ms by choosing "adt.cxp". The timer is disposed once the click returns.
                using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
                {
                    timer.Tick += (sender, e) => HL7MessageEditorTests.AnswerLibraryDialog("adt.cxp");
                    timer.Start();
                    editor.ClickControl("btnBrowseProfile");
                }
                // Message conformance is ticked only after the profile is chosen; the task then
                // checks its result against that profile.
                editor.Check("ckUseMessageConformance", true);
                // The browsed profile's id is stored on the task, and the label shows its name.
                Assert.Equal(library.Document.Id, task.SpecificationId);
                Assert.Equal("adt.cxp", editor.Find<Label>("lblProfile").Text);

                BaseTaskExecution execution = editor.Run(task);
                // The run has read the file, so it can go before the screens are checked.
                System.IO.File.Delete(file);
                // Leaving the validation tab and coming back shows it again with the last
                // execution's result and validation.
                editor.Tab(ScenarioEditorTabPage.Configuration);
                editor.Tab(ScenarioEditorTabPage.Validation);
                var tabs = editor.Find<Almevan.Shared.UI.TabControl>("tabControlValidation");
                // The conformance tab holds the message validation control whose errors are
                // checked below.
                tabs.SelectedTab = editor.Find<Almevan.Shared.UI.TabPage>("tabPageMessageConformance");
                Editor.Pump();

                // The missing PID-3 fails validation, and the error text names the position.
                Assert.Equal(ExecutionStatus.ValidationFailed, execution.Verdict);
                Assert.Contains("PID.3", execution.Error);
                Assert.Contains("PID|1", DialogWatcher.Descendants(editor.Find<GroupBox>("panLastResult")).OfType<RichTextBox>().Single().Text);
                // Exactly one conformance error, at PID.3; the rest of the message conforms.
                var error = Assert.Single(DialogWatcher.Descendants(editor.View).OfType<Almevan.Shared.HL7.UI.MessageValidationControl>().Single().MessageValidation.Errors);
                Assert.Equal("PID.3", error.Position);
                // The comparison tab holds the message comparison.
                tabs.SelectedTab = editor.Find<Almevan.Shared.UI.TabPage>("tabPageMessageComparison");
                Editor.Pump();
                // The comparison tab holds exactly one gap analysis control.
                Assert.Single(DialogWatcher.Descendants(tabs.SelectedTab).OfType<Almevan.Shared.HL7.UI.MessageGapAnalysisControl>());
            }
        }

        [Fact]
        public void ER7Validation_ExpectedMessageCountIsKeptWhenTheTaskIsShownAgain()
        {
            using (var editor = new Editor())
            {
                // The first reader task with ER7 validation expecting 3 messages.
                var first = editor.AddTask<FileReaderTaskDefinition>("HL7FileReader");
                editor.Validation("rbValidationTypeER7");
                editor.Check("ckUseExpectedMessageCount", true);
                editor.Type("txtExpectedMessageCount", "3");
                // Another task's ER7 validation, expecting no count, unticks the box.
                editor.AddTask<FileReaderTaskDefinition>("HL7FileReader");
                editor.Validation("rbValidationTypeER7");
                // Shows the first task again, directly on the validation tab.
                editor.Show(first, ScenarioEditorTabPage.Validation);

                // Both the box and the task must still hold 3 after the second task's screen left
                // the box unticked.
                Assert.Equal("3", editor.Find<Control>("txtExpectedMessageCount").Text);
                Assert.Equal(3, first.ExpectedMessageCount);
            }
        }

        [Fact]
        public void DataSetValidation_AdvancedLinkShowsTheOperatorsAndBasicLinkDropsThemOnceConfirmed()
        {
            using (var editor = new Editor())
            {
                var task = editor.AddTask<SQLQueryTaskDefinition>("SQLQuery");
                editor.Validation("rbValidationTypeDataSet");
                // Two rows, so the second row's operator can be set to Or; the operator column is
                // hidden in basic mode.
                editor.AddRow("grdValidations", ("ColumnName", "name"));
                editor.AddRow("grdValidations", ("ColumnName", "id"));
                var grid = editor.Find<Almevan.Shared.UI.CxGridView>("grdValidations");
                Assert.False(grid.Columns["OperatorType"].IsVisible);

                editor.Click(editor.Find<System.Windows.Forms.LinkLabel>("btnAdvancedMode"));
                Assert.True(grid.Columns["OperatorType"].IsVisible);
                // Set on the second row; the first row has no preceding row for an operator to
                // join.
                grid.Rows[1].Cells["OperatorType"].Value = OperatorType.Or;
                // Going back to basic mode asks whether to drop the operators. No keeps the
                // advanced column shown.
                editor.AnswerQuestions(DialogResult.No);
                editor.Click(editor.Find<System.Windows.Forms.LinkLabel>("btnBasicMode"));
                Assert.True(grid.Columns["OperatorType"].IsVisible);
                // Yes switches to basic mode, hides the column and resets the operator that was Or
                // to And.
                editor.AnswerQuestions(DialogResult.Yes);
                editor.Click(editor.Find<System.Windows.Forms.LinkLabel>("btnBasicMode"));

                Assert.False(grid.Columns["OperatorType"].IsVisible);
                // The last validation is the second row, whose Or must now be And.
                Assert.Equal(OperatorType.And, task.Validations.OfType<DataSetValidation>().Last().OperatorType);
            }
        }

        /// <summary>
        /// The Delete key on a validation row, through the program's message loop (Application.Run, which hands keys to
        /// CxGridView.ProcessCmdKey first; Application.DoEvents does not under Mono): the validation leaves the task.
        /// </summary>
        [Fact]
        public void DataSetValidation_DeleteKeyOnARowRemovesTheValidationFromTheTask()
        {
            using (var editor = new Editor())
            {
                var task = editor.AddTask<SQLQueryTaskDefinition>("SQLQuery");
                editor.Validation("rbValidationTypeDataSet");
                editor.AddRow("grdValidations", ("ColumnName", "name"));
                editor.AddRow("grdValidations", ("ColumnName", "id"));
                // The DataGridView found inside the grid control gives the screen rectangle of the
                // first row's ColumnName cell.
                var view = DialogWatcher.Descendants(editor.Find<Almevan.Shared.UI.CxGridView>("grdValidations")).OfType<DataGridView>().First();
                // Screen coordinates are needed because the click is made with the real mouse,
                // which works only while the form is on the screen.
                System.Drawing.Rectangle cell = view.RectangleToScreen(view.GetCellDisplayRectangle(view.Columns["ColumnName"].Index, 0, false));
                // A click on the first row and the Delete key in the loop (the click also closes the Action menu the
                // editor's helpers left holding the keys, as a click does in the program), then the loop ends.
                DialogWatcher.XdotoolInLoop("mousemove " + (cell.X + cell.Width / 2) + " " + (cell.Y + cell.Height / 2) + " click 1 key Delete", 1);
                // Another task shown, then this one again.
                editor.AddTask<CommandLineTaskDefinition>("CommandLine");
                // Reshowing the task on the validation tab rebuilds the grid from the task's
                // validations.
                editor.Show(task, ScenarioEditorTabPage.Validation);

                // Only the "id" row is left, in both the task and the grid.
                Assert.Equal(new[] { "id" }, task.Validations.OfType<DataSetValidation>().Select(validation => validation.ColumnName));
                Assert.Equal(new object[] { "id" }, editor.Find<Almevan.Shared.UI.CxGridView>("grdValidations").Rows.Select(row => row.Cells["ColumnName"].Value));
            }
        }

        [Fact]
        public void InboundHL7Task_CustomResponseTypedInItsMessageConfigurationIsSentBack()
        {
            // A custom acknowledgement with MSA|AE and its own control id CUSTOM01, so it can be
            // told apart from the task's default answer.
            const string response = "MSH|^~\\&|RCV|RFAC|APP|FAC|20240101120001||ACK^A01|CUSTOM01|P|2.5\rMSA|AE|MSG0001\r";
            using (var editor = new Editor())
            {
                var connection = editor.AddConnection(FreePort());
                var task = editor.AddTask<InboundMessageTaskDefinition>("InboundHL7");
                editor.Check("chkUseDefaultConnection", false);
                editor.Select("cboNetworkConnection", connection.Id);
                editor.Type("txtListenToMessageCount", "1");
                // Ticking "custom response" must show the message configuration panel where the
                // response is typed.
                editor.Check("ckUseCustomResponse", true);
                var configuration = editor.Find<Control>("panMessageConfiguration");
                Assert.True(configuration.Visible, "the message configuration stays hidden");
                // The panel's message list control holds a single rich text box in which the
                // response is written.
                RichTextBox text = DialogWatcher.Descendants(configuration).OfType<Almevan.Shared.HL7.UI.LogMessageListControl>().Single().Controls.OfType<RichTextBox>().Single();
                // Typed with newlines as segment ends, as in a text box. The task's template is
                // only checked to contain CUSTOM01.
                text.Text = response.Replace("\r", "\n");
                Editor.Pump();

                // As in the earlier inbound test, the task starts listening before the message is
                // sent.
                int runs = editor.Start(task);
                string acknowledgement = Almevan.Shared.Util.NetworkUtil.SendHL7MessagesToOpenSocket("127.0.0.1", connection.Port, ADT, Encoding.UTF8, 10000, 10, true);
                editor.WaitForVerdict(task, runs);

                Assert.Contains("CUSTOM01", task.CustomResponseTemplate);
                // The acknowledgement received is the custom one: AE with the original control id.
                Assert.Contains("MSA|AE|MSG0001", acknowledgement);
            }
        }

        [Fact]
        public void InboundHL7Tasks_ShownInTurn_TheFirstKeepsItsCustomResponseWhenTheSecondIsEdited()
        {
            using (var editor = new Editor())
            {
                // Ticks "custom response" and writes the text into whichever task is shown.
                Action<string> typeResponse = response =>
                {
                    editor.Check("ckUseCustomResponse", true);
                    DialogWatcher.Descendants(editor.Find<Control>("panMessageConfiguration")).OfType<Almevan.Shared.HL7.UI.LogMessageListControl>().Single().Controls.OfType<RichTextBox>().Single().Text = response;
                    Editor.Pump();
                };
                var first = editor.AddTask<InboundMessageTaskDefinition>("InboundHL7");
                var second = editor.AddTask<InboundMessageTaskDefinition>("InboundHL7");
                editor.Show(first);
                // Written while the first task is shown, with control id FIRST01.
                typeResponse("MSH|^~\\&|RCV|RFAC|APP|FAC|20240101120001||ACK^A01|FIRST01|P|2.5\n");
                editor.Show(second);
                // The same box, now bound to the second task; the first task must keep FIRST01.
                typeResponse("MSH|^~\\&|RCV|RFAC|APP|FAC|20240101120002||ACK^A01|SECOND02|P|2.5\n");

                Assert.Contains("FIRST01", first.CustomResponseTemplate);
                Assert.Contains("SECOND02", second.CustomResponseTemplate);
            }
        }

        [Fact]
        public void StopExecution_EndsARunningCommandWithAStoppedVerdict()
        {
            using (var editor = new Editor())
            {
                var task = editor.AddTask<CommandLineTaskDefinition>("CommandLine");
                // The command would run for 30 seconds, long past the 10-second check below.
                editor.Type("txtPath", "/bin/sleep");
                editor.Type("txtParameters", "30");
                int runs = editor.Start(task);
                // Waits until the new execution exists, so Stop has a running execution to end.
                editor.WaitUntil(() => task.ContainsTaskExecution && task.TaskExecutions.Count > runs);

                var stopped = DateTime.Now;
                // A null node means the task node Start selected, so Action > Stop Execution acts
                // on that task.
                editor.Menu(null, "StopExecution");
                BaseTaskExecution execution = editor.WaitForVerdict(task, runs);

                Assert.Equal(ExecutionStatus.Stopped, execution.Verdict);
                // The verdict must come within 10 seconds of Stop, not after the 30-second sleep.
                Assert.True(DateTime.Now - stopped < TimeSpan.FromSeconds(10), "the command went on after Stop");
            }
        }

        [Fact]
        public void JavascriptTask_RunsTheTypedScriptAndChecksItsResultWithAJavascriptRule()
        {
            using (var editor = new Editor())
            {
                // The task's script hands its result to callback, which becomes the execution's
                // result.
                var task = editor.AddTask<JavascriptTaskDefinition>("Javascript");
                editor.Type(editor.Find<RichTextBox>(null), "callback('ADT^A01 sent');");
                editor.Validation("rbValidationTypeJavascript");
                // Choosing JavaScript validation unticks the basic one; only one validation type
                // is ticked at a time.
                Assert.False(editor.Find<RadioButton>("rbValidationTypeBasic").Checked);
                editor.Click(editor.Find<System.Windows.Forms.LinkLabel>("btnAdd"));
                // Handler for the script dialog opened by the Edit link below. It types the rule
                // and closes the dialog.
                editor.OnDialog<Almevan.Shared.UI.GenericDialog>(dialog =>
                {
                    // The rule calls callback with a message only when the result lacks "A01". The
                    // task's result contains it, so the rule passes.
                    editor.Type(DialogWatcher.Descendants(dialog).OfType<RichTextBox>().First(), "if (context.taskResult.indexOf('A01') < 0) { callback('no admission'); }");
                    dialog.Close();
                });
                var scripts = editor.Find<DataGridView>("grdScripts");
                // Makes the first rule's row current, so that Edit opens that rule.
                scripts.CurrentCell = scripts.Rows[0].Cells["colName"];
                editor.Click(editor.Find<System.Windows.Forms.LinkLabel>("btnEdit"));
                // The dialog is answered on a timer tick, so the test pumps until it has closed.
                editor.WaitUntil(() => !Application.OpenForms.OfType<Almevan.Shared.UI.GenericDialog>().Any());
                // String Comparison clicked, "switch and lose the validation?" answered No: JavaScript Validation stays, alone ticked.
                editor.AnswerQuestions(DialogResult.No);
                // The click on basic validation asks the question answered No, so the radio
                // buttons stay as they were.
                editor.Validation("rbValidationTypeBasic");
                Assert.False(editor.Find<RadioButton>("rbValidationTypeBasic").Checked);
                Assert.True(editor.Find<RadioButton>("rbValidationTypeJavascript").Checked);

                BaseTaskExecution execution = editor.Run(task);

                // The result is the callback's argument as given, with no newline.
                Assert.Equal("ADT^A01 sent", execution.Result);
                Assert.Equal(ExecutionStatus.Succeeded, execution.Verdict);
                // The rule written in the dialog was saved on the validation's single rule.
                Assert.Contains("no admission", task.Validations.OfType<JavascriptValidation>().Single().ValidationRules.Single().Script.Replace("no admission", "no admission"));
            }
        }

        [Fact]
        public void ManualTask_ShowsItsCheckListAndTakesTheStatusGivenThere()
        {
            using (var editor = new Editor())
            {
                var task = editor.AddTask<ManualTaskDefinition>("Manual");
                // The instruction that the check list dialog shows during the run.
                editor.Type("txtInstruction", "Admit the patient");
                editor.Validation("rbValidationTypeCheckList");
                // One check row. The run's dialog lists it with a Status cell.
                editor.AddRow("grdValidations", ("Validation", "The patient is in the ward"));
                // During the run a dialog lists the checks. The handler sets the first check's
                // status and closes it, and the verdict comes from that status.
                editor.OnDialog<Almevan.Shared.UI.GenericDialog>(dialog =>
                {
                    var grid = DialogWatcher.Descendants(dialog).OfType<Almevan.Shared.UI.CxGridView>().First();
                    grid.Rows[0].Cells["Status"].Value = ExecutionStatus.Succeeded;
                    dialog.Close();
                });

                BaseTaskExecution execution = editor.Run(task);

                Assert.Equal(ExecutionStatus.Succeeded, execution.Verdict);
            }
        }

        [Fact]
        public void ManualTask_DocumentBrowsedForACheckIsOpenedFromTheRunsCheckList()
        {
            // The desktop's opener (xdg-open) stands first on the path and notes the document it is given.
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "opener_" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(folder);
            string document = System.IO.Path.Combine(folder, "ward procedure.txt");
            System.IO.File.WriteAllText(document, "Admit the patient in the ward");
            // A script named xdg-open that writes its first argument to an "opened" file in the
            // folder. chmod makes it runnable.
            System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "xdg-open"), "#!/bin/sh\necho \"$1\" > \"" + folder + "/opened\"\n");
            Process.Start("chmod", "+x \"" + System.IO.Path.Combine(folder, "xdg-open") + "\"").WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // The folder goes first on PATH so the script is found before any other xdg-open. The
            // old PATH is restored in the finally block.
            Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
            try
            {
                using (var editor = new Editor())
                {
                    var task = editor.AddTask<ManualTaskDefinition>("Manual");
                    editor.Validation("rbValidationTypeCheckList");
                    editor.AddRow("grdValidations", ("Validation", "The patient is in the ward"));
                    var grid = editor.Find<Almevan.Shared.UI.CxGridView>("grdValidations");
                    // The edit button of the document cell (as the grid raises it) browses for the document.
                    editor.AnswerFileDialog(document, () => typeof(Almevan.Shared.UI.CxGridView).GetMethod("OnEditCellClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .Invoke(grid, new object[] { grid, new Telerik.WinControls.UI.GridViewCellEventArgs(grid.Rows[0], grid.Columns["EditDocument"], null) }));
                    // The browsed path is stored on the check's document.
                    Assert.Equal(document, task.Validations.OfType<CheckListValidation>().Single().Document.FilePath);

                    // During the run the handler clicks the BrowseDocument cell, waits until the
                    // opener has written its file, then sets the status and closes the dialog.
                    editor.OnDialog<Almevan.Shared.UI.GenericDialog>(dialog =>
                    {
                        var checks = DialogWatcher.Descendants(dialog).OfType<Almevan.Shared.UI.CxGridView>().First();
                        DialogWatcher.ClickCell(checks, checks.Rows[0], "BrowseDocument");
                        editor.WaitUntil(() => System.IO.File.Exists(System.IO.Path.Combine(folder, "opened")));
                        checks.Rows[0].Cells["Status"].Value = ExecutionStatus.Succeeded;
                        dialog.Close();
                    });
                    editor.Run(task);

                    // The opener was given the full path, spaces included, as one argument.
                    Assert.Equal(document, System.IO.File.ReadAllText(System.IO.Path.Combine(folder, "opened")).Trim());
                    Assert.Empty(editor.Watcher.Closed);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                // Removes the document, the opener script and the file it wrote.
                System.IO.Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void RestWebServiceTasks_GetFromTheLocalServerAndCheckTheJsonAndTheStatusCode()
        {
            using (var server = new HttpServer())
            using (var editor = new Editor())
            {
                // Yes to "the validations of the other type are lost" (a new web service task checks its HTTP status).
                editor.AnswerQuestions(DialogResult.Yes);
                // Both tasks reach the local server through the same connection.
                var connection = editor.AddConnection(server.Port);
                var patient = editor.AddTask<WebServiceTaskDefinition>("WebService");
                // Each task unticks the default connection and chooses the server's connection.
                editor.Check("ckUseDefaultConnection", false);
                editor.Select("cboNetworkConnection", connection.Id);
                editor.Type("txtUrlService", "patients/1");
                editor.Validation("rbValidationTypeJson");
                // A JSON criterion: $.name must be "Doe", which the server answers for patients/1.
                editor.AddRow("grdCriteria", ("Path", "$.name"), ("ExpectedValue", "Doe"));
                // The second task asks for patients/2, which the server answers with 404 "not
                // found".
                var missing = editor.AddTask<WebServiceTaskDefinition>("WebService");
                editor.Check("ckUseDefaultConnection", false);
                editor.Select("cboNetworkConnection", connection.Id);
                editor.Type("txtUrlService", "patients/2");
                editor.Tab(ScenarioEditorTabPage.Validation);
                // The expected status is 404, so the missing patient counts as a success.
                editor.Select("cboExpectedStatusCode", HttpStatusCode.NotFound);

                // The tasks run one after the other; each Run waits for its own verdict.
                BaseTaskExecution found = editor.Run(patient);
                BaseTaskExecution notFound = editor.Run(missing);

                Assert.Contains("\"Doe\"", found.Result);
                Assert.Equal(ExecutionStatus.Succeeded, found.Verdict);
                Assert.Equal(ExecutionStatus.Succeeded, notFound.Verdict);
            }
        }

        [Fact]
        public void JsonValidation_ExpectedDocumentTypedInTheComparisonIsComparedWithTheResult()
        {
            using (var editor = new Editor())
            {
                var task = editor.AddTask<JavascriptTaskDefinition>("Javascript");
                // The script's result is a JSON document whose name is "Doe".
                editor.Type(editor.Find<RichTextBox>(null), "callback('{\"name\": \"Doe\", \"ward\": 3}');");
                editor.Validation("rbValidationTypeJson");
                // The comparison control holds two synchronized boxes: baseJsonEditor for the
                // expected document and compareToJsonEditor for the result.
                var documents = DialogWatcher.Descendants(editor.Find<Almevan.Shared.Json.UI.JsonComparisonControl>(null)).OfType<Almevan.Shared.UI.SynchronizedScrollsRichTextBox>().ToList();
                RichTextBox expected = documents.Single(text => text.Parent.Name == "baseJsonEditor");
                editor.Type(expected, "{\"name\": \"Roe\", \"ward\": 3}");
                // Typing an expected document enables the comparison validation. The test pumps
                // until it is enabled.
                editor.WaitUntil(() => task.Validations.OfType<JsonComparisonValidation>().Any(validation => validation.Enabled));

                BaseTaskExecution execution = editor.Run(task);
                // Leaving the validation tab and coming back fills the comparison with the run's
                // result.
                editor.Tab(ScenarioEditorTabPage.Configuration);
                editor.Tab(ScenarioEditorTabPage.Validation);

                // "Roe" against "Doe" fails, and the error names the differing property.
                Assert.Equal(ExecutionStatus.ValidationFailed, execution.Verdict);
                Assert.Contains("name", execution.Error);
                // The comparison shows the result beside the expected document.
                Assert.Contains("Roe", expected.Text);
                Assert.Contains("Doe", documents.Single(text => text.Parent.Name == "compareToJsonEditor").Text);
            }
        }

        [Fact]
        public void JsonComparison_FilteredPropertyLeavesTheDifferenceOfASiblingWhoseNameStartsAlike()
        {
            // A filter on $.name leaves that property out of the comparison.
            var options = new Almevan.Shared.Json.Entities.JsonComparisonOptions();
            options.Filter.JsonPaths.Add("$.name");

            // name differs ("Doe" against "Roe") but is filtered out. nameSuffix differs too ("Jr"
            // against "Sr") and shares the prefix "name".
            var differences = new Almevan.Shared.Json.Services.JsonComparisonService().Compare("{\"name\": \"Doe\", \"nameSuffix\": \"Jr\"}", "{\"name\": \"Roe\", \"nameSuffix\": \"Sr\"}", options);

            // Exactly one difference, on nameSuffix: the filter matched the whole property name,
            // not a prefix of it.
            Assert.Equal("nameSuffix", Assert.Single(differences).Path);
        }

        [Fact]
        public void RestWebServiceTask_VerbListOffersEachHttpMethodOnce()
        {
            using (var editor = new Editor())
            {
                editor.AddTask<WebServiceTaskDefinition>("WebService");
                // The verb list's keys, each HTTP method once, in this order.
                Assert.Equal(new[] { "GET", "POST", "PUT", "PATCH", "DELETE" }, editor.Find<ComboBox>("cboVerbs").Items.Cast<KeyValuePair<string, HttpMethodType>>().Select(p => p.Key));
            }
        }

        [Fact]
        public void RestWebServiceTask_HeaderAddedThenDeletedInTheGridIsAddedToThenDeletedFromTheTask()
        {
            using (var editor = new Editor())
            {
                // Yes to "delete the headers" (a new REST task has an Accept header).
                editor.AnswerQuestions(DialogResult.Yes);
                var task = editor.AddTask<WebServiceTaskDefinition>("WebService");
                // The row is written to the task after the Accept header that a new REST task
                // holds.
                editor.AddRow("grdHeaders", ("Name", "X-Ward"), ("Value", "3"));
                // Headers are joined as Name=Value with semicolons, in the task's order: Accept
                // first, then X-Ward.
                Assert.Equal("Accept=application/json;X-Ward=3", string.Join(";", task.Headers.Select(header => header.Name + "=" + header.Value)));

                // Delete-all asks first; the Yes answered above clears every header, Accept
                // included.
                editor.DeleteAll("grdHeaders");
                Assert.Empty(task.Headers);
            }
        }

        [Fact]
        public void SoapWebServiceTask_PostsTheTypedEnvelopeAndChecksTheResponseWithAnXmlValidation()
        {
            using (var server = new HttpServer())
            using (var editor = new Editor())
            {
                // Yes to "the validations of the other type are lost" (a new web service task checks its HTTP status).
                editor.AnswerQuestions(DialogResult.Yes);
                var connection = editor.AddConnection(server.Port);
                var task = editor.AddTask<WebServiceTaskDefinition>("WebService");
                // Switching the task to SOAP brings up the SOAP action and request fields that are
                // filled below.
                editor.Select("cboWebServiceType", WebServiceType.Soap);
                editor.Check("ckUseDefaultConnection", false);
                editor.Select("cboNetworkConnection", connection.Id);
                editor.Type("txtUrlService", "patients");
                // Type sets the combo's text, so any action name can be used, not only listed
                // ones.
                editor.Type("cboSoapAction", "GetPatient");
                editor.Type("txtRequest", "<Envelope><Body><GetPatient><Id>1</Id></GetPatient></Body></Envelope>");
                editor.Validation("rbValidationTypeXML");
                // An XML rule: the XPath's node must equal "Doe", which the server's SOAP answer
                // holds.
                editor.AddRow("grdDataFilters", ("Xpath", "/Envelope/Body/GetPatientResponse/Name"), ("OperationType", FilterOperationType.Equals), ("Criteria", "Doe"));

                BaseTaskExecution execution = editor.Run(task);

                // The server records each request as SOAPAction header, "|", then body, so this
                // checks both the action and the envelope sent.
                Assert.Contains("GetPatient|<Envelope><Body><GetPatient><Id>1</Id>", server.Received);
                Assert.Equal(ExecutionStatus.Succeeded, execution.Verdict);
            }
        }

        [Fact]
        public void HL7FileReaderTask_ReadsTheFilesOfTheTypedDirectoryAndChecksTheMessageCount()
        {
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "reader_" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(folder);
            // Two .hl7 files with different control ids, and a .txt file that the *.hl7 pattern
            // must skip.
            System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "a.hl7"), ADT);
            System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "b.hl7"), ADT.Replace("MSG0001", "MSG0002"));
            System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "c.txt"), "not read");
            try
            {
                using (var editor = new Editor())
                {
                    var task = editor.AddTask<FileReaderTaskDefinition>("HL7FileReader");
                    // The directory method shows the directory and pattern fields and hides the
                    // single file name field.
                    editor.Select("cboMethod", HL7FileReaderType.Directory);
                    Assert.True(editor.Find<Control>("txtDirectoryPath").Visible && editor.Find<Control>("txtFilenamePattern").Visible, "the directory fields are hidden");
                    Assert.False(editor.Find<Control>("txtFilename").Visible, "the file name field stays");
                    editor.Type("txtDirectoryPath", folder);
                    editor.Type("txtFilenamePattern", "*.hl7");
                    editor.Validation("rbValidationTypeER7");
                    editor.Check("ckUseExpectedMessageCount", true);
                    // Two matching files hold one message each, so a count of 2 passes.
                    editor.Type("txtExpectedMessageCount", "2");

                    BaseTaskExecution execution = editor.Run(task);

                    // The second file's message is in the result, and the .txt file's text is not.
                    Assert.Contains("MSG0002", execution.Result);
                    Assert.DoesNotContain("not read", execution.Result);
                    Assert.Equal(ExecutionStatus.Succeeded, execution.Verdict);
                }
            }
            finally
            {
                System.IO.Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void SQLQueryTask_QueriesThePostgreSqlDatabaseAndChecksTheDataSet()
        {
            using (var database = new PostgreSqlServer())
            using (var editor = new Editor())
            {
                // Two patients; the query below selects only id 1.
                database.Run("CREATE TABLE patient (id int, name varchar(20)); INSERT INTO patient VALUES (1, 'Doe'), (2, 'Roe');");
                // A uniquely named connection to the local server, added to the shared settings
                // and removed in the finally block.
                var connection = new DatabaseConnection("hl7log " + Guid.NewGuid().ToString("N"), DatabaseType.PostgreSQL, database.ConnectionString);
                ApplicationContext.Instance.CommonSettings.DatabaseConnections.Add(connection);
                try
                {
                    var task = editor.AddTask<SQLQueryTaskDefinition>("SQLQuery");
                    editor.Check("chkUseDefaultConnection", false);
                    // Choose selects the connection and raises the committed-selection event that
                    // the editor reacts to.
                    editor.Choose("cbxDatabaseConnection", connection);
                    editor.Type("txtQuery", "SELECT name FROM patient WHERE id = 1");
                    editor.Validation("rbValidationTypeDataSet");
                    // A data set rule: column name Is Equals "Doe".
                    editor.AddRow("grdValidations", ("ColumnName", "name"), ("IsType", FilterIsType.Is), ("OperationType", FilterOperationType.Equals), ("RightCriteria", "Doe"));

                    BaseTaskExecution execution = editor.Run(task);
                    // Leaving the validation tab and coming back shows the data set read by the
                    // run.
                    editor.Tab(ScenarioEditorTabPage.Configuration);
                    editor.Tab(ScenarioEditorTabPage.Validation);

                    Assert.Contains("Doe", execution.Result);
                    Assert.Equal(ExecutionStatus.Succeeded, execution.Verdict);
                    // The validation tab shows the data set read.
                    var dataSet = DialogWatcher.Descendants(editor.Find<GroupBox>("panDataSetResults")).OfType<Almevan.Shared.UI.CxGridView>().Single();
                    Assert.Equal("Doe", dataSet.Rows[0].Cells["name"].Value);
                }
                finally
                {
                    ApplicationContext.Instance.CommonSettings.DatabaseConnections.Remove(connection);
                }
            }
        }

        [Fact]
        public void SQLQueryTask_QueryBuilderRunsTheTypedQueryAndGivesItToTheTask()
        {
            using (var database = new PostgreSqlServer())
            using (var editor = new Editor())
            {
                database.Run("CREATE TABLE patient (id int, name varchar(20)); INSERT INTO patient VALUES (1, 'Doe');");
                var connection = new DatabaseConnection("hl7log " + Guid.NewGuid().ToString("N"), DatabaseType.PostgreSQL, database.ConnectionString);
                ApplicationContext.Instance.CommonSettings.DatabaseConnections.Add(connection);
                try
                {
                    var task = editor.AddTask<SQLQueryTaskDefinition>("SQLQuery");
                    editor.Check("chkUseDefaultConnection", false);
                    editor.Choose("cbxDatabaseConnection", connection);
                    // An empty handler adds the query builder to the watcher's accepted forms; the
                    // test drives the builder itself.
                    editor.OnDialog<Almevan.Shared.UI.QueryBuilder>(form => { });
                    editor.Click(editor.Find<System.Windows.Forms.LinkLabel>("btnOpenQueryBuilder"));
                    editor.WaitUntil(() => Application.OpenForms.OfType<Almevan.Shared.UI.QueryBuilder>().Any(form => form.Visible));
                    var builder = Application.OpenForms.OfType<Almevan.Shared.UI.QueryBuilder>().Single();
                    // About a second of message pumping (20 rounds of Pump) lets the builder
                    // finish loading before its query is set.
                    for (int i = 0; i < 20; i++)
                    {
                        Editor.Pump();
                    }
                    builder.txtSqlQuery.Text = "SELECT name FROM patient";
                    // Pushes the query text through the builder's validation so that Execute uses
                    // it.
                    builder.ValidateChildren();
                    DialogWatcher.Descendants(builder).OfType<Button>().Single(button => button.Name == "btnExecute").PerformClick();
                    // Execute fills a result grid once the query returns; the test pumps until one
                    // grid has rows.
                    editor.WaitUntil(() => DialogWatcher.Descendants(builder).OfType<Almevan.Shared.UI.CxGridView>().Any(grid => grid.Rows.Count > 0));
                    Assert.Equal("Doe", DialogWatcher.Descendants(builder).OfType<Almevan.Shared.UI.CxGridView>().Single(grid => grid.Rows.Count > 0).Rows[0].Cells["name"].Value);
                    // OK closes the builder and hands its query to the task.
                    DialogWatcher.Descendants(builder).OfType<Button>().Single(button => button.Name == "btnOk").PerformClick();
                    editor.WaitUntil(() => !Application.OpenForms.OfType<Almevan.Shared.UI.QueryBuilder>().Any());

                    Assert.Equal("SELECT name FROM patient", task.SQLQuery);
                    Assert.Empty(editor.Watcher.Closed);
                }
                finally
                {
                    ApplicationContext.Instance.CommonSettings.DatabaseConnections.Remove(connection);
                }
            }
        }

        /// <summary>
        /// A query typed with the keys into the SQL task's query box (clicked with the mouse, in the program's loop) is the
        /// task's: shown again after another task.
        /// </summary>
        [Fact]
        public void SQLQueryTask_QueryTypedInTheBoxIsKeptWhenTheTaskIsShownAgain()
        {
            using (var editor = new Editor())
            {
                var task = editor.AddTask<SQLQueryTaskDefinition>("SQLQuery");
                var box = editor.Find<Control>("txtQuery");
                // The centre of the query box, in screen coordinates for the real mouse.
                System.Drawing.Point centre = box.PointToScreen(new System.Drawing.Point(box.Width / 2, box.Height / 2));
                // Clicks the box and types the query with real key presses.
                DialogWatcher.XdotoolInLoop("mousemove " + centre.X + " " + centre.Y + " click 1 type \"SELECT name FROM patient\"", 2);
                // Showing another task and then this one again rebuilds the box from the task.
                editor.AddTask<CommandLineTaskDefinition>("CommandLine");
                editor.Show(task);

                Assert.Equal("SELECT name FROM patient", editor.Find<Control>("txtQuery").Text);
                Assert.Equal("SELECT name FROM patient", task.SQLQuery);
            }
        }

        /// <summary>
        /// "Use default connection" and "Save result to file" unticked and ticked with the mouse, in the program's loop: the
        /// connection list is enabled and the log file box shown (each read again from the changed task).
        /// </summary>
        [Fact]
        public void SQLQueryTask_DefaultConnectionUntickedAndLogsTicked_EnablesTheConnectionListAndShowsTheLogFileBox()
        {
            using (var editor = new Editor())
            {
                var task = editor.AddTask<SQLQueryTaskDefinition>("SQLQuery");
                // Builds a command that clicks 8 pixels in from the left edge at half height,
                // where the check box's box is, then pauses 0.3 seconds.
                Func<string, string> click = name =>
                {
                    Control box = editor.Find<Control>(name);
                    System.Drawing.Point point = box.PointToScreen(new System.Drawing.Point(8, box.Height / 2));
                    return "mousemove " + point.X + " " + point.Y + " click 1 sleep 0.3 ";
                };
                // Both check boxes are clicked in one run of the loop.
                DialogWatcher.XdotoolInLoop(click("chkUseDefaultConnection") + click("chkLogsEnabled"), 2);

                Assert.False(task.UseDefaultConnection);
                // The connection list is enabled once the default connection is unticked.
                Assert.True(editor.Find<ComboBox>("cbxDatabaseConnection").Enabled, "the connection list stays disabled");
                Assert.True(editor.Find<Control>("panLogsFilePath").Visible, "the log file box stays hidden");
            }
        }

        /// <summary>
        /// The SQL task's database connection editor tests a connection with a wrong password: the error says so, and the
        /// editor and the window behind it are enabled again after it (the user tests again: the editor takes the click).
        /// </summary>
        [Fact]
        public void SQLQueryTask_DatabaseConnectionEditorTellsAWrongPasswordAndStaysEnabled()
        {
            using (var database = new PostgreSqlServer())
            using (var editor = new Editor())
            {
                // The connection string with its password replaced, so the server refuses the
                // login.
                var connection = new DatabaseConnection("hl7log " + Guid.NewGuid().ToString("N"), DatabaseType.PostgreSQL, database.ConnectionString.Replace("Password=almevan", "Password=wrong"));
                ApplicationContext.Instance.CommonSettings.DatabaseConnections.Add(connection);
                try
                {
                    editor.AddTask<SQLQueryTaskDefinition>("SQLQuery");
                    editor.Check("chkUseDefaultConnection", false);
                    editor.Choose("cbxDatabaseConnection", connection);
                    var shown = new List<string>();
                    // The connection editor is accepted by the watcher but not answered. Each
                    // message box's text is recorded and the box closed.
                    editor.OnDialog<Almevan.Shared.UI.DatabaseConnectionEditor>(form => { });
                    editor.OnDialog<Almevan.Shared.UI.MessageBox>(box =>
                    {
                        shown.Add(string.Join(" ", DialogWatcher.Descendants(box).Select(control => control.Text)));
                        box.Close();
                    });
                    Control edit = editor.Find<Control>("btnEditDatabaseConnection");
                    // Raises the edit button's click as a user click would, opening the connection
                    // editor.
                    typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(edit, new object[] { EventArgs.Empty });
                    editor.WaitUntil(() => Application.OpenForms.OfType<Almevan.Shared.UI.DatabaseConnectionEditor>().Any(form => form.Visible));
                    var dialog = Application.OpenForms.OfType<Almevan.Shared.UI.DatabaseConnectionEditor>().Single();
                    // Testing needs the editor's chosen connection, so the test waits for it to be
                    // set.
                    editor.WaitUntil(() => dialog.SelectedDatabaseConnection != null);

                    // Three tests in a row. Each waits for its message box and for the wait icon
                    // to go before the next, so a stuck disabled state would show on the second or
                    // third try.
                    for (int attempt = 1; attempt <= 3; attempt++)
                    {
                        DialogWatcher.Descendants(dialog).OfType<Button>().Single(button => button.Name == "btnTestConnection").PerformClick();
                        editor.WaitUntil(() => shown.Count == attempt && !Application.OpenForms.OfType<Almevan.Shared.UI.WaitIcon>().Any());
                    }

                    // All three boxes mention the password.
                    Assert.Equal(3, shown.Count(text => text.Contains("password")));
                    Assert.True(dialog.Enabled, "the editor stayed disabled");
                    // The window that opened the editor is enabled again too.
                    Assert.True(edit.FindForm().Enabled, "the window behind the editor stayed disabled");
                    dialog.Close();
                }
                finally
                {
                    ApplicationContext.Instance.CommonSettings.DatabaseConnections.Remove(connection);
                }
            }
        }

        [Fact]
        public void SQLQueryTask_DatabaseConnectionEditor_TwoNewConnectionsInOneSitting_ClosesWithOkAndWithCancel()
        {
            using (var editor = new Editor())
            {
                var task = editor.AddTask<SQLQueryTaskDefinition>("SQLQuery");
                editor.Check("chkUseDefaultConnection", false);
                // Mono commits an item reached by the keyboard in the open list before selecting it: nothing is chosen yet.
                editor.Choose("cbxDatabaseConnection", null);
                // No connection has been committed to the task yet.
                Assert.Null(task.DatabaseConnectionName);
                editor.OnDialog<Almevan.Shared.UI.DatabaseConnectionEditor>(form => { });
                try
                {
                    // One sitting closed with OK and one with Cancel.
                    foreach (string button in new[] { "btnOk", "btnCancel" })
                    {
                        // Opens the connection editor through the edit button's click handler.
                        typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(editor.Find<Control>("btnEditDatabaseConnection"), new object[] { EventArgs.Empty });
                        // Waits for the visible editor whose data is loaded.
                        var dialog = DialogWatcher.WaitFor(() => Application.OpenForms.OfType<Almevan.Shared.UI.DatabaseConnectionEditor>().FirstOrDefault(form => form.Visible && form.DatabaseConnectionEditorData != null));
                        // New, a PostgreSQL connection named; New again, named: each name goes to its own connection.
                        DialogSteps.Click(dialog, "btnNew");
                        DialogSteps.Type(dialog, "txtName", "pg one " + button);
                        DialogSteps.Get<ComboBox>(dialog, "cboDatabaseType").SelectedValue = DatabaseType.PostgreSQL;
                        DialogSteps.Click(dialog, "btnNew");
                        DialogSteps.Type(dialog, "txtName", "pg two " + button);
                        // Clicks the button under test, which must close and dispose the editor.
                        DialogSteps.Click(dialog, button);
                        editor.WaitUntil(() => dialog.IsDisposed);
                        Assert.True(dialog.IsDisposed, button + " left the editor open");
                    }
                    Assert.Empty(editor.Watcher.Closed);
                    // Only the OK sitting's two connections are kept, in order and with their own
                    // types; the Cancel sitting adds none.
                    Assert.Equal(new[] { "pg one btnOk PostgreSQL", "pg two btnOk MsSQL" }, ApplicationContext.Instance.CommonSettings.DatabaseConnections.Where(connection => connection.Name.StartsWith("pg ")).Select(connection => connection.Name + " " + connection.DatabaseType).ToArray());
                }
                finally
                {
                    // Removes every test connection and saves, so the stored settings hold none of
                    // them.
                    ApplicationContext.Instance.CommonSettings.DatabaseConnections.RemoveAll(connection => connection.Name.StartsWith("pg "));
                    ApplicationContext.Instance.SaveCommonSettings();
                }
            }
        }

        [Fact]
        public void ExecutionTab_ReRunsAnExecutionAndSavesItAsASuite()
        {
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "executions_" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(folder);
            try
            {
                using (var editor = new Editor())
                {
                    var task = editor.AddTask<CommandLineTaskDefinition>("CommandLine");
                    editor.Type("txtPath", "/bin/echo");
                    editor.Type("txtParameters", "ADT^A01 sent");
                    // One execution from Action > Run before the execution tab is used.
                    editor.Run(task);
                    editor.Tab(ScenarioEditorTabPage.Execution);

                    // Re Run from the first row's menu adds a second execution; WaitForVerdict
                    // with 1 waits for it.
                    editor.ExecutionAction("ReRunExecution");
                    BaseTaskExecution rerun = editor.WaitForVerdict(task, 1);
                    // Leaving the execution tab and coming back refreshes the grid with both
                    // executions.
                    editor.Tab(ScenarioEditorTabPage.Configuration);
                    editor.Tab(ScenarioEditorTabPage.Execution);
                    string path = System.IO.Path.Combine(folder, "execution.cxs");
                    // Save Execution asks for a file, which is answered with a path in the test's
                    // folder.
                    editor.AnswerFileDialog(path, () => editor.ExecutionAction("SaveExecution"));

                    // The first run and the rerun.
                    Assert.Equal(2, task.TaskExecutions.Count);
                    Assert.Equal("ADT^A01 sent", rerun.Result.Trim());
                    // The folder holds only the saved file; it loads as a suite of one scenario,
                    // one action and one task.
                    var saved = Almevan.Test.BusinessObject.Util.ScenarioSuiteUtil.LoadScenarioSuite(System.IO.Directory.GetFiles(folder).Single());
                    var savedTask = (CommandLineTaskDefinition)saved.Scenarios.Single().Actions.Single().Tasks.Single();
                    Assert.Equal("/bin/echo", savedTask.FilePath);
                }
            }
            finally
            {
                System.IO.Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void FileOpen_OpensTheSavedSuiteAgainWithNoErrorBox()
        {
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "suites_" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(folder);
            string path = System.IO.Path.Combine(folder, "admissions.cxs");
            try
            {
                using (var editor = new Editor())
                {
                    // No to saving the changes first; an error box fails the test.
                    editor.AnswerQuestions(DialogResult.No);
                    // Saves the new, empty suite to the file.
                    editor.AnswerFileDialog(path, () => editor.MenuItem("mnuMenuFileSave").PerformClick());
                    editor.WaitUntil(() => System.IO.File.Exists(path));
                    // A task added after saving, so the file lacks it.
                    editor.AddTask<CommandLineTaskDefinition>("CommandLine");
                    // The scenario shown on its configuration tab (closing the suite leaves no node selected: the tab changes).
                    object shown = editor.View.ScenarioSuiteTree.ScenarioSuiteMainNode.Tag;
                    // Selects the last scenario node.
                    editor.View.SelectedSuiteSourceNode = editor.View.ScenarioSuiteTree.ScenarioSuiteMainNode.Nodes.Cast<TreeNode>().Last();
                    editor.Tab(ScenarioEditorTabPage.Configuration);
                    // File > Open of the saved file; the question about saving changes is answered
                    // No.
                    editor.AnswerFileDialog(path, () => editor.MenuItem("mnuMenuFileOpen").PerformClick());
                    // Waits until the tree shows a different suite object than the one shown
                    // before opening.
                    editor.WaitUntil(() => editor.View.ScenarioSuiteTree.ScenarioSuiteMainNode?.Tag is ScenarioSuiteDefinition suite && suite != shown);

                    var opened = (ScenarioSuiteDefinition)editor.View.ScenarioSuiteTree.ScenarioSuiteMainNode.Tag;
                    // The reopened suite is the one saved, without the task added afterwards.
                    Assert.False(opened.Scenarios.Last().Actions.Last().ContainsTask, "the task added after saving was kept");
                    Assert.Empty(editor.Watcher.Closed);
                }
            }
            finally
            {
                System.IO.Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void FileOpen_TheSavedReaderTaskShowsItsEncodingAndIsSavedAgainWithItsName()
        {
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "suites_" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(folder);
            string path = System.IO.Path.Combine(folder, "readers.cxs");
            try
            {
                using (var editor = new Editor())
                {
                    // An error box fails the test.
                    editor.AnswerQuestions(DialogResult.No);
                    // A reader task with its defaults, saved as they are.
                    editor.AddTask<FileReaderTaskDefinition>("HL7FileReader");
                    editor.AnswerFileDialog(path, () => editor.MenuItem("mnuMenuFileSave").PerformClick());
                    editor.WaitUntil(() => System.IO.File.Exists(path));
                    // The first saved text, compared later with the text saved after reopening.
                    string saved = System.IO.File.ReadAllText(path);
                    object shown = editor.View.ScenarioSuiteTree.ScenarioSuiteMainNode.Tag;
                    editor.AnswerFileDialog(path, () => editor.MenuItem("mnuMenuFileOpen").PerformClick());
                    editor.WaitUntil(() => editor.View.ScenarioSuiteTree.ScenarioSuiteMainNode?.Tag is ScenarioSuiteDefinition suite && suite != shown);

                    // The reopened reader shown on its configuration tab, then the suite saved again as it was.
                    editor.View.SelectedSuiteSourceNode = editor.View.ScenarioSuiteTree.ScenarioSuiteMainNode.LastNode.LastNode.LastNode;
                    editor.Tab(ScenarioEditorTabPage.Configuration);
                    // The reopened reader shows the default reader encoding; a null selection
                    // counts as an empty string.
                    Assert.Equal(Almevan.Shared.Util.EncodingUtil.HL7_READER_DEFAULT_ENCODING, ((Almevan.Shared.UI.EncodingComboBox)editor.Find<ComboBox>("cboEncoding")).SelectedEncoding ?? string.Empty);
                    // The file is deleted so the wait below sees the new save.
                    System.IO.File.Delete(path);
                    editor.AnswerFileDialog(path, () => editor.MenuItem("mnuMenuFileSave").PerformClick());
                    editor.WaitUntil(() => System.IO.File.Exists(path));
                    // Saving again gives the same text: nothing was renamed or lost on the reopen.
                    Assert.Equal(saved, System.IO.File.ReadAllText(path));
                    Assert.Empty(editor.Watcher.Closed);
                }
            }
            finally
            {
                System.IO.Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// The HL7 v2.x validation grid, whose basic mode hides columns left of Criteria: a mouse click on a rule's
        /// Criteria cell names that cell and picks that rule, which stays (the click once landed on Delete).
        /// </summary>
        [Fact]
        public void HL7Validation_AClickOnACriteriaCellPicksThatRuleAndKeepsIt()
        {
            using (var editor = new Editor())
            {
                editor.AddTask<OutboundMessageTaskDefinition>("OutboundHL7");
                // Two rules, MSA-1 "AA" and PID-3 "123"; the click targets the first.
                editor.FieldCriteria("MSA", 1, "AA");
                editor.FieldCriteria("PID", 3, "123");
                var grid = editor.Find<Almevan.Shared.UI.CxGridView>("grdDataFilters");
                var clicked = new List<string>();
                // Records the column of each cell click the grid raises.
                grid.CellClick += (sender, e) => clicked.Add(e.Column.Name);

                Telerik.WinControls.UI.GridViewRowInfo rule = grid.Rows[0];
                // A real mouse click on the first rule's Criteria cell.
                DialogWatcher.ClickCell(grid, rule, "Criteria");

                // Exactly one click was raised, on Criteria, and no other column.
                Assert.Equal(new[] { "Criteria" }, clicked);
                // Both rules are still there with their criteria.
                Assert.Equal(new[] { "AA", "123" }, grid.Rows.Select(row => row.Cells["Criteria"].Value));
                // The clicked rule became the current row.
                Assert.Same(rule, grid.CurrentRow);
            }
        }

        /// <summary>
        /// Binding to port 0 has the system pick a free port. The listener is stopped so the port
        /// can be used by the caller.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// The scenario editor in a form, with a new suite holding one scenario and one action, and the helpers that
        /// type into its screens.
        /// </summary>
        private sealed class Editor : IDisposable
        {
            /// <summary>
            /// The form of Mono's open and save dialogs, which the tests answer themselves.
            /// </summary>
            private const string FileDialogForm = "System.Windows.Forms.CommonDialog+DialogForm";
            /// <summary>
            /// Menu entries and grid menus are found by the text of these resource keys, so the
            /// helpers work in whatever language the resources are in.
            /// </summary>
            public static readonly ResourceManager EditorResources = new ResourceManager("Almevan.Test.Shared.Resources.Resource", typeof(ScenarioEditorControl).Assembly);
            // At the screen's top left: the cells clicked with the mouse are on the screen.
            private readonly Form _form = new Form { Width = 1280, Height = 900, StartPosition = FormStartPosition.Manual };
            /// <summary>
            /// Connections added by AddConnection, removed from the shared settings in Dispose.
            /// </summary>
            private readonly List<NetworkConnection> _connections = new List<NetworkConnection>();
            /// <summary>
            /// The action that AddTask adds tasks to; it is set once in the constructor.
            /// </summary>
            private readonly TreeNode _actionNode;
            /// <summary>
            /// One handler per dialog type; a later OnDialog for the same type replaces the
            /// earlier.
            /// </summary>
            private readonly Dictionary<Type, Action<Form>> _dialogs = new Dictionary<Type, Action<Form>>();
            /// <summary>
            /// Forms already handed to their handler, so each dialog instance is answered only
            /// once.
            /// </summary>
            private readonly HashSet<Form> _handled = new HashSet<Form>();
            /// <summary>
            /// Polls the open forms every 100 ms for dialogs with a registered handler.
            /// </summary>
            private readonly System.Windows.Forms.Timer _dialogTimer = new System.Windows.Forms.Timer { Interval = 100 };
            private ScenarioEditorControl _view;
            /// <summary>
            /// The task node last added, shown or started; Menu with a null node acts on it.
            /// </summary>
            private TreeNode _taskNode;
            /// <summary>
            /// The latest exception thrown by a dialog handler. It is never cleared, so once set,
            /// every later WaitUntil throws.
            /// </summary>
            private Exception _dialogError;

            public Editor()
            {
                // The editor is shown as the Test program shows it.
                ApplicationContext.Instance.ApplicationCode = ApplicationCode.Test;
                // The navigation manager hands over the editor control, which is docked to fill
                // the test form.
                Presenter = Almevan.Test.Shared.NavigationManager.Instance.ShowScenarioEditorControl(control =>
                {
                    _view = control;
                    control.Dock = DockStyle.Fill;
                    _form.Controls.Add(control);
                });
                _form.Show();
                // The watcher accepts the test form, any dialog type with a handler (checked when
                // a form appears, so handlers registered later count) and the open/save dialog
                // form.
                Watcher = new DialogWatcher(form => form == _form || _dialogs.ContainsKey(form.GetType()) || form.GetType().FullName == FileDialogForm);
                _dialogTimer.Tick += (sender, e) =>
                {
                    // A snapshot of the open forms, since handlers open and close forms.
                    // _handled.Add is false for a form already answered, which filters it out.
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(form => form.Visible && _dialogs.ContainsKey(form.GetType()) && _handled.Add(form)).ToList())
                    {
                        // The handler is posted to the dialog's message queue, so it runs after
                        // the tick returns, from whatever loop is pumping, such as a modal
                        // dialog's own.
                        dialog.BeginInvoke(new Action(() =>
                        {
                            try
                            {
                                _dialogs[dialog.GetType()](dialog);
                            }
                            catch (Exception ex)
                            {
                                // A handler's failure is kept, not thrown from the queued call, so
                                // WaitUntil can rethrow it in the test.
                                _dialogError = ex;
                            }
                        }));
                    }
                };
                _dialogTimer.Start();
                // A new suite, then Action > New Scenario > Blank on the suite node, then Action >
                // New Action on that scenario. Each new node is the last child of its parent.
                Presenter.CreateNewSuite(null);
                TreeNode suiteNode = _view.ScenarioSuiteTree.ScenarioSuiteMainNode;
                Menu(suiteNode, "NewScenario", "NewScenarioBlank");
                TreeNode scenarioNode = suiteNode.Nodes.Cast<TreeNode>().Last();
                Menu(scenarioNode, "NewAction");
                _actionNode = scenarioNode.Nodes.Cast<TreeNode>().Last();
            }

            public ScenarioEditorControlPresenter Presenter { get; }

            public ScenarioEditorControl View => _view;

            public DialogWatcher Watcher { get; }

            /// <summary>
            /// The text of the last question box answered with a matching button.
            /// </summary>
            public string Asked { get; private set; }

            /// <summary>
            /// Answers each dialog of a type, once shown, as the user would.
            /// </summary>
            public void OnDialog<TForm>(Action<TForm> answer) where TForm : Form
            {
                // Wraps the typed handler so it can be stored by form type.
                _dialogs[typeof(TForm)] = form => answer((TForm)form);
            }

            /// <summary>
            /// Answers each question box; any other box (an error) fails the test.
            /// </summary>
            public void AnswerQuestions(DialogResult answer)
            {
                OnDialog<Almevan.Shared.UI.MessageBox>(box =>
                {
                    // The button of the box whose DialogResult is the answer. A box without one,
                    // such as an error with only OK when the answer is No, closes and throws.
                    var button = DialogWatcher.Descendants(box).OfType<System.Windows.Forms.Button>().FirstOrDefault(entry => entry.DialogResult == answer);
                    if (button == null)
                    {
                        box.Close();
                        // Thrown inside the queued handler; it is stored and rethrown by the next
                        // WaitUntil.
                        throw new InvalidOperationException(box.Text + ": " + string.Join(" ", DialogWatcher.Descendants(box).Select(control => control.Text)));
                    }
                    // The question's text, all of the box's controls joined with spaces.
                    Asked = string.Join(" ", DialogWatcher.Descendants(box).Select(control => control.Text));
                    button.PerformClick();
                });
            }

            public ToolStripMenuItem MenuItem(string name)
            {
                // Searches every menu strip of the editor, nested entries included. Single fails
                // when the name is missing or repeated.
                return DialogWatcher.Descendants(_view).OfType<MenuStrip>().SelectMany(strip => DialogWatcher.MenuItems(strip.Items)).OfType<ToolStripMenuItem>().Single(item => item.Name == name);
            }

            /// <summary>
            /// Does what shows an open or save dialog and answers it with a file: the dialog runs a message loop of its
            /// own, so it is answered from a timer. Mono's opens in the folder it showed last (a folder typed in its save
            /// dialog is taken as the file's name): that is the file's folder, where the name alone is typed.
            /// </summary>
            public void AnswerFileDialog(string path, Action showDialog)
            {
                // Sets the file dialog's remembered last folder to the file's folder, so that
                // typing the file's name alone selects the file.
                typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig").GetMethod("SetValue", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                    .Invoke(null, new object[] { "FileDialog", "LastFolder", System.IO.Path.GetDirectoryName(path) });
                // A budget of ticks, passed by reference to the answering helper on each tick.
                int ticks = 10;
                // The timer runs only while showDialog runs. Disposing it after the dialog returns
                // stops further answers.
                using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
                {
                    timer.Tick += (sender, e) => DocumentLibraryTests.AnswerOpenDialog(path, ref ticks);
                    timer.Start();
                    showDialog();
                }
            }

            public NetworkConnection AddConnection(int port)
            {
                // A connection to the loopback address on the given port, named like "Peer 40123"
                // and given a fresh id.
                var connection = new NetworkConnection("127.0.0.1", port, 5) { Id = Guid.NewGuid().ToString(), Name = "Peer " + port };
                ApplicationContext.Instance.CommonSettings.NetworkConnections.Add(connection);
                _connections.Add(connection);
                return connection;
            }

            /// <summary>
            /// Adds a task through Action › New Task and shows its configuration.
            /// </summary>
            public T AddTask<T>(string type) where T : BaseTaskDefinition
            {
                // The entry key is "NewTask" plus the type, for example NewTaskCommandLine under
                // New Task.
                Menu(_actionNode, "NewTask", "NewTask" + type);
                // The new task is the action's last child node.
                _taskNode = _actionNode.Nodes.Cast<TreeNode>().Last();
                _view.SelectedSuiteSourceNode = _taskNode;
                Tab(ScenarioEditorTabPage.Configuration);
                // The node's Tag is the task definition. The cast throws if T does not match the
                // type added.
                return (T)_taskNode.Tag;
            }

            /// <summary>
            /// Selects the node of a task of the action and shows its configuration.
            /// </summary>
            public void Show(BaseTaskDefinition task)
            {
                // Finds the node whose Tag is this very task object; Single fails if none is
                // found.
                _taskNode = _actionNode.Nodes.Cast<TreeNode>().Single(node => node.Tag == task);
                _view.SelectedSuiteSourceNode = _taskNode;
                Tab(ScenarioEditorTabPage.Configuration);
            }

            public void Tab(ScenarioEditorTabPage tab)
            {
                // Changing the tab, then pumping, lets the editor refresh the tab's controls.
                _view.SelectedTabDetail = tab;
                Pump();
            }

            /// <summary>
            /// Finds a shown control of the editor by its name (or the first of its type when no name is given).
            /// </summary>
            public T Find<T>(string name) where T : Control
            {
                // The first match in the editor's control order. The assertion names the missing
                // control instead of failing later on null.
                T found = DialogWatcher.Descendants(_view).OfType<T>().FirstOrDefault(control => name == null || control.Name == name);
                Assert.True(found != null, "no " + typeof(T).Name + " " + name + " in the editor");
                return found;
            }

            public void Type(Control control, string text)
            {
                // Setting Text and then leaving the control writes its bindings as leaving it
                // would.
                control.Text = text;
                Leave(control);
            }

            public void Type(string name, string text)
            {
                Type(Find<Control>(name), text);
            }

            public void Click(System.Windows.Forms.LinkLabel link)
            {
                // Calls the link's protected click handler with its first link, or null when it
                // has none.
                var method = typeof(System.Windows.Forms.LinkLabel).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                method.Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links.Count > 0 ? link.Links[0] : null) });
                Pump();
            }

            /// <summary>
            /// Chooses an item of a combo box as the user does (the combo tells the choice was committed).
            /// </summary>
            public void Choose(string name, object item)
            {
                var box = Find<ComboBox>(name);
                // Setting SelectedItem does not raise the committed event, so the handler is
                // called directly.
                box.SelectedItem = item;
                typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
                Pump();
            }

            public void Check(string name, bool value)
            {
                var box = Find<CheckBox>(name);
                // Sets Checked and writes the box's bindings.
                box.Checked = value;
                Leave(box);
            }

            public void Select(string name, object value)
            {
                var box = Find<ComboBox>(name);
                // Selects by the combo's value, such as a connection id or enum value, not by its
                // text.
                box.SelectedValue = value;
                Leave(box);
            }

            /// <summary>
            /// Chooses the ER7 validation and adds a field criterion (segment, field, "Is", "Equals", value) in its grid.
            /// </summary>
            public void FieldCriteria(string segment, int field, string criteria)
            {
                Validation("rbValidationTypeER7");
                // One rule per field: segment, field number, Is, Equals and the expected text.
                AddRow("grdDataFilters", ("Segment", segment), ("Field", field), ("IsType", FilterIsType.Is), ("OperationType", FilterOperationType.Equals), ("Criteria", criteria));
            }

            /// <summary>
            /// Shows the validation tab and chooses a validation type there.
            /// </summary>
            public void Validation(string typeButton)
            {
                // Validation radio buttons are on the validation tab, so it is shown first.
                Tab(ScenarioEditorTabPage.Validation);
                Find<RadioButton>(typeButton).Checked = true;
                Pump();
            }

            /// <summary>
            /// Clicks the Add link of a grid and fills the cells of the new row.
            /// </summary>
            public void AddRow(string gridName, params (string Column, object Value)[] cells)
            {
                // Searches the editor's own controls for the grid.
                AddRow(_view, gridName, cells);
            }

            public void AddRow(Control parent, string gridName, params (string Column, object Value)[] cells)
            {
                // The first grid of that name under the parent. Rows can be added only once the
                // grid is bound, so the helper waits for a data source.
                var grid = DialogWatcher.Descendants(parent).OfType<Almevan.Shared.UI.CxGridView>().First(control => control.Name == gridName);
                WaitUntil(() => grid.DataSource != null);
                // Add appends a new row; the row is taken as the last one and made current before
                // its cells are written.
                grid.AddButton.PerformClick();
                Pump();
                Telerik.WinControls.UI.GridViewRowInfo row = grid.Rows.Last();
                grid.CurrentRow = row;
                foreach (var cell in cells)
                {
                    // Each cell is written by column name; cells not given keep their defaults.
                    row.Cells[cell.Column].Value = cell.Value;
                }
                Pump();
            }

            /// <summary>
            /// Clicks a control of the editor (a button, an image button) as the user does.
            /// </summary>
            public void ClickControl(string name)
            {
                // Raises the control's protected click handler, so image buttons work as well as
                // buttons.
                typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Find<Control>(name), new object[] { EventArgs.Empty });
                Pump();
            }

            /// <summary>
            /// Shows a task of the action on a tab.
            /// </summary>
            public void Show(BaseTaskDefinition task, ScenarioEditorTabPage tab)
            {
                // Like Show, but opens the given tab instead of the configuration tab.
                _taskNode = _actionNode.Nodes.Cast<TreeNode>().Single(node => node.Tag == task);
                _view.SelectedSuiteSourceNode = _taskNode;
                Tab(tab);
            }

            /// <summary>
            /// Right-clicks a cell of the last row of a grid: the entries of its menu.
            /// </summary>
            public ToolStripItem[] GridMenuItems(string gridName, string column)
            {
                var grid = Find<Almevan.Shared.UI.CxGridView>(gridName);
                // Builds the grid's context menu for a right click on the last row in the given
                // column.
                typeof(Almevan.Shared.UI.CxGridView).GetMethod("ShowCtxActions", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(grid, new object[] { Almevan.Shared.UI.Presentation.GridViewSelectionType.Row, column, grid.Rows.Last().DataBoundItem });
                // The entries are read, nested ones included, and the menu is hidden again so no
                // menu stays open.
                ToolStripItem[] items = DialogWatcher.MenuItems(grid.ContextMenuStrip.Items).ToArray();
                grid.ContextMenuStrip.Hide();
                return items;
            }

            public ToolStripItem GridMenu(string gridName, string column, string entryKey)
            {
                // The first entry whose text is the resource text for the key.
                return GridMenuItems(gridName, column).First(item => item.Text == EditorResources.GetString(entryKey));
            }

            /// <summary>
            /// Right-clicks a text box: the entries of its menu.
            /// </summary>
            public ToolStripItem[] TextMenuItems(Almevan.Shared.UI.CxRichTextBox text)
            {
                // Raises a right mouse-up at point (5, 5) of the box, which shows its context
                // menu.
                typeof(Control).GetMethod("OnMouseUp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(text, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
                ToolStripItem[] items = DialogWatcher.MenuItems(text.ContextMenuStrip.Items).ToArray();
                text.ContextMenuStrip.Hide();
                return items;
            }

            public ToolStripItem TextMenu(Almevan.Shared.UI.CxRichTextBox text, string entryKey)
            {
                // The first entry whose text is the resource text for the key.
                return TextMenuItems(text).First(item => item.Text == EditorResources.GetString(entryKey));
            }

            /// <summary>
            /// Clicks the check box of a grid's header (as its header cell raises it).
            /// </summary>
            public void HeaderCheck(string gridName, bool isChecked)
            {
                // Calls the grid's handler for the header check box with the new state.
                Find<Almevan.Shared.UI.CxGridView>(gridName).OnCheckAll_Clicked(new Almevan.Shared.UI.Presentation.CheckAllClickedEventArgs(isChecked));
                Pump();
            }

            /// <summary>
            /// Clicks the delete-all image of a grid's header (as its header cell raises it) and waits for the question's answer.
            /// </summary>
            public void DeleteAll(string gridName)
            {
                // Calls the grid's delete-all handler. The question it asks is answered by the
                // handler registered beforehand.
                Find<Almevan.Shared.UI.CxGridView>(gridName).OnDeleteAll_Clicked();
                Pump();
            }

            /// <summary>
            /// Runs the shown task from the Action menu and waits for its verdict.
            /// </summary>
            public BaseTaskExecution Run(BaseTaskDefinition task)
            {
                // Start's returned count tells WaitForVerdict which executions were there before.
                return WaitForVerdict(task, Start(task));
            }

            /// <summary>
            /// Starts the shown task from the Action menu; returns the number of its earlier executions.
            /// </summary>
            public int Start(BaseTaskDefinition task)
            {
                // A task with no executions yet counts 0.
                int count = task.ContainsTaskExecution ? task.TaskExecutions.Count : 0;
                _taskNode = _actionNode.Nodes.Cast<TreeNode>().Single(node => node.Tag == task);
                // Action > Run on the task's node.
                Menu(_taskNode, "Run");
                return count;
            }

            public BaseTaskExecution WaitForVerdict(BaseTaskDefinition task, int previousCount)
            {
                // Done when a newer execution exists, its verdict is no longer Running and the
                // Action menu no longer offers Stop.
                WaitUntil(() => task.ContainsTaskExecution && task.TaskExecutions.Count > previousCount && task.TaskExecutions.Last().Verdict != ExecutionStatus.Running && !Running());
                // On a 30-second timeout the failure lists the dialogs the watcher recorded.
                Assert.True(task.ContainsTaskExecution && task.TaskExecutions.Count > previousCount, "no execution; dialogs: " + string.Join(" | ", Watcher.Closed));
                return task.TaskExecutions.Last();
            }

            /// <summary>
            /// Right-clicks the first row of the execution grid and clicks an entry of its menu.
            /// </summary>
            public void ExecutionAction(string entry)
            {
                ExecutionMenuItem(entry).PerformClick();
                Pump();
            }

            private ToolStripItem ExecutionMenuItem(string entry)
            {
                // Builds the execution grid's menu for its first row, finds the entry by its
                // resource text and hides the menu.
                var grid = Find<Almevan.Shared.UI.CxGridView>("grdExecutions");
                typeof(Almevan.Shared.UI.CxGridView).GetMethod("ShowCtxActions", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(grid, new object[] { Almevan.Shared.UI.Presentation.GridViewSelectionType.Row, null, grid.Rows[0].DataBoundItem });
                string text = EditorResources.GetString("lblScenarioEditorControl_MenuEntry_" + entry);
                ToolStripItem item = DialogWatcher.MenuItems(grid.ContextMenuStrip.Items).First(menuItem => menuItem.Text == text);
                grid.ContextMenuStrip.Hide();
                return item;
            }

            /// <summary>
            /// Whether the Action menu offers to stop a run.
            /// </summary>
            private bool Running()
            {
                // Opens the Action menu to read its entries: while a run is going it offers Stop
                // Execution.
                ToolStripMenuItem menu = MenuItem("mnuMenuAction");
                menu.ShowDropDown();
                bool running = menu.DropDownItems.OfType<ToolStripMenuItem>().Any(item => item.Text == EditorResources.GetString("lblScenarioEditorControl_MenuEntry_StopExecution"));
                menu.HideDropDown();
                return running;
            }

            /// <summary>
            /// Clicks an entry of the Action menu (through its sub-menus) for a node of the suite.
            /// </summary>
            public void Menu(TreeNode node, params string[] entries)
            {
                // A null node means the last task node used.
                _view.SelectedSuiteSourceNode = node ?? _taskNode;
                ToolStripMenuItem menu = MenuItem("mnuMenuAction");
                menu.ShowDropDown();
                ToolStripMenuItem entry = menu;
                // Walks down the sub-menus by resource text, for example New Task then New Task
                // Command Line.
                foreach (string key in entries)
                {
                    string text = EditorResources.GetString("lblScenarioEditorControl_MenuEntry_" + key);
                    entry = entry.DropDownItems.OfType<ToolStripMenuItem>().Single(item => item.Text == text);
                }
                // Clicks the last entry found, closes the menu and lets the editor react.
                entry.PerformClick();
                menu.HideDropDown();
                Pump();
            }

            /// <summary>
            /// Runs the forms' messages until a condition holds (at most 30 seconds).
            /// </summary>
            public void WaitUntil(Func<bool> condition)
            {
                // A 30-second limit. A timeout does not throw, so callers assert what they waited
                // for.
                DateTime end = DateTime.Now.AddSeconds(30);
                while (DateTime.Now < end && !condition() && _dialogError == null)
                {
                    Pump();
                }
                // One more round after the condition holds, for messages it set off.
                Pump();
                if (_dialogError != null)
                {
                    // A dialog handler's failure surfaces here, with the handler's exception
                    // inside.
                    throw new InvalidOperationException("answering a dialog failed", _dialogError);
                }
            }

            public static void Pump()
            {
                // Five rounds, roughly 50 ms in all.
                for (int i = 0; i < 5; i++)
                {
                    // As the program's message loop, which raises Idle when it is empty (some dialogs register then).
                    Application.DoEvents();
                    Application.RaiseIdle(EventArgs.Empty);
                    // A short sleep lets timers and other threads progress between rounds.
                    Thread.Sleep(10);
                }
            }

            public void Dispose()
            {
                // Removes every connection this editor added from the shared settings.
                foreach (NetworkConnection connection in _connections)
                {
                    ApplicationContext.Instance.CommonSettings.NetworkConnections.Remove(connection);
                }
                // The dialog timer stops before the form closes, so no handler runs afterwards.
                _dialogTimer.Dispose();
                Watcher.Dispose();
                _form.Close();
                _form.Dispose();
            }

            /// <summary>
            /// Leaves a control as the user does (the bindings that wait for validation write their value).
            /// </summary>
            private static void Leave(Control control)
            {
                // Writes every binding that updates its source at all, as leaving the control
                // would, then pumps.
                foreach (Binding binding in control.DataBindings.Cast<Binding>().Where(entry => entry.DataSourceUpdateMode != DataSourceUpdateMode.Never))
                {
                    binding.WriteValue();
                }
                Pump();
            }
        }

        /// <summary>
        /// A web service on a free local port: GET patients/1 answers a patient in JSON (other paths 404), a POST
        /// answers a SOAP response; keeps the SOAP action and body of what it receives.
        /// </summary>
        private sealed class HttpServer : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();

            public HttpServer()
            {
                // The port is found with FreePort and then bound through the prefix.
                Port = FreePort();
                _listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
                _listener.Start();
                // A background thread answers requests, so it does not keep the test process
                // alive.
                new Thread(Serve) { IsBackground = true }.Start();
            }

            public int Port { get; }

            public string Received { get; private set; } = string.Empty;

            public void Dispose()
            {
                // Closing the listener makes the waiting GetContext throw, which ends the serving
                // loop.
                _listener.Close();
            }

            private void Serve()
            {
                try
                {
                    while (true)
                    {
                        // Requests are answered one at a time, in order.
                        HttpListenerContext context = _listener.GetContext();
                        string body = new System.IO.StreamReader(context.Request.InputStream).ReadToEnd();
                        // Keeps the SOAPAction header (empty when absent) and the body of each
                        // request, joined by "|".
                        Received += context.Request.Headers["SOAPAction"] + "|" + body;
                        // A POST gets the SOAP answer, a GET of /patients/1 gets the JSON patient,
                        // and anything else gets no answer.
                        string answer = context.Request.HttpMethod == "POST"
                            ? "<Envelope><Body><GetPatientResponse><Name>Doe</Name></GetPatientResponse></Body></Envelope>"
                            : context.Request.Url.AbsolutePath == "/patients/1" ? "{\"name\": \"Doe\"}" : null;
                        // No answer means 404 with the text "not found"; otherwise 200.
                        context.Response.StatusCode = answer == null ? 404 : 200;
                        byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "not found");
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception)
                {
                    // The server stopped.
                }
            }
        }

        /// <summary>
        /// An MLLP peer on a free local port: keeps what it receives and acknowledges each message.
        /// </summary>
        private sealed class MllpPeer : IDisposable
        {
            /// <summary>
            /// Port 0 has the system choose; the Port property reads the port it chose.
            /// </summary>
            private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
            private readonly StringBuilder _received = new StringBuilder();

            public MllpPeer()
            {
                _listener.Start();
                // A background thread serves the single client.
                new Thread(Serve) { IsBackground = true }.Start();
            }

            public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

            public string Received
            {
                get
                {
                    // The serving thread appends under the same lock, so the text read is whole.
                    lock (_received)
                    {
                        return _received.ToString();
                    }
                }
            }

            public void Dispose()
            {
                // Stopping the listener makes a waiting accept, or the open stream, throw, which
                // ends the serving thread.
                _listener.Stop();
            }

            private void Serve()
            {
                try
                {
                    // Only one client is accepted; its messages are read byte by byte until it
                    // disconnects.
                    using (TcpClient client = _listener.AcceptTcpClient())
                    {
                        NetworkStream stream = client.GetStream();
                        int b;
                        while ((b = stream.ReadByte()) != -1)
                        {
                            // 0x1C ends an MLLP block; the carriage return after it is skipped and
                            // the fixed acknowledgement is sent, framed by 0x0B and 0x1C plus a
                            // carriage return.
                            if (b == 0x1C)
                            {
                                stream.ReadByte();
                                byte[] ack = Encoding.ASCII.GetBytes("\x0BMSH|^~\\&|RCV|RFAC|APP|FAC|20240101120001||ACK^A01|ACK0001|P|2.5\rMSA|AA|MSG0001\r\x1C\r");
                                stream.Write(ack, 0, ack.Length);
                            }
                            else if (b != 0x0B)
                            {
                                lock (_received)
                                {
                                    // Each byte is kept as one character, so the text is readable
                                    // for the ASCII messages these tests send.
                                    _received.Append((char)b);
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // The peer stopped.
                }
            }
        }
    }
}

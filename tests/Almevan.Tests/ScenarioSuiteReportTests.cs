/*
 * Builds a suite with one scenario, one action and three tasks, runs it, writes its Excel report
 * to a temporary file, then opens the workbook read-only to check it. The checks cover Open XML
 * schema validity, the summary's counts per level and the detail row of the Echo task. ReadCells
 * turns a sheet into a map from cell reference to text, so assertions can address cells such as
 * "B7". The file is deleted in the finally block even when an assertion fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Almevan.Report.ScenarioSuite;
using Almevan.Shared;
using Almevan.Test.BusinessObject;
using Almevan.Test.Shared.Presentation;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.Validation;
using Xunit;

namespace Almevan.Tests
{
    /// <summary>
    /// The Excel report of a scenario suite's run, as the scenario editor saves it after a run (File › Save report)
    /// and Execute-Test writes it (-r y -rp).
    /// </summary>
    public class ScenarioSuiteReportTests
    {
        [Fact]
        public void CreateReport_AfterARunWithOneFailingTaskOfThree_CountsAndShowsEachTask()
        {
            // The validation looks for text that the echoed parameters contain, so this task is
            // expected to pass.
            var echo = new CommandLineTaskDefinition { Name = "Echo", FilePath = "/bin/echo", Parameters = "ADT^A01 sent" };
            echo.Validations.Add(new BasicValidation(ValidationOperationType.MustContain, "A01 sent") { Enabled = true });
            // Send has no validation. Transfer's script returns the same text, but its validation
            // wants "A02", which that text lacks, so Transfer ends ValidationFailed.
            var send = new JavascriptTaskDefinition { Name = "Send admission", JsScript = new JsScript { Script = "callback('ADT^A01 sent');" } };
            var transfer = new JavascriptTaskDefinition { Name = "Send transfer", JsScript = new JsScript { Script = "callback('ADT^A01 sent');" } };
            transfer.Validations.Add(new BasicValidation(ValidationOperationType.MustContain, "A02") { Enabled = true });
            var action = new ActionDefinition { Name = "Admit" };
            action.Tasks.Add(echo);
            action.Tasks.Add(send);
            action.Tasks.Add(transfer);
            var scenario = new ScenarioDefinition { Name = "Admission scenario" };
            scenario.Actions.Add(action);
            var suite = new ScenarioSuiteDefinition { Name = "Suite" };
            suite.Scenarios.Add(scenario);
            // The "N" format gives 32 hex digits without hyphens, which makes a unique file name
            // in the temp folder.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");

            try
            {
                new ScenarioSuiteExecutor().RunScenarioSuite(suite);
                ScenarioSuiteReport.CreateReport(path, suite, true);

                Assert.Equal(ExecutionStatus.ValidationFailed, transfer.TaskExecutions.Last().Verdict);
                using (SpreadsheetDocument document = SpreadsheetDocument.Open(path, false))
                {
                    // Any schema error reported by the validator fails the test.
                    Assert.Empty(new OpenXmlValidator().Validate(document));
                    Dictionary<string, string> summary = ReadCells(document, "Summary");
                    Dictionary<string, string> details = ReadCells(document, "Execution Details");

                    // Rows of the summary: entity, total, succeeded, failed, skipped.
                    Assert.Equal(new[] { "Scenario", "1", "0", "1", "0" }, new[] { "A5", "B5", "C5", "D5", "E5" }.Select(p => summary[p]));
                    Assert.Equal(new[] { "Action", "1", "0", "1", "0" }, new[] { "A6", "B6", "C6", "D6", "E6" }.Select(p => summary[p]));
                    // Two of the three tasks succeed and one fails; that one failure is counted
                    // against the single action and scenario.
                    Assert.Equal(new[] { "Task", "3", "2", "1", "0" }, new[] { "A7", "B7", "C7", "D7", "E7" }.Select(p => summary[p]));

                    Assert.DoesNotContain(summary.Values.Concat(details.Values), p => p.Contains("Missing resource"));
                    Assert.Contains("Admission scenario", details.Values);
                    Assert.Contains(ExecutionStatusUtil.GetDisplayName(ExecutionStatus.ValidationFailed), details.Values);
                    // Single requires exactly one cell reading "Echo". Substring(1) drops a
                    // one-letter column, so "A12" gives "12".
                    string row = details.Single(p => p.Value == "Echo").Key.Substring(1);
                    Assert.Contains("/bin/echo", details["G" + row]);
                    Assert.Contains("ADT^A01 sent", details["H" + row]);
                    Assert.Contains("A01 sent", details["I" + row]);
                    // Column J must hold a number with three decimals, such as "0.042".
                    Assert.Matches(new Regex(@"\d+\.\d{3}"), details["J" + row]);
                }
            }
            finally
            {
                // File.Delete does not throw for a missing file, so cleanup also works when the
                // report was never written.
                File.Delete(path);
            }
        }

        /// <summary>
        /// Gets the text of each cell of a worksheet by its reference, shared strings resolved.
        /// </summary>
        private static Dictionary<string, string> ReadCells(SpreadsheetDocument document, string sheetName)
        {
            WorkbookPart workbookPart = document.WorkbookPart;
            // Single throws when no sheet or more than one sheet has this name.
            Sheet sheet = workbookPart.Workbook.Sheets.Elements<Sheet>().Single(p => p.Name == sheetName);
            var worksheetPart = (WorksheetPart)workbookPart.GetPartById(sheet.Id);
            // A workbook without a shared string part gets an empty table; a shared-string cell
            // would then fail on indexing.
            SharedStringItem[] sharedStrings = workbookPart.SharedStringTablePart == null ? new SharedStringItem[0] : workbookPart.SharedStringTablePart.SharedStringTable.Elements<SharedStringItem>().ToArray();
            // ToDictionary throws on a repeated cell reference. A shared-string cell's value is an
            // index into the table; other cells use their value text, or their inner text when
            // there is no value.
            return worksheetPart.Worksheet.Descendants<Cell>().ToDictionary(
                cell => cell.CellReference.Value,
                cell => cell.DataType != null && cell.DataType.Value == CellValues.SharedString ? sharedStrings[int.Parse(cell.CellValue.Text)].InnerText : cell.CellValue?.Text ?? cell.InnerText);
        }
    }
}

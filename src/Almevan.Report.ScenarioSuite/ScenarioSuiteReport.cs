/*
 * Builds a two-sheet .xlsx report of a scenario suite run: a Summary sheet with succeeded, failed
 * and skipped counts for scenarios, actions and tasks, and an Execution Details sheet that lists
 * executions in a suite, scenario, action, task hierarchy. CreateReport first tries to copy and
 * open a template workbook; if any step of that fails, it creates a new two-sheet workbook and
 * sets every style index to 0. Page names and style indexes are static fields read by all the
 * writing methods, so they must be assigned before either page is filled. The details methods
 * share one row counter passed by ref: each method writes its own row, advances the counter, then
 * calls the next level for each child ordered by Sequence, passing the parent execution's Id to
 * select matching child executions. The exportFullReport flag controls whether documentation,
 * configuration and validation text is written.
 */
using Almevan.Report.Spreadsheet;
using Almevan.Report.Util;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Almevan.Report.ScenarioSuite
{
    /// <summary>
    /// Static-only report writer. It holds no instance state, and every method reads the same
    /// static page names and style indexes. That means one call to CreateReport configures those
    /// fields for all the helper methods it then calls.
    /// </summary>
    public class ScenarioSuiteReport
    {
        #region ATTRIBUTES

        /// <summary>
        /// Sheet names used by GetWorksheet to find the two pages. InitializeStaticValues loads
        /// them from localized resources; the fallback path in CreateReport uses fixed English
        /// names and passes the same names to CreateSpreadsheet. In either case the lookups can
        /// only succeed when these names match the sheet names in the workbook that was opened or
        /// created.
        /// </summary>
        private static String PAGE_SUMMARY;
        private static String PAGE_EXECUTION_DETAILS;

        #endregion

        #region CONSTANT

        /// <summary>
        /// Style indexes into the workbook stylesheet that are passed to each UpdateValue call.
        /// They are static and not readonly because the fallback path in CreateReport overwrites
        /// them with 0. InitializeStaticValues writes the same numbers back, so a report built
        /// after a failed template load still gets these styles again.
        /// </summary>
        private static UInt32 HEADER1_FORMAT = 2;
        private static UInt32 HEADER2_FORMAT = 3;
        private static UInt32 COLUMN_A_HEADER_FORMAT = 12;
        private static UInt32 COLUMN_B_HEADER_FORMAT = 13;
        private static UInt32 COLUMN_C_HEADER_FORMAT = 14;
        private static UInt32 CELL_TEXT_FORMAT = 4;
        private static UInt32 CELL_TEXT_RED_FORMAT = 5;
        private static UInt32 CELL_TEXT_BOLD_ALIGN_RIGHT_FORMAT = 6;
        private static UInt32 CELL_TEXT_COURRIER_8_FORMAT = 7;
        private static UInt32 CELL_TEXT_SCENARIO_SUITE_FORMAT = 8;
        private static UInt32 CELL_TEXT_SCENARIO_FORMAT = 9;
        private static UInt32 CELL_TEXT_ACTION_FORMAT = 10;
        private static UInt32 CELL_TEXT_TASK_FORMAT = 11;
        private static UInt32 CELL_TEXT_SCENARIO_SUITE_RED_FORMAT = 17;
        private static UInt32 CELL_TEXT_SCENARIO_RED_FORMAT = 18;
        private static UInt32 CELL_TEXT_ACTION_RED_FORMAT = 19;
        private static UInt32 CELL_TEXT_TASK_RED_FORMAT = 20;

        /// <summary>
        /// Column positions on the Summary sheet, counting from 0 for the first column. The first
        /// column holds the row label, and the remaining four hold the Total, Succeeded, Failed and
        /// Skipped counts, in that order.
        /// </summary>
        private const Int32 EXECUTION_SUMMARY_ENTITY_COLUMN = 0;
        private const Int32 EXECUTION_SUMMARY_TOTAL_COLUMN = 1;
        private const Int32 EXECUTION_SUMMARY_SUCCEEDED_COLUMN = 2;
        private const Int32 EXECUTION_SUMMARY_FAILED_COLUMN = 3;
        private const Int32 EXECUTION_SUMMARY_SKIPPED_COLUMN = 4;

        /// <summary>
        /// Column positions on the Execution Details sheet. Columns 0 to 3 hold the hierarchy
        /// names, and merges across them produce an indent per level: suite names start at 0,
        /// scenario names at 1, action names at 2, task names at 3. Columns 4 to 9 hold status,
        /// documentation, configuration, execution text, validation text and elapsed time.
        /// </summary>
        private const Int32 EXECUTION_DETAILS_SCENARIO_SUITE_NAME_COLUMN = 0;
        private const Int32 EXECUTION_DETAILS_SCENARIO_NAME_COLUMN = 1;
        private const Int32 EXECUTION_DETAILS_ACTION_NAME_COLUMN = 2;
        private const Int32 EXECUTION_DETAILS_TASK_NAME_COLUMN = 3;
        private const Int32 EXECUTION_DETAILS_STATUS_COLUMN = 4;
        private const Int32 EXECUTION_DETAILS_DOCUMENTATION_COLUMN = 5;
        private const Int32 EXECUTION_DETAILS_CONFIGURATION_COLUMN = 6;
        private const Int32 EXECUTION_DETAILS_EXECUTION_COLUMN = 7;
        private const Int32 EXECUTION_DETAILS_VALIDATION_COLUMN = 8;
        private const Int32 EXECUTION_DETAILS_TIME_COLUMN = 9;

        #endregion

        #region STATIC PROPERTIES

        /// <summary>
        /// The template's location is built from the machine-wide common application data folder
        /// plus a fixed relative path, and is evaluated again on every read. If that file is
        /// missing or unreadable, the copy in CreateReport throws, and the report falls back to a
        /// newly created workbook.
        /// </summary>
        private static string SCENARIO_SUITE_REPORT_TEMPLATE_PATH
        {
            get
            {
                return string.Format(@"{0}\Caristix\Common\Report\ScenarioSuite\Template - Scenario Suite Report.xlsx", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
            }
        }

        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Writes the report to filePath. First it obtains an open document, either a copy of the
        /// template or a new workbook. Then it fills the Summary page and the Execution Details
        /// page, in that order, and always closes the document. Errors raised while filling are
        /// logged and rethrown to the caller. A failure while obtaining the document is absorbed by
        /// the fallback branch and is not reported.
        /// </summary>
        public static void CreateReport(String filePath, ScenarioSuiteDefinition scenarioSuiteDefinition, Boolean exportFullReport = true)
        {
            SpreadsheetDocument document = null;

            //Open template.
            try
            {
                // These four steps share one bare catch. A missing resource, a failed copy, a
                // failed open or a failed sheet deletion all lead to the same fallback.
                // InitializeStaticValues runs first so that values zeroed by an earlier fallback
                // are restored before the template is used.
                InitializeStaticValues();
                FileUtil.Copy(SCENARIO_SUITE_REPORT_TEMPLATE_PATH, filePath, true);
                document = SpreadsheetUtil.OpenSpreadsheet(filePath);
                // Removes the sheet named "Template" from the copied workbook. The report pages
                // are then taken from the copy's other sheets by the names stored in PAGE_SUMMARY
                // and PAGE_EXECUTION_DETAILS.
                SpreadsheetUtil.DeleteWorksheet(document, "Template");
            }
            //Else create new file.
            catch
            {
                //Recreate static value since it could compromise the rest of the file if not recreated.
                PAGE_SUMMARY = "Summary";
                PAGE_EXECUTION_DETAILS = "Execution Details";

                // Without the template's stylesheet, the template's style indexes cannot be relied
                // on. Every format is therefore set to 0, the first cell-format entry, and every
                // cell then uses that one style. Red failure highlighting, bold labels and the
                // monospace style for messages are all lost in this mode, but each UpdateValue
                // call still works.
                HEADER1_FORMAT = 0;
                HEADER2_FORMAT = 0;
                COLUMN_A_HEADER_FORMAT = 0;
                COLUMN_B_HEADER_FORMAT = 0;
                COLUMN_C_HEADER_FORMAT = 0;
                CELL_TEXT_FORMAT = 0;
                CELL_TEXT_RED_FORMAT = 0;
                CELL_TEXT_BOLD_ALIGN_RIGHT_FORMAT = 0;
                CELL_TEXT_COURRIER_8_FORMAT = 0;
                CELL_TEXT_SCENARIO_SUITE_FORMAT = 0;
                CELL_TEXT_SCENARIO_FORMAT = 0;
                CELL_TEXT_ACTION_FORMAT = 0;
                CELL_TEXT_TASK_FORMAT = 0;
                CELL_TEXT_SCENARIO_SUITE_RED_FORMAT = 0;
                CELL_TEXT_SCENARIO_RED_FORMAT = 0;
                CELL_TEXT_ACTION_RED_FORMAT = 0;
                CELL_TEXT_TASK_RED_FORMAT = 0;
                // The new workbook gets exactly the two sheets the fill methods look up, named
                // with the fixed names assigned just above.
                document = SpreadsheetUtil.CreateSpreadsheet(filePath, new String[] { PAGE_SUMMARY, PAGE_EXECUTION_DETAILS });
            }

            //Fill report.
            try
            {
                // The Summary page is written before the details page. The two pages use separate
                // worksheets and separate row layouts, so neither depends on anything the other
                // writes.
                CreateSummaryPage(document, scenarioSuiteDefinition);
                CreateExecutionDetailsPage(document, scenarioSuiteDefinition, exportFullReport);
            }
            catch (Exception e)
            {
                // The exception is logged here and then rethrown unchanged, so the caller still
                // sees the failure. The finally block still closes the document, so a partly
                // filled file can remain at filePath.
                ErrorUtil.LogError(e);
                throw;
            }
            finally
            {
                // The document stays null only if both the template path and CreateSpreadsheet
                // failed. In that case CreateSpreadsheet's exception leaves CreateReport before
                // this try is entered.
                if (document != null)
                {
                    document.Close();
                }
            }
        }

        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// Sets the page names from localized resources and resets all style indexes to the
        /// template's values. Resetting is needed because the fallback in CreateReport zeroes these
        /// fields, and they would stay zero for every later report otherwise.
        /// </summary>
        private static void InitializeStaticValues()
        {
            PAGE_SUMMARY = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblPageSummary");
            PAGE_EXECUTION_DETAILS = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblPageExecutionDetails");

            HEADER1_FORMAT = 2;
            HEADER2_FORMAT = 3;
            COLUMN_A_HEADER_FORMAT = 12;
            COLUMN_B_HEADER_FORMAT = 13;
            COLUMN_C_HEADER_FORMAT = 14;
            CELL_TEXT_FORMAT = 4;
            CELL_TEXT_RED_FORMAT = 5;
            CELL_TEXT_BOLD_ALIGN_RIGHT_FORMAT = 6;
            CELL_TEXT_COURRIER_8_FORMAT = 7;
            CELL_TEXT_SCENARIO_SUITE_FORMAT = 8;
            CELL_TEXT_SCENARIO_FORMAT = 9;
            CELL_TEXT_ACTION_FORMAT = 10;
            CELL_TEXT_TASK_FORMAT = 11;
            CELL_TEXT_SCENARIO_SUITE_RED_FORMAT = 17;
            CELL_TEXT_SCENARIO_RED_FORMAT = 18;
            CELL_TEXT_ACTION_RED_FORMAT = 19;
            CELL_TEXT_TASK_RED_FORMAT = 20;
        }

        /// <summary>
        /// Writes the Summary sheet at fixed row indexes: title at 1, section heading at 2, the
        /// count table at 3 through 6, and the start time at 8, which leaves row 7 blank. Saves the
        /// worksheet when done.
        /// </summary>
        private static void CreateSummaryPage(SpreadsheetDocument document, ScenarioSuiteDefinition scenarioSuite)
        {
            Worksheet worksheet = SpreadsheetUtil.GetWorksheet(document, PAGE_SUMMARY);

            // The report date is the start time of the last entry in ScenarioSuiteExecutions. The
            // details page reports that same execution. If the suite was never run,
            // DateTime.MinValue is formatted instead.
            DateTime startTime = scenarioSuite.ContainsScenarioSuiteExecution ? scenarioSuite.ScenarioSuiteExecutions.Last().StartTime : DateTime.MinValue;

            // The title resource is a format string that receives the suite name as its single
            // argument.
            String headerTitle = String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblSummaryPageReportTitle"), scenarioSuite.Name);
            String headerSection = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblSummaryPageExecutionSummary");
            String reportDate = String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblSummaryPageStartTime"), DateUtil.GetSystemShortDateTimeString(startTime));

            SpreadsheetUtil.UpdateValue(document, worksheet, 1, 0, headerTitle, HEADER1_FORMAT);
            SpreadsheetUtil.UpdateValue(document, worksheet, 2, 0, headerSection, HEADER2_FORMAT);

            // The table starts at row 3 and writes four rows: a header and one row each for
            // scenarios, actions and tasks. It therefore ends at row 6, which is why the date goes
            // to row 8.
            CreateExecutionSummaryTable(document, worksheet, 3, scenarioSuite);

            SpreadsheetUtil.UpdateValue(document, worksheet, 8, 0, reportDate, CELL_TEXT_FORMAT);

            worksheet.Save();
        }

        /// <summary>
        /// Fills a four-row table starting at rowIndex: a header row, then scenario, action and
        /// task rows. Each row has Total, Succeeded, Failed and Skipped counts. The counts cover
        /// every execution stored on the definitions, including executions from earlier suite runs,
        /// whereas the details page shows only the last suite run.
        /// </summary>
        private static void CreateExecutionSummaryTable(SpreadsheetDocument document, Worksheet worksheet, Int32 rowIndex, ScenarioSuiteDefinition scenarioSuite)
        {
            //First row of execution summary table.
            String succeeded = ExecutionStatusUtil.GetDisplayName(ExecutionStatus.Succeeded).ToUpper();
            String skipped = ExecutionStatusUtil.GetDisplayName(ExecutionStatus.Skipped).ToUpper();
            String failed = ExecutionStatusUtil.GetDisplayName(ExecutionStatus.Failed).ToUpper();
            String total = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblTotal");

            // The first header cell is left blank because that column holds the row labels. The
            // first cell uses the A header style, the middle cells the B style and the last cell
            // the C style. The details header follows the same pattern.
            SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_SUMMARY_ENTITY_COLUMN, String.Empty, COLUMN_A_HEADER_FORMAT);
            SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_SUMMARY_TOTAL_COLUMN, total, COLUMN_B_HEADER_FORMAT);
            SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_SUMMARY_SUCCEEDED_COLUMN, succeeded, COLUMN_B_HEADER_FORMAT);
            SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_SUMMARY_FAILED_COLUMN, failed, COLUMN_B_HEADER_FORMAT);
            SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_SUMMARY_SKIPPED_COLUMN, skipped, COLUMN_C_HEADER_FORMAT);
            rowIndex++;

            //Second row of execution summary table.
            String scenario = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenario");
            // Counts executions, not scenarios. A scenario run three times, twice succeeded and
            // once skipped, adds 2 to Succeeded and 1 to Skipped.
            Int32 totalScenarioSucceeded = GetScenarioCountWithStatus(scenarioSuite, ExecutionStatus.Succeeded);
            Int32 totalScenarioSkipped = GetScenarioCountWithStatus(scenarioSuite, ExecutionStatus.Skipped);
            // Failed is the sum, over every ExecutionStatus value that IsFailedStatus accepts, of
            // the executions carrying that verdict. Several distinct failure verdicts therefore
            // all land in one column.
            Int32 totalScenarioFailed = EnumUtil.GetAll<ExecutionStatus>().Where(ExecutionStatusUtil.IsFailedStatus).Sum(status => GetScenarioCountWithStatus(scenarioSuite, status));

            SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_SUMMARY_ENTITY_COLUMN, scenario, CELL_TEXT_BOLD_ALIGN_RIGHT_FORMAT);
            // Total is the sum of the three columns rather than a count of all executions.
            // Executions whose verdict is neither Succeeded, Skipped nor accepted by
            // IsFailedStatus appear in no column and are not in Total. Example: 2 succeeded, 1
            // failed and 1 with another verdict gives Total 3.
            SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_SUMMARY_TOTAL_COLUMN, (totalScenarioSucceeded + totalScenarioSkipped + totalScenarioFailed).ToString(), CELL_TEXT_FORMAT, CellValues.Number);
            SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_SUMMARY_SUCCEEDED_COLUMN, totalScenarioSucceeded.ToString(), CELL_TEXT_FORMAT, CellValues.Number);
            // The failed count gets the red style only when it is above zero, so a 0 in this
            // column keeps the plain text style.
            SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_SUMMARY_FAILED_COLUMN, totalScenarioFailed.ToString(), totalScenarioFailed > 0 ? CELL_TEXT_RED_FORMAT : CELL_TEXT_FORMAT, CellValues.Number);
            SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_SUMMARY_SKIPPED_COLUMN, totalScenarioSkipped.ToString(), CELL_TEXT_FORMAT, CellValues.Number);
            rowIndex++;

            //Third row of execution summary table.
            String action = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblAction");
            // Same scheme one level down: every execution of every action in every scenario is
            // counted by its verdict.
            Int32 totalActionSucceeded = GetActionCountWithStatus(scenarioSuite, ExecutionStatus.Succeeded);
            Int32 totalActionSkipped = GetActionCountWithStatus(scenarioSuite, ExecutionStatus.Skipped);
            Int32 totalActionFailed = EnumUtil.GetAll<ExecutionStatus>().Where(ExecutionStatusUtil.IsFailedStatus).Sum(status => GetActionCountWithStatus(scenarioSuite, status));

            SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_SUMMARY_ENTITY_COLUMN, action, CELL_TEXT_BOLD_ALIGN_RIGHT_FORMAT);
            SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_SUMMARY_TOTAL_COLUMN, (totalActionSucceeded + totalActionSkipped + totalActionFailed).ToString(), CELL_TEXT_FORMAT, CellValues.Number);
            SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_SUMMARY_SUCCEEDED_COLUMN, totalActionSucceeded.ToString(), CELL_TEXT_FORMAT, CellValues.Number);
            SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_SUMMARY_FAILED_COLUMN, totalActionFailed.ToString(), totalActionFailed > 0 ? CELL_TEXT_RED_FORMAT : CELL_TEXT_FORMAT, CellValues.Number);
            SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_SUMMARY_SKIPPED_COLUMN, totalActionSkipped.ToString(), CELL_TEXT_FORMAT, CellValues.Number);
            rowIndex++;

            //Fourth row of execution summary table.
            String task = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblTask");
            // Same scheme for tasks. The counts walk suite, scenario, action and task, and sum
            // executions by verdict.
            Int32 totalTaskSucceeded = GetTaskCountWithStatus(scenarioSuite, ExecutionStatus.Succeeded);
            Int32 totalTaskSkipped = GetTaskCountWithStatus(scenarioSuite, ExecutionStatus.Skipped);
            Int32 totalTaskFailed = EnumUtil.GetAll<ExecutionStatus>().Where(ExecutionStatusUtil.IsFailedStatus).Sum(status => GetTaskCountWithStatus(scenarioSuite, status));

            SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_SUMMARY_ENTITY_COLUMN, task, CELL_TEXT_BOLD_ALIGN_RIGHT_FORMAT);
            SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_SUMMARY_TOTAL_COLUMN, (totalTaskSucceeded + totalTaskSkipped + totalTaskFailed).ToString(), CELL_TEXT_FORMAT, CellValues.Number);
            SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_SUMMARY_SUCCEEDED_COLUMN, totalTaskSucceeded.ToString(), CELL_TEXT_FORMAT, CellValues.Number);
            SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_SUMMARY_FAILED_COLUMN, totalTaskFailed.ToString(), totalTaskFailed > 0 ? CELL_TEXT_RED_FORMAT : CELL_TEXT_FORMAT, CellValues.Number);
            SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_SUMMARY_SKIPPED_COLUMN, totalTaskSkipped.ToString(), CELL_TEXT_FORMAT, CellValues.Number);
        }

        /// <summary>
        /// Walks every scenario and adds the number of its executions whose Verdict equals status.
        /// A suite without scenarios, or a scenario without executions, contributes 0. The Contains
        /// flags are checked before the collections are enumerated.
        /// </summary>
        private static Int32 GetScenarioCountWithStatus(ScenarioSuiteDefinition scenarioSuite, ExecutionStatus status)
        {
            Int32 count = 0;
            if (scenarioSuite.ContainsScenario)
            {
                foreach (ScenarioDefinition scenario in scenarioSuite.Scenarios)
                {
                    count += scenario.ContainsScenarioExecution ? scenario.ScenarioExecutions.Count(delegate (ScenarioExecution entry) { return entry.Verdict == status; }) : 0;
                }
            }
            return count;
        }

        /// <summary>
        /// Like the scenario count, but nested one level deeper. For each scenario that has
        /// actions, it adds the number of each action's executions with the requested verdict.
        /// </summary>
        private static Int32 GetActionCountWithStatus(ScenarioSuiteDefinition scenarioSuite, ExecutionStatus status)
        {
            Int32 count = 0;
            if (scenarioSuite.ContainsScenario)
            {
                foreach (ScenarioDefinition scenario in scenarioSuite.Scenarios)
                {
                    if (scenario.ContainsAction)
                    {
                        foreach (ActionDefinition action in scenario.Actions)
                        {
                            count += action.ContainsActionExecution ? action.ActionExecutions.Count(delegate (ActionExecution entry) { return entry.Verdict == status; }) : 0;
                        }
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Nested three levels. Only scenarios with actions, actions with tasks and tasks with
        /// executions are enumerated, and the result is the total number of task executions whose
        /// Verdict equals status.
        /// </summary>
        private static Int32 GetTaskCountWithStatus(ScenarioSuiteDefinition scenarioSuite, ExecutionStatus status)
        {
            Int32 count = 0;
            if (scenarioSuite.ContainsScenario)
            {
                foreach (ScenarioDefinition scenario in scenarioSuite.Scenarios)
                {
                    if (scenario.ContainsAction)
                    {
                        foreach (ActionDefinition action in scenario.Actions)
                        {
                            if (action.ContainsTask)
                            {
                                foreach (BaseTaskDefinition task in action.Tasks)
                                {
                                    count += task.ContainsTaskExecution ? task.TaskExecutions.Count(delegate (BaseTaskExecution entry) { return entry.Verdict == status; }) : 0;
                                }
                            }
                        }
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Writes the page title in row 0 and the column header in row 1. The hierarchy then starts
        /// at row 2. The row counter is a local variable handed by ref through every level, so rows
        /// are placed depth-first: suite, first scenario, its actions, each action's tasks, then
        /// the next scenario.
        /// </summary>
        private static void CreateExecutionDetailsPage(SpreadsheetDocument document, ScenarioSuiteDefinition scenarioSuite, Boolean exportFullReport)
        {
            Worksheet worksheet = SpreadsheetUtil.GetWorksheet(document, PAGE_EXECUTION_DETAILS);

            String headerTitle = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblExecutionDetailsPageExecutionDetails");
            SpreadsheetUtil.UpdateValue(document, worksheet, 0, 0, headerTitle, HEADER1_FORMAT);
            CreateExecutionDetailsHeader(document, worksheet, exportFullReport);

            // Row 2 is the first free row below the title and header rows.
            Int32 rowIndex = 2;
            CreateScenarioSuiteExecutionDetails(document, worksheet, scenarioSuite, exportFullReport, ref rowIndex);
        }

        /// <summary>
        /// Sets the column widths and writes the header row at index 1. Columns 0 to 2 are narrow,
        /// width 5, so the merged name cells look like an indent per level. The documentation,
        /// configuration and validation columns get width 0 when exportFullReport is false, because
        /// those columns are left without content then.
        /// </summary>
        private static void CreateExecutionDetailsHeader(SpreadsheetDocument document, Worksheet worksheet, Boolean exportFullReport)
        {
            //Set column width.
            SpreadsheetUtil.CreateColumn(worksheet, EXECUTION_DETAILS_SCENARIO_SUITE_NAME_COLUMN, EXECUTION_DETAILS_SCENARIO_SUITE_NAME_COLUMN, 5);
            SpreadsheetUtil.CreateColumn(worksheet, EXECUTION_DETAILS_SCENARIO_NAME_COLUMN, EXECUTION_DETAILS_SCENARIO_NAME_COLUMN, 5);
            SpreadsheetUtil.CreateColumn(worksheet, EXECUTION_DETAILS_ACTION_NAME_COLUMN, EXECUTION_DETAILS_ACTION_NAME_COLUMN, 5);
            SpreadsheetUtil.CreateColumn(worksheet, EXECUTION_DETAILS_TASK_NAME_COLUMN, EXECUTION_DETAILS_TASK_NAME_COLUMN, 34);
            SpreadsheetUtil.CreateColumn(worksheet, EXECUTION_DETAILS_STATUS_COLUMN, EXECUTION_DETAILS_STATUS_COLUMN, 13);
            // A width of 0 only in brief mode. The execution and time columns keep their widths in
            // both modes because they are always filled.
            SpreadsheetUtil.CreateColumn(worksheet, EXECUTION_DETAILS_DOCUMENTATION_COLUMN, EXECUTION_DETAILS_DOCUMENTATION_COLUMN, exportFullReport ? 40 : 0);
            SpreadsheetUtil.CreateColumn(worksheet, EXECUTION_DETAILS_CONFIGURATION_COLUMN, EXECUTION_DETAILS_CONFIGURATION_COLUMN, exportFullReport ? 50 : 0);
            SpreadsheetUtil.CreateColumn(worksheet, EXECUTION_DETAILS_EXECUTION_COLUMN, EXECUTION_DETAILS_EXECUTION_COLUMN, 50);
            SpreadsheetUtil.CreateColumn(worksheet, EXECUTION_DETAILS_VALIDATION_COLUMN, EXECUTION_DETAILS_VALIDATION_COLUMN, exportFullReport ? 50 : 0);
            SpreadsheetUtil.CreateColumn(worksheet, EXECUTION_DETAILS_TIME_COLUMN, EXECUTION_DETAILS_TIME_COLUMN, 12);

            String executionName = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblExecutionDetailsPageName");
            String executionStatus = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblExecutionDetailsPageStatus");
            String executionDocumentation = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblExecutionDetailsPageDocumentation");
            String executionConfiguration = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblExecutionDetailsPageConfiguration");
            String executionExecution = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblExecutionDetailsPageExecution");
            String executionValidation = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblExecutionDetailsPageValidation");
            String executionTime = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblExecutionDetailsPageTime");

            // The Name header spans columns 0 to 3, matching the merge used for suite names. The
            // three cells covered by the merge are still written, empty and in the B style, so the
            // merged area carries the header styling.
            SpreadsheetUtil.MergeCells(worksheet, 1, EXECUTION_DETAILS_SCENARIO_SUITE_NAME_COLUMN, EXECUTION_DETAILS_TASK_NAME_COLUMN);
            SpreadsheetUtil.UpdateValue(document, worksheet, 1, EXECUTION_DETAILS_SCENARIO_SUITE_NAME_COLUMN, executionName, COLUMN_A_HEADER_FORMAT);
            SpreadsheetUtil.UpdateValue(document, worksheet, 1, EXECUTION_DETAILS_SCENARIO_NAME_COLUMN, String.Empty, COLUMN_B_HEADER_FORMAT);
            SpreadsheetUtil.UpdateValue(document, worksheet, 1, EXECUTION_DETAILS_ACTION_NAME_COLUMN, String.Empty, COLUMN_B_HEADER_FORMAT);
            SpreadsheetUtil.UpdateValue(document, worksheet, 1, EXECUTION_DETAILS_TASK_NAME_COLUMN, String.Empty, COLUMN_B_HEADER_FORMAT);
            SpreadsheetUtil.UpdateValue(document, worksheet, 1, EXECUTION_DETAILS_STATUS_COLUMN, executionStatus, COLUMN_B_HEADER_FORMAT);
            SpreadsheetUtil.UpdateValue(document, worksheet, 1, EXECUTION_DETAILS_DOCUMENTATION_COLUMN, executionDocumentation, COLUMN_B_HEADER_FORMAT);
            SpreadsheetUtil.UpdateValue(document, worksheet, 1, EXECUTION_DETAILS_CONFIGURATION_COLUMN, executionConfiguration, COLUMN_B_HEADER_FORMAT);
            SpreadsheetUtil.UpdateValue(document, worksheet, 1, EXECUTION_DETAILS_EXECUTION_COLUMN, executionExecution, COLUMN_B_HEADER_FORMAT);
            SpreadsheetUtil.UpdateValue(document, worksheet, 1, EXECUTION_DETAILS_VALIDATION_COLUMN, executionValidation, COLUMN_B_HEADER_FORMAT);
            SpreadsheetUtil.UpdateValue(document, worksheet, 1, EXECUTION_DETAILS_TIME_COLUMN, executionTime, COLUMN_C_HEADER_FORMAT);
        }

        /// <summary>
        /// Writes the suite row and then recurses into scenarios. When the suite has an execution,
        /// scenario executions are filtered by its Id. When it has none, the suite row shows
        /// NotStarted with empty detail cells, and an empty Id is passed down, which makes the next
        /// level accept every execution it has.
        /// </summary>
        private static void CreateScenarioSuiteExecutionDetails(SpreadsheetDocument document, Worksheet worksheet, ScenarioSuiteDefinition scenarioSuite, Boolean exportFullReport, ref Int32 rowIndex)
        {
            // Only the last suite execution is reported. It is the same one whose start time
            // appears on the Summary page. Earlier runs appear on this page only if their child
            // executions pass the ParentId filter in the next level.
            ScenarioSuiteExecution scenarioSuiteExecution = scenarioSuite.ContainsScenarioSuiteExecution ? scenarioSuite.ScenarioSuiteExecutions.LastOrDefault() : null;

            if (scenarioSuiteExecution != null)
            {
                // The suite name is merged across all four name columns, so it spans the whole
                // indent.
                SpreadsheetUtil.MergeCells(worksheet, rowIndex, EXECUTION_DETAILS_SCENARIO_SUITE_NAME_COLUMN, EXECUTION_DETAILS_TASK_NAME_COLUMN);
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_SCENARIO_SUITE_NAME_COLUMN, scenarioSuite.Name, CELL_TEXT_SCENARIO_SUITE_FORMAT);
                // The red style is used only for the status cell and only for verdicts
                // IsFailedStatus accepts. The name cell keeps the normal suite style.
                UInt32 format = ExecutionStatusUtil.IsFailedStatus(scenarioSuiteExecution.Verdict) ? CELL_TEXT_SCENARIO_SUITE_RED_FORMAT : CELL_TEXT_SCENARIO_SUITE_FORMAT;
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_STATUS_COLUMN, ExecutionStatusUtil.GetDisplayName(scenarioSuiteExecution.Verdict), format);

                // Documentation lists Description, Requirements and Notes, each line only when
                // that field is non-empty. The trailing blank line is added even when all three
                // are empty, so the cell then holds only a line break.
                if (exportFullReport)
                {
                    StringBuilder executionDocumentationBuilder = new StringBuilder();
                    if (!String.IsNullOrEmpty(scenarioSuite.Description))
                    {
                        executionDocumentationBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportDocumentationDocumentation"), scenarioSuite.Description));
                    }
                    if (!String.IsNullOrEmpty(scenarioSuite.Requirements))
                    {
                        executionDocumentationBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportDocumentationRequirements"), scenarioSuite.Requirements));
                    }
                    if (!String.IsNullOrEmpty(scenarioSuite.Notes))
                    {
                        executionDocumentationBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportDocumentationNotes"), scenarioSuite.Notes));
                    }
                    executionDocumentationBuilder.AppendLine();
                    SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_DOCUMENTATION_COLUMN, executionDocumentationBuilder.ToString(), CELL_TEXT_SCENARIO_SUITE_FORMAT);
                }

                if (exportFullReport)
                {
                    StringBuilder configurationBuilder = new StringBuilder();
                    // A wait line is written when either bound is non-zero. For example, min 0 and
                    // max 500 still prints the range. The resource receives min and max as
                    // arguments 0 and 1.
                    if (scenarioSuite.MinWaitBeforeStart != 0 || scenarioSuite.MaxWaitBeforeStart != 0)
                    {
                        configurationBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationWaitBefore"), scenarioSuite.MinWaitBeforeStart, scenarioSuite.MaxWaitBeforeStart));
                    }
                    if (scenarioSuite.MinWaitAfterEnd != 0 || scenarioSuite.MaxWaitAfterEnd != 0)
                    {
                        configurationBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationWaitAfter"), scenarioSuite.MinWaitAfterEnd, scenarioSuite.MaxWaitAfterEnd));
                    }
                    if (scenarioSuite.InstanciateGeneratedParameterValuesNow)
                    {
                        configurationBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationInstantiateVariables"));
                    }
                    configurationBuilder.AppendLine();
                    SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_CONFIGURATION_COLUMN, configurationBuilder.ToString(), CELL_TEXT_SCENARIO_SUITE_FORMAT);
                }

                // The execution cell is written in both modes. In brief mode neither wait line
                // qualifies, so the cell gets only the blank line. In full mode each wait line
                // appears only when that measured wait is non-zero.
                StringBuilder executionBuilder = new StringBuilder();
                if (exportFullReport && scenarioSuiteExecution.WaitBeforeStart != 0)
                {
                    executionBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportExecutionWaitBefore"), scenarioSuiteExecution.WaitBeforeStart));
                }
                if (exportFullReport && scenarioSuiteExecution.WaitAfterEnd != 0)
                {
                    executionBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportExecutionWaitAfter"), scenarioSuiteExecution.WaitAfterEnd));
                }
                executionBuilder.AppendLine();
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_EXECUTION_COLUMN, executionBuilder.ToString(), CELL_TEXT_SCENARIO_SUITE_FORMAT);
                if (exportFullReport)
                {
                    // The suite level has no validations. The empty cell is written only so the
                    // validation column carries the suite row's style.
                    SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_VALIDATION_COLUMN, String.Empty, CELL_TEXT_SCENARIO_SUITE_FORMAT);
                }

                // Elapsed time comes from the execution's own start and end times. See
                // GetFormattedTimeFromStatistics for the seconds format.
                String time = GetFormattedTimeFromStatistics(scenarioSuiteExecution.StartTime, scenarioSuiteExecution.EndTime);
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_TIME_COLUMN, time, CELL_TEXT_SCENARIO_SUITE_FORMAT);

                rowIndex++;

                // Scenarios are written in Sequence order, not in list order. LINQ's OrderBy is
                // stable, so scenarios with equal Sequence keep their stored order.
                foreach (ScenarioDefinition scenario in scenarioSuite.Scenarios.OrderBy(p => p.Sequence))
                {
                    CreateScenarioExecutionDetails(document, worksheet, scenarioSuiteExecution.Id, scenario, exportFullReport, ref rowIndex);
                }
            }
            else
            {
                // Placeholder row for a suite that has never run: name, NotStarted status, and
                // empty strings in every other column so the row is styled across its full width.
                SpreadsheetUtil.MergeCells(worksheet, rowIndex, EXECUTION_DETAILS_SCENARIO_SUITE_NAME_COLUMN, EXECUTION_DETAILS_TASK_NAME_COLUMN);
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_SCENARIO_SUITE_NAME_COLUMN, scenarioSuite.Name, CELL_TEXT_SCENARIO_SUITE_FORMAT);
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_STATUS_COLUMN, ExecutionStatusUtil.GetDisplayName(ExecutionStatus.NotStarted), CELL_TEXT_SCENARIO_SUITE_FORMAT);
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_DOCUMENTATION_COLUMN, String.Empty, CELL_TEXT_SCENARIO_SUITE_FORMAT);
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_CONFIGURATION_COLUMN, String.Empty, CELL_TEXT_SCENARIO_SUITE_FORMAT);
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_EXECUTION_COLUMN, String.Empty, CELL_TEXT_SCENARIO_SUITE_FORMAT);
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_VALIDATION_COLUMN, String.Empty, CELL_TEXT_SCENARIO_SUITE_FORMAT);
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_TIME_COLUMN, String.Empty, CELL_TEXT_SCENARIO_SUITE_FORMAT);

                rowIndex++;

                foreach (ScenarioDefinition scenario in scenarioSuite.Scenarios.OrderBy(p => p.Sequence))
                {
                    // String.Empty means "no parent filter" to the next level. Every execution
                    // stored on each scenario is listed under this not-started suite.
                    CreateScenarioExecutionDetails(document, worksheet, String.Empty, scenario, exportFullReport, ref rowIndex);
                }
            }
        }

        /// <summary>
        /// Writes one scenario row for each selected execution, and after each one writes the
        /// actions filtered by that execution's Id. A scenario without executions gets a NotStarted
        /// row, and its actions are written with no parent filter.
        /// </summary>
        private static void CreateScenarioExecutionDetails(SpreadsheetDocument document, Worksheet worksheet, String scenarioSuiteExecutionId, ScenarioDefinition scenario, Boolean exportFullReport, ref Int32 rowIndex)
        {
            // Selects executions whose ParentId equals the suite execution Id, or all of them when
            // the Id is empty. If the scenario has executions but none match, for example because
            // all of them belong to an older suite run, the result is non-null but empty. Nothing
            // is written for that scenario, not even a NotStarted row, and its actions are skipped
            // too.
            IEnumerable<ScenarioExecution> scenarioExecutions = scenario.ContainsScenarioExecution ? scenario.ScenarioExecutions.Where(delegate (ScenarioExecution entry) { return String.IsNullOrEmpty(scenarioSuiteExecutionId) || entry.ParentId == scenarioSuiteExecutionId; }) : null;

            if (scenarioExecutions != null)
            {
                foreach (ScenarioExecution scenarioExecution in scenarioExecutions)
                {
                    // Column 0 is written empty before the name is merged across columns 1 to 3.
                    // That leaves a one-column indent that still carries the scenario style.
                    SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_SCENARIO_SUITE_NAME_COLUMN, String.Empty, CELL_TEXT_SCENARIO_FORMAT);
                    SpreadsheetUtil.MergeCells(worksheet, rowIndex, EXECUTION_DETAILS_SCENARIO_NAME_COLUMN, EXECUTION_DETAILS_TASK_NAME_COLUMN);
                    SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_SCENARIO_NAME_COLUMN, scenario.Name, CELL_TEXT_SCENARIO_FORMAT);
                    UInt32 format = ExecutionStatusUtil.IsFailedStatus(scenarioExecution.Verdict) ? CELL_TEXT_SCENARIO_RED_FORMAT : CELL_TEXT_SCENARIO_FORMAT;
                    SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_STATUS_COLUMN, ExecutionStatusUtil.GetDisplayName(scenarioExecution.Verdict), format);

                    if (exportFullReport)
                    {
                        StringBuilder executionDocumentationBuilder = new StringBuilder();
                        if (!String.IsNullOrEmpty(scenario.Description))
                        {
                            executionDocumentationBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportDocumentationDocumentation"), scenario.Description));
                        }
                        if (!String.IsNullOrEmpty(scenario.Requirements))
                        {
                            executionDocumentationBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportDocumentationRequirements"), scenario.Requirements));
                        }
                        if (!String.IsNullOrEmpty(scenario.Notes))
                        {
                            executionDocumentationBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportDocumentationNotes"), scenario.Notes));
                        }
                        executionDocumentationBuilder.AppendLine();
                        SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_DOCUMENTATION_COLUMN, executionDocumentationBuilder.ToString(), CELL_TEXT_SCENARIO_FORMAT);
                    }

                    if (exportFullReport)
                    {
                        StringBuilder configurationBuilder = new StringBuilder();
                        if (scenario.MinWaitBeforeStart != 0 || scenario.MaxWaitBeforeStart != 0)
                        {
                            configurationBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationWaitBefore"), scenario.MinWaitBeforeStart, scenario.MaxWaitBeforeStart));
                        }
                        if (scenario.MinWaitAfterEnd != 0 || scenario.MaxWaitAfterEnd != 0)
                        {
                            configurationBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationWaitAfter"), scenario.MinWaitAfterEnd, scenario.MaxWaitAfterEnd));
                        }
                        // The loop count is listed only when it differs from the configured
                        // default value, so a scenario left at the default loop setting shows no
                        // loop line.
                        if (scenario.LoopQuantity != IConfigurationDetailUtil.LOOP_QUANTITY_DEFAULT_VALUE)
                        {
                            configurationBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationExecutionTime"), scenario.LoopQuantity));
                        }
                        // The execution probability appears only when it is below or above 100. A
                        // scenario that always runs shows no probability line.
                        if (scenario.PercentToExecute != 100)
                        {
                            configurationBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationExecutionProbability"), scenario.PercentToExecute));
                        }
                        if (scenario.InstanciateGeneratedParameterValuesNow)
                        {
                            configurationBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationInstantiateVariables"));
                        }
                        configurationBuilder.AppendLine();
                        SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_CONFIGURATION_COLUMN, configurationBuilder.ToString(), CELL_TEXT_SCENARIO_FORMAT);
                    }

                    StringBuilder executionBuilder = new StringBuilder();
                    if (exportFullReport && scenarioExecution.WaitBeforeStart != 0)
                    {
                        executionBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportExecutionWaitBefore"), scenarioExecution.WaitBeforeStart));
                    }
                    if (exportFullReport && scenarioExecution.WaitAfterEnd != 0)
                    {
                        executionBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportExecutionWaitAfter"), scenarioExecution.WaitAfterEnd));
                    }
                    // The iteration number is shown under the same condition as the loop-count
                    // line above. When the loop count is the default, the iteration is omitted
                    // even in full mode.
                    if (exportFullReport && scenario.LoopQuantity != IConfigurationDetailUtil.LOOP_QUANTITY_DEFAULT_VALUE)
                    {
                        executionBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportExecutionLoopIteration"), scenarioExecution.LoopIteration));
                    }
                    executionBuilder.AppendLine();
                    SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_EXECUTION_COLUMN, executionBuilder.ToString(), CELL_TEXT_SCENARIO_FORMAT);
                    if (exportFullReport)
                    {
                        SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_VALIDATION_COLUMN, String.Empty, CELL_TEXT_SCENARIO_FORMAT);
                    }

                    String time = GetFormattedTimeFromStatistics(scenarioExecution.StartTime, scenarioExecution.EndTime);
                    SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_TIME_COLUMN, time, CELL_TEXT_SCENARIO_FORMAT);

                    rowIndex++;

                    // Actions follow each scenario execution row, ordered by Sequence. They are
                    // filtered by this execution's Id, so an action that ran under several
                    // scenario executions shows each run under the matching parent row.
                    foreach (ActionDefinition action in scenario.Actions.OrderBy(p => p.Sequence))
                    {
                        CreateActionExecutionDetails(document, worksheet, scenarioExecution.Id, action, exportFullReport, ref rowIndex);
                    }
                }
            }
            else
            {
                // Placeholder row for a scenario that never ran. It uses the same indent and merge
                // as an executed row, shows NotStarted, and empty cells elsewhere.
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_SCENARIO_SUITE_NAME_COLUMN, String.Empty, CELL_TEXT_SCENARIO_FORMAT);
                SpreadsheetUtil.MergeCells(worksheet, rowIndex, EXECUTION_DETAILS_SCENARIO_NAME_COLUMN, EXECUTION_DETAILS_TASK_NAME_COLUMN);
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_SCENARIO_NAME_COLUMN, scenario.Name, CELL_TEXT_SCENARIO_FORMAT);
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_STATUS_COLUMN, ExecutionStatusUtil.GetDisplayName(ExecutionStatus.NotStarted), CELL_TEXT_SCENARIO_FORMAT);
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_DOCUMENTATION_COLUMN, String.Empty, CELL_TEXT_SCENARIO_FORMAT);
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_CONFIGURATION_COLUMN, String.Empty, CELL_TEXT_SCENARIO_FORMAT);
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_EXECUTION_COLUMN, String.Empty, CELL_TEXT_SCENARIO_FORMAT);
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_VALIDATION_COLUMN, String.Empty, CELL_TEXT_SCENARIO_FORMAT);
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_TIME_COLUMN, String.Empty, CELL_TEXT_SCENARIO_FORMAT);

                rowIndex++;

                foreach (ActionDefinition action in scenario.Actions.OrderBy(p => p.Sequence))
                {
                    // Passing String.Empty lists every execution of each action under this
                    // not-started scenario.
                    CreateActionExecutionDetails(document, worksheet, String.Empty, action, exportFullReport, ref rowIndex);
                }
            }
        }

        /// <summary>
        /// Writes one action row for each selected execution, using the same filter and recursion
        /// pattern as the scenario level. Task executions are filtered by the action execution's
        /// Id. The action's documentation and configuration text is repeated on each of its
        /// execution rows.
        /// </summary>
        private static void CreateActionExecutionDetails(SpreadsheetDocument document, Worksheet worksheet, String scenarioExecutionId, ActionDefinition action, Boolean exportFullReport, ref Int32 rowIndex)
        {
            IEnumerable<ActionExecution> actionExecutions = action.ContainsActionExecution ? action.ActionExecutions.Where(delegate (ActionExecution entry) { return String.IsNullOrEmpty(scenarioExecutionId) || entry.ParentId == scenarioExecutionId; }) : null;

            if (actionExecutions != null)
            {
                foreach (ActionExecution actionExecution in actionExecutions)
                {
                    // Columns 0 and 1 are merged and left empty as a two-column indent, and the
                    // action name is merged across columns 2 and 3.
                    SpreadsheetUtil.MergeCells(worksheet, rowIndex, EXECUTION_DETAILS_SCENARIO_SUITE_NAME_COLUMN, EXECUTION_DETAILS_SCENARIO_NAME_COLUMN);
                    SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_SCENARIO_SUITE_NAME_COLUMN, String.Empty, CELL_TEXT_ACTION_FORMAT);
                    SpreadsheetUtil.MergeCells(worksheet, rowIndex, EXECUTION_DETAILS_ACTION_NAME_COLUMN, EXECUTION_DETAILS_TASK_NAME_COLUMN);
                    SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_ACTION_NAME_COLUMN, action.Name, CELL_TEXT_ACTION_FORMAT);
                    UInt32 format = ExecutionStatusUtil.IsFailedStatus(actionExecution.Verdict) ? CELL_TEXT_ACTION_RED_FORMAT : CELL_TEXT_ACTION_FORMAT;
                    SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_STATUS_COLUMN, ExecutionStatusUtil.GetDisplayName(actionExecution.Verdict), format);

                    if (exportFullReport)
                    {
                        StringBuilder executionDocumentationBuilder = new StringBuilder();
                        if (!String.IsNullOrEmpty(action.Description))
                        {
                            executionDocumentationBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportDocumentationDocumentation"), action.Description));
                        }
                        if (!String.IsNullOrEmpty(action.Requirements))
                        {
                            executionDocumentationBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportDocumentationRequirements"), action.Requirements));
                        }
                        if (!String.IsNullOrEmpty(action.Notes))
                        {
                            executionDocumentationBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportDocumentationNotes"), action.Notes));
                        }
                        executionDocumentationBuilder.AppendLine();
                        SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_DOCUMENTATION_COLUMN, executionDocumentationBuilder.ToString(), CELL_TEXT_ACTION_FORMAT);
                    }

                    if (exportFullReport)
                    {
                        StringBuilder configurationBuilder = new StringBuilder();
                        if (action.MinWaitBeforeStart != 0 || action.MaxWaitBeforeStart != 0)
                        {
                            configurationBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationWaitBefore"), action.MinWaitBeforeStart, action.MaxWaitBeforeStart));
                        }
                        if (action.MinWaitAfterEnd != 0 || action.MaxWaitAfterEnd != 0)
                        {
                            configurationBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationWaitAfter"), action.MinWaitAfterEnd, action.MaxWaitAfterEnd));
                        }
                        if (action.LoopQuantity != IConfigurationDetailUtil.LOOP_QUANTITY_DEFAULT_VALUE)
                        {
                            configurationBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationExecutionTime"), action.LoopQuantity));
                        }
                        if (action.PercentToExecute != 100)
                        {
                            configurationBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationExecutionProbability"), action.PercentToExecute));
                        }
                        if (action.InstanciateGeneratedParameterValuesNow)
                        {
                            configurationBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationInstantiateVariables"));
                        }
                        configurationBuilder.AppendLine();
                        SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_CONFIGURATION_COLUMN, configurationBuilder.ToString(), CELL_TEXT_ACTION_FORMAT);
                    }

                    StringBuilder executionBuilder = new StringBuilder();
                    if (exportFullReport && actionExecution.WaitBeforeStart != 0)
                    {
                        executionBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportExecutionWaitBefore"), actionExecution.WaitBeforeStart));
                    }
                    if (exportFullReport && actionExecution.WaitAfterEnd != 0)
                    {
                        executionBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportExecutionWaitAfter"), actionExecution.WaitAfterEnd));
                    }
                    if (exportFullReport && action.LoopQuantity != IConfigurationDetailUtil.LOOP_QUANTITY_DEFAULT_VALUE)
                    {
                        executionBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportExecutionLoopIteration"), actionExecution.LoopIteration));
                    }
                    executionBuilder.AppendLine();
                    SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_EXECUTION_COLUMN, executionBuilder.ToString(), CELL_TEXT_ACTION_FORMAT);
                    if (exportFullReport)
                    {
                        SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_VALIDATION_COLUMN, String.Empty, CELL_TEXT_ACTION_FORMAT);
                    }

                    String time = GetFormattedTimeFromStatistics(actionExecution.StartTime, actionExecution.EndTime);
                    SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_TIME_COLUMN, time, CELL_TEXT_ACTION_FORMAT);

                    rowIndex++;

                    // Tasks are ordered by Sequence and filtered by this action execution's Id, so
                    // each run's tasks appear directly under the row of the run they belong to.
                    foreach (BaseTaskDefinition task in action.Tasks.OrderBy(p => p.Sequence))
                    {
                        CreateTaskExecutionDetails(document, worksheet, actionExecution.Id, task, exportFullReport, ref rowIndex);
                    }
                }
            }
            else
            {
                // Placeholder row for an action without executions, laid out like an executed
                // action row, with NotStarted and empty detail cells.
                SpreadsheetUtil.MergeCells(worksheet, rowIndex, EXECUTION_DETAILS_SCENARIO_SUITE_NAME_COLUMN, EXECUTION_DETAILS_SCENARIO_NAME_COLUMN);
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_SCENARIO_SUITE_NAME_COLUMN, String.Empty, CELL_TEXT_ACTION_FORMAT);
                SpreadsheetUtil.MergeCells(worksheet, rowIndex, EXECUTION_DETAILS_ACTION_NAME_COLUMN, EXECUTION_DETAILS_TASK_NAME_COLUMN);
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_ACTION_NAME_COLUMN, action.Name, CELL_TEXT_ACTION_FORMAT);
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_STATUS_COLUMN, ExecutionStatusUtil.GetDisplayName(ExecutionStatus.NotStarted), CELL_TEXT_ACTION_FORMAT);
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_DOCUMENTATION_COLUMN, String.Empty, CELL_TEXT_ACTION_FORMAT);
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_CONFIGURATION_COLUMN, String.Empty, CELL_TEXT_ACTION_FORMAT);
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_EXECUTION_COLUMN, String.Empty, CELL_TEXT_ACTION_FORMAT);
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_VALIDATION_COLUMN, String.Empty, CELL_TEXT_ACTION_FORMAT);
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_TIME_COLUMN, String.Empty, CELL_TEXT_ACTION_FORMAT);

                rowIndex++;

                foreach (BaseTaskDefinition task in action.Tasks.OrderBy(p => p.Sequence))
                {
                    CreateTaskExecutionDetails(document, worksheet, String.Empty, task, exportFullReport, ref rowIndex);
                }
            }
        }

        /// <summary>
        /// Writes one row for each selected task execution. This is the deepest level and the most
        /// detailed: configuration depends on the concrete task type, the execution text on the
        /// concrete execution type, and validations are listed in full mode. Unlike the higher
        /// levels, a task with no executions writes no row at all, because the null case has no
        /// else branch.
        /// </summary>
        private static void CreateTaskExecutionDetails(SpreadsheetDocument document, Worksheet worksheet, String actionExecutionId, BaseTaskDefinition task, Boolean exportFullReport, ref Int32 rowIndex)
        {
            // Same parent filter as the upper levels. An empty actionExecutionId, passed from a
            // NotStarted action, lists every execution of the task.
            IEnumerable<BaseTaskExecution> taskExecutions = task.ContainsTaskExecution ? task.TaskExecutions.Where(delegate (BaseTaskExecution entry) { return String.IsNullOrEmpty(actionExecutionId) || entry.ParentId == actionExecutionId; }) : null;

            if (taskExecutions != null)
            {
                foreach (BaseTaskExecution taskExecution in taskExecutions)
                {
                    // Columns 0 to 2 are merged and left empty as a three-column indent. The task
                    // name sits unmerged in column 3, the widest name column.
                    SpreadsheetUtil.MergeCells(worksheet, rowIndex, EXECUTION_DETAILS_SCENARIO_SUITE_NAME_COLUMN, EXECUTION_DETAILS_ACTION_NAME_COLUMN);
                    SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_SCENARIO_SUITE_NAME_COLUMN, String.Empty, CELL_TEXT_TASK_FORMAT);
                    SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_TASK_NAME_COLUMN, task.Name, CELL_TEXT_TASK_FORMAT);
                    UInt32 format = ExecutionStatusUtil.IsFailedStatus(taskExecution.Verdict) ? CELL_TEXT_TASK_RED_FORMAT : CELL_TEXT_TASK_FORMAT;
                    SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_STATUS_COLUMN, ExecutionStatusUtil.GetDisplayName(taskExecution.Verdict), format);

                    if (exportFullReport)
                    {
                        StringBuilder executionDocumentationBuilder = new StringBuilder();
                        // Task documentation is always two lines, the task type's display name and
                        // the execution start time, unlike the upper levels, which list
                        // description, requirements and notes.
                        executionDocumentationBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportDocumentationTaskType"), TestElementTypeUtil.GetDisplayName(task.Type)));
                        executionDocumentationBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportDocumentationExecutionTime"), DateUtil.GetSystemShortDateTimeString(taskExecution.StartTime)));
                        executionDocumentationBuilder.AppendLine();
                        SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_DOCUMENTATION_COLUMN, executionDocumentationBuilder.ToString(), CELL_TEXT_TASK_FORMAT);
                    }

                    if (exportFullReport)
                    {
                        // At most one of these casts succeeds for a given task object, and the
                        // if/else chain below uses the first non-null one in this order. A task of
                        // any other type gets only the wait lines.
                        OutboundMessageTaskDefinition outboundMessageTask = task as OutboundMessageTaskDefinition;
                        InboundMessageTaskDefinition inboundMessageTask = task as InboundMessageTaskDefinition;
                        FileReaderTaskDefinition fileReaderTask = task as FileReaderTaskDefinition;
                        SQLQueryTaskDefinition sqlQueryTask = task as SQLQueryTaskDefinition;
                        ManualTaskDefinition manualTask = task as ManualTaskDefinition;
                        CommandLineTaskDefinition commandLineTask = task as CommandLineTaskDefinition;
                        WebServiceTaskDefinition webServiceTask = task as WebServiceTaskDefinition;

                        // Each AppendLine stores a line together with a style index, so one cell
                        // can mix styles. Labels use the task style, while message bodies, SQL and
                        // packets use the monospace style. The collected parts go into a single
                        // cell through UpdateValue.
                        using (StringParts parts = new StringParts())
                        {
                            if (task.MinWaitBeforeStart != 0 || task.MaxWaitBeforeStart != 0)
                            {
                                parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationWaitBefore"), task.MinWaitBeforeStart, task.MaxWaitBeforeStart), CELL_TEXT_TASK_FORMAT);
                            }
                            if (task.MinWaitAfterEnd != 0 || task.MaxWaitAfterEnd != 0)
                            {
                                parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationWaitAfter"), task.MinWaitAfterEnd, task.MaxWaitAfterEnd), CELL_TEXT_TASK_FORMAT);
                            }
                            // A blank separator is added only when at least one wait line was
                            // written. This keeps tasks without configured waits from starting
                            // with an empty line.
                            if (parts.Parts.Count > 0)
                            {
                                parts.AppendLine();
                            }

                            if (outboundMessageTask != null)
                            {
                                // An empty connection Id on the task falls back to the
                                // application's default outbound connection setting. The lookup
                                // below compares that Id with the Id of each configured network
                                // connection.
                                String networkConnectionId = !String.IsNullOrEmpty(outboundMessageTask.NetworkConnectionId) ? outboundMessageTask.NetworkConnectionId : ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.DefaultOutboundNetworkConnectionId);
                                NetworkConnection networkConnection = ApplicationContext.Instance.CommonSettings.NetworkConnections.FirstOrDefault(delegate (NetworkConnection entry) { return entry.Id == networkConnectionId; });
                                // If no configured connection has that Id, the connection block is
                                // skipped, but the connection attempts and the lines after it are
                                // still written.
                                if (networkConnection != null)
                                {
                                    parts.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationNetworkConnection"), CELL_TEXT_TASK_FORMAT);
                                    parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationNetworkConnectionName"), networkConnection.Name), CELL_TEXT_TASK_FORMAT);
                                    parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationNetworkConnectionHost"), networkConnection.Ip), CELL_TEXT_TASK_FORMAT);
                                    parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationNetworkConnectionPort"), networkConnection.Port), CELL_TEXT_TASK_FORMAT);
                                    parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationNetworkConnectionTimeout"), networkConnection.Timeout), CELL_TEXT_TASK_FORMAT);
                                    parts.AppendLine();
                                }
                                // Connection attempts are always listed for outbound tasks,
                                // whatever their value.
                                parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationOutboundPacketConnectionAttempts"), outboundMessageTask.ConnectionAttempts), CELL_TEXT_TASK_FORMAT);
                                parts.AppendLine();
                                if (!outboundMessageTask.WaitForResponse)
                                {
                                    parts.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationOutboundPacketIgnoreResponse"), CELL_TEXT_TASK_FORMAT);
                                    parts.AppendLine();
                                }
                                // Exactly one of the two format lines is written: the XML format
                                // line when UseXmlFormat is set, otherwise the HL7 v2 format line.
                                if (outboundMessageTask.UseXmlFormat)
                                {
                                    parts.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationOutboundPacketXMLFormat"), CELL_TEXT_TASK_FORMAT);
                                    parts.AppendLine();
                                }
                                else
                                {
                                    parts.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationOutboundPacketHL7v2Format"), CELL_TEXT_TASK_FORMAT);
                                    parts.AppendLine();
                                }
                                // The delimiter line appears only when the task replaces segment
                                // delimiters, meaning any value other than UseOriginal.
                                if (outboundMessageTask.SegmentDelimiter != EndOfLineDelimiterType.UseOriginal)
                                {
                                    parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationOutboundPacketSegmentDelimiter"), EndOfLineDelimiterTypeUtil.GetDisplayName(outboundMessageTask.SegmentDelimiter)), CELL_TEXT_TASK_FORMAT);
                                    parts.AppendLine();
                                }
                                if (!String.IsNullOrEmpty(outboundMessageTask.LogsFilePath))
                                {
                                    parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationOutboundPacketLogsFilePath"), outboundMessageTask.LogsFilePath), CELL_TEXT_TASK_FORMAT);
                                    parts.AppendLine();
                                }
                                // When the task sends from a file, the library file path is shown
                                // if it is set and the plain FilePath otherwise. When it does not
                                // use a file, the literal packet is printed in the monospace
                                // style.
                                if (outboundMessageTask.UseFile)
                                {
                                    String path = !String.IsNullOrEmpty(outboundMessageTask.LibraryFilePath) ? outboundMessageTask.LibraryFilePath : outboundMessageTask.FilePath;
                                    parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationOutboundPacketFilePath"), path), CELL_TEXT_TASK_FORMAT);
                                }
                                else
                                {
                                    parts.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationOutboundPacketMessage"), CELL_TEXT_TASK_FORMAT);
                                    parts.AppendLine(outboundMessageTask.Packet, CELL_TEXT_COURRIER_8_FORMAT);
                                }
                            }
                            else if (inboundMessageTask != null)
                            {
                                // Inbound tasks use the same connection fallback as outbound
                                // tasks, but with the default inbound connection setting.
                                String networkConnectionId = !String.IsNullOrEmpty(inboundMessageTask.NetworkConnectionId) ? inboundMessageTask.NetworkConnectionId : ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.DefaultInboundNetworkConnectionId);
                                NetworkConnection networkConnection = ApplicationContext.Instance.CommonSettings.NetworkConnections.FirstOrDefault(delegate (NetworkConnection entry) { return entry.Id == networkConnectionId; });
                                if (networkConnection != null)
                                {
                                    parts.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationNetworkConnection"), CELL_TEXT_TASK_FORMAT);
                                    parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationNetworkConnectionName"), networkConnection.Name), CELL_TEXT_TASK_FORMAT);
                                    parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationNetworkConnectionHost"), networkConnection.Ip), CELL_TEXT_TASK_FORMAT);
                                    parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationNetworkConnectionPort"), networkConnection.Port), CELL_TEXT_TASK_FORMAT);
                                    parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationNetworkConnectionTimeout"), networkConnection.Timeout), CELL_TEXT_TASK_FORMAT);
                                    parts.AppendLine();
                                }
                                // This line is written only when purging is on, so the boolean
                                // passed to the format string is always true here.
                                if (inboundMessageTask.PurgePendingMessages)
                                {
                                    parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationInboundPacketPurgePendingMessages"), inboundMessageTask.PurgePendingMessages), CELL_TEXT_TASK_FORMAT);
                                    parts.AppendLine();
                                }
                                // Either the expected message count or the listen-until-timeout
                                // line is shown, never both.
                                if (!inboundMessageTask.ListenUntilTimeout)
                                {
                                    parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationInboundPacketListenToMessageCount"), inboundMessageTask.ListenToMessageCount), CELL_TEXT_TASK_FORMAT);
                                    parts.AppendLine();
                                }
                                else
                                {
                                    parts.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationInboundPacketListenUntilTimeout"), CELL_TEXT_TASK_FORMAT);
                                    parts.AppendLine();
                                }
                                if (!String.IsNullOrEmpty(inboundMessageTask.LogsFilePath))
                                {
                                    parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationInboundPacketLogsFilePath"), inboundMessageTask.LogsFilePath), CELL_TEXT_TASK_FORMAT);
                                    parts.AppendLine();
                                }
                            }
                            else if (fileReaderTask != null)
                            {
                                // The reader type is always listed. Specific adds the file name,
                                // OldestMatching adds the directory and the name pattern, and any
                                // other reader type adds nothing more.
                                parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationHL7FileReaderType"), HL7FileReaderTypeUtil.GetDisplayName(fileReaderTask.HL7FileReaderType)), CELL_TEXT_TASK_FORMAT);
                                if (fileReaderTask.HL7FileReaderType == HL7FileReaderType.Specific)
                                {
                                    parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationHL7FileReaderFilename"), fileReaderTask.Filename), CELL_TEXT_TASK_FORMAT);
                                }
                                else if (fileReaderTask.HL7FileReaderType == HL7FileReaderType.OldestMatching)
                                {
                                    // The recursive-search and regular-expression labels are empty
                                    // strings when their flag is off. The directory and pattern
                                    // lines then print with only the path or pattern filled in.
                                    String recursiveSearch = fileReaderTask.RecursiveSearch ? ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationHL7FileReaderRecursiveSearch") : String.Empty;
                                    parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationHL7FileReaderDirectory"), recursiveSearch, fileReaderTask.DirectoryPath), CELL_TEXT_TASK_FORMAT);
                                    String regularExpression = fileReaderTask.UseRegex ? ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationHL7FileReaderRegularExpression") : String.Empty;
                                    parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationHL7FileReaderFilenamePattern"), regularExpression, fileReaderTask.FilenamePattern), CELL_TEXT_TASK_FORMAT);
                                }
                            }
                            else if (sqlQueryTask != null)
                            {
                                // SQL tasks find their database connection by Name, not by Id as
                                // network connections do. If no match is found, only the query is
                                // listed.
                                DatabaseConnection databaseConnection = ApplicationContext.Instance.CommonSettings.DatabaseConnections.FirstOrDefault(entry => entry.Name == sqlQueryTask.DatabaseConnectionName);
                                if (databaseConnection != null)
                                {
                                    parts.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationDatabaseConnection"), CELL_TEXT_TASK_FORMAT);
                                    parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationDatabaseConnectionName"), databaseConnection.Name), CELL_TEXT_TASK_FORMAT);
                                    parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationDatabaseConnectionDatabaseType"), DatabaseTypeUtil.GetDisplayName(databaseConnection.DatabaseType)), CELL_TEXT_TASK_FORMAT);
                                    parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationDatabaseConnectionDataSource"), databaseConnection.GetDataSourceOrServer()), CELL_TEXT_TASK_FORMAT);
                                    // Catalog and user are read from the connection by the keys
                                    // "Initial Catalog" and "User Id" and passed to the resource
                                    // format strings as returned.
                                    parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationDatabaseConnectionInitialCatalog"), databaseConnection.GetValue("Initial Catalog")), CELL_TEXT_TASK_FORMAT);
                                    parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationDatabaseConnectionUserID"), databaseConnection.GetValue("User Id")), CELL_TEXT_TASK_FORMAT);
                                    parts.AppendLine();
                                }
                                parts.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationQuerySQLQuery"), CELL_TEXT_TASK_FORMAT);
                                parts.AppendLine(sqlQueryTask.SQLQuery, CELL_TEXT_COURRIER_8_FORMAT);
                            }
                            else if (manualTask != null)
                            {
                                // Manual tasks list only their instruction text.
                                parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationManualInstruction"), manualTask.Instruction), CELL_TEXT_TASK_FORMAT);
                            }
                            else if (commandLineTask != null)
                            {
                                // The command path is on one line. The arguments follow on their
                                // own line under a label, in the task style rather than monospace.
                                parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationCommandLinePath"), commandLineTask.FilePath), CELL_TEXT_TASK_FORMAT);
                                parts.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationCommandLineArguments"), CELL_TEXT_TASK_FORMAT);
                                parts.AppendLine(commandLineTask.Parameters, CELL_TEXT_TASK_FORMAT);
                            }
                            else if (webServiceTask != null)
                            {
                                parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationWebServiceType"), WebServiceTypeUtil.GetDisplayName(webServiceTask.WebServiceType)), CELL_TEXT_TASK_FORMAT);
                                // Unlike message tasks, the web service default is chosen by the
                                // UseDefaultConnection flag, not by an empty Id. When the flag is
                                // off, the task's own NetworkConnectionId is used even if it is
                                // empty.
                                String networkConnectionId = webServiceTask.UseDefaultConnection ? ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.DefaultWebServiceNetworkConnectionId) : webServiceTask.NetworkConnectionId;
                                NetworkConnection networkConnection = ApplicationContext.Instance.CommonSettings.NetworkConnections.FirstOrDefault(delegate (NetworkConnection entry) { return entry.Id == networkConnectionId; });
                                if (networkConnection != null)
                                {
                                    // The port is included in the URL only when it is above zero
                                    // and not 8080. So port 9000 yields host, ":9000", then the
                                    // task's Uri path, while port 8080 or 0 yields host and path
                                    // only. If the connection is not found, no URL line is
                                    // written.
                                    String uri = networkConnection.Port > 0 && networkConnection.Port != 8080 ? String.Format("http://{0}:{1}/{2}", networkConnection.Ip, networkConnection.Port, webServiceTask.Uri) : String.Format("http://{0}/{1}", networkConnection.Ip, webServiceTask.Uri);
                                    parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationWebServiceUrl"), uri), CELL_TEXT_TASK_FORMAT);
                                }
                                if (webServiceTask.WebServiceType == WebServiceType.Soap)
                                {
                                    parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationWebServiceSOAPAction"), webServiceTask.SOAPAction), CELL_TEXT_TASK_FORMAT);
                                }
                                // The label for the request body depends on the service type: Post
                                // and Soap have their own labels, and Get and any other value
                                // share the parameters label. The request text is then inserted
                                // into the chosen format string.
                                String webServiceRequestFormat = String.Empty;
                                switch (webServiceTask.WebServiceType)
                                {
                                    case WebServiceType.Post:
                                        webServiceRequestFormat = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationWebServiceRequestFormat_Request");
                                        break;
                                    case WebServiceType.Soap:
                                        webServiceRequestFormat = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationWebServiceRequestFormat_SOAPEnvelope");
                                        break;
                                    case WebServiceType.Get:
                                    default:
                                        webServiceRequestFormat = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportConfigurationWebServiceRequestFormat_Parameters");
                                        break;
                                }
                                parts.AppendLine(String.Format(webServiceRequestFormat, webServiceTask.Request), CELL_TEXT_TASK_FORMAT);
                            }

                            parts.AppendLine();

                            // The whole configuration text becomes one cell in the configuration
                            // column. Each part keeps the style index it was given when appended.
                            SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_CONFIGURATION_COLUMN, parts, CELL_TEXT_TASK_FORMAT);
                        }
                    }

                    // As with the definition casts, the first non-null execution type in this
                    // order selects the type-specific output below. Other execution types get only
                    // the common lines.
                    OutboundMessageTaskExecution outboundMessageTaskExecution = taskExecution as OutboundMessageTaskExecution;
                    InboundMessageTaskExecution inboundMessageTaskExecution = taskExecution as InboundMessageTaskExecution;
                    FileReaderTaskExecution fileReaderTaskExecution = taskExecution as FileReaderTaskExecution;
                    SQLQueryTaskExecution sqlQueryTaskExecution = taskExecution as SQLQueryTaskExecution;
                    ManualTaskExecution manualTaskExecution = taskExecution as ManualTaskExecution;
                    CommandLineTaskExecution commandLineTaskExecution = taskExecution as CommandLineTaskExecution;
                    WebServiceTaskExecution webServiceTaskExecution = taskExecution as WebServiceTaskExecution;

                    using (StringParts parts = new StringParts())
                    {
                        // The execution cell always contains the error and blank lines. Everything
                        // else is only in full mode: wait before, start time, verdict, end time,
                        // wait after, then the type-specific output. In brief mode a task without
                        // an error gets a cell made only of blank lines.
                        if (exportFullReport && taskExecution.WaitBeforeStart != 0)
                        {
                            parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportExecutionWaitBefore"), taskExecution.WaitBeforeStart), CELL_TEXT_TASK_FORMAT);
                        }
                        if (exportFullReport)
                        {
                            parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportExecutionStartTime"), DateUtil.GetSystemShortDateTimeString(taskExecution.StartTime)), CELL_TEXT_TASK_FORMAT);
                            parts.AppendLine();
                        }
                        if (exportFullReport)
                        {
                            parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportExecutionVerdict"), ExecutionStatusUtil.GetDisplayName(taskExecution.Verdict)), CELL_TEXT_TASK_FORMAT);
                            parts.AppendLine();
                        }
                        // The error text is written in both modes and in red, so brief reports
                        // still show why a task failed.
                        if (!String.IsNullOrEmpty(taskExecution.Error))
                        {
                            parts.AppendLine(taskExecution.Error, CELL_TEXT_TASK_RED_FORMAT);
                            parts.AppendLine();
                        }
                        if (exportFullReport)
                        {
                            parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportExecutionEndTime"), DateUtil.GetSystemShortDateTimeString(taskExecution.EndTime)), CELL_TEXT_TASK_FORMAT);
                        }
                        if (exportFullReport && taskExecution.WaitAfterEnd != 0)
                        {
                            parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportExecutionWaitAfter"), taskExecution.WaitAfterEnd), CELL_TEXT_TASK_FORMAT);
                        }
                        parts.AppendLine();
                        // Type-specific output: each kind of execution prints its key values under
                        // labels, with message and query bodies in the monospace style.
                        if (exportFullReport)
                        {
                            if (outboundMessageTaskExecution != null)
                            {
                                parts.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReport_Execution_OutboundMessageTask_OutboundMessage"), CELL_TEXT_TASK_FORMAT);
                                parts.AppendLine(outboundMessageTaskExecution.OutboundMessage, CELL_TEXT_COURRIER_8_FORMAT);
                                // The response is printed only when the recorded execution waited
                                // for one.
                                if (outboundMessageTaskExecution.WaitForResponse)
                                {
                                    parts.AppendLine();
                                    parts.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReport_Execution_OutboundMessageTask_Result"), CELL_TEXT_TASK_FORMAT);
                                    parts.AppendLine(outboundMessageTaskExecution.Result, CELL_TEXT_COURRIER_8_FORMAT);
                                }
                            }
                            else if (inboundMessageTaskExecution != null)
                            {
                                // Inbound executions show both the Result and the returned
                                // message, separated by a blank line.
                                parts.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReport_Execution_InboundMessageTask_Result"), CELL_TEXT_TASK_FORMAT);
                                parts.AppendLine(inboundMessageTaskExecution.Result, CELL_TEXT_COURRIER_8_FORMAT);
                                parts.AppendLine();
                                parts.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReport_Execution_InboundMessageTask_ReturnedMessage"), CELL_TEXT_TASK_FORMAT);
                                parts.AppendLine(inboundMessageTaskExecution.ReturnedMessage, CELL_TEXT_COURRIER_8_FORMAT);
                            }
                            else if (fileReaderTaskExecution != null)
                            {
                                parts.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReport_Execution_FileReaderTask_Result"), CELL_TEXT_TASK_FORMAT);
                                parts.AppendLine(fileReaderTaskExecution.Result, CELL_TEXT_COURRIER_8_FORMAT);
                            }
                            else if (sqlQueryTaskExecution != null)
                            {
                                // The SQL text is printed from the execution, not from the
                                // definition, followed by its Result.
                                parts.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReport_Execution_SQLQueryTask_SQLQuery"), CELL_TEXT_TASK_FORMAT);
                                parts.AppendLine(sqlQueryTaskExecution.SQLQuery, CELL_TEXT_COURRIER_8_FORMAT);
                                parts.AppendLine();
                                parts.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReport_Execution_SQLQueryTask_Result"), CELL_TEXT_TASK_FORMAT);
                                parts.AppendLine(sqlQueryTaskExecution.Result, CELL_TEXT_COURRIER_8_FORMAT);
                            }
                            else if (manualTaskExecution != null)
                            {
                                parts.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReport_Execution_ManualTask_Instruction"), CELL_TEXT_TASK_FORMAT);
                                parts.AppendLine(manualTaskExecution.Instruction, CELL_TEXT_COURRIER_8_FORMAT);
                                parts.AppendLine();
                                parts.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReport_Execution_ManualTask_Result"), CELL_TEXT_TASK_FORMAT);
                                parts.AppendLine(manualTaskExecution.Result, CELL_TEXT_COURRIER_8_FORMAT);
                            }
                            else if (commandLineTaskExecution != null)
                            {
                                parts.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReport_Execution_CommandLineTask_Command"), CELL_TEXT_TASK_FORMAT);
                                // The command is rebuilt as the execution's FilePath and
                                // Parameters joined by one space. With empty parameters the line
                                // ends in a trailing space.
                                parts.AppendLine(String.Format("{0} {1}", commandLineTaskExecution.FilePath, commandLineTaskExecution.Parameters), CELL_TEXT_TASK_FORMAT);
                                parts.AppendLine();
                                parts.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReport_Execution_CommandLineTask_Result"), CELL_TEXT_TASK_FORMAT);
                                parts.AppendLine(commandLineTaskExecution.Result, CELL_TEXT_TASK_FORMAT);
                            }
                            else if (webServiceTaskExecution != null)
                            {
                                // Web service executions show the SOAP action and the Result.
                                parts.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReport_Execution_WebServiceTask_SOAPAction"), CELL_TEXT_TASK_FORMAT);
                                parts.AppendLine(webServiceTaskExecution.SOAPAction, CELL_TEXT_TASK_FORMAT);
                                parts.AppendLine();
                                parts.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReport_Execution_WebServiceTask_Result"), CELL_TEXT_TASK_FORMAT);
                                parts.AppendLine(webServiceTaskExecution.Result, CELL_TEXT_TASK_FORMAT);
                            }
                        }

                        parts.AppendLine();

                        // Writes the execution text into the execution column, which is filled for
                        // every task row in both modes.
                        SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_EXECUTION_COLUMN, parts, CELL_TEXT_TASK_FORMAT);
                    }

                    // The validation column is filled only in full mode, and its width is 0 in
                    // brief mode.
                    if (exportFullReport)
                    {
                        using (StringParts parts = new StringParts())
                        {
                            // A negative ExpectedMessageCount turns the message-count check off,
                            // so the block is skipped. At 0 or above, the expected and received
                            // counts are both printed.
                            if (taskExecution.ExpectedMessageCount >= 0)
                            {
                                parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReport_Validation_ExpectedMessageCount"), taskExecution.ExpectedMessageCount), CELL_TEXT_TASK_FORMAT);
                                String segmentDelimiter = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<String>(AppSettingType.EndOfLineDelimiter);
                                // Received messages are counted by parsing the execution's Result
                                // with the application's end-of-line delimiter setting. For
                                // example, expected 2 with 3 messages found prints 3 in red, while
                                // 2 found prints it in the normal style.
                                Int32 receivedMessageCount = HL7MessageReader.CountMessageInString(taskExecution.Result, segmentDelimiter);
                                UInt32 messageCountFormat = taskExecution.ExpectedMessageCount != receivedMessageCount ? CELL_TEXT_TASK_RED_FORMAT : CELL_TEXT_TASK_FORMAT;
                                parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReport_Validation_ReceivedMessageCount"), receivedMessageCount), messageCountFormat);
                            }

                            if (taskExecution.ContainsValidation)
                            {
                                // Only the first enabled message comparison with a non-empty
                                // expected message is listed. Any later comparisons of that type
                                // are ignored.
                                MessageComparisonValidation messageComparisonValidation = taskExecution.Validations.OfType<MessageComparisonValidation>().FirstOrDefault(delegate (MessageComparisonValidation entry) { return entry.Enabled && !String.IsNullOrEmpty(entry.ExpectedMessage); });
                                if (messageComparisonValidation != null)
                                {
                                    String expectedMessage = messageComparisonValidation.ExpectedMessage;
                                    parts.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportValidationExpectedMessage"), CELL_TEXT_TASK_FORMAT);
                                    parts.AppendLine(expectedMessage, CELL_TEXT_COURRIER_8_FORMAT);
                                    parts.AppendLine();

                                    // Identification fields are listed one per line as "- "
                                    // followed by the position text that HL7Util builds from
                                    // segment, field, component and subcomponent. The block
                                    // appears only when at least one field exists.
                                    if (messageComparisonValidation.HL7MessageComparisonIdentification != null && messageComparisonValidation.HL7MessageComparisonIdentification.ContainsField)
                                    {
                                        parts.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportValidationMessageComparisonIdentifications"), CELL_TEXT_TASK_FORMAT);
                                        foreach (HL7MessageComparisonIdentificationField field in messageComparisonValidation.HL7MessageComparisonIdentification.Fields)
                                        {
                                            parts.AppendLine(String.Format("- {0}", HL7Util.GetPositionFromSubComponent(field.Segment, field.Field, field.Component, field.SubComponent)), CELL_TEXT_TASK_FORMAT);
                                        }
                                        parts.AppendLine();
                                    }

                                    // The filter heading includes the filter's Type through the
                                    // resource format string. Its fields are listed in the same "-
                                    // position" form as the identification fields.
                                    if (messageComparisonValidation.HL7MessageComparisonFilter != null && messageComparisonValidation.HL7MessageComparisonFilter.ContainsField)
                                    {
                                        parts.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportValidationMessageComparisonFilters"), messageComparisonValidation.HL7MessageComparisonFilter.Type), CELL_TEXT_TASK_FORMAT);
                                        foreach (HL7MessageComparisonFilterEntry field in messageComparisonValidation.HL7MessageComparisonFilter.Fields)
                                        {
                                            parts.AppendLine(String.Format("- {0}", HL7Util.GetPositionFromSubComponent(field.Segment, field.Field, field.Component, field.SubComponent)), CELL_TEXT_TASK_FORMAT);
                                        }
                                        parts.AppendLine();
                                    }
                                }

                                // HL7 validations are listed only when enabled, under the HL7
                                // display name. Each line is operator, opening parentheses,
                                // position, is-type, operation, right criteria and closing
                                // parentheses, so a series of rules reads as one boolean
                                // expression.
                                List<HL7Validation> hl7Validations = taskExecution.Validations.OfType<HL7Validation>().Where(delegate (HL7Validation entry) { return entry.Enabled; }).ToList();
                                if (hl7Validations.Count > 0)
                                {
                                    parts.AppendLine(ValidationTypeUtil.GetDisplayName(ValidationType.HL7), CELL_TEXT_TASK_FORMAT);
                                    foreach (HL7Validation hl7Validation in hl7Validations)
                                    {
                                        // The position for an HL7 validation passes null as the
                                        // second argument and includes the field repetition. This
                                        // is a different overload from the one used for comparison
                                        // fields above.
                                        String position = HL7Util.GetPositionFromSubComponent(hl7Validation.Segment, null, hl7Validation.Field, hl7Validation.FieldRepetition, hl7Validation.Component, hl7Validation.SubComponent);
                                        parts.AppendLine(String.Format("{0} {1}{2} {3} {4} {5}{6}", OperatorTypeUtil.GetDisplayName(hl7Validation.OperatorType), hl7Validation.OpeningParentheses, position, FilterIsTypeUtil.GetDisplayName(hl7Validation.IsType), FilterOperationTypeUtil.GetDisplayName(hl7Validation.OperationType), hl7Validation.RightCriteria, hl7Validation.ClosingParentheses), CELL_TEXT_TASK_FORMAT);
                                    }
                                }

                                // XML validations use the same expression layout as HL7
                                // validations, with the XPath in place of the HL7 position.
                                List<XMLValidation> xmlValidations = taskExecution.Validations.OfType<XMLValidation>().Where(delegate (XMLValidation entry) { return entry.Enabled; }).ToList();
                                if (xmlValidations.Count > 0)
                                {
                                    parts.AppendLine(ValidationTypeUtil.GetDisplayName(ValidationType.XML), CELL_TEXT_TASK_FORMAT);
                                    foreach (XMLValidation xmlValidation in xmlValidations)
                                    {
                                        parts.AppendLine(String.Format("{0} {1}{2} {3} {4} {5}{6}", OperatorTypeUtil.GetDisplayName(xmlValidation.OperatorType), xmlValidation.OpeningParentheses, xmlValidation.XPath, FilterIsTypeUtil.GetDisplayName(xmlValidation.IsType), FilterOperationTypeUtil.GetDisplayName(xmlValidation.OperationType), xmlValidation.RightCriteria, xmlValidation.ClosingParentheses), CELL_TEXT_TASK_FORMAT);
                                    }
                                }

                                // Basic validations print just their Operator and Value, separated
                                // by a space.
                                List<BasicValidation> basicValidations = taskExecution.Validations.OfType<BasicValidation>().Where(delegate (BasicValidation entry) { return entry.Enabled; }).ToList();
                                if (basicValidations.Count > 0)
                                {
                                    parts.AppendLine(ValidationTypeUtil.GetDisplayName(ValidationType.Default), CELL_TEXT_TASK_FORMAT);
                                    foreach (BasicValidation basicValidation in basicValidations)
                                    {
                                        parts.AppendLine(String.Format("{0} {1}", basicValidation.Operator, basicValidation.Value), CELL_TEXT_TASK_FORMAT);
                                    }
                                }

                                // DataSet validations use the same expression layout, with the
                                // column name as the left operand.
                                List<DataSetValidation> dataSetValidations = taskExecution.Validations.OfType<DataSetValidation>().Where(delegate (DataSetValidation entry) { return entry.Enabled; }).ToList();
                                if (dataSetValidations.Count > 0)
                                {
                                    parts.AppendLine(ValidationTypeUtil.GetDisplayName(ValidationType.DataSet), CELL_TEXT_TASK_FORMAT);
                                    foreach (DataSetValidation dataSetValidation in dataSetValidations)
                                    {
                                        parts.AppendLine(String.Format("{0} {1}{2} {3} {4} {5}{6}", OperatorTypeUtil.GetDisplayName(dataSetValidation.OperatorType), dataSetValidation.OpeningParentheses, dataSetValidation.ColumnName, FilterIsTypeUtil.GetDisplayName(dataSetValidation.IsType), FilterOperationTypeUtil.GetDisplayName(dataSetValidation.OperationType), dataSetValidation.RightCriteria, dataSetValidation.ClosingParentheses), CELL_TEXT_TASK_FORMAT);
                                    }
                                }

                                // Both check-list resource strings are looked up once, before the
                                // loop, and reused for every entry.
                                List<CheckListValidation> checkListValidations = taskExecution.Validations.OfType<CheckListValidation>().Where(delegate (CheckListValidation entry) { return entry.Enabled; }).ToList();
                                if (checkListValidations.Count > 0)
                                {
                                    parts.AppendLine(ValidationTypeUtil.GetDisplayName(ValidationType.CheckList), CELL_TEXT_TASK_FORMAT);
                                    var unformattedCheckListValidation = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportValidationCheckList");
                                    var unformattedCheckListValidationWithDocument = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportValidationCheckListWithDocument");
                                    foreach (CheckListValidation checkListValidation in checkListValidations)
                                    {
                                        // The document fragment is inserted only when a document
                                        // is attached. Otherwise the fragment argument is empty
                                        // and the main format string receives an empty string in
                                        // that slot.
                                        string documentRelatedMessPart = checkListValidation.Document != null ? string.Format(unformattedCheckListValidationWithDocument, checkListValidation.Document.Name) : string.Empty;

                                        parts.AppendLine(string.Format(unformattedCheckListValidation, checkListValidation.Validation, documentRelatedMessPart, ExecutionStatusUtil.GetDisplayName(checkListValidation.Status), checkListValidation.Result), CELL_TEXT_TASK_FORMAT);
                                    }
                                }

                                // Each enabled JSON path rule is printed as path, is-type,
                                // operation and expected value, with no operator or parentheses.
                                List<JsonPathValidation> jsonPathValidations = taskExecution.Validations.OfType<JsonPathValidation>().Where(entry => entry.Enabled).ToList();
                                if (jsonPathValidations.IsNotEmpty())
                                {
                                    parts.AppendLine(ValidationTypeUtil.GetDisplayName(ValidationType.Json), CELL_TEXT_TASK_FORMAT);
                                    foreach (var jsonPathValidation in jsonPathValidations)
                                    {
                                        parts.AppendLine(
                                            $"{jsonPathValidation.Path} {FilterIsTypeUtil.GetDisplayName(jsonPathValidation.IsType)} {FilterOperationTypeUtil.GetDisplayName(jsonPathValidation.OperationType)} {jsonPathValidation.ExpectedValue}"
                                            , CELL_TEXT_TASK_FORMAT
                                        );
                                    }
                                }

                                // As with message comparison, only the first enabled JSON
                                // comparison that has expected JSON is shown. It reuses the
                                // expected-message label.
                                var jsonComparisonValidation = taskExecution.Validations.OfType<JsonComparisonValidation>().FirstOrDefault(entry => entry.Enabled && !String.IsNullOrEmpty(entry.ExpectedJson));
                                if (jsonComparisonValidation != null)
                                {
                                    parts.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScenarioSuiteReportValidationExpectedMessage"), CELL_TEXT_TASK_FORMAT);
                                    parts.AppendLine(jsonComparisonValidation.ExpectedJson, CELL_TEXT_COURRIER_8_FORMAT);
                                    parts.AppendLine();
                                }

                                // Only the first enabled JavaScript validation is listed, and only
                                // its enabled rules. Each rule prints its name and description on
                                // one line and its script, wrapped in "SCRIPT:[...]", on the next.
                                var javascriptValidation = taskExecution.Validations.OfType<JavascriptValidation>().FirstOrDefault(entry => entry.Enabled);
                                if (javascriptValidation != null)
                                {
                                    List<JsScript> validationRules = javascriptValidation.ValidationRules.Where(x => x.Enabled).ToList();
                                    if (validationRules.IsNotEmpty())
                                    {
                                        parts.AppendLine(ValidationTypeUtil.GetDisplayName(ValidationType.Javascript), CELL_TEXT_TASK_FORMAT);
                                        foreach (var r in validationRules)
                                        {
                                            parts.AppendLine($"{r.Name} {r.Description}", CELL_TEXT_TASK_FORMAT);
                                            parts.AppendLine($"SCRIPT:[{r.Script}]", CELL_TEXT_TASK_FORMAT);
                                        }
                                    }
                                }

                            }

                            // The validation cell is written even when no validations exist. It
                            // then contains only this blank line, and the column keeps the task
                            // style.
                            parts.AppendLine();

                            SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_VALIDATION_COLUMN, parts, CELL_TEXT_TASK_FORMAT);
                        }
                    }

                    // The time cell for a task row measures this one execution's start and end
                    // times.
                    String time = GetFormattedTimeFromStatistics(taskExecution.StartTime, taskExecution.EndTime);
                    SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, EXECUTION_DETAILS_TIME_COLUMN, time, CELL_TEXT_TASK_FORMAT);

                    rowIndex++;
                }
            }
        }

        /// <summary>
        /// Turns the difference between endTime and startTime into a localized string with the
        /// seconds shown to three decimals. For example, 2 minutes 3.5 seconds gives TotalSeconds
        /// 123.5 and prints "123.500". If endTime precedes startTime, the value is negative.
        /// Because ToString is given no culture, the current culture's decimal separator is used.
        /// </summary>
        private static String GetFormattedTimeFromStatistics(DateTime startTime, DateTime endTime)
        {
            TimeSpan time = endTime - startTime;
            return String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblExecutionDetailsTime"), time.TotalSeconds.ToString("F3"));
        }

        #endregion
    }
}

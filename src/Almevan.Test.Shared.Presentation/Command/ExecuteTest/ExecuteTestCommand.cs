/*
 * Runs a scenario suite from command-line arguments: the arguments are parsed, the suite file is
 * loaded, variable edits and the chosen environment are applied, and then the suite is executed.
 * Optional run or skip paths decide which scenarios, actions and tasks are enabled before
 * execution, with run paths taking precedence. After the run, the suite can be saved as an
 * execution log and turned into an Excel report. Each recorded execution is then summarised in the
 * log. Argument parsing is injected through two parser interfaces so other implementations can be
 * supplied.
 */
using Almevan.Shared;
using Almevan.Shared.Adapters;
using Almevan.Shared.Commands;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject;
using Almevan.Test.BusinessObject.Util;
using Almevan.Report.ScenarioSuite;
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.Entity;

namespace Almevan.Test.Shared.Presentation.Command.ExecuteTest
{
    public class ExecuteTestCommand : IExecuteTestCommand
    {
        /// <summary>
        /// Turns the raw argument array into an ExecuteTestArguments object holding the paths,
        /// flags and variable edits used by Execute.
        /// </summary>
        private readonly IExecuteTestArgumentsParser _argumentsParser;
        /// <summary>
        /// Parses each variable edit string into a generator name, variable index, property name
        /// and value for ManageVariables.
        /// </summary>
        private readonly IVariableArgumentsParser _variableArgumentsParser;

        /// <summary>
        /// Parameterless entry point that wires the file-backed arguments parser and the default
        /// variable parser.
        /// </summary>
        public ExecuteTestCommand()
            : this(new ExecuteTestArgumentsParser(new FileAdapter()),
                   new VariableArgumentsParser())
        {
        }

        public ExecuteTestCommand(IExecuteTestArgumentsParser argumentsParser, IVariableArgumentsParser variableArgumentsParser)
        {
            _variableArgumentsParser = variableArgumentsParser;
            _argumentsParser = argumentsParser;
        }

        /// <summary>
        /// Command name, also printed in the help text and its usage example.
        /// </summary>
        public string Name => "Execute-Test";

        public void Execute(string[] args)
        {
            // Parsing comes first because every later step reads the suite path, options and edits
            // from the result.
            var arguments = _argumentsParser.ParseArguments(args);
            var scenarioSuite = ScenarioSuiteUtil.LoadScenarioSuite(arguments.ScenarioSuitePath);
            // Variable edits are applied to the loaded suite in memory before anything runs, so
            // the execution uses the edited values.
            ManageVariables(arguments.Variables, scenarioSuite.Generators);

            // An empty environment name keeps the environment already stored in the suite.
            scenarioSuite.ActiveEnvironment = GetActiveEnvironment(arguments.ActiveEnvironmentName, scenarioSuite.Environments, scenarioSuite.ActiveEnvironment);
            // Called only after ActiveEnvironment has been assigned, so it sees the environment
            // chosen above.
            scenarioSuite.SetActiveEnvironmentInVariables();

            // Runs before saving, reporting and the summary, because those steps read the
            // executions the run records on the suite.
            RunScenarioSuite(arguments, scenarioSuite);

            if (arguments.LogExecutionEnabled)
            {
                // The saved suite includes the variable edits, enabled states and execution
                // results from this run.
                ScenarioSuiteUtil.SaveScenarioSuite(arguments.LogExecutionPath, scenarioSuite);
            }

            if (arguments.ReportingEnabled)
            {
                ScenarioSuiteReport.CreateReport(arguments.ReportPath, scenarioSuite, arguments.ExportFullReport);
            }

            // Always logged, whether or not a log file or report was requested.
            AddExecutionSummaryToLog(scenarioSuite);
        }

        public string GetHelp()
        {
            // Help text built around Name; the lines describe each option, its short and long form
            // and its default value.
            return
                "\r\n" +
                $"** {Name} **\r\n\r\n" +
                $"https://almevan.com/help-center/v3/workgroup/command-line/execute-test/\r\n\r\n" +
                $"e.g. {Name} C:\\myScenarioSuite.cxs [-r <or> -ReportingEnabled y] [-rp <or> -ReportPath C:\\resultingReport.xlsx] [-e <or> -LogExecutionEnabled y] [-ep <or> -LogExecutionPath \"C:\\ProgramData\\Almevan\\Almevan Test\\Execution logs\\\"] [-run <or> -PathsToRun \"scenario 1/action 1\" \"scenario 2/Action 1/task 1\"] [-skip <or> -PathsToSkip \"scenario 1/action 1\" \"scenario 2/Action 1/task 1\"] [-lp <or> -LogsFilePath \"C:\\customLogPath.log\"] [ -var <or> -EditVariables \"${{MyVariable}}[0].LimitationMax=5\" ] [ -env <or> -Environments \"MyEnvironment\" ]\r\n" +
                $"\r\n" +
                $"Source file      : The ScenarioSuite file to execute\r\n" +
                $"-r   [optional]  : Output an Excel report file or not (y or n, default is n)\r\n" +
                $"-rp\t [optional]  : Excel report file path (default is '.\\report.xlsx')\r\n" +
                $"-er  [optional]  : Include extended report details. (y or n, default is y)\r\n" +
                $"-e   [optional]  : Save execution result (y or n, default is n)\r\n" +
                $"-ep  [optional]  : Execution result path (default is '.\\result.xml')\r\n" +
                $"-run [optional]  : List of scenarios, actions and tasks to run in the scenario suite (cannot be used with -skip)\r\n" +
                $"-skip[optional]  : List of scenarios, actions and tasks to skip in the scenario suite (cannot be used with -run)\r\n" +
                $"                   -skip \"scenario 1\" should skip the scenario 1\r\n" +
                $"                   -skip \"scenario 1/action 2\" should skip the action 2 in scenario 1\r\n" +
                $"                   -skip \"scenario 1/action 2/task 1\" should skip the task 1 in scenario 1/action 2\r\n" +
                $"-lp  [optional]  : Logs file path (default is 'TestConsole.log')\r\n" +
                $"-var [optional]  : List of scenario suite variables to edit while running the suite.\r\n" +
                $"-env [optional]  : Active environment name (default is the environment active set in the scenario suite)";
        }

        /// <summary>
        /// Run Scenario suite either by filtering the scenarios, actions or tasks to run and skip
        /// </summary>
        /// <param name="arguments">The execution test arguments</param>
        /// <param name="scenarioSuite">The scenario suite to run</param>
        private void RunScenarioSuite(ExecuteTestArguments arguments, ScenarioSuiteDefinition scenarioSuite)
        {
            // A new executor is created for each run.
            var scenarioSuiteExecutor = new ScenarioSuiteExecutor();

            // If run paths are given, skip paths are ignored; if neither is given, the suite runs
            // with the enabled states it was loaded with.
            if (!CollectionUtil.IsNullOrEmpty(arguments.PathsToRun))
            {
                SetPathsEnabledState(scenarioSuite, arguments.PathsToRun, true);
            }
            else if (!CollectionUtil.IsNullOrEmpty(arguments.PathsToSkip))
            {
                SetPathsEnabledState(scenarioSuite, arguments.PathsToSkip, false);
            }

            scenarioSuiteExecutor.RunScenarioSuite(scenarioSuite);
        }

        /// <summary>
        /// Set the status to enabled or disable for the paths of the scenarios, the actions and the tasks
        /// The changes done to the scenario suite is the same for PathsToRun and PathsToSkip except the enabledState passed is the opposite of the other command
        /// Note: paths are expected to fit this pattern: "scenario/action/task", where the action and the task are optional
        /// 
        /// Example of results:
        /// PathsToRun "scenario 1/action 1" => action 1 is running, the scenario 1 is running, everything else is disabled
        /// PathsToSkip "scenario 1/action 1" => action 1 is skipping, everything else is running
        /// 
        /// PathsToRun "scenario 1/action 1/task 1" => task 1 is running, action 1 is running, the scenario 1 is running, everything else is disabled
        /// PathsToSkip "scenario 1/action 1/task 1" => task 1 is skipping, everything else is running
        /// </summary>
        /// <param name="scenarioSuite">The scenario suite</param>
        /// <param name="paths">The paths to run or to skip</param>
        /// <param name="enabledState">The enabled state for all the paths to run or to skip</param>
        public static void SetPathsEnabledState(ScenarioSuiteDefinition scenarioSuite, IEnumerable<string> paths, bool enabledState)
        {
            // A first pass sets every scenario to the opposite state: with run paths all are
            // disabled and only the listed paths are enabled, while with skip paths all are
            // enabled and only the listed paths are disabled.
            SetEnabledStateForScenarios(scenarioSuite, !enabledState);

            foreach (var path in paths)
            {
                // Both slash kinds separate levels, so "scenario 1/action 1" and "scenario
                // 1\action 1" give scenario "scenario 1", action "action 1" and a null task;
                // segments after the third are ignored.
                var options = path.Split(new[] { '/', '\\' });
                var scenarioName = options.ElementAtOrDefault(0);
                var actionName = options.ElementAtOrDefault(1);
                var taskName = options.ElementAtOrDefault(2);

                ScenarioDefinition scenarioMatchingTheName = scenarioSuite.GetScenario(scenarioName);
                if (scenarioMatchingTheName == null)
                {
                    // An unknown scenario aborts the whole call; paths handled earlier keep the
                    // states already set.
                    throw new ArgumentException($"The scenario {scenarioName} does not exist in this Scenario Suite (Path: {path})");
                }

                if (actionName != null)
                {
                    // When running a deeper path, the parent scenario is enabled too, since the
                    // first pass disabled it; when skipping, the parent keeps its state.
                    if (enabledState)
                    {
                        // set the scenario enabled state to true
                        scenarioMatchingTheName.Enabled = true;
                    }

                    ActionDefinition actionMatchingTheName = scenarioMatchingTheName.GetAction(actionName);
                    if (actionMatchingTheName == null)
                    {
                        throw new ArgumentException($"The action {actionName} does not exist in this Scenario Suite (Path: {path})");
                    }

                    if (taskName != null)
                    {
                        if (enabledState)
                        {
                            // set the action enabled state to true
                            actionMatchingTheName.Enabled = true;
                        }

                        //find the task with the name that matches
                        var taskMatchingTheName = actionMatchingTheName.GetTaskByName(taskName);
                        if (taskMatchingTheName == null)
                        {
                            throw new ArgumentException($"The task {taskName} does not exist in this Scenario Suite (Path: {path})");
                        }

                        taskMatchingTheName.SetEnabledState(enabledState);
                    }
                    else
                    {
                        // With no task segment, the whole action gets the requested state.
                        actionMatchingTheName.SetEnabledState(enabledState);
                    }
                }
                else
                {
                    // With only a scenario segment, the whole scenario gets the requested state.
                    scenarioMatchingTheName.SetEnabledState(enabledState);
                }
            }
        }

        public void ManageVariables(List<string> variableArgumentsList, List<Generator> generators)
        {
            // Every edit string is parsed before any generator is changed, so a parse failure
            // leaves all variables untouched; lookup errors in the loop below still leave earlier
            // edits applied.
            var variableArgumentsObjectList = variableArgumentsList.Select(x => _variableArgumentsParser.ParseArguments(x))
                .ToList();

            foreach (var variableArguments in variableArgumentsObjectList)
            {
                // Generator names are matched exactly, case included, and the first match is used.
                var generator = generators
                    .Find(x => x.Name == variableArguments.GeneratorName);
                if (generator == null)
                {
                    throw new ArgumentException("Cannot find variable '" + variableArguments.GeneratorName +
                                                "' in your scenario suite.");
                }

                // A negative or out-of-range index yields null here, so it is reported as a
                // missing index.
                if (generator.Variables.ElementAtOrDefault(variableArguments.VariableIndex) == null)
                {
                    throw new ArgumentException($"Cannot find the index {variableArguments.VariableIndex} of the variable '{variableArguments.GeneratorName} in your scenario suite.");
                }

                SetPropertyValue(generator.Variables.ElementAt(variableArguments.VariableIndex),
                    variableArguments.PropertyName, variableArguments.Value);
            }
        }

        public DevelopmentEnvironment GetActiveEnvironment(string activeEnvironmentName, List<DevelopmentEnvironment> environments, DevelopmentEnvironment defaultValue)
        {
            // Null or empty means no override was requested, so the caller's default is returned
            // unchanged.
            if (string.IsNullOrEmpty(activeEnvironmentName))
            {
                return defaultValue;
            }

            // The name is compared case-insensitively with the current culture, so "myenvironment"
            // matches "MyEnvironment"; the first match wins.
            var matchingEnvironment = environments.Find(x => x.Name.Equals(activeEnvironmentName, StringComparison.CurrentCultureIgnoreCase));

            if (matchingEnvironment == null)
            {
                throw new ArgumentException("Cannot find environment '" + activeEnvironmentName + "' in your scenario suite.");
            }

            return matchingEnvironment;
        }

        public void SetPropertyValue(Variable variable, string propertyName, string value)
        {
            // Looks up a public property on the runtime type of the variable, so properties of
            // derived variable types can be edited; the name must match case for case.
            bool hasProperty  = variable.GetType().GetProperty(propertyName) != null;
            if (!hasProperty)
            {
                throw new ArgumentException("Cannot find property '" + propertyName);
            }

            var propInfo   = variable.GetType().GetProperty(propertyName);
            // The string value is converted to the property's type before assignment, e.g. "5"
            // becomes the int 5 for an int property.
            var propValue = CastPropertyValue(propInfo.PropertyType, value);
            propInfo.SetValue(variable, propValue);
        }

        private object CastPropertyValue(Type propertyType, string value)
        {
            if (propertyType.IsEnum)
            {
                try
                {
                    // Enum.Parse accepts a member name, with matching case, or a numeric string.
                    return Enum.Parse(propertyType, value);
                }
                catch (ArgumentException e)
                {
                    // On failure, the allowed member names are listed separated by spaces, and the
                    // parse error is kept as the inner exception.
                    var validvalues = string.Join(" ", Enum.GetNames(propertyType));
                    throw new ArgumentException("Invalid Value. The following values are allowed: " + validvalues, e);
                }
            }
            // Convert.ChangeType uses the current culture, so decimal separators in the value must
            // follow it.
            return Convert.ChangeType(value, propertyType);
        }

        /// <summary>
        /// Applies one state to every scenario; used as the first pass before path-specific states
        /// are set.
        /// </summary>
        private static void SetEnabledStateForScenarios(ScenarioSuiteDefinition scenarioSuite, bool enabledState)
        {
            foreach (ScenarioDefinition scenario in scenarioSuite.Scenarios)
            {
                scenario.SetEnabledState(enabledState);
            }
        }

        private void AddExecutionSummaryToLog(ScenarioSuiteDefinition scenarioSuite)
        {
            // Header with the current local date in long form.
            ErrorUtil.Info($"Scenario suite execution statistics: {DateTime.Now:dddd, dd MMMM yyyy}");
            int index = 0;
            foreach (ScenarioSuiteExecution execution in scenarioSuite.ScenarioSuiteExecutions)
            {
                var duration = execution.EndTime - execution.StartTime;
                // Executions are numbered from 1 by the pre-increment; the duration is the
                // TimeSpan difference, e.g. start 10:00:00 and end 10:05:30 give 00:05:30.
                ErrorUtil.Info($"Execution #{++index}, started at: {execution.StartTime.ToShortTimeString()}, ended at: {execution.EndTime.ToShortTimeString()}, duration: {duration} with result: {ExecutionStatusUtil.GetDisplayName(execution.Verdict)}");
                if (!string.IsNullOrEmpty(execution.Error))
                {
                    // An error is logged as its own line after the execution line, only when one
                    // was recorded.
                    ErrorUtil.Info($" with error: {execution.Error}");
                }
            }
            ErrorUtil.Info("End statistics.");
        }
    }
}

/*
 * Turns the argument array of the execute-test command into an ExecuteTestArguments object.
 * ParseArguments walks the array once, matching each token against a long and a short switch name,
 * and moves its own index past every value it consumes. Any token that is not a known switch is
 * taken as the scenario suite file, which is checked through the file adapter as soon as it is
 * seen. Path lists for running and skipping are gathered until the next token that starts with
 * "-", and asking for both lists throws.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared;
using Almevan.Shared.Adapters;
using Almevan.Shared.Util;

namespace Almevan.Test.Shared.Presentation.Command.ExecuteTest
{
    public class ExecuteTestArgumentsParser : IExecuteTestArgumentsParser
    {
        /// <summary>
        /// Each option has a long and a short spelling that share one case label, and matching is
        /// exact and case-sensitive, so "-R" is not a switch and falls through to the suite-path
        /// branch.
        /// </summary>
        public const string REPORTING_ENABLED            = "-ReportingEnabled";
        public const string REPORTING_ENABLED_SHORT_SWITCH = "-r";

        public const string REPORT_SWITCH                = "-ReportPath";
        public const string REPORT_SHORT_SWITCH          = "-rp";

        public const string EXPORT_FULL_REPORT_SWITCH    = "-IncludeExtendedReportDetails";
        public const string EXPORT_FULL_REPORT_SHORT_SWITCH = "-er";

        public const string LOG_EXECUTION_ENABLED        = "-LogExecutionEnabled";
        public const string LOG_EXECUTION_ENABLED_SHORT_SWITCH = "-e";

        public const string LOG_EXECUTION_PATH           = "-LogExecutionPath";
        public const string LOG_EXECUTION_PATH_SHORT_SWITCH = "-ep";

        public const string LOGS_FILE_SWITCH             = "-LogsFilePath";
        public const string LOGS_FILE_SHORT_SWITCH       = "-lp";

        public const string PATHS_TO_RUN                 = "-PathsToRun";
        public const string PATHS_TO_RUN_SHORT_SWITCH    = "-run";

        public const string PATHS_TO_SKIP                = "-PathsToSkip";
        public const string PATHS_TO_SKIP_SHORT_SWITCH   = "-skip";

        public const string EDIT_VARIABLES              = "-EditVariables";
        public const string EDIT_VARIABLES_SHORT_SWITCH = "-var";

        public const string ENVIRONMENTS_SWITCH          = "-Environments";
        public const string ENVIRONMENTS_SHORT_SWITCH    = "-env";

        /// <summary>
        /// Used only to check that the scenario suite file exists, which lets the existence check
        /// be replaced with a stub.
        /// </summary>
        private readonly IFileAdapter _fileAdapter;

        public ExecuteTestArgumentsParser(IFileAdapter fileAdapter)
        {
            _fileAdapter = fileAdapter;
        }

        public ExecuteTestArguments ParseArguments(string[] args)
        {
            var result = new ExecuteTestArguments();
            // The loop header does not advance i; every case must move it forward by at least one,
            // or the loop never ends.
            for (var i = 0; i < args.Length;)
            {
                var arg = args[i];
                switch (arg)
                {
                    case REPORTING_ENABLED:
                    case REPORTING_ENABLED_SHORT_SWITCH:
                // A switch that is the last token has no value, so only the switch is skipped and
                // the property keeps whatever value ExecuteTestArguments gave it.
                if (args.Length <= i + 1)
                {
                    i += 1;
                    break;
                }
                        var enabled = args[i + 1];
                        result.ReportingEnabled = EnabledValidation(enabled);
                        i += 2;
                        break;
                    case REPORT_SWITCH:
                    case REPORT_SHORT_SWITCH:
                        if (args.Length <= i + 1)
                        {
                            i += 1;
                            break;
                        }
                        // The value is taken verbatim even if it looks like a switch, so "-rp -r
                        // y" sets ReportPath to "-r" and then treats "y" as the suite file.
                        result.ReportPath = args[i + 1];
                        i += 2;
                        break;
                    case EXPORT_FULL_REPORT_SWITCH:
                    case EXPORT_FULL_REPORT_SHORT_SWITCH:
                        if (args.Length <= i + 1)
                        {
                            i += 1;
                            break;
                        }
                        var exportExtendedReportDetails = args[i + 1];
                        result.ExportFullReport = EnabledValidation(exportExtendedReportDetails);
                        i += 2;
                        break;
                    case LOG_EXECUTION_ENABLED:
                    case LOG_EXECUTION_ENABLED_SHORT_SWITCH:
                        if (args.Length <= i + 1)
                        {
                            i += 1;
                            break;
                        }
                        var logExecutionEnabled = args[i + 1];
                        result.LogExecutionEnabled = EnabledValidation(logExecutionEnabled);
                        i += 2;
                        break;
                    case LOG_EXECUTION_PATH:
                    case LOG_EXECUTION_PATH_SHORT_SWITCH:
                        if (args.Length <= i + 1)
                        {
                            i += 1;
                            break;
                        }
                        var executionLogPath = args[i + 1];
                        result.LogExecutionPath = executionLogPath;
                        i += 2;
                        break;
                    case LOGS_FILE_SWITCH:
                    case LOGS_FILE_SHORT_SWITCH:
                        // The value is consumed but not stored, so that it is not mistaken for the
                        // scenario suite path by the default branch.
                        if (args.Length <= i + 1)
                        {
                            i += 1;
                            break;
                        }
                        i += 2;
                        break;
                    case PATHS_TO_RUN:
                    case PATHS_TO_RUN_SHORT_SWITCH:
                        // This runs before the missing-value check and inspects only the other
                        // list, so "-skip a -run" throws even with no run paths, while a second
                        // -run simply replaces the first list.
                        ValidatePathsToRunOrSkip(result.PathsToSkip);
                        if (args.Length <= i + 1)
                        {
                            i += 1;
                            break;
                        }
                        result.PathsToRun = GetPathsToRunOrSkip(args, i + 1);
                        // The count of collected paths plus the switch itself; for "-run a/b c -r
                        // y" at i = 0 two paths are taken and i becomes 3. With no paths before
                        // the next switch, i advances by 1.
                        i += result.PathsToRun.Count + 1;
                        break;
                    case PATHS_TO_SKIP:
                    case PATHS_TO_SKIP_SHORT_SWITCH:
                        ValidatePathsToRunOrSkip(result.PathsToRun);
                        if (args.Length <= i + 1)
                        {
                            i += 1;
                            break;
                        }
                        result.PathsToSkip = GetPathsToRunOrSkip(args, i + 1);
                        i += result.PathsToSkip.Count + 1;
                        break;
                    case EDIT_VARIABLES:
                    case EDIT_VARIABLES_SHORT_SWITCH:
                        if (args.Length <= i + 1)
                        {
                            i += 1;
                            break;
                        }
                        // Each -var adds one entry, so repeated switches accumulate in the order
                        // given.
                        result.Variables.Add(args[i + 1]);
                        i += 2;
                        break;
                    case ENVIRONMENTS_SWITCH:
                    case ENVIRONMENTS_SHORT_SWITCH:
                        if (args.Length <= i + 1)
                        {
                            i += 1;
                            break;
                        }
                        result.ActiveEnvironmentName = args[i + 1];
                        i += 2;
                        break;
                    default:
                        // A later positional token overwrites an earlier one, and the check runs
                        // immediately, so an unknown switch such as "-x" fails here as a missing
                        // file.
                        result.ScenarioSuitePath = args[i];
                        ValidateScenarioSuiteFile(result.ScenarioSuitePath);
                        i += 1;
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Collects consecutive tokens from index until the array ends or a token begins with "-",
        /// so a path starting with "-" cannot be passed; returns an empty list if the first token
        /// is already a switch.
        /// </summary>
        private List<string> GetPathsToRunOrSkip(string[] args, int index)
        {
            var paths = new List<string>();
            while (args.Length > index && !args[index].StartsWith("-"))
            {
                paths.Add(args[index]);
                index++;
            }
            return paths;
        }

        private bool EnabledValidation(string argValue)
        {
            // "y" in any case is accepted without consulting FormatUtil.TryParseBool; every other
            // value is decided by that call.
            return argValue.Equals("y", StringComparison.OrdinalIgnoreCase) ||
                   FormatUtil.TryParseBool(argValue);
        }

        private void ValidateScenarioSuiteFile(string filePath)
        {
            // Existence is checked before the package type, so a missing file reports the
            // existence error even when its name has the wrong type.
            if (!_fileAdapter.FileExists(filePath))
            {
                throw new ArgumentException($"The path for the scenario suite file {filePath} does not exist");
            }

            if (DocumentPackageTypeUtil.GetDocumentPackageTypeFromName(filePath) != DocumentPackageType.ScenarioSuite)
            {
                throw new ArgumentException($"The executed source file {filePath} has to be a scenario suite");
            }
        }

        private void ValidatePathsToRunOrSkip(List<string> paths)
        {
            // Throws when the list already has entries; a null or empty list passes.
            if (!CollectionUtil.IsNullOrEmpty(paths))
            {
                throw new ArgumentException("You must choose to either use the -run switch or the -skip switch, not both");
            }
        }
    }
}

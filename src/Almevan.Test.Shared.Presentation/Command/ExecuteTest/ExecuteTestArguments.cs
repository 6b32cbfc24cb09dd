/*
 * Holds the options for one test-suite run: the suite path, switches for reporting and execution
 * logging with their default output paths, variable assignments, path filters and an environment
 * name.
 */
using System.Collections.Generic;

namespace Almevan.Test.Shared.Presentation.Command.ExecuteTest
{
    public class ExecuteTestArguments
    {
        public string  ScenarioSuitePath  { get; set; }
        public bool    ReportingEnabled   { get; set; }
        public bool    ExportFullReport   { get; set; } = true;
        public string  ReportPath         { get; set; } = ".\\report.xlsx";

        public bool    LogExecutionEnabled { get; set; }
        public string  LogExecutionPath    { get; set; } = ".\\result.xml";

        /// <summary>
        /// Starts as an empty list, while PathsToRun and PathsToSkip stay null until they are set.
        /// </summary>
        public List<string> Variables     { get; set; } = new List<string>();
        public List<string> PathsToRun    { get; set; }
        public List<string> PathsToSkip   { get; set; }

        public string  ActiveEnvironmentName { get; set; }
    }
}

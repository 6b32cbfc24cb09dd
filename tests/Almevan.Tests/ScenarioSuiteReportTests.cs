using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Almevan.Report.ScenarioSuite;
using Almevan.Shared;
using Almevan.Test.BusinessObject;
using Almevan.Test.Shared.Presentation;
using Xunit;

namespace Almevan.Tests
{
    /// <summary>
    /// T4, the Excel report of a scenario suite's run, as the scenario editor saves it after a run (File › Save report).
    /// </summary>
    public class ScenarioSuiteReportTests
    {
        [Fact]
        public void CreateReport_AfterARun_WritesTheScenarioAndItsVerdict()
        {
            var task = new JavascriptTaskDefinition { Name = "Send admission", JsScript = new JsScript { Script = "callback('ADT^A01 sent');" } };
            var action = new ActionDefinition { Name = "Admit" };
            action.Tasks.Add(task);
            var scenario = new ScenarioDefinition { Name = "Admission scenario" };
            scenario.Actions.Add(action);
            var suite = new ScenarioSuiteDefinition { Name = "Suite" };
            suite.Scenarios.Add(scenario);
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");

            try
            {
                new ScenarioSuiteExecutor().RunScenarioSuite(suite);
                ScenarioSuiteReport.CreateReport(path, suite, true);

                string sheets;
                using (ZipArchive archive = ZipFile.OpenRead(path))
                {
                    sheets = string.Concat(archive.Entries.Where(p => p.FullName.EndsWith(".xml")).Select(p => new StreamReader(p.Open()).ReadToEnd()));
                }
                ExecutionStatus verdict = scenario.ScenarioExecutions.Last().Verdict;
                Assert.Equal(ExecutionStatus.Succeeded, verdict);
                Assert.Contains("Admission scenario", sheets);
                Assert.Contains(">" + ExecutionStatusUtil.GetDisplayName(verdict) + "<", sheets);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}

/*
 * Runs the workgroup console's file-writing commands end to end and checks the files they leave
 * behind. Each test writes its inputs (HL7 logs, XML documents, rules, suites, profiles) under a
 * private temporary folder, runs a command line through Dispatch, then reads the results back.
 * Dispatch gives a fresh CommandDispatcherService the console Program's private static _commands
 * list, fetched by reflection, so the tests use the executable's own command set. xUnit builds a
 * new instance per test, so the constructor and Dispose give every test its own folder and remove
 * it afterwards. Two tests call Program's private Main and ProcessCommand directly and restore the
 * Console streams they redirect.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Almevan.Shared;
using Almevan.Shared.Commands;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Commands.ConvertHL7ToXML;
using Almevan.Shared.HL7.Commands.ConvertXMLToHL7;
using Almevan.Shared.HL7.Commands.DeIdentifyHL7;
using Almevan.Shared.HL7.Commands.SearchAndFilterHL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.Service;
using Almevan.Shared.Util;
using Almevan.Shared.Xml.Commands.DeIdentifyXml;
using Almevan.Test.BusinessObject;
using Almevan.Test.BusinessObject.Util;
using Almevan.Test.Shared.Presentation.Command.ExecuteTest;
using iTextSharp.text.pdf;
using Xunit;

namespace Almevan.Tests
{
    /// <summary>
    /// WorkgroupConsole's commands that write result files, run through the command dispatcher as the console runs them.
    /// </summary>
    [Collection("De-identification (one temporary dictionary per application)")]
    public class WorkgroupConsoleCommandTests : IDisposable
    {
        /// <summary>
        /// Segments end in \r. MSH-9 is ADT^A01, MSH-10 (control id) is MSG0001, PID-3 is 123 and
        /// PID-5 is DOE^JOHN. Tests put several messages in one file by joining them with "\n".
        /// </summary>
        private const string ADT_1 = "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|MSG0001|P|2.5\rPID|1||123||DOE^JOHN\r";
        /// <summary>
        /// Differs from ADT_1 in trigger (A08), control id MSG0002, patient id 456 and name
        /// ROE^JANE, so filters and rules can tell the two messages apart.
        /// </summary>
        private const string ADT_2 = "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120500||ADT^A08|MSG0002|P|2.5\rPID|1||456||ROE^JANE\r";

        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens. Each test instance gets its own
        /// folder, so tests never see each other's results or dictionaries.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "AlmevanConsole_" + Guid.NewGuid().ToString("N"));

        public WorkgroupConsoleCommandTests()
        {
            // CreateDirectory also creates the missing root, so one call prepares both the root
            // and the "source" folder that most commands read.
            Directory.CreateDirectory(Path.Combine(_root, "source"));
        }

        public void Dispose()
        {
            // Recursive delete removes everything the test wrote: sources, rules, dictionaries,
            // reports and result folders.
            Directory.Delete(_root, true);
        }

        [Fact]
        public void ConvertXmlToHL7_SplitByMessageCount_WritesOneMessagePerResultFile()
        {
            // The two documents are the same except for MSH.10, so each result file can only be
            // told apart by its control id.
            foreach (string id in new[] { "MSG0001", "MSG0002" })
            {
                File.WriteAllText(Path.Combine(_root, "source", id + ".xml"),
                    "<ADT_A01><MSH><MSH.1>|</MSH.1><MSH.2>^~\\&amp;</MSH.2><MSH.3><HD.1>LAB</HD.1></MSH.3><MSH.9><MSG.1>ADT</MSG.1><MSG.2>A01</MSG.2></MSH.9>"
                    + "<MSH.10>" + id + "</MSH.10><MSH.12><VID.1>2.5</VID.1></MSH.12></MSH><PID><PID.1>1</PID.1><PID.5><XPN.1><FN.1>DOE</FN.1></XPN.1><XPN.2>JOHN</XPN.2></PID.5></PID></ADT_A01>");
            }

            // With "-rt MessageCount 1" a new result file starts after every message, and the
            // assertions expect result.txt to become result_1.txt, result_2.txt and so on.
            Dispatch("Convert-XML-To-HL7", Path.Combine(_root, "source"), "-r", Path.Combine(_root, "result.txt"), "-rt", "MessageCount", "1");

            // Each message may land in either file, because the order the source files are read in
            // is not fixed. The asserts use Assert.Single over both texts instead of pairing a
            // file with a message.
            string[] results = { File.ReadAllText(Path.Combine(_root, "result_1.txt")), File.ReadAllText(Path.Combine(_root, "result_2.txt")) };
            // Fields missing from the XML come out empty: MSH-4 to MSH-8, MSH-11 and PID-2 to
            // PID-4. The &amp; in MSH.2 is written back as a plain & in the encoding characters.
            Assert.Single(results, r => r.StartsWith("MSH|^~\\&|LAB||||||ADT^A01|MSG0001||2.5\rPID|1||||DOE^JOHN\r"));
            Assert.Single(results, r => r.Contains("|MSG0002|"));
            // No third file shows that the two messages were split into exactly two files.
            Assert.False(File.Exists(Path.Combine(_root, "result_3.txt")));
        }

        [Fact]
        public void DeIdentifyHL7_InitialFileStructure_WritesEachSourceFileDeIdentifiedUnderItsName()
        {
            // One source file holding both messages checks that the rule is applied to every
            // message of a file, not only the first.
            File.WriteAllText(Path.Combine(_root, "source", "adt.hl7"), ADT_1 + "\n" + ADT_2);
            string rules = Path.Combine(_root, "rules.cxd");
            // A single rule replaces PID field 5 with the static value ANONYMOUS.
            XmlUtil.Serialize(rules, new DeIdentificationSettings
            {
                Fields = new List<DeIdentificationField> { new DeIdentificationField("PID", 5, 0, string.Empty, null, new List<Variable> { new StaticVariable { ValueContent = "ANONYMOUS" } }, null) }
            });

            // With InitialFileStructure, -r names a folder, and each source file is rewritten
            // there under its own file name.
            Dispatch("De-Identify-HL7", Path.Combine(_root, "source"), "-de", rules, "-r", Path.Combine(_root, "results"), "-rt", "InitialFileStructure");

            string result = File.ReadAllText(Path.Combine(_root, "results", "adt.hl7"));
            // The whole PID-5, both components, becomes ANONYMOUS, and PID-3 (123) is kept because
            // no rule names it.
            Assert.Contains("|MSG0001|P|2.5\rPID|1||123||ANONYMOUS\r", result);
            Assert.Contains("|MSG0002|P|2.5\rPID|1||456||ANONYMOUS\r", result);
            Assert.DoesNotContain("DOE", result);
        }

        [Fact]
        public void DeIdentifyHL7_GenerateValueOnEmptyFieldOption_FillsTheEmptyField()
        {
            // PID-5 is emptied, leaving "PID|1||123||\r", so the rule has no value to replace.
            File.WriteAllText(Path.Combine(_root, "source", "adt.hl7"), ADT_1.Replace("DOE^JOHN", string.Empty));
            string rules = Path.Combine(_root, "rules.cxd");
            XmlUtil.Serialize(rules, new DeIdentificationSettings
            {
                Fields = new List<DeIdentificationField> { new DeIdentificationField("PID", 5, 0, string.Empty, null, new List<Variable> { new StaticVariable { ValueContent = "ANONYMOUS" } }, null) }
            });

            // The GenerateValueOnEmptyField option makes the rule write its value into the empty
            // PID-5.
            Dispatch("De-Identify-HL7", Path.Combine(_root, "source"), "-de", rules, "-r", Path.Combine(_root, "result.txt"), "-opt", "GenerateValueOnEmptyField");

            Assert.Contains("\rPID|1||123||ANONYMOUS\r", File.ReadAllText(Path.Combine(_root, "result.txt")));
        }

        /// <summary>
        /// The identities persisted by a first run (-pi) give the same patient the same value in a second run, as within a run.
        /// </summary>
        [Fact]
        public void DeIdentifyHL7_WithPersistedIdentities_SecondRunGivesTheFirstRunsValues()
        {
            // Both runs name the same dictionary file, so the second run reads the identities that
            // the first run stored.
            string[] first = DeIdentifyPatientIds("-pi", Path.Combine(_root, "ids.dic"));
            string[] second = DeIdentifyPatientIds("-pi", Path.Combine(_root, "ids.dic"));

            // Entries 0 and 2 are patient 123 (MSG0001 and MSG0003) and entry 1 is patient 456.
            // One patient keeps one generated id, and different patients get different ids.
            Assert.Equal(first[0], first[2]);
            Assert.NotEqual(first[0], first[1]);
            // Assert.Equal on the arrays compares them element by element, so all three ids must
            // match across the runs.
            Assert.Equal(first, second);
        }

        /// <summary>
        /// Without -pi, a run starts from an empty dictionary and keeps none for the next run.
        /// </summary>
        [Fact]
        public void DeIdentifyHL7_WithoutPersistedIdentities_RunsAreIndependent()
        {
            // With no options, neither run has a dictionary file to read from or write to.
            string[] first = DeIdentifyPatientIds();
            string[] second = DeIdentifyPatientIds();

            Assert.Equal(first[0], first[2]);
            // Patient 123 still keeps one id within a run, but gets a different random id in each
            // run.
            Assert.NotEqual(first[0], second[0]);
        }

        [Fact]
        public void SearchAndFilterHL7_WritesOnlyTheMessagesMatchingTheDataFilter()
        {
            File.WriteAllText(Path.Combine(_root, "source", "adt.hl7"), ADT_1 + "\n" + ADT_2);
            string rules = Path.Combine(_root, "rules.cxf");
            var preference = new LogFilterSelectorPreference();
            // Keeps messages where PID-5 component 1 equals ROE, which only ADT_2 (ROE^JANE) does.
            preference.DataFilters.Add(new DataFilter { Enabled = true, IsType = FilterIsType.Is, OperationType = FilterOperationType.Equals, Criteria = "ROE", Segment = "PID", Field = 5, FieldRepetition = -1, Component = 1, SubComponent = -1 });
            LogFilterSelectorPreferenceUtil.SaveLogFilterSelectorPreference(rules, preference);

            // The source here is the file itself rather than the folder.
            Dispatch("Search-And-Filter-HL7", Path.Combine(_root, "source", "adt.hl7"), "-sfr", rules, "-r", Path.Combine(_root, "result.txt"));

            string result = File.ReadAllText(Path.Combine(_root, "result.txt"));
            Assert.Contains("|MSG0002|", result);
            Assert.DoesNotContain("|MSG0001|", result);
        }

        [Fact]
        public void DeIdentifyXml_WritesEachDocumentDeIdentifiedInTheResultsFolder()
        {
            // The CDA root declares a default namespace, so the rule's XPath has to match elements
            // by local-name().
            File.WriteAllText(Path.Combine(_root, "source", "cda.xml"),
                "<ClinicalDocument xmlns=\"urn:hl7-org:v3\"><recordTarget><patientRole><id extension=\"123456\" root=\"1.2.3\"/>"
                + "<patient><name><given>Jane</given><family>Doe</family></name></patient></patientRole></recordTarget></ClinicalDocument>");
            string rules = Path.Combine(_root, "rules.cxdx");
            var settings = new Almevan.Shared.Xml.DeIdentificationSettings();
            // Only the family element under patient/name is replaced; the given name and the id
            // are not named by any rule.
            settings.Fields.Add(new Almevan.Shared.Xml.DeIdentificationField("//*[local-name()='patient']/*[local-name()='name']/*[local-name()='family']", string.Empty, null, new List<Variable> { new StaticVariable { ValueContent = "ANONYMOUS" } }));
            XmlUtil.Serialize(rules, settings);

            Dispatch("De-Identify-Xml", Path.Combine(_root, "source"), "-de", rules, "-r", Path.Combine(_root, "results"));

            string result = File.ReadAllText(Path.Combine(_root, "results", "cda.xml"));
            Assert.Contains("ANONYMOUS", result);
            Assert.DoesNotContain("Doe", result);
            // The id extension has no rule, so it passes through unchanged, showing that only the
            // matched node is rewritten.
            Assert.Contains("123456", result);
        }

        [Fact]
        public void DeIdentifyXml_WithPersistedIdentities_SecondRunGivesTheFirstRunsValues()
        {
            File.WriteAllText(Path.Combine(_root, "source", "cda.xml"),
                "<ClinicalDocument xmlns=\"urn:hl7-org:v3\"><recordTarget><patientRole><id extension=\"123456\" root=\"1.2.3\"/></patientRole></recordTarget></ClinicalDocument>");
            string rules = Path.Combine(_root, "rules.cxdx");
            var settings = new Almevan.Shared.Xml.DeIdentificationSettings();
            // The XPath selects the extension attribute rather than an element. IsId with a
            // 9-character digit string generates a replacement id that is kept per identity.
            settings.Fields.Add(new Almevan.Shared.Xml.DeIdentificationField("//*[local-name()='patientRole']/*[local-name()='id']/@extension", string.Empty, null,
                new List<Variable> { new StringVariable { LimitationMin = 9, LimitationMax = 9, IncludeDigit = true } }) { IsId = true });
            XmlUtil.Serialize(rules, settings);

            // Both runs share ids.dic but write to separate result folders, so the second run
            // cannot overwrite the first run's output.
            Dispatch("De-Identify-Xml", Path.Combine(_root, "source"), "-de", rules, "-pi", Path.Combine(_root, "ids.dic"), "-r", Path.Combine(_root, "results1"));
            Dispatch("De-Identify-Xml", Path.Combine(_root, "source"), "-de", rules, "-pi", Path.Combine(_root, "ids.dic"), "-r", Path.Combine(_root, "results2"));

            string first = File.ReadAllText(Path.Combine(_root, "results1", "cda.xml"));
            Assert.DoesNotContain("123456", first);
            // Comparing the whole documents shows that the generated id, the only value that can
            // change between runs, came out the same.
            Assert.Equal(first, File.ReadAllText(Path.Combine(_root, "results2", "cda.xml")));
        }

        [Fact]
        public void ConvertHL7ToXml_WritesOneXmlDocumentPerMessage()
        {
            File.WriteAllText(Path.Combine(_root, "source", "adt.hl7"), ADT_1 + "\n" + ADT_2);
            // The profile is an empty SpecificationDefinition saved as a package, which is enough
            // for the converter to produce the field layout checked below.
            string profile = Path.Combine(_root, "profile.cxp");
            using (var stream = File.Create(profile))
            {
                SpecificationDefinitionUtil.SaveSpecificationDefinitionPackage(new SpecificationDefinition(), stream);
            }

            // The "-cp" switch passes the profile path, and -r names the folder that receives the
            // XML documents.
            Dispatch("Convert-HL7-To-XML", Path.Combine(_root, "source"), "-cp", profile, "-r", Path.Combine(_root, "results"));

            // Each message becomes result_N.xml, numbered from 1 in the order the messages appear
            // in the log.
            string first = File.ReadAllText(Path.Combine(_root, "results", "result_1.xml"));
            Assert.Contains("<MSH.10>MSG0001</MSH.10>", first);
            // Components are written as PID.5.1 and PID.5.2 elements, not with the data-type names
            // (XPN, FN) used in the XML-to-HL7 input.
            Assert.Contains("<PID.5><PID.5.1>DOE</PID.5.1><PID.5.2>JOHN</PID.5.2></PID.5>", first);
            Assert.Contains("<MSH.10>MSG0002</MSH.10>", File.ReadAllText(Path.Combine(_root, "results", "result_2.xml")));
            Assert.False(File.Exists(Path.Combine(_root, "results", "result_3.xml")));
        }

        [Fact]
        public void ExecuteTest_RunsTheSuiteWithoutTheSkippedTaskAndCountsBothInTheExcelReport()
        {
            // One scenario with one action holding two JavaScript tasks. Each script hands a
            // string to callback, and the second is the task that gets skipped.
            var action = new ActionDefinition { Name = "Action" };
            action.Tasks.Add(new JavascriptTaskDefinition { Name = "Send", JsScript = new JsScript { Script = "callback('ADT^A01 sent');" } });
            action.Tasks.Add(new JavascriptTaskDefinition { Name = "Skipped", JsScript = new JsScript { Script = "callback('skipped task ran');" } });
            var scenario = new ScenarioDefinition { Name = "Scenario" };
            scenario.Actions.Add(action);
            var suite = new ScenarioSuiteDefinition { Name = "Suite" };
            suite.Scenarios.Add(scenario);
            string suitePath = Path.Combine(_root, "suite.cxs");
            ScenarioSuiteUtil.SaveScenarioSuite(suitePath, suite);
            string report = Path.Combine(_root, "report.xlsx");

            // "-r y" asks for a report and -rp gives its path. "-skip" names the task by its
            // scenario/action/task names joined with '/'.
            Dispatch("Execute-Test", suitePath, "-r", "y", "-rp", report, "-skip", "Scenario/Action/Skipped");

            XDocument summary;
            // An .xlsx file is a zip archive, and sheet1.xml holds the first worksheet, which
            // carries the summary.
            using (var archive = new ZipArchive(File.OpenRead(report)))
            {
                summary = XDocument.Load(archive.GetEntry("xl/worksheets/sheet1.xml").Open());
            }
            // Summary row of the tasks: name, total, succeeded, failed, skipped.
            XElement taskRow = summary.Descendants().Single(e => e.Name.LocalName == "row" && (string)e.Attribute("r") == "7");
            // Cell values in order: label, total 2, succeeded 1, failed 0, skipped 1. The skipped
            // task is counted in the total but not run.
            Assert.Equal(new[] { "Task", "2", "1", "0", "1" }, taskRow.Descendants().Where(e => e.Name.LocalName == "v").Select(e => e.Value));
        }

        [Fact]
        public void ExecuteTest_EnvironmentsSwitchRunsTheSuiteInTheNamedEnvironment()
        {
            var action = new ActionDefinition { Name = "Action" };
            action.Tasks.Add(new JavascriptTaskDefinition { Name = "Send", JsScript = new JsScript { Script = "callback('ADT^A01 sent');" } });
            var scenario = new ScenarioDefinition { Name = "Scenario" };
            scenario.Actions.Add(action);
            var suite = new ScenarioSuiteDefinition { Name = "Suite" };
            suite.Scenarios.Add(scenario);
            // The suite declares the environment Staging, and the command line selects it by that
            // name.
            suite.Environments.Add(new Almevan.Shared.Entity.DevelopmentEnvironment { Name = "Staging" });
            string suitePath = Path.Combine(_root, "suite.cxs");
            ScenarioSuiteUtil.SaveScenarioSuite(suitePath, suite);
            string report = Path.Combine(_root, "report.xlsx");

            Dispatch("Execute-Test", suitePath, "-Environments", "Staging", "-r", "y", "-rp", report);

            XDocument summary;
            using (var archive = new ZipArchive(File.OpenRead(report)))
            {
                summary = XDocument.Load(archive.GetEntry("xl/worksheets/sheet1.xml").Open());
            }
            XElement taskRow = summary.Descendants().Single(e => e.Name.LocalName == "row" && (string)e.Attribute("r") == "7");
            // The single task runs in Staging and succeeds: total 1, succeeded 1, failed 0,
            // skipped 0.
            Assert.Equal(new[] { "Task", "1", "1", "0", "0" }, taskRow.Descendants().Where(e => e.Name.LocalName == "v").Select(e => e.Value));
        }

        [Fact]
        public void ExecuteTest_LogExecutionSwitchesSaveTheExecutedSuiteAtTheGivenPath()
        {
            var action = new ActionDefinition { Name = "Action" };
            action.Tasks.Add(new JavascriptTaskDefinition { Name = "Send", JsScript = new JsScript { Script = "callback('ADT^A01 sent');" } });
            var scenario = new ScenarioDefinition { Name = "Scenario" };
            scenario.Actions.Add(action);
            var suite = new ScenarioSuiteDefinition { Name = "Suite" };
            suite.Scenarios.Add(scenario);
            string suitePath = Path.Combine(_root, "suite.cxs");
            ScenarioSuiteUtil.SaveScenarioSuite(suitePath, suite);
            string result = Path.Combine(_root, "result.xml");

            // "-e y" turns on saving the executed suite, and -ep gives the file to save it to.
            Dispatch("Execute-Test", suitePath, "-e", "y", "-ep", result);

            // The saved file loads as a suite. Single asserts that the one task has exactly one
            // recorded execution.
            BaseTaskExecution execution = ScenarioSuiteUtil.LoadScenarioSuite(result).Scenarios[0].Actions[0].Tasks[0].TaskExecutions.Single();
            Assert.Equal(ExecutionStatus.Succeeded, execution.Verdict);
        }

        [Fact]
        public void MessageComparisonHL7_WritesThePdfReportOfTheDifferingField()
        {
            string log1 = Path.Combine(_root, "reference.hl7");
            string log2 = Path.Combine(_root, "compared.hl7");
            File.WriteAllText(log1, ADT_1);
            // The two logs differ only in PID-5 component 1, so the report should show exactly
            // that value pair.
            File.WriteAllText(log2, ADT_1.Replace("DOE^JOHN", "DOUGH^JOHN"));
            string report = Path.Combine(_root, "report.pdf");

            Dispatch("Message-Comparison-HL7", log1, log2, "-r", report);

            var pdfReader = new PdfReader(report);
            try
            {
                // The last page holds the differences. The content stream is decoded as code page
                // 1252, and PDF text operators wrap literal strings in parentheses, which is why
                // the searches include "(" and ")".
                string resultsPage = Encoding.GetEncoding(1252).GetString(pdfReader.GetPageContent(pdfReader.NumberOfPages));
                Assert.Contains("(DOE)", resultsPage);
                Assert.Contains("(DOUGH)", resultsPage);
                // The report's title and its options, each label apart from its value.
                string summaryPage = Encoding.GetEncoding(1252).GetString(pdfReader.GetPageContent(1));
                Assert.Contains("(Message Comparison Report)", summaryPage);
                Assert.Contains("(Comparison Options)", summaryPage);
                // The label, with its trailing ": ", must be its own drawn string, separate from
                // the option's value.
                Assert.Contains("(Ignore Empty Fields: )", summaryPage);
            }
            finally
            {
                // Closing the reader releases the report file, so Dispose can delete the folder.
                pdfReader.Close();
            }
        }

        /// <summary>
        /// A configuration file comparing by identifier writes CompareMessageBy="Field" (as the options and the report name it):
        /// the command pairs the messages by MSH-10 and reports their difference.
        /// </summary>
        [Fact]
        public void MessageComparisonHL7_WithAConfigurationComparingByField_ReportsTheDifferenceOfThePairedMessages()
        {
            string log1 = Path.Combine(_root, "reference.hl7");
            string log2 = Path.Combine(_root, "compared.hl7");
            File.WriteAllText(log1, ADT_1);
            File.WriteAllText(log2, ADT_1.Replace("DOE^JOHN", "DOUGH^JOHN"));
            string configurationPath = Path.Combine(_root, "comparison.xml");
            string report = Path.Combine(_root, "report.pdf");
            var configuration = new MessageComparisonConfiguration
            {
                CompareMessageBy = CompareMessageByType.Field,
                MessageComparisonFilter = new HL7MessageComparisonFilter(),
                MessageComparisonIdentification = new HL7MessageComparisonIdentification()
            };
            // Messages are paired by MSH-10. Both logs contain MSG0001, so the two messages form
            // one pair and their PID-5 difference is reported.
            configuration.MessageComparisonIdentification.Fields.Add(new HL7MessageComparisonIdentificationField("MSH", 10));
            MessageComparisonConfigurationUtil.SaveMessageComparisonConfiguration(configurationPath, configuration);

            // The "-cfg" switch loads the saved configuration in place of the default comparison
            // options.
            Dispatch("Message-Comparison-HL7", log1, log2, "-cfg", configurationPath, "-r", report);

            var pdfReader = new PdfReader(report);
            try
            {
                string resultsPage = Encoding.GetEncoding(1252).GetString(pdfReader.GetPageContent(pdfReader.NumberOfPages));
                Assert.Contains("(DOE)", resultsPage);
                Assert.Contains("(DOUGH)", resultsPage);
            }
            finally
            {
                pdfReader.Close();
            }
        }

        /// <summary>
        /// Message-Comparison-HL7's argument errors say what is wrong with which value: a missing log, a missing
        /// configuration file, a report of another type than PDF or Excel.
        /// </summary>
        [Fact]
        public void MessageComparisonHL7_ArgumentErrors_NameTheProblemAndTheValue()
        {
            string log = Path.Combine(_root, "reference.hl7");
            File.WriteAllText(log, ADT_1);
            string missing = Path.Combine(_root, "missing.hl7");
            // Constructed directly with a FileAdapter, the parser's argument checks can be tested
            // without dispatching the command.
            var parser = new Almevan.Conformance.Shared.Presentation.Command.MessageComparisonHL7.MessageComparisonHL7ArgumentsParser(new Almevan.Shared.Adapters.FileAdapter());

            // The first log exists and the second does not, so the message must name the missing
            // path.
            Assert.Equal("The log file or folder '" + missing + "' does not exist.", Assert.Throws<ArgumentException>(() => parser.ParseArguments(new[] { log, missing })).Message);
            Assert.Equal("The message comparison configuration file '" + missing + "' does not exist.",
                Assert.Throws<ArgumentException>(() => parser.ParseArguments(new[] { log, log, "-cfg", missing })).Message);
            // A .txt report is refused. ArgumentOutOfRangeException adds the parameter name to
            // Message, so only its start is compared, and ParamName carries the rejected path.
            var reportType = Assert.Throws<ArgumentOutOfRangeException>(() => parser.ParseArguments(new[] { log, log, "-r", Path.Combine(_root, "report.txt") }));
            Assert.StartsWith("The report must be a PDF (.pdf) or Excel (.xlsx) file.", reportType.Message);
            Assert.Equal(Path.Combine(_root, "report.txt"), reportType.ParamName);
        }

        /// <summary>
        /// The long form of the persisted identities switch that De-Identify-HL7's help shows is the one its parser reads.
        /// </summary>
        [Fact]
        public void DeIdentifyHL7_HelpsPersistedIdentitiesSwitch_KeepsTheIdentities()
        {
            string help = new DeIdentifyHL7Command().GetHelp();
            // Takes the first word after "-pi <or> " in the help text: the help shows the short
            // switch, then its long form. For a help line "-pi <or> -X path", this yields "-X".
            string longSwitch = help.Substring(help.IndexOf("-pi <or> ") + "-pi <or> ".Length).Split(' ')[0];

            // The first run stores identities under the long form and the second reads them with
            // -pi. Equal ids show that both forms point the parser at the same dictionary.
            string[] first = DeIdentifyPatientIds(longSwitch, Path.Combine(_root, "ids.dic"));
            string[] second = DeIdentifyPatientIds("-pi", Path.Combine(_root, "ids.dic"));

            Assert.Equal(first, second);
        }

        [Fact]
        public void Main_WithoutLicence_StopsInValidateLicenseBeforeTheCommand()
        {
            File.WriteAllText(Path.Combine(_root, "source", "adt.hl7"), ADT_1);
            string result = Path.Combine(_root, "result.txt");
            var error = new StringWriter();
            TextWriter standardError = Console.Error;
            // Main changes the shared ApplicationContext, so its ApplicationCode is saved here to
            // be restored for the other tests.
            ApplicationCode applicationCode = ApplicationContext.Instance.ApplicationCode;
            Console.SetError(error);
            try
            {
                // Main is private and static, so it is invoked by reflection. The string array is
                // wrapped in an object[] as Main's single argument.
                ConsoleProgram.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { "Convert-XML-To-HL7", Path.Combine(_root, "source"), "-r", result } });
            }
            finally
            {
                Console.SetError(standardError);
                // The console marks the process as one without windows; the other tests run as the GUI programs.
                ApplicationContext.Instance.IsNotExecutable = false;
                // Restores the application code that Main replaced for the console.
                ApplicationContext.Instance.ApplicationCode = applicationCode;
            }

            // Only the start of the error text is checked. The missing result file shows that the
            // conversion never ran.
            Assert.StartsWith("The license key cannot be validated.", error.ToString());
            Assert.False(File.Exists(result));
        }

        [Fact]
        public void ProcessCommand_UnknownCommand_SaysSoOnTheConsoleOnce()
        {
            var output = new StringWriter();
            TextWriter standardOutput = Console.Out;
            TextWriter standardError = Console.Error;
            Console.SetOut(output);
            // Out and Error share one writer, so the message is seen once whichever stream it goes
            // to, and any duplicate on the other stream would show up too.
            Console.SetError(output);
            try
            {
                ConsoleProgram.GetMethod("ProcessCommand", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { "Foo-Bar" } });
            }
            finally
            {
                Console.SetOut(standardOutput);
                Console.SetError(standardError);
            }

            // Exact equality with a single NewLine checks that the unknown command is reported
            // once and nothing else is written.
            Assert.Equal("Command 'Foo-Bar' not found. Please type 'Help' to get the available commands." + Environment.NewLine, output.ToString());
        }

        /// <summary>
        /// De-identifies a log of three messages, the first and last of one patient, with a rule replacing the patient id
        /// by 9 random digits, and returns the three ids written.
        /// </summary>
        private string[] DeIdentifyPatientIds(params string[] options)
        {
            // The third message is ADT_1 with control id MSG0003, the same patient 123 as the
            // first, so the results show how ids repeat.
            File.WriteAllText(Path.Combine(_root, "source", "adt.hl7"), ADT_1 + "\n" + ADT_2 + "\n" + ADT_1.Replace("MSG0001", "MSG0003"));
            string rules = Path.Combine(_root, "ids.cxd");
            // The rule targets PID field 3. IsId marks it as an identity, and the StringVariable
            // produces exactly 9 characters that include digits.
            var rule = new DeIdentificationField("PID", 3, 1, string.Empty, null, new List<Variable> { new StringVariable { LimitationMin = 9, LimitationMax = 9, IncludeDigit = true } }, null) { IsId = true };
            XmlUtil.Serialize(rules, new DeIdentificationSettings { Fields = new List<DeIdentificationField> { rule } });
            // Every call writes to a fresh file name, so two calls in one test never read each
            // other's output.
            string result = Path.Combine(_root, Guid.NewGuid().ToString("N") + ".txt");

            // Extra switches such as -pi and its path are appended after the base arguments.
            Dispatch(new[] { "De-Identify-HL7", Path.Combine(_root, "source"), "-de", rules, "-r", result }.Concat(options).ToArray());

            // Splits the result into segments on \r and takes field index 3 of each PID segment,
            // which is PID-3, because index 0 is "PID". For "PID|1||123||DOE^JOHN" that gives
            // "123".
            return File.ReadAllText(result).Split('\r').Where(segment => segment.StartsWith("PID")).Select(segment => segment.Split('|')[3]).ToArray();
        }

        /// <summary>
        /// The console's Program (internal to its executable).
        /// </summary>
        private static readonly Type ConsoleProgram = Assembly.Load("Almevan.Workgroup.Console").GetType("Almevan.Workgroup.Console.Program", true);

        /// <summary>
        /// Runs the command line through the dispatcher with the commands of the console.
        /// </summary>
        private static void Dispatch(params string[] args)
        {
            // A new dispatcher per call keeps nothing from one command line to the next.
            var dispatcher = new CommandDispatcherService(log4net.LogManager.GetLogger(typeof(WorkgroupConsoleCommandTests)));
            // GetValue(null) reads the private static _commands field of Program. The cast lets
            // the dispatcher use the same command instances the console registers.
            dispatcher.WithCommands((IList<ICommand>)ConsoleProgram.GetField("_commands", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
            // Runs the whole argument array, command name first, as the console would receive it.
            dispatcher.DispatchCommand(args);
        }
    }
}

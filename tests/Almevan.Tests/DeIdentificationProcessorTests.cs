/*
 * Runs DeIdentificationProcessor over HL7 logs written to a temporary folder and checks the result
 * files it reports through its Finished event. Each test builds three inputs: a
 * LogReferenceSelectionModel naming the log file, a DeIdentificationSettingsModel holding one
 * DeIdentificationField rule with its variable, and a SplittedResultsFileModel telling where and
 * how results are written. StartDeIdentification is treated as synchronous: the tests read what
 * Finished and Error captured right after it returns. Segments in the logs end with \r and
 * messages with \r\n, so results are read back by splitting on \r and picking a field of each PID
 * segment. Each test deletes its folder in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Almevan.ServerAdapter;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.HL7.UI.Presentation.Util;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Xunit;

namespace Almevan.Tests
{
    /// <summary>
    /// Tests in one xUnit collection run one after another, never in parallel with each other.
    /// </summary>
    [Collection("De-identification (one temporary dictionary per application)")]
    public class DeIdentificationProcessorTests
    {
        [Fact]
        public void StartDeIdentification_WritesEveryMessageOfTheLogWithTheRuleApplied()
        {
            // The Guid keeps runs apart, and everything the test writes goes under this folder so
            // finally can remove it.
            string root = Path.Combine(Path.GetTempPath(), "AlmevanDeIdentification_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            string logPath = Path.Combine(root, "adt.hl7");
            string resultPath = Path.Combine(root, "adt_deid.hl7");
            // Two messages with patients DOE^JOHN and ROE^JANE in PID-5 and message control ids 1
            // and 2 in MSH-10.
            File.WriteAllText(logPath,
                "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|1|P|2.5\rPID|1||123||DOE^JOHN\r\n" +
                "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120500||ADT^A08|2|P|2.5\rPID|1||456||ROE^JANE\r\n");
            try
            {
                var logSelection = new LogReferenceSelectionModel(LogReferenceSelectionType.File);
                logSelection.SetFileMessages(new List<OpenSaveEntry> { new OpenSaveEntry(new FileInfo(logPath)) });
                // With the StaticVariable on PID field 5, PID|1||123||DOE^JOHN is expected back as
                // PID|1||123||ANONYMOUS, with PID-3 left as it was.
                var rule = new DeIdentificationField("PID", 5, 0, string.Empty, null, new List<Variable> { new StaticVariable { ValueContent = "ANONYMOUS" } }, null);
                var settings = new DeIdentificationSettingsModel(new List<DeIdentificationField> { rule }, null);
                var splitResult = new SplittedResultsFileModel { FileName = new OpenSaveEntry(new FileInfo(resultPath)) };

                var processor = new DeIdentificationProcessor();
                DeIdentificationFinishedEventArgs finished = null;
                var errors = new List<ShowErrorEventArgs>();
                // Handlers are attached before the start, so the finish and any error raised
                // during the run are captured.
                processor.Finished += (sender, e) => finished = e;
                processor.Error += (sender, e) => errors.Add(e);
                processor.StartDeIdentification(logSelection, settings, splitResult);

                Assert.Empty(errors);
                Assert.NotNull(finished);
                // Both messages of the log must be counted.
                Assert.Equal(2, finished.DeIdentifiedMessageCount);
                // Results may be spread over several files, so all of them are read and joined
                // before searching.
                string result = string.Concat(finished.ResultFiles.Select(File.ReadAllText));
                Assert.Contains("PID|1||123||ANONYMOUS", result);
                Assert.Contains("PID|1||456||ANONYMOUS", result);
                Assert.DoesNotContain("DOE", result);
                Assert.DoesNotContain("ROE", result);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// A zipped log as zip tools write it, its folder an entry of its own, a file of one name in two of its folders: the
        /// messages of both files are de-identified.
        /// </summary>
        [Fact]
        public void StartDeIdentification_ZippedLogWithFolders_WritesTheMessagesOfEveryFile()
        {
            string root = Path.Combine(Path.GetTempPath(), "AlmevanDeIdentification_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            string zipPath = Path.Combine(root, "logs.zip");
            using (ZipArchive zip = ZipFile.Open(zipPath, ZipArchiveMode.Create))
            {
                // The logs/ entry is a folder with no content; the two files follow under logs/a
                // and logs/b, both named adt.hl7.
                zip.CreateEntry("logs/");
                foreach (string folder in new[] { "a", "b" })
                {
                    using (var writer = new StreamWriter(zip.CreateEntry("logs/" + folder + "/adt.hl7").Open()))
                    {
                        // MSH-10 carries the folder name, so the result shows which file each
                        // message came from.
                        writer.Write("MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|" + folder + "|P|2.5\rPID|1||123||DOE^JOHN\r\n");
                    }
                }
            }
            try
            {
                var logSelection = new LogReferenceSelectionModel(LogReferenceSelectionType.File);
                logSelection.SetFileMessages(new List<OpenSaveEntry> { new OpenSaveEntry(new FileInfo(zipPath)) });
                var rule = new DeIdentificationField("PID", 5, 0, string.Empty, null, new List<Variable> { new StaticVariable { ValueContent = "ANONYMOUS" } }, null);
                var processor = new DeIdentificationProcessor();
                DeIdentificationFinishedEventArgs finished = null;
                processor.Finished += (sender, e) => finished = e;
                processor.StartDeIdentification(logSelection, new DeIdentificationSettingsModel(new List<DeIdentificationField> { rule }, null),
                    new SplittedResultsFileModel { FileName = new OpenSaveEntry(new FileInfo(Path.Combine(root, "result.hl7"))) });

                // No Error handler is attached here; if Finished is not raised, finished stays
                // null and the test fails on this line.
                string result = string.Concat(finished.ResultFiles.Select(File.ReadAllText));
                Assert.Contains("ADT^A01|a|P", result);
                Assert.Contains("ADT^A01|b|P", result);
                Assert.DoesNotContain("DOE", result);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// Results saved into a library folder (the entry the Save Results dialog gives), two messages per file:
        /// each file, the last one too (imported while the writer still holds it), is a document of library.cxl holding its messages.
        /// </summary>
        [Fact]
        public void StartDeIdentification_IntoALibraryFolderTwoPerFile_EveryFileArrivesInTheLibrary()
        {
            string root = Path.Combine(Path.GetTempPath(), "AlmevanDeIdentification_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            string logPath = Path.Combine(root, "adt.hl7");
            // Three messages whose MSH-10 and PID-3 are 123, 456 and 789.
            File.WriteAllText(logPath, string.Concat(new[] { "123", "456", "789" }.Select(id => "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|" + id + "|P|2.5\rPID|1||" + id + "||DOE^JOHN\r\n")));
            try
            {
                // The ProfileLibrary provides the local library whose document's parent folder
                // receives the results.
                using (var library = new ProfileLibrary())
                {
                    var logSelection = new LogReferenceSelectionModel(LogReferenceSelectionType.File);
                    logSelection.SetFileMessages(new List<OpenSaveEntry> { new OpenSaveEntry(new FileInfo(logPath)) });
                    var rule = new DeIdentificationField("PID", 5, 0, string.Empty, null, new List<Variable> { new StaticVariable { ValueContent = "ANONYMOUS" } }, null);
                    // With MessageCount 2 the three messages split into deid_1.seg holding 123 and
                    // 456 and deid_2.seg holding 789.
                    var splitResult = new SplittedResultsFileModel
                    {
                        SplitResultsOption = SplitResultsOptions.MessageCount,
                        MessageCount = 2,
                        FileName = new OpenSaveEntry(new FileInfo(Path.Combine(LibraryUtil.TempPath, "deid.seg")), new LibraryFileInfo(library.Document.Parent, "deid.seg"))
                    };
                    var processor = new DeIdentificationProcessor();
                    var errors = new List<ShowErrorEventArgs>();
                    processor.Error += (sender, e) => errors.Add(e);
                    processor.StartDeIdentification(logSelection, new DeIdentificationSettingsModel(new List<DeIdentificationField> { rule }, null), splitResult);

                    // Errors are projected to their message text so a failure shows what went
                    // wrong.
                    Assert.Empty(errors.Select(e => e.ErrorMessage.Message));
                    // The library is reloaded from disk, so the check sees what was saved.
                    Library saved = DocumentLibraryTests.LoadLibrary(Adapter.Instance.LocalLibraryPath);
                    // Only documents whose names start with deid_ are taken, sorted by name so
                    // deid_1 comes before deid_2.
                    LibraryDocument[] documents = saved.GetFolder("Profiles", true).LibraryDocuments.Where(p => p.Name.StartsWith("deid_")).OrderBy(p => p.Name).ToArray();
                    Assert.Equal(new[] { "deid_1.seg", "deid_2.seg" }, documents.Select(p => p.Name).ToArray());
                    // Each document is exported to the folder and the field 3 values of its PID
                    // segments are joined with spaces: "123 456" for the first file, "789" for the
                    // second.
                    Assert.Equal(new[] { "123 456", "789" }, documents.Select(p => string.Join(" ",
                        File.ReadAllText(DocumentLibraryUtilProvider.ExportDocumentToLocalFolder(p, root).LocalFullName).Split('\r').Where(s => s.StartsWith("PID")).Select(s => s.Split('|')[3]))).ToArray());
                }
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// De-identification with the option "persist the de-identification context" and its file: a second run gives each patient the
        /// first run's value, kept in that file; without the option, runs are independent.
        /// </summary>
        [Fact]
        public void StartDeIdentification_WithThePersistedContextOption_SecondRunGivesTheFirstRunsValues()
        {
            string root = Path.Combine(Path.GetTempPath(), "AlmevanDeIdentification_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            string logPath = Path.Combine(root, "adt.hl7");
            File.WriteAllText(logPath,
                "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|1|P|2.5\rPID|1||123||DOE^JOHN\r\n" +
                "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120500||ADT^A08|2|P|2.5\rPID|1||456||ROE^JANE\r\n");
            // The options of the de-identification (Tools > Options), kept in the application settings.
            var options = new DeIdentificationConfigurationModel(ApplicationContext.Instance.AppSettings);
            try
            {
                // Each call runs one full de-identification into a new result file and returns
                // PID-3 of every message in order.
                Func<string[]> run = () =>
                {
                    var logSelection = new LogReferenceSelectionModel(LogReferenceSelectionType.File);
                    logSelection.SetFileMessages(new List<OpenSaveEntry> { new OpenSaveEntry(new FileInfo(logPath)) });
                    // The rule gives PID-3 a generated 9-character string that may include digits
                    // and is flagged as an id, so values are produced anew on each run unless the
                    // context is kept.
                    var rule = new DeIdentificationField("PID", 3, 1, string.Empty, null, new List<Variable> { new StringVariable { LimitationMin = 9, LimitationMax = 9, IncludeDigit = true } }, null) { IsId = true };
                    var processor = new DeIdentificationProcessor();
                    DeIdentificationFinishedEventArgs finished = null;
                    processor.Finished += (sender, e) => finished = e;
                    processor.StartDeIdentification(logSelection, new DeIdentificationSettingsModel(new List<DeIdentificationField> { rule }, null),
                        new SplittedResultsFileModel { FileName = new OpenSaveEntry(new FileInfo(Path.Combine(root, Guid.NewGuid().ToString("N") + ".hl7"))) });
                    return string.Concat(finished.ResultFiles.Select(File.ReadAllText)).Split('\r').Where(segment => segment.StartsWith("PID")).Select(segment => segment.Split('|')[3]).ToArray();
                };

                // Without persistence the two runs generate different values, so the arrays
                // differ.
                Assert.NotEqual(run(), run());
                // The options are written into the shared application settings; finally turns
                // persistence off again so it does not carry over to other runs.
                options.PersistDeIdentificationContext = true;
                options.PersistDeIdentificationContextPath = Path.Combine(root, "ids.dic");
                // With the context kept in ids.dic, the second run reuses the first run's values
                // for 123 and 456.
                Assert.Equal(run(), run());
                // The context file must exist after the runs.
                Assert.True(File.Exists(Path.Combine(root, "ids.dic")));
            }
            finally
            {
                options.PersistDeIdentificationContext = false;
                Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// A name encrypted with a key of its own: decrypted with that key it comes back; decrypted without it, it does not.
        /// </summary>
        [Fact]
        public void StartDeIdentification_EncryptedWithAKey_OnlyThatKeyDecryptsIt()
        {
            string root = Path.Combine(Path.GetTempPath(), "AlmevanDeIdentification_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            string logPath = Path.Combine(root, "adt.hl7");
            File.WriteAllText(logPath, "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|1|P|2.5\rPID|1||123||DOE\r\n");
            try
            {
                // Each call de-identifies the given log with one variable on PID-5 and returns the
                // path of its single result file, so one result can be fed back in as the next
                // log.
                Func<string, Variable, string> run = (log, variable) =>
                {
                    var logSelection = new LogReferenceSelectionModel(LogReferenceSelectionType.File);
                    logSelection.SetFileMessages(new List<OpenSaveEntry> { new OpenSaveEntry(new FileInfo(log)) });
                    var rule = new DeIdentificationField("PID", 5, 0, string.Empty, null, new List<Variable> { variable }, null);
                    var processor = new DeIdentificationProcessor();
                    DeIdentificationFinishedEventArgs finished = null;
                    processor.Finished += (sender, e) => finished = e;
                    processor.StartDeIdentification(logSelection, new DeIdentificationSettingsModel(new List<DeIdentificationField> { rule }, null),
                        new SplittedResultsFileModel { FileName = new OpenSaveEntry(new FileInfo(Path.Combine(root, Guid.NewGuid().ToString("N") + ".hl7"))) });
                    // Single fails if the run wrote zero or several files.
                    return finished.ResultFiles.Single();
                };

                // The same key string is set on the encrypt variable and on the first decrypt
                // variable.
                string encrypted = run(logPath, new EncryptValueVariable { EncryptionKey = "secret" });
                Assert.DoesNotContain("DOE", File.ReadAllText(encrypted));
                // Decrypting the encrypted output with that key restores DOE in PID-5.
                Assert.Contains("PID|1||123||DOE", File.ReadAllText(run(encrypted, new DecryptValueVariable { EncryptionKey = "secret" })));
                // A decrypt variable with no key set must not give DOE back.
                Assert.DoesNotContain("DOE", File.ReadAllText(run(encrypted, new DecryptValueVariable())));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}

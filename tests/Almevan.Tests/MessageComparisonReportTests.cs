using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Almevan.Report.MessageComparison;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Adapters;
using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Util;
using iTextSharp.text.pdf;
using Xunit;

namespace Almevan.Tests
{
    public class MessageComparisonReportTests
    {
        [Fact]
        public void PdfReport_OfTwoMessagesThatDifferInOneField_ListsTheDifferenceAfterTheSummary()
        {
            string folder = Path.Combine(Path.GetTempPath(), "AlmevanMessageComparison_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string messagePath1 = Path.Combine(folder, "reference.hl7");
            string messagePath2 = Path.Combine(folder, "compared.hl7");
            string reportPath = Path.Combine(folder, "report.pdf");
            File.WriteAllText(messagePath1, "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|1|P|2.5\rPID|1||12345||SMITH^JOHN\r");
            File.WriteAllText(messagePath2, "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|1|P|2.5\rPID|1||12345||SMYTHE^JOHN\r");
            try
            {
                // As WorkgroupConsole's Message-Comparison-HL7 command does with its default configuration and a .pdf report path.
                var configuration = new MessageComparisonConfiguration
                {
                    CompareMessageBy = CompareMessageByType.MessageStreamPosition,
                    IgnoreEmptyFields = false,
                    CaseSensitiveComparison = true,
                    CompareSegmentPosition = true,
                    MessageComparisonFilter = new HL7MessageComparisonFilter(),
                    MessageComparisonIdentification = new HL7MessageComparisonIdentification()
                };
                var args = new MessageComparisonReportArgs
                {
                    ReportFilename = reportPath,
                    Comment = "Nightly feed check",
                    Configuration = configuration,
                    SpecificationDefinition = SpecificationDefinitionUtil.LoadSpecificationDefinitionPackage(configuration.ReferenceSpecificationPath)
                };
                args.ReferenceFilenames.Add(messagePath1);
                args.ComparedFilenames.Add(messagePath2);

                var reader = new HL7MessageReaderAdapter();
                var messages1 = new List<IMessage>(reader.LoadMessagePointersFromFile(messagePath1));
                var messages2 = new List<IMessage>(reader.LoadMessagePointersFromFile(messagePath2));

                using (MessageComparisonReportPDF report = MessageComparisonReportPDF.InitializeReport(args))
                {
                    new HL7MessageComparatorAdapter().CompareMessagesListsByPosition(messages1, messages2, configuration, result =>
                    {
                        args.Statistics.UpdateStatistics(result);
                        if (result.Differences != null && result.Differences.Count > 0)
                        {
                            report.CreateResultsTable(new MessageComparisonReportEntry(result.ProgessionIndex, result.Differences), configuration.CompareMessageBy);
                        }
                    }, limit => args.LimitReachedArguments = limit);

                    report.FinalizeReport(args);
                }

                Assert.Equal(1, args.Statistics.DifferentMessageCount);
                var pdfReader = new PdfReader(reportPath);
                try
                {
                    Assert.Equal(2, pdfReader.NumberOfPages);
                    string summaryPage = Encoding.GetEncoding(1252).GetString(pdfReader.GetPageContent(1));
                    string resultsPage = Encoding.GetEncoding(1252).GetString(pdfReader.GetPageContent(2));
                    Assert.Contains("Nightly feed check", summaryPage);
                    Assert.Contains("(SMITH)", resultsPage);
                    Assert.Contains("(SMYTHE)", resultsPage);
                }
                finally
                {
                    pdfReader.Close();
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}

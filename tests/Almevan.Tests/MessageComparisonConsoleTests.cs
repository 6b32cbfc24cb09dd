/*
 * Runs the message comparison console's entry point end to end on two one-message HL7 logs written
 * to a fresh temporary folder, then reads the PDF report back with iTextSharp and checks that the
 * changed patient name shows on both sides. The first test passes the report path and a comment on
 * the command line. The second saves a comparison configuration that pairs messages by MSH-10 and
 * passes it with -cfg. Each test deletes its folder in a finally block, so a failed assertion
 * still leaves nothing behind.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Almevan.Shared.HL7;
using iTextSharp.text.pdf;
using Xunit;

namespace Almevan.Tests
{
    public class MessageComparisonConsoleTests
    {
        [Fact]
        public void Main_WritesThePdfReportOfTheDifferencesBetweenTwoLogs()
        {
            // The GUID in "N" format (32 hex digits, no hyphens) keeps repeated or parallel runs
            // from sharing a folder.
            string folder = Path.Combine(Path.GetTempPath(), "AlmevanMessageComparisonConsole_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string log1 = Path.Combine(folder, "reference.hl7");
            string log2 = Path.Combine(folder, "compared.hl7");
            string reportPath = Path.Combine(folder, "report.pdf");
            // HL7 segments end with carriage returns, hence "\r" rather than newlines; the two
            // logs differ only in PID-5.1, SMITH against SMYTHE.
            File.WriteAllText(log1, "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|1|P|2.5\rPID|1||12345||SMITH^JOHN\r");
            File.WriteAllText(log2, "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|1|P|2.5\rPID|1||12345||SMYTHE^JOHN\r");
            try
            {
                // Main must have finished writing the report before the reader opens it; -r names
                // the report file and -rc gives the comment expected on the summary page.
                Almevan.MessageComparison.Console.Program.Main(new[] { log1, log2, "-r", reportPath, "-rc", "Nightly feed check" });

                var pdfReader = new PdfReader(reportPath);
                try
                {
                    // GetPageContent gives the raw content stream, and code page 1252 maps each
                    // byte to one character; text drawn from PDF string literals sits in
                    // parentheses, which is why the names are searched as "(SMITH)". The summary
                    // is read from page 1 and the results from the last page.
                    string summaryPage = Encoding.GetEncoding(1252).GetString(pdfReader.GetPageContent(1));
                    string resultsPage = Encoding.GetEncoding(1252).GetString(pdfReader.GetPageContent(pdfReader.NumberOfPages));
                    Assert.Contains("Nightly feed check", summaryPage);
                    Assert.Contains("(SMITH)", resultsPage);
                    Assert.Contains("(SMYTHE)", resultsPage);
                }
                finally
                {
                    // Closing the reader releases the report file before the outer finally deletes
                    // the folder.
                    pdfReader.Close();
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// A configuration file comparing messages by identifier (CompareMessageBy="Field", as the options and the report
        /// name it): the messages are paired by MSH-10 and their difference reported.
        /// </summary>
        [Fact]
        public void Main_WithAConfigurationComparingByIdentifier_ReportsTheDifferenceOfThePairedMessages()
        {
            string folder = Path.Combine(Path.GetTempPath(), "AlmevanMessageComparisonConsole_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string log1 = Path.Combine(folder, "reference.hl7");
            string log2 = Path.Combine(folder, "compared.hl7");
            string configurationPath = Path.Combine(folder, "comparison.xml");
            string reportPath = Path.Combine(folder, "report.pdf");
            // Both messages carry A1 in MSH-10, so pairing by that field matches them with each
            // other.
            File.WriteAllText(log1, "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|A1|P|2.5\rPID|1||12345||SMITH^JOHN\r");
            File.WriteAllText(log2, "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|A1|P|2.5\rPID|1||12345||SMYTHE^JOHN\r");
            var configuration = new MessageComparisonConfiguration
            {
                CompareMessageBy = CompareMessageByType.Field,
                CaseSensitiveComparison = true,
                CompareSegmentPosition = true,
                MessageComparisonFilter = new HL7MessageComparisonFilter(),
                MessageComparisonIdentification = new HL7MessageComparisonIdentification()
            };
            // Identifies each message by segment MSH, field 10.
            configuration.MessageComparisonIdentification.Fields.Add(new HL7MessageComparisonIdentificationField("MSH", 10));
            try
            {
                MessageComparisonConfigurationUtil.SaveMessageComparisonConfiguration(configurationPath, configuration);
                // After saving, the CompareMessageBy attribute in the written XML is overwritten
                // with the literal "Field", whatever letters the save put there.
                File.WriteAllText(configurationPath, Regex.Replace(File.ReadAllText(configurationPath), "CompareMessageBy=\"[A-Za-z]*\"", "CompareMessageBy=\"Field\""));

                // -cfg makes the run use the saved configuration.
                Almevan.MessageComparison.Console.Program.Main(new[] { log1, log2, "-cfg", configurationPath, "-r", reportPath });

                var pdfReader = new PdfReader(reportPath);
                try
                {
                    string resultsPage = Encoding.GetEncoding(1252).GetString(pdfReader.GetPageContent(pdfReader.NumberOfPages));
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

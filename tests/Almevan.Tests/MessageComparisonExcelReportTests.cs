/*
 * Runs the console entry point with a report path ending in .xlsx and reads the resulting workbook
 * back with ExcelFileValues. The test then checks the sheet names and their order, the comment and
 * title on the summary sheet, both names on the results sheet, and a No on the configuration
 * sheet.
 */
using System;
using System.IO;
using System.Linq;
using Almevan.Shared;
using Xunit;

namespace Almevan.Tests
{
    /// <summary>
    /// MessageComparisonConsole with an .xlsx report: the Excel report, written from its template.
    /// </summary>
    public class MessageComparisonExcelReportTests
    {
        [Fact]
        public void Main_WithAnXlsxReport_WritesTheExcelReportOfTheDifferences()
        {
            string folder = Path.Combine(Path.GetTempPath(), "AlmevanMessageComparisonExcel_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string log1 = Path.Combine(folder, "reference.hl7");
            string log2 = Path.Combine(folder, "compared.hl7");
            string reportPath = Path.Combine(folder, "report.xlsx");
            File.WriteAllText(log1, "MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240301080000||ADT^A08|7|P|2.5\rPID|1||777||DOE^JANE\r");
            File.WriteAllText(log2, "MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240301080000||ADT^A08|7|P|2.5\rPID|1||777||DOE^JAYNE\r");
            try
            {
                Almevan.MessageComparison.Console.Program.Main(new[] { log1, log2, "-r", reportPath, "-rc", "Weekly interface audit" });

                ExcelFileValues report = ExcelFileValues.LoadFromFile(reportPath);
                // The indices used below depend on this order: 0 is Summary, 1 is Configuration
                // and 2 is Results.
                Assert.Equal(new[] { "Summary", "Configuration", "Results" }, report.Worksheets.Select(sheet => sheet.Name).ToArray());
                ExcelWorksheet summary = report.Worksheets[0];
                ExcelWorksheet results = report.Worksheets[2];
                // SelectMany flattens every column into one sequence, so the text may sit in any
                // cell.
                Assert.Contains("Weekly interface audit", summary.Values.SelectMany(column => column));
                Assert.Contains("Message Comparison Report", summary.Values.SelectMany(column => column));
                // Cell values hold the bare names, without the parentheses that the PDF content
                // stream wraps around them.
                Assert.Contains("JANE", results.Values.SelectMany(column => column));
                Assert.Contains("JAYNE", results.Values.SelectMany(column => column));
                // The settings summary shows its switches as Yes/No.
                Assert.Contains("No", report.Worksheets[1].Values.SelectMany(column => column));
            }
            finally
            {
                // The recursive delete removes the logs and the report, even when an assertion
                // fails.
                Directory.Delete(folder, true);
            }
        }
    }
}

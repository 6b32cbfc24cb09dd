/*
 * Carries two settable spreadsheet locations, one for the summary and one for results.
 */
using Almevan.Shared.Entity;

namespace Almevan.Report.MessageComparison
{
    public class MessageComparisonReportExcelArguments
    {
        public SpreadsheetLocation SummaryLocation { get; set; }
        public SpreadsheetLocation ResultsLocation { get; set; }
    }
}

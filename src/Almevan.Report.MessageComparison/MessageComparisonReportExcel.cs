/*
 * Builds an HL7 message comparison report as an Open XML spreadsheet in three phases.
 * InitializeReport copies a template workbook to the report path, or creates a blank workbook if
 * that fails, and writes the summary header and the configuration sheet. CreateResultsTable is
 * then called once per differing message and appends a table of that message's differences to the
 * current results sheet, starting a new sheet every 10,000 differing messages. FinalizeReport
 * finishes the summary, adds the no-difference or unmatched sheets, removes the results template
 * sheet and closes the file. The open document, the current results sheet and the next free row of
 * each sheet live on the instance between these calls, so the calls must run in that order.
 */
using Almevan.Report.Util;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.Util;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Almevan.Report.MessageComparison
{
    /// <summary>
    /// Holds one open spreadsheet for the life of a report and disposes it. Row and column numbers
    /// in this class start at 0 and are passed that way to SpreadsheetUtil.
    /// </summary>
    public class MessageComparisonReportExcel : IDisposable
    {
        #region Variables

        /// <summary>
        /// The workbook being written. CreateResultsTable closes it and replaces it with a reopened
        /// instance of the same file, so no other reference to the old object stays valid.
        /// </summary>
        private SpreadsheetDocument _document;
        /// <summary>
        /// The results sheet that CreateResultsTable writes into. It is null until
        /// CreateResultsPage first runs, and it is replaced by a new clone each time a new results
        /// sheet is started.
        /// </summary>
        private Worksheet _resultsPage;
        /// <summary>
        /// Next free row on the summary sheet. CreateSummaryPage leaves it just past the header
        /// block, and CompleteSummaryPage continues from there. This shared value is what lets the
        /// summary be split across the start and the end of the run.
        /// </summary>
        private int _summaryRowIndex;
        /// <summary>
        /// Next free row on the current results sheet. CreateResultsPage resets it to 4, below the
        /// title and the heading, and each results table advances it.
        /// </summary>
        private int _resultsRowIndex;

        #endregion Variables

        #region Life Cycle

        /// <summary>
        /// Private so that instances only come from InitializeReport, which guarantees the
        /// document, summary header and configuration sheet exist before any other call.
        /// </summary>
        private MessageComparisonReportExcel()
        {
        }

        #endregion Life Cycle

        #region Public Methods

        /// <summary>
        /// Creates the report and runs the three setup steps in order. CreateDocument must come
        /// first because both page writers read _document, and CreateSummaryPage sets
        /// _summaryRowIndex for the later CompleteSummaryPage.
        /// </summary>
        public static MessageComparisonReportExcel InitializeReport(MessageComparisonReportArgs args)
        {
            MessageComparisonReportExcel report = new MessageComparisonReportExcel();
            report.CreateDocument(args);
            report.CreateSummaryPage(args);
            report.CreateConfigurationPage(args);

            return report;
        }

        /// <summary>
        /// Completes the report after the last CreateResultsTable call. FinalizeResults can clone
        /// PAGE_RESULTS_TEMPLATE for the no-difference and unmatched sheets, so the template sheet
        /// is deleted only after that, just before the document is closed.
        /// </summary>
        public void FinalizeReport(MessageComparisonReportArgs messageComparisonReportArgs)
        {
            CompleteSummaryPage(messageComparisonReportArgs);
            FinalizeResults(messageComparisonReportArgs);
            SpreadsheetUtil.DeleteWorksheet(_document, PAGE_RESULTS_TEMPLATE);

            if (_document != null) _document.Close();
        }

        /// <summary>
        /// Appends one message's differences to the results sheet. The caller is expected to have
        /// already counted this message in Statistics.DifferentMessageCount. The first call then
        /// sees a count of 1, which creates the first results sheet; without that, _resultsPage
        /// would still be null. Layout: a message header row, a 20-high column header row, one row
        /// per difference with alternating styles, then one blank row.
        /// </summary>
        public void CreateResultsTable(MessageComparisonReportArgs messageComparisonReportArgs, CompareMessageByType compareMessageBy, MessageComparisonReportEntry comparisonReportEntry)
        {
            // The block runs at counts 1, 10001, 20001 and so on. Each time, the document is
            // closed and reopened from ReportFilename, and a new results sheet is cloned in the
            // reopened document. The sheet number comes from the entry's Index: for example, Index
            // 12345 gives 12345 / 10000 + 1 = 2, so the sheet is named "Results (2)".
            if (messageComparisonReportArgs.Statistics.DifferentMessageCount % 10000 == 1)
            {
                _document.Close();
                _document = SpreadsheetUtil.OpenSpreadsheet(messageComparisonReportArgs.ReportFilename);
                CreateResultsPage((comparisonReportEntry.Index / 10000) + 1);
            }

            string messagePositionText = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportResultsMessagePosition");
            string identificationFieldsText = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportResultsIdentificationFields");
            string columnHeaderCellType = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportResultsHeaderCellType");
            string columnHeaderCellPosition = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportResultsHeaderCellPosition");
            string columnHeaderCellLeftValue = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportResultsHeaderCellLeftValue");
            string columnHeaderCellRightValue = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportResultsHeaderCellRightValue");
            string columnHeaderCellLine = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportResultsHeaderCellLine");

            // The header defaults to the message's position text. In Field mode, when the entry
            // has an identifier that contains identification values, it is replaced by the
            // formatted message ID.
            Row row = SpreadsheetUtil.CreateRow(_resultsPage, (uint)_resultsRowIndex);
            string messageHeader = string.Format(messagePositionText, comparisonReportEntry.Index);
            if (compareMessageBy == CompareMessageByType.Field && comparisonReportEntry.MessageIdentifier != null && comparisonReportEntry.MessageIdentifier.ContainsIdentifier)
            {
                messageHeader = string.Format(identificationFieldsText, comparisonReportEntry.MessageIdentifier.GetMessageID());
            }
            SpreadsheetUtil.CreateCell(_document, _resultsPage, row, _resultsRowIndex, 0, messageHeader, STYLE_TEXT_NO_WRAP, CellValues.String);
            _resultsRowIndex++;

            // The column header row is created with height 20, the same as the header rows of the
            // configuration tables.
            Row columnHeaderRow = SpreadsheetUtil.CreateRow(_resultsPage, (uint)_resultsRowIndex, 20);
            SpreadsheetUtil.CreateCell(_document, _resultsPage, columnHeaderRow, _resultsRowIndex, 0, columnHeaderCellType, STYLE_COLUMN_A, CellValues.String);
            SpreadsheetUtil.CreateCell(_document, _resultsPage, columnHeaderRow, _resultsRowIndex, 1, columnHeaderCellPosition, STYLE_COLUMN_B, CellValues.String);
            SpreadsheetUtil.CreateCell(_document, _resultsPage, columnHeaderRow, _resultsRowIndex, 2, columnHeaderCellLeftValue, STYLE_COLUMN_B, CellValues.String);
            SpreadsheetUtil.CreateCell(_document, _resultsPage, columnHeaderRow, _resultsRowIndex, 3, columnHeaderCellRightValue, STYLE_COLUMN_B, CellValues.String);
            SpreadsheetUtil.CreateCell(_document, _resultsPage, columnHeaderRow, _resultsRowIndex, 4, columnHeaderCellLine, STYLE_COLUMN_C, CellValues.String);

            // Toggled after each difference, so rows alternate between STYLE_VALUE and
            // STYLE_ALTERNATE_VALUE, starting with STYLE_VALUE.
            bool altenateStyle = false;
            foreach (HL7MessageDifference difference in comparisonReportEntry.Differences)
            {
                // The index is advanced before each difference row, so after the loop it points at
                // the last row written. With no differences it still points at the column header
                // row.
                _resultsRowIndex++;

                Row differenceRow = SpreadsheetUtil.CreateRow(_resultsPage, (uint)_resultsRowIndex);
                SpreadsheetUtil.CreateCell(_document, _resultsPage, differenceRow, _resultsRowIndex, 0, difference.Description, altenateStyle ? STYLE_ALTERNATE_VALUE : STYLE_VALUE, CellValues.String);
                SpreadsheetUtil.CreateCell(_document, _resultsPage, differenceRow, _resultsRowIndex, 1, difference.Position, altenateStyle ? STYLE_ALTERNATE_VALUE : STYLE_VALUE, CellValues.String);
                SpreadsheetUtil.CreateCell(_document, _resultsPage, differenceRow, _resultsRowIndex, 2, difference.Value1, altenateStyle ? STYLE_ALTERNATE_VALUE : STYLE_VALUE, CellValues.String);
                SpreadsheetUtil.CreateCell(_document, _resultsPage, differenceRow, _resultsRowIndex, 3, difference.Value2, altenateStyle ? STYLE_ALTERNATE_VALUE : STYLE_VALUE, CellValues.String);
                SpreadsheetUtil.CreateCell(_document, _resultsPage, differenceRow, _resultsRowIndex, 4, difference.Line, altenateStyle ? STYLE_ALTERNATE_VALUE : STYLE_VALUE, CellValues.String);

                altenateStyle = !altenateStyle;
            }

            // Skips past the last written row and leaves one blank row before the next table. For
            // example, a header at row 4 with two differences ends on row 7, and the next table
            // starts at row 9.
            _resultsRowIndex = _resultsRowIndex + 2;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Tries to build the report from the template workbook, overwriting any existing file at
        /// ReportFilename. The template's "Template" sheet is removed; "Summary", "Configuration"
        /// and "ResultsTemplate" are then looked up by name in it. If any step throws, a blank
        /// workbook is created at the same path with those three sheets instead.
        /// </summary>
        private void CreateDocument(MessageComparisonReportArgs args)
        {
            SpreadsheetDocument document;
            try
            {
                FileUtil.Copy(MESSAGE_COMPARISON_REPORT_TEMPLATE_PATH, args.ReportFilename, true);
                document = SpreadsheetUtil.OpenSpreadsheet(args.ReportFilename);

                SpreadsheetUtil.DeleteWorksheet(document, "Template");
            }
            catch
            {
                // The numbered style indexes refer to cell formats looked up in the template
                // workbook. The created workbook is not known to have them, so the styles fall
                // back to index 0, the default cell format. These are static fields, so the reset
                // stays in effect for the rest of the process, including any later reports.
                STYLE_HEADER_1 = 0;
                STYLE_HEADER_2 = 0;
                STYLE_LABEL = 0;
                STYLE_VALUE = 0;
                STYLE_COLUMN_A = 0;
                STYLE_COLUMN_B = 0;
                STYLE_COLUMN_C = 0;
                STYLE_ALTERNATE_VALUE = 0;

                document = SpreadsheetUtil.CreateSpreadsheet(args.ReportFilename, new[] { PAGE_SUMMARY, PAGE_CONFIGURATION, PAGE_RESULTS_TEMPLATE });
            }

            _document = document;
        }

        private void CreateSummaryPage(MessageComparisonReportArgs args)
        {
            // Writes the report's opening block. The title goes at row 0; the date, the computer
            // name and an optional comment follow from row 2, one per row. Labels are merged over
            // columns 0–1 and values are placed in column 2. Without a comment the method leaves
            // _summaryRowIndex at 5, with row 4 blank; with a comment it leaves it at 6.
            Worksheet page = SpreadsheetUtil.GetWorksheet(_document, PAGE_SUMMARY);
            _summaryRowIndex = 0;

            // Title 

            string title = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportTitle");

            SpreadsheetUtil.UpdateValue(_document, page, _summaryRowIndex, 0, title, STYLE_HEADER_1, CellValues.String);
            _summaryRowIndex = _summaryRowIndex + 2;

            // Datetime

            string dateTimeLabel = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportDateTime");

            SpreadsheetUtil.UpdateValue(_document, page, _summaryRowIndex, 0, dateTimeLabel, STYLE_LABEL, CellValues.String);
            SpreadsheetUtil.MergeCells(page, _summaryRowIndex, 0, 1);

            // DateTime.Now is read here, so the report shows when it was initialized, not when it
            // was finalized.
            string dateTimeText = DateUtil.GetSystemFullDateTimeString(DateTime.Now);

            SpreadsheetUtil.UpdateValue(_document, page, _summaryRowIndex, 2, dateTimeText, STYLE_VALUE, CellValues.String);
            _summaryRowIndex++;

            // Computer name

            string computerNameLabel = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportComputerName");

            SpreadsheetUtil.UpdateValue(_document, page, _summaryRowIndex, 0, computerNameLabel, STYLE_LABEL, CellValues.String);
            SpreadsheetUtil.MergeCells(page, _summaryRowIndex, 0, 1);

            // Formatted as host name followed by the IP address in parentheses.
            string hostNameText = $"{NetworkUtil.GetHostName()} ({NetworkUtil.GetIpAddress()})";

            SpreadsheetUtil.UpdateValue(_document, page, _summaryRowIndex, 2, hostNameText, STYLE_VALUE, CellValues.String);
            _summaryRowIndex++;

            // Comment 

            if (!string.IsNullOrEmpty(args.Comment))
            {
                // The row is written only for a non-null, non-empty comment, so an absent comment
                // leaves no gap in the layout.
                string commentLabel = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportComment");

                SpreadsheetUtil.UpdateValue(_document, page, _summaryRowIndex, 0, commentLabel, STYLE_LABEL, CellValues.String);
                SpreadsheetUtil.MergeCells(page, _summaryRowIndex, 0, 1);

                SpreadsheetUtil.UpdateValue(_document, page, _summaryRowIndex, 2, args.Comment, STYLE_VALUE, CellValues.String);
                _summaryRowIndex++;
            }

            // Leaves one blank row between the opening block and what CompleteSummaryPage writes
            // later.
            _summaryRowIndex++;
        }

        /// <summary>
        /// Continues the summary sheet from _summaryRowIndex using the final statistics. In this
        /// part labels stay in column 0 and values go in column 1, unmerged, except for the source
        /// rows.
        /// </summary>
        private void CompleteSummaryPage(MessageComparisonReportArgs args)
        {
            Worksheet page = SpreadsheetUtil.GetWorksheet(_document, PAGE_SUMMARY);

            // Warning

            if (args.LimitReachedArguments != null)
            {
                // Written only when the run stopped early. The text is formatted with the message
                // reached and the message count, followed by a blank row.
                string limitReachedLabel = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportWarningLabel");

                SpreadsheetUtil.UpdateValue(_document, page, _summaryRowIndex, 0, limitReachedLabel, STYLE_LABEL, CellValues.String);
                SpreadsheetUtil.MergeCells(page, _summaryRowIndex, 0, 1);

                string limitReachedText = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportLimitReachedWarning"), args.LimitReachedArguments.CurrentMessage, args.LimitReachedArguments.MessageCount);

                SpreadsheetUtil.UpdateValue(_document, page, _summaryRowIndex, 2, limitReachedText, STYLE_VALUE, CellValues.String);
                _summaryRowIndex = _summaryRowIndex + 2;
            }

            // Statistics 

            string statisticLabel = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportStatistics");

            SpreadsheetUtil.UpdateValue(_document, page, _summaryRowIndex, 0, statisticLabel, STYLE_HEADER_2, CellValues.String);
            _summaryRowIndex++;

            string messageCountLabel = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportMessageCount");

            SpreadsheetUtil.UpdateValue(_document, page, _summaryRowIndex, 0, messageCountLabel, STYLE_LABEL, CellValues.String);
            SpreadsheetUtil.UpdateValue(_document, page, _summaryRowIndex, 1, args.Statistics.MessageCount.ToString(), STYLE_VALUE, CellValues.String);
            _summaryRowIndex++;

            string changeCountLabel = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportChangedCount");

            SpreadsheetUtil.UpdateValue(_document, page, _summaryRowIndex, 0, changeCountLabel, STYLE_LABEL, CellValues.String);
            SpreadsheetUtil.UpdateValue(_document, page, _summaryRowIndex, 1, args.Statistics.DifferentMessageCount.ToString(), STYLE_VALUE, CellValues.String);
            _summaryRowIndex++;

            string identicalCountLabel = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportIdenticalCount");

            SpreadsheetUtil.UpdateValue(_document, page, _summaryRowIndex, 0, identicalCountLabel, STYLE_LABEL, CellValues.String);
            SpreadsheetUtil.UpdateValue(_document, page, _summaryRowIndex, 1, args.Statistics.IdenticalMessageCount.ToString(), STYLE_VALUE, CellValues.String);
            _summaryRowIndex++;

            string totalUnmatchedCountLabel = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportUnmatchedCount");

            SpreadsheetUtil.UpdateValue(_document, page, _summaryRowIndex, 0, totalUnmatchedCountLabel, STYLE_LABEL, CellValues.String);
            SpreadsheetUtil.UpdateValue(_document, page, _summaryRowIndex, 1, args.Statistics.TotalUnmatchedMessageCount.ToString(), STYLE_VALUE, CellValues.String);
            _summaryRowIndex++;

            // The per-side unmatched rows appear only when that side's count is above zero, so the
            // rows that follow may move up by one or two.
            if (args.Statistics.UnmatchedMessageCount1 > 0)
            {
                string unmatchedCountLabel = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportUnmatchedLeftMessages");

                SpreadsheetUtil.UpdateValue(_document, page, _summaryRowIndex, 0, unmatchedCountLabel, STYLE_LABEL, CellValues.String);
                SpreadsheetUtil.UpdateValue(_document, page, _summaryRowIndex, 1, args.Statistics.UnmatchedMessageCount1.ToString(), STYLE_VALUE, CellValues.String);
                _summaryRowIndex++;
            }

            if (args.Statistics.UnmatchedMessageCount2 > 0)
            {
                string unmatchedCountLabel = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportUnmatchedRightMessages");

                SpreadsheetUtil.UpdateValue(_document, page, _summaryRowIndex, 0, unmatchedCountLabel, STYLE_LABEL, CellValues.String);
                SpreadsheetUtil.UpdateValue(_document, page, _summaryRowIndex, 1, args.Statistics.UnmatchedMessageCount2.ToString(), STYLE_VALUE, CellValues.String);
                _summaryRowIndex++;
            }

            // Blank row between the statistics block and the sources block.
            _summaryRowIndex++;

            // Sources

            string sourcesLabel = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportMessagesSource");

            SpreadsheetUtil.UpdateValue(_document, page, _summaryRowIndex, 0, sourcesLabel, STYLE_HEADER_2, CellValues.String);
            _summaryRowIndex++;

            string referenceSourceLabel = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportReferenceFiles");

            SpreadsheetUtil.UpdateValue(_document, page, _summaryRowIndex, 0, referenceSourceLabel, STYLE_LABEL, CellValues.String);
            // A data access connection, when present, is shown as its connection description
            // instead of the file list. The file list is rendered one "- name" line per file.
            if (args.ReferenceDataAccessConnection != null)
            {
                SpreadsheetUtil.UpdateValue(_document, page, _summaryRowIndex, 1, SpreadsheetUtil.CreateDataAccessConnectionString(args.ReferenceDataAccessConnection), STYLE_VALUE, CellValues.String);
            }
            else
            {
                SpreadsheetUtil.UpdateValue(_document, page, _summaryRowIndex, 1, ToBulletPoints(args.ReferenceFilenames), STYLE_VALUE, CellValues.String);
            }
            // The source value is merged over columns 1–2 to give long file lists and connection
            // strings more width.
            SpreadsheetUtil.MergeCells(page, _summaryRowIndex, 1, 2);
            _summaryRowIndex++;

            string comparedSourceLabel = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportComparedFiles");

            SpreadsheetUtil.UpdateValue(_document, page, _summaryRowIndex, 0, comparedSourceLabel, STYLE_LABEL, CellValues.String);
            if (args.ComparedDataAccessConnection != null)
            {
                SpreadsheetUtil.UpdateValue(_document, page, _summaryRowIndex, 1, SpreadsheetUtil.CreateDataAccessConnectionString(args.ComparedDataAccessConnection), STYLE_VALUE, CellValues.String);
            }
            else
            {
                SpreadsheetUtil.UpdateValue(_document, page, _summaryRowIndex, 1, ToBulletPoints(args.ComparedFilenames), STYLE_VALUE, CellValues.String);
            }
            SpreadsheetUtil.MergeCells(page, _summaryRowIndex, 1, 2);
        }

        private void CreateConfigurationPage(MessageComparisonReportArgs args)
        {
            // Lays out the configuration sheet at fixed rows shifted by a running offset. The
            // title is at row 0, the Message ID heading at row 2 and the compare mode at row 3.
            // The optional identification table starts at row 5, followed by the filter heading
            // and the filter table or empty-filter text, and then five setting rows.
            Worksheet page = SpreadsheetUtil.GetWorksheet(_document, PAGE_CONFIGURATION);

            // Page title 

            string configurationSummaryText = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportConfigurationSummary");
            // The compare-mode label is merged over columns 0–1 and its value goes in column 2,
            // matching the summary sheet's opening block.
            SpreadsheetUtil.UpdateValue(_document, page, 0, 0, configurationSummaryText, STYLE_HEADER_1, CellValues.String);

            // Message ID

            string messageIdLabel = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportMessageID");
            SpreadsheetUtil.UpdateValue(_document, page, 2, 0, messageIdLabel, STYLE_HEADER_2, CellValues.String);

            // Identification type

            string compareMessageByLabel = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportCompareMessageBy");
            SpreadsheetUtil.UpdateValue(_document, page, 3, 0, compareMessageByLabel, STYLE_LABEL, CellValues.String);
            SpreadsheetUtil.MergeCells(page, 3, 0, 1);

            string compareMessageByFieldText = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportCompareMessageByField");
            string compareMessageByPositionText = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportCompareMessageByPosition");

            // Any mode other than Field is shown with the position text.
            string identificationTypeText = args.Configuration.CompareMessageBy == CompareMessageByType.Field
                                            ? compareMessageByFieldText
                                            : compareMessageByPositionText;
            SpreadsheetUtil.UpdateValue(_document, page, 3, 2, identificationTypeText, STYLE_VALUE, CellValues.String);

            // Identification Fields

            int offset = 0;
            // The identification table is written only in Field mode with at least one field. With
            // n fields it fills rows 5 to 5+n, header included. The offset n+2 places the filter
            // heading at row 7+n, leaving one blank row. For example, 3 fields give offset 5 and a
            // filter heading at row 10.
            if (args.Configuration.CompareMessageBy == CompareMessageByType.Field && args.Configuration.MessageComparisonIdentification.ContainsField)
            {
                CreateHL7MessageComparisonIdentificationTable(_document, page, 5, args.Configuration.MessageComparisonIdentification.Fields, args.SpecificationDefinition);

                offset = args.Configuration.MessageComparisonIdentification.Fields.Count + 2;
            }

            // Filters

            string filterExcludeText = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportFilterTypeExclude");
            string filterIncludeText = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportFilterTypeInclude");

            // Any filter type other than Exclude is labelled as Include.
            string filterTypeText = args.Configuration.MessageComparisonFilter.Type == HL7MessageComparisonFilterType.Exclude
                                    ? filterExcludeText
                                    : filterIncludeText;
            string filtersLabel = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportFilters"), filterTypeText);
            // The filter heading sits at row 5 when there is no identification table, because the
            // offset is 0.
            SpreadsheetUtil.UpdateValue(_document, page, 5 + offset, 0, filtersLabel, STYLE_HEADER_2, CellValues.String);

            if (args.Configuration.MessageComparisonFilter.ContainsField)
            {
                // With m filters, the table header goes at row 7+offset and the entries below it.
                // Adding m+1 to the offset keeps one blank row before the configuration heading at
                // 8+offset. For example, with offset 5 and 2 filters the table spans rows 12–14,
                // the offset becomes 8, and the heading lands at row 16.
                CreateHL7MessageComparisonFilterTable(_document, page, 7 + offset, args.Configuration.MessageComparisonFilter.Fields, args.SpecificationDefinition);
                offset += args.Configuration.MessageComparisonFilter.Fields.Count + 1;
            }
            else
            {
                // Without filters, the empty-set text takes row 6+offset in column 1, and the
                // configuration heading stays at 8+offset.
                string emptyFilterSetText = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportFiltersEmpty");
                SpreadsheetUtil.UpdateValue(_document, page, 6 + offset, 1, emptyFilterSetText, STYLE_VALUE, CellValues.String);
            }

            // Configuration

            string configurationHeader = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonConfigurationTitle");
            // The five setting rows follow directly at 9+offset through 13+offset; each is written
            // by CreateSettingLine.
            SpreadsheetUtil.UpdateValue(_document, page, 8 + offset, 0, configurationHeader, STYLE_HEADER_2, CellValues.String);

            // Ignore empty fields
            CreateSettingLine(_document, page, 9 + offset, ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonConfigurationLabelIgnoreEmptyFields"), BooleanUtil.ToYesNo(args.Configuration.IgnoreEmptyFields));

            // Case sensitive comparison
            CreateSettingLine(_document, page, 10 + offset, ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonConfigurationLabelCaseSensitiveComparison"), BooleanUtil.ToYesNo(args.Configuration.CaseSensitiveComparison));

            // Ignore white space
            CreateSettingLine(_document, page, 11 + offset, ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonConfigurationLabelIgnoreWhiteSpace"), BooleanUtil.ToYesNo(args.Configuration.IgnoreWhiteSpace));

            // Message ID is numeric
            CreateSettingLine(_document, page, 12 + offset, ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonConfigurationLabelConsiderIdAsNumeric"), BooleanUtil.ToYesNo(!args.Configuration.MessageComparisonIdentification.ConsiderIdAsNumeric));

            // Maximum differences
            CreateSettingLine(_document, page, 13 + offset, ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonConfigurationLabelMaximumDifferencesCount"), GetMaximumDifferenceCountSettingValue(args.Configuration));
        }

        /// <summary>
        /// Writes a table of identification fields starting at rowIndex. The header row is 20 high
        /// with Segment, Field, Component and SubComponent columns, and the segment is followed by
        /// three names resolved against the specification definition. Entries fill rowIndex+1 to
        /// rowIndex+n; an empty list writes only the header row.
        /// </summary>
        private static void CreateHL7MessageComparisonIdentificationTable(SpreadsheetDocument document, Worksheet worksheet, int rowIndex, List<HL7MessageComparisonIdentificationField> identificationFields, Shared.HL7.Specification.SpecificationDefinition specificationDefinition)
        {
            // The header row is created explicitly so its height can be set. Data rows are written
            // through UpdateValue without an explicit row.
            Row row = SpreadsheetUtil.CreateRow(worksheet, (uint)rowIndex, 20);

            string columnSegmentText = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportHL7HeaderSegment");
            SpreadsheetUtil.CreateCell(document, worksheet, row, rowIndex, 0, columnSegmentText, STYLE_COLUMN_A, CellValues.String);

            string columnValueText = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportHL7HeaderField");
            SpreadsheetUtil.CreateCell(document, worksheet, row, rowIndex, 1, columnValueText, STYLE_COLUMN_B, CellValues.String);

            string columnComponentText = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportHL7HeaderComponent");
            SpreadsheetUtil.CreateCell(document, worksheet, row, rowIndex, 2, columnComponentText, STYLE_COLUMN_B, CellValues.String);

            string columnSubComponentText = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportHL7HeaderSubComponent");
            SpreadsheetUtil.CreateCell(document, worksheet, row, rowIndex, 3, columnSubComponentText, STYLE_COLUMN_C, CellValues.String);

            rowIndex++;

            // Alternates the entry style per row, starting with STYLE_VALUE, in the same way as
            // the results tables.
            bool altenateStyle = false;
            foreach (HL7MessageComparisonIdentificationField identificationField in identificationFields)
            {
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, 0, identificationField.Segment, altenateStyle ? STYLE_ALTERNATE_VALUE : STYLE_VALUE, CellValues.String);
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, 1, SpecificationDefinitionUtil.GetFieldName(specificationDefinition, identificationField.Segment, identificationField.Field), altenateStyle ? STYLE_ALTERNATE_VALUE : STYLE_VALUE, CellValues.String);
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, 2, SpecificationDefinitionUtil.GetComponentName(specificationDefinition, identificationField.Segment, identificationField.Field, identificationField.Component), altenateStyle ? STYLE_ALTERNATE_VALUE : STYLE_VALUE, CellValues.String);
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, 3, SpecificationDefinitionUtil.GetSubComponentName(specificationDefinition, identificationField.Segment, identificationField.Field, identificationField.Component, identificationField.SubComponent), altenateStyle ? STYLE_ALTERNATE_VALUE : STYLE_VALUE, CellValues.String);

                altenateStyle = !altenateStyle;

                rowIndex++;
            }
        }

        /// <summary>
        /// Same layout as the identification table, filled from filter entries. Entries take
        /// rowIndex+1 to rowIndex+m, which is what the caller's offset of m+1 accounts for.
        /// </summary>
        private static void CreateHL7MessageComparisonFilterTable(SpreadsheetDocument document, Worksheet worksheet, int rowIndex, List<HL7MessageComparisonFilterEntry> filters, Shared.HL7.Specification.SpecificationDefinition specificationDefinition)
        {
            Row row = SpreadsheetUtil.CreateRow(worksheet, (uint)rowIndex, 20);

            string columnSegmentText = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportHL7HeaderSegment");
            SpreadsheetUtil.CreateCell(document, worksheet, row, rowIndex, 0, columnSegmentText, STYLE_COLUMN_A, CellValues.String);

            string columnValueText = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportHL7HeaderField");
            SpreadsheetUtil.CreateCell(document, worksheet, row, rowIndex, 1, columnValueText, STYLE_COLUMN_B, CellValues.String);

            string columnComponentText = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportHL7HeaderComponent");
            SpreadsheetUtil.CreateCell(document, worksheet, row, rowIndex, 2, columnComponentText, STYLE_COLUMN_B, CellValues.String);

            string columnSubComponentText = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportHL7HeaderSubComponent");
            SpreadsheetUtil.CreateCell(document, worksheet, row, rowIndex, 3, columnSubComponentText, STYLE_COLUMN_C, CellValues.String);

            rowIndex++;

            // Rows alternate between STYLE_VALUE and STYLE_ALTERNATE_VALUE, starting with
            // STYLE_VALUE.
            bool altenateStyle = false;
            foreach (HL7MessageComparisonFilterEntry filter in filters)
            {
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, 0, filter.Segment, altenateStyle ? STYLE_ALTERNATE_VALUE : STYLE_VALUE, CellValues.String);
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, 1, SpecificationDefinitionUtil.GetFieldName(specificationDefinition, filter.Segment, filter.Field), altenateStyle ? STYLE_ALTERNATE_VALUE : STYLE_VALUE, CellValues.String);
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, 2, SpecificationDefinitionUtil.GetComponentName(specificationDefinition, filter.Segment, filter.Field, filter.Component), altenateStyle ? STYLE_ALTERNATE_VALUE : STYLE_VALUE, CellValues.String);
                SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, 3, SpecificationDefinitionUtil.GetSubComponentName(specificationDefinition, filter.Segment, filter.Field, filter.Component, filter.SubComponent), altenateStyle ? STYLE_ALTERNATE_VALUE : STYLE_VALUE, CellValues.String);

                altenateStyle = !altenateStyle;

                rowIndex++;
            }
        }

        /// <summary>
        /// Clones the results template sheet under a new name and writes its title at row 0 and
        /// heading at row 2, leaving _resultsRowIndex at 4. Page 1 is named "Results"; later pages
        /// get "Results (n)". The template sheet must still exist, so this cannot run after
        /// FinalizeReport has deleted it.
        /// </summary>
        private void CreateResultsPage(int pageNumber)
        {
            string name = pageNumber == 1 ? PAGE_RESULTS : string.Format("{0} ({1})", PAGE_RESULTS, pageNumber);
            _resultsPage = SpreadsheetUtil.CloneWorksheet(_document, PAGE_RESULTS_TEMPLATE, name);
            _resultsRowIndex = 0;

            string resultslabel = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportResults");

            SpreadsheetUtil.UpdateValue(_document, _resultsPage, _resultsRowIndex, 0, resultslabel, STYLE_HEADER_1, CellValues.String);
            _resultsRowIndex = _resultsRowIndex + 2;

            string differenceLabel = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportDifferentMessages");

            SpreadsheetUtil.UpdateValue(_document, _resultsPage, _resultsRowIndex, 0, differenceLabel, STYLE_HEADER_2, CellValues.String);
            _resultsRowIndex = _resultsRowIndex + 2;
        }

        /// <summary>
        /// When no message differed, CreateResultsTable never created a results sheet, so a Results
        /// sheet with an explanatory line is created here instead. The unmatched sheet is added
        /// only in Field mode when some messages found no counterpart.
        /// </summary>
        private void FinalizeResults(MessageComparisonReportArgs args)
        {
            if (args.Statistics.DifferentMessageCount == 0)
            {
                CreateNoDifferencesFoundPage();
            }

            if (args.Statistics.TotalUnmatchedMessageCount > 0 && args.Configuration.CompareMessageBy == CompareMessageByType.Field)
            {
                CreateUnmatchedPage(args);
            }
        }

        /// <summary>
        /// The message is placed at row 4, just below the heading, and merged over columns 0–4 to
        /// span the five results columns.
        /// </summary>
        private void CreateNoDifferencesFoundPage()
        {
            CreateResultsPage(1);

            string noDifferenceFoundLabel = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportResultsEmpty");

            SpreadsheetUtil.UpdateValue(_document, _resultsPage, _resultsRowIndex, 0, noDifferenceFoundLabel, STYLE_VALUE, CellValues.String);
            SpreadsheetUtil.MergeCells(_resultsPage, _resultsRowIndex, 0, 4);
        }

        /// <summary>
        /// Writes the unmatched sheet, with each side's block shown only if its count is above
        /// zero. For example, 2 left IDs and 1 right ID put the title at row 0, the left heading at
        /// row 2 with IDs at rows 4–5, then a blank row, the right heading at row 7 and its ID at
        /// row 9.
        /// </summary>
        private void CreateUnmatchedPage(MessageComparisonReportArgs args)
        {
            Worksheet unmatchedPage = SpreadsheetUtil.CloneWorksheet(_document, PAGE_RESULTS_TEMPLATE, PAGE_UNMATCHED);
            int position = 0;

            string unmatchedMessageLabel = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportUnmatchedMessages");
            SpreadsheetUtil.UpdateValue(_document, unmatchedPage, position, 0, unmatchedMessageLabel, STYLE_HEADER_1, CellValues.String);
            position = position + 2;

            if (args.Statistics.UnmatchedMessageCount1 > 0)
            {
                string unmatchedTotalLabel = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportUnmatchedLeftMessageCount");

                string unmatchedTotalLabelText = string.Format(unmatchedTotalLabel, args.Statistics.UnmatchedMessageCount1.ToString());
                SpreadsheetUtil.UpdateValue(_document, unmatchedPage, position, 0, unmatchedTotalLabelText, STYLE_HEADER_2, CellValues.String);
                position = position + 2;

                if (args.Configuration.CompareMessageBy == CompareMessageByType.Field)
                {
                    foreach (string messageID in args.LeftUnmatchedMessageIdentifiers)
                    {
                        Row row = SpreadsheetUtil.CreateRow(unmatchedPage, (uint)position);
                        SpreadsheetUtil.CreateCell(_document, unmatchedPage, row, position, 0, messageID, STYLE_TEXT_NO_WRAP, CellValues.String);

                        position++;
                    }
                }
                // Leaves one blank row after the left block before any right block.
                position++;
            }

            if (args.Statistics.UnmatchedMessageCount2 > 0)
            {
                string unmatchedTotalLabel = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportUnmatchedRightMessageCount");

                string unmatchedTotalLabelText = string.Format(unmatchedTotalLabel, args.Statistics.UnmatchedMessageCount2.ToString());
                SpreadsheetUtil.UpdateValue(_document, unmatchedPage, position, 0, unmatchedTotalLabelText, STYLE_HEADER_2, CellValues.String);
                position = position + 2;

                if (args.Configuration.CompareMessageBy == CompareMessageByType.Field)
                {
                    foreach (string messageID in args.RightUnmatchedMessageIdentifiers)
                    {
                        Row row = SpreadsheetUtil.CreateRow(unmatchedPage, (uint)position);
                        SpreadsheetUtil.CreateCell(_document, unmatchedPage, row, position, 0, messageID, STYLE_TEXT_NO_WRAP, CellValues.String);

                        position++;
                    }
                }
            }
        }

        /// <summary>
        /// Turns a list into one "- value" line per item, each ending with a line break. For
        /// example, ["a.hl7", "b.hl7"] becomes "- a.hl7" and "- b.hl7" on separate lines. A null or
        /// empty sequence gives an empty string.
        /// </summary>
        private static string ToBulletPoints(IEnumerable<string> values)
        {
            if (values != null && values.Count() > 0)
            {
                StringBuilder builder = new StringBuilder(values.Count());

                foreach (string value in values)
                {
                    builder.AppendLine(string.Format("- {0}", value));
                }

                return builder.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Writes one setting row: the label merged over columns 0–2 and the value in column 3.
        /// </summary>
        private static void CreateSettingLine(SpreadsheetDocument document, Worksheet worksheet, int rowIndex, string label, string text)
        {
            SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, 0, label, STYLE_LABEL, CellValues.String);
            SpreadsheetUtil.MergeCells(worksheet, rowIndex, 0, 2);
            SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, 3, text, STYLE_VALUE, CellValues.String);
        }

        /// <summary>
        /// Any count above zero shows the yes text followed by the count. For example, 50 gives the
        /// yes text plus " (50)". Zero or a negative count gives only the no text.
        /// </summary>
        private static string GetMaximumDifferenceCountSettingValue(MessageComparisonConfiguration configuration)
        {
            bool isMaximumDifferenceSetting = configuration.MaximumDifferencesCount > 0;
            StringBuilder builder = new StringBuilder(BooleanUtil.ToYesNo(isMaximumDifferenceSetting));
            if (isMaximumDifferenceSetting)
            {
                builder.AppendFormat(" ({0})", configuration.MaximumDifferencesCount);
            }

            return builder.ToString();
        }

        #endregion Private Methods

        #region IDisposable Interface

        /// <summary>
        /// Disposes the document if one was ever created. This covers an exception thrown before
        /// FinalizeReport closes it.
        /// </summary>
        public void Dispose()
        {
            if (_document != null)
            {
                _document.Dispose();
            }
        }

        #endregion IDisposable Interface

        #region Constants

        /// <summary>
        /// Cell format indexes into the workbook's stylesheet. They are static and writable because
        /// CreateDocument's fallback sets most of them to 0.
        /// </summary>
        private static uint STYLE_HEADER_1 = 1U;
        private static uint STYLE_HEADER_2 = 2U;
        private static uint STYLE_LABEL = 3U;
        private static uint STYLE_VALUE = 4U;
        private static uint STYLE_COLUMN_A = 5U;
        private static uint STYLE_COLUMN_B = 6U;
        private static uint STYLE_COLUMN_C = 7U;
        private static uint STYLE_ALTERNATE_VALUE = 8U;
        private static uint STYLE_TEXT_NO_WRAP = 9U;
        /// <summary>
        /// Sheet names are used for lookup, cloning and deletion by name. A template workbook must
        /// contain sheets with these exact names.
        /// </summary>
        private static string PAGE_SUMMARY = "Summary";
        private static string PAGE_CONFIGURATION = "Configuration";
        private static string PAGE_RESULTS_TEMPLATE = "ResultsTemplate";
        private static string PAGE_RESULTS = "Results";
        private static string PAGE_UNMATCHED = "Unmatched";
        /// <summary>
        /// A fixed template workbook under the machine-wide common application data folder. If it
        /// is missing or cannot be copied, CreateDocument falls back to a blank workbook.
        /// </summary>
        private static string MESSAGE_COMPARISON_REPORT_TEMPLATE_PATH = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Caristix", "Common", "Report", "MessageComparison", "Template - Message Comparison Report.xlsx");

        #endregion Constants
    }
}

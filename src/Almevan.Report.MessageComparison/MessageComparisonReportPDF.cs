/*
 * Builds a PDF report of message comparison results with iTextSharp, writing it first to a
 * temporary file and then copying it to the final file with the summary pages moved to the front.
 * Callers must run InitializeReport, then CreateResultsTable once for each entry, then
 * FinalizeReport. InitializeReport opens the document and writes the results headings.
 * FinalizeReport adds the unmatched messages section and the summary, closes the document and
 * reorders its pages into args.ReportFilename. The document, the writer and the temporary file
 * name are held in fields shared by every step. Exceptions in these steps are passed to
 * HandleError and are not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;

using Almevan.Report.Util;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.UI.Resources;
using Almevan.Shared.Util;

using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Almevan.Report.MessageComparison
{
	/// <summary>
	/// Holds one report under construction; Dispose releases the document and the writer and
	/// deletes the temporary file if its name was set.
	/// </summary>
	public class MessageComparisonReportPDF : IDisposable
	{
		/// <summary>
		/// Receives all content; it writes to the temporary file through _pdfWriter.
		/// </summary>
		private Document _document;
		/// <summary>
		/// Its PageNumber is read in FinalizeReport to find where the summary pages start.
		/// </summary>
		private PdfWriter _pdfWriter;
		/// <summary>
		/// Path of the intermediate PDF; it is deleted after the final file is written, on error,
		/// and again in Dispose.
		/// </summary>
		private string _tempFileName;

		/// <summary>
		/// Private, so instances come only from InitializeReport, which opens the document before
		/// returning it.
		/// </summary>
		private MessageComparisonReportPDF()
		{
		}

		/// <summary>
		/// The args parameter is not read here; only document creation and the results headings
		/// happen at this point.
		/// </summary>
		public static MessageComparisonReportPDF InitializeReport(MessageComparisonReportArgs args)
		{
			var messageComparisonReportPDF = new MessageComparisonReportPDF();

			try
			{
				messageComparisonReportPDF.CreateDocument();
				messageComparisonReportPDF.InitializeResults();
			}
			catch (Exception ex)
			{
				// On failure the error is logged and the document closed, but the instance is
				// still returned, so callers cannot tell from the result whether it succeeded.
				messageComparisonReportPDF.HandleError(ex);
			}

			return messageComparisonReportPDF;
		}

		/// <summary>
		/// Appends one grid for a single compared message, with a header row and one row per
		/// difference, followed by a blank line.
		/// </summary>
		public void CreateResultsTable(MessageComparisonReportEntry comparisonReportEntry, CompareMessageByType compareMessageBy)
		{
			try
			{
				string messagePositionLabel = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportResultsMessagePosition");
				string messageIdentificationLabel = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportResultsIdentificationFields");

				string cellTypeHeader = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportResultsHeaderCellType");
				string cellPositionHeader = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportResultsHeaderCellPosition");
				string cellLeftValueHeader = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportResultsHeaderCellLeftValue");
				string cellRightValueHeader = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportResultsHeaderCellRightValue");
				string cellLineHeader = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportResultsHeaderCellLine");

				// Five relative column widths summing to 539: the narrow 49 columns are position
				// and line, the 147 columns are type, left value and right value.
				var resultsTable = new TableData(true)
				{
					RelativeWidths = new List<float> { 147, 49, 147, 147, 49 }
				};

				// By default the title formats the entry's Index into the position label, for
				// example index 7 shows as that label with 7 inserted.
				string tableTitle = string.Format(messagePositionLabel, comparisonReportEntry.Index);

				// When messages are matched by field and the entry has an identifier, the title
				// shows the message ID in place of the position.
				if (compareMessageBy == CompareMessageByType.Field && comparisonReportEntry.MessageIdentifier != null && comparisonReportEntry.MessageIdentifier.ContainsIdentifier)
				{
					tableTitle = string.Format(messageIdentificationLabel, comparisonReportEntry.MessageIdentifier.GetMessageID());
				}

				resultsTable.Description = tableTitle;

				// Constructed with true, as are the header rows of the other tables in this class,
				// unlike the data rows below.
				var headerRow = new TableDataRow(true);
				headerRow.AddTextCell(cellTypeHeader);
				headerRow.AddTextCell(cellPositionHeader);
				headerRow.AddTextCell(cellLeftValueHeader);
				headerRow.AddTextCell(cellRightValueHeader);
				headerRow.AddTextCell(cellLineHeader);

				resultsTable.AddRow(headerRow);

				foreach (var difference in comparisonReportEntry.Differences)
				{
					var row = new TableDataRow();
					row.AddTextCell(difference.Description);
					row.AddTextCell(difference.Position);
					row.AddTextCell(difference.Value1);
					row.AddTextCell(difference.Value2);
					row.AddTextCell(difference.Line);

					resultsTable.AddRow(row);
				}

				// PDFUtil.CreateGrid turns the TableData into a PDF element; the newline after it
				// separates consecutive tables.
				this._document.Add(PDFUtil.CreateGrid(resultsTable));
				this._document.Add(Chunk.Newline);
			}
			catch (Exception ex)
			{
				HandleError(ex);
			}
		}

		/// <summary>
		/// Writes the closing sections, closes the document, then writes the final file with the
		/// summary pages placed before the results pages.
		/// </summary>
		public void FinalizeReport(MessageComparisonReportArgs args)
		{
			PdfReader pdfReader = null;

			try
			{
				FinalizeResults(args);

				// CreateSummary begins with NewPage, so the summary starts one page after the
				// current one. Example: results end on page 3, so the summary starts at 4.
				int summaryStartPageNumber = this._pdfWriter.PageNumber + 1;

				CreateSummary(args);

				// Continuing the example, if the summary spans two pages this is 5, and the range
				// below becomes "4-5, 1-3".
				int summaryEndPageNumber = this._pdfWriter.PageNumber;

				// Closing flushes the document to the temporary file, which must be complete
				// before PdfReader reads it below.
				this._document.Close();

				// Pages order is changed so the Summary is the first page of the document
				string pageRange = string.Format("{0}-{1}, 1-{2}", summaryStartPageNumber, summaryEndPageNumber, summaryStartPageNumber - 1);

				// Reads back the temporary PDF that was just closed.
				using (pdfReader = new PdfReader(new RandomAccessFileOrArray(this._tempFileName), null))
				{
					// SelectPages keeps the listed pages in the given order, which is what moves
					// the summary to the front.
					pdfReader.SelectPages(pageRange);

					// PdfStamper copies the selected pages of the reader into a new file at
					// args.ReportFilename, replacing any file already there.
					using (var pdfStamper = new PdfStamper(pdfReader, new FileStream(args.ReportFilename, FileMode.Create)))
					{
						pdfStamper.Close();
					}
				}

				// Removed only after the stamper and reader are closed by their using blocks.
				File.Delete(this._tempFileName);
			}
			catch (Exception ex)
			{
				// Closes the reader explicitly if the failure happened after it was created, so
				// the temporary file is released before HandleError deletes it.
				if (pdfReader != null)
				{
					pdfReader.Close();
				}

				HandleError(ex);
			}
		}

		/// <summary>
		/// Creates the temporary file, attaches the writer and page event, sets metadata and opens
		/// the document; metadata and the page event are set before Open so they apply from the
		/// first page.
		/// </summary>
		private void CreateDocument()
		{
			this._document = new Document();
			// GetTempFileName creates an empty file; the FileStream below opens it with
			// FileMode.Create and truncates it.
			this._tempFileName = Path.GetTempFileName();
			this._pdfWriter = PdfWriter.GetInstance(this._document, new FileStream(this._tempFileName, FileMode.Create));
			// Attached before Open so the logo header is added on every page, including the first.
			this._pdfWriter.PageEvent = new CustomPageEvent();

			this._document.AddAuthor(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportPDFDocumentProperty_Author"));
			this._document.AddCreationDate();
			this._document.AddCreator(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportPDFDocumentProperty_Creator"));
			this._document.AddTitle(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportPDFDocumentProperty_Title"));

			this._document.Open();
		}

		/// <summary>
		/// Returns a one-column table whose only cell is the logo, aligned to the top right.
		/// </summary>
		private static iTextSharp.text.IElement PagesHeaderSection()
		{
			var headerTable = PDFUtil.CreateAlignmentTable(1);

			using (var imageStream = new MemoryStream())
			{
				// The logo image is saved as PNG into memory so its bytes can be passed to
				// PDFUtil.CreateImageCell.
				ResourceBranding.AlmevanLogo.Save(imageStream, ImageFormat.Png);

				var imageCell = PDFUtil.CreateImageCell(imageStream.ToArray());
				imageCell.HorizontalAlignment = Element.ALIGN_RIGHT;
				imageCell.VerticalAlignment = Element.ALIGN_TOP;

				headerTable.AddCell(imageCell);
			}

			return headerTable;
		}

		/// <summary>
		/// Writes the results title and the different messages subtitle; each later
		/// CreateResultsTable call appends under them.
		/// </summary>
		private void InitializeResults()
		{
			this._document.Add(Chunk.Newline);
			this._document.Add(PDFUtil.CreateTitle1(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportResults")));
			this._document.Add(PDFUtil.CreateTitle2(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportDifferentMessages")));
		}

		/// <summary>
		/// Closes the results section: a notice when no message differed, then counts of unmatched
		/// messages on each side.
		/// </summary>
		private void FinalizeResults(MessageComparisonReportArgs args)
		{
			// Shown only when DifferentMessageCount is zero.
			if (args.Statistics.DifferentMessageCount == 0)
			{
				// No messages changed
				this._document.Add(PDFUtil.CreateParagraph(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportResultsEmpty")));
			}

			// The unmatched messages subtitle appears only when at least one side has unmatched
			// messages.
			if (args.Statistics.UnmatchedMessageCount1 > 0 || args.Statistics.UnmatchedMessageCount2 > 0)
			{
				this._document.Add(PDFUtil.CreateTitle2(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportUnmatchedMessages")));

				if (args.Statistics.UnmatchedMessageCount1 > 0)
				{
					this._document.Add(PDFUtil.CreateParagraph(string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportUnmatchedLeftMessageCount"), args.Statistics.UnmatchedMessageCount1.ToString())));

					// Identifiers of the unmatched messages are listed only when matching is by
					// field; otherwise just the count is shown.
					if (args.Configuration.CompareMessageBy == CompareMessageByType.Field)
					{
						this._document.Add(PDFUtil.CreateList(args.LeftUnmatchedMessageIdentifiers));
					}

					// Separates the left side block from the right side block that may follow.
					this._document.Add(Chunk.Newline);
				}

				if (args.Statistics.UnmatchedMessageCount2 > 0)
				{
					this._document.Add(PDFUtil.CreateParagraph(string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportUnmatchedRightMessageCount"), args.Statistics.UnmatchedMessageCount2.ToString())));

					if (args.Configuration.CompareMessageBy == CompareMessageByType.Field)
					{
						this._document.Add(PDFUtil.CreateList(args.RightUnmatchedMessageIdentifiers));
					}
				}
			}
		}

		/// <summary>
		/// Writes the summary and configuration pages at the end of the document; FinalizeReport
		/// then moves them to the front.
		/// </summary>
		private void CreateSummary(MessageComparisonReportArgs args)
		{
			// Summary Header
			this._document.NewPage();
			// NewPage just above ensures the summary starts on its own page, which the page range
			// computed in FinalizeReport depends on.
			this._document.Add(PDFUtil.CreateTitle1(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportTitle")));

			// Summary Information
			this._document.Add(PDFUtil.CreateParagraph(
				ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportDateTime"),
				DateUtil.GetSystemFullDateTimeString(DateTime.Now)));

			// Formats as host name followed by the IP address in parentheses.
			string computerName = string.Format("{0} ({1})", NetworkUtil.GetHostName(), NetworkUtil.GetIpAddress());

			this._document.Add(PDFUtil.CreateParagraph(
				ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportComputerName"),
				computerName));

			// The comment line is omitted when the comment is null or empty.
			if (!string.IsNullOrEmpty(args.Comment))
			{
				this._document.Add(PDFUtil.CreateParagraph(
					ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportComment"),
					args.Comment));
			}

			// Limit Reached Warning
			if (args.LimitReachedArguments != null)
			{
				string warningLabel = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportWarningLabel");
				// Formats the current message and the message count into the warning text.
				string limitReachedWarningMessage = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportLimitReachedWarning"), args.LimitReachedArguments.CurrentMessage, args.LimitReachedArguments.MessageCount);

				this._document.Add(Chunk.Newline);
				this._document.Add(PDFUtil.CreateWarning(warningLabel, limitReachedWarningMessage));
			}

			// Statistics
			this._document.Add(Chunk.Newline);
			this._document.Add(PDFUtil.CreateTitle2(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportStatistics")));

			this._document.Add(PDFUtil.CreateParagraph(
				ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportMessageCount"),
				args.Statistics.MessageCount.ToString()));
			this._document.Add(PDFUtil.CreateParagraph(
				ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportChangedCount"),
				args.Statistics.DifferentMessageCount.ToString()));
			this._document.Add(PDFUtil.CreateParagraph(
				ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportIdenticalCount"),
				args.Statistics.IdenticalMessageCount.ToString()));
			this._document.Add(PDFUtil.CreateParagraph(
				ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportUnmatchedCount"),
				args.Statistics.TotalUnmatchedMessageCount.ToString()));

			// Compared Data Access
			this._document.Add(Chunk.Newline);
			this._document.Add(PDFUtil.CreateTitle2(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportMessagesSource")));

			// Each source is described either by its data access connection or, when that is null,
			// by its list of file names.
			if (args.ReferenceDataAccessConnection != null)
			{
				this._document.Add(PDFUtil.CreateDataAccessConnectionSection(
					ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportReferenceFiles"),
					args.ReferenceDataAccessConnection));
			}
			else
			{
				this._document.Add(CreateFilesSection(
					ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportReferenceFiles"),
					args.ReferenceFilenames));
			}

			if (args.ComparedDataAccessConnection != null)
			{
				this._document.Add(PDFUtil.CreateDataAccessConnectionSection(
					ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportComparedFiles"),
					args.ComparedDataAccessConnection));
			}
			else
			{
				this._document.Add(CreateFilesSection(
					ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportComparedFiles"),
					args.ComparedFilenames));
			}

			// Configuration
			this._document.Add(Chunk.Newline);
			this._document.Add(PDFUtil.CreateTitle1(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportConfigurationSummary")));

			// Message ID
			this._document.Add(PDFUtil.CreateTitle2(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportMessageID")));

			string compareMessageByFieldLabel = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportCompareMessageByField");
			string compareMessageByPositionLabel = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportCompareMessageByPosition");
			// Chooses the label for field or position matching from the configured
			// CompareMessageBy.
			string compareMessageBy = args.Configuration.CompareMessageBy == CompareMessageByType.Field ? compareMessageByFieldLabel : compareMessageByPositionLabel;

			this._document.Add(PDFUtil.CreateParagraph(
				ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportCompareMessageBy"),
				compareMessageBy));

			// The identification fields table is shown only for field matching when identification
			// fields are configured.
			if (args.Configuration.CompareMessageBy == CompareMessageByType.Field
				&& args.Configuration.MessageComparisonIdentification.ContainsField)
			{
				this._document.Add(
					CreateHL7MessageComparisonIdentificationTable(args.Configuration.MessageComparisonIdentification.Fields, args.SpecificationDefinition));
				this._document.Add(Chunk.Newline);
			}

			// Filters
			string excludeLabel = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportFilterTypeExclude");
			string includeLabel = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportFilterTypeInclude");
			// Any filter type other than Exclude is shown with the include label.
			string messageComparisonFilterTypeLabel = args.Configuration.MessageComparisonFilter.Type == HL7MessageComparisonFilterType.Exclude ? excludeLabel : includeLabel;

			this._document.Add(PDFUtil.CreateTitle2(string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportFilters"), messageComparisonFilterTypeLabel)));
			// When the filter has no fields, an empty filters paragraph is shown in place of the
			// table.
			if (args.Configuration.MessageComparisonFilter.ContainsField)
			{
				this._document.Add(
					CreateHL7MessageComparisonFilterTable(args.Configuration.MessageComparisonFilter.Fields, args.SpecificationDefinition));
			}
			else
			{
				this._document.Add(
					PDFUtil.CreateParagraph(
						ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportFiltersEmpty")));
			}

			// Settings
			this._document.Add(PDFUtil.CreateTitle2(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonConfigurationTitle")));

			this._document.Add(PDFUtil.CreateLine(
				ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonConfigurationLabelIgnoreEmptyFields"),
				BooleanUtil.ToYesNo(args.Configuration.IgnoreEmptyFields)));

			this._document.Add(PDFUtil.CreateLine(
				ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonConfigurationLabelCaseSensitiveComparison"),
				BooleanUtil.ToYesNo(args.Configuration.CaseSensitiveComparison)));

			this._document.Add(PDFUtil.CreateLine(
				ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonConfigurationLabelIgnoreWhiteSpace"),
				BooleanUtil.ToYesNo(args.Configuration.IgnoreWhiteSpace)));

			this._document.Add(PDFUtil.CreateLine(
				ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonConfigurationLabelConsiderIdAsNumeric"),
				BooleanUtil.ToYesNo(!args.Configuration.MessageComparisonIdentification.ConsiderIdAsNumeric)));

			// Maximum Difference Count
			this._document.Add(PDFUtil.CreateLine(
				ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonConfigurationLabelMaximumDifferencesCount"),
				GetMaximumDifferenceCountSettingValue(args.Configuration)));
		}

		/// <summary>
		/// Lays out a label in bold beside a list of values in a two-column table with relative
		/// widths 98 and 490.
		/// </summary>
		private static iTextSharp.text.IElement CreateFilesSection(string label, List<string> values)
		{
			var summary = PDFUtil.CreateAlignmentTable(new float[] { 98, 490 });

			var leftSummaryCell = PDFUtil.CreateAlignmentCell();
			leftSummaryCell.AddElement(PDFUtil.CreateBoldText(label));

			var rightSummaryCell = PDFUtil.CreateAlignmentCell();
			rightSummaryCell.AddElement(PDFUtil.CreateList(values));

			summary.AddCell(leftSummaryCell);
			summary.AddCell(rightSummaryCell);

			return summary;
		}

		/// <summary>
		/// Builds a four-column grid of filter entries, with field, component and subcomponent
		/// shown by the names SpecificationDefinitionUtil returns for the segment.
		/// </summary>
		private static iTextSharp.text.IElement CreateHL7MessageComparisonFilterTable(List<HL7MessageComparisonFilterEntry> filters, SpecificationDefinition specificationDefinition)
		{
			var table = new TableData(true);
			table.RelativeWidths = new List<float> { 49, 147, 147, 147 };

			var headerRow = new TableDataRow(true);
			headerRow.AddTextCell(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportHL7HeaderSegment"));
			headerRow.AddTextCell(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportHL7HeaderField"));
			headerRow.AddTextCell(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportHL7HeaderComponent"));
			headerRow.AddTextCell(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportHL7HeaderSubComponent"));
			table.AddRow(headerRow);

			foreach (var filter in filters)
			{
				var row = new TableDataRow();
				row.AddTextCell(filter.Segment);
				row.AddTextCell(SpecificationDefinitionUtil.GetFieldName(specificationDefinition, filter.Segment, filter.Field));
				row.AddTextCell(SpecificationDefinitionUtil.GetComponentName(specificationDefinition, filter.Segment, filter.Field, filter.Component));
				row.AddTextCell(SpecificationDefinitionUtil.GetSubComponentName(specificationDefinition, filter.Segment, filter.Field, filter.Component, filter.SubComponent));
				table.AddRow(row);
			}

			return PDFUtil.CreateGrid(table);
		}

		/// <summary>
		/// Uses the same layout and name lookups as the filter table, applied to the identification
		/// fields.
		/// </summary>
		private static iTextSharp.text.IElement CreateHL7MessageComparisonIdentificationTable(List<HL7MessageComparisonIdentificationField> identificationFields, SpecificationDefinition specificationDefinition)
		{
			var table = new TableData(true);
			table.RelativeWidths = new List<float> { 49, 147, 147, 147 };

			var headerRow = new TableDataRow(true);
			headerRow.AddTextCell(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportHL7HeaderSegment"));
			headerRow.AddTextCell(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportHL7HeaderField"));
			headerRow.AddTextCell(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportHL7HeaderComponent"));
			headerRow.AddTextCell(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportHL7HeaderSubComponent"));
			table.AddRow(headerRow);

			foreach (var field in identificationFields)
			{
				var row = new TableDataRow();
				row.AddTextCell(field.Segment);
				row.AddTextCell(SpecificationDefinitionUtil.GetFieldName(specificationDefinition, field.Segment, field.Field));
				row.AddTextCell(SpecificationDefinitionUtil.GetComponentName(specificationDefinition, field.Segment, field.Field, field.Component));
				row.AddTextCell(SpecificationDefinitionUtil.GetSubComponentName(specificationDefinition, field.Segment, field.Field, field.Component, field.SubComponent));
				table.AddRow(row);
			}

			return PDFUtil.CreateGrid(table);
		}

		/// <summary>
		/// Formats the maximum differences setting: a count of zero or less gives the "no" text
		/// alone, while 50 gives the "yes" text followed by " (50)".
		/// </summary>
		private static string GetMaximumDifferenceCountSettingValue(MessageComparisonConfiguration configuration)
		{
			bool enabled = configuration.MaximumDifferencesCount > 0;
			string enabledText = BooleanUtil.ToYesNo(enabled);

			var builder = new System.Text.StringBuilder(enabledText);

			if (enabled)
			{
				builder.AppendFormat(" ({0})", configuration.MaximumDifferencesCount);
			}

			return builder.ToString();
		}

		/// <summary>
		/// Logs the exception, closes the document if one exists and deletes the temporary file if
		/// its name was set; the exception is not rethrown.
		/// </summary>
		private void HandleError(Exception ex)
		{
			ErrorUtil.LogError(ex);

			if (this._document != null)
			{
				this._document.Close();
			}

			if (this._tempFileName != null)
			{
				File.Delete(this._tempFileName);
			}
		}

		#region IDisposable implementation

		/// <summary>
		/// Releases the document and the writer, then deletes the temporary file if its name was
		/// set; this runs even after FinalizeReport or HandleError has already deleted it.
		/// </summary>
		public void Dispose()
		{
			if (this._document != null)
			{
				this._document.Dispose();
			}

			if (this._pdfWriter != null)
			{
				this._pdfWriter.Dispose();
			}

			if (this._tempFileName != null)
			{
				File.Delete(this._tempFileName);
			}
		}

		#endregion

		/// <summary>
		/// Page event that puts the logo header at the top of each new page.
		/// </summary>
		private class CustomPageEvent : PdfPageEventHelper
		{
			public override void OnStartPage(PdfWriter writer, Document document)
			{
				base.OnStartPage(writer, document);
				// Added through the document itself at the start of each page, followed by a blank
				// line that sets the page content below the logo.
				document.Add(PagesHeaderSection());
				document.Add(Chunk.Newline);
			}
		}
	}
}

/*
 * Writes the sections of a de-identification summary PDF with iTextSharp: a title block,
 * statistics, the input and output file lists, and the generator and ID field configuration. Each
 * method appends tables to a Document passed by ref, so the caller sets the order of sections and
 * owns the document. Tables are built from lists of string rows whose first row is the header. The
 * header row gets a bold white Helvetica font and repeats on new pages, while the other rows use
 * the smaller body font. The two row builders turn a key and its generator into the three cells
 * the configuration tables expect.
 */
using System;
using System.Collections.Generic;

using iTextSharp.text;
using iTextSharp.text.pdf;

using Almevan.Report.DeIdentification.Resources;
using Almevan.Shared;
using Almevan.Shared.Table;
using Almevan.Shared.Util;

namespace Almevan.Report.DeIdentification
{
    /// <summary>
    /// Holds only static helpers. Every section method writes through the Document it receives, and
    /// the title method also writes a static field shared by the class.
    /// </summary>
    public class DeIdentificationReport : ReportBase
    {
        /// <summary>
        /// Point size of the bold header cells in every grid this file draws.
        /// </summary>
        private const int TableHeaderFontSize = 9;
        /// <summary>
        /// Point size of the body cells, one point below the header size.
        /// </summary>
        private const int TableBodyFontSize = 8;

        /// <summary>
        /// Gathers localized labels. It passes the title, the subtitle, the specification file
        /// label and the library document name to AddLogoAndTitleHeaderToDocument, which draws the
        /// heading.
        /// </summary>
        protected static void AddTitleAndMetaToDocument(string libraryDocumentName, ref Document document)
        {
            var title = ResourceUtil.GetResource(Resource.ResourceManager, ReportConstants.ResourceString_DeIdProcessSummaryTitle);
            var subTitle = ResourceUtil.GetResource(Resource.ResourceManager, ReportConstants.ResourceString_ProtectedHealthInformationTitle);
            var creationDate = string.Concat(ResourceUtil.GetResource(Resource.ResourceManager, ReportConstants.ResourceString_GenerateDate), " ", DateTime.Now.ToString(ReportConstants.DateTimeFormat));
            var computerName = string.Concat(ResourceUtil.GetResource(Resource.ResourceManager, ReportConstants.ResourceString_ComputerNameLabel), ": ", Environment.MachineName);
            var version = string.Concat(ResourceUtil.GetResource(Resource.ResourceManager, ReportConstants.ResourceString_SoftwareVersion), " ", VersionRetriever.GetVersion());
            var specificationFile = ResourceUtil.GetResource(Resource.ResourceManager, ReportConstants.ResourceString_DeIdentificationFileLabel);
            // Keeps the computer and version text in a static field, as "<computer label>:
            // <machine name> - <version label> <version>", rather than writing it here. Any later
            // reader of that field sees the values from the most recent call.
            _computerInformation = computerName + " - " + version;
            AddLogoAndTitleHeaderToDocument(title, subTitle, specificationFile, libraryDocumentName, ref document);
        }

        /// <summary>
        /// Writes a one-cell section heading and a two-column table with the message count and the
        /// distinct ID count. When statistics is not null, it also writes a grid built from it.
        /// </summary>
        protected static void AddStatisticsToDocument(int resultsCount, int distinctId, List<List<string>> statistics, ref Document document)
        {
            var generalHeader = new PdfPTable(1);
            generalHeader.AddMergedText(ResourceUtil.GetResource(Resource.ResourceManager, ReportConstants.ResourceString_StatisticsTitle), true, true);
            document.Add(generalHeader);

            // Uses two columns, with the localized label on the left and the value on the right,
            // both in the fonts passed by ref.
            var generalStats = new PdfPTable(2);

            var labelNumberOfMessages = ResourceUtil.GetResource(Resource.ResourceManager, ReportConstants.ResourceString_NumberOfMessagesLabel);
            var valueNumberOfMessages = resultsCount.ToString();
            generalStats.AddNameValuePair(labelNumberOfMessages, valueNumberOfMessages, ref cellFontNotBold, ref cellFontItalic);

            var labelDistinctId = ResourceUtil.GetResource(Resource.ResourceManager, ReportConstants.ResourceString_NumberOfDistinctIdLabel);
            var valueDistinctId = distinctId.ToString();
            generalStats.AddNameValuePair(labelDistinctId, valueDistinctId, ref cellFontNotBold, ref cellFontItalic);

            document.Add(generalStats);

            // The first row of statistics is read as the header and fixes the column count, so a
            // non-null list needs at least one row.
            if (statistics != null)
            {
                const int headerRowCount = 1;
                // HeaderRows = 1 makes iTextSharp repeat the first row at the top of each page the
                // table spans. WidthPercentage 98 is the share of the page width, in percent.
                PdfPTable tableStatistics = new PdfPTable(statistics[0].Count) { HeaderRows = headerRowCount, WidthPercentage = 98 };
                tableStatistics.HorizontalAlignment = Element.ALIGN_CENTER;

                foreach (var row in statistics)
                {
                    foreach (var cell in row)
                    {
                        // List<string> compares by reference, so IndexOf returns 0 only for the
                        // first row object, and only that row gets the header font. The lookup
                        // runs once per cell.
                        if (statistics.IndexOf(row) == 0)
                        {
                            tableStatistics.AddMergedText(cell, new Font(Font.HELVETICA, TableHeaderFontSize, Font.BOLD, new BaseColor(255, 255, 255)));
                        }
                        else
                        {
                            tableStatistics.AddMergedText(cell, new Font(Font.HELVETICA, TableBodyFontSize));
                        }
                    }
                }

                document.Add(tableStatistics);
            }
        }

        /// <summary>
        /// Writes the file structure heading and optional name/value rows for the persistence mode
        /// and the source SQL query. It then writes a table of input files and a table of
        /// de-identified output files.
        /// </summary>
        protected static void AddFileSummaryToDocument(string splitResultsOptions, DataAccessConnection initialDataAccessConnection, List<string> initialFiles, List<string> resultsFiles, ref Document document)
        {
            var generalHeader = new PdfPTable(1);
            generalHeader.AddMergedText(ResourceUtil.GetResource(Resource.ResourceManager, ReportConstants.ResourceString_FileStructureTitle), true, true);
            document.Add(generalHeader);

            var generalStats = new PdfPTable(2);

            // The persistence mode row is left out when the text is null or empty, and the SQL row
            // when there is no connection, so the two-column table may end up with no rows.
            if (!string.IsNullOrEmpty(splitResultsOptions))
            {
                var labelResultsPersistenceMode = ResourceUtil.GetResource(Resource.ResourceManager, ReportConstants.ResourceString_ResultsPersistenceModeLabel);
                var valueResultsPersistenceMode = splitResultsOptions;
                generalStats.AddNameValuePair(labelResultsPersistenceMode, valueResultsPersistenceMode, ref cellFontNotBold, ref cellFontItalic);
            }

            if (initialDataAccessConnection != null)
            {
                var labelInitialSQLConn = ResourceUtil.GetResource(Resource.ResourceManager, ReportConstants.ResourceString_SQLQuery);
                var valueInitialSQLConn = initialDataAccessConnection.SQLQuery;
                generalStats.AddNameValuePair(labelInitialSQLConn, valueInitialSQLConn, ref cellFontNotBold, ref cellFontItalic);
            }        

            document.Add(generalStats);

            document.Add(new Phrase(ResourceUtil.GetResource(Resource.ResourceManager, ReportConstants.ResourceString_InitialFilesLabel), cellFontItalicSmall));
            document.Add(new Phrase(" ", cellFontItalicSmall));
            // Each row is a one-cell list, and the first holds the localized file path header.
            // initialFiles is enumerated directly, so it must not be null.
            List<List<string>> initialFilesList = new List<List<string>>();
            var headers = new List<string>();
            headers.Add(ResourceUtil.GetResource(Resource.ResourceManager, ReportConstants.ResourceString_FilePath));
            initialFilesList.Add(headers);
            foreach (var filename in initialFiles)
            {
                var item = new List<string>();
                item.Add(filename);
                initialFilesList.Add(item);
            }
            document.Add(new Paragraph(" "));

            // A count of 1 means the list holds only the header row and no files. In that case no
            // table is drawn, and only the label and spacing remain.
            if (initialFilesList.Count > 1)
            {
                // The column count comes from the header row, which has one cell, so this is a
                // one-column table.
                PdfPTable tableInitialFiles = new PdfPTable(initialFilesList[0].Count) { HeaderRows = 1 };
                tableInitialFiles.HorizontalAlignment = Element.ALIGN_CENTER;
                tableInitialFiles.WidthPercentage = 98;
                foreach (var row in initialFilesList)
                {
                    foreach (var cell in row)
                    {
                        if (initialFilesList.IndexOf(row) == 0)
                        {
                            tableInitialFiles.AddMergedText(cell, new Font(Font.HELVETICA, TableHeaderFontSize, Font.BOLD, new BaseColor(255, 255, 255)));
                        }
                        else
                        {
                            tableInitialFiles.AddMergedText(cell, new Font(Font.HELVETICA, TableBodyFontSize));
                        }
                    }
                }

                document.Add(tableInitialFiles);
            }

            document.Add(new Phrase(ResourceUtil.GetResource(Resource.ResourceManager, ReportConstants.ResourceString_DeIDFilesLabel), cellFontItalicSmall));
            document.Add(new Phrase(" ", cellFontItalicSmall));
            List<List<string>> resultFilesList = new List<List<string>>();
            // The same header list object heads both file tables. IndexOf still finds it at
            // position 0 in each list, so header styling works in both.
            resultFilesList.Add(headers);
            foreach (var filename in resultsFiles)
            {
                var item = new List<string>();
                item.Add(filename);
                resultFilesList.Add(item);
            }

            document.Add(new Paragraph(" "));
            // The table is drawn only when resultsFiles added at least one row beyond the header.
            if (resultFilesList.Count > 1)
            {
                PdfPTable tableResultFiles = new PdfPTable(resultFilesList[0].Count) { HeaderRows = 1 };
                tableResultFiles.HorizontalAlignment = Element.ALIGN_CENTER;
                tableResultFiles.WidthPercentage = 98;

                foreach (var row in resultFilesList)
                {
                    foreach (var cell in row)
                    {
                        if (resultFilesList.IndexOf(row) == 0)
                        {
                            tableResultFiles.AddMergedText(cell, new Font(Font.HELVETICA, TableHeaderFontSize, Font.BOLD, new BaseColor(255, 255, 255)));
                        }
                        else
                        {
                            tableResultFiles.AddMergedText(cell, new Font(Font.HELVETICA, TableBodyFontSize));
                        }
                    }
                }

                document.Add(tableResultFiles);
            }
        }

        /// <summary>
        /// Writes the configuration heading, then three titled sections: generators per data type,
        /// generators per field, and the list of ID fields. Each section's title and description
        /// are always written, but its table appears only when its list has entries.
        /// </summary>
        protected static void AddConfigurationSummaryToDocument(string deIdentificationFilename, string hl7FieldsHeader, List<string> fieldIDs, List<KeyValuePair<string, Shared.Generator>> dataTypeGenerators, List<KeyValuePair<string, Shared.Generator>> fieldsGenerators, TableLibrary tableLibrary, ref iTextSharp.text.Document document)
        {
            var generalHeader = new PdfPTable(1);
            generalHeader.AddMergedText(ResourceUtil.GetResource(Resource.ResourceManager, ReportConstants.ResourceString_DeIdConfigurationSummaryTitle), true, true);
            document.Add(generalHeader);

            string title = ResourceUtil.GetResource(Resource.ResourceManager, ReportConstants.ResourceString_DeIdentificationFieldsSection_Title);
            string description = ResourceUtil.GetResource(Resource.ResourceManager, ReportConstants.ResourceString_DeIdentificationFieldsSection_Description);

            AddHeaderToDocument(title, description, ref document);

            // The table has three columns: the caller's field header, the preprocessor label and
            // the generator settings. Every row built below must match that count.
            List<List<string>> deIdentificationDataTypeGeneratorList = new List<List<string>>();
            var dataTypeHeaders = new List<string>();
            dataTypeHeaders.Add(hl7FieldsHeader);
            dataTypeHeaders.Add(ResourceUtil.GetResource(Resource.ResourceManager, ReportConstants.ResourceString_PreprocessorValue));
            dataTypeHeaders.Add(ResourceUtil.GetResource(Resource.ResourceManager, ReportConstants.ResourceString_GeneratorHeader_GeneratorSettings));
            deIdentificationDataTypeGeneratorList.Add(dataTypeHeaders);

            foreach (var itr in dataTypeGenerators)
            {
                deIdentificationDataTypeGeneratorList.Add(GetDeIdentificationDataTypeRow(itr, tableLibrary));
            }

            // AddTableToDocument receives the rows and the prepared table and puts the table into
            // the document.
            if (deIdentificationDataTypeGeneratorList.Count > 1)
            {
                const int headerRowCount = 1;
                PdfPTable tableDeIdentification = new PdfPTable(deIdentificationDataTypeGeneratorList[0].Count) { HeaderRows = headerRowCount, WidthPercentage = 98 };
                tableDeIdentification.HorizontalAlignment = Element.ALIGN_CENTER;
                AddTableToDocument(ref document, deIdentificationDataTypeGeneratorList, tableDeIdentification);
            }

            title = ResourceUtil.GetResource(Resource.ResourceManager, ReportConstants.ResourceString_DeIdentificationFieldsSection_Title);
            description = ResourceUtil.GetResource(Resource.ResourceManager, ReportConstants.ResourceString_DeIdentificationFieldsSection_Description);
            AddHeaderToDocument(title, description, ref document);

            List<List<string>> deIdentificationGeneratorList = new List<List<string>>();

            var fieldHeaders = new List<string>();
            fieldHeaders.Add(ResourceUtil.GetResource(Resource.ResourceManager, ReportConstants.ResourceString_HL7FieldSourceField));
            fieldHeaders.Add(ResourceUtil.GetResource(Resource.ResourceManager, ReportConstants.ResourceString_PreprocessorValue));
            fieldHeaders.Add(ResourceUtil.GetResource(Resource.ResourceManager, ReportConstants.ResourceString_GeneratorHeader_GeneratorSettings));
            deIdentificationGeneratorList.Add(fieldHeaders);

            foreach (var itr in fieldsGenerators)
            {
                deIdentificationGeneratorList.Add(GetDeIdentificationFieldsRow(itr, tableLibrary));
            }

            if (deIdentificationGeneratorList.Count > 1)
            {
                const int headerRowCount = 1;
                PdfPTable tableDeIdentification = new PdfPTable(deIdentificationGeneratorList[0].Count) { HeaderRows = headerRowCount, WidthPercentage = 98 };
                tableDeIdentification.HorizontalAlignment = Element.ALIGN_CENTER;
                // A blank paragraph separates this table from the heading above it. The data type
                // table has no such spacer.
                document.Add(new Paragraph(" "));
                AddTableToDocument(ref document, deIdentificationGeneratorList, tableDeIdentification);
            }

            title = ResourceUtil.GetResource(Resource.ResourceManager, ReportConstants.ResourceString_IDGridTitle);
            description = ResourceUtil.GetResource(Resource.ResourceManager, ReportConstants.ResourceString_IDGridDescription);
            AddHeaderToDocument(title, description, ref document);

            // Builds a single-column grid of field IDs under the caller's field header.
            List<List<string>> deIdentificationIdList = new List<List<string>>();
            var idHeaders = new List<string>();
            idHeaders.Add(hl7FieldsHeader);
            deIdentificationIdList.Add(idHeaders);

            foreach (var itr in fieldIDs)
            {
                var item = new List<string>();
                item.Add(itr);
                deIdentificationIdList.Add(item);
            }

            if (deIdentificationIdList.Count > 1)
            {
                PdfPTable tableId = new PdfPTable(deIdentificationIdList[0].Count) { HeaderRows = 1 };
                tableId.HorizontalAlignment = Element.ALIGN_CENTER;
                tableId.WidthPercentage = 98;
                document.Add(new Paragraph(" "));

                foreach (var row in deIdentificationIdList)
                {
                    foreach (var cell in row)
                    {
                        if (deIdentificationIdList.IndexOf(row) == 0)
                        {
                            tableId.AddMergedText(cell, new Font(Font.HELVETICA, TableHeaderFontSize, Font.BOLD, new BaseColor(255, 255, 255)));
                        }
                        else
                        {
                            tableId.AddMergedText(cell, new Font(Font.HELVETICA, TableBodyFontSize));
                        }
                    }
                }

                document.Add(tableId);
            }
        }

        /// <summary>
        /// Builds one row starting with the key. When the generator or its fingerprint is null, the
        /// row gets the localized keep-original label and an empty settings cell. Otherwise it gets
        /// the preprocessor type name followed by the settings strings the fingerprint reports.
        /// </summary>
        private static List<string> GetDeIdentificationFieldsRow(KeyValuePair<string, Shared.Generator> itr, TableLibrary tableLibrary)
        {
            var item = new List<string>();
            item.Add(itr.Key);
            // The null-conditional also covers a null generator, so both null cases take the
            // keep-original branch.
            var fingerprint = itr.Value?.PreprocessorFingerprint;
            if (fingerprint == null)
            {
                item.Add(ResourceUtil.GetResource(Resource.ResourceManager, ReportConstants.ResourceString_KeepOriginal));
                item.Add(string.Empty);
            }
            else
            {
                item.Add(fingerprint.PreprocessorType.ToString());
                // The table has three columns, one per header, so this call is expected to add one
                // cell for the settings column.
                item.AddRange(fingerprint.GetGeneratorSettingsForReport(tableLibrary));
            }

            return item;
        }

        /// <summary>
        /// Builds a data type row the same way GetDeIdentificationFieldsRow builds a field row: the
        /// key, then either keep-original with an empty cell, or the preprocessor type and the
        /// fingerprint settings.
        /// </summary>
        private static List<string> GetDeIdentificationDataTypeRow(KeyValuePair<string, Shared.Generator> itr, TableLibrary tableLibrary)
        {
            var item = new List<string>();
            item.Add(itr.Key);
            var fingerprint = itr.Value?.PreprocessorFingerprint;
            if (fingerprint == null)
            {
                item.Add(ResourceUtil.GetResource(Resource.ResourceManager, ReportConstants.ResourceString_KeepOriginal));
                item.Add(string.Empty);
            }
            else
            {
                item.Add(fingerprint.PreprocessorType.ToString());
                item.AddRange(fingerprint.GetGeneratorSettingsForReport(tableLibrary));
            }

            return item;
        }
    }
}

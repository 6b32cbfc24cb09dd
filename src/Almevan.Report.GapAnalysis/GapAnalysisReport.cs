/*
 * Builds a gap analysis workbook that compares two HL7 specification definitions side by side.
 * CreateReport copies a template workbook to the target path, or creates a blank workbook with
 * default styles if that fails. It then fills a summary sheet, a pick list sheet of named ranges,
 * and one sheet each for trigger events, segments, fields and tables. Each comparison sheet has a
 * header method that sizes, merges and labels a left and a right column block, and an entries
 * method that writes one row per kept entry using the same column arithmetic. All state is static,
 * and each report resets it before any sheet is written.
 */
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Util;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Almevan.Report.GapAnalysis.Resources;
using Almevan.Report.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.Comparison;


namespace Almevan.Report.GapAnalysis
{
    /// <summary>
    /// Every member is static. The fields below hold per-report settings that CreateReport rewrites
    /// before writing, through InitializeStaticValues or its fallback branch.
    /// </summary>
    public class GapAnalysisReport
    {
        /// <summary>
        /// Style ids passed to UpdateValue and CreateCell as each cell's styleId. They refer to
        /// formats expected in the template workbook. InitializeStaticValues sets them back to
        /// these same numbers because the fallback branch of CreateReport overwrites them with 0.
        /// </summary>
        private static uint HEADER1_STYLE = 8;
        private static uint NORMAL_STYLE = 7;
        private static uint HEADER_A_STYLE = 6;
        private static uint HEADER_B_STYLE = 5;
        private static uint HEADER_C_STYLE = 4;
        /// <summary>
        /// CreateCell chooses among the three value styles for each cell: different takes
        /// precedence over same, and same over ignored.
        /// </summary>
        private static uint SAME_VALUE_STYLE = 1;
        private static uint DIFFERENT_VALUE_STYLE = 2;
        private static uint IGNORED_VALUE_STYLE = 3;
        /// <summary>
        /// Used only for the source file lines listed under each profile on the summary sheet.
        /// </summary>
        private static uint SMALL_ITALIC_STYLE = 9;

        /// <summary>
        /// Style of the specification name written in row 0 of each comparison sheet and merged
        /// across its block.
        /// </summary>
        private static uint ARIAL_16_CENTER = 12;

        /// <summary>
        /// Sheet names that the page builders look up. InitializeStaticValues sets them from
        /// localized resources; when the template cannot be used, they get fixed English names, and
        /// those same names are passed to CreateSpreadsheet so the lookups still find their sheets.
        /// </summary>
        private static string PAGE_SUMMARY;
        private static string PAGE_TRIGGER_EVENT;
        private static string PAGE_SEGMENT;
        private static string PAGE_FIELD;
        private static string PAGE_TABLE;
        /// <summary>
        /// Built in InitializeStaticValues. CreateReport copies this file over the target path
        /// before editing it.
        /// </summary>
        private static string GAP_ANALYSIS_REPORT_TEMPLATE_PATH;
        /// <summary>
        /// Keys matched against the caller's column selection sets with HashSet.Contains; they
        /// decide which optional columns the trigger event sheet shows, so the selection must
        /// contain these exact keys.
        /// </summary>
        private static string COLUMNS_TRIGGER_EVENT_TRIGGER_EVENT = "TriggerEvent";
        private static string COLUMNS_TRIGGER_EVENT_EVENT_DESC = "EventDesc";

        /// <summary>
        /// Optional segment columns; each one shown widens both blocks of the segment sheet by one
        /// column.
        /// </summary>
        private static string COLUMNS_SEGMENT_POSITION = "Position";
        private static string COLUMNS_SEGMENT_USAGE = "Usage";
        private static string COLUMNS_SEGMENT_MAX = "Max";

        /// <summary>
        /// Optional field columns, laid out in this order after Position and Name on each side of
        /// the field sheet.
        /// </summary>
        private static string COLUMNS_FIELD_USAGE = "Usage";
        private static string COLUMNS_FIELD_MAX = "Max";
        private static string COLUMNS_FIELD_LENGTH = "Length";
        private static string COLUMNS_FIELD_DATA_TYPE = "DataType";
        private static string COLUMNS_FIELD_TABLE = "Table";

        /// <summary>
        /// Optional table columns; the Value column is always shown and so has no key here.
        /// </summary>
        private static string COLUMNS_TABLE_DESCRIPTION = "Description";
        private static string COLUMNS_TABLE_COMMENT = "Comment";

        /// <summary>
        /// Maps each combo-box custom column that has possible values to the defined name of its
        /// pick list range. CreatePickListSheet fills it and the segment, field and table entry
        /// methods read it. InitializeStaticValues sets it to null so the getter below builds an
        /// empty map for the next report.
        /// </summary>
        private static Dictionary<CustomColumn, string> _comboBoxCustomColumnPickListIds;
        /// <summary>
        /// Creates the map lazily, so readers never see null: when CreatePickListSheet added
        /// nothing, ContainsKey just returns false. The keys are CustomColumn objects, so a column
        /// from the template grids must compare equal to the one in VisibleCustomColumns for its
        /// pick list to be attached.
        /// </summary>
        private static Dictionary<CustomColumn, string> ComboBoxCustomColumnPickListIds
        {
            get
            {
                if (_comboBoxCustomColumnPickListIds == null)
                {
                    _comboBoxCustomColumnPickListIds = new Dictionary<CustomColumn, string>();
                }

                return _comboBoxCustomColumnPickListIds;

            }
        }

        /// <summary>
        /// Entry point. The try block prepares the workbook from the template; any exception there,
        /// such as a missing template or a failed copy or open, switches to a workbook built from
        /// scratch. The six page builders then run in a fixed order on the same open document,
        /// which is closed at the end.
        /// </summary>
        public static void CreateReport(CreateReportArgs args)
        {
            // Each branch assigns this. The catch branch always does, so the page builders get a
            // document unless CreateSpreadsheet itself throws.
            SpreadsheetDocument spreadsheetDocument = null;

            try
            {
                // Runs first because the copy below needs the template path, and because a
                // previous run that fell back may have left the style ids at 0.
                InitializeStaticValues();

                // Overwrites any existing file at the target path with the template; the report is
                // then edited in place in that copy.
                FileUtil.Copy(GAP_ANALYSIS_REPORT_TEMPLATE_PATH, args.FilePath, true);

                spreadsheetDocument = SpreadsheetUtil.OpenSpreadsheet(args.FilePath);
                // The template's sheet named Template is not part of the output. The sheets that
                // remain must carry the names in the PAGE_ fields, since the page builders look
                // them up by name.
                SpreadsheetUtil.DeleteWorksheet(spreadsheetDocument, "Template");
            }
            catch
            {
                // Fallback when the template cannot be used: fixed English sheet names replace the
                // localized ones so they match the sheets created below.
                PAGE_SUMMARY = "Summary";
                PAGE_TRIGGER_EVENT = "Trigger Event";
                PAGE_SEGMENT = "Segment";
                PAGE_FIELD = "Field";
                PAGE_TABLE = "Table";

                // Style ids drop to 0 because a workbook built from scratch has none of the
                // template's formats. As a result, the same, different and ignored value styles
                // cannot be told apart in the output.
                HEADER1_STYLE = 0;
                NORMAL_STYLE = 0;

                HEADER_A_STYLE = 0;
                HEADER_B_STYLE = 0;
                HEADER_C_STYLE = 0;

                SAME_VALUE_STYLE = 0;
                DIFFERENT_VALUE_STYLE = 0;
                IGNORED_VALUE_STYLE = 0;

                // Creates the five report sheets by name. The pick list sheet is not among them;
                // CreatePickListSheet adds it later.
                spreadsheetDocument = SpreadsheetUtil.CreateSpreadsheet(args.FilePath, new string[] { PAGE_SUMMARY, PAGE_TRIGGER_EVENT, PAGE_SEGMENT, PAGE_FIELD, PAGE_TABLE });
            }

            // The summary counts come from the first differences object only and count all its
            // entries, not only the filtered ones.
            CreateSummaryPage(spreadsheetDocument, args.LeftSpecificationName, args.RightSpecificationName, args.ReferenceSpecificationDefinition, args.QuerySpecificationDefinition, args.GapAnalysisDifferences1);
            // Must run before the segment, field and table pages: it fills
            // ComboBoxCustomColumnPickListIds and defines the named ranges that their data
            // validations refer to.
            CreatePickListSheet(spreadsheetDocument, args.ReferenceSpecificationDefinition, args.QuerySpecificationDefinition);
            // Each page gets both differences objects. Entry i of the first goes on the left and
            // entry i of the second on the right of the same row. A filter set holds the entry
            // indexes to keep, or is null to keep all.
            CreateTriggerEventPage(spreadsheetDocument, args.GapAnalysisDifferences1, args.GapAnalysisDifferences2, args.ColumnSelection.TriggerEventColumns, args.FilteredTriggerEventEntryIndexes, args.LeftSpecificationName, args.RightSpecificationName);
            CreateSegmentPage(spreadsheetDocument, args.GapAnalysisDifferences1, args.GapAnalysisDifferences2, args.ColumnSelection.SegmentColumns, args.FilteredSegmentEntryIndexes, args.LeftSpecificationName, args.RightSpecificationName);
            CreateFieldPage(spreadsheetDocument, args.GapAnalysisDifferences1, args.GapAnalysisDifferences2, args.CompareFieldByPosition, args.IncludeDataColumn, args.ColumnSelection.FieldColumns, args.FilteredFieldEntryIndexes, args.LeftSpecificationName, args.RightSpecificationName);
            CreateTablePage(spreadsheetDocument, args.GapAnalysisDifferences1, args.GapAnalysisDifferences2, args.ColumnSelection.TableColumns, args.FilteredTableEntryIndexes, args.LeftSpecificationName, args.RightSpecificationName);

            // Closes the package once every sheet has been written and saved.
            spreadsheetDocument.Close();
        }

        /// <summary>
        /// Sets every per-report static back to its starting value. The style ids must be reset
        /// because CreateReport's fallback sets them to 0 and they are static; without this, a
        /// later run with a working template would still write unstyled cells.
        /// </summary>
        private static void InitializeStaticValues()
        {
            // Clearing the map makes the lazy getter start fresh, so pick list names from an
            // earlier report, whose columns do not exist in this workbook, are never attached.
            _comboBoxCustomColumnPickListIds = null;

            // These localized names must match the sheet names inside the template, since the page
            // builders look sheets up by these strings.
            PAGE_SUMMARY = ResourceUtil.GetResource(Resource.ResourceManager, "lblPageSummary");
            PAGE_TRIGGER_EVENT = ResourceUtil.GetResource(Resource.ResourceManager, "lblPageTriggerEvent");
            PAGE_SEGMENT = ResourceUtil.GetResource(Resource.ResourceManager, "lblPageSegment");
            PAGE_FIELD = ResourceUtil.GetResource(Resource.ResourceManager, "lblPageField");
            PAGE_TABLE = ResourceUtil.GetResource(Resource.ResourceManager, "lblPageTable");

            // The template is read from a fixed path under the machine-wide common application
            // data folder, not from beside the output file.
            GAP_ANALYSIS_REPORT_TEMPLATE_PATH = string.Format(@"{0}\Caristix\Common\Report\GapAnalysis\Template - Gap Analysis Report.xlsx", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));

            HEADER1_STYLE = 8;
            NORMAL_STYLE = 7;
            HEADER_A_STYLE = 6;
            HEADER_B_STYLE = 5;
            HEADER_C_STYLE = 4;
            SAME_VALUE_STYLE = 1;
            DIFFERENT_VALUE_STYLE = 2;
            IGNORED_VALUE_STYLE = 3;
        }

        /// <summary>
        /// Writes one column of text lines down the summary sheet. rowIndex advances by 1 within a
        /// block and by 2 between blocks, which leaves a blank row. The reference block pairs
        /// leftSpecificationName with referenceSpecification, and the queried block pairs
        /// rightSpecificationName with comparedSpecification; each lists its reverse-engineering
        /// source files in italics. The closing four lines are format strings filled with the entry
        /// counts of the trigger event, segment, field and table comparison models.
        /// </summary>
        private static void CreateSummaryPage(SpreadsheetDocument document, string leftSpecificationName, string rightSpecificationName, SpecificationDefinition referenceSpecification, SpecificationDefinition comparedSpecification, GapAnalysisDifferences gapAnalysisDifferences)
        {
            Worksheet worksheet = document.GetWorksheet(PAGE_SUMMARY);

            string lblReportTitle = ResourceUtil.GetResource(Resource.ResourceManager, "lblReportTitle");
            string lblGeneratedDate = ResourceUtil.GetResource(Resource.ResourceManager, "lblGeneratedDate");
            string lblReferenceProfile = ResourceUtil.GetResource(Resource.ResourceManager, "lblReferenceProfile");
            string lblQueriedProfile = ResourceUtil.GetResource(Resource.ResourceManager, "lblQueriedProfile");
            string lblTriggerEventDifferences = ResourceUtil.GetResource(Resource.ResourceManager, "lblTriggerEventDifferences");
            string lblSegmentDifferences = ResourceUtil.GetResource(Resource.ResourceManager, "lblSegmentDifferences");
            string lblFieldDifferences = ResourceUtil.GetResource(Resource.ResourceManager, "lblFieldDifferences");
            string lblTableDifferences = ResourceUtil.GetResource(Resource.ResourceManager, "lblTableDifferences");

            // Writing starts at row 2; rows 0 and 1 of the summary sheet are not written here.
            int rowIndex = 2;

            document.UpdateValue(worksheet, rowIndex, 0, lblReportTitle, HEADER1_STYLE, CellValues.String);

            rowIndex += 2;
            // The resource string is a format with one placeholder, filled with the current local
            // time as DateUtil renders it.
            document.UpdateValue(worksheet, rowIndex, 0, string.Format(lblGeneratedDate, DateUtil.GetSystemFullDateTimeString(DateTime.Now)), NORMAL_STYLE, CellValues.String);

            rowIndex += 2;
            document.UpdateValue(worksheet, rowIndex, 0, string.Format(lblReferenceProfile, leftSpecificationName), NORMAL_STYLE, CellValues.String);
            rowIndex++;
            // These two labels are fixed English text rather than resources, unlike the profile
            // labels around them.
            document.UpdateValue(worksheet, rowIndex, 0, string.Format("HL7 version: {0}", referenceSpecification.HL7Version), NORMAL_STYLE, CellValues.String);
            rowIndex++;
            document.UpdateValue(worksheet, rowIndex, 0, string.Format("Document version: {0}", referenceSpecification.Version), NORMAL_STYLE, CellValues.String);
            // Each source file adds a row and pushes everything below it down. With no files, the
            // queried profile label lands on row 10; with two files, they take rows 9 and 10 and
            // the label moves to row 12.
            foreach (OpenSaveEntry file in referenceSpecification.ReverseEngineeringSourceFiles)
            {
                rowIndex++;
                document.UpdateValue(worksheet, rowIndex, 0, string.Format(" - {0}", file.DisplayFullName), SMALL_ITALIC_STYLE, CellValues.String);
            }

            rowIndex += 2;
            document.UpdateValue(worksheet, rowIndex, 0, string.Format(lblQueriedProfile, rightSpecificationName), NORMAL_STYLE, CellValues.String);
            rowIndex++;
            document.UpdateValue(worksheet, rowIndex, 0, string.Format("HL7 version: {0}", comparedSpecification.HL7Version), NORMAL_STYLE, CellValues.String);
            rowIndex++;
            document.UpdateValue(worksheet, rowIndex, 0, string.Format("Document version: {0}", comparedSpecification.Version), NORMAL_STYLE, CellValues.String);
            foreach (OpenSaveEntry file in comparedSpecification.ReverseEngineeringSourceFiles)
            {
                rowIndex++;
                document.UpdateValue(worksheet, rowIndex, 0, string.Format(" - {0}", file.DisplayFullName), SMALL_ITALIC_STYLE, CellValues.String);
            }

            rowIndex += 2;
            // Counts all entries of each comparison model, not just the rows kept by the caller's
            // filters, so a count can exceed the number of rows on the matching sheet.
            document.UpdateValue(worksheet, rowIndex, 0, string.Format(lblTriggerEventDifferences, gapAnalysisDifferences.TriggerEventComparisonsModel.TriggerEventComparisonEntries.Count), NORMAL_STYLE, CellValues.String);

            rowIndex += 2;
            document.UpdateValue(worksheet, rowIndex, 0, string.Format(lblSegmentDifferences, gapAnalysisDifferences.SegmentComparisonsModel.SegmentComparisonEntries.Count), NORMAL_STYLE, CellValues.String);

            rowIndex += 2;
            document.UpdateValue(worksheet, rowIndex, 0, string.Format(lblFieldDifferences, gapAnalysisDifferences.FieldComparisonsModel.FieldComparisonEntries.Count), NORMAL_STYLE, CellValues.String);

            rowIndex += 2;
            document.UpdateValue(worksheet, rowIndex, 0, string.Format(lblTableDifferences, gapAnalysisDifferences.TableComparisonsModel.TableComparisonEntries.Count), NORMAL_STYLE, CellValues.String);

            // Saves the sheet's XML to its part; every page builder ends the same way.
            worksheet.Save();
        }

        /// <summary>
        /// Adds a sheet named CustomColumnPickList with one column of allowed values per pick list,
        /// and replaces the workbook's defined names with one named range per column. Column 1
        /// always holds every UsageType value under the name PossibleValuesUsageType. Custom
        /// combo-box columns get further columns only when both specifications use the same custom
        /// template id and that template is found; otherwise the map of custom pick lists stays
        /// empty.
        /// </summary>
        private static void CreatePickListSheet(SpreadsheetDocument document, SpecificationDefinition referenceSpecification, SpecificationDefinition comparedSpecification)
        {
            // Create worksheet
            string spacePickListPageName = "CustomColumnPickList";
            // AddWorksheet creates this sheet; the report sheets, by contrast, are fetched by name
            // with GetWorksheet.
            Worksheet worksheet = document.AddWorksheet(spacePickListPageName, false);

            DefinedNames definedNames = new DefinedNames();
            // One-based column number, used as is for the defined name range and minus one for the
            // zero-based column index that UpdateValue takes.
            int columnIndex = 1;

            // Define name for the possible UsageType value
            string pickListName = string.Format("PossibleValuesUsageType", columnIndex);
            List<UsageType> possibleValues = EnumUtil.GetAll<UsageType>();
            // With five usage values, the name covers column 1, rows 1 to 5, which are the cells
            // the loop below writes at zero-based rows 0 to 4 of column 0.
            definedNames.AddDefinedName(pickListName, spacePickListPageName, columnIndex, 1, columnIndex, possibleValues.Count);

            for (int rowIndex = 0; rowIndex < possibleValues.Count; rowIndex++)
            {
                // Every value is written in SAME_VALUE_STYLE as plain text, using the enum name
                // from ToString.
                document.UpdateValue(worksheet, rowIndex, columnIndex - 1, possibleValues[rowIndex].ToString(), SAME_VALUE_STYLE, CellValues.String);
            }

            // Define name for custom columns configured to have possible values
            if (referenceSpecification.CustomTemplateId == comparedSpecification.CustomTemplateId)
            {
                // The custom template is used only when both specifications name the same template
                // id. An empty or null id on both sides matches but yields no template, so no
                // custom pick lists are made.
                CustomTemplate customTemplate = !string.IsNullOrEmpty(referenceSpecification.CustomTemplateId) ? ApplicationContext.Instance.CommonSettings.GetCustomTemplateById(referenceSpecification.CustomTemplateId, CustomTemplateType.SpecificationDefinition) : null;
                if (customTemplate != null)
                {
                    // The three grids are looked up by the names of the message, field and table
                    // custom control types; a missing grid gives null, and the lists below then
                    // fall back to empty.
                    CustomControlGrid grid1 = customTemplate?.FirstOrDefault<CustomControlGrid>(SpecificationDefinitionCustomControlType.MessageCustomControls.ToString());
                    CustomControlGrid grid2 = customTemplate?.FirstOrDefault<CustomControlGrid>(SpecificationDefinitionCustomControlType.FieldCustomControls.ToString());
                    CustomControlGrid grid3 = customTemplate?.FirstOrDefault<CustomControlGrid>(SpecificationDefinitionCustomControlType.TableCustomControls.ToString());

                    // Only visible combo-box columns qualify for a pick list.
                    List<CustomColumn> customColumns1 = grid1?.CustomColumns != null ? grid1.CustomColumns.Where(p => p.Type == CustomColumnType.ComboBox && p.Visible).ToList() : new List<CustomColumn>();
                    List<CustomColumn> customColumns2 = grid2?.CustomColumns != null ? grid2.CustomColumns.Where(p => p.Type == CustomColumnType.ComboBox && p.Visible).ToList() : new List<CustomColumn>();
                    List<CustomColumn> customColumns3 = grid3?.CustomColumns != null ? grid3.CustomColumns.Where(p => p.Type == CustomColumnType.ComboBox && p.Visible).ToList() : new List<CustomColumn>();

                    // Message columns come first, then field, then table columns. This order fixes
                    // where each pick list column sits on the sheet.
                    List<CustomColumn> customColumns = new List<CustomColumn>(customColumns1);
                    customColumns.AddRange(customColumns2);
                    customColumns.AddRange(customColumns3);

                    // Moves past the usage column, so the first custom pick list goes into column
                    // 2.
                    columnIndex++;

                    // Set possible values in cells
                    foreach (CustomColumn customColumn in customColumns)
                    {
                        // Columns without possible values get no sheet column, no name and no map
                        // entry, and the column counter does not advance for them.
                        if (customColumn.PossibleValues != null && customColumn.PossibleValues.Count > 0)
                        {
                            // Names are numbered by the sheet column they occupy. The first two
                            // qualifying columns become PossibleValues2 and PossibleValues3 even
                            // if a column without values lies between them in the list.
                            pickListName = string.Format("PossibleValues{0}", columnIndex);
                            // Dictionary.Add throws on a key that is already present, so a given
                            // CustomColumn may qualify only once across the three grids in one
                            // report.
                            ComboBoxCustomColumnPickListIds.Add(customColumn, pickListName);

                            // Range in column columnIndex, rows 1 to the value count, covering the
                            // cells the loop below writes at zero-based column columnIndex minus
                            // 1.
                            definedNames.AddDefinedName(pickListName, spacePickListPageName, columnIndex, 1, columnIndex, customColumn.PossibleValues.Count);

                            // Writes each possible value's Value text down the column, starting at
                            // row 0.
                            for (int rowIndex = 0; rowIndex < customColumn.PossibleValues.Count; rowIndex++)
                            {
                                document.UpdateValue(worksheet, rowIndex, columnIndex - 1, customColumn.PossibleValues[rowIndex].Value, SAME_VALUE_STYLE, CellValues.String);
                            }
                            // Advances only after a pick list was written, so the next qualifying
                            // column takes the adjacent sheet column.
                            columnIndex++;
                        }
                    }
                }
            }

            // Assigning the property replaces the workbook's whole defined names element rather
            // than adding to it.
            document.WorkbookPart.Workbook.DefinedNames = definedNames.GetOpenXmlElement() as DocumentFormat.OpenXml.Spreadsheet.DefinedNames;
        }

        /// <summary>
        /// Each of the four comparison page builders follows the same pattern: fetch the sheet by
        /// name, write the two header rows, write the entry rows from row 2, then save.
        /// </summary>
        private static void CreateTriggerEventPage(SpreadsheetDocument document, GapAnalysisDifferences gapAnalysisDifference1, GapAnalysisDifferences gapAnalysisDifference2,
            HashSet<string> columns, HashSet<int> filteredRows, string leftSpecName, string rightSpecName)
        {
            Worksheet worksheet = document.GetWorksheet(PAGE_TRIGGER_EVENT);

            // The header and entries methods each recompute the column layout from the same
            // selection. A change to the layout arithmetic in one must be mirrored in the other,
            // or values will sit under the wrong labels.
            AddTriggerEventHeader(document, worksheet, columns, leftSpecName, rightSpecName);
            AddTriggerEventEntries(document, worksheet, gapAnalysisDifference1, gapAnalysisDifference2, columns, filteredRows);

            worksheet.Save();
        }

        /// <summary>
        /// Unlike the trigger event header, the segment header also needs the differences objects,
        /// to read each side's visible custom columns.
        /// </summary>
        private static void CreateSegmentPage(SpreadsheetDocument document, GapAnalysisDifferences gapAnalysisDifference1, GapAnalysisDifferences gapAnalysisDifference2,
            HashSet<string> columns, HashSet<int> filteredRows, string leftSpecName, string rightSpecName)
        {
            Worksheet worksheet = document.GetWorksheet(PAGE_SEGMENT);

            AddSegmentHeader(document, worksheet, gapAnalysisDifference1, gapAnalysisDifference2, columns, leftSpecName, rightSpecName);
            AddSegmentEntries(document, worksheet, gapAnalysisDifference1, gapAnalysisDifference2, columns, filteredRows);

            worksheet.Save();
        }

        /// <summary>
        /// Also passes compareFieldByPosition, which swaps the first two columns, and
        /// includeDataColumn, which adds a Data column on each side.
        /// </summary>
        private static void CreateFieldPage(SpreadsheetDocument document, GapAnalysisDifferences gapAnalysisDifference1, GapAnalysisDifferences gapAnalysisDifference2, bool compareFieldByPosition, bool includeDataColumn,
            HashSet<string> columns, HashSet<int> filteredRows, string leftSpecName, string rightSpecName)
        {
            Worksheet worksheet = document.GetWorksheet(PAGE_FIELD);

            AddFieldHeader(document, worksheet, gapAnalysisDifference1, gapAnalysisDifference2, compareFieldByPosition, includeDataColumn, columns, leftSpecName, rightSpecName);
            AddFieldEntries(document, worksheet, gapAnalysisDifference1, gapAnalysisDifference2, compareFieldByPosition, includeDataColumn, columns, filteredRows);

            worksheet.Save();
        }

        /// <summary>
        /// On the table page the Value column is always shown; only Description and Comment are
        /// optional.
        /// </summary>
        private static void CreateTablePage(SpreadsheetDocument document, GapAnalysisDifferences gapAnalysisDifference1, GapAnalysisDifferences gapAnalysisDifference2,
            HashSet<string> columns, HashSet<int> filteredRows, string leftSpecName, string rightSpecName)
        {
            Worksheet worksheet = document.GetWorksheet(PAGE_TABLE);

            AddTableHeader(document, worksheet, gapAnalysisDifference1, gapAnalysisDifference2, columns, leftSpecName, rightSpecName);
            AddTableEntries(document, worksheet, gapAnalysisDifference1, gapAnalysisDifference2, columns, filteredRows);

            worksheet.Save();
        }

        /// <summary>
        /// Lays out two blocks separated by a narrow spacer, each holding MsgStructID and then the
        /// optional TriggerEvent and EventDesc columns. Row 0 holds each specification name merged
        /// across its block, and row 1 holds the column labels. With both optional columns chosen,
        /// totalColumnCount is 2: the left block spans columns 0 to 2, the spacer is column 3, and
        /// the right block spans columns 4 to 6.
        /// </summary>
        private static void AddTriggerEventHeader(SpreadsheetDocument document, Worksheet worksheet,
            HashSet<string> columns, string leftSpecName, string rightSpecName)
        {
            bool isTriggerEvent = columns.Contains(COLUMNS_TRIGGER_EVENT_TRIGGER_EVENT);
            bool isEventDesc = columns.Contains(COLUMNS_TRIGGER_EVENT_EVENT_DESC);

            int totalColumnCount = (isTriggerEvent ? 1 : 0) + (isEventDesc ? 1 : 0);
            // EventDesc moves one column right when TriggerEvent is shown, so that it sits
            // directly after it.
            int offsetColumns = isTriggerEvent ? 1 : 0;

            string lblTriggerEvent_MsgStructId = ResourceUtil.GetResource(Resource.ResourceManager, "lblTriggerEvent_MsgStructId");
            string lblTriggerEvent_TriggerEvent = ResourceUtil.GetResource(Resource.ResourceManager, "lblTriggerEvent_TriggerEvent");
            string lblTriggerEvent_EventDesc = ResourceUtil.GetResource(Resource.ResourceManager, "lblTriggerEvent_EventDesc");

            // Only the MsgStructID column of each block gets a width here; optional columns get
            // widths only when they are selected.
            worksheet.CreateColumn(0, 0, 17);
            worksheet.CreateColumn(2 + totalColumnCount, 2 + totalColumnCount, 17);

            #region FirstRow
            document.UpdateValue(worksheet, 0, 0, leftSpecName, ARIAL_16_CENTER, CellValues.String);
            // Merges row 0 from column 0 to column totalColumnCount, the last column of the left
            // block, because MsgStructID occupies column 0.
            worksheet.MergeCells(0, 0, totalColumnCount);
            document.UpdateValue(worksheet, 0, 2 + totalColumnCount, rightSpecName, ARIAL_16_CENTER, CellValues.String);
            // The right merge ends at the right block's start plus its optional column count,
            // which is 6 in the two-column example.
            worksheet.MergeCells(0, 2 + totalColumnCount, 2 + totalColumnCount + totalColumnCount);
            #endregion

            #region SecondRow
            // The first label of each block uses HEADER_A_STYLE, TriggerEvent uses HEADER_B_STYLE,
            // and EventDesc uses HEADER_C_STYLE, whichever columns are present.
            document.UpdateValue(worksheet, 1, 0, lblTriggerEvent_MsgStructId, HEADER_A_STYLE, CellValues.String);
            document.UpdateValue(worksheet, 1, 2 + totalColumnCount, lblTriggerEvent_MsgStructId, HEADER_A_STYLE, CellValues.String);

            if (isTriggerEvent)
            {
                // TriggerEvent, when shown, is always column 1 on the left and the column after
                // MsgStructID on the right.
                worksheet.CreateColumn(1, 1, 12);
                worksheet.CreateColumn(3 + totalColumnCount, 3 + totalColumnCount, 12);

                document.UpdateValue(worksheet, 1, 1, lblTriggerEvent_TriggerEvent, HEADER_B_STYLE, CellValues.String);
                document.UpdateValue(worksheet, 1, 3 + totalColumnCount, lblTriggerEvent_TriggerEvent, HEADER_B_STYLE, CellValues.String);
            }
            if (isEventDesc)
            {
                // Widths and labels for EventDesc on both sides, shifted by offsetColumns when
                // TriggerEvent precedes it.
                worksheet.CreateColumn(1 + offsetColumns, 1 + offsetColumns, 40);
                worksheet.CreateColumn(3 + totalColumnCount + offsetColumns, 3 + totalColumnCount + offsetColumns, 40);

                document.UpdateValue(worksheet, 1, 1 + offsetColumns, lblTriggerEvent_EventDesc, HEADER_C_STYLE, CellValues.String);
                document.UpdateValue(worksheet, 1, 3 + totalColumnCount + offsetColumns, lblTriggerEvent_EventDesc, HEADER_C_STYLE, CellValues.String);
            }

            // Create spacing column
            worksheet.CreateColumn(1 + totalColumnCount, 1 + totalColumnCount, 2);
            #endregion
        }

        /// <summary>
        /// Writes one row per kept entry, starting at row 2 directly under the headers and using
        /// the same column arithmetic as AddTriggerEventHeader. Rows are packed: with filteredRows
        /// {0, 3}, entries 0 and 3 land on rows 2 and 3. Both lists are read at the same index, so
        /// the second must have at least as many entries as the first.
        /// </summary>
        private static void AddTriggerEventEntries(SpreadsheetDocument document, Worksheet worksheet, GapAnalysisDifferences gapAnalysisDifference1, GapAnalysisDifferences gapAnalysisDifference2,
            HashSet<string> columns, HashSet<int> filteredRows)
        {
            // With either side missing, no rows are written and the sheet keeps only its header.
            if (gapAnalysisDifference1 == null || gapAnalysisDifference2 == null)
            {
                return;
            }

            int rowIndex = 2;

            // The first object's message attributes say which properties took part in the
            // comparison. A property outside this set still shows its value, but in
            // IGNORED_VALUE_STYLE unless it is flagged different.
            HashSet<DifferenceAttributeType> messageAttributes = gapAnalysisDifference1.GapAnalysisFilterModel.MessageAttributes;

            // Initialize new line check
            bool isNewLine = false;

            // Check type status
            bool isTriggerEvent = messageAttributes.Contains(DifferenceAttributeType.TriggerEvent);
            // These flags decide each cell's style, while the column flags below decide whether
            // the cell is written at all.
            bool isEventDesc = messageAttributes.Contains(DifferenceAttributeType.EventDesc);

            // Check what column to display
            bool isTriggerEventColumn = columns.Contains(COLUMNS_TRIGGER_EVENT_TRIGGER_EVENT);
            bool isEventDescColumn = columns.Contains(COLUMNS_TRIGGER_EVENT_EVENT_DESC);

            // Set total column count and offset columns
            int totalColumnCount = (isTriggerEventColumn ? 1 : 0) + (isEventDescColumn ? 1 : 0);
            // Same offsets as the header, so each value lands under its own label.
            int offsetColumns = isTriggerEventColumn ? 1 : 0;

            for (int i = 0; i < gapAnalysisDifference1.TriggerEventComparisonsModel.TriggerEventComparisonEntries.Count; i++)
            {
                // A null filter keeps every entry; otherwise only the listed indexes are written.
                if (filteredRows == null || filteredRows.Contains(i))
                {
                    TriggerEventComparisonEntry entry1 = gapAnalysisDifference1.TriggerEventComparisonsModel.TriggerEventComparisonEntries[i];
                    TriggerEventComparisonEntry entry2 = gapAnalysisDifference2.TriggerEventComparisonsModel.TriggerEventComparisonEntries[i];

                    // CreateRow receives the packed output row, not the entry index i.
                    Row row = worksheet.CreateRow((uint)rowIndex);

                    // MsgStructID is passed false for compared, so its cell gets
                    // DIFFERENT_VALUE_STYLE when flagged different and IGNORED_VALUE_STYLE
                    // otherwise, never SAME_VALUE_STYLE.
                    CreateCell(document, worksheet, row, rowIndex, 0, entry1, "MsgStructID", entry1.MsgStructID, isNewLine, false);

                    if (isTriggerEventColumn)
                    {
                        CreateCell(document, worksheet, row, rowIndex, 1, entry1, "TriggerEvent", entry1.TriggerEvent, isTriggerEvent, false);
                    }

                    if (isEventDescColumn)
                    {
                        CreateCell(document, worksheet, row, rowIndex, 1 + offsetColumns, entry1, "EventDesc", entry1.EventDesc, isEventDesc, false);
                    }

                    // The right side starts at 2 + totalColumnCount, one past the spacer at 1 +
                    // totalColumnCount.
                    CreateCell(document, worksheet, row, rowIndex, 2 + totalColumnCount, entry2, "MsgStructID", entry2.MsgStructID, isNewLine, false);

                    if (isTriggerEventColumn)
                    {
                        // Right-side optional columns keep the left side's relative offsets,
                        // shifted to the right block's start plus one for its MsgStructID column.
                        CreateCell(document, worksheet, row, rowIndex, 3 + totalColumnCount, entry2, "TriggerEvent", entry2.TriggerEvent, isTriggerEvent, false);
                    }

                    if (isEventDescColumn)
                    {
                        CreateCell(document, worksheet, row, rowIndex, 3 + totalColumnCount + offsetColumns, entry2, "EventDesc", entry2.EventDesc, isEventDesc, false);
                    }

                    // Advances only for written rows, so filtered-out entries leave no blank rows.
                    rowIndex++;
                }
            }
        }

        /// <summary>
        /// Builds the segment headers: EventId and Name, then the optional Position, Usage and Max,
        /// then each side's visible custom columns, with a spacer between the blocks. Every
        /// right-side index adds customColumnCount1, since the left block's width includes its
        /// custom columns. With all three optional columns plus one left and two right custom
        /// columns (totalColumnCount 3), the left block spans columns 0 to 5 and the spacer is 6.
        /// On the right, EventId is at 7, the optional columns at 9 to 11 and the custom columns at
        /// 12 and 13.
        /// </summary>
        private static void AddSegmentHeader(SpreadsheetDocument document, Worksheet worksheet, GapAnalysisDifferences gapAnalysisDifference1, GapAnalysisDifferences gapAnalysisDifference2,
           HashSet<string> columns, string leftSpecName, string rightSpecName)
        {
            List<CustomColumn> customColumns1 = gapAnalysisDifference1.SegmentComparisonsModel.VisibleCustomColumns;
            List<CustomColumn> customColumns2 = gapAnalysisDifference2.SegmentComparisonsModel.VisibleCustomColumns;

            int customColumnCount1 = customColumns1.Count;
            int customColumnCount2 = customColumns2.Count;

            // Check what column to display
            bool isPosition = columns.Contains(COLUMNS_SEGMENT_POSITION);
            // Column selection decides what is laid out; the custom column counts above widen the
            // blocks independently of it.
            bool isUsage = columns.Contains(COLUMNS_SEGMENT_USAGE);
            bool isMax = columns.Contains(COLUMNS_SEGMENT_MAX);

            // Set total column count and offset columns
            int totalColumnCount = (isPosition ? 1 : 0) + (isUsage ? 1 : 0) + (isMax ? 1 : 0);
            // Usage moves right by one when Position is shown; Max moves right by one for each of
            // Position and Usage that is shown.
            int offsetColumns1 = isPosition ? 1 : 0;
            int offsetColumns2 = offsetColumns1 + (isUsage ? 1 : 0);

            string lblSegment_EventId = ResourceUtil.GetResource(Resource.ResourceManager, "lblSegment_EventId");
            string lblSegment_Name = ResourceUtil.GetResource(Resource.ResourceManager, "lblSegment_Name");
            string lblSegment_Position = ResourceUtil.GetResource(Resource.ResourceManager, "lblSegment_Position");
            string lblSegment_Usage = ResourceUtil.GetResource(Resource.ResourceManager, "lblSegment_Usage");
            string lblSegment_Max = ResourceUtil.GetResource(Resource.ResourceManager, "lblSegment_Max");

            // Only the EventId and Name columns get widths up front; optional and custom columns
            // are sized as they are added below.
            worksheet.CreateColumn(0, 0, 12);
            worksheet.CreateColumn(1, 1, 25);
            worksheet.CreateColumn(3 + customColumnCount1 + totalColumnCount, 3 + customColumnCount1 + totalColumnCount, 12);
            worksheet.CreateColumn(4 + customColumnCount1 + totalColumnCount, 4 + customColumnCount1 + totalColumnCount, 25);

            #region FirstRow
            document.UpdateValue(worksheet, 0, 0, leftSpecName, ARIAL_16_CENTER, CellValues.String);
            // The left merge ends at 1 + customColumnCount1 + totalColumnCount, the last column
            // before the spacer.
            worksheet.MergeCells(0, 0, 1 + customColumnCount1 + totalColumnCount);
            document.UpdateValue(worksheet, 0, 3 + customColumnCount1 + totalColumnCount, rightSpecName, ARIAL_16_CENTER, CellValues.String);
            // The right merge runs from the right block's start to that start plus one for Name
            // plus the right side's optional and custom counts.
            worksheet.MergeCells(0, 3 + customColumnCount1 + totalColumnCount, (4 + customColumnCount1 + totalColumnCount) + (customColumnCount2 + totalColumnCount));
            #endregion

            #region SecondRow
            // EventId uses HEADER_A_STYLE and Name uses HEADER_B_STYLE on both sides.
            document.UpdateValue(worksheet, 1, 0, lblSegment_EventId, HEADER_A_STYLE, CellValues.String);
            document.UpdateValue(worksheet, 1, 1, lblSegment_Name, HEADER_B_STYLE, CellValues.String);
            document.UpdateValue(worksheet, 1, 3 + customColumnCount1 + totalColumnCount, lblSegment_EventId, HEADER_A_STYLE, CellValues.String);
            document.UpdateValue(worksheet, 1, 4 + customColumnCount1 + totalColumnCount, lblSegment_Name, HEADER_B_STYLE, CellValues.String);

            if (isPosition)
            {
                // Position, when shown, is column 2 on the left and two past the right block's
                // start.
                worksheet.CreateColumn(2, 2, 8);
                worksheet.CreateColumn(5 + customColumnCount1 + totalColumnCount, 5 + customColumnCount1 + totalColumnCount, 8);

                document.UpdateValue(worksheet, 1, 2, lblSegment_Position, HEADER_B_STYLE, CellValues.String);
                document.UpdateValue(worksheet, 1, 5 + customColumnCount1 + totalColumnCount, lblSegment_Position, HEADER_B_STYLE, CellValues.String);
            }
            if (isUsage)
            {
                worksheet.CreateColumn(2 + offsetColumns1, 2 + offsetColumns1, 8);
                worksheet.CreateColumn(5 + customColumnCount1 + totalColumnCount + offsetColumns1, 5 + customColumnCount1 + totalColumnCount + offsetColumns1, 8);

                document.UpdateValue(worksheet, 1, 2 + offsetColumns1, lblSegment_Usage, HEADER_B_STYLE, CellValues.String);
                document.UpdateValue(worksheet, 1, 5 + customColumnCount1 + totalColumnCount + offsetColumns1, lblSegment_Usage, HEADER_B_STYLE, CellValues.String);
            }
            if (isMax)
            {
                worksheet.CreateColumn(2 + offsetColumns2, 2 + offsetColumns2, 8);
                worksheet.CreateColumn(5 + customColumnCount1 + totalColumnCount + offsetColumns2, 5 + customColumnCount1 + totalColumnCount + offsetColumns2, 8);

                // Max takes HEADER_C_STYLE only when it is the last header of its block, that is,
                // when that side has no custom columns after it; each side is checked separately.
                document.UpdateValue(worksheet, 1, 2 + offsetColumns2, lblSegment_Max, customColumnCount1 > 0 ? HEADER_B_STYLE : HEADER_C_STYLE, CellValues.String);
                document.UpdateValue(worksheet, 1, 5 + customColumnCount1 + totalColumnCount + offsetColumns2, lblSegment_Max, customColumnCount2 > 0 ? HEADER_B_STYLE : HEADER_C_STYLE, CellValues.String);
            }

            // Create spacing column
            worksheet.CreateColumn(2 + customColumnCount1 + totalColumnCount, 2 + customColumnCount1 + totalColumnCount, 2);
            #endregion

            // Add custom column headers
            for (int index = 0; index < Math.Max(customColumnCount1, customColumnCount2); index++)
            {
                // The loop runs to the longer of the two lists, and the index checks keep each
                // side within its own list. customColumn is taken from the left list while it has
                // an item at this index and is used only for the left cell; the right cell reads
                // customColumns2 directly.
                CustomColumn customColumn = customColumnCount1 > index ? customColumns1[index] : customColumns2[index];
                if (customColumnCount1 > index)
                {
                    // Left custom columns follow the optional ones, so index 0 lands at 2 +
                    // totalColumnCount.
                    worksheet.CreateColumn(2 + totalColumnCount + index, 2 + totalColumnCount + index, 25);
                }
                if (customColumnCount2 > index)
                {
                    // Right custom columns start after the right block's EventId, Name and
                    // optional columns; totalColumnCount appears twice, once for each block.
                    worksheet.CreateColumn(5 + customColumnCount1 + totalColumnCount + totalColumnCount + index, 5 + customColumnCount1 + totalColumnCount + totalColumnCount + index, 25);
                }

                if (customColumnCount1 > index)
                {
                    // Names are upper-cased. The last custom header on each side gets
                    // HEADER_C_STYLE and the rest HEADER_B_STYLE, so a block's final header always
                    // uses the closing style.
                    document.UpdateValue(worksheet, 1, 2 + totalColumnCount + index, customColumn.DisplayName.ToUpper(), index < customColumnCount1 - 1 ? HEADER_B_STYLE : HEADER_C_STYLE, CellValues.String);

                }
                if (customColumnCount2 > index)
                {
                    document.UpdateValue(worksheet, 1, 5 + customColumnCount1 + totalColumnCount + totalColumnCount + index, customColumns2[index].DisplayName.ToUpper(), index < customColumnCount2 - 1 ? HEADER_B_STYLE : HEADER_C_STYLE, CellValues.String);
                }
            }
        }

        /// <summary>
        /// Writes the segment rows with the same layout as AddSegmentHeader and collects drop-down
        /// validations along the way. The Usage cells on both sides get the usage pick list, and
        /// each custom column cell gets the pick list found in ComboBoxCustomColumnPickListIds. The
        /// validations are added to the sheet once, after all rows exist.
        /// </summary>
        private static void AddSegmentEntries(SpreadsheetDocument document, Worksheet worksheet, GapAnalysisDifferences gapAnalysisDifference1, GapAnalysisDifferences gapAnalysisDifference2,
             HashSet<string> columns, HashSet<int> filteredRows)
        {
            if (gapAnalysisDifference1 == null || gapAnalysisDifference2 == null)
            {
                return;
            }

            int rowIndex = 2;

            // The attributes used for styling are three attribute sets of the first object's
            // filter, merged without duplicates.
            List<DifferenceAttributeType> gapAnalysisReportAttributes = gapAnalysisDifference1.GapAnalysisFilterModel.SegmentAttributes
                .Union(gapAnalysisDifference1.GapAnalysisFilterModel.SegmentGroupLinkAttributes)
                .Union(gapAnalysisDifference1.GapAnalysisFilterModel.SegmentLinkAttributes).ToList();

            // Set custom column count
            int customColumnCount1 = gapAnalysisDifference1.SegmentComparisonsModel.VisibleCustomColumns.Count;
            // Read again rather than passed in; they must match the counts the header used.
            int customColumnCount2 = gapAnalysisDifference2.SegmentComparisonsModel.VisibleCustomColumns.Count;

            // Check what column to display
            bool isPosition = columns.Contains(COLUMNS_SEGMENT_POSITION);
            bool isUsage = columns.Contains(COLUMNS_SEGMENT_USAGE);
            bool isMax = columns.Contains(COLUMNS_SEGMENT_MAX);

            // Set total column count and offset columns
            int totalColumnCount = (isPosition ? 1 : 0) + (isUsage ? 1 : 0) + (isMax ? 1 : 0);
            int offsetColumns1 = isPosition ? 1 : 0;
            int offsetColumns2 = offsetColumns1 + (isUsage ? 1 : 0);

            // Initialize cell style
            bool isEventId = false;
            // isEventId is fixed to false above, so EventId cells never get SAME_VALUE_STYLE; the
            // other flags come from the merged attribute list.
            bool isName = gapAnalysisReportAttributes.Contains(DifferenceAttributeType.Name);
            bool isPosition2 = gapAnalysisReportAttributes.Contains(DifferenceAttributeType.Position);
            bool isUsage2 = gapAnalysisReportAttributes.Contains(DifferenceAttributeType.Usage);
            bool isMax2 = gapAnalysisReportAttributes.Contains(DifferenceAttributeType.Max);

            // Collects validations for every row; they are attached to the sheet only after the
            // loop.
            DataValidations dataValidations = new DataValidations();

            for (int i = 0; i < gapAnalysisDifference1.SegmentComparisonsModel.SegmentComparisonEntries.Count; i++)
            {
                if (filteredRows == null || filteredRows.Contains(i))
                {
                    SegmentComparisonEntry entry1 = gapAnalysisDifference1.SegmentComparisonsModel.SegmentComparisonEntries[i];
                    SegmentComparisonEntry entry2 = gapAnalysisDifference2.SegmentComparisonsModel.SegmentComparisonEntries[i];

                    Row row = worksheet.CreateRow((uint)rowIndex);

                    // Create entry1 cell
                    CreateCell(document, worksheet, row, rowIndex, 0, entry1, "EventId", entry1.EventId, isEventId, false);
                    CreateCell(document, worksheet, row, rowIndex, 1, entry1, "Name", entry1.Name, isName, false);
                    if (isPosition)
                    {
                        // Position is written as a number cell (last argument true); every other
                        // segment value is written as text.
                        CreateCell(document, worksheet, row, rowIndex, 2, entry1, "Position", entry1.Position, isPosition2, true);
                    }
                    if (isUsage)
                    {
                        // Set pick list
                        dataValidations.AddDataValidation("PossibleValuesUsageType", rowIndex + 1, (offsetColumns1 + 2) + 1);

                        // The validation added just above targets this cell: rowIndex + 1 and 2 +
                        // offsetColumns1 + 1 are the one-based coordinates of the zero-based cell
                        // written here.
                        CreateCell(document, worksheet, row, rowIndex, 2 + offsetColumns1, entry1, "Usage", entry1.Usage, isUsage2, false);
                    }
                    if (isMax)
                    {
                        // Max sits at 2 + offsetColumns2, the same column its header used.
                        CreateCell(document, worksheet, row, rowIndex, 2 + offsetColumns2, entry1, "Max", entry1.Max, isMax2, false);
                    }

                    // Create custom column cell entry1
                    for (int columnIndex = 0; columnIndex < customColumnCount1; columnIndex++)
                    {
                        // The value is read by the column's Name, while the header shows its
                        // DisplayName.
                        CustomColumn customColumn = gapAnalysisDifference1.SegmentComparisonsModel.VisibleCustomColumns[columnIndex];
                        string pickListName = ComboBoxCustomColumnPickListIds.ContainsKey(customColumn) ? ComboBoxCustomColumnPickListIds[customColumn] : null;
                        string propertyValue = entry1.GetCustomPropertyValue(customColumn.Name);
                        // A custom column counts as compared when the attribute read from its name
                        // is in the merged list.
                        bool isPropertyDifferent = gapAnalysisReportAttributes.Contains(DifferenceAttributeType.Read(customColumn.Name));
                        // Same position the header gave this custom column.
                        int drawingColumnIndex = 2 + totalColumnCount + columnIndex;
                        // Set pick list
                        dataValidations.AddDataValidation(pickListName, rowIndex + 1, drawingColumnIndex + 1);

                        CreateCell(document, worksheet, row, rowIndex, drawingColumnIndex, entry1, customColumn.Name, propertyValue, pickListName, isPropertyDifferent, false);
                    }

                    //// Create entry2 cell
                    CreateCell(document, worksheet, row, rowIndex, (3 + customColumnCount1 + totalColumnCount), entry2, "EventId", entry2.EventId, isEventId, false);
                    // The right block starts at 3 + customColumnCount1 + totalColumnCount,
                    // matching the header; in the header's example, EventId is column 7 and Name
                    // column 8.
                    CreateCell(document, worksheet, row, rowIndex, (4 + customColumnCount1 + totalColumnCount), entry2, "Name", entry2.Name, isName, false);
                    if (isPosition)
                    {
                        // Position is a number cell on the right side as well.
                        CreateCell(document, worksheet, row, rowIndex, (5 + customColumnCount1 + totalColumnCount), entry2, "Position", entry2.Position, isPosition2, true);
                    }
                    if (isUsage)
                    {
                        // Set pick list
                        dataValidations.AddDataValidation("PossibleValuesUsageType", rowIndex + 1, (5 + customColumnCount1 + totalColumnCount + offsetColumns1) + 1);

                        // The usage validation added above points at this right-hand Usage cell,
                        // in one-based coordinates.
                        CreateCell(document, worksheet, row, rowIndex, (5 + customColumnCount1 + totalColumnCount + offsetColumns1), entry2, "Usage", entry2.Usage, isUsage2, false);
                    }
                    if (isMax)
                    {
                        CreateCell(document, worksheet, row, rowIndex, (5 + customColumnCount1 + totalColumnCount + offsetColumns2), entry2, "Max", entry2.Max, isMax2, false);
                    }

                    // Create custom column cell entry2
                    for (int columnIndex = 0; columnIndex < customColumnCount2; columnIndex++)
                    {
                        // Right custom cells use the second object's visible columns and values,
                        // and the first object's attribute list for styling.
                        CustomColumn customColumn = gapAnalysisDifference2.SegmentComparisonsModel.VisibleCustomColumns[columnIndex];
                        string pickListName = ComboBoxCustomColumnPickListIds.ContainsKey(customColumn) ? ComboBoxCustomColumnPickListIds[customColumn] : null;
                        string propertyValue = entry2.GetCustomPropertyValue(customColumn.Name);
                        bool isPropertyDifferent = gapAnalysisReportAttributes.Contains(DifferenceAttributeType.Read(customColumn.Name));
                        // Starts after both blocks' optional columns, matching the right custom
                        // header positions.
                        int drawingColumnIndex = 5 + customColumnCount1 + totalColumnCount + totalColumnCount + columnIndex;
                        // Set pick list
                        dataValidations.AddDataValidation(pickListName, rowIndex + 1, drawingColumnIndex + 1);

                        CreateCell(document, worksheet, row, rowIndex, drawingColumnIndex, entry2, customColumn.Name, propertyValue, pickListName, isPropertyDifferent, false);
                    }

                    // Advances only for written rows, keeping the output free of gaps.
                    rowIndex++;
                }
            }

            // Added once per sheet after all rows, and only if any validations were collected.
            InsertDataValidation(worksheet, dataValidations);
        }

        /// <summary>
        /// Builds the field headers: Position and Name in the order set by compareFieldByPosition,
        /// the optional Usage, Max, Length, DataType and Table columns, an optional Data column,
        /// then each side's custom columns. Take Usage and Length chosen, Data included, no left
        /// and one right custom column (totalColumnCount 2). The left block spans columns 0 to 4
        /// and the spacer is column 5. On the right, Position and Name are at 6 and 7, Usage at 8,
        /// Length at 9, Data at 10 and the custom column at 11.
        /// </summary>
        private static void AddFieldHeader(SpreadsheetDocument document, Worksheet worksheet, GapAnalysisDifferences gapAnalysisDifference1, GapAnalysisDifferences gapAnalysisDifference2,
            bool compareFieldByPosition, bool includeDataColumn, HashSet<string> columns, string leftSpecName, string rightSpecName)
        {
            List<CustomColumn> customColumns1 = gapAnalysisDifference1.FieldComparisonsModel.VisibleCustomColumns;
            List<CustomColumn> customColumns2 = gapAnalysisDifference2.FieldComparisonsModel.VisibleCustomColumns;

            int customColumnCount1 = customColumns1.Count;
            int customColumnCount2 = customColumns2.Count;
            // 1 when the Data column is shown. It widens each block by one, so the right custom
            // column indexes add it twice.
            int dataColumnCountForSide1 = includeDataColumn ? 1 : 0;

            // Check what column to display
            bool isUsage = columns.Contains(COLUMNS_FIELD_USAGE);
            bool isMax = columns.Contains(COLUMNS_FIELD_MAX);
            bool isLength = columns.Contains(COLUMNS_FIELD_LENGTH);
            bool isDataType = columns.Contains(COLUMNS_FIELD_DATA_TYPE);
            bool isTable = columns.Contains(COLUMNS_FIELD_TABLE);

            // Set total column count and offset columns
            int totalColumnCount = (isUsage ? 1 : 0) + (isMax ? 1 : 0) + (isLength ? 1 : 0) + (isDataType ? 1 : 0) + (isTable ? 1 : 0);
            // Each optional column follows whichever earlier ones are shown: Max after Usage,
            // Length after Max, and so on. With only Usage and Table chosen, Table lands at 2 +
            // offsetColumns4 = 3.
            int offsetColumns1 = isUsage ? 1 : 0;
            int offsetColumns2 = offsetColumns1 + (isMax ? 1 : 0);
            int offsetColumns3 = offsetColumns2 + (isLength ? 1 : 0);
            int offsetColumns4 = offsetColumns3 + (isDataType ? 1 : 0);

            string lblField_Name = ResourceUtil.GetResource(Resource.ResourceManager, "lblField_Name");
            string lblField_Position = ResourceUtil.GetResource(Resource.ResourceManager, "lblField_Position");
            string lblField_Usage = ResourceUtil.GetResource(Resource.ResourceManager, "lblField_Usage");
            string lblField_Max = ResourceUtil.GetResource(Resource.ResourceManager, "lblField_Max");
            string lblField_Length = ResourceUtil.GetResource(Resource.ResourceManager, "lblField_Length");
            string lblField_DataType = ResourceUtil.GetResource(Resource.ResourceManager, "lblField_DataType");
            string lblField_Table = ResourceUtil.GetResource(Resource.ResourceManager, "lblField_Table");
            string lblField_Data = ResourceUtil.GetResource(Resource.ResourceManager, "lblField_Data");

            // Column order: Position then Name
            if (compareFieldByPosition)
            {
                // Position first gives a narrow column 0 and a wide Name column 1; the else branch
                // swaps the widths to fit Name then Position. Both branches write the same row 0
                // merges.
                worksheet.CreateColumn(0, 0, 10);
                worksheet.CreateColumn(1, 1, 40);
                worksheet.CreateColumn((3 + dataColumnCountForSide1) + customColumnCount1 + totalColumnCount, (3 + dataColumnCountForSide1) + customColumnCount1 + totalColumnCount, 10);
                worksheet.CreateColumn((4 + dataColumnCountForSide1) + customColumnCount1 + totalColumnCount, (4 + dataColumnCountForSide1) + customColumnCount1 + totalColumnCount, 40);

                #region FirstRow
                document.UpdateValue(worksheet, 0, 0, leftSpecName, ARIAL_16_CENTER, CellValues.String);
                // The left merge spans to the column before the spacer, which now also counts the
                // Data column.
                worksheet.MergeCells(0, 0, (1 + dataColumnCountForSide1) + customColumnCount1 + totalColumnCount);
                document.UpdateValue(worksheet, 0, (3 + dataColumnCountForSide1) + customColumnCount1 + totalColumnCount, rightSpecName, ARIAL_16_CENTER, CellValues.String);
                worksheet.MergeCells(0, (3 + dataColumnCountForSide1) + customColumnCount1 + totalColumnCount, (4 + dataColumnCountForSide1) + customColumnCount1 + totalColumnCount + ((dataColumnCountForSide1) + customColumnCount2 + totalColumnCount));
                #endregion

                #region SecondRow
                // The first column gets HEADER_A_STYLE and the second HEADER_B_STYLE, whichever
                // label each carries.
                document.UpdateValue(worksheet, 1, 0, lblField_Position, HEADER_A_STYLE, CellValues.String);
                document.UpdateValue(worksheet, 1, (3 + dataColumnCountForSide1) + customColumnCount1 + totalColumnCount, lblField_Position, HEADER_A_STYLE, CellValues.String);
                document.UpdateValue(worksheet, 1, 1, lblField_Name, HEADER_B_STYLE, CellValues.String);
                document.UpdateValue(worksheet, 1, (4 + dataColumnCountForSide1) + customColumnCount1 + totalColumnCount, lblField_Name, HEADER_B_STYLE, CellValues.String);
                #endregion
            }
            else // Column order: Name then Position
            {
                // Same column positions as the branch above, with the two widths swapped.
                worksheet.CreateColumn(0, 0, 40);
                worksheet.CreateColumn(1, 1, 10);
                worksheet.CreateColumn((3 + dataColumnCountForSide1) + customColumnCount1 + totalColumnCount, (3 + dataColumnCountForSide1) + customColumnCount1 + totalColumnCount, 40);
                worksheet.CreateColumn((4 + dataColumnCountForSide1) + customColumnCount1 + totalColumnCount, (4 + dataColumnCountForSide1) + customColumnCount1 + totalColumnCount, 10);

                #region FirstRow
                document.UpdateValue(worksheet, 0, 0, leftSpecName, ARIAL_16_CENTER, CellValues.String);
                worksheet.MergeCells(0, 0, (1 + dataColumnCountForSide1) + customColumnCount1 + totalColumnCount);
                document.UpdateValue(worksheet, 0, (3 + dataColumnCountForSide1) + customColumnCount1 + totalColumnCount, rightSpecName, ARIAL_16_CENTER, CellValues.String);
                worksheet.MergeCells(0, (3 + dataColumnCountForSide1) + customColumnCount1 + totalColumnCount, (4 + dataColumnCountForSide1) + customColumnCount1 + totalColumnCount + ((dataColumnCountForSide1) + customColumnCount2 + totalColumnCount));
                #endregion

                #region SecondRow
                // Same cells as in the branch above, with the two labels swapped.
                document.UpdateValue(worksheet, 1, 0, lblField_Name, HEADER_A_STYLE, CellValues.String);
                document.UpdateValue(worksheet, 1, (3 + dataColumnCountForSide1) + customColumnCount1 + totalColumnCount, lblField_Name, HEADER_A_STYLE, CellValues.String);
                document.UpdateValue(worksheet, 1, 1, lblField_Position, HEADER_B_STYLE, CellValues.String);
                document.UpdateValue(worksheet, 1, 4 + dataColumnCountForSide1 + customColumnCount1 + totalColumnCount, lblField_Position, HEADER_B_STYLE, CellValues.String);
            }

            if (isUsage)
            {
                // Usage, when shown, is always column 2; its right copy sits at 5 + data count +
                // customColumnCount1 + totalColumnCount.
                worksheet.CreateColumn(2, 2, 8);
                worksheet.CreateColumn(5 + dataColumnCountForSide1 + customColumnCount1 + totalColumnCount, 5 + dataColumnCountForSide1 + customColumnCount1 + totalColumnCount, 8);

                document.UpdateValue(worksheet, 1, 2, lblField_Usage, HEADER_B_STYLE, CellValues.String);
                document.UpdateValue(worksheet, 1, 5 + dataColumnCountForSide1 + customColumnCount1 + totalColumnCount, lblField_Usage, HEADER_B_STYLE, CellValues.String);
            }
            if (isMax)
            {
                worksheet.CreateColumn(2 + offsetColumns1, 2 + offsetColumns1, 8);
                worksheet.CreateColumn(5 + dataColumnCountForSide1 + customColumnCount1 + totalColumnCount + offsetColumns1, 5 + dataColumnCountForSide1 + customColumnCount1 + totalColumnCount + offsetColumns1, 8);

                document.UpdateValue(worksheet, 1, 2 + offsetColumns1, lblField_Max, HEADER_B_STYLE, CellValues.String);
                document.UpdateValue(worksheet, 1, 5 + dataColumnCountForSide1 + customColumnCount1 + totalColumnCount + offsetColumns1, lblField_Max, HEADER_B_STYLE, CellValues.String);
            }
            if (isLength)
            {
                worksheet.CreateColumn(2 + offsetColumns2, 2 + offsetColumns2, 8);
                worksheet.CreateColumn(5 + dataColumnCountForSide1 + customColumnCount1 + totalColumnCount + offsetColumns2, 5 + dataColumnCountForSide1 + customColumnCount1 + totalColumnCount + offsetColumns2, 8);

                document.UpdateValue(worksheet, 1, 2 + offsetColumns2, lblField_Length, HEADER_B_STYLE, CellValues.String);
                document.UpdateValue(worksheet, 1, 5 + dataColumnCountForSide1 + customColumnCount1 + totalColumnCount + offsetColumns2, lblField_Length, HEADER_B_STYLE, CellValues.String);
            }
            if (isDataType)
            {
                worksheet.CreateColumn(2 + offsetColumns3, 2 + offsetColumns3, 25);
                worksheet.CreateColumn(5 + dataColumnCountForSide1 + customColumnCount1 + totalColumnCount + offsetColumns3, 5 + dataColumnCountForSide1 + customColumnCount1 + totalColumnCount + offsetColumns3, 25);

                document.UpdateValue(worksheet, 1, 2 + offsetColumns3, lblField_DataType, HEADER_B_STYLE, CellValues.String);
                document.UpdateValue(worksheet, 1, 5 + dataColumnCountForSide1 + customColumnCount1 + totalColumnCount + offsetColumns3, lblField_DataType, HEADER_B_STYLE, CellValues.String);
            }
            if (isTable)
            {
                worksheet.CreateColumn(2 + offsetColumns4, 2 + offsetColumns4, 10);
                worksheet.CreateColumn(5 + dataColumnCountForSide1 + customColumnCount1 + totalColumnCount + offsetColumns4, 5 + dataColumnCountForSide1 + customColumnCount1 + totalColumnCount + offsetColumns4, 10);

                // Table closes the block's header only when no Data or custom columns follow,
                // hence HEADER_C_STYLE in that case; each side checks its own custom count.
                document.UpdateValue(worksheet, 1, 2 + offsetColumns4, lblField_Table, includeDataColumn || customColumnCount1 > 0 ? HEADER_B_STYLE : HEADER_C_STYLE, CellValues.String);
                document.UpdateValue(worksheet, 1, 5 + dataColumnCountForSide1 + customColumnCount1 + totalColumnCount + offsetColumns4, lblField_Table, includeDataColumn || customColumnCount2 > 0 ? HEADER_B_STYLE : HEADER_C_STYLE, CellValues.String);
            }
            if (includeDataColumn)
            {
                // Data sits after all the optional columns, at 2 + totalColumnCount on the left
                // and at the right optional start plus totalColumnCount on the right.
                worksheet.CreateColumn(2 + totalColumnCount, 2 + totalColumnCount, 15);
                worksheet.CreateColumn(5 + dataColumnCountForSide1 + customColumnCount1 + totalColumnCount + totalColumnCount, 5 + dataColumnCountForSide1 + customColumnCount1 + totalColumnCount + totalColumnCount, 15);

                // Data uses HEADER_C_STYLE when it is that side's last header, that is, when the
                // side has no custom columns.
                document.UpdateValue(worksheet, 1, 2 + totalColumnCount, lblField_Data, customColumnCount1 > 0 ? HEADER_B_STYLE : HEADER_C_STYLE, CellValues.String);
                document.UpdateValue(worksheet, 1, 5 + dataColumnCountForSide1 + customColumnCount1 + totalColumnCount + totalColumnCount, lblField_Data, customColumnCount2 > 0 ? HEADER_B_STYLE : HEADER_C_STYLE, CellValues.String);
            }

            // Create spacing column
            worksheet.CreateColumn((2 + dataColumnCountForSide1) + customColumnCount1 + totalColumnCount, (2 + dataColumnCountForSide1) + customColumnCount1 + totalColumnCount, 2);
            #endregion

            // Add custom column headers
            for (int index = 0; index < Math.Max(customColumnCount1, customColumnCount2); index++)
            {
                // Left custom columns follow the Data column. Right ones add the data count twice
                // and totalColumnCount twice, once for each block.
                int col1DrawingColumnIndex = 2 + dataColumnCountForSide1 + totalColumnCount + index;
                int col2DrawingColumnIndex = 5 + (2 * dataColumnCountForSide1) + customColumnCount1 + totalColumnCount + totalColumnCount + index;

                // customColumn is used only for the left cell; the right cell reads customColumns2
                // directly.
                CustomColumn customColumn = customColumnCount1 > index ? customColumns1[index] : customColumns2[index];
                if (customColumnCount1 > index)
                {
                    worksheet.CreateColumn(col1DrawingColumnIndex, col1DrawingColumnIndex, 25);
                }
                if (customColumnCount2 > index)
                {
                    worksheet.CreateColumn(col2DrawingColumnIndex, col2DrawingColumnIndex, 25);
                }

                if (customColumnCount1 > index)
                {
                    // Upper-cased display names, with the closing style on the last one of each
                    // side.
                    document.UpdateValue(worksheet, 1, col1DrawingColumnIndex, customColumn.DisplayName.ToUpper(), index < customColumnCount1 - 1 ? HEADER_B_STYLE : HEADER_C_STYLE, CellValues.String);
                }

                if (customColumnCount2 > index)
                {
                    document.UpdateValue(worksheet, 1, col2DrawingColumnIndex, customColumns2[index].DisplayName.ToUpper(), index < customColumnCount2 - 1 ? HEADER_B_STYLE : HEADER_C_STYLE, CellValues.String);
                }
            }
        }

        /// <summary>
        /// Writes field rows with the AddFieldHeader layout and adds usage and custom pick list
        /// validations, as the segment page does. Compared properties come from the data type and
        /// field link attributes of the first object's filter. Length is the only number cell on
        /// this sheet; Position is written as text here, unlike on the segment sheet.
        /// </summary>
        private static void AddFieldEntries(SpreadsheetDocument document, Worksheet worksheet, GapAnalysisDifferences gapAnalysisDifference1, GapAnalysisDifferences gapAnalysisDifference2,
            bool compareFieldByPosition, bool includeDataColumn, HashSet<string> columns, HashSet<int> filteredRows)
        {
            if (gapAnalysisDifference1 == null || gapAnalysisDifference2 == null)
            {
                return;
            }

            int rowIndex = 2;

            int dataColumnCountForSide1 = includeDataColumn ? 1 : 0;

            // Union drops attributes that appear in both sets, leaving one list for every Contains
            // check below.
            List<DifferenceAttributeType> gapAnalysisReportAttributes = gapAnalysisDifference1.GapAnalysisFilterModel.DataTypeAttributes
                .Union(gapAnalysisDifference1.GapAnalysisFilterModel.FieldLinkAttributes)
                .ToList();

            // Set custom column count
            int customColumnCount1 = gapAnalysisDifference1.FieldComparisonsModel.VisibleCustomColumns.Count;
            int customColumnCount2 = gapAnalysisDifference2.FieldComparisonsModel.VisibleCustomColumns.Count;

            // Check what column to display
            bool isUsage = columns.Contains(COLUMNS_FIELD_USAGE);
            bool isMax = columns.Contains(COLUMNS_FIELD_MAX);
            bool isLength = columns.Contains(COLUMNS_FIELD_LENGTH);
            bool isDataType = columns.Contains(COLUMNS_FIELD_DATA_TYPE);
            bool isTable = columns.Contains(COLUMNS_FIELD_TABLE);

            // Set total column count and offset columns
            int totalColumnCount = (isUsage ? 1 : 0) + (isMax ? 1 : 0) + (isLength ? 1 : 0) + (isDataType ? 1 : 0) + (isTable ? 1 : 0);
            int offsetColumns1 = isUsage ? 1 : 0;
            int offsetColumns2 = offsetColumns1 + (isMax ? 1 : 0);
            int offsetColumns3 = offsetColumns2 + (isLength ? 1 : 0);
            int offsetColumns4 = offsetColumns3 + (isDataType ? 1 : 0);

            // Initialize cell style
            bool isName = gapAnalysisReportAttributes.Contains(DifferenceAttributeType.Name);
            // Each flag sets whether its property counts as compared in CreateCell; Entries styles
            // the Data column.
            bool isPosition = gapAnalysisReportAttributes.Contains(DifferenceAttributeType.Position);
            bool isUsage2 = gapAnalysisReportAttributes.Contains(DifferenceAttributeType.Usage);
            bool isMax2 = gapAnalysisReportAttributes.Contains(DifferenceAttributeType.Max);
            bool isLength2 = gapAnalysisReportAttributes.Contains(DifferenceAttributeType.Length);
            bool isDataType2 = gapAnalysisReportAttributes.Contains(DifferenceAttributeType.DataType);
            bool isTable2 = gapAnalysisReportAttributes.Contains(DifferenceAttributeType.Table);
            bool isEntries2 = gapAnalysisReportAttributes.Contains(DifferenceAttributeType.Entries);

            DataValidations dataValidations = new DataValidations();

            for (int i = 0; i < gapAnalysisDifference1.FieldComparisonsModel.FieldComparisonEntries.Count; i++)
            {
                if (filteredRows == null || filteredRows.Contains(i))
                {
                    FieldComparisonEntry entry1 = gapAnalysisDifference1.FieldComparisonsModel.FieldComparisonEntries[i];
                    FieldComparisonEntry entry2 = gapAnalysisDifference2.FieldComparisonsModel.FieldComparisonEntries[i];

                    Row row = worksheet.CreateRow((uint)rowIndex);

                    // Create entry1 cell
                    if (compareFieldByPosition)
                    {
                        // Position and Name trade columns 0 and 1 with compareFieldByPosition,
                        // mirroring the header.
                        CreateCell(document, worksheet, row, rowIndex, 0, entry1, "Position", entry1.Position, isPosition, false);
                        CreateCell(document, worksheet, row, rowIndex, 1, entry1, "Name", entry1.Name, isName, false);
                    }
                    else
                    {
                        CreateCell(document, worksheet, row, rowIndex, 0, entry1, "Name", entry1.Name, isName, false);
                        CreateCell(document, worksheet, row, rowIndex, 1, entry1, "Position", entry1.Position, isPosition, false);
                    }
                    if (isUsage)
                    {
                        // Set pick list
                        dataValidations.AddDataValidation("PossibleValuesUsageType", rowIndex + 1, 2 + 1);

                        // Usage is always column 2 when shown, so its validation targets one-based
                        // column 3.
                        CreateCell(document, worksheet, row, rowIndex, 2, entry1, "Usage", entry1.Usage, isUsage2, false);
                    }
                    if (isMax)
                    {
                        CreateCell(document, worksheet, row, rowIndex, (2 + offsetColumns1), entry1, "Max", entry1.Max, isMax2, false);
                    }
                    if (isLength)
                    {
                        // Length is written as a number cell on both sides.
                        CreateCell(document, worksheet, row, rowIndex, (2 + offsetColumns2), entry1, "Length", entry1.Length, isLength2, true);
                    }
                    if (isDataType)
                    {
                        CreateCell(document, worksheet, row, rowIndex, (2 + offsetColumns3), entry1, "DataType", entry1.DataType, isDataType2, false);
                    }
                    if (isTable)
                    {
                        CreateCell(document, worksheet, row, rowIndex, (2 + offsetColumns4), entry1, "Table", entry1.Table, isTable2, false);
                    }
                    if (includeDataColumn)
                    {
                        // The Data column shows the entry's Entries value at 2 + totalColumnCount.
                        CreateCell(document, worksheet, row, rowIndex, 2 + totalColumnCount, entry1, "Entries", entry1.Entries, isEntries2, false);
                    }

                    // Create custom column cell entry1
                    for (int columnIndex = 0; columnIndex < customColumnCount1; columnIndex++)
                    {
                        // Left custom cells use the first object's visible columns, one per index.
                        CustomColumn customColumn = gapAnalysisDifference1.FieldComparisonsModel.VisibleCustomColumns[columnIndex];
                        string pickListName = ComboBoxCustomColumnPickListIds.ContainsKey(customColumn) ? ComboBoxCustomColumnPickListIds[customColumn] : null;
                        string propertyValue = entry1.GetCustomPropertyValue(customColumn.Name);
                        bool isPropertyDifferent = gapAnalysisReportAttributes.Contains(DifferenceAttributeType.Read(customColumn.Name));
                        // Custom cells start after the Data column when it is shown.
                        int drawingColumnIndex = 2 + dataColumnCountForSide1 + totalColumnCount + columnIndex;
                        // Set pick list
                        dataValidations.AddDataValidation(pickListName, rowIndex + 1, drawingColumnIndex + 1);

                        CreateCell(document, worksheet, row, rowIndex, drawingColumnIndex, entry1, customColumn.Name, propertyValue, pickListName, isPropertyDifferent, false);
                    }

                    //// Create entry2 cell
                    if (compareFieldByPosition)
                    {
                        // The right block starts at 3 + data count + customColumnCount1 +
                        // totalColumnCount, as in the header.
                        CreateCell(document, worksheet, row, rowIndex, (3 + dataColumnCountForSide1 + customColumnCount1 + totalColumnCount), entry2, "Position", entry2.Position, isPosition, false);
                        CreateCell(document, worksheet, row, rowIndex, (4 + dataColumnCountForSide1 + customColumnCount1 + totalColumnCount), entry2, "Name", entry2.Name, isName, false);
                    }
                    else
                    {
                        CreateCell(document, worksheet, row, rowIndex, (3 + dataColumnCountForSide1 + customColumnCount1 + totalColumnCount), entry2, "Name", entry2.Name, isName, false);
                        CreateCell(document, worksheet, row, rowIndex, (4 + dataColumnCountForSide1 + customColumnCount1 + totalColumnCount), entry2, "Position", entry2.Position, isPosition, false);
                    }
                    if (isUsage)
                    {
                        // Set pick list
                        dataValidations.AddDataValidation("PossibleValuesUsageType", rowIndex + 1, (5 + dataColumnCountForSide1 + customColumnCount1 + totalColumnCount) + 1);

                        // The validation added above targets this right-hand Usage cell in
                        // one-based coordinates.
                        CreateCell(document, worksheet, row, rowIndex, (5 + dataColumnCountForSide1 + customColumnCount1 + totalColumnCount), entry2, "Usage", entry2.Usage, isUsage2, false);
                    }
                    if (isMax)
                    {
                        CreateCell(document, worksheet, row, rowIndex, (5 + dataColumnCountForSide1 + customColumnCount1 + totalColumnCount + offsetColumns1), entry2, "Max", entry2.Max, isMax2, false);
                    }
                    if (isLength)
                    {
                        CreateCell(document, worksheet, row, rowIndex, (5 + dataColumnCountForSide1 + customColumnCount1 + totalColumnCount + offsetColumns2), entry2, "Length", entry2.Length, isLength2, true);
                    }
                    if (isDataType)
                    {
                        CreateCell(document, worksheet, row, rowIndex, (5 + dataColumnCountForSide1 + customColumnCount1 + totalColumnCount + offsetColumns3), entry2, "DataType", entry2.DataType, isDataType2, false);
                    }
                    if (isTable)
                    {
                        CreateCell(document, worksheet, row, rowIndex, (5 + dataColumnCountForSide1 + customColumnCount1 + totalColumnCount + offsetColumns4), entry2, "Table", entry2.Table, isTable2, false);
                    }
                    if (includeDataColumn)
                    {
                        // The right Data column sits after the right side's optional columns,
                        // where the header placed it.
                        CreateCell(document, worksheet, row, rowIndex, 5 + dataColumnCountForSide1 + customColumnCount1 + totalColumnCount + totalColumnCount, entry2, "Entries", entry2.Entries, isEntries2, false);
                    }

                    // Create custom column cell entry2
                    for (int columnIndex = 0; columnIndex < customColumnCount2; columnIndex++)
                    {
                        CustomColumn customColumn = gapAnalysisDifference2.FieldComparisonsModel.VisibleCustomColumns[columnIndex];
                        string pickListName = ComboBoxCustomColumnPickListIds.ContainsKey(customColumn) ? ComboBoxCustomColumnPickListIds[customColumn] : null;
                        string propertyValue = entry2.GetCustomPropertyValue(customColumn.Name);
                        bool isPropertyDifferent = gapAnalysisReportAttributes.Contains(DifferenceAttributeType.Read(customColumn.Name));
                        // Matches col2DrawingColumnIndex in AddFieldHeader: the data count twice
                        // and the optional count twice.
                        int drawingColumnIndex = 5 + (2 * dataColumnCountForSide1) + customColumnCount1 + totalColumnCount + totalColumnCount + columnIndex;

                        // Set pick list
                        dataValidations.AddDataValidation(pickListName, rowIndex + 1, drawingColumnIndex + 1);

                        CreateCell(document, worksheet, row, rowIndex, drawingColumnIndex, entry2, customColumn.Name, propertyValue, pickListName, isPropertyDifferent, false);
                    }

                    rowIndex++;
                }
            }

            // Inserted once after all rows; nothing is added when no validations were collected.
            InsertDataValidation(worksheet, dataValidations);
        }

        /// <summary>
        /// Builds the table headers: TableId, the optional Description, the always-present Value,
        /// the optional Comment, then the custom columns. Value is not counted in totalColumnCount;
        /// the constant terms account for it, which is why the right block starts at 3 +
        /// customColumnCount1 + totalColumnCount. With Description and Comment chosen and no custom
        /// columns (totalColumnCount 2), the left block has TableId 0, Description 1, Value 2 and
        /// Comment 3. The spacer is column 4 and the right block spans 5 to 8.
        /// </summary>
        private static void AddTableHeader(SpreadsheetDocument document, Worksheet worksheet, GapAnalysisDifferences gapAnalysisDifference1, GapAnalysisDifferences gapAnalysisDifference2,
            HashSet<string> columns, string leftSpecName, string rightSpecName)
        {
            List<CustomColumn> customColumns1 = gapAnalysisDifference1.TableComparisonsModel.VisibleCustomColumns;
            List<CustomColumn> customColumns2 = gapAnalysisDifference2.TableComparisonsModel.VisibleCustomColumns;

            int customColumnCount1 = customColumns1.Count;
            int customColumnCount2 = customColumns2.Count;

            // Check what column to display
            bool isDescription = columns.Contains(COLUMNS_TABLE_DESCRIPTION);
            bool isComment = columns.Contains(COLUMNS_TABLE_COMMENT);

            // Set total column count and offset columns
            int totalColumnCount = (isDescription ? 1 : 0) + (isComment ? 1 : 0);
            // Value and Comment move one column right when Description is shown.
            int offsetColumns1 = isDescription ? 1 : 0;

            string lblTable_TableId = ResourceUtil.GetResource(Resource.ResourceManager, "lblTable_TableId");
            string lblLabel_Label = ResourceUtil.GetResource(Resource.ResourceManager, "lblLabel_Label");
            string lblTable_Value = ResourceUtil.GetResource(Resource.ResourceManager, "lblTable_Value");
            string lblTable_Comment = ResourceUtil.GetResource(Resource.ResourceManager, "lblTable_Comment");

            // TableId gets a wide column on both sides up front.
            worksheet.CreateColumn(0, 0, 30);
            worksheet.CreateColumn(3 + customColumnCount1 + totalColumnCount, 3 + customColumnCount1 + totalColumnCount, 30);


            #region FirstRow
            document.UpdateValue(worksheet, 0, 0, leftSpecName, ARIAL_16_CENTER, CellValues.String);
            // The left merge ends at 1 + customColumnCount1 + totalColumnCount, the last column
            // before the spacer, with Value counted through the constant.
            worksheet.MergeCells(0, 0, 1 + customColumnCount1 + totalColumnCount);
            document.UpdateValue(worksheet, 0, 3 + customColumnCount1 + totalColumnCount, rightSpecName, ARIAL_16_CENTER, CellValues.String);
            worksheet.MergeCells(0, 3 + customColumnCount1 + totalColumnCount, (4 + customColumnCount1 + totalColumnCount) + (customColumnCount2 + totalColumnCount));
            #endregion

            #region SecondRow
            document.UpdateValue(worksheet, 1, 0, lblTable_TableId, HEADER_A_STYLE, CellValues.String);
            document.UpdateValue(worksheet, 1, 3 + customColumnCount1 + totalColumnCount, lblTable_TableId, HEADER_A_STYLE, CellValues.String);

            if (isDescription)
            {
                // Description, when shown, is column 1 and pushes Value and Comment one column
                // right.
                worksheet.CreateColumn(1, 1, 40);
                worksheet.CreateColumn(4 + customColumnCount1 + totalColumnCount, 4 + customColumnCount1 + totalColumnCount, 40);

                document.UpdateValue(worksheet, 1, 1, lblLabel_Label, HEADER_B_STYLE, CellValues.String);
                document.UpdateValue(worksheet, 1, 4 + customColumnCount1 + totalColumnCount, lblLabel_Label, HEADER_B_STYLE, CellValues.String);
            }

            // Value is always laid out, at 1 + offsetColumns1 on the left and the matching column
            // on the right.
            worksheet.CreateColumn(1 + offsetColumns1, 1 + offsetColumns1, 10);
            worksheet.CreateColumn(4 + customColumnCount1 + totalColumnCount + offsetColumns1, 4 + customColumnCount1 + totalColumnCount + offsetColumns1, 10);

            document.UpdateValue(worksheet, 1, 1 + offsetColumns1, lblTable_Value, HEADER_B_STYLE, CellValues.String);
            document.UpdateValue(worksheet, 1, 4 + customColumnCount1 + totalColumnCount + offsetColumns1, lblTable_Value, HEADER_B_STYLE, CellValues.String);

            if (isComment)
            {
                worksheet.CreateColumn(2 + offsetColumns1, 2 + offsetColumns1, 25);
                worksheet.CreateColumn(5 + customColumnCount1 + totalColumnCount + offsetColumns1, 5 + customColumnCount1 + totalColumnCount + offsetColumns1, 25);

                // Comment takes the closing HEADER_C_STYLE only when its side has no custom
                // columns.
                document.UpdateValue(worksheet, 1, 2 + offsetColumns1, lblTable_Comment, customColumnCount1 > 0 ? HEADER_B_STYLE : HEADER_C_STYLE, CellValues.String);
                document.UpdateValue(worksheet, 1, 5 + customColumnCount1 + totalColumnCount + offsetColumns1, lblTable_Comment, customColumnCount2 > 0 ? HEADER_B_STYLE : HEADER_C_STYLE, CellValues.String);
            }

            // Create spacing column
            worksheet.CreateColumn(2 + totalColumnCount + customColumnCount1, 2 + totalColumnCount + customColumnCount1, 2);
            #endregion

            // Add custom column headers
            for (int index = 0; index < Math.Max(customColumnCount1, customColumnCount2); index++)
            {
                // The loop runs to the longer custom list; the right cell reads customColumns2
                // directly.
                CustomColumn customColumn = customColumnCount1 > index ? customColumns1[index] : customColumns2[index];
                if (customColumnCount1 > index)
                {
                    // Left custom columns follow Comment, starting at 2 + totalColumnCount.
                    worksheet.CreateColumn(2 + totalColumnCount + index, 2 + totalColumnCount + index, 25);
                }
                if (customColumnCount2 > index)
                {
                    worksheet.CreateColumn(5 + customColumnCount1 + totalColumnCount + totalColumnCount + index, 5 + customColumnCount1 + totalColumnCount + totalColumnCount + index, 25);
                }

                if (customColumnCount1 > index)
                {
                    document.UpdateValue(worksheet, 1, 2 + totalColumnCount + index, customColumn.DisplayName.ToUpper(), index < customColumnCount1 - 1 ? HEADER_B_STYLE : HEADER_C_STYLE, CellValues.String);

                }
                if (customColumnCount2 > index)
                {
                    document.UpdateValue(worksheet, 1, 5 + customColumnCount1 + totalColumnCount + totalColumnCount + index, customColumns2[index].DisplayName.ToUpper(), index < customColumnCount2 - 1 ? HEADER_B_STYLE : HEADER_C_STYLE, CellValues.String);
                }
            }
        }

        /// <summary>
        /// Writes table rows with the AddTableHeader layout; TableId is never styled as compared.
        /// Only custom columns with pick lists get validations here, since the table sheet has no
        /// Usage column.
        /// </summary>
        private static void AddTableEntries(SpreadsheetDocument document, Worksheet worksheet, GapAnalysisDifferences gapAnalysisDifference1, GapAnalysisDifferences gapAnalysisDifference2,
            HashSet<string> columns, HashSet<int> filteredRows)
        {
            if (gapAnalysisDifference1 == null || gapAnalysisDifference2 == null)
            {
                return;
            }

            int rowIndex = 2;

            // The compared attributes are the table attributes merged with the table entry
            // attributes of the first object's filter.
            List<DifferenceAttributeType> gapAnalysisReportAttributes = gapAnalysisDifference1.GapAnalysisFilterModel.TableAttributes
                .Union(gapAnalysisDifference1.GapAnalysisFilterModel.TableEntryAttributes).ToList();

            // Set custom column count
            int customColumnCount1 = gapAnalysisDifference1.TableComparisonsModel.VisibleCustomColumns.Count;
            int customColumnCount2 = gapAnalysisDifference2.TableComparisonsModel.VisibleCustomColumns.Count;

            // Check what column to display
            bool isDescription = columns.Contains(COLUMNS_TABLE_DESCRIPTION);
            bool isComment = columns.Contains(COLUMNS_TABLE_COMMENT);

            // Set total column count and offset columns
            int totalColumnCount = (isDescription ? 1 : 0) + (isComment ? 1 : 0);
            // Same offset as the header, shifting Value and Comment when Description is shown.
            int offsetColumns1 = isDescription ? 1 : 0;

            // Initialize cell style
            bool isNewLine = false;
            // These flags style Description, Value and Comment; TableId uses isNewLine, which is
            // false.
            bool isDescription2 = gapAnalysisReportAttributes.Contains(DifferenceAttributeType.Description);
            bool isValue = gapAnalysisReportAttributes.Contains(DifferenceAttributeType.Value);
            bool isComment2 = gapAnalysisReportAttributes.Contains(DifferenceAttributeType.Comment);

            DataValidations dataValidations = new DataValidations();

            for (int i = 0; i < gapAnalysisDifference1.TableComparisonsModel.TableComparisonEntries.Count; i++)
            {
                if (filteredRows == null || filteredRows.Contains(i))
                {
                    // Rows are packed from row 2, as on the other sheets.
                    Row row = worksheet.CreateRow((uint)rowIndex);

                    TableComparisonEntry entry1 = gapAnalysisDifference1.TableComparisonsModel.TableComparisonEntries[i];
                    TableComparisonEntry entry2 = gapAnalysisDifference2.TableComparisonsModel.TableComparisonEntries[i];

                    // Create entry1 cell
                    CreateCell(document, worksheet, row, rowIndex, 0, entry1, "TableId", entry1.TableId, isNewLine, false);
                    if (isDescription)
                    {
                        CreateCell(document, worksheet, row, rowIndex, 1, entry1, "Description", entry1.Description, isDescription2, false);
                    }
                    // Value is written on every row and counts as compared when the Value
                    // attribute is in the filter.
                    CreateCell(document, worksheet, row, rowIndex, 1 + offsetColumns1, entry1, "Value", entry1.Value, isValue, false);
                    if (isComment)
                    {
                        CreateCell(document, worksheet, row, rowIndex, 2 + offsetColumns1, entry1, "Comment", entry1.Comment, isComment2, false);
                    }

                    // Create custom column cell entry1
                    for (int columnIndex = 0; columnIndex < customColumnCount1; columnIndex++)
                    {
                        // Left custom cells use the first object's visible columns and values.
                        CustomColumn customColumn = gapAnalysisDifference1.TableComparisonsModel.VisibleCustomColumns[columnIndex];
                        string pickListName = ComboBoxCustomColumnPickListIds.ContainsKey(customColumn) ? ComboBoxCustomColumnPickListIds[customColumn] : null;
                        string propertyValue = entry1.GetCustomPropertyValue(customColumn.Name);
                        bool isPropertyDifferent = gapAnalysisReportAttributes.Contains(DifferenceAttributeType.Read(customColumn.Name));
                        // Custom cells follow Comment at 2 + totalColumnCount + columnIndex.
                        int drawingColumnIndex = 2 + totalColumnCount + columnIndex;
                        // Set pick list
                        dataValidations.AddDataValidation(pickListName, rowIndex + 1, drawingColumnIndex + 1);

                        CreateCell(document, worksheet, row, rowIndex, drawingColumnIndex, entry1, customColumn.Name, propertyValue, pickListName, isPropertyDifferent, false);
                    }

                    // Create entry2 cell
                    CreateCell(document, worksheet, row, rowIndex, (3 + customColumnCount1 + totalColumnCount), entry2, "TableId", entry2.TableId, isNewLine, false);
                    if (isDescription)
                    {
                        CreateCell(document, worksheet, row, rowIndex, (4 + customColumnCount1 + totalColumnCount), entry2, "Description", entry2.Description, isDescription2, false);
                    }
                    // The right Value cell sits at 4 + customColumnCount1 + totalColumnCount +
                    // offsetColumns1; in the header's example, that is column 7.
                    CreateCell(document, worksheet, row, rowIndex, (4 + customColumnCount1 + totalColumnCount + offsetColumns1), entry2, "Value", entry2.Value, isValue, false);
                    if (isComment)
                    {
                        CreateCell(document, worksheet, row, rowIndex, (5 + customColumnCount1 + totalColumnCount + offsetColumns1), entry2, "Comment", entry2.Comment, isComment2, false);
                    }

                    // Create custom column cell entry2
                    for (int columnIndex = 0; columnIndex < customColumnCount2; columnIndex++)
                    {
                        // Right custom cells use the second object's columns but the first
                        // object's attribute list for styling.
                        CustomColumn customColumn = gapAnalysisDifference2.TableComparisonsModel.VisibleCustomColumns[columnIndex];
                        string pickListName = ComboBoxCustomColumnPickListIds.ContainsKey(customColumn) ? ComboBoxCustomColumnPickListIds[customColumn] : null;
                        string propertyValue = entry2.GetCustomPropertyValue(customColumn.Name);
                        bool isPropertyDifferent = gapAnalysisReportAttributes.Contains(DifferenceAttributeType.Read(customColumn.Name));
                        // Matches the right custom header columns: 5 + customColumnCount1 + twice
                        // totalColumnCount + columnIndex.
                        int drawingColumnIndex = 5 + customColumnCount1 + totalColumnCount + totalColumnCount + columnIndex;
                        // Set pick list
                        dataValidations.AddDataValidation(pickListName, rowIndex + 1, drawingColumnIndex + 1);

                        CreateCell(document, worksheet, row, rowIndex, drawingColumnIndex, entry2, customColumn.Name, propertyValue, pickListName, isPropertyDifferent, false);
                    }

                    rowIndex++;
                }
            }

            // Attached once after all rows; skipped when no pick list applied.
            InsertDataValidation(worksheet, dataValidations);
        }

        /// <summary>
        /// Overload for cells without a pick list name; it passes null for that argument.
        /// </summary>
        private static void CreateCell(SpreadsheetDocument document, Worksheet worksheet, Row row, int rowIndex, int columnIndex,
            BaseComparisonEntry entry1, string propertyName, string value, bool isEntryCompared, bool isNumberValue)
        {
            CreateCell(document, worksheet, row, rowIndex, columnIndex, entry1, propertyName, value, null, isEntryCompared, isNumberValue);
        }

        /// <summary>
        /// Picks one of three styles. DIFFERENT_VALUE_STYLE applies when the whole entry or this
        /// property is flagged different; otherwise SAME_VALUE_STYLE applies if the property took
        /// part in the comparison, and IGNORED_VALUE_STYLE if not. For example, an entry not
        /// flagged different, whose Usage is excluded from the filter, shows its Usage cell in
        /// IGNORED_VALUE_STYLE.
        /// </summary>
        private static void CreateCell(SpreadsheetDocument document, Worksheet worksheet, Row row, int rowIndex, int columnIndex,
            BaseComparisonEntry entry1, string propertyName, string value, string formula, bool isEntryCompared, bool isNumberValue)
        {
            // Set cell style
            uint styleId = entry1.IsDifferent || entry1.IsPropertyDifferent(propertyName) ? DIFFERENT_VALUE_STYLE : (isEntryCompared ? SAME_VALUE_STYLE : IGNORED_VALUE_STYLE);
            // Text or number is chosen only by isNumberValue, never by inspecting the value
            // string.
            document.CreateCell(worksheet, row, rowIndex, columnIndex, value, styleId, isNumberValue ? CellValues.Number : CellValues.String);
        }

        /// <summary>
        /// Attaches all collected validations to the sheet as one element.
        /// </summary>
        private static void InsertDataValidation(DocumentFormat.OpenXml.Spreadsheet.Worksheet worksheet, DataValidations dataValidations)
        {
            // Skipped when nothing was collected, for example a table sheet with no pick-list
            // custom columns.
            if (dataValidations.Count > 0)
            {
                // The worksheet schema orders dataValidations ahead of pageMargins, so the element
                // is placed before the sheet's PageMargins child rather than appended.
                worksheet.InsertBefore(dataValidations.GetOpenXmlElement() as DocumentFormat.OpenXml.Spreadsheet.DataValidations, worksheet.GetFirstChild<PageMargins>());
            }
        }
    }
}

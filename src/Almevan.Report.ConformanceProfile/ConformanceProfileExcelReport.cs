/*
 * Builds a multi-sheet Excel conformance report from a filtered specification with the Open XML
 * SDK. CreateReport starts from a copied template workbook, or falls back to a new blank workbook,
 * then fills five pages in a fixed order: profile, tables, data types (the Field page), segments
 * and trigger events. The table, field and segment pages each return a map from an element key to
 * a "Sheet!Cell" anchor, and later pages use those maps to turn type, table and segment names into
 * in-workbook hyperlinks, so that order cannot change. Page names and style indices live in static
 * fields that each CreateReport call resets before use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Report.ConformanceProfile.Resources;
using Almevan.Report.Util;
using Almevan.Shared;
using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Table;
using Almevan.Shared.Util;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Resource = Almevan.Report.ConformanceProfile.Resources.Resource;

namespace Almevan.Report.ConformanceProfile
{
    public class ConformanceProfileExcelReport
    {
        /// <summary>
        /// Style indices handed to SpreadsheetUtil for each kind of cell; InitializeStaticValues
        /// reassigns them and the fallback path sets them to 0, so only the values assigned during
        /// CreateReport take effect.
        /// </summary>
        private static uint TITLE_STYLE = 2;
        private static uint NORMAL_STYLE = 1;
        private static uint GRID_TEXT_STYLE = 9;
        private static uint HEADER_STYLE = 8;
        private static uint LINK_GRID_TEXT_STYLE = 11;
        private static uint HEADER_LEFT_STYLE = 4;
        private static uint HEADER_CENTER_STYLE = 5;
        private static uint HEADER_RIGHT_STYLE = 6;
        private static uint HEADER_SINGLE_STYLE = 7;
        /// <summary>
        /// Worksheet names, used both for GetWorksheet lookups and as the sheet part of hyperlink
        /// anchors; loaded from resources or, in the fallback, set to fixed names.
        /// </summary>
        private static string PAGE_PROFILE;
        private static string PAGE_TRIGGER_EVENT;
        private static string PAGE_SEGMENT;
        private static string PAGE_FIELD;
        private static string PAGE_TABLE;
        private static string CONFORMANCE_PROFILE_REPORT_TEMPLATE_PATH;

        /// <summary>
        /// Any exception while loading resources, copying the template, opening the copy or
        /// removing its Template sheet sends control to the catch block, which creates a new file
        /// at the same path instead.
        /// </summary>
        public static void CreateReport(CreateExcelReportArgs args)
        {
            // Assigned on both paths before any page is written.
            SpreadsheetDocument document = null;
            try
            {
                InitializeStaticValues();

                // copy template into report spreadsheet
                FileUtil.Copy(CONFORMANCE_PROFILE_REPORT_TEMPLATE_PATH, args.FilePath, true);

                // Opens the copy; the worksheet named Template is deleted so it does not appear
                // among the report pages.
                document = SpreadsheetUtil.OpenSpreadsheet(args.FilePath);
                SpreadsheetUtil.DeleteWorksheet(document, "Template");
            }
            catch
            {
                // create spreadsheet with default pages and styles
                PAGE_PROFILE = "Profile";
                // These fixed names overwrite any resource names already loaded, so they match the
                // sheets created below and every later GetWorksheet lookup finds its page.
                PAGE_TRIGGER_EVENT = "Trigger Event";
                PAGE_SEGMENT = "Segment";
                PAGE_FIELD = "Field";
                PAGE_TABLE = "Table";
                // Every style index becomes 0, so all cells in the fallback workbook share the
                // same style index.
                TITLE_STYLE = 0;
                NORMAL_STYLE = 0;
                GRID_TEXT_STYLE = 0;
                HEADER_STYLE = 0;
                LINK_GRID_TEXT_STYLE = 0;
                HEADER_LEFT_STYLE = 0;
                HEADER_CENTER_STYLE = 0;
                HEADER_RIGHT_STYLE = 0;
                HEADER_SINGLE_STYLE = 0;
                // Creates the workbook with exactly the five pages the Create*Page methods look
                // up.
                document = SpreadsheetUtil.CreateSpreadsheet(args.FilePath, new string[] { PAGE_PROFILE, PAGE_TRIGGER_EVENT, PAGE_SEGMENT, PAGE_FIELD, PAGE_TABLE });
            }

            // use specification custom template
            CustomTemplate customTemplate = !string.IsNullOrEmpty(args.SpecificationDefinition.CustomTemplateId) ? ApplicationContext.Instance.CommonSettings.GetCustomTemplateById(args.SpecificationDefinition.CustomTemplateId, CustomTemplateType.SpecificationDefinition) : null;

            // A null custom template is allowed and simply removes the custom columns. The profile
            // page links to nothing and can come first.
            CreateProfilePage(document, args.SpecificationFilter, customTemplate);
            // Tables first: the Field and Segment pages link table ids to the anchors returned
            // here.
            Dictionary<string, string> tableAddresses = CreateTablePage(document, args.SpecificationFilter, customTemplate);
            // Data types before segments, since segment rows link data type names into this map.
            Dictionary<string, string> fieldAddresses = CreateFieldPage(document, args.SpecificationFilter, customTemplate, tableAddresses);
            // The trigger event page needs the finished segment map, so it comes last.
            Dictionary<string, string> segmentAddresses = CreateSegmentPage(document, args.SpecificationFilter, customTemplate, tableAddresses, fieldAddresses);
            CreateTriggerEventPage(document, args.SpecificationFilter, customTemplate, segmentAddresses);

            // Reached only when every page was written without an exception.
            document.Close();
        }

        /// <summary>
        /// Loads localized page names and the template path, then restores the template style
        /// indices, undoing a previous call whose fallback set them all to 0.
        /// </summary>
        private static void InitializeStaticValues()
        {
            PAGE_PROFILE = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_PageProfile");
            PAGE_TRIGGER_EVENT = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_PageTriggerEvent");
            PAGE_SEGMENT = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_PageSegment");
            PAGE_FIELD = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_PageField");
            PAGE_TABLE = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_PageTable");
            // The template is read from a fixed path below the machine-wide common application
            // data folder.
            CONFORMANCE_PROFILE_REPORT_TEMPLATE_PATH = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Caristix", "Common", "Report", "ConformanceProfile", "Template - Conformance Profile Report.xlsx");
            TITLE_STYLE = 2;
            NORMAL_STYLE = 1;
            GRID_TEXT_STYLE = 9;
            HEADER_STYLE = 8;
            LINK_GRID_TEXT_STYLE = 11;
            HEADER_LEFT_STYLE = 4;
            HEADER_CENTER_STYLE = 5;
            HEADER_RIGHT_STYLE = 6;
            HEADER_SINGLE_STYLE = 7;
        }

        /// <summary>
        /// Writes the title block at fixed rows 2, 4, 6 and 8, then, when the specification has
        /// custom values and the template defines the specification-level control group, one block
        /// per printed control starting at row 10.
        /// </summary>
        private static void CreateProfilePage(SpreadsheetDocument document, SimpleSpecificationFilter specificationFilter, CustomTemplate customTemplate)
        {
            LibraryDocument library = specificationFilter.LibraryDocument;
            SpecificationDefinition specificationDefinition = specificationFilter.SpecificationDefinition;

            Worksheet sheet = SpreadsheetUtil.GetWorksheet(document, PAGE_PROFILE);
            var reportTitle = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_ReportTitle");
            var specificationDefinitionName = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_SpecificationDefinitionName");
            var specificationDefinitionDescription = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_SpecificationDefinitionDescription");
            var generatedDate = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_GeneratedDate");

            SpreadsheetUtil.UpdateValue(document, sheet, 2, 0, reportTitle, TITLE_STYLE, CellValues.String);
            // The name line is formatted with the library document's name, while the description
            // comes from the specification definition.
            SpreadsheetUtil.UpdateValue(document, sheet, 4, 1, string.Format(specificationDefinitionName, library.Name), NORMAL_STYLE, CellValues.String);
            SpreadsheetUtil.UpdateValue(document, sheet, 6, 1, string.Format(specificationDefinitionDescription, specificationDefinition.Description), NORMAL_STYLE, CellValues.String);
            // The generation time is formatted from the local clock at the moment the page is
            // written.
            SpreadsheetUtil.UpdateValue(document, sheet, 8, 1, string.Format(generatedDate, DateUtil.GetSystemFullDateTimeString(DateTime.Now)), NORMAL_STYLE, CellValues.String);

            if (specificationDefinition.CustomControlValues != null)
            {
                // Finds the template's specification-level control group by the enum name; with no
                // template, no such key or no controls in it, the custom section is skipped.
                var customControl = customTemplate?.CustomControls.ContainsKey(SpecificationDefinitionCustomControlType.SpecificationDefinitionCustomControls.ToString()) == true ? customTemplate.CustomControls[SpecificationDefinitionCustomControlType.SpecificationDefinitionCustomControls.ToString()] : null;

                if (customControl?.ContainsControl == true)
                {
                    int rowIndex = 10;

                    // loop through all controls
                    foreach (ICustomControl control in customControl.Controls)
                    {
                        // Controls not marked for printing produce no rows at all.
                        if (!control.Printed)
                        {
                            continue;
                        }

                        ICustomControlValue value = specificationDefinition.CustomControlValues.Values.ContainsKey(control.Name) ? specificationDefinition.CustomControlValues.Values[control.Name] : null;
                        // Skipped when the specification holds no value under this control's name
                        // or the stored value's type differs from the control's type.
                        if (value == null || control.Type != value.Type)
                        {
                            continue;
                        }

                        // The control name goes in column 0 on the current row as a header; its
                        // value is written below it from column 1.
                        SpreadsheetUtil.UpdateValue(document, sheet, rowIndex, 0, control.Name, HEADER_STYLE, CellValues.String);

                        switch (control.Type)
                        {
                            case CustomControlType.Grid:

                                // custom grid
                                CustomControlGrid customGrid = control as CustomControlGrid;
                                // A value that is not a grid value leaves only the name header for
                                // this control.
                                CustomControlValueGrid valueGrid = value as CustomControlValueGrid;
                                if (valueGrid != null)
                                {
                                    for (int columnIndex = 0; columnIndex < customGrid.CustomColumns.Count; columnIndex++)
                                    {
                                        // A single column gets the single style; otherwise the
                                        // first is left, the last right and any in between centre,
                                        // so three columns give left, centre, right.
                                        uint style = (columnIndex == 0) ? ((customGrid.CustomColumns.Count == 1) ? HEADER_SINGLE_STYLE : HEADER_LEFT_STYLE) : (columnIndex < (customGrid.CustomColumns.Count - 1)) ? HEADER_CENTER_STYLE : HEADER_RIGHT_STYLE;
                                        SpreadsheetUtil.UpdateValue(document, sheet, rowIndex + 1, 1 + columnIndex, customGrid.CustomColumns[columnIndex].DisplayName, style, CellValues.SharedString);
                                    }

                                    // Skips the name row and the column header row; with the name
                                    // at row 10 and two entries, entries land on rows 12 and 13,
                                    // rowIndex ends at 14 and the final increment makes it 15.
                                    rowIndex += 2;

                                    // loop through all entries
                                    for (int rowControlIndex = 0; rowControlIndex < valueGrid.Entries.Count; rowControlIndex++)
                                    {
                                        CustomControlValueGridEntry entry = valueGrid.Entries[rowControlIndex];
                                        var row = SpreadsheetUtil.CreateRow(sheet, (uint)rowIndex);
                                        for (int columnIndex = 0; columnIndex < customGrid.CustomColumns.Count; columnIndex++)
                                        {
                                            // Values are looked up by each column's Name, while
                                            // the header above shows its DisplayName.
                                            CreateCell(document, sheet, row, rowIndex, 1 + columnIndex, entry.GetCustomPropertyValue(customGrid.CustomColumns[columnIndex].Name), GRID_TEXT_STYLE);
                                        }

                                        rowIndex++;
                                    }
                                }
                                else
                                {
                                    // Moves one row past the name header, so the next control
                                    // starts after a blank row.
                                    rowIndex++;
                                }

                                break;

                            case CustomControlType.Image:

                                // custom image
                                CustomControlValueImage valueImage = value as CustomControlValueImage;
                                if (valueImage?.FileStream != null)
                                {
                                    // The image is placed with rowIndex + 1, 1, rowIndex + 15 and
                                    // 5 as its bounds; advancing 16 rows moves past the last
                                    // bounding row. Without a stream only the header is written.
                                    SpreadsheetUtil.InsertImage(sheet, rowIndex + 1, 1, rowIndex + 15, 5, valueImage.FileStream);
                                    rowIndex += 16;
                                }

                                break;

                            default:

                                // custom text
                                CustomControlValueText valueText = value as CustomControlValueText;
                                // Empty text writes nothing beyond the header, so the next control
                                // starts on the row right below it instead of three rows down.
                                if (valueText != null && !string.IsNullOrEmpty(valueText.Text))
                                {
                                    SpreadsheetUtil.UpdateValue(document, sheet, rowIndex + 1, 1, valueText.Text, NORMAL_STYLE, CellValues.String);
                                    rowIndex += 2;
                                }

                                break;
                        }

                        // Moves past the control's last row; after a grid, image or text this
                        // leaves one blank row, while a header with nothing under it is followed
                        // directly by the next control.
                        rowIndex++;
                    }
                }
            }
        }

        /// <summary>
        /// Lists each selected message in key order with its trigger event, description and nested
        /// segment structure, linking each segment name to its block on the Segment page through
        /// segmentAddresses.
        /// </summary>
        private static void CreateTriggerEventPage(SpreadsheetDocument document,
                                                   SimpleSpecificationFilter specificationFilter,
                                                   CustomTemplate customTemplate,
                                                   Dictionary<string, string> segmentAddresses)
        {
            Worksheet sheet = SpreadsheetUtil.GetWorksheet(document, PAGE_TRIGGER_EVENT);
            SpecificationDefinition specificationDefinition = specificationFilter.SpecificationDefinition;
            var nameResource = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_TriggerEvent_Name");
            var triggerEventResource = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_TriggerEvent_TriggerEvent");
            var descriptionResource = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_TriggerEvent_Description");
            var segmentOrSegmentGroupResource = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_TriggerEvent_SegmentOrSegmentGroup");
            var hyperlinks = new Hyperlinks();

            // Column 0 holds only each message's title; column 1 carries the segment structure and
            // custom columns start at column 2.
            SpreadsheetUtil.CreateColumn(sheet, 0, 0, 3);
            SpreadsheetUtil.CreateColumn(sheet, 1, 1, 40);

            // Message-level custom columns come from the template's message control group; only
            // printed columns are kept, and without a template the list is empty so no extra
            // columns appear.
            var customControl = customTemplate?.FirstOrDefault<CustomControlGrid>(SpecificationDefinitionCustomControlType.MessageCustomControls.ToString());
            List<CustomColumn> customColumns = customControl?.CustomColumns != null ? customControl.CustomColumns.Where(p => p.Printed).ToList() : new List<CustomColumn>();
            for (int columnIndex = 0; columnIndex < customColumns.Count; columnIndex++)
            {
                SpreadsheetUtil.CreateColumn(sheet, 2 + columnIndex, 2 + columnIndex, 17);
            }

            if (specificationDefinition.Messages != null)
            {
                int rowIndex = 0;
                foreach (KeyValuePair<string, MessageDefinition> messagePair in specificationDefinition.Messages.OrderBy(m => m.Key).ToDictionary(p => p.Key, p => p.Value))
                {
                    // Unselected messages are skipped without consuming rows.
                    if (specificationFilter.ContainsSelectedMessageFilter(messagePair.Key))
                    {
                        bool isTriggerEventSet = !String.IsNullOrEmpty(messagePair.Value.TriggerEvent);
                        bool isDescriptionSet = specificationFilter.ExportDescription && !String.IsNullOrEmpty(messagePair.Value.Description);
                        // Each optional line takes two rows, so the span is 0, 2 or 4, and the
                        // structure header moves down by it.
                        int rowNameSpan = ((isTriggerEventSet) ? 2 : 0) + ((isDescriptionSet) ? 2 : 0);
                        SpreadsheetUtil.UpdateValue(document, sheet, rowIndex, 0, string.Format(nameResource, messagePair.Key, messagePair.Value.EventDesc), HEADER_STYLE, CellValues.String);

                        if (isTriggerEventSet)
                        {
                            SpreadsheetUtil.UpdateValue(document, sheet, rowIndex + 2, 1, string.Format(triggerEventResource, messagePair.Value.TriggerEvent), NORMAL_STYLE, CellValues.String);
                        }

                        if (isDescriptionSet)
                        {
                            // The description goes two rows lower when a trigger event line sits
                            // above it.
                            SpreadsheetUtil.UpdateValue(document, sheet, rowIndex + 2 + ((isTriggerEventSet) ? 2 : 0), 1, string.Format(descriptionResource, messagePair.Value.Description), NORMAL_STYLE, CellValues.String);
                        }

                        // The structure header sits two rows below the title plus the span; with
                        // no custom columns it is one cell with the single style.
                        SpreadsheetUtil.UpdateValue(document, sheet, rowIndex + 2 + rowNameSpan, 1, segmentOrSegmentGroupResource, (customColumns.Count > 0) ? HEADER_LEFT_STYLE : HEADER_SINGLE_STYLE, CellValues.SharedString);
                        for (int columnIndex = 0; columnIndex < customColumns.Count; columnIndex++)
                        {
                            SpreadsheetUtil.UpdateValue(document, sheet, rowIndex + 2 + rowNameSpan, 2 + columnIndex, customColumns[columnIndex].DisplayName, (columnIndex < (customColumns.Count - 1)) ? HEADER_CENTER_STYLE : HEADER_RIGHT_STYLE, CellValues.SharedString);
                        }

                        // With both optional lines: title at r, trigger at r + 2, description at r
                        // + 4, header at r + 6, so rowIndex becomes r + 7, the first data row;
                        // with neither, the header is at r + 2 and data starts at r + 3.
                        rowIndex += rowNameSpan + 3;
                        // A message's single top-level segment reference is written before its
                        // group and segment list.
                        if (messagePair.Value.ContainsSegmentReference)
                        {
                            var row = SpreadsheetUtil.CreateRow(sheet, (uint)rowIndex);
                            // CreateCell returns the cell reference, which becomes the hyperlink
                            // source; a null name gets no link.
                            string messageOrSegmentCell = CreateCell(document, sheet, row, rowIndex, 1, messagePair.Value.SegmentReference.Name, GRID_TEXT_STYLE);

                            if (messagePair.Value.SegmentReference.Name != null)
                            {
                                // Hyperlinks are collected in one Hyperlinks object and attached
                                // to the sheet once, after all messages are written.
                                SpreadsheetUtil.AddHyperlinkToCell(sheet, hyperlinks, segmentAddresses, messageOrSegmentCell, messagePair.Value.SegmentReference.Name, LINK_GRID_TEXT_STYLE);
                            }

                            for (int columnIndex = 0; columnIndex < customColumns.Count; columnIndex++)
                            {
                                // Custom values of the top-level segment are read by column Name,
                                // in the same column order as the header.
                                CreateCell(document, sheet, row, rowIndex, 2 + columnIndex, messagePair.Value.SegmentReference.GetCustomPropertyValue(customColumns[columnIndex].Name), GRID_TEXT_STYLE);
                            }

                            rowIndex++;
                        }

                        if (messagePair.Value.ContainsSegmentGroupOrSegmentReferences)
                        {
                            // Nesting starts at level 0 for each message; rowIndex is passed by
                            // reference, so the recursion leaves it on the row after the last one
                            // written.
                            int rowAttributeLevel = 0;
                            hyperlinks = AddSegmentListStructure(messagePair.Value.SegmentGroupOrSegmentReferences, document, sheet, customColumns, segmentAddresses, hyperlinks, ref rowIndex, ref rowAttributeLevel);
                        }

                        // Blank separator row between messages.
                        rowIndex++;
                    }
                }
            }

            // Attaches every collected link in one step, then saves the worksheet.
            SpreadsheetUtil.AddHyperlinksToPage(sheet, hyperlinks);

            sheet.Save();
        }

        /// <summary>
        /// Writes one block per selected segment, ordered by ReportOrder and then by key, and
        /// returns a map from segment Name to its title anchor for the trigger event page.
        /// </summary>
        private static Dictionary<string, string> CreateSegmentPage(SpreadsheetDocument document,
                                                                    SimpleSpecificationFilter specificationFilter,
                                                                    CustomTemplate customTemplate,
                                                                    Dictionary<string, string> tableAddresses,
                                                                    Dictionary<string, string> fieldAddresses)
        {
            Worksheet sheet = SpreadsheetUtil.GetWorksheet(document, PAGE_SEGMENT);
            SpecificationDefinition specificationDefinition = specificationFilter.SpecificationDefinition;
            var nameResource = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_Segment_Name");
            var segmentIdResource = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_Segment_SegmentId");
            var descriptionResource = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_Segment_Description");
            var sequenceResource = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_Segment_ElementSequence");
            var ignoreResource = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_Segment_ElementIgnore");
            var lengthResource = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_Segment_ElementLength");
            var dataTypeResource = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_Segment_ElementDataType");
            var usageResource = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_Segment_ElementUsage");
            var maxResource = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_Segment_ElementMax");
            var tableIdResource = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_Segment_ElementTableId");
            var nameDataResource = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_Segment_ElementName");
            var  segmentAddresses = new Dictionary<string, string>();
            var  hyperlinks = new Hyperlinks();
            // Used both to filter element rows and to collapse the ignore column.
            var includeIgnoredElements = !specificationFilter.ExcludeIgnoredElements;

            SpreadsheetUtil.CreateColumn(sheet, 0, 0, 4);
            SpreadsheetUtil.CreateColumn(sheet, 1, 1, 8);
            // The ignore column gets width 0 when ignored elements are excluded; every remaining
            // row would leave it empty anyway.
            SpreadsheetUtil.CreateColumn(sheet, 2, 2, (includeIgnoredElements ? 9.5 : 0));
            SpreadsheetUtil.CreateColumn(sheet, 3, 3, 9.5);
            SpreadsheetUtil.CreateColumn(sheet, 4, 4, 12.5);
            SpreadsheetUtil.CreateColumn(sheet, 5, 5, 6.5);
            SpreadsheetUtil.CreateColumn(sheet, 6, 6, 7.5);
            SpreadsheetUtil.CreateColumn(sheet, 7, 7, 40);
            SpreadsheetUtil.CreateColumn(sheet, 8, 8, 40);

            // Uses the same field-level control group as the Field page, so both pages show the
            // same custom columns, here starting at column 9.
            var customControl = customTemplate?.FirstOrDefault<CustomControlGrid>(SpecificationDefinitionCustomControlType.FieldCustomControls.ToString());
            List<CustomColumn> customColumns = customControl?.CustomColumns != null ? customControl.CustomColumns.Where(p => p.Printed).ToList() : new List<CustomColumn>();
            for (int columnIndex = 0; columnIndex < customColumns.Count; columnIndex++)
            {
                SpreadsheetUtil.CreateColumn(sheet, 9 + columnIndex, 9 + columnIndex, 18);
            }

            if (specificationDefinition.Segments != null)
            {
                int rowCounter = 0;
                foreach (KeyValuePair<string, SegmentDefinition> segmentPair in specificationDefinition.Segments.OrderBy(p => p.Value.ReportOrder).ThenBy(p => p.Key).ToDictionary(p => p.Key, p => p.Value))
                {
                    // Unselected segments write nothing and are not added to segmentAddresses.
                    if (specificationFilter.ContainsSelectedSegmentFilter(segmentPair.Key))
                    {
                        var hasSegmentId = !string.IsNullOrEmpty(segmentPair.Value.SegmentId);
                        var hasDescription = specificationFilter.ExportDescription && !string.IsNullOrEmpty(segmentPair.Value.Description);
                        var rowNameSpan = (hasSegmentId ? 2 : 0) + (hasDescription ? 2 : 0);
                        // The title's cell reference becomes the link target; the map is keyed by
                        // the segment's Name rather than the dictionary key, and Add throws if two
                        // selected segments share a Name.
                        string cellReference = SpreadsheetUtil.UpdateValue(document, sheet, rowCounter, 0, string.Format(nameResource, segmentPair.Key, segmentPair.Value.LongName), HEADER_STYLE, CellValues.String);
                        segmentAddresses.Add(segmentPair.Value.Name, string.Format("{0}!{1}", PAGE_SEGMENT, cellReference));
                        if (hasSegmentId)
                        {
                            SpreadsheetUtil.UpdateValue(document, sheet, rowCounter + 2, 1, string.Format(segmentIdResource, segmentPair.Value.SegmentId), NORMAL_STYLE, CellValues.String);
                        }

                        if (hasDescription)
                        {
                            SpreadsheetUtil.UpdateValue(document, sheet, rowCounter + 2 + (hasSegmentId ? 2 : 0), 1, string.Format(descriptionResource, segmentPair.Value.Description), NORMAL_STYLE, CellValues.String);
                        }

                        // Unlike the trigger event page, the span is added before the header, so
                        // the header row is always rowCounter + 2 from here.
                        rowCounter += rowNameSpan;

                        if (segmentPair.Value.FieldReferences != null)
                        {
                            SpreadsheetUtil.UpdateValue(document, sheet, rowCounter + 2, 1, sequenceResource, HEADER_LEFT_STYLE, CellValues.SharedString);
                            SpreadsheetUtil.UpdateValue(document, sheet, rowCounter + 2, 2, ignoreResource, HEADER_CENTER_STYLE, CellValues.SharedString);
                            SpreadsheetUtil.UpdateValue(document, sheet, rowCounter + 2, 3, lengthResource, HEADER_CENTER_STYLE, CellValues.SharedString);
                            SpreadsheetUtil.UpdateValue(document, sheet, rowCounter + 2, 4, dataTypeResource, HEADER_CENTER_STYLE, CellValues.SharedString);
                            SpreadsheetUtil.UpdateValue(document, sheet, rowCounter + 2, 5, usageResource, HEADER_CENTER_STYLE, CellValues.SharedString);
                            SpreadsheetUtil.UpdateValue(document, sheet, rowCounter + 2, 6, maxResource, HEADER_CENTER_STYLE, CellValues.SharedString);
                            SpreadsheetUtil.UpdateValue(document, sheet, rowCounter + 2, 7, tableIdResource, HEADER_CENTER_STYLE, CellValues.SharedString);
                            // The name header takes the right edge style only when no custom
                            // column follows it.
                            SpreadsheetUtil.UpdateValue(document, sheet, rowCounter + 2, 8, nameDataResource, (customColumns.Count > 0) ? HEADER_CENTER_STYLE : HEADER_RIGHT_STYLE, CellValues.SharedString);
                            for (int columnIndex = 0; columnIndex < customColumns.Count; columnIndex++)
                            {
                                SpreadsheetUtil.UpdateValue(document, sheet, rowCounter + 2, 9 + columnIndex, customColumns[columnIndex].DisplayName, (columnIndex < (customColumns.Count - 1)) ? HEADER_CENTER_STYLE : HEADER_RIGHT_STYLE, CellValues.SharedString);
                            }

                            // The first field row goes directly below the header row.
                            rowCounter += 3;
                            // Ignored fields are dropped only when the filter excludes them.
                            foreach (FieldLink fieldReference in (segmentPair.Value.FieldReferences.Where(x => !x.Ignored || includeIgnoredElements)).ToList())
                            {
                                var row = SpreadsheetUtil.CreateRow(sheet, (uint)rowCounter);
                                // The sequence is the field's position in the unfiltered list, so
                                // excluded fields leave gaps: when the second of three fields is
                                // ignored and excluded, the rows show 1 and 3.
                                var fieldReferenceIndex = segmentPair.Value.FieldReferences.IndexOf(fieldReference);
                                CreateCell(document, sheet, row, rowCounter, 1, (fieldReferenceIndex + 1).ToString(), GRID_TEXT_STYLE);
                                CreateCell(document, sheet, row, rowCounter, 2, (fieldReference.Ignored ? "Y" : string.Empty), GRID_TEXT_STYLE);
                                // Length is written as a number cell; the sequence and every other
                                // column are text here.
                                CreateCell(document, sheet, row, rowCounter, 3, fieldReference.Length.ToString(), GRID_TEXT_STYLE, isNumberValue: true);
                                string dataTypeCell = CreateCell(document, sheet, row, rowCounter, 4, fieldReference.DataType, GRID_TEXT_STYLE);
                                if (fieldReference.DataType != null)
                                {
                                    // Data type names link to the Field page, whose addresses are
                                    // all known because that page was built first.
                                    SpreadsheetUtil.AddHyperlinkToCell(sheet, hyperlinks, fieldAddresses, dataTypeCell, fieldReference.DataType, LINK_GRID_TEXT_STYLE);
                                }

                                CreateCell(document, sheet, row, rowCounter, 5, fieldReference.Usage.ToString(), GRID_TEXT_STYLE);
                                // Max "*" is shown as Y, "1" as blank, and any other value, such
                                // as "5", as it is.
                                CreateCell(document, sheet, row, rowCounter, 6, (fieldReference.Max == "*" ? "Y" : ((fieldReference.Max != "1") ? fieldReference.Max : string.Empty)), GRID_TEXT_STYLE);
                                string tableCellReference = CreateCell(document, sheet, row, rowCounter, 7, fieldReference.Table, GRID_TEXT_STYLE);
                                if (fieldReference.Table != null)
                                {
                                    SpreadsheetUtil.AddHyperlinkToCell(sheet, hyperlinks, tableAddresses, tableCellReference, fieldReference.Table, LINK_GRID_TEXT_STYLE);
                                }

                                CreateCell(document, sheet, row, rowCounter, 8, fieldReference.Name, GRID_TEXT_STYLE);
                                for (int columnIndex = 0; columnIndex < customColumns.Count; columnIndex++)
                                {
                                    CreateCell(document, sheet, row, rowCounter, 9 + columnIndex, fieldReference.GetCustomPropertyValue(customColumns[columnIndex].Name), GRID_TEXT_STYLE);
                                }

                                rowCounter++;
                                // When the filter asks for it, the field's data type is expanded
                                // into component rows and, under each, subcomponent rows, two
                                // levels deep at most.
                                if (specificationFilter.IncludeComponentsAndSubComponentsInSegmentTable)
                                {
                                    FieldDefinition component = specificationDefinition.GetField(fieldReference.DataType);
                                    // Only a found, non-final type with more than one reference
                                    // left after filtering is expanded, so a type reduced to a
                                    // single component adds no rows.
                                    if (component != null && !component.IsFinal)
                                    {
                                        var fieldReferences = component.FieldReferences.Where(x => !x.Ignored || includeIgnoredElements).ToList();
                                        if (fieldReferences.Count > 1)
                                        {
                                            foreach (FieldLink reference in fieldReferences)
                                            {
                                                row = SpreadsheetUtil.CreateRow(sheet, (uint)rowCounter);
                                                var referenceIndex = component.FieldReferences.IndexOf(reference);
                                                // Joins the field and component positions, each
                                                // counted in its own unfiltered list: the second
                                                // component of field 3 shows 3.2.
                                                CreateCell(document, sheet, row, rowCounter, 1, string.Format("{0}.{1}", fieldReferenceIndex + 1, referenceIndex + 1), GRID_TEXT_STYLE);
                                                CreateCell(document, sheet, row, rowCounter, 2, (reference.Ignored ? "Y" : string.Empty), GRID_TEXT_STYLE);
                                                CreateCell(document, sheet, row, rowCounter, 3, reference.Length.ToString(), GRID_TEXT_STYLE, isNumberValue: true);
                                                dataTypeCell = CreateCell(document, sheet, row, rowCounter, 4, reference.DataType, GRID_TEXT_STYLE);
                                                if (!string.IsNullOrEmpty(reference.DataType))
                                                {
                                                    SpreadsheetUtil.AddHyperlinkToCell(sheet, hyperlinks, fieldAddresses, dataTypeCell, reference.DataType, LINK_GRID_TEXT_STYLE);
                                                }

                                                CreateCell(document, sheet, row, rowCounter, 5, reference.Usage.ToString(), GRID_TEXT_STYLE);
                                                CreateCell(document, sheet, row, rowCounter, 6, (reference.Max == "*" ? "Y" : ((reference.Max != "1") ? reference.Max : string.Empty)), GRID_TEXT_STYLE);
                                                tableCellReference = CreateCell(document, sheet, row, rowCounter, 7, reference.Table, GRID_TEXT_STYLE);
                                                if (!string.IsNullOrEmpty(reference.Table))
                                                {
                                                    SpreadsheetUtil.AddHyperlinkToCell(sheet, hyperlinks, tableAddresses, tableCellReference, reference.Table, LINK_GRID_TEXT_STYLE);
                                                }

                                                // Four leading spaces indent component names under
                                                // their field; subcomponents get eight.
                                                CreateCell(document, sheet, row, rowCounter, 8, string.Format("    {0}", reference.Name), GRID_TEXT_STYLE);
                                                for (int columnIndex = 0; columnIndex < customColumns.Count; columnIndex++)
                                                {
                                                    CreateCell(document, sheet, row, rowCounter, 9 + columnIndex, reference.GetCustomPropertyValue(customColumns[columnIndex].Name), GRID_TEXT_STYLE);
                                                }

                                                rowCounter++;

                                                // The same expansion rule, applied to the
                                                // component's own data type.
                                                FieldDefinition subcomponent = specificationDefinition.GetField(reference.DataType);
                                                if (subcomponent != null && !subcomponent.IsFinal)
                                                {
                                                    var referenceFields = subcomponent.FieldReferences.Where(x => !x.Ignored || includeIgnoredElements).ToList();
                                                    if (referenceFields.Count > 1)
                                                    {
                                                        foreach (FieldLink reference2 in referenceFields)
                                                        {
                                                            row = SpreadsheetUtil.CreateRow(sheet, (uint)rowCounter);
                                                            int subcomponentReferenceIndex = subcomponent.FieldReferences.IndexOf(reference2);
                                                            // Three-part sequence, such as 3.2.1 for the first
                                                            // subcomponent of component 3.2.
                                                            CreateCell(document, sheet, row, rowCounter, 1, string.Format("{0}.{1}.{2}", fieldReferenceIndex + 1, referenceIndex + 1, subcomponentReferenceIndex + 1), GRID_TEXT_STYLE);
                                                            CreateCell(document, sheet, row, rowCounter, 2, (reference2.Ignored ? "Y" : string.Empty), GRID_TEXT_STYLE);
                                                            CreateCell(document, sheet, row, rowCounter, 3, reference2.Length.ToString(), GRID_TEXT_STYLE, isNumberValue: true);
                                                            dataTypeCell = CreateCell(document, sheet, row, rowCounter, 4, reference2.DataType, GRID_TEXT_STYLE);
                                                            if (!string.IsNullOrEmpty(reference2.DataType))
                                                            {
                                                                SpreadsheetUtil.AddHyperlinkToCell(sheet, hyperlinks, fieldAddresses, dataTypeCell, reference2.DataType, LINK_GRID_TEXT_STYLE);
                                                            }

                                                            CreateCell(document, sheet, row, rowCounter, 5, reference2.Usage.ToString(), GRID_TEXT_STYLE);
                                                            CreateCell(document, sheet, row, rowCounter, 6, (reference2.Max == "*" ? "Y" : ((reference2.Max != "1") ? reference2.Max : string.Empty)), GRID_TEXT_STYLE);
                                                            tableCellReference = CreateCell(document, sheet, row, rowCounter, 7, reference2.Table, GRID_TEXT_STYLE);
                                                            if (!string.IsNullOrEmpty(reference2.Table))
                                                            {
                                                                SpreadsheetUtil.AddHyperlinkToCell(sheet, hyperlinks, tableAddresses, tableCellReference, reference2.Table, LINK_GRID_TEXT_STYLE);
                                                            }

                                                            CreateCell(document, sheet, row, rowCounter, 8, string.Format("        {0}", reference2.Name), GRID_TEXT_STYLE);
                                                            for (int columnIndex = 0; columnIndex < customColumns.Count; columnIndex++)
                                                            {
                                                                CreateCell(document, sheet, row, rowCounter, 9 + columnIndex, reference2.GetCustomPropertyValue(customColumns[columnIndex].Name), GRID_TEXT_STYLE);
                                                            }

                                                            rowCounter++;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A segment without field references still moves one row down before
                            // the blank separator.
                            rowCounter++;
                        }

                        // Blank row between segment blocks.
                        rowCounter++;
                    }
                }
            }

            // Links are attached once, after all blocks are written.
            SpreadsheetUtil.AddHyperlinksToPage(sheet, hyperlinks);

            return segmentAddresses;
        }

        /// <summary>
        /// Writes one block per selected data type in key order and returns a map from each type's
        /// DataType value to its title anchor, used by the Segment page and by this page's own
        /// links.
        /// </summary>
        private static Dictionary<string, string> CreateFieldPage(SpreadsheetDocument document,
                                                                  SimpleSpecificationFilter specificationFilter,
                                                                  CustomTemplate customTemplate,
                                                                  Dictionary<string, string> tableAddresses)
        {
            Worksheet worksheet = SpreadsheetUtil.GetWorksheet(document, PAGE_FIELD);
            SpecificationDefinition specificationDefinition = specificationFilter.SpecificationDefinition;
            var nameResource = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_DataType_Name");
            var descriptionResource = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_DataType_Description");
            var sequenceResource = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_DataType_ElementSequence");
            var ignoreResource = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_DataType_ElementIgnore");
            var lengthResource = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_DataType_ElementLength");
            var dataTypeResource = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_DataType_ElementDataType");
            var usageResource = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_DataType_ElementUsage");
            var tableIdResource = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_DataType_ElementTableId");
            var nameDataResource = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_DataType_ElementName");
            var fieldAddresses = new Dictionary<string, string>();
            var hyperlinks = new Hyperlinks();
            // Data type links on this page are queued, because a component can name a type whose
            // block comes later in key order and is not yet in fieldAddresses.
            var hyperlinkAction = new List<Action>();
            var includeIgnoredElements = !specificationFilter.ExcludeIgnoredElements;

            SpreadsheetUtil.CreateColumn(worksheet, 0, 0, 3);
            // Same layout as the Segment page without the Max column, so custom columns start at
            // column 8.
            SpreadsheetUtil.CreateColumn(worksheet, 1, 1, 6);
            SpreadsheetUtil.CreateColumn(worksheet, 2, 2, (includeIgnoredElements ? 9.5 : 0));
            SpreadsheetUtil.CreateColumn(worksheet, 3, 3, 9.5);
            SpreadsheetUtil.CreateColumn(worksheet, 4, 4, 12.5);
            SpreadsheetUtil.CreateColumn(worksheet, 5, 5, 6.5);
            SpreadsheetUtil.CreateColumn(worksheet, 6, 6, 40);
            SpreadsheetUtil.CreateColumn(worksheet, 7, 7, 40);

            var customControl = customTemplate?.FirstOrDefault<CustomControlGrid>(SpecificationDefinitionCustomControlType.FieldCustomControls.ToString());
            List<CustomColumn> customColumns = customControl?.CustomColumns != null ? customControl.CustomColumns.Where(p => p.Printed).ToList() : new List<CustomColumn>();
            for (int columnIndex = 0; columnIndex < customColumns.Count; columnIndex++)
            {
                SpreadsheetUtil.CreateColumn(worksheet, 8 + columnIndex, 8 + columnIndex, 18);
            }

            if (specificationDefinition.Fields != null)
            {
                int rowCounter = 0;
                foreach (KeyValuePair<string, FieldDefinition> fieldPair in specificationDefinition.Fields.OrderBy(p => p.Key).ToDictionary(p => p.Key, p => p.Value))
                {
                    // Unselected types write nothing and are not added to fieldAddresses.
                    if (!specificationFilter.ContainsSelectedDataTypeFilter(fieldPair.Key))
                    {
                        continue;
                    }

                    var hasDescription = specificationFilter.ExportDescription && !string.IsNullOrEmpty(fieldPair.Value.Description);
                    // Only the description is optional here, so the span is 0 or 2.
                    var rowNameSpan = (hasDescription ? 2 : 0);
                    string cellReference = SpreadsheetUtil.UpdateValue(document, worksheet, rowCounter, 0, string.Format(nameResource, fieldPair.Key, fieldPair.Value.Name), HEADER_STYLE, CellValues.String);
                    // Keyed by the type's DataType value rather than the dictionary key; a
                    // repeated value makes Add throw.
                    fieldAddresses.Add(fieldPair.Value.DataType, string.Format("{0}!{1}", PAGE_FIELD, cellReference));
                    if (hasDescription)
                    {
                        SpreadsheetUtil.UpdateValue(document, worksheet, rowCounter + 2, 1, string.Format(descriptionResource, fieldPair.Value.Description), NORMAL_STYLE, CellValues.String);
                    }

                    rowCounter += rowNameSpan;

                    if (fieldPair.Value.FieldReferences != null)
                    {
                        SpreadsheetUtil.UpdateValue(document, worksheet, rowCounter + 2, 1, sequenceResource, HEADER_LEFT_STYLE, CellValues.SharedString);
                        SpreadsheetUtil.UpdateValue(document, worksheet, rowCounter + 2, 2, ignoreResource, HEADER_CENTER_STYLE, CellValues.SharedString);
                        SpreadsheetUtil.UpdateValue(document, worksheet, rowCounter + 2, 3, lengthResource, HEADER_CENTER_STYLE, CellValues.SharedString);
                        SpreadsheetUtil.UpdateValue(document, worksheet, rowCounter + 2, 4, dataTypeResource, HEADER_CENTER_STYLE, CellValues.SharedString);
                        SpreadsheetUtil.UpdateValue(document, worksheet, rowCounter + 2, 5, usageResource, HEADER_CENTER_STYLE, CellValues.SharedString);
                        SpreadsheetUtil.UpdateValue(document, worksheet, rowCounter + 2, 6, tableIdResource, HEADER_CENTER_STYLE, CellValues.SharedString);
                        SpreadsheetUtil.UpdateValue(document, worksheet, rowCounter + 2, 7, nameDataResource, (customColumns.Count > 0) ? HEADER_CENTER_STYLE : HEADER_RIGHT_STYLE, CellValues.SharedString);
                        for (int columnIndex = 0; columnIndex < customColumns.Count; columnIndex++)
                        {
                            SpreadsheetUtil.UpdateValue(document, worksheet, rowCounter + 2, 8 + columnIndex, customColumns[columnIndex].DisplayName, (columnIndex < (customColumns.Count - 1)) ? HEADER_CENTER_STYLE : HEADER_RIGHT_STYLE, CellValues.SharedString);
                        }

                        // The first component row goes directly below the header row.
                        rowCounter += 3;

                        foreach (FieldLink component in fieldPair.Value.FieldReferences.Where(x => !x.Ignored || includeIgnoredElements).ToList())
                        {
                            var row = SpreadsheetUtil.CreateRow(worksheet, (uint)rowCounter);
                            // As on the Segment page, the sequence counts positions in the
                            // unfiltered list, so excluded components leave gaps.
                            var componentIndex = fieldPair.Value.FieldReferences.IndexOf(component);
                            // Unlike the Segment page, the sequence here is written as a number
                            // cell.
                            CreateCell(document, worksheet, row, rowCounter, 1, (componentIndex + 1).ToString(), GRID_TEXT_STYLE, isNumberValue: true);
                            CreateCell(document, worksheet, row, rowCounter, 2, (component.Ignored ? "Y" : string.Empty), GRID_TEXT_STYLE);
                            CreateCell(document, worksheet, row, rowCounter, 3, component.Length.ToString(), GRID_TEXT_STYLE, isNumberValue: true);
                            string dataTypeCellReference = CreateCell(document, worksheet, row, rowCounter, 4, component.DataType, GRID_TEXT_STYLE);
                            if (component.DataType != null)
                            {
                                // The lambda captures the loop variable and a local declared
                                // inside this iteration, so each queued link keeps its own cell
                                // and data type.
                                hyperlinkAction.Add(() => SpreadsheetUtil.AddHyperlinkToCell(worksheet, hyperlinks, fieldAddresses, dataTypeCellReference, component.DataType, LINK_GRID_TEXT_STYLE));
                            }

                            CreateCell(document, worksheet, row, rowCounter, 5, component.Usage.ToString(), GRID_TEXT_STYLE);
                            string tableCellReference = CreateCell(document, worksheet, row, rowCounter, 6, component.Table, GRID_TEXT_STYLE);
                            if (component.Table != null)
                            {
                                // Table links are added at once, since the Table page has already
                                // filled tableAddresses.
                                SpreadsheetUtil.AddHyperlinkToCell(worksheet, hyperlinks, tableAddresses, tableCellReference, component.Table, LINK_GRID_TEXT_STYLE);
                            }

                            CreateCell(document, worksheet, row, rowCounter, 7, component.Name, GRID_TEXT_STYLE);
                            for (int columnIndex = 0; columnIndex < customColumns.Count; columnIndex++)
                            {
                                CreateCell(document, worksheet, row, rowCounter, 8 + columnIndex, component.GetCustomPropertyValue(customColumns[columnIndex].Name), GRID_TEXT_STYLE);
                            }

                            rowCounter++;
                        }
                    }
                    else
                    {
                        // A type without field references still moves a row down before the
                        // separator.
                        rowCounter++;
                    }

                    rowCounter++;
                }
            }

            // Runs the queued data type links now that every selected type has an address.
            foreach (var action in hyperlinkAction)
            {
                action.Invoke();
            }

            SpreadsheetUtil.AddHyperlinksToPage(worksheet, hyperlinks);

            return fieldAddresses;
        }

        /// <summary>
        /// Writes one block per selected table in key order: a title, a type line and, when entries
        /// exist, a value grid. Returns a map from table Id to title anchor, built before the other
        /// pages so they can link to it.
        /// </summary>
        private static Dictionary<string, string> CreateTablePage(SpreadsheetDocument document,
                                                                  SimpleSpecificationFilter specificationFilter,
                                                                  CustomTemplate customTemplate)
        {
            Worksheet sheet = SpreadsheetUtil.GetWorksheet(document, PAGE_TABLE);
            SpecificationDefinition specificationDefinition = specificationFilter.SpecificationDefinition;
            var nameResource = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_Table_Name");
            var typeResource = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_Table_Type");
            var valueResource = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_Table_Value");
            var descriptionResource = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_Table_Description");
            var commentResource = ResourceUtil.GetResource(Resource.ResourceManager, "lblExcelReport_Table_Comment");
            var tableAddresses = new Dictionary<string, string>();

            SpreadsheetUtil.CreateColumn(sheet, 0, 0, 3);
            SpreadsheetUtil.CreateColumn(sheet, 1, 1, 20);
            SpreadsheetUtil.CreateColumn(sheet, 2, 2, 40);
            SpreadsheetUtil.CreateColumn(sheet, 3, 3, 40);

            // Table custom columns come from the template's table control group and start at
            // column 4.
            var customControl = customTemplate?.FirstOrDefault<CustomControlGrid>(SpecificationDefinitionCustomControlType.TableCustomControls.ToString());
            List<CustomColumn> customColumns = customControl?.CustomColumns != null ? customControl.CustomColumns.Where(p => p.Printed).ToList() : new List<CustomColumn>();
            for (int columnIndex = 0; columnIndex < customColumns.Count; columnIndex++)
            {
                SpreadsheetUtil.CreateColumn(sheet, 4 + columnIndex, 4 + columnIndex, 18);
            }

            // Without a table library or its entries the page stays empty and the returned map is
            // empty.
            if (specificationDefinition.TableLibrary?.TableEntries != null)
            {
                int rowCounter = 0;
                foreach (KeyValuePair<string, TableMetadata> tablePair in specificationDefinition.TableLibrary.TableEntries.OrderBy(p => p.Key).ToDictionary(p => p.Key, p => p.Value))
                {
                    if (!specificationFilter.ContainsSelectedTableFilter(tablePair.Key))
                    {
                        continue;
                    }

                    string cellReference = SpreadsheetUtil.UpdateValue(document, sheet, rowCounter, 0, string.Format(nameResource, tablePair.Key, tablePair.Value.Name), HEADER_STYLE, CellValues.String);
                    // Keyed by the table's Id rather than the dictionary key; a repeated Id makes
                    // Add throw.
                    tableAddresses.Add(tablePair.Value.Id, string.Format("{0}!{1}", PAGE_TABLE, cellReference));
                    SpreadsheetUtil.UpdateValue(document, sheet, rowCounter + 2, 1, string.Format(typeResource, TableTypeUtil.GetDisplayName(tablePair.Value.Type)), NORMAL_STYLE, CellValues.String);
                    // Title at r and type line at r + 2; with entries the header goes on r + 4,
                    // entries start at r + 5, and one blank row follows them.
                    rowCounter += 2;
                    if (tablePair.Value.Table?.Entries != null)
                    {
                        var table = tablePair.Value.Table;
                        SpreadsheetUtil.UpdateValue(document, sheet, rowCounter + 2, 1, valueResource, HEADER_LEFT_STYLE, CellValues.SharedString);
                        SpreadsheetUtil.UpdateValue(document, sheet, rowCounter + 2, 2, descriptionResource, HEADER_CENTER_STYLE, CellValues.SharedString);
                        SpreadsheetUtil.UpdateValue(document, sheet, rowCounter + 2, 3, commentResource, (customColumns.Count > 0) ? HEADER_CENTER_STYLE : HEADER_RIGHT_STYLE, CellValues.SharedString);
                        for (int columnIndex = 0; columnIndex < customColumns.Count; columnIndex++)
                        {
                            SpreadsheetUtil.UpdateValue(document, sheet, rowCounter + 2, 4 + columnIndex, customColumns[columnIndex].DisplayName, (columnIndex < (customColumns.Count - 1)) ? HEADER_CENTER_STYLE : HEADER_RIGHT_STYLE, CellValues.SharedString);
                        }

                        rowCounter += 3;
                        // Entries are written in list order with no filtering; custom values are
                        // read by column Name.
                        foreach (TableEntry entry in table.Entries)
                        {
                            var row = SpreadsheetUtil.CreateRow(sheet, (uint)rowCounter);
                            CreateCell(document, sheet, row, rowCounter, 1, entry.Value, GRID_TEXT_STYLE);
                            CreateCell(document, sheet, row, rowCounter, 2, entry.Description, GRID_TEXT_STYLE);
                            CreateCell(document, sheet, row, rowCounter, 3, entry.Comment, GRID_TEXT_STYLE);
                            for (int columnIndex = 0; columnIndex < customColumns.Count; columnIndex++)
                            {
                                CreateCell(document, sheet, row, rowCounter, 4 + columnIndex, entry.GetCustomPropertyValue(customColumns[columnIndex].Name), GRID_TEXT_STYLE);
                            }

                            rowCounter++;
                        }

                        rowCounter++;
                    }
                    else
                    {
                        // Without entries the next table starts at r + 3, one blank row after the
                        // type line.
                        rowCounter++;
                    }
                }
            }

            return tableAddresses;
        }

        /// <summary>
        /// Recursively writes a message's segment list: one row per segment, and begin and end rows
        /// around each group with its contents one level deeper. rowIndex and level are shared by
        /// reference with the caller, so rows continue across the recursion and level returns to
        /// its prior value after each group. Returns the same Hyperlinks instance it was given.
        /// </summary>
        private static Hyperlinks AddSegmentListStructure(List<SegmentGroupOrSegmentLink> pairs,
                                                          SpreadsheetDocument document,
                                                          Worksheet worksheet,
                                                          List<CustomColumn> customColumns,
                                                          Dictionary<string, string> segmentAddresses,
                                                          Hyperlinks hyperlinks,
                                                          ref int rowIndex,
                                                          ref int level)
        {
            for (int pairIndex = 0; pairIndex < pairs.Count; pairIndex++)
            {
                var segmentGroupOrSegmentReference = pairs[pairIndex];
                // An entry that is neither a segment nor a group writes no row.
                if (segmentGroupOrSegmentReference.IsSegmentReference)
                {
                    var row = SpreadsheetUtil.CreateRow(worksheet, (uint)rowIndex);
                    // The segment text carries indentation and optional or repeat marks, while the
                    // hyperlink is keyed by the bare Name.
                    string segmentAttributeCell = CreateCell(document, worksheet, row, rowIndex, 1, GetSegmentAttributePresentation(segmentGroupOrSegmentReference.SegmentReference, level), GRID_TEXT_STYLE);
                    if (segmentGroupOrSegmentReference.SegmentReference.Name != null)
                    {
                        SpreadsheetUtil.AddHyperlinkToCell(worksheet, hyperlinks, segmentAddresses, segmentAttributeCell, segmentGroupOrSegmentReference.SegmentReference.Name, LINK_GRID_TEXT_STYLE);
                    }

                    if (customColumns.Count > 0)
                    {
                        for (int columnIndex = 0; columnIndex < customColumns.Count; columnIndex++)
                        {
                            CreateCell(document, worksheet, row, rowIndex, 2 + columnIndex, segmentGroupOrSegmentReference.SegmentReference.GetCustomPropertyValue(customColumns[columnIndex].Name), GRID_TEXT_STYLE);
                        }
                    }

                    rowIndex++;
                }
                else if (segmentGroupOrSegmentReference.IsSegmentGroupReference)
                {
                    var row = SpreadsheetUtil.CreateRow(worksheet, (uint)rowIndex);
                    // A group's begin row gets its custom values but no hyperlink.
                    CreateCell(document, worksheet, row, rowIndex, 1, GetSegmentGroupAttributePresentationBegin(segmentGroupOrSegmentReference.SegmentGroupReference, level), GRID_TEXT_STYLE);
                    if (customColumns.Count > 0)
                    {
                        for (int columnIndex = 0; columnIndex < customColumns.Count; columnIndex++)
                        {
                            CreateCell(document, worksheet, row, rowIndex, 2 + columnIndex, segmentGroupOrSegmentReference.SegmentGroupReference.GetCustomPropertyValue(customColumns[columnIndex].Name), GRID_TEXT_STYLE);
                        }
                    }

                    rowIndex++;
                    // An empty group still gets matching begin and end rows.
                    if (segmentGroupOrSegmentReference.SegmentGroupReference.ContainsSegmentGroupOrSegmentReferences)
                    {
                        level++;
                        // Reassigned from the return value, which is the same instance passed in.
                        hyperlinks = AddSegmentListStructure(segmentGroupOrSegmentReference.SegmentGroupReference.SegmentGroupOrSegmentReferences, document, worksheet, customColumns, segmentAddresses, hyperlinks, ref rowIndex, ref level);
                        // Restored before the end row, so a group's begin and end rows share the
                        // same indentation.
                        level--;
                    }

                    row = SpreadsheetUtil.CreateRow(worksheet, (uint)rowIndex);
                    // The end row carries no custom values and no hyperlink.
                    CreateCell(document, worksheet, row, rowIndex, 1, GetSegmentGroupAttributePresentationEnd(segmentGroupOrSegmentReference.SegmentGroupReference, level), GRID_TEXT_STYLE);
                    rowIndex++;
                }
            }

            return hyperlinks;
        }

        /// <summary>
        /// Maps the number flag to the cell value type and returns the cell reference that callers
        /// use as a hyperlink source.
        /// </summary>
        private static string CreateCell(SpreadsheetDocument document, Worksheet worksheet, Row row, int rowIndex, int columnIndex, string value, uint styleIndex, bool isNumberValue = false)
        {
            return SpreadsheetUtil.CreateCell(document, worksheet, row, rowIndex, columnIndex, value, styleIndex, isNumberValue ? CellValues.Number : CellValues.String);
        }

        /// <summary>
        /// Builds fixed-width segment text: two spaces per level, then [ ] when Min is "0" and { }
        /// when Max is not "1", spaces otherwise so names line up. Level 1, Min "0", Max "*" and
        /// name NK1 give "  [{ NK1 }]"; a required, non-repeating MSH at level 0 gives "   MSH   ".
        /// </summary>
        private static string GetSegmentAttributePresentation(SegmentLink segmentLink, int level)
        {
            var indent = string.Empty.PadLeft(level * 2, ' ');
            var segmentOptional = segmentLink.Min == "0" ? "[" : " ";
            var segmentRepeatBegin = segmentLink.Max != "1" ? "{" : " ";
            var segmentRepeatEnd = segmentLink.Max != "1" ? "}" : " ";
            var segmentOptionalEnd = segmentLink.Min == "0" ? "]" : " ";
            return indent + segmentOptional + segmentRepeatBegin + " " + segmentLink.Name + " " + segmentRepeatEnd + segmentOptionalEnd;
        }

        /// <summary>
        /// Each missing bracket or brace becomes one space, so "---" always starts three characters
        /// after the indent. Min "0", Max "*" and name G give "[{ --- G begin"; a required,
        /// non-repeating G gives "   --- G begin".
        /// </summary>
        private static string GetSegmentGroupAttributePresentationBegin(SegmentGroupLink segmentGroupLink, int level)
        {
            var indent = string.Empty.PadLeft(level * 2, ' ');
            var segmentGroupOptional = segmentGroupLink.Min == "0" ? "[" : string.Empty;
            var segmentGroupRepeatBegin = segmentGroupLink.Max != "1" ? "{" : string.Empty;
            var segmentGroupPadding = (string.IsNullOrEmpty(segmentGroupOptional) ? " " : string.Empty) + (string.IsNullOrEmpty(segmentGroupRepeatBegin) ? " " : string.Empty);
            return indent + segmentGroupOptional + segmentGroupRepeatBegin + segmentGroupPadding + " --- " + segmentGroupLink.Name + " begin";
        }

        /// <summary>
        /// Mirrors the begin row with } and ] and the same padding; Max "*" with Min "1" gives "}
        /// --- G end", keeping "---" under the begin row's.
        /// </summary>
        private static string GetSegmentGroupAttributePresentationEnd(SegmentGroupLink segmentGroupLink, int level)
        {
            var indent = string.Empty.PadLeft(level * 2, ' ');
            var segmentGroupRepeatEnd = segmentGroupLink.Max != "1" ? "}" : string.Empty;
            var segmentGroupOptionalEnd = segmentGroupLink.Min == "0" ? "]" : string.Empty;
            var segmentGroupPadding = (string.IsNullOrEmpty(segmentGroupRepeatEnd) ? " " : string.Empty) + (string.IsNullOrEmpty(segmentGroupOptionalEnd) ? " " : string.Empty);
            return indent + segmentGroupRepeatEnd + segmentGroupOptionalEnd + segmentGroupPadding + " --- " + segmentGroupLink.Name + " end";
        }
    }
}

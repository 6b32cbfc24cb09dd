/*
 * Reads a Word document and copies edits made in its bookmarked paragraphs and tables back into a
 * specification definition. The constructor loads the document content once.
 * SynchronizeSpecificationWithReport first calls SearchParagraph, which fills the dictionary
 * fields with bookmarked paragraphs and tables keyed by bookmark name. It then runs the
 * extra-content, message, segment, data type and table passes in that order on one shared
 * definition. Each pass builds bookmark names from the definition's current keys and writes
 * document values over the stored ones. The segment and data type passes both use GetFieldLinkRow
 * to turn one table row into nullable field values, and every stage logs its errors and rethrows
 * them as ReportSynchronizerException.
 */
namespace Almevan.Report.ConformanceProfile
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Almevan.Report.Util;
    using Almevan.Shared;
    using Almevan.Shared.HL7.Specification;
    using Almevan.Shared.Table;
    using Almevan.Shared.Util;

    using DocumentFormat.OpenXml;
    using DocumentFormat.OpenXml.Wordprocessing;
    using Table = DocumentFormat.OpenXml.Wordprocessing.Table;

    /// <summary>
    /// Report synchronizer.
    /// </summary>
    public class ReportSynchronizer
    {

        #region Private members

        /// <summary>
        /// The specification conformance profile extension document.
        /// </summary>
        private OpenXmlElement _document;

        #endregion

        #region Paragraphs

        /// <summary>
        /// The specification description paragraph.
        /// </summary>
        private Dictionary<string, List<Paragraph>> _specificationDescriptionParagraph;

        /// <summary>
        /// The trigger event name paragraph.
        /// </summary>
        private Dictionary<string, List<Paragraph>> _triggerEventNameParagraph;

        /// <summary>
        /// The trigger event description paragraph.
        /// </summary>
        private Dictionary<string, List<Paragraph>> _triggerEventDescriptionParagraph;

        /// <summary>
        /// The trigger event paragraph.
        /// </summary>
        private Dictionary<string, List<Paragraph>> _triggerEventParagraph;

        /// <summary>
        /// The trigger event response paragraph.
        /// </summary>
        private Dictionary<string, List<Paragraph>> _triggerEventResponseParagraph;

        /// <summary>
        /// The segment name paragraph.
        /// </summary>
        private Dictionary<string, List<Paragraph>> _segmentNameParagraph;

        /// <summary>
        /// The segment identifier paragraph.
        /// </summary>
        private Dictionary<string, List<Paragraph>> _segmentIdParagraph;

        /// <summary>
        /// The segment description paragraph.
        /// </summary>
        private Dictionary<string, List<Paragraph>> _segmentDescriptionParagraph;

        /// <summary>
        /// The segment field name paragraph.
        /// </summary>
        private Dictionary<string, List<Paragraph>> _segmentFieldNameParagraph;

        /// <summary>
        /// The segment field description paragraph.
        /// </summary>
        private Dictionary<string, List<Paragraph>> _segmentFieldDescriptionParagraph;

        /// <summary>
        /// The data type name paragraph.
        /// </summary>
        private Dictionary<string, List<Paragraph>> _dataTypeNameParagraph;

        /// <summary>
        /// The data type description paragraph.
        /// </summary>
        private Dictionary<string, List<Paragraph>> _dataTypeDescriptionParagraph;

        /// <summary>
        /// The data type field name paragraph.
        /// </summary>
        private Dictionary<string, List<Paragraph>> _dataTypeFieldNameParagraph;

        /// <summary>
        /// The data type field description paragraph.
        /// </summary>
        private Dictionary<string, List<Paragraph>> _dataTypeFieldDescriptionParagraph;

        /// <summary>
        /// The extra content text paragraph.
        /// </summary>
        private Dictionary<string, List<Paragraph>> _extraContentParagraph;

        #endregion

        #region Tables

        /// <summary>
        /// The trigger event table.
        /// </summary>
        private Dictionary<string, Table> _triggerEventTable;

        /// <summary>
        /// The segment table.
        /// </summary>
        private Dictionary<string, Table> _segmentTable;

        /// <summary>
        /// The segment extra content table.
        /// </summary>
        private Dictionary<string, Table> _segmentExtraContentTable;

        /// <summary>
        /// The data type table.
        /// </summary>
        private Dictionary<string, Table> _dataTypeTable;

        /// <summary>
        /// The data type extra content table.
        /// </summary>
        private Dictionary<string, Table> _dataTypeExtraContentTable;

        /// <summary>
        /// The table table.
        /// </summary>
        private Dictionary<string, Table> _tableTable;

        /// <summary>
        /// The table extra content table.
        /// </summary>
        private Dictionary<string, Table> _tableExtraContentTable;

        /// <summary>
        /// The extra content table.
        /// </summary>
        private Dictionary<string, Table> _extraContentTable;

        #endregion

        #region FieldLink helpers

        /// <summary>
        /// The possible field link matching a "yes" value.
        /// </summary>
        private HashSet<string> _possibleFieldLinkYes;

        /// <summary>
        /// The possible field link usage.
        /// </summary>
        private HashSet<string> _possibleFieldLinkUsage;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportSynchronizer"/> class.
        /// </summary>
        /// <param name="pathSource">The path source.</param>
        /// <exception cref="ReportSynchronizerException">Cannot load specification document</exception>
        public ReportSynchronizer(string pathSource)
        {
            // Any failure while loading the package or building the lookup sets is logged and
            // rethrown as ReportSynchronizerException, with the original exception kept as the
            // inner one.
            try
            {
                // The content is loaded once and kept for the object's lifetime. Body later casts
                // it to Document, so content of any other element type behaves as an empty body.
                _document = Package.GetPackageDocumentContent(pathSource);
                // These are the words accepted as "yes" in the Ignored and Max cells.
                // GetFieldLinkRow lower-cases both cells before the lookup, so "Yes", "Y" or "OUI"
                // match as well.
                _possibleFieldLinkYes = new HashSet<string>() { "y", "yes", "o", "oui" };
                // Holds the names of every UsageType member as strings. GetFieldLinkRow checks a
                // Usage cell against this set before calling Enum.Parse, so unknown text gives
                // null instead of an exception. The check is case-sensitive because the Usage cell
                // is not lower-cased.
                _possibleFieldLinkUsage = new HashSet<string>(CollectionUtil.GetListFromEnumerator<object>(Enum.GetValues(typeof(UsageType)).GetEnumerator()).Select(p => p.ToString()));
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
                throw new ReportSynchronizerException("Cannot load specification document", ex);
            }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the body.
        /// </summary>
        /// <value>
        /// The body.
        /// </value>
        private Body Body
        {
            // This is evaluated again on every access. SearchParagraph reads Body once per
            // bookmark prefix, and each read scans the document's children again.
            get
            {
                try
                {
                    if (_document != null)
                    {

                        Document document = _document as Document;
                        if (document != null)
                        {
                            // Only the direct children of the Document are searched for the Body
                            // element. The first one found is used.
                            var elems = document.ToList().Where(e => e is Body);
                            if (elems.Count() > 0)
                            {
                                return elems.First() as Body;
                            }
                        }
                    }
                    // A missing document, content that is not a Document, or a document without a
                    // Body all give a new empty Body. Bookmark searches then find nothing instead
                    // of failing on null.
                    return new Body();
                }
                catch (Exception ex)
                {
                    ErrorUtil.LogError(ex);
                    throw new ReportSynchronizerException("Cannot get Body element of document", ex);
                }
            }
        }

        /// <summary>
        /// Gets the specification identifier.
        /// </summary>
        /// <value>
        /// The specification identifier.
        /// </value>
        public string SpecificationId
        {
            get
            {
                try
                {
                    // Finds paragraphs that carry a bookmark with the "PId_" prefix. The
                    // identifier is whatever follows that prefix in the bookmark name.
                    var pidParagraph = Body.FindBookmarkedParagraph("PId_", false);
                    if (pidParagraph != null && pidParagraph.Count() > 0)
                    {
                        // Takes the first BookmarkStart whose name contains "PId_" and removes
                        // every occurrence of the prefix from it. Example: a bookmark named
                        // "PId_42" gives "42".
                        var id = pidParagraph.ToList().FindAll(b => (b is BookmarkStart) && (((BookmarkStart)b).Name).ToString().Contains("PId_")).Select(b => ((BookmarkStart)b).Name.ToString().Replace("PId_", string.Empty)).First();
                        if (!string.IsNullOrEmpty(id))
                        {
                            return id;
                        }
                    }
                    // An empty string means either no such bookmark exists or its name has nothing
                    // after the prefix.
                    return string.Empty;
                }
                catch (Exception ex)
                {
                    ErrorUtil.LogError(ex);
                    throw new ReportSynchronizerException("Cannot get SpecificationId of document", ex);
                }
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Synchronization
        /// </summary>
        /// <param name="specificationDefinition">Specification definition</param>
        /// <returns>Return the specification definition synchronized with report</returns>
        /// <exception cref="ReportSynchronizerException">Synchronization error</exception>
        public SpecificationDefinition SynchronizeSpecificationWithReport(SpecificationDefinition specificationDefinition)
        {
            try
            {
                // All changes are made to finalSpecification, which is built from the argument by
                // its own constructor. The ref calls below may replace its Messages, Segments and
                // Fields dictionaries.
                var finalSpecification = new SpecificationDefinition(specificationDefinition);

                // This must run before any lookup. The paragraph and table dictionary fields stay
                // null until it fills them, and every pass below reads them.
                SearchParagraph();

                //Specification description
                var specificationDescriptionParagraphs = _specificationDescriptionParagraph.FindSpecificBookmarkedParagraph("SpecificationDescription");
                // The description is only replaced when the document text is non-empty. Clearing
                // the paragraph in the document therefore keeps the old description.
                if (specificationDescriptionParagraphs != null)
                {
                    var description = specificationDescriptionParagraphs.GetParagraphContent(); ;
                    if (!string.IsNullOrEmpty(description))
                    {
                        finalSpecification.Description = description;
                    }
                }

                //Extra Content
                if (!string.IsNullOrEmpty(finalSpecification.CustomTemplateId))
                {
                    SynchronizeExtraContent(ref finalSpecification);
                }

                //Message
                SynchronizeMessages(ref finalSpecification);

                //Segment
                SynchronizeSegments(ref finalSpecification);

                //DataType
                SynchronizeDataTypes(ref finalSpecification);

                //Table
                SynchronizeTables(ref finalSpecification);

                return finalSpecification;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
                throw new ReportSynchronizerException("Synchronization error", ex);
            }
        }

        /// <summary>
        /// Searches the paragraph.
        /// </summary>
        private void SearchParagraph()
        {
            // Every dictionary is filled by bookmark prefix. The later lookups use the full name,
            // which is the prefix plus an identifier taken from the definition, for example
            // "SegmentName_" followed by a segment name.
            _specificationDescriptionParagraph = Body.FindBookmarkedParagraph(new List<string>() { "SpecificationDescription" }, true, true);

            _triggerEventNameParagraph = Body.FindBookmarkedParagraph(new List<string>() { "TriggerEventName_" }, false, false);
            _triggerEventDescriptionParagraph = Body.FindBookmarkedParagraph(new List<string>() { "TriggerEventDescription_" }, false, true);
            _triggerEventParagraph = Body.FindBookmarkedParagraph(new List<string>() { "TriggerEvent_" }, false, true);
            _triggerEventResponseParagraph = Body.FindBookmarkedParagraph(new List<string>() { "TriggerEventResponse_" }, false, false);

            _segmentNameParagraph = Body.FindBookmarkedParagraph(new List<string>() { "SegmentName_" }, false, false);
            _segmentIdParagraph = Body.FindBookmarkedParagraph(new List<string>() { "SegmentId_" }, false, false);
            _segmentDescriptionParagraph = Body.FindBookmarkedParagraph(new List<string>() { "SegmentDescription_" }, false, true);

            _segmentFieldNameParagraph = Body.FindBookmarkedParagraph(new List<string>() { "SegmentFieldName_" }, false, false);
            _segmentFieldDescriptionParagraph = Body.FindBookmarkedParagraph(new List<string>() { "SegmentFieldDescription_" }, false, true);

            _dataTypeNameParagraph = Body.FindBookmarkedParagraph(new List<string>() { "DataTypeName_" }, false, false);
            _dataTypeDescriptionParagraph = Body.FindBookmarkedParagraph(new List<string>() { "DataTypeDescription_" }, false, true);

            _dataTypeFieldNameParagraph = Body.FindBookmarkedParagraph(new List<string>() { "DataTypeFieldName_" }, false, false);
            _dataTypeFieldDescriptionParagraph = Body.FindBookmarkedParagraph(new List<string>() { "DataTypeFieldDescription_" }, false, true);

            _extraContentParagraph = Body.FindBookmarkedParagraph(new List<string>() { "ExtraContent_Text_" }, false, true);

            //Table
            _triggerEventTable = Body.FindBookmarkedTable("TriggerEventStructure_", false);
            // The tables are keyed by full bookmark name in the same way. Each extra-content
            // dictionary holds the custom-column tables for segments, data types, code tables, or
            // grid controls.
            _segmentTable = Body.FindBookmarkedTable("SegmentTable_", false);
            _segmentExtraContentTable = Body.FindBookmarkedTable("ExtraContent_Segment_", false);
            _dataTypeTable = Body.FindBookmarkedTable("DataTypeTable_", false);
            _dataTypeExtraContentTable = Body.FindBookmarkedTable("ExtraContent_DataType_", false);
            _tableTable = Body.FindBookmarkedTable("TableTable_", false);
            _tableExtraContentTable = Body.FindBookmarkedTable("ExtraContent_Table_", false);
            _extraContentTable = Body.FindBookmarkedTable("ExtraContent_Grid_", false);
        }

        /// <summary>
        /// Synchronizes the extra content.
        /// </summary>
        /// <param name="specificationDefinition">The specification definition.</param>
        /// <exception cref="ReportSynchronizerException">Extra Content synchronization error</exception>
        private void SynchronizeExtraContent(ref SpecificationDefinition specificationDefinition)
        {
            try
            {
                // Looks up the template registered for this CustomTemplateId. When there is no
                // template or no stored values, the pass changes nothing.
                var existingCustomTemplate = ApplicationContext.Instance.CommonSettings.GetCustomTemplateById(specificationDefinition.CustomTemplateId, CustomTemplateType.SpecificationDefinition);

                if (specificationDefinition.CustomControlValues != null && existingCustomTemplate != null)
                {
                    // Only the root control stored under the SpecificationDefinitionCustomControls
                    // key is read. Its child controls drive the loop below.
                    if (existingCustomTemplate.CustomControls.ContainsKey(SpecificationDefinitionCustomControlType.SpecificationDefinitionCustomControls.ToString()))
                    {
                        CustomControl customControlRoot = existingCustomTemplate.CustomControls[SpecificationDefinitionCustomControlType.SpecificationDefinitionCustomControls.ToString()];
                        if (customControlRoot != null && customControlRoot.ContainsControl)
                        {
                            foreach (ICustomControl customControl in customControlRoot.Controls)
                            {
                                // The stored value is found by control name. A missing value, or a
                                // stored type that differs from the template control's type, skips
                                // that control. The document can therefore only update values the
                                // definition already has.
                                ICustomControlValue existingCustomControlValue = specificationDefinition.CustomControlValues.Values.ContainsKey(customControl.Name) ? specificationDefinition.CustomControlValues.Values[customControl.Name] : null;

                                if (existingCustomControlValue != null && existingCustomControlValue.Type == customControl.Type)
                                {
                                    switch (customControl.Type)
                                    {
                                        case CustomControlType.Grid:
                                            var customControlValueGrid = existingCustomControlValue as CustomControlValueGrid;
                                            // The grid's table is found under the bookmark
                                            // "ExtraContent_Grid_" plus the control name. When
                                            // that bookmark is missing, the grid keeps its stored
                                            // entries.
                                            var tableExtraContent = _extraContentTable.ContainsKey(string.Format("ExtraContent_Grid_{0}", customControl.Name)) ? _extraContentTable[string.Format("ExtraContent_Grid_{0}", customControl.Name)] : null;
                                            // The header names come from GetColumnName with
                                            // argument 0. The other extra-content tables in this
                                            // class pass 1 instead.
                                            var columnNames = tableExtraContent != null ? tableExtraContent.GetColumnName(0) : null;

                                            if (tableExtraContent != null && columnNames.Count > 0)
                                            {
                                                // Row 0 is the header, so the data rows start at
                                                // index 1.
                                                List<TableRow> rows = (from r in tableExtraContent where r is TableRow select r as TableRow).ToList();

                                                for (int i = 1; i < rows.Count; i++)
                                                {
                                                    TableRow tableRow = rows[i];
                                                    // Table row i maps to grid entry i-1, and missing
                                                    // entries are created and appended. Example: a
                                                    // header plus three rows against one stored entry
                                                    // updates entry 0 and appends two new entries.
                                                    // Stored entries beyond the row count are left
                                                    // untouched.
                                                    CustomControlValueGridEntry customControlValueGridEntry = customControlValueGrid.Entries.Count > (i - 1) ? customControlValueGrid.Entries[i - 1] : null;

                                                    if (customControlValueGridEntry == null)
                                                    {
                                                        customControlValueGridEntry = new CustomControlValueGridEntry();
                                                        customControlValueGrid.Entries.Add(customControlValueGridEntry);
                                                    }

                                                    // Column j sets the custom property named by header
                                                    // j from cell j of the row. Columns with an empty
                                                    // header are skipped.
                                                    for (int j = 0; j < columnNames.Count; j++)
                                                    {
                                                        string columnName = columnNames[j];
                                                        if (!string.IsNullOrEmpty(columnName))
                                                        {
                                                            string tableCellValue = tableRow.GetTableCellValue(j);
                                                            customControlValueGridEntry.SetCustomPropertyValue(columnName, tableCellValue);
                                                        }
                                                    }
                                                }

                                            }
                                            break;
                                        case CustomControlType.Text:
                                            var customControlValueText = existingCustomControlValue as CustomControlValueText;
                                            var paragrapheExtraContent = _extraContentParagraph.ContainsKey(string.Format("ExtraContent_Text_{0}", customControl.Name)) ? _extraContentParagraph[string.Format("ExtraContent_Text_{0}", customControl.Name)] : null;
                                            if (paragrapheExtraContent != null)
                                            {
                                                // The stored text is replaced by the whole paragraph
                                                // content. Non-breaking hyphens and en dashes are
                                                // first turned into plain hyphens.
                                                customControlValueText.Text = paragrapheExtraContent.GetParagraphContent().Replace('‑', '-').Replace('–', '-');
                                            }
                                            break;
                                    }
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
                throw new ReportSynchronizerException("Extra Content synchronization error", ex);
            }
        }

        /// <summary>
        /// Synchronization messages
        /// </summary>
        /// <param name="specificationDefinition">Specification definition</param>
        /// <exception cref="ReportSynchronizerException">Message synchronization error</exception>
        private void SynchronizeMessages(ref SpecificationDefinition specificationDefinition)
        {
            try
            {
                if (specificationDefinition.Messages != null)
                {
                    var isUpdateDictionary = false;

                    // Loops over a snapshot of the messages. The dictionary is only rekeyed after
                    // the loop, so it is never replaced while being enumerated.
                    foreach (var messageDefinition in new List<MessageDefinition>((specificationDefinition.Messages.Values).ToList()))
                    {
                        // This builds the bookmark suffix: MsgType, plus "_" and EventType when
                        // EventType is set. Example: MsgType "ABC" and EventType "X01" give
                        // "ABC_X01", and an empty EventType gives just "ABC".
                        var typeMessage = messageDefinition.MsgType + (!string.IsNullOrEmpty(messageDefinition.EventType) ? "_" + messageDefinition.EventType : string.Empty);
                        var triggerEventNameParagraphs = _triggerEventNameParagraph.FindSpecificBookmarkedParagraph("TriggerEventName_" + typeMessage);
                        var triggerEventDescriptionParagraphs = _triggerEventDescriptionParagraph.FindSpecificBookmarkedParagraph("TriggerEventDescription_" + typeMessage);
                        var triggerEventParagraphs = _triggerEventParagraph.FindSpecificBookmarkedParagraph("TriggerEvent_" + typeMessage);
                        var triggerEventResponseParagraphs = _triggerEventResponseParagraph.FindSpecificBookmarkedParagraph("TriggerEventResponse_" + typeMessage);
                        // The structure table is found under "TriggerEventStructure_" plus the
                        // suffix, or null when absent. Its header names come from GetColumnName
                        // with argument 1.
                        var triggerEventTable = _triggerEventTable.ContainsKey("TriggerEventStructure_" + typeMessage) ? _triggerEventTable["TriggerEventStructure_" + typeMessage] : null;
                        var tableColumnsName = triggerEventTable.GetColumnName(1);

                        //Trigger event name / message structure id / event description 
                        if (triggerEventNameParagraphs != null)
                        {
                            // Dash variants are normalized first so that the hyphen search below
                            // finds the separator.
                            var triggerEventNameValue = triggerEventNameParagraphs.GetParagraphContent().Replace('‑', '-').Replace('–', '-');
                            // The structure id is the trimmed text before the first hyphen, or the
                            // whole text when there is no hyphen. Example: "ABC_X01 - Some event"
                            // gives "ABC_X01", which splits on '_' into type "ABC" and event
                            // "X01".
                            var messageType = triggerEventNameValue.Substring(0, triggerEventNameValue.Contains("-") ? triggerEventNameValue.IndexOf('-') : triggerEventNameValue.Length).Trim();
                            var msgTypeSplitted = messageType.Split('_');

                            string newMsgType = msgTypeSplitted[0];
                            string newMsgSubType = msgTypeSplitted.Length > 1 ? msgTypeSplitted[1] : string.Empty;

                            // Replace removes every occurrence of the structure id, not just the
                            // leading one. Leading spaces and hyphens are then trimmed, so the
                            // example above leaves "Some event".
                            var eventDescription = triggerEventNameValue.Replace(messageType, string.Empty).TrimStart(new char[] { ' ', '-' });
                            // Structure id, type and event are only rewritten when the heading's
                            // id differs from the bookmark suffix. That case also flags the
                            // dictionary for rekeying. The event description is always taken from
                            // the heading.
                            if (!messageType.Equals(typeMessage))
                            {
                                isUpdateDictionary = true;

                                messageDefinition.MsgStructID = messageType;
                                messageDefinition.MsgType = newMsgType;
                                messageDefinition.EventType = newMsgSubType;
                            }
                            messageDefinition.EventDesc = eventDescription;
                        }

                        //Message description
                        if (triggerEventDescriptionParagraphs != null)
                        {
                            messageDefinition.Description = triggerEventDescriptionParagraphs.GetParagraphContent().Replace('‑', '-').Replace('–', '-');
                        }

                        //Trigger event
                        if (triggerEventParagraphs != null)
                        {
                            // The "Trigger Event:" label is removed wherever it appears, and then
                            // the text is trimmed.
                            messageDefinition.TriggerEvent = triggerEventParagraphs.GetParagraphContent().Replace("Trigger Event:", string.Empty).Replace('‑', '-').Replace('–', '-').Trim();
                        }

                        //Event response
                        if (!messageDefinition.IsResponse && triggerEventResponseParagraphs != null)
                        {
                            var messageResponse = triggerEventResponseParagraphs.GetParagraphContent().Replace("Response:", string.Empty).Replace('‑', '-').Replace('–', '-').Trim();
                            if (!string.IsNullOrEmpty(messageResponse) && specificationDefinition.ContainsMessage(messageResponse))
                            {
                                messageDefinition.Response = messageResponse;
                            }
                        }

                        if (triggerEventTable != null && tableColumnsName.Count > 0)
                        {
                            // The table rows are matched by position to this flattened list of the
                            // message's segment and segment-group references.
                            List<SegmentGroupOrSegmentLink> specificationChildren = messageDefinition.GetFlattenChildrenList();

                            // The counter i advances only for rows that are kept. Rows whose id
                            // cell ends with "end" are skipped without using up a child. Example:
                            // ids "1", "2", "2end", "3" map to children 0, 1 and 2.
                            var i = 0;
                            var tableTriggerEventRows = (from r in triggerEventTable where r is TableRow select r as TableRow).ToList();

                            // Row 0 is the header row, so matching starts at row 1.
                            for (int rowIndex = 1; rowIndex < tableTriggerEventRows.Count; rowIndex++)
                            {
                                var tableRow = tableTriggerEventRows[rowIndex];
                                var idTriggerEvent = tableRow.GetTableCellValue(0);

                                if (!idTriggerEvent.EndsWith("end"))
                                {
                                    // Rows beyond the number of children find no child and change
                                    // nothing, but i still advances.
                                    var triggerEventChild = (specificationChildren.Count > i) ? specificationChildren[i] : null;

                                    if (triggerEventChild != null)
                                    {
                                        for (int columnIndex = 0; columnIndex < tableColumnsName.Count; columnIndex++)
                                        {
                                            var cellName = tableColumnsName[columnIndex];
                                            if (!string.IsNullOrEmpty(cellName))
                                            {
                                                // Header name k is read from cell k+1, because the
                                                // header list is aligned to the cells after the id
                                                // cell.
                                                var tableCellValue = tableRow.GetTableCellValue(columnIndex + 1); //First is used for Id Index, we don't need it here!! 
                                                // The value goes to the segment reference or the
                                                // group reference, whichever the child holds. A
                                                // child that is neither receives nothing.
                                                if (triggerEventChild.IsSegmentReference)
                                                {
                                                    triggerEventChild.SegmentReference.SetCustomPropertyValue(cellName, tableCellValue);
                                                }
                                                else if (triggerEventChild.IsSegmentGroupReference)
                                                {
                                                    triggerEventChild.SegmentGroupReference.SetCustomPropertyValue(cellName, tableCellValue);
                                                }
                                            }
                                        }
                                    }

                                    i++;
                                }
                            }
                        }
                    }

                    if (isUpdateDictionary)
                    {
                        // Every message is rekeyed by its MsgStructID. Duplicate or null ids make
                        // ToDictionary throw, and that is reported as a message synchronization
                        // error.
                        specificationDefinition.Messages = specificationDefinition.Messages.Values.ToDictionary(p => p.MsgStructID, p => p);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
                throw new ReportSynchronizerException("Message synchronization error", ex);
            }
        }

        /// <summary>
        /// Synchronizes the segments.
        /// </summary>
        /// <param name="specificationDefinition">The specification definition.</param>
        /// <exception cref="ReportSynchronizerException">Segment synchronization error</exception>
        private void SynchronizeSegments(ref SpecificationDefinition specificationDefinition)
        {
            try
            {
                if (specificationDefinition.Segments != null)
                {
                    var isUpdateDictionary = false;

                    foreach (var segmentDefinition in new List<SegmentDefinition>((specificationDefinition.Segments.Values).ToList()))
                    {
                        // The original segment name is kept because Name may be overwritten below.
                        // The field, table and extra-content bookmarks for this segment were all
                        // created under the old name.
                        var segmentBookmarkName = segmentDefinition.Name;
                        var segmentNameParagraphs = _segmentNameParagraph.FindSpecificBookmarkedParagraph(string.Format("SegmentName_{0}", segmentDefinition.Name));
                        var segmentIdParagraphs = _segmentIdParagraph.FindSpecificBookmarkedParagraph(string.Format("SegmentId_{0}", segmentDefinition.Name));
                        var segmentDescriptionParagraphs = _segmentDescriptionParagraph.FindSpecificBookmarkedParagraph(string.Format("SegmentDescription_{0}", segmentDefinition.Name));

                        //Segment name / long name
                        if (segmentNameParagraphs != null)
                        {
                            var segmentNameValue = segmentNameParagraphs.GetParagraphContent().Replace('‑', '-').Replace('–', '-');
                            // Same split as for messages. Example: "ABC - Some long name" gives
                            // name "ABC" and long name "Some long name".
                            var segmentName = segmentNameValue.Substring(0, segmentNameValue.Contains("-") ? segmentNameValue.IndexOf('-') : segmentNameValue.Length).Trim();
                            var segmentLongName = segmentNameValue.Replace(segmentName, string.Empty).TrimStart(new char[] { ' ', '-' });
                            // References are renamed first, while the old name is still available
                            // to pass to UpdateSegmentReferenceName. The segment itself is renamed
                            // after that.
                            if (!segmentDefinition.Name.Equals(segmentName))
                            {
                                isUpdateDictionary = true;

                                specificationDefinition.UpdateSegmentReferenceName(segmentDefinition.Name, segmentName);
                                segmentDefinition.Name = segmentName;
                            }
                            segmentDefinition.LongName = segmentLongName;
                        }

                        //Segment id
                        if (segmentIdParagraphs != null)
                        {
                            // Only the "Segment Id:" label and leading whitespace are removed.
                            // Trailing text and spacing are kept as written.
                            segmentDefinition.SegmentId = segmentIdParagraphs.GetParagraphContent().Replace("Segment Id:", string.Empty).TrimStart();
                        }

                        //Segment description
                        if (segmentDescriptionParagraphs != null)
                        {
                            segmentDefinition.Description = segmentDescriptionParagraphs.GetParagraphContent().Replace('‑', '-').Replace('–', '-');
                        }

                        if (segmentDefinition.FieldReferences != null)
                        {
                            // Records the 1-based positions of fields that matched a table row.
                            // After the loop these positions decide which table rows are new
                            // fields.
                            List<Int32> orderFieldSynchronized = new List<int>();
                            // The extra-content header names are read once per segment, from the
                            // table bookmarked "ExtraContent_Segment_" plus the original segment
                            // name.
                            var tableSegmentExtraContentColumnName = (_segmentExtraContentTable.ContainsKey(string.Format("ExtraContent_Segment_{0}", segmentBookmarkName)) ? _segmentExtraContentTable[string.Format("ExtraContent_Segment_{0}", segmentBookmarkName)] : null).GetColumnName(1);

                            for (int i = 0; i < segmentDefinition.FieldReferences.Count; i++)
                            {
                                var isUpdatedNameByFieldName = false;
                                // The field id is the original segment name plus the 1-based
                                // position. Example: the third field of "ABC" is "ABC.3", giving
                                // the bookmark "SegmentFieldName_ABC.3".
                                var fieldId = string.Format("{0}.{1}", segmentBookmarkName, i + 1);
                                var segmentFieldNameParagraphs = _segmentFieldNameParagraph.FindSpecificBookmarkedParagraph(string.Format("SegmentFieldName_{0}", fieldId));
                                var segmentFieldDescriptionParagraphs = _segmentFieldDescriptionParagraph.FindSpecificBookmarkedParagraph(string.Format("SegmentFieldDescription_{0}", fieldId));

                                //Table segment element
                                var tableSegmentElement = _segmentTable.FindBookmarkedTable(string.Format("SegmentTable_{0}", segmentBookmarkName), 0, (i + 1));

                                //Table segment extra content element
                                var tableSegmentExtraContentElement = _segmentExtraContentTable.FindBookmarkedTable(string.Format("ExtraContent_Segment_{0}", segmentBookmarkName), 0, (i + 1));

                                //Field link object
                                FieldLink fieldLink = segmentDefinition.FieldReferences[i];

                                //Field link name
                                if (segmentFieldNameParagraphs != null)
                                {
                                    var newStringSegmentFieldName = segmentFieldNameParagraphs.GetParagraphContent().Replace('‑', '-').Replace('–', '-');
                                    // The name after the first hyphen is only taken when the
                                    // hyphen is at index 5 or later. Example: "ABC.1 - Set ID" has
                                    // its hyphen at index 6 and gives "Set ID". Text without a
                                    // hyphen returns -1 and is ignored.
                                    var indexOfDash = newStringSegmentFieldName.IndexOf("-");

                                    if (indexOfDash >= 5)
                                    {
                                        var segmentFieldName = newStringSegmentFieldName.Substring(indexOfDash + 1).TrimStart();
                                        if (segmentFieldName != fieldLink.Name)
                                        {
                                            fieldLink.Name = segmentFieldName;
                                            // The flag stops the Name cell of the segment table
                                            // from overwriting a name that came from the field
                                            // heading.
                                            isUpdatedNameByFieldName = true;
                                        }
                                    }
                                }

                                //Field link description
                                if (segmentFieldDescriptionParagraphs != null)
                                {
                                    fieldLink.Description = segmentFieldDescriptionParagraphs.GetParagraphContent().Replace('‑', '-').Replace('–', '-');
                                }

                                //Table segment element
                                if (tableSegmentElement != null)
                                {
                                    // Marks this position as matched, so
                                    // FindRemainingBookmarkedTable does not turn its row into a
                                    // new field.
                                    orderFieldSynchronized.Add(i + 1);

                                    bool? ignored;
                                    int? length;
                                    string dataType;
                                    UsageType? usage;
                                    string max;
                                    string table;
                                    string name;

                                    // Passing true means segment rows have a Max column in cell 5.
                                    // Table and Name then move to cells 6 and 7.
                                    GetFieldLinkRow(tableSegmentElement, true, out ignored, out length, out dataType, out usage, out max, out table, out name);
                                    // Each row value only overrides the stored one when the row
                                    // supplied it; a null or empty result keeps the current value.
                                    fieldLink.Ignored = ignored.HasValue ? ignored.Value : fieldLink.Ignored;
                                    fieldLink.Length = length.HasValue ? length.Value : fieldLink.Length;
                                    fieldLink.DataType = !string.IsNullOrEmpty(dataType) ? dataType : fieldLink.DataType;
                                    fieldLink.Usage = usage.HasValue ? usage.Value : fieldLink.Usage;
                                    // Min is always recomputed from the final usage. It is "1"
                                    // when IsUsageROrRE is true and "0" otherwise, so a Min typed
                                    // in the document has no effect.
                                    fieldLink.Min = fieldLink.IsUsageROrRE() ? "1" : "0";
                                    fieldLink.Max = !string.IsNullOrEmpty(max) ? max : fieldLink.Max;
                                    // Any non-null cell replaces Table, including an empty string.
                                    // An emptied Table cell therefore clears the stored table.
                                    fieldLink.Table = table != null ? table : fieldLink.Table; // Clear Table if needed
                                    if (!isUpdatedNameByFieldName && !string.IsNullOrEmpty(name)) // Only update name if it's not updated by name field
                                    {
                                        fieldLink.Name = name.TrimStart();
                                    }
                                }

                                //Table segment extra content element
                                if (tableSegmentExtraContentElement != null && tableSegmentExtraContentColumnName.Count > 0)
                                {
                                    // Header j of the extra-content table is read from cell j+1 of
                                    // the row.
                                    for (int j = 0; j < tableSegmentExtraContentColumnName.Count; j++)
                                    {
                                        var columnCellName = tableSegmentExtraContentColumnName[j];
                                        if (!string.IsNullOrEmpty(columnCellName))
                                        {
                                            var tableSegmentExtraContentCellValue = tableSegmentExtraContentElement.GetTableCellValue(j + 1);
                                            fieldLink.SetCustomPropertyValue(columnCellName, tableSegmentExtraContentCellValue);
                                        }
                                    }
                                }

                            }

                            // Rows of the segment table that matched no existing field are
                            // appended as new fields. Rows lacking a name or a data type are
                            // dropped.
                            var remainingTableRows = _segmentTable.FindRemainingBookmarkedTable(string.Format("SegmentTable_{0}", segmentBookmarkName), 0, orderFieldSynchronized);
                            if (remainingTableRows != null)
                            {
                                foreach (var tableDataTypeRow in remainingTableRows)
                                {
                                    bool? ignored;
                                    int? length;
                                    string dataType;
                                    UsageType? usage;
                                    string max;
                                    string table;
                                    string name;

                                    GetFieldLinkRow(tableDataTypeRow, true, out ignored, out length, out dataType, out usage, out max, out table, out name);

                                    if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(dataType))
                                    {
                                        //Field link object
                                        var fieldLink = new FieldLink()
                                        {
                                            Name = name.TrimStart(),
                                            DataType = dataType
                                        };

                                        fieldLink.Ignored = ignored.HasValue ? ignored.Value : fieldLink.Ignored;
                                        fieldLink.Length = length.HasValue ? length.Value : fieldLink.Length;
                                        // New fields take defaults where cells are blank or
                                        // unparsable: usage O, Max "1" and an empty Table. Ignored
                                        // and Length keep the FieldLink defaults.
                                        fieldLink.Usage = usage.HasValue ? usage.Value : UsageType.O;
                                        fieldLink.Min = fieldLink.IsUsageROrRE() ? "1" : "0";
                                        fieldLink.Max = !string.IsNullOrEmpty(max) ? max : "1";
                                        fieldLink.Table = table != null ? table : string.Empty; // Clear Table if needed

                                        segmentDefinition.FieldReferences.Add(fieldLink);
                                    }

                                }
                            }

                        }

                    }

                    if (isUpdateDictionary)
                    {
                        // Segments are rekeyed by Name after any rename. Two segments ending up
                        // with the same name make ToDictionary throw, which is reported as a
                        // segment synchronization error.
                        specificationDefinition.Segments = specificationDefinition.Segments.Values.ToDictionary(p => p.Name, p => p);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
                throw new ReportSynchronizerException("Segment synchronization error", ex);
            }
        }

        /// <summary>
        /// Synchronizes the data types.
        /// </summary>
        /// <param name="specificationDefinition">The specification definition.</param>
        /// <exception cref="ReportSynchronizerException">DataType synchronization error</exception>
        private void SynchronizeDataTypes(ref SpecificationDefinition specificationDefinition)
        {
            try
            {
                if (specificationDefinition.Fields != null)
                {
                    var isUpdateDictionary = false;

                    foreach (var fieldDefinition in new List<FieldDefinition>((specificationDefinition.Fields.Values).ToList()))
                    {
                        // The original data type is kept for the same reason as the segment name:
                        // every component, table and extra-content bookmark for it uses the old
                        // data type.
                        var dataTypeBookmarkName = fieldDefinition.DataType;
                        var dataTypeNameParagraphs = _dataTypeNameParagraph.FindSpecificBookmarkedParagraph(string.Format("DataTypeName_{0}", fieldDefinition.DataType));
                        var dataTypeDescriptionParagraphs = _dataTypeDescriptionParagraph.FindSpecificBookmarkedParagraph(string.Format("DataTypeDescription_{0}", fieldDefinition.DataType));

                        //DataType name
                        if (dataTypeNameParagraphs != null)
                        {
                            var dataTypeNameValue = dataTypeNameParagraphs.GetParagraphContent().Replace('‑', '-').Replace('–', '-');
                            // Example: "XYZ - Some type" gives data type "XYZ" and name "Some
                            // type".
                            var dataType = dataTypeNameValue.Substring(0, dataTypeNameValue.Contains("-") ? dataTypeNameValue.IndexOf('-') : dataTypeNameValue.Length).Trim();
                            var dataTypeName = dataTypeNameValue.Replace(dataType, string.Empty).TrimStart(new char[] { ' ', '-' });
                            if (!fieldDefinition.DataType.Equals(dataType))
                            {
                                isUpdateDictionary = true;

                                // Field references are moved to the new data type before this
                                // definition's own DataType changes, while the old value is still
                                // available.
                                specificationDefinition.UpdateFieldReferenceDataType(fieldDefinition.DataType, dataType);
                                fieldDefinition.DataType = dataType;
                            }
                            fieldDefinition.Name = dataTypeName;
                        }

                        //DataType description
                        if (dataTypeDescriptionParagraphs != null)
                        {
                            fieldDefinition.Description = dataTypeDescriptionParagraphs.GetParagraphContent().Replace('‑', '-').Replace('–', '-');
                        }

                        if (fieldDefinition.FieldReferences != null)
                        {
                            List<Int32> orderFieldSynchronized = new List<int>();
                            // The component extra-content header names are read once per data
                            // type.
                            var tableSegmentExtraContentColumnName = (_dataTypeExtraContentTable.ContainsKey(string.Format("ExtraContent_DataType_{0}", dataTypeBookmarkName)) ? _dataTypeExtraContentTable[string.Format("ExtraContent_DataType_{0}", dataTypeBookmarkName)] : null).GetColumnName(1);

                            for (int i = 0; i < fieldDefinition.FieldReferences.Count; i++)
                            {
                                var isUpdatedNameByFieldName = false;
                                var fieldId = string.Format("{0}.{1}", dataTypeBookmarkName, i + 1);
                                var dataTypeFieldNameParagraphs = _dataTypeFieldNameParagraph.FindSpecificBookmarkedParagraph(string.Format("DataTypeFieldName_{0}", fieldId));
                                var dataTypeFieldDescriptionParagraphs = _dataTypeFieldDescriptionParagraph.FindSpecificBookmarkedParagraph(string.Format("DataTypeFieldDescription_{0}", fieldId));

                                //Table data type element
                                var tableDataTypeElement = _dataTypeTable.FindBookmarkedTable(string.Format("DataTypeTable_{0}", dataTypeBookmarkName), 0, (i + 1));

                                //Table data type extra content element
                                var tableDataTypeExtraContentElement = _dataTypeExtraContentTable.FindBookmarkedTable(string.Format("ExtraContent_DataType_{0}", dataTypeBookmarkName), 0, (i + 1));

                                //Field link object
                                FieldLink fieldLink = fieldDefinition.FieldReferences[i];

                                //Field link name
                                if (dataTypeFieldNameParagraphs != null)
                                {
                                    var newStringDataTypeFieldName = dataTypeFieldNameParagraphs.GetParagraphContent().Replace('‑', '-').Replace('–', '-');
                                    var indexOfDash = newStringDataTypeFieldName.IndexOf("-");
                                    // The same index ≥ 5 hyphen rule as for segment fields decides
                                    // whether the heading supplies a component name.
                                    if (indexOfDash >= 5)
                                    {
                                        var dataTypeFieldName = newStringDataTypeFieldName.Substring(indexOfDash + 1).TrimStart();
                                        if (dataTypeFieldName != fieldLink.Name)
                                        {
                                            fieldLink.Name = dataTypeFieldName.TrimStart();
                                            isUpdatedNameByFieldName = true;
                                        }
                                    }
                                }

                                //Field link description
                                if (dataTypeFieldDescriptionParagraphs != null)
                                {
                                    fieldLink.Description = dataTypeFieldDescriptionParagraphs.GetParagraphContent().Replace('‑', '-').Replace('–', '-');
                                }

                                //Table datatype row
                                if (tableDataTypeElement != null)
                                {
                                    orderFieldSynchronized.Add(i + 1);

                                    bool? ignored;
                                    int? length;
                                    string dataType;
                                    UsageType? usage;
                                    string max;
                                    string table;
                                    string name;

                                    // Passing false means data type rows have no Max column. Cells
                                    // 5 and 6 are Table and Name, and Max is left unchanged for
                                    // components.
                                    GetFieldLinkRow(tableDataTypeElement, false, out ignored, out length, out dataType, out usage, out max, out table, out name);
                                    fieldLink.Ignored = ignored.HasValue ? ignored.Value : fieldLink.Ignored;
                                    fieldLink.Length = length.HasValue ? length.Value : fieldLink.Length;
                                    fieldLink.DataType = !string.IsNullOrEmpty(dataType) ? dataType : fieldLink.DataType;
                                    fieldLink.Usage = usage.HasValue ? usage.Value : fieldLink.Usage;
                                    fieldLink.Min = fieldLink.IsUsageROrRE() ? "1" : "0";
                                    // A non-null Table cell, even an empty one, replaces the
                                    // stored table.
                                    fieldLink.Table = table != null ? table : fieldLink.Table;
                                    if (!isUpdatedNameByFieldName && !string.IsNullOrEmpty(name)) // Only update name if it's not updated by name field
                                    {
                                        fieldLink.Name = name.TrimStart();
                                    }
                                }

                                //Table data type extra content row
                                if (tableDataTypeExtraContentElement != null && tableSegmentExtraContentColumnName.Count > 0)
                                {
                                    for (int j = 0; j < tableSegmentExtraContentColumnName.Count; j++)
                                    {
                                        var columnCellName = tableSegmentExtraContentColumnName[j];
                                        if (!string.IsNullOrEmpty(columnCellName))
                                        {
                                            var tableSegmentExtraContentCellValue = tableDataTypeExtraContentElement.GetTableCellValue(j + 1);
                                            fieldLink.SetCustomPropertyValue(columnCellName, tableSegmentExtraContentCellValue);
                                        }
                                    }
                                }
                            }

                            // Unmatched data type rows with both a name and a data type are
                            // appended as new components.
                            var remainingTableRows = _dataTypeTable.FindRemainingBookmarkedTable(string.Format("DataTypeTable_{0}", dataTypeBookmarkName), 0, orderFieldSynchronized);
                            if (remainingTableRows != null)
                            {
                                foreach (var tableDataTypeRow in remainingTableRows)
                                {
                                    bool? ignored;
                                    int? length;
                                    string dataType;
                                    UsageType? usage;
                                    string max;
                                    string table;
                                    string name;

                                    GetFieldLinkRow(tableDataTypeRow, false, out ignored, out length, out dataType, out usage, out max, out table, out name);

                                    if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(dataType))
                                    {
                                        //Field link object
                                        var fieldLink = new FieldLink()
                                        {
                                            Name = name.TrimStart(),
                                            DataType = dataType
                                        };
                                        fieldLink.Ignored = ignored.HasValue ? ignored.Value : fieldLink.Ignored;
                                        fieldLink.Length = length.HasValue ? length.Value : fieldLink.Length;
                                        // New components default to usage O and an empty Table.
                                        // Max is not set because these rows carry no Max cell.
                                        fieldLink.Usage = usage.HasValue ? usage.Value : UsageType.O;
                                        fieldLink.Min = fieldLink.IsUsageROrRE() ? "1" : "0";
                                        fieldLink.Table = table != null ? table : string.Empty; // Clear Table if needed

                                        fieldDefinition.FieldReferences.Add(fieldLink);
                                    }

                                }
                            }
                        }
                    }

                    if (isUpdateDictionary)
                    {
                        // Fields are rekeyed by DataType. Two definitions ending up with the same
                        // data type make ToDictionary throw, which is reported as a DataType
                        // synchronization error.
                        specificationDefinition.Fields = specificationDefinition.Fields.Values.ToDictionary(p => p.DataType, p => p);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
                throw new ReportSynchronizerException("DataType synchronization error", ex);
            }
        }

        /// <summary>
        /// Synchronizes the link of the table containing the reference and field definition.
        /// </summary>
        /// <param name="tableRow">The table row reference.</param>
        /// <param name="getMax">if set to <c>true</c> [get maximum].</param>
        /// <param name="ignored">if set to <c>true</c> [ignored].</param>
        /// <param name="length">The length.</param>
        /// <param name="dataType">Type of the data.</param>
        /// <param name="usage">The usage.</param>
        /// <param name="max">The maximum.</param>
        /// <param name="table">The table.</param>
        /// <param name="name">The name.</param>
        /// <exception cref="ReportSynchronizerException">GetFieldLinkRow error</exception>
        private void GetFieldLinkRow(TableRow tableRow,
            bool getMax,
            out bool? ignored,
            out int? length,
            out string dataType,
            out UsageType? usage,
            out string max,
            out string table,
            out string name)
        {
            // Every output starts as null, so callers read a value the row lacks as "keep the
            // current one".
            ignored = null;
            length = null;
            dataType = null;
            usage = null;
            max = null;
            table = null;
            name = null;

            try
            {
                // Cell 0 is not read here; cells 1 to 4 are Ignored, Length, DataType and Usage.
                // The Ignored cell is lower-cased so that the yes-word lookup ignores case.
                var tableRowCellIgnored = tableRow.GetTableCellValue(1).ToLower();
                var tableRowCellLength = tableRow.GetTableCellValue(2);
                var tableRowCellDataType = tableRow.GetTableCellValue(3);
                var tableRowCellUsage = tableRow.GetTableCellValue(4);

                string tableRowCellMax = null;
                string tableRowCellTable = null;
                string tableRowCellName = null;
                if (getMax)
                {
                    tableRowCellMax = tableRow.GetTableCellValue(5).ToLower();

                    tableRowCellTable = tableRow.GetTableCellValue(6);
                    tableRowCellName = tableRow.GetTableCellValue(7);
                }
                else
                {
                    tableRowCellTable = tableRow.GetTableCellValue(5);
                    tableRowCellName = tableRow.GetTableCellValue(6);
                }

                int value;

                // An empty cell gives false, and a yes word gives true. Any other text also gives
                // false, so a cell reading "no" or "x" clears the flag.
                ignored = tableRowCellIgnored == null ? (bool?)null : string.IsNullOrEmpty(tableRowCellIgnored) ? false : _possibleFieldLinkYes.Contains(tableRowCellIgnored) ? true : false;

                // Length is only set when the cell parses as an integer. Text such as "n/a" leaves
                // it null, and the caller keeps the old length.
                if (int.TryParse(tableRowCellLength, out value))
                {
                    length = value;
                }

                // An empty data type cell gives null, and the caller then keeps the stored data
                // type.
                dataType = !string.IsNullOrEmpty(tableRowCellDataType) ? tableRowCellDataType : null;

                // Usage is only set when the cell exactly matches a UsageType name. Example: "O"
                // parses, but "o" gives null and the caller keeps the old usage.
                usage = tableRowCellUsage == null ? (UsageType?)null : !_possibleFieldLinkUsage.Contains(tableRowCellUsage) ? (UsageType?)null : (UsageType)Enum.Parse(typeof(UsageType), tableRowCellUsage);

                // Max is null when it was not requested, "1" for an empty cell, and "*" for a yes
                // word. Any other value passes through lower-cased. Example: "Y" gives "*", ""
                // gives "1" and "5" gives "5".
                max = tableRowCellMax != null ? !string.IsNullOrEmpty(tableRowCellMax) ? _possibleFieldLinkYes.Contains(tableRowCellMax) ? "*" : tableRowCellMax : "1" : null;

                // The table value passes through as is. An empty string stays empty so that
                // callers clear the stored table.
                table = tableRowCellTable != null ? tableRowCellTable : null;

                // The name is not trimmed here; callers apply TrimStart before storing it.
                name = tableRowCellName;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
                throw new ReportSynchronizerException("GetFieldLinkRow error", ex);
            }
        }

        /// <summary>
        /// Synchronizes the tables.
        /// </summary>
        /// <param name="specificationDefinition">The specification definition.</param>
        /// <exception cref="ReportSynchronizerException">Table synchronization error</exception>
        private void SynchronizeTables(ref SpecificationDefinition specificationDefinition)
        {
            try
            {
                if (specificationDefinition.TableLibrary != null)
                {
                    foreach (var table in new List<TableMetadata>(specificationDefinition.Tables.Values.ToList()))
                    {
                        // Each returned row holds the entry value in cell 0, its description in
                        // cell 1 and a comment in cell 2.
                        var elementContainingIdentifier = _tableTable.FindBookmarkedTable(string.Format("TableTable_{0}", table.Id), 1);
                        if (elementContainingIdentifier != null && table.Table != null && table.Table.Entries != null)
                        {
                            // Starts with every stored entry; each matched row removes its entry
                            // from this list. Whatever is left afterwards is deleted, so entries
                            // absent from the document table disappear.
                            var tableTableEntriesToKeep = new List<TableEntry>(table.Table.Entries);

                            //Tables
                            foreach (var tableRowReference in elementContainingIdentifier)
                            {
                                var tableEntryId = tableRowReference.GetTableCellValue(0);
                                var tableTableEntryValue = tableRowReference.GetTableCellValue(1);
                                var tableTableEntryComment = tableRowReference.GetTableCellValue(2);

                                if (tableEntryId != null)
                                {
                                    // Entries are matched by exact value, and the first match
                                    // wins. Example: two rows with id "A" update the stored "A"
                                    // with the first row; the second finds nothing left and
                                    // appends a new "A".
                                    var currentTableEntry = tableTableEntriesToKeep.FirstOrDefault(p => p.Value == tableEntryId);
                                    if (currentTableEntry != null)
                                    {
                                        // A null cell keeps the stored text, while an empty string
                                        // overwrites it.
                                        currentTableEntry.Description = tableTableEntryValue != null ? tableTableEntryValue : currentTableEntry.Description;
                                        currentTableEntry.Comment = tableTableEntryComment != null ? tableTableEntryComment : currentTableEntry.Comment;
                                        tableTableEntriesToKeep.Remove(currentTableEntry);
                                    }
                                    else
                                    {
                                        var newTableEntry = new TableEntry()
                                        {
                                            Value = tableEntryId,
                                            Description = tableTableEntryValue,
                                            Comment = tableTableEntryComment
                                        };

                                        // New entries are not in the keep list, so the removal
                                        // loop below leaves them in place.
                                        table.Table.Entries.Add(newTableEntry);
                                    }
                                }
                            }
                            // Deletes the stored entries that no document row matched.
                            foreach (var tableEntryRemove in tableTableEntriesToKeep)
                            {
                                table.Table.Entries.Remove(tableEntryRemove);
                            }

                            //Tables extra content
                            var tableElementExtraContent = _tableExtraContentTable.ContainsKey(string.Format("ExtraContent_Table_{0}", table.Id)) ? _tableExtraContentTable[string.Format("ExtraContent_Table_{0}", table.Id)] : null;
                            // The extra-content header names come from GetColumnName with argument
                            // 1, from the table bookmarked "ExtraContent_Table_" plus the table
                            // id.
                            var tableExtraContentColumnNames = tableElementExtraContent.GetColumnName(1);

                            if (tableElementExtraContent != null && tableExtraContentColumnNames.Count > 0)
                            {
                                // This list is a copy of the entries after the adds and removals
                                // above. It is only searched, never changed.
                                List<TableEntry> tableEntriesExtraContentToKeep = new List<TableEntry>(table.Table.Entries);

                                //Tables
                                List<TableRow> rows = (from r in tableElementExtraContent where r is TableRow select r as TableRow).ToList();

                                // Row 0 is the header. Each data row is matched by its cell-0
                                // value, and rows matching no entry are ignored without creating
                                // entries.
                                for (int i = 1; i < rows.Count; i++)
                                {
                                    TableRow tableRow = rows[i];
                                    var tableExtraContentEntryValue = tableRow.GetTableCellValue(0);

                                    var extraContentTableEntry = tableEntriesExtraContentToKeep.FirstOrDefault(p => p.Value == tableExtraContentEntryValue);
                                    if (extraContentTableEntry != null)
                                    {
                                        for (int j = 0; j < tableExtraContentColumnNames.Count; j++)
                                        {
                                            string columnName = tableExtraContentColumnNames[j];
                                            if (!string.IsNullOrEmpty(columnName))
                                            {
                                                // Header j is read from cell j+1, because cell 0
                                                // holds the entry value used for matching.
                                                string tableCellValue = tableRow.GetTableCellValue(j + 1);
                                                extraContentTableEntry.SetCustomPropertyValue(columnName, tableCellValue);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
                throw new ReportSynchronizerException("Table synchronization error", ex);
            }
        }

        #endregion
    }
}

/*
 * Turns the comparison of two HL7 specifications into paired rows for a side-by-side gap analysis
 * view. It also builds log data filters that find example messages for a chosen difference.
 * AddFieldLinkDifference and AddTableEntryDifference read a field link or table entry difference
 * and build one comparison entry per side. Each marks the differing columns and attaches tooltips,
 * then appends the two entries to the left and right models together, so a row index means the
 * same item on both sides. GetFieldLinkPosition resolves each side's position from a difference.
 * GetViewExampleFilters maps a selected row, side and column to a filter list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared;
using Almevan.Shared.Comparison;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Util;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using System.Resources;
using Resource=Almevan.Conformance.Shared.Presentation.Resources.Resource;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// Gap analysis control presenter class
    /// </summary>
    public partial class GapAnalysisResultControlPresenter : PresenterBase
    {
        #region Members
        #region Private Members

        #region Read Only Properties
        /// <summary>
        /// Each set lists property names for one grid kind, keyed by the same property-name strings
        /// that the comparison entries use for their differences and tooltips.
        /// </summary>
        public static HashSet<string> TRIGGER_EVENT_READ_ONLY_PROPERTIES = new HashSet<string> { "MsgStructID" };
        public static HashSet<string> SEGMENT_READ_ONLY_PROPERTIES = new HashSet<string> { "EventId", "Name", "Position" };
        /// <summary>
        /// "Position" and "Entries" are the keys AddFieldLinkDifference uses when it writes field
        /// tooltips and the table entries difference.
        /// </summary>
        public static HashSet<string> FIELD_READ_ONLY_PROPERTIES = new HashSet<string> { "Position", "Entries" };
        /// <summary>
        /// "TableId" is the key AddTableEntryDifference uses for its missing-entry tooltip.
        /// </summary>
        public static HashSet<string> TABLE_READ_ONLY_PROPERTIES = new HashSet<string> { "TableId", "Value" };
        #endregion

        #endregion

        #region Protected Members

        /// <summary>
        /// Delegate for updating the message loading status
        /// </summary>
        /// <param name="progress">LoadingProgressEventArgs</param>
        protected delegate void DelegateUpdateMessageLoadingStatus(LoadingProgressEventArgs progress);

        #endregion

        #endregion

        #region Private Methods

        /// <summary>
        /// Add Field Link Difference.
        /// </summary>
        /// <param name="specification1">SpecificationDefinition</param>
        /// <param name="specification2">SpecificationDefinition</param>
        /// <param name="fieldLink1">The field link 1.</param>
        /// <param name="fieldLink2">The field link 2.</param>
        /// <param name="fieldLink1Position">The field link 1 position.</param>
        /// <param name="fieldLink2Position">The field link 2 position.</param>
        /// <param name="fieldLinkDifference">The field link comparison result.</param>
        /// <param name="specificationDifference">Specification comparison result.</param>
        /// <param name="compareFieldData">if set to <c>true</c> field data is compared.</param>
        /// <param name="containsFieldLinkEntriesFilter">if set to <c>true</c> [contains field link entries filter].</param>
        /// <param name="compareFieldByPosition">if set to <c>true</c> fields are compared by Position, else by Name.</param>
        /// <param name="leftModel">GapAnalysisDifferences.</param>
        /// <param name="rightModel">GapAnalysisDifferences.</param>
        private void AddFieldLinkDifference(SpecificationDefinition specification1, SpecificationDefinition specification2, FieldLink fieldLink1, FieldLink fieldLink2, string fieldLink1Position, string fieldLink2Position, FieldLinkDifference fieldLinkDifference, SpecificationDifference specificationDifference, bool compareFieldData, bool containsFieldLinkEntriesFilter, bool compareFieldByPosition, GapAnalysisDifferences leftModel, GapAnalysisDifferences rightModel )
        {
            // An ignored link on either side drops the whole pair, so neither model gets a row and
            // the left and right lists stay aligned.
            if ((fieldLink1 != null && fieldLink1.Ignored) || (fieldLink2 != null && fieldLink2.Ignored)) return;
            // The table value shown for each side defaults to the first table entry the table
            // comparison found different on that side; with no table difference both sides start
            // empty.
            string tableEntryValue1 = fieldLinkDifference.FieldTableDifference != null ? fieldLinkDifference.FieldTableDifference.FirstDifferentTableEntry1 : string.Empty;
            string tableEntryValue2 = fieldLinkDifference.FieldTableDifference != null ? fieldLinkDifference.FieldTableDifference.FirstDifferentTableEntry2 : string.Empty;
            // When field data is compared and no differing entry was reported, a value can still
            // be shown if both links exist and use the same non-empty table. Example: both links
            // point at table T and the table difference has no differing entries, so both sides
            // show T's first entry value for this position.
            if (compareFieldData && string.IsNullOrEmpty(tableEntryValue1) && string.IsNullOrEmpty(tableEntryValue2) && fieldLink1 != null && fieldLink2 != null && !string.IsNullOrEmpty(fieldLink1.Table) && fieldLink1.Table == fieldLink2.Table)
            {
                // The lookup runs only against specification1 because both links name the same
                // table; the result is copied to side 2 on the next line instead of being looked
                // up again.
                tableEntryValue1 = specification1.GetFirstTableEntryValue(fieldLink1.Table, fieldLink1Position);
                tableEntryValue2 = tableEntryValue1;
            }
            // Both entries are built from the links as given, possibly null; a presence difference
            // below replaces the entry for the side that lacks the field.
            var fieldComparisonEntry1 = new FieldComparisonEntry(fieldLink1, fieldLink1Position, tableEntryValue1, fieldLinkDifference);
            var fieldComparisonEntry2 = new FieldComparisonEntry(fieldLink2, fieldLink2Position, tableEntryValue2, fieldLinkDifference);

            // Without a reported difference the loop is skipped, and the pair can still gain an
            // "Entries" difference from the table check further down.
            if (fieldLinkDifference.DifferenceExists)
            {
                // Each difference is either a presence difference, meaning one side has the field
                // and the other does not, or an attribute whose value differs between the sides.
                foreach (var o in fieldLinkDifference.Differences)
                {
                    if (o.Attribute.Equals(DifferenceAttributeType.PresenceInReference) || o.Attribute.Equals(DifferenceAttributeType.PresenceInCompared))
                    {
                        // PresenceInReference puts the tooltip on side 2 and names
                        // LibraryDocument2, so side 2 is the one missing the field. Its entry
                        // becomes an empty placeholder; PresenceInCompared does the same to side
                        // 1.
                        if (o.Attribute.Equals(DifferenceAttributeType.PresenceInReference))
                        {
                            fieldComparisonEntry2 = new FieldComparisonEntry(null, null, string.Empty, fieldLinkDifference);
                        }
                        else
                        {
                            fieldComparisonEntry1 = new FieldComparisonEntry(null, null, string.Empty, fieldLinkDifference);
                        }
                        // A presence difference flags both entries as different as a whole, not
                        // only a column, because the row exists on just one side.
                        fieldComparisonEntry1.IsDifferent = true;
                        fieldComparisonEntry2.IsDifferent = true;

                        // The tooltip goes on the placeholder's Position or Name column, whichever
                        // is used to match fields. It is formatted with the present side's value
                        // and the missing side's document name, or the literal "Right Profile" or
                        // "Left Profile" when that document is null.
                        if (o.Attribute.Equals(DifferenceAttributeType.PresenceInReference))
                        {
                            // The entry replaced on side 2 is still the original side-1 entry
                            // here, so fieldComparisonEntry1.Position and Name hold real values
                            // for the message.
                            if (compareFieldByPosition)
                            {
                                fieldComparisonEntry2.PropertyToolTips["Position"] = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblGapAnalysisResultControlFieldMissingTooltip"), fieldComparisonEntry1.Position, specificationDifference.LibraryDocument2 != null ? specificationDifference.LibraryDocument2.Name : "Right Profile");
                            }
                            else
                            {
                                fieldComparisonEntry2.PropertyToolTips["Name"] = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblGapAnalysisResultControlFieldMissingTooltip"), fieldComparisonEntry1.Name, specificationDifference.LibraryDocument2 != null ? specificationDifference.LibraryDocument2.Name : "Right Profile");
                            }
                        }
                        else if (o.Attribute.Equals(DifferenceAttributeType.PresenceInCompared))
                        {
                            // Mirror of the branch above: side 1 is the placeholder, so the
                            // tooltip takes side 2's position or name and side 1's document name.
                            if (compareFieldByPosition)
                            {
                                fieldComparisonEntry1.PropertyToolTips["Position"] = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblGapAnalysisResultControlFieldMissingTooltip"), fieldComparisonEntry2.Position, specificationDifference.LibraryDocument1 != null ? specificationDifference.LibraryDocument1.Name : "Left Profile");
                            }
                            else
                            {
                                fieldComparisonEntry1.PropertyToolTips["Name"] = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblGapAnalysisResultControlFieldMissingTooltip"), fieldComparisonEntry2.Name, specificationDifference.LibraryDocument1 != null ? specificationDifference.LibraryDocument1.Name : "Left Profile");
                            }
                        }
                    }
                    else
                    {
                        //Check if one of the profile was REG and adjust the comparison results
                        if (specification1.ContainsReverseEngineeringComponentProperties || specification2.ContainsReverseEngineeringComponentProperties)
                        {
                            // A Length difference is recomputed. For a side whose specification
                            // has reverse engineering component properties, the length comes from
                            // GetLength with the position and the link's own length; otherwise it
                            // is the link length. A missing link counts as 0.
                            if (o.Attribute.Equals(DifferenceAttributeType.Length))
                            {
                                // These flags are set only through GetLength's out parameters; a
                                // side whose specification has no component properties keeps false
                                // and gets no tooltip.
                                var fieldEntity1Property = false;
                                var fieldEntity2Property = false;

                                var field1Length = fieldLink1 != null ? (specification1.ContainsReverseEngineeringComponentProperties ? specification1.ReverseEngineeringComponentProperties.GetLength(fieldLink1Position, fieldLink1.Length, out fieldEntity1Property) : fieldLink1.Length) : 0;
                                var field2Length = fieldLink2 != null ? (specification2.ContainsReverseEngineeringComponentProperties ? specification2.ReverseEngineeringComponentProperties.GetLength(fieldLink2Position, fieldLink2.Length, out fieldEntity2Property) : fieldLink2.Length) : 0;

                                // Different resolved lengths mark the Length column on both sides.
                                // Each side that GetLength flagged also gets the "length
                                // difference in messages" tooltip.
                                if (field1Length != field2Length)
                                {
                                    fieldComparisonEntry1.PropertyDifferences.Add(o.Attribute.EnumValue);
                                    fieldComparisonEntry2.PropertyDifferences.Add(o.Attribute.EnumValue);

                                    if (fieldEntity1Property)
                                    {
                                        fieldComparisonEntry1.PropertyToolTips[o.Attribute.EnumValue] = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisResultControlLengthDifferenceInMessagesTooltip");
                                    }

                                    if (fieldEntity2Property)
                                    {
                                        fieldComparisonEntry2.PropertyToolTips[o.Attribute.EnumValue] = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisResultControlLengthDifferenceInMessagesTooltip");
                                    }
                                }
                                else
                                {
                                    // With equal resolved lengths, the declared link lengths are
                                    // compared instead, so the column is still marked, without a
                                    // tooltip, when the declarations differ. Example: links
                                    // declare 20 and 30 and both resolve to 30, so the test at 131
                                    // finds them equal, but 20 != 30 marks Length here.
                                    var fieldLength1 = fieldLink1 != null ? fieldLink1.Length : 0;
                                    var fieldLength2 = fieldLink2 != null ? fieldLink2.Length : 0;

                                    if (fieldLength1 != fieldLength2)
                                    {
                                        fieldComparisonEntry1.PropertyDifferences.Add(o.Attribute.EnumValue);
                                        fieldComparisonEntry2.PropertyDifferences.Add(o.Attribute.EnumValue);
                                    }
                                }

                                // Skips the generic marking at the end of the loop body, so a
                                // Length difference is never added twice or added when this check
                                // cleared it.
                                continue;
                            }
                        }

                        if (specification1.ContainsReverseEngineeringComponentProperties || specification2.ContainsReverseEngineeringComponentProperties)
                        {
                            // Usage gets the same treatment as Length: resolved values come from
                            // GetUsage when a specification has component properties, and the
                            // declared usages are the fallback comparison.
                            if (o.Attribute.Equals(DifferenceAttributeType.Usage))
                            {
                                var fieldEntity1Property = false;
                                var fieldEntity2Property = false;

                                // The literal 0 for a missing link converts to the usage enum's
                                // zero value, so an absent field compares as that value.
                                var field1Usage = fieldLink1 != null ? (specification1.ContainsReverseEngineeringComponentProperties ? specification1.ReverseEngineeringComponentProperties.GetUsage(fieldLink1Position, fieldLink1.Usage, out fieldEntity1Property) : fieldLink1.Usage) : 0;
                                var field2Usage = fieldLink2 != null ? (specification2.ContainsReverseEngineeringComponentProperties ? specification2.ReverseEngineeringComponentProperties.GetUsage(fieldLink2Position, fieldLink2.Usage, out fieldEntity2Property) : fieldLink2.Usage) : 0;

                                // Different resolved usages mark the Usage column on both sides,
                                // and only the sides whose out flag GetUsage set get the "usage
                                // difference in messages" tooltip.
                                if (field1Usage != field2Usage)
                                {
                                    fieldComparisonEntry1.PropertyDifferences.Add(o.Attribute.EnumValue);
                                    fieldComparisonEntry2.PropertyDifferences.Add(o.Attribute.EnumValue);

                                    if (fieldEntity1Property)
                                    {
                                        fieldComparisonEntry1.PropertyToolTips[o.Attribute.EnumValue] = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisResultControlUsageDifferenceInMessagesTooltip");
                                    }

                                    if (fieldEntity2Property)
                                    {
                                        fieldComparisonEntry2.PropertyToolTips[o.Attribute.EnumValue] = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisResultControlUsageDifferenceInMessagesTooltip");
                                    }
                                }
                                else
                                {
                                    // Equal resolved usages still mark the column when the
                                    // declared usages differ, but this path adds no tooltip.
                                    var fieldUsage1 = fieldLink1 != null ? fieldLink1.Usage : 0;
                                    var fieldUsage2 = fieldLink2 != null ? fieldLink2.Usage : 0;

                                    if (fieldUsage1 != fieldUsage2)
                                    {
                                        fieldComparisonEntry1.PropertyDifferences.Add(o.Attribute.EnumValue);
                                        fieldComparisonEntry2.PropertyDifferences.Add(o.Attribute.EnumValue);
                                    }
                                }

                                // Prevents the generic marking below from adding Usage again after
                                // it was decided here.
                                continue;
                            }
                        }

                        // Any other attribute, and Length or Usage when neither specification has
                        // component properties, marks the column named by the attribute's
                        // EnumValue on both sides.
                        fieldComparisonEntry1.PropertyDifferences.Add(o.Attribute.EnumValue);
                        fieldComparisonEntry2.PropertyDifferences.Add(o.Attribute.EnumValue);
                    }
                }
            }

            //add table info
            if (containsFieldLinkEntriesFilter && fieldLinkDifference.FieldTableDifference != null)
            {
                // The test is for null, not empty, so an empty string reported as the first
                // differing entry on either side still marks "Entries". The check runs only when
                // the entries filter flag is set.
                if (fieldLinkDifference.FieldTableDifference.FirstDifferentTableEntry1 != null || fieldLinkDifference.FieldTableDifference.FirstDifferentTableEntry2 != null)
                {
                    // Both sides get the same table-difference tooltip, because the difference
                    // concerns the table entries as a whole rather than one side's value.
                    var entryToolTip = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisResultControl_FieldTableDifferenceToolTip");
                    fieldComparisonEntry1.PropertyDifferences.Add("Entries");
                    fieldComparisonEntry2.PropertyDifferences.Add("Entries");
                    fieldComparisonEntry1.PropertyToolTips["Entries"] = entryToolTip;
                    fieldComparisonEntry2.PropertyToolTips["Entries"] = entryToolTip;
                }
            }

            // The pair is appended only when at least one entry reports ContainsProperty, and
            // always to both models at once, keeping row indices matched.
            if (fieldComparisonEntry1.ContainsProperty || fieldComparisonEntry2.ContainsProperty)
            {
                leftModel.FieldComparisonsModel.FieldComparisonEntries.Add(fieldComparisonEntry1);
                rightModel.FieldComparisonsModel.FieldComparisonEntries.Add(fieldComparisonEntry2);
            }
        }

        /// <summary>
        /// Adds the table entry difference.
        /// </summary>
        /// <param name="tableDifference">The table difference.</param>
        /// <param name="tableEntryDifference">The table entry difference.</param>
        /// <param name="specificationDifference">The specification difference.</param>
        /// <param name="specification1">The specification1.</param>
        /// <param name="specification2">The specification2.</param>
        /// <param name="leftModel">The left model.</param>
        /// <param name="rightModel">The right model.</param>
        private void AddTableEntryDifference( TableDifference tableDifference, TableEntryDifference tableEntryDifference, SpecificationDifference specificationDifference,
            SpecificationDefinition specification1, SpecificationDefinition specification2, ref GapAnalysisDifferences leftModel, ref GapAnalysisDifferences rightModel )
        {
            // Only entries with a difference produce rows. The models are passed by ref, but the
            // method only adds to their collections and never reassigns them.
            if (tableEntryDifference.DifferenceExists)
            {
                // Unlike fields, neither entry is replaced by a placeholder on a presence
                // difference; each keeps whatever TableEntry1 or TableEntry2 the difference holds.
                var tableEntryComparisonEntry1 = new TableComparisonEntry(tableDifference.Table1, tableEntryDifference.TableEntry1, tableEntryDifference);
                var tableEntryComparisonEntry2 = new TableComparisonEntry(tableDifference.Table2, tableEntryDifference.TableEntry2, tableEntryDifference);

                foreach (var o in tableEntryDifference.Differences)
                {
                    // A presence difference flags both rows as wholly different. The tooltip goes
                    // on the TableId column of the side missing the entry, formatted with the
                    // present side's table id and value and the missing side's document name, or a
                    // fixed profile label when that document is null.
                    if (o.Attribute.Equals(DifferenceAttributeType.PresenceInReference) || o.Attribute.Equals(DifferenceAttributeType.PresenceInCompared))
                    {
                        tableEntryComparisonEntry1.IsDifferent = true;
                        tableEntryComparisonEntry2.IsDifferent = true;
                        if (o.Attribute.Equals(DifferenceAttributeType.PresenceInReference ))
                        {
                            tableEntryComparisonEntry2.PropertyToolTips["TableId"] = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblGapAnalysisResultControlTableEntryMissingTooltip"), tableEntryComparisonEntry1.TableId, tableEntryComparisonEntry1.Value, specificationDifference.LibraryDocument2 != null ? specificationDifference.LibraryDocument2.Name : "Right Profile");
                        }
                        else if (o.Attribute.Equals(DifferenceAttributeType.PresenceInCompared))
                        {
                            tableEntryComparisonEntry1.PropertyToolTips["TableId"] = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblGapAnalysisResultControlTableEntryMissingTooltip"), tableEntryComparisonEntry2.TableId, tableEntryComparisonEntry2.Value, specificationDifference.LibraryDocument1 != null ? specificationDifference.LibraryDocument1.Name : "Left Profile");
                        }
                    }
                    else
                    {
                        // Any other attribute marks the column named by its EnumValue on both
                        // entries.
                        tableEntryComparisonEntry1.PropertyDifferences.Add(o.Attribute.EnumValue);
                        tableEntryComparisonEntry2.PropertyDifferences.Add(o.Attribute.EnumValue);
                    }
                }

                // The pair is appended whenever a difference exists, with no ContainsProperty
                // test, so a difference list holding only presence attributes still yields a row.
                leftModel.TableComparisonsModel.TableComparisonEntries.Add(tableEntryComparisonEntry1);
                rightModel.TableComparisonsModel.TableComparisonEntries.Add(tableEntryComparisonEntry2);
            }
        }

        /// <summary>
        /// Gets the field link positions.
        /// </summary>
        /// <param name="fieldLinkDifference">The field link difference.</param>
        /// <param name="fieldLink1Position">The field link 1 position.</param>
        /// <param name="fieldLink2Position">The field link 2 position.</param>
        private static void GetFieldLinkPosition( FieldLinkDifference fieldLinkDifference, out int fieldLink1Position, out int fieldLink2Position )
        {
            // Both sides default to the difference's shared Position, and a Position attribute
            // difference overrides them from Value1 and Value2. int.TryParse writes 0 when parsing
            // fails, so an unparsable value gives 0 rather than the shared position. Example:
            // shared 3 with values "3" and "5" yields 3 and 5.
            fieldLink1Position = fieldLinkDifference.Position;
            fieldLink2Position = fieldLinkDifference.Position;

            var positionDifference = fieldLinkDifference.GetDifferenceByDifferenceAttributeType(DifferenceAttributeType.Position);
            if (positionDifference != null)
            {
                int.TryParse(positionDifference.Value1, out fieldLink1Position);
                int.TryParse(positionDifference.Value2, out fieldLink2Position);
            }
        }

        /// <summary>
        /// Gets the view example filters.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="side">The side.</param>
        /// <param name="comparisonEntry">The comparison entry.</param>
        /// <param name="property">The property.</param>
        /// <returns></returns>
        private List<LogDataFilterEntryModel> GetViewExampleFilters( GapAnalysisDifferenceGridType type, GapAnalysisSide side, BaseComparisonEntry comparisonEntry, string property )
        {
            // The list stays empty when the grid type is neither Segment nor Field, the entry is
            // not of the matching type, the property is not handled, or the usage has no case
            // below.
            var filters = new List<LogDataFilterEntryModel>();

            switch (type)
            {
                case GapAnalysisDifferenceGridType.Segment:
                    {
                        var segmentComparisonEntry = comparisonEntry as SegmentComparisonEntry;

                        // For segment rows only the Usage column yields a filter. Usages O, X, B
                        // and W search for messages where the segment is empty, and R and RE
                        // search for messages where it exists.
                        if (segmentComparisonEntry != null && property == "Usage")
                        {
                            switch (segmentComparisonEntry.UsageValue)
                            {
                                case UsageType.O:
                                case UsageType.X:
                                case UsageType.B:
                                case UsageType.W:

                                    filters.Add(new LogDataFilterEntryModel(new DataFilter
                                            {
                                                Enabled = true,
                                                Segment = segmentComparisonEntry.ShortName,
                                                IsType = FilterIsType.Is,
                                                OperationType = FilterOperationType.Empty,
                                            }));
                                    break;

                                case UsageType.R:
                                case UsageType.RE:
                                    filters.Add(new LogDataFilterEntryModel(new DataFilter
                                            {
                                                Enabled = true,
                                                Segment = segmentComparisonEntry.ShortName,
                                                IsType = FilterIsType.Is,
                                                OperationType = FilterOperationType.Exists,
                                            }));
                                    break;
                            }
                        }
                        break;
                    }
                case GapAnalysisDifferenceGridType.Field:
                    {
                        var fieldComparisonEntry = comparisonEntry as FieldComparisonEntry;

                        if (fieldComparisonEntry != null)
                        {
                            // Position is a dotted path of segment, field, component and
                            // subcomponent. Missing parts become -1, the same value passed to
                            // FormatUtil.TryParseInt as its second argument. Example: "PID.5.1"
                            // gives segment "PID", field 5, component 1 and subcomponent -1.
                            var splittedPath = fieldComparisonEntry.Position.Split(new[] { '.' });
                            var segmentName = splittedPath[0];
                            var fieldIndex = splittedPath.Length > 1 ? FormatUtil.TryParseInt(splittedPath[1], -1) : -1;
                            var componentIndex = splittedPath.Length > 2 ? FormatUtil.TryParseInt(splittedPath[2], -1) : -1;
                            var subComponentIndex = splittedPath.Length > 3 ? FormatUtil.TryParseInt(splittedPath[3], -1) : -1;

                            // The side chooses whose link and definition the filters describe; the
                            // opposite link is read only by the Length regex below.
                            var fieldLink = (side == GapAnalysisSide.Left ? fieldComparisonEntry.FieldLinkDifference.FieldLink1 : fieldComparisonEntry.FieldLinkDifference.FieldLink2);
                            var oppositeFieldLink = (side == GapAnalysisSide.Left ? fieldComparisonEntry.FieldLinkDifference.FieldLink2 : fieldComparisonEntry.FieldLinkDifference.FieldLink1);
                            var fieldDefinition = (side == GapAnalysisSide.Left ? fieldComparisonEntry.FieldLinkDifference.FieldDefinition1 : fieldComparisonEntry.FieldLinkDifference.FieldDefinition2);

                            // A placeholder side has no link, so that side yields no filters.
                            if (fieldLink != null)
                            {
                                switch (property)
                                {
                                    case "Usage":
                                        switch (fieldLink.Usage)
                                        {
                                            // R looks for the element existing and, joined with
                                            // And, not being empty.
                                            case UsageType.R:
                                                filters.Add(new LogDataFilterEntryModel(new DataFilter
                                                {
                                                    Enabled = true,
                                                    Segment = segmentName,
                                                    Field = fieldIndex,
                                                    Component = componentIndex,
                                                    SubComponent = subComponentIndex,
                                                    IsType = FilterIsType.Is,
                                                    OperationType = FilterOperationType.Exists,
                                                }));
                                                filters.Add(new LogDataFilterEntryModel(new DataFilter
                                                {
                                                    Enabled = true,
                                                    OperatorType = OperatorType.And,
                                                    Segment = segmentName,
                                                    Field = fieldIndex,
                                                    Component = componentIndex,
                                                    SubComponent = subComponentIndex,
                                                    IsType = FilterIsType.IsNot,
                                                    OperationType = FilterOperationType.Empty,
                                                }));
                                                break;

                                            case UsageType.RE:
                                                filters.Add(new LogDataFilterEntryModel(new DataFilter
                                                {
                                                    Enabled = true,
                                                    Segment = segmentName,
                                                    Field = fieldIndex,
                                                    Component = componentIndex,
                                                    SubComponent = subComponentIndex,
                                                    IsType = FilterIsType.Is,
                                                    OperationType = FilterOperationType.Exists,
                                                }));
                                                filters.Add(new LogDataFilterEntryModel(new DataFilter
                                                {
                                                    Enabled = true,
                                                    OperatorType = OperatorType.And,
                                                    Segment = segmentName,
                                                    Field = fieldIndex,
                                                    Component = componentIndex,
                                                    SubComponent = subComponentIndex,
                                                    IsType = FilterIsType.IsNot,
                                                    OperationType = FilterOperationType.Exists,
                                                }));
                                                break;

                                            //Logical Group Comparison
                                            case UsageType.O:
                                            // These usages build a parenthesised Or group that
                                            // matches when the element does not exist or is empty,
                                            // plus optional tests one level deeper. The group is
                                            // then joined with And to a test that the segment
                                            // itself exists.
                                            case UsageType.X:
                                            case UsageType.B:
                                            case UsageType.W:

                                                filters.Add(new LogDataFilterEntryModel(new DataFilter
                                                {
                                                    Enabled = true,
                                                    OpeningParentheses = "(",
                                                    Segment = segmentName,
                                                    Field = fieldIndex,
                                                    Component = componentIndex,
                                                    SubComponent = subComponentIndex,
                                                    IsType = FilterIsType.IsNot,
                                                    OperationType = FilterOperationType.Exists,
                                                }));
                                                filters.Add(new LogDataFilterEntryModel(new DataFilter
                                                {
                                                    Enabled = true,
                                                    OperatorType = OperatorType.Or,
                                                    Segment = segmentName,
                                                    Field = fieldIndex,
                                                    Component = componentIndex,
                                                    SubComponent = subComponentIndex,
                                                    IsType = FilterIsType.Is,
                                                    OperationType = FilterOperationType.Empty,
                                                }));

                                                // When the path stops at the field and the field
                                                // definition is not final, the group also tests
                                                // component 1. Example: "PID.5" adds PID.5.1 not
                                                // existing or being empty as further Or terms.
                                                if (componentIndex == -1 && !fieldDefinition.IsFinal)
                                                {
                                                    filters.Add(new LogDataFilterEntryModel(new DataFilter
                                                    {
                                                        Enabled = true,
                                                        OperatorType = OperatorType.Or,
                                                        Segment = segmentName,
                                                        Field = fieldIndex,
                                                        Component = 1,
                                                        SubComponent = subComponentIndex,
                                                        IsType = FilterIsType.IsNot,
                                                        OperationType = FilterOperationType.Exists,
                                                    }));
                                                    filters.Add(new LogDataFilterEntryModel(new DataFilter
                                                    {
                                                        Enabled = true,
                                                        OperatorType = OperatorType.Or,
                                                        Segment = segmentName,
                                                        Field = fieldIndex,
                                                        Component = 1,
                                                        SubComponent = subComponentIndex,
                                                        IsType = FilterIsType.Is,
                                                        OperationType = FilterOperationType.Empty,
                                                    }));
                                                }

                                                // When the path stops at a component, for example
                                                // "PID.5.2", and the definition is not final, the
                                                // group also tests subcomponent PID.5.2.1 the same
                                                // way.
                                                if (componentIndex > 0 && subComponentIndex == -1 && !fieldDefinition.IsFinal)
                                                {
                                                    filters.Add(new LogDataFilterEntryModel(new DataFilter
                                                    {
                                                        Enabled = true,
                                                        OperatorType = OperatorType.Or,
                                                        Segment = segmentName,
                                                        Field = fieldIndex,
                                                        Component = componentIndex,
                                                        SubComponent = 1,
                                                        IsType = FilterIsType.IsNot,
                                                        OperationType = FilterOperationType.Exists,
                                                    }));
                                                    filters.Add(new LogDataFilterEntryModel(new DataFilter
                                                    {
                                                        Enabled = true,
                                                        OperatorType = OperatorType.Or,
                                                        Segment = segmentName,
                                                        Field = fieldIndex,
                                                        Component = componentIndex,
                                                        SubComponent = 1,
                                                        IsType = FilterIsType.Is,
                                                        OperationType = FilterOperationType.Empty,
                                                    }));
                                                }

                                                // The closing parenthesis goes on the last filter
                                                // added, so the group closes after two, four or six
                                                // entries depending on which deeper tests were
                                                // included.
                                                filters[filters.Count - 1].ClosingParentheses = ")";

                                                // Carries no field position, so it tests the segment
                                                // alone, in its own parentheses, restricting the
                                                // group above to messages that contain the segment.
                                                filters.Add(new LogDataFilterEntryModel(new DataFilter
                                                {
                                                    Enabled = true,
                                                    OperatorType = OperatorType.And,
                                                    OpeningParentheses = "(",
                                                    Segment = segmentName,
                                                    IsType = FilterIsType.Is,
                                                    OperationType = FilterOperationType.Exists,
                                                    ClosingParentheses = ")"
                                                }));
                                                break;
                                        }
                                        break;

                                    // Length filters depend on this side's declared length and,
                                    // when present, the opposite side's.
                                    case "Length":

                                        if (fieldLink.Length == 0)
                                        {
                                            filters.Add(new LogDataFilterEntryModel(new DataFilter
                                            {
                                                Enabled = true,
                                                Segment = segmentName,
                                                Field = fieldIndex,
                                                Component = componentIndex,
                                                SubComponent = subComponentIndex,
                                                IsType = FilterIsType.Is,
                                                OperationType = FilterOperationType.Exists,
                                            }));
                                            filters.Add(new LogDataFilterEntryModel(new DataFilter
                                            {
                                                Enabled = true,
                                                OperatorType = OperatorType.And,
                                                Segment = segmentName,
                                                Field = fieldIndex,
                                                Component = componentIndex,
                                                SubComponent = subComponentIndex,
                                                IsType = FilterIsType.IsNot,
                                                OperationType = FilterOperationType.Exists,
                                            }));
                                        }
                                        else
                                        {
                                            // The doubled braces are string.Format escapes that
                                            // produce regex quantifiers. A shorter opposite length
                                            // n gives "^.{n+1,}$", matching values too long for
                                            // the other side. Otherwise it gives "^.{0,L}$" for
                                            // this length L, or exactly L with no opposite link.
                                            // Example: this side 20, opposite 10 gives "^.{11,}$".
                                            var criteria = oppositeFieldLink != null ? 
                                                (oppositeFieldLink.Length < fieldLink.Length ? string.Format("^.{{{0},}}$", oppositeFieldLink.Length + 1) : string.Format("^.{{0,{0}}}$", fieldLink.Length)) : 
                                                string.Format("^.{{{0}}}$", fieldLink.Length);

                                            filters.Add(new LogDataFilterEntryModel(new DataFilter
                                            {
                                                Enabled = true,
                                                Segment = segmentName,
                                                Field = fieldIndex,
                                                Component = componentIndex,
                                                SubComponent = subComponentIndex,
                                                IsType = FilterIsType.Is,
                                                OperationType = FilterOperationType.Regex,
                                                Criteria = criteria,
                                            }));

                                        }

                                        break;
                                }
                            }
                        }

                        break;
                    }
            }

            // Filters come back in the order added, with OperatorType, parentheses and Enabled
            // already set, so their order forms the combined expression.
            return filters;
        }



        #endregion
    }
}

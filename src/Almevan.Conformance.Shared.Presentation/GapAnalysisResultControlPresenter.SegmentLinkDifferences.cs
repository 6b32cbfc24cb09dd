/*
 * Turns comparison results into paired rows, one per side, for the segment and field grids of a
 * gap analysis. AddSegmentGroupDifference and AddSegmentLinkDifference each build two
 * SegmentComparisonEntry objects from one difference. They give each row its position path and
 * 1-based position, mark both rows different when presence differs and put a tooltip on the side
 * missing the element. They record other attributes as property markers and append the rows to the
 * left and right models. ComputeDataTypeDifference first attaches table differences to the data
 * type's field link differences. It then hands each filtered position to AddFieldLinkDifference
 * and to AddDataTypeDifference for the nested data type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Connectors.HL7;
using Almevan.Shared.Resources;
using Almevan.Shared.Comparison;
using DataTypeDefinition = Almevan.Shared.HL7.Specification.FieldDefinition;
using Comparison = Almevan.Shared.HL7.Comparison;

namespace Almevan.Conformance.Shared.Presentation
{
    public partial class GapAnalysisResultControlPresenter : PresenterBase
    {
        #region Utility functions

        /// <summary>
        /// Adds a segment group difference to the models
        /// </summary>
        private static void AddSegmentGroupDifference(GapAnalysisFilterModel gapAnalysisFilterModel, MessageDifference messageDifference, SpecificationDifference specificationDifference, string groupName, List<int> parentPositions1, List<int> parentPositions2, List<SegmentGroupOrSegmentLink> parentList1, List<SegmentGroupOrSegmentLink> parentList2, SegmentGroupDifference segmentGroupDifference, SpecificationDefinition leftSpecificationDefinition, SpecificationDefinition rightSpecificationDefinition, ref GapAnalysisDifferences leftModel, ref GapAnalysisDifferences rightModel)
        {
            // Nothing is added when the group has no difference.
            if (segmentGroupDifference.DifferenceExists)
            {
                SegmentGroupLink segmentGroupLink1 = segmentGroupDifference.SegmentGroupLink1;
                SegmentGroupLink segmentGroupLink2 = segmentGroupDifference.SegmentGroupLink2;
                // The parent position lists are copied so that appending this level's index does
                // not change the caller's lists, which sibling elements also use.
                parentPositions1 = new List<int>(parentPositions1);
                parentPositions2 = new List<int>(parentPositions2);
                int? parentIndex1 = null;
                int? parentIndex2 = null;
                if (segmentGroupLink1 != null && parentList1 != null)
                {
                    // FindIndex returns -1 when no entry references this group. That index of -1
                    // is still appended and shows as Position "0".
                    parentIndex1 = parentList1.FindIndex(entry => segmentGroupLink1.Equals(entry.SegmentGroupReference));
                    parentPositions1.Add(parentIndex1.Value);
                }
                if (segmentGroupLink2 != null && parentList2 != null)
                {
                    parentIndex2 = parentList2.FindIndex(entry => segmentGroupLink2.Equals(entry.SegmentGroupReference));
                    parentPositions2.Add(parentIndex2.Value);
                }
                SegmentComparisonEntry segmentComparisonEntry1 = new SegmentComparisonEntry(segmentGroupLink1, messageDifference.MsgStructID, groupName, parentPositions1, segmentGroupDifference);
                SegmentComparisonEntry segmentComparisonEntry2 = new SegmentComparisonEntry(segmentGroupLink2, messageDifference.MsgStructID, groupName, parentPositions2, segmentGroupDifference);
                // Position is the 1-based index as a string, or null when that side has no group
                // link.
                segmentComparisonEntry1.Position = parentIndex1.HasValue ? (parentIndex1.Value + 1).ToString() : null;
                segmentComparisonEntry2.Position = parentIndex2.HasValue ? (parentIndex2.Value + 1).ToString() : null;
                // Position is compared only when the filter's group attributes include Position.
                if (gapAnalysisFilterModel.SegmentGroupLinkAttributes.Any(entry => entry.Equals(DifferenceAttributeType.Position)))
                {
                    if (!segmentComparisonEntry1.Position.Compare(segmentComparisonEntry2.Position))
                    {
                        segmentComparisonEntry1.PropertyDifferences.Add("Position");
                        segmentComparisonEntry2.PropertyDifferences.Add("Position");
                    }
                }
                foreach (Difference difference in segmentGroupDifference.Differences)
                {
                    // Presence attributes mark both rows different. The tooltip goes on the row of
                    // the side missing the element and names the other row's event and name and
                    // the document lacking it, with a fixed fallback label when that document is
                    // null.
                    if (difference.Attribute.Equals(DifferenceAttributeType.PresenceInReference) || difference.Attribute.Equals(DifferenceAttributeType.PresenceInCompared))
                    {
                        segmentComparisonEntry1.IsDifferent = true;
                        segmentComparisonEntry2.IsDifferent = true;
                        if (difference.Attribute.Equals(DifferenceAttributeType.PresenceInReference))
                            segmentComparisonEntry2.PropertyToolTips["EventId"] = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblGapAnalysisResultControlSegmentMissingTooltip"), segmentComparisonEntry1.EventId, segmentComparisonEntry1.Name, specificationDifference.LibraryDocument2 != null ? specificationDifference.LibraryDocument2.Name : "Right Profile");
                        else if (difference.Attribute.Equals(DifferenceAttributeType.PresenceInCompared))
                            segmentComparisonEntry1.PropertyToolTips["EventId"] = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblGapAnalysisResultControlSegmentMissingTooltip"), segmentComparisonEntry2.EventId, segmentComparisonEntry2.Name, specificationDifference.LibraryDocument1 != null ? specificationDifference.LibraryDocument1.Name : "Left Profile");
                    }
                    else
                    {
                        // Any other attribute becomes a property marker on both rows.
                        segmentComparisonEntry1.PropertyDifferences.Add(difference.Attribute.EnumValue);
                        segmentComparisonEntry2.PropertyDifferences.Add(difference.Attribute.EnumValue);
                    }
                }
                // Both models get one row each, in the same call, so the left and right lists grow
                // together.
                leftModel.SegmentComparisonsModel.SegmentComparisonEntries.Add(segmentComparisonEntry1);
                rightModel.SegmentComparisonsModel.SegmentComparisonEntries.Add(segmentComparisonEntry2);
            }
        }

        /// <summary>
        /// Adds a segment link difference to the models
        /// </summary>
        private void AddSegmentLinkDifference(GapAnalysisFilterModel gapAnalysisFilterModel, MessageDifference messageDifference, SpecificationDifference specificationDifference, string segmentGroupName, List<int> parentPositions1, List<int> parentPositions2, List<SegmentGroupOrSegmentLink> parentList1, List<SegmentGroupOrSegmentLink> parentList2, SegmentLinkDifference segmentLinkDifference, SpecificationDefinition specification1, SpecificationDefinition specification2, ref GapAnalysisDifferences leftModel, ref GapAnalysisDifferences rightModel)
        {
            // Nothing is added when the segment link has no difference.
            if (segmentLinkDifference.DifferenceExists)
            {
                SegmentDefinition segment1 = segmentLinkDifference.SegmentDefinition1;
                SegmentDefinition segment2 = segmentLinkDifference.SegmentDefinition2;
                SegmentLink segmentLink1 = segmentLinkDifference.SegmentLink1;
                SegmentLink segmentLink2 = segmentLinkDifference.SegmentLink2;
                // Top-level segments (no group name) are shifted by one. For example, a top-level
                // link at index 2 becomes index 3 and Position "4", while a link at index 2 inside
                // a group keeps index 2 and Position "3".
                int segmentLinkPositionOffset = string.IsNullOrEmpty(segmentGroupName) ? 1 : 0;
                parentPositions1 = new List<int>(parentPositions1);
                parentPositions2 = new List<int>(parentPositions2);
                int? parentIndex1 = null;
                int? parentIndex2 = null;
                // Computes parent indexes (position)
                if (segmentLink1 != null && parentList1 != null)
                {
                    // A link missing from its parent list still gets FindIndex's -1 plus the
                    // offset.
                    parentIndex1 = parentList1.FindIndex(entry => segmentLink1.Equals(entry.SegmentReference)) + segmentLinkPositionOffset;
                    parentPositions1.Add(parentIndex1.Value);
                }
                if (segmentLink2 != null && parentList2 != null)
                {
                    parentIndex2 = parentList2.FindIndex(entry => segmentLink2.Equals(entry.SegmentReference)) + segmentLinkPositionOffset;
                    parentPositions2.Add(parentIndex2.Value);
                }
                SegmentComparisonEntry segmentComparisonEntry1 = new SegmentComparisonEntry(segment1, segmentLink1, messageDifference.MsgStructID, segmentGroupName, parentPositions1, segmentLinkDifference);
                SegmentComparisonEntry segmentComparisonEntry2 = new SegmentComparisonEntry(segment2, segmentLink2, messageDifference.MsgStructID, segmentGroupName, parentPositions2, segmentLinkDifference);
                segmentComparisonEntry1.Position = parentIndex1.HasValue ? (parentIndex1.Value + 1).ToString() : null;
                segmentComparisonEntry2.Position = parentIndex2.HasValue ? (parentIndex2.Value + 1).ToString() : null;
                // Offset position
                if (gapAnalysisFilterModel.SegmentLinkAttributes.Any(entry => entry.Equals(DifferenceAttributeType.Position)))
                {
                    // A Position difference found here, when both positions exist and differ, is
                    // shown as a sequence offset tooltip rather than as a plain marker.
                    if (!string.IsNullOrEmpty(segmentComparisonEntry1.Position) && !string.IsNullOrEmpty(segmentComparisonEntry2.Position) && !segmentComparisonEntry1.Position.Compare(segmentComparisonEntry2.Position))
                    {
                        // The tooltip is skipped when both rows already carry a Position marker.
                        if (!(segmentComparisonEntry1.PropertyDifferences.Contains("Position") && segmentComparisonEntry2.PropertyDifferences.Contains("Position")))
                        {
                            // The same tooltip text is put on both rows.
                            string toolTip = ResourceUtil.GetResource(Almevan.Shared.Resources.Resource.ResourceManager, "lblGapAnalysisSegmentSequenceOffset");
                            segmentComparisonEntry1.PropertyToolTips["Position"] = toolTip;
                            segmentComparisonEntry2.PropertyToolTips["Position"] = toolTip;
                            // We remove the Position difference because it was processed here
                            segmentLinkDifference.Differences.RemoveAll(entry => (BaseEnumType)entry.Attribute == DifferenceAttributeType.Position);
                        }
                    }
                }
                // Processes all segment link differences
                foreach (Difference difference in segmentLinkDifference.Differences)
                {
                    // Presence attributes are handled as in the group case: both rows are marked
                    // different and the tooltip goes on the row of the missing side.
                    if (difference.Attribute.Equals(DifferenceAttributeType.PresenceInReference) || difference.Attribute.Equals(DifferenceAttributeType.PresenceInCompared))
                    {
                        segmentComparisonEntry1.IsDifferent = true;
                        segmentComparisonEntry2.IsDifferent = true;
                        if (difference.Attribute.Equals(DifferenceAttributeType.PresenceInReference))
                            segmentComparisonEntry2.PropertyToolTips["EventId"] = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblGapAnalysisResultControlSegmentMissingTooltip"), segmentComparisonEntry1.EventId, segmentComparisonEntry1.Name, specificationDifference.LibraryDocument2 != null ? specificationDifference.LibraryDocument2.Name : "Right Profile");
                        else if (difference.Attribute.Equals(DifferenceAttributeType.PresenceInCompared))
                            segmentComparisonEntry1.PropertyToolTips["EventId"] = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblGapAnalysisResultControlSegmentMissingTooltip"), segmentComparisonEntry2.EventId, segmentComparisonEntry2.Name, specificationDifference.LibraryDocument1 != null ? specificationDifference.LibraryDocument1.Name : "Left Profile");
                    }
                    else
                    {
                        // Remaining attributes, now without any Position removed above, become
                        // markers on both rows.
                        segmentComparisonEntry1.PropertyDifferences.Add(difference.Attribute.EnumValue);
                        segmentComparisonEntry2.PropertyDifferences.Add(difference.Attribute.EnumValue);
                    }
                }
                // A LongName difference comes from the segment-level difference looked up by the
                // link's name, not from the link difference itself.
                SegmentDifference segmentDifference = specificationDifference.GetSegmentDifference(segmentLinkDifference.Name);
                if (segmentDifference != null && segmentDifference.GetDifference(DifferenceAttributeType.LongName) != null)
                {
                    segmentComparisonEntry1.PropertyDifferences.Add(DifferenceAttributeType.LongName.EnumValue);
                    segmentComparisonEntry2.PropertyDifferences.Add(DifferenceAttributeType.LongName.EnumValue);
                }
                leftModel.SegmentComparisonsModel.SegmentComparisonEntries.Add(segmentComparisonEntry1);
                rightModel.SegmentComparisonsModel.SegmentComparisonEntries.Add(segmentComparisonEntry2);
            }
        }

        /// <summary>
        /// Works over the field links of one data type pair under the given filter. Any table
        /// differences are attached to the field link differences before the per-position rows are
        /// added.
        /// </summary>
        private void ComputeDataTypeDifference(FieldDefinition fieldDefinition1, FieldDefinition fieldDefinition2, string parentPosition, DataTypeDifference dataTypeDifference, SpecificationDefinitionComparator specificationComparator, FieldLinkFilter dataTypeFilter, bool compareFieldData, bool containsFieldLinkEntriesFilter, GapAnalysisDifferences leftModel, GapAnalysisDifferences rightModel)
        {
            // Field link differences are used only when the data type reports child differences;
            // otherwise the pass starts from an empty list.
            List<FieldLinkDifference> fieldLinkDifferences = dataTypeDifference.ChildrenDifferenceExists ? dataTypeDifference.FieldLinkDifferences : new List<FieldLinkDifference>();
            // The table pass needs field data comparison turned on, left field references and a
            // filter that holds field link filters.
            if (compareFieldData && fieldDefinition1 != null && fieldDefinition1.FieldReferences != null && dataTypeFilter != null && dataTypeFilter.ContainsFiledLinkFilters)
            {
                // Computes table differences
                foreach (FieldLinkFilter fieldLinkFilter in dataTypeFilter.FieldLinkFilters)
                {
                    int position = fieldLinkFilter.Position;
                    // The filter position is a 0-based index into FieldReferences. A table
                    // difference is looked for only when both links name a table.
                    if (fieldDefinition1.FieldReferences.Count > position)
                    {
                        FieldLink fieldLink1 = fieldDefinition1.FieldReferences[position];
                        FieldLink fieldLink2 = fieldDefinition2 != null && fieldDefinition2.FieldReferences != null && fieldDefinition2.FieldReferences.Count > position ? fieldDefinition2.FieldReferences[position] : null;
                        if (!string.IsNullOrEmpty(fieldLink1.Table) && fieldLink2 != null && !string.IsNullOrEmpty(fieldLink2.Table))
                        {
                            // The key is the parent position plus the 1-based field index: parent
                            // "PID.5" with position 0 gives "PID.5.1".
                            Comparison.FieldTableDifference fieldTableDifference = specificationComparator.SpecificationDifference.GetFieldTableDifference(string.Format("{0}.{1}", parentPosition, position + 1));
                            if (fieldTableDifference != null)
                            {
                                // Search the corresponding field link difference for the difference table
                                Comparison.FieldLinkDifference fieldLinkDifference = fieldLinkDifferences.FirstOrDefault(p => p.FieldLink1 == fieldLink1);
                                if (fieldLinkDifference != null)
                                {
                                    // A copy carrying the table difference replaces the found
                                    // difference at the same index, keeping the list order.
                                    Comparison.FieldLinkDifference fieldLinkDifference2 = new Comparison.FieldLinkDifference(fieldLinkDifference);
                                    fieldLinkDifference2.FieldTableDifference = fieldTableDifference;
                                    int fieldLinkDifferenceIndex = fieldLinkDifferences.IndexOf(fieldLinkDifference);
                                    fieldLinkDifferences.Remove(fieldLinkDifference);
                                    if (fieldLinkDifferences.Count > 0)
                                        fieldLinkDifferences.Insert(fieldLinkDifferenceIndex, fieldLinkDifference2);
                                    else
                                        fieldLinkDifferences.Add(fieldLinkDifference2);
                                }
                                else if (containsFieldLinkEntriesFilter)
                                {
                                    // Creates the missing field link difference
                                    fieldLinkDifference = new Comparison.FieldLinkDifference(fieldLink1.Name, fieldLink1.DataType, position)
                                    {
                                        FieldLink1 = fieldLink1,
                                        FieldLink2 = fieldLink2,
                                    };
                                    // A new difference is created for the table only when field
                                    // link Entries are filtered.
                                    fieldLinkDifference.FieldTableDifference = fieldTableDifference;
                                    fieldLinkDifferences.Add(fieldLinkDifference);
                                }
                            }
                        }
                    }
                }
            }
            // Computes data type differences
            if (dataTypeFilter != null && dataTypeFilter.ContainsFiledLinkFilters)
            {
                // Both specifications come from the comparator and are used to resolve nested data
                // types.
                SpecificationDefinition specification1 = specificationComparator.SpecificationDefinition;
                SpecificationDefinition specification2 = specificationComparator.OtherSpecificationDefinition;
                // Checks if we need to add missing component
                bool addMissingComponent = false;
                // addMissingComponent is set when exactly one side has field references. It is
                // cleared again if either definition has ContainsROrREAfterFirstField. While it is
                // set, no per-position rows are added at all.
                if ((fieldDefinition1 == null || fieldDefinition1.FieldReferences == null || fieldDefinition1.FieldReferences.Count == 0) != (fieldDefinition2 == null || fieldDefinition2.FieldReferences == null || fieldDefinition2.FieldReferences.Count == 0))
                {
                    addMissingComponent = true;
                    if (fieldDefinition1 != null && fieldDefinition1.ContainsROrREAfterFirstField)
                        addMissingComponent = false;
                    if (fieldDefinition2 != null && fieldDefinition2.ContainsROrREAfterFirstField)
                        addMissingComponent = false;
                }
                if (!addMissingComponent)
                {
                    // Each filtered position is handled once, in ascending order.
                    foreach (FieldLinkFilter fieldLinkFilter in dataTypeFilter.FieldLinkFilters.Distinct(p => p.Position).OrderBy(p => p.Position))
                    {
                        Comparison.FieldLinkDifference fieldLinkDifference = fieldLinkDifferences.FirstOrDefault(p => p.Position == fieldLinkFilter.Position);
                        if (fieldLinkDifference != null)
                        {
                            FieldLink fieldLink1 = null;
                            FieldLink fieldLink2 = null;
                            int position1, position2;
                            string dataType1 = null;
                            string dataType2 = null;
                            // Each side may sit at a different position for the same difference,
                            // so each link is resolved with its own position.
                            GetFieldLinkPosition(fieldLinkDifference, out position1, out position2);
                            if (fieldDefinition1 != null)
                            {
                                fieldLink1 = fieldDefinition1.GetFieldLinkByPosition(position1);
                                dataType1 = fieldDefinition1.DataType;
                            }
                            if (fieldDefinition2 != null)
                            {
                                fieldLink2 = fieldDefinition2.GetFieldLinkByPosition(position2);
                                dataType2 = fieldDefinition2.DataType;
                            }
                            // The label adds the data type when known: parent "PID.5", position 2
                            // and type "XPN" give "PID.5.3 [XPN.3]".
                            string positionExtended1 = dataType1 != null ? String.Format("{0}.{1} [{2}.{1}]", parentPosition, position1 + 1, dataType1) : String.Format("{0}.{1}", parentPosition, position1 + 1);
                            string positionExtended2 = dataType2 != null ? String.Format("{0}.{1} [{2}.{1}]", parentPosition, position2 + 1, dataType2) : String.Format("{0}.{1}", parentPosition, position2 + 1);
                            // The NoPositionDifferenceAnalysis option is passed on so the field
                            // link rows follow the same position rule.
                            AddFieldLinkDifference(specification1, specification2, fieldLink1, fieldLink2, positionExtended1, positionExtended2, fieldLinkDifference, specificationComparator.SpecificationDifference, compareFieldData, containsFieldLinkEntriesFilter, GapAnalysisOptionsUtil.IsFlagEnabled(specificationComparator.Options, GapAnalysisOptions.NoPositionDifferenceAnalysis), leftModel, rightModel);
                        }
                        // Processes data type
                        FieldLink fieldLinkFromDataType1 = null;
                        // The nested data type step runs for every filtered position, whether or
                        // not a field link difference was found above.
                        FieldLink fieldLinkFromDataType2 = null;
                        DataTypeDefinition dataTypeDefinition1 = null;
                        DataTypeDefinition dataTypeDefinition2 = null;
                        // The left link is taken by the filter position, and its data type is
                        // resolved in the left specification.
                        if (fieldDefinition1 != null)
                        {
                            fieldLinkFromDataType1 = fieldDefinition1.GetFieldLinkByPosition(fieldLinkFilter.Position);
                            dataTypeDefinition1 = fieldLinkFromDataType1 != null ? specification1.GetField(fieldLinkFromDataType1.DataType) : null;
                        }
                        if (fieldDefinition2 != null)
                        {
                            // With NoPositionDifferenceAnalysis the right link is taken by
                            // position only. Otherwise GetFieldLinkByPositionOrName is also given
                            // the left link.
                            fieldLinkFromDataType2 = GapAnalysisOptionsUtil.IsFlagEnabled(specificationComparator.Options, GapAnalysisOptions.NoPositionDifferenceAnalysis) ? fieldDefinition2.GetFieldLinkByPosition(fieldLinkFilter.Position) : fieldDefinition2.GetFieldLinkByPositionOrName(fieldLinkFilter.Position, fieldLinkFromDataType1);
                            dataTypeDefinition2 = fieldLinkFromDataType2 != null ? specification2.GetField(fieldLinkFromDataType2.DataType) : null;
                        }
                        // The nested step runs only when at least one side has a link at this
                        // position.
                        if (fieldLinkFromDataType1 != null || fieldLinkFromDataType2 != null)
                        {
                            AddDataTypeDifference(fieldLinkFromDataType1, fieldLinkFromDataType2, dataTypeDefinition1, dataTypeDefinition2, fieldLinkFilter, parentPosition, specificationComparator, compareFieldData, containsFieldLinkEntriesFilter, leftModel, rightModel);
                        }
                    }
                }
            }
        }
        #endregion
    }
}

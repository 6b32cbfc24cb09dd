/*
 * Builds the paired left and right difference rows of a gap analysis between two HL7
 * specifications, and tests comparison entries against user difference filters. A filter reads a
 * named property from an entry by reflection, or from its custom column values, and compares it
 * either with fixed criteria or with the same property of the matching entry from the other
 * specification. Numbers are compared as integers when both sides parse, and as strings otherwise.
 * The Add and Compute methods walk message, segment group, segment and field difference trees,
 * keeping only what the message, segment-link and field-link filters name, and add entries to the
 * two GapAnalysisDifferences models or pass the work to the methods that build them. Nested
 * segment groups are handled by recursion that carries a combined group name and per-side index
 * paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Almevan.Conformance.Shared.Presentation.Resources;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.Util;
using Almevan.Shared.Xml;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.Comparison;
using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation.Util;
using Almevan.Shared.Util;
using Almevan.Shared.HL7.Util;
using Almevan.Report;

namespace Almevan.Conformance.Shared.Presentation
{
    public partial class GapAnalysisResultControlPresenter : Almevan.Shared.UI.Presentation.PresenterBase
    {
        /// <summary>
        /// Decides whether one comparison entry passes one difference filter; otherEntry is read
        /// only for the filter kinds that compare the two specifications against each other. The
        /// property is read by reflection first and through ICustomColumnEntryModel when the type
        /// has no such property. The value is turned into a string, and the operation kind picks a
        /// delegate pair. Any operation type outside both enums returns false.
        /// </summary>
        private static bool ValidateComparisonEntry(Almevan.Shared.HL7.BaseComparisonEntry entry, Almevan.Shared.HL7.BaseComparisonEntry otherEntry, GapAnalysisDifferenceFilterEntry filter)
        {
            // Stays null when the property can't be read, which makes the compared value an empty
            // string.
            object obj = null;
            PropertyInfo p = entry.GetType().GetProperty(filter.PropertyName);
            if (p != null)
            {
                obj = p.GetValue(entry, null);
                // A "*" Max (unbounded repetition) becomes int.MaxValue so that it parses as the
                // largest number. For example, Max "*" tested GreaterThan "5" compares 2147483647
                // > 5 and passes, while a string comparison would rank "*" below "5".
                if ("Max".Equals(filter.PropertyName) && "*".Equals(obj))
                {
                    obj = int.MaxValue;
                }
            }
            else if (entry != null)
            {
                // Custom columns are not CLR properties, so their values come from the entry's own
                // lookup by property name.
                obj = ((Almevan.Shared.ICustomColumnEntryModel)entry).GetCustomPropertyValue(filter.PropertyName);
            }
                
            // Null values compare as an empty string, so Empty matches them and Exists rejects
            // them.
            var val = obj != null ? obj.ToString() : string.Empty;

            // These are the criteria-based operations: the entry's value is compared with the text
            // the user typed in the filter.
            if(filter.OperationType is Almevan.Shared.FilterOperationType) {

                // Null criteria become empty, so the string delegates never receive null. Every
                // string Contains test against an empty criterion depends on StringUtil.Contains.
                string criteria = filter.Criteria != null ? filter.Criteria : string.Empty;

                switch((Almevan.Shared.FilterOperationType)filter.OperationType)
                {
                    case Almevan.Shared.FilterOperationType.Equals:
                        // Each comparison passes an integer delegate and a string fallback. "10"
                        // Equals "10.0" fails both ways (the second doesn't parse as an int, and
                        // the strings differ), while "abc" Equals "ABC" passes the
                        // case-insensitive string test.
                        return ValidateOperationInt(filter, val, criteria, (x, y) => x == y, (x, y) => x.Equals(y, StringComparison.InvariantCultureIgnoreCase));
                    case Almevan.Shared.FilterOperationType.GreaterThan:
                        // The integer path matters for ordering: "5" GreaterThan "10" is false as
                        // 5 > 10, but string CompareTo, which is culture-sensitive, would put "5"
                        // after "10".
                        return ValidateOperationInt(filter, val, criteria, (x, y) => x > y, (x, y) => x.CompareTo(y) > 0);
                    case Almevan.Shared.FilterOperationType.GreaterThanOrEquals:
                        return ValidateOperationInt(filter, val, criteria, (x, y) => x >= y, (x, y) => x.CompareTo(y) >= 0);
                    case Almevan.Shared.FilterOperationType.LessThan:
                        return ValidateOperationInt(filter, val, criteria, (x, y) => x < y, (x, y) => x.CompareTo(y) < 0);
                    case Almevan.Shared.FilterOperationType.LessThanOrEquals:
                        return ValidateOperationInt(filter, val, criteria, (x, y) => x <= y, (x, y) => x.CompareTo(y) <= 0);
                    case Almevan.Shared.FilterOperationType.Like:
                        // Like is a case-insensitive substring test and never tries integer
                        // parsing.
                        return ValidateOperationString(filter, val, criteria, (x, y) => StringUtil.Contains(x, y, StringComparison.InvariantCultureIgnoreCase));
                    case Almevan.Shared.FilterOperationType.Exists:
                        // Exists and Empty ignore the criteria and look only at whether the value
                        // text is empty; IsNot still inverts them.
                        return ValidateOperationString(filter, val, criteria, (x, y) => !string.IsNullOrEmpty(x));
                    case Almevan.Shared.FilterOperationType.Empty:
                        return ValidateOperationString(filter, val, criteria, (x, y) => string.IsNullOrEmpty(x));
                    case Almevan.Shared.FilterOperationType.Regex:
                        // The criteria text is the regular expression pattern. A malformed pattern
                        // makes Regex.IsMatch throw ArgumentException instead of returning false.
                        return ValidateOperationString(filter, val, criteria, (x, y) => Regex.IsMatch(x, y, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant));
                    case Almevan.Shared.FilterOperationType.In:
                        // The list is split once per call and captured by the delegate. Each item
                        // is trimmed, so criteria "A, b ,C" match the values "a", "B" and "c".
                        var items = criteria.Split(',');
                        return ValidateOperationString(filter, val, criteria, (x, y) => items.Any(item => x.Equals(item.Trim(), StringComparison.InvariantCultureIgnoreCase)));
                    default:
                        // The fallback is a plain case-insensitive contains test, and it does not
                        // consult IsType.
                        return StringUtil.Contains(val, criteria, StringComparison.InvariantCultureIgnoreCase);
                }
           }

          // These operations compare the entry with the same property of the counterpart entry
          // from the other specification, such as a left Max against a right Max.
          if(filter.OperationType is GapAnalysisFilterOperationType) {

            object otherObj = null;

            // The counterpart value goes through the same reflection, custom column and "*"
            // handling as the entry's own value, so both sides are normalised alike.
            PropertyInfo pOther = otherEntry.GetType().GetProperty(filter.PropertyName);
            if (pOther != null)
            {
                otherObj = pOther.GetValue(otherEntry, null);
                if ("Max".Equals(filter.PropertyName) && "*".Equals(otherObj))
                {
                    otherObj = int.MaxValue;
                }
            }
            else if (otherEntry != null)
            {
                otherObj = ((Almevan.Shared.ICustomColumnEntryModel)otherEntry).GetCustomPropertyValue(filter.PropertyName);

            }
            
            var otherVal = otherObj != null ? otherObj.ToString() : string.Empty;

            // The other entry's value takes the place of the criteria, so the same integer-first,
            // string-fallback rules apply.
            switch((GapAnalysisFilterOperationType)filter.OperationType)
            {
                case GapAnalysisFilterOperationType.GreaterThanOtherSpecification:
                    return ValidateOperationInt(filter, val, otherVal, (x, y) => x > y, (x, y) => x.CompareTo(y) > 0);
                case GapAnalysisFilterOperationType.GreaterThanOrEqualsOtherSpecification:
                    return ValidateOperationInt(filter, val, otherVal, (x, y) => x >= y, (x, y) => x.CompareTo(y) >= 0);
                case GapAnalysisFilterOperationType.LessThanOtherSpecification:
                    return ValidateOperationInt(filter, val, otherVal, (x, y) => x < y, (x, y) => x.CompareTo(y) < 0);
                case GapAnalysisFilterOperationType.LessThanOrEqualsOtherSpecification:
                    return ValidateOperationInt(filter, val, otherVal, (x, y) => x <= y, (x, y) => x.CompareTo(y) <= 0);
                // Unknown gap analysis operation kinds fall through to equality together with
                // EqualsOtherSpecification.
                case GapAnalysisFilterOperationType.EqualsOtherSpecification:
                default:
                    return ValidateOperationInt(filter, val, otherVal, (x, y) => x == y, (x, y) => x.Equals(y, StringComparison.InvariantCultureIgnoreCase));
            }
          }

          // Reached only when OperationType belongs to neither enum, such as null; the entry is
          // then treated as not matching.
          return false;


        }
        /// <summary>
        /// Integer comparison is used only when both strings parse. If either side fails to parse,
        /// including an empty value, the string delegate decides instead. For example, "3" against
        /// "" goes to the string path, because int.TryParse fails on the empty string.
        /// </summary>
        private static bool ValidateOperationInt(GapAnalysisDifferenceFilterEntry filter, string source, string criteria, Func<int, int, bool> fInt, Func<string, string, bool> fString)
        {
            // The int.MinValue seeds are overwritten by TryParse. They never reach fInt, because
            // fInt runs only when both parses succeed.
            int x = int.MinValue;
            int y = int.MinValue;
            if (int.TryParse(source, out x) && int.TryParse(criteria, out y))
            {
                // IsNot inverts the result of the chosen comparison, so "IsNot GreaterThan 5"
                // passes for 5 and for 3.
                if (filter.IsType == FilterIsType.IsNot) return !fInt(x, y);
                return fInt(x, y);
            }
            else
            {
                // The string delegate also receives the IsNot handling there, so negation applies
                // on both paths.
                return ValidateOperationString(filter, source, criteria, fString);
            }
        }

        /// <summary>
        /// Applies the delegate and inverts it for IsNot; it is shared by the string-only
        /// operations and by the fallback from ValidateOperationInt.
        /// </summary>
        private static bool ValidateOperationString(GapAnalysisDifferenceFilterEntry filter, string source, string criteria, Func<string, string, bool> f)
        {
            if (filter.IsType == FilterIsType.IsNot) return !f(source, criteria);
            return f(source, criteria);
        }

        /// <summary>
        /// Adds the trigger event rows for one filtered message, then walks its segment and segment
        /// group differences limited by the message filter. When the comparison has no difference
        /// for this message, the definitions come straight from each specification, so child
        /// processing still has them.
        /// </summary>
        private void AddMessageDifference(Almevan.Shared.HL7.Comparison.MessageFilter messageFilter, GapAnalysisFilterModel gapAnalysisFilter, Almevan.Shared.HL7.Comparison.SpecificationDifference specificationDifference, GapAnalysisDifferences leftModel, GapAnalysisDifferences rightModel)
        {
            // A null result means the comparison recorded nothing for this message name; every
            // later use is guarded for that case.
            Almevan.Shared.HL7.Comparison.MessageDifference messageDifference = specificationDifference.GetMessageDifference(messageFilter.Name);
            Almevan.Shared.HL7.Specification.SpecificationDefinition specificationDefinition1 = specificationDifference.Specification1;
            Almevan.Shared.HL7.Specification.SpecificationDefinition specificationDefinition2 = specificationDifference.Specification2;
            Almevan.Shared.HL7.Specification.MessageDefinition messageDefinition1 = messageDifference != null ? messageDifference.MessageDefinition1 : specificationDefinition1.GetMessage(messageFilter.Name);
            Almevan.Shared.HL7.Specification.MessageDefinition messageDefinition2 = messageDifference != null ? messageDifference.MessageDefinition2 : specificationDefinition2.GetMessage(messageFilter.Name);
            // A missing difference or child list is replaced by an empty list, so the loop further
            // down needs no null check.
            List<Almevan.Shared.HL7.Comparison.SegmentGroupOrSegmentDifference> childrenDifferences = messageDifference != null && messageDifference.SegmentGroupOrSegmentDifferences != null ? messageDifference.SegmentGroupOrSegmentDifferences : new List<Almevan.Shared.HL7.Comparison.SegmentGroupOrSegmentDifference>();

            // Trigger event rows are created only when the message itself differs, not when only
            // its children differ. The two rows are always added as a pair, so left and right stay
            // aligned.
            if (messageDifference != null && messageDifference.DifferenceExists)
            {
                Almevan.Shared.HL7.TriggerEventComparisonEntry triggerEventComparisonEntry1 = new Almevan.Shared.HL7.TriggerEventComparisonEntry(messageDefinition1, messageDifference);
                Almevan.Shared.HL7.TriggerEventComparisonEntry triggerEventComparisonEntry2 = new Almevan.Shared.HL7.TriggerEventComparisonEntry(messageDefinition2, messageDifference);

                // Presence differences mark both rows as different and add a tooltip. Other
                // attribute differences record their attribute enum value in both rows'
                // PropertyDifferences.
                foreach (Difference difference in messageDifference.Differences)
                {
                    if (difference.Attribute.Equals(Almevan.Shared.Comparison.DifferenceAttributeType.PresenceInReference) || difference.Attribute.Equals(Almevan.Shared.Comparison.DifferenceAttributeType.PresenceInCompared))
                    {
                        triggerEventComparisonEntry1.IsDifferent = true;
                        triggerEventComparisonEntry2.IsDifferent = true;

                        // PresenceInReference puts the tooltip on the right row and names the
                        // right document. PresenceInCompared does the mirror image on the left
                        // row. "Right" or "Left" stands in when a side has no library document.
                        if (difference.Attribute.Equals(Almevan.Shared.Comparison.DifferenceAttributeType.PresenceInReference))
                        {
                            triggerEventComparisonEntry2.PropertyToolTips["MsgStructID"] = string.Format(Almevan.Shared.Util.ResourceUtil.GetResource(Resource.ResourceManager, "lblGapAnalysisResultControlTriggerEventMissingTooltip"), triggerEventComparisonEntry1.MsgStructID, specificationDifference.LibraryDocument2 != null ? specificationDifference.LibraryDocument2.Name : "Right");
                        }
                        else if (difference.Attribute.Equals(Almevan.Shared.Comparison.DifferenceAttributeType.PresenceInCompared))
                        {
                            triggerEventComparisonEntry1.PropertyToolTips["MsgStructID"] = string.Format(Almevan.Shared.Util.ResourceUtil.GetResource(Resource.ResourceManager, "lblGapAnalysisResultControlTriggerEventMissingTooltip"), triggerEventComparisonEntry2.MsgStructID, specificationDifference.LibraryDocument1 != null ? specificationDifference.LibraryDocument1.Name : "Left");
                        }
                    }
                    else
                    {
                        triggerEventComparisonEntry1.PropertyDifferences.Add(difference.Attribute.EnumValue);
                        triggerEventComparisonEntry2.PropertyDifferences.Add(difference.Attribute.EnumValue);
                    }

                }

                leftModel.TriggerEventComparisonsModel.TriggerEventComparisonEntries.Add(triggerEventComparisonEntry1);
                rightModel.TriggerEventComparisonsModel.TriggerEventComparisonEntries.Add(triggerEventComparisonEntry2);
            }

            // Child differences need both message definitions, because the position lookups run
            // against each side's structure.
            if (childrenDifferences.Count > 0 && messageDefinition1 != null && messageDefinition2 != null)
            {
                List<Almevan.Shared.HL7.Specification.SegmentGroupOrSegmentLink> segmentGroupOrSegmentReferences1 = messageDefinition1.GetChildrenList();
                List<Almevan.Shared.HL7.Specification.SegmentGroupOrSegmentLink> segmentGroupOrSegmentReferences2 = messageDefinition2.GetChildrenList();

                foreach (Almevan.Shared.HL7.Comparison.SegmentGroupOrSegmentDifference difference in childrenDifferences)
                {
                    // Each child is either a single segment link or a segment group. Only children
                    // whose name has a segment-link filter in the message filter are processed.
                    if (difference.SegmentLinkDifference != null)
                    {
                        if (messageFilter.GetSegmentLinkFilter(difference.SegmentLinkDifference.Name) != null)
                        {
                            // Top-level segment links start with an empty group name and empty
                            // position paths, and are resolved against the message's
                            // SegmentGroupOrSegmentReferences.
                            AddSegmentLinkDifference(gapAnalysisFilter, messageDifference, specificationDifference, string.Empty, new List<int>(), new List<int>(), messageDefinition1.SegmentGroupOrSegmentReferences, messageDefinition2.SegmentGroupOrSegmentReferences, difference.SegmentLinkDifference, specificationDefinition1, specificationDefinition2, ref leftModel, ref rightModel);
                        }
                    }
                    else if (difference.SegmentGroupDifference != null)
                    {
                        Almevan.Shared.HL7.Comparison.SegmentLinkFilter currentSegmentGroupFilter = messageFilter.GetSegmentLinkFilter(difference.SegmentGroupDifference.Name);
                        if (currentSegmentGroupFilter != null)
                        {
                            // Top-level groups enter the recursion with the GetChildrenList()
                            // results as the lists that their positions are looked up in.
                            ComputeSegmentGroupDifference(gapAnalysisFilter, currentSegmentGroupFilter, messageDifference, specificationDifference, difference.SegmentGroupDifference, string.Empty, new List<int>(), new List<int>(), segmentGroupOrSegmentReferences1, segmentGroupOrSegmentReferences2, specificationDefinition1, specificationDefinition2, ref leftModel, ref rightModel);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds field-level rows for one filtered segment. When compareFieldData is set, table
        /// differences are first attached to field link differences. Then, for each filtered field
        /// position, field link rows and data type rows are added.
        /// </summary>
        private void AddSegmentDifference(Almevan.Shared.HL7.Comparison.SegmentFilter segmentFilter, Almevan.Shared.HL7.SpecificationDefinitionComparator specificationComparator, bool compareFieldData, bool containsFieldLinkEntriesFilter, GapAnalysisDifferences leftModel, GapAnalysisDifferences rightModel)
        {
            Almevan.Shared.HL7.Comparison.SpecificationDifference specificationDifference = specificationComparator.SpecificationDifference;
            Almevan.Shared.HL7.Comparison.SegmentDifference segmentDifference = specificationDifference.GetSegmentDifference(segmentFilter.Name);
            var segmentDefinition1 = specificationDifference.Specification1.GetSegment(segmentFilter.Name);
            var segmentDefinition2 = specificationDifference.Specification2.GetSegment(segmentFilter.Name);
            // When the segment has no child differences, an empty working list is used. Table-only
            // differences can still be added to it below.
            List<Almevan.Shared.HL7.Comparison.FieldLinkDifference> fieldLinkDifferences = segmentDifference != null && segmentDifference.ChildrenDifferenceExists ? segmentDifference.FieldLinkDifferences : new List<Almevan.Shared.HL7.Comparison.FieldLinkDifference>();

            // This pass runs only when field data is compared, and walks the first specification's
            // fields by index.
            if (compareFieldData && segmentDefinition1 != null && segmentDefinition1.FieldReferences != null)
            {
                for (int i = 0; i < segmentDefinition1.FieldReferences.Count; i++)
                {
                    if (segmentFilter.ContainsFieldLinkFilter(i))
                    {
                        FieldLink fieldLink1 = segmentDefinition1.FieldReferences[i];

                        // The counterpart field is taken at the same index on the second side, and
                        // is null when that segment is missing or shorter.
                        FieldLink fieldLink2 = segmentDefinition2 != null && segmentDefinition2.FieldReferences != null && segmentDefinition2.FieldReferences.Count > i ? segmentDefinition2.FieldReferences[i] : null;
                        // Table differences are relevant only when both fields are bound to a
                        // table.
                        if (!string.IsNullOrEmpty(fieldLink1.Table) && fieldLink2 != null && !string.IsNullOrEmpty(fieldLink2.Table))
                        {
                            // Table differences are keyed by segment name and 1-based field
                            // number: index 2 of segment "PID" looks up "PID.3".
                            Almevan.Shared.HL7.Comparison.FieldTableDifference fieldTableDifference = specificationDifference.GetFieldTableDifference(string.Format("{0}.{1}", segmentFilter.Name, i + 1));
                            if (fieldTableDifference != null)
                            {
                                // The match is by reference to the same FieldLink object from the
                                // first specification, not by name or position.
                                Almevan.Shared.HL7.Comparison.FieldLinkDifference fieldLinkDifference = fieldLinkDifferences.FirstOrDefault(p => p.FieldLink1 == fieldLink1);
                                if (fieldLinkDifference != null)
                                {
                                    fieldLinkDifference.FieldTableDifference = fieldTableDifference;
                                }
                                else if (containsFieldLinkEntriesFilter)
                                {
                                    // When no field link difference exists, one is created to hold
                                    // only the table difference. This happens only when field link
                                    // entries are filtered, so table-only rows appear only in that
                                    // case.
                                    fieldLinkDifference = new Almevan.Shared.HL7.Comparison.FieldLinkDifference(fieldLink1.Name, fieldLink1.DataType, i) { FieldLink1 = fieldLink1, FieldLink2 = fieldLink2 };
                                    fieldLinkDifference.FieldTableDifference = fieldTableDifference;
                                    fieldLinkDifferences.Add(fieldLinkDifference);
                                }
                            }
                        }
                    }
                }
            }

            // Both segment definitions must exist before any field rows are built.
            if (segmentFilter.ContainsFieldLinkFilters && segmentDefinition1 != null && segmentDefinition2 != null)
            {
                Almevan.Shared.HL7.Specification.SpecificationDefinition specificationDefinition1 = specificationComparator.SpecificationDefinition;
                Almevan.Shared.HL7.Specification.SpecificationDefinition specificationDefinition2 = specificationComparator.OtherSpecificationDefinition;

                // Positions are deduplicated and sorted, so each field is handled once, in field
                // order, whatever the filter list holds.
                foreach (Almevan.Shared.HL7.Comparison.FieldLinkFilter fieldLinkFilter in segmentFilter.FieldLinkFilters.Distinct(p => p.Position).OrderBy(p => p.Position))
                {
                    Almevan.Shared.HL7.Comparison.FieldLinkDifference fieldLinkDifference = fieldLinkDifferences.FirstOrDefault(p => p.Position == fieldLinkFilter.Position);
                    if (fieldLinkDifference != null)
                    {
                        int pos1;
                        int pos2;
                        // The two sides can place the field at different indexes, so each side
                        // gets its own 1-based label, such as "PID.3" on the left and "PID.4" on
                        // the right.
                        GetFieldLinkPosition(fieldLinkDifference, out pos1, out pos2);

                        string position1 = string.Format("{0}.{1}", segmentFilter.Name, pos1 + 1);
                        string position2 = string.Format("{0}.{1}", segmentFilter.Name, pos2 + 1);

                        AddFieldLinkDifference(
                            specificationDefinition1,
                            specificationDefinition2,
                            fieldLinkDifference.FieldLink1,
                            fieldLinkDifference.FieldLink2,
                            position1,
                            position2,
                            fieldLinkDifference,
                            specificationDifference,
                            compareFieldData,
                            containsFieldLinkEntriesFilter,
                            specificationComparator.Options.IsFlagEnabled(Almevan.Shared.HL7.GapAnalysisOptions.ComparisonGlobal),
                            leftModel, rightModel);
                    }

                    // Data type rows are resolved separately from the field link row above and are
                    // added whether or not a field link difference existed at this position.
                    FieldLink fieldLink1 = null;
                    FieldLink fieldLink2 = null;
                    Almevan.Shared.HL7.Specification.FieldDefinition field1 = null;
                    Almevan.Shared.HL7.Specification.FieldDefinition field2 = null;;

                    if (segmentDefinition1 != null)
                    {
                        fieldLink1 = segmentDefinition1.GetFieldLinkByPosition(fieldLinkFilter.Position);
                        field1 = fieldLink1 != null ? specificationDifference.Specification1.GetField(fieldLink1.DataType) : null;
                    }
                    if (segmentDefinition2 != null)
                    {
                        // In global comparison the right field is taken strictly by position.
                        // Otherwise it is found by position or by matching the left field link, so
                        // fields that moved can still pair up.
                        fieldLink2 = specificationComparator.Options.IsFlagEnabled(Almevan.Shared.HL7.GapAnalysisOptions.ComparisonGlobal) ? segmentDefinition2.GetFieldLinkByPosition(fieldLinkFilter.Position) : segmentDefinition2.GetFieldLinkByPositionOrName(fieldLinkFilter.Position, fieldLink1);
                        field2 = fieldLink2 != null ? specificationDifference.Specification2.GetField(fieldLink2.DataType) : null;
                    }

                    // Missing fields and fields marked Ignored on either side produce no data type
                    // rows.
                    if (fieldLink1 != null && fieldLink2 != null && !fieldLink1.Ignored && !fieldLink2.Ignored)
                    {
                        AddDataTypeDifference(fieldLink1, fieldLink2, field1, field2, fieldLinkFilter, segmentFilter.Name, specificationComparator, compareFieldData, containsFieldLinkEntriesFilter, leftModel, rightModel);
                    }
                }

            }
        }

        /// <summary>
        /// Adds data type rows for every field-link filter of a segment, matching the two sides
        /// strictly by position. Unlike AddSegmentDifference, it does not skip Ignored fields or
        /// remove duplicate positions.
        /// </summary>
        private void AddDataTypeDifferences(Almevan.Shared.HL7.SpecificationDefinitionComparator specificationComparator, Almevan.Shared.HL7.Comparison.SegmentFilter currentSegmentFilter, bool compareFieldData, bool containsFieldLinkEntriesFilter, GapAnalysisDifferences leftModel, GapAnalysisDifferences rightModel)
        {
            if (currentSegmentFilter.ContainsFieldLinkFilters && currentSegmentFilter.FieldLinkFilters.Count > 0)
            {
                Almevan.Shared.HL7.Specification.SpecificationDefinition specificationDefinition1 = specificationComparator.SpecificationDefinition;
                Almevan.Shared.HL7.Specification.SpecificationDefinition specificationDefinition2 = specificationComparator.OtherSpecificationDefinition;

                var segmentDefinition1 = specificationDefinition1.GetSegment(currentSegmentFilter.Name);
                var segmentDefinition2 = specificationDefinition2.GetSegment(currentSegmentFilter.Name);

                foreach (Almevan.Shared.HL7.Comparison.FieldLinkFilter fieldLinkFilter in currentSegmentFilter.FieldLinkFilters)
                {
                    Almevan.Shared.HL7.Specification.FieldLink fieldLink1 = null;
                    Almevan.Shared.HL7.Specification.FieldLink fieldLink2 = null;
                    Almevan.Shared.HL7.Specification.FieldDefinition field1 = null;
                    Almevan.Shared.HL7.Specification.FieldDefinition field2 = null;

                    if (segmentDefinition1 != null)
                    {
                        fieldLink1 = segmentDefinition1.GetFieldLinkByPosition(fieldLinkFilter.Position);
                        field1 = fieldLink1 != null ? specificationDefinition1.GetField(fieldLink1.DataType) : null;
                    }
                    if (segmentDefinition2 != null)
                    {
                        // Unlike the non-global lookup in AddSegmentDifference, there is no
                        // name-based fallback here.
                        fieldLink2 = segmentDefinition2.GetFieldLinkByPosition(fieldLinkFilter.Position);
                        field2 = fieldLink2 != null ? specificationDefinition2.GetField(fieldLink2.DataType) : null;
                    }
                    // Rows are added only when the field exists on both sides.
                    if (fieldLink1 != null && fieldLink2 != null)
                    {
                        AddDataTypeDifference(fieldLink1, fieldLink2, field1, field2, fieldLinkFilter, currentSegmentFilter.Name, specificationComparator, compareFieldData, containsFieldLinkEntriesFilter, leftModel, rightModel);
                    }
                }
            }
        }


        /// <summary>
        /// Finds the data type difference for a pair of fields and expands it into rows, labelled
        /// with a position built from the parent's position and the 1-based field number.
        /// </summary>
        private void AddDataTypeDifference(Almevan.Shared.HL7.Specification.FieldLink fieldLink1, Almevan.Shared.HL7.Specification.FieldLink fieldLink2, Almevan.Shared.HL7.Specification.FieldDefinition fieldDefinition1, Almevan.Shared.HL7.Specification.FieldDefinition fieldDefinition2, Almevan.Shared.HL7.Comparison.FieldLinkFilter fieldLinkFilter, string parentPosition, Almevan.Shared.HL7.SpecificationDefinitionComparator specificationComparator, bool compareFieldData, bool containsFieldLinkEntriesFilter, GapAnalysisDifferences leftModel, GapAnalysisDifferences rightModel)
        {
            Almevan.Shared.HL7.Comparison.DataTypeDifference dataTypeDifference = null;
            // For parent "PID" and filter position 4, the label is "PID.5". For a parent that is
            // itself a field, such as "PID.5", the label becomes "PID.5.1".
            string position = string.Format("{0}.{1}", parentPosition, fieldLinkFilter.Position + 1);

            // The precomputed difference is reused when both fields have the same data type, or
            // when only one side exists. For example, "CE" on both sides looks up the recorded
            // "CE" difference.
            if (specificationComparator.SpecificationDifference != null && specificationComparator.SpecificationDifference.DataTypeDifferences != null && (fieldLink1 != null || fieldLink2 != null) && (fieldLink1 == null || fieldLink2 == null || fieldLink1.DataType == fieldLink2.DataType))
            {
                dataTypeDifference = specificationComparator.SpecificationDifference.GetDataTypeDifference(fieldLink1 != null ? fieldLink1.DataType : fieldLink2.DataType);
            }
            else
            {
                // Different data types, such as "CE" against "CWE", have no shared precomputed
                // entry, so the two field definitions are compared directly.
                dataTypeDifference = specificationComparator.CompareDataType(fieldDefinition1, fieldDefinition2, false);
            }
            // A null difference adds nothing for this field.
            if (dataTypeDifference != null)
            {
                ComputeDataTypeDifference(fieldDefinition1, fieldDefinition2, position, dataTypeDifference, specificationComparator, fieldLinkFilter, compareFieldData, containsFieldLinkEntriesFilter, leftModel, rightModel);
            }
        }

        /// <summary>
        /// Adds one row pair per table entry difference. A table whose only difference is at table
        /// level adds nothing here.
        /// </summary>
        private void AddTableDifference(SpecificationDefinition specification1, SpecificationDefinition specification2, TableDifference tableDifference, SpecificationDifference specificationDifference, GapAnalysisDifferences leftModel, GapAnalysisDifferences rightModel)
        {
            if (tableDifference.AnyDifferenceExists && tableDifference.ChildrenDifferenceExists)
            {
                foreach (Almevan.Shared.HL7.Comparison.TableEntryDifference difference in tableDifference.EntryDifferences)
                {
                    // Each entry difference is passed with its parent table difference, so rows
                    // can carry table context.
                    AddTableEntryDifference(tableDifference, difference, specificationDifference, specification1, specification2, ref leftModel, ref rightModel);
                }
            }
        }

        /// <summary>
        /// Recursively adds rows for a segment group and whatever its filter lets through below it.
        /// groupName collects the nesting path, and parentPositions1 and parentPositions2 collect
        /// the group's index at each level on each side, so rows can be placed in their own
        /// structure.
        /// </summary>
        private void ComputeSegmentGroupDifference(GapAnalysisFilterModel gapAnalysisFilterModel, Almevan.Shared.HL7.Comparison.SegmentLinkFilter currentSegmentGroupFilter, MessageDifference messageDifference, SpecificationDifference specificationDifference, SegmentGroupDifference segmentGroupDifference, string groupName, List<int> parentPositions1, List<int> parentPositions2, List<SegmentGroupOrSegmentLink> segmentGroupOrSegmentReferences1, List<SegmentGroupOrSegmentLink> segmentGroupOrSegmentReferences2, SpecificationDefinition specification1, SpecificationDefinition specification2, ref GapAnalysisDifferences leftModel, ref GapAnalysisDifferences rightModel)
        {
            // Nothing is added when neither the group nor anything under it differs.
            if (segmentGroupDifference.AnyDifferenceExists)
            {
                // The group's own row is added before its children, so it comes ahead of them in
                // the models.
                if(segmentGroupDifference.DifferenceExists)
                {
                    AddSegmentGroupDifference(gapAnalysisFilterModel, messageDifference, specificationDifference, groupName, parentPositions1, parentPositions2, segmentGroupOrSegmentReferences1, segmentGroupOrSegmentReferences2, segmentGroupDifference, specification1, specification2, ref leftModel, ref rightModel);
                }

                if (segmentGroupDifference.ChildrenDifferenceExists)
                {
                    // Names join with " - ": a group ORDER inside PATIENT gives "PATIENT - ORDER".
                    groupName = string.IsNullOrEmpty(groupName) ? segmentGroupDifference.Name : string.Format("{0} - {1}", groupName, segmentGroupDifference.Name);
                    // The position lists are copied before being extended, so sibling groups at
                    // the caller's level keep the caller's path and don't see each other's
                    // additions.
                    parentPositions1 = new List<int>(parentPositions1);
                    parentPositions2 = new List<int>(parentPositions2);

                    if (segmentGroupOrSegmentReferences1 != null && segmentGroupDifference.SegmentGroupLink1 != null)
                    {
                        // The index of this group within its parent's reference list is appended.
                        // FindIndex gives -1 when the group isn't found there. For example, ORDER
                        // as the third child of PATIENT, which is itself the second child, gives
                        // the path [1, 2].
                        parentPositions1.Add(segmentGroupOrSegmentReferences1.FindIndex(entry => segmentGroupDifference.SegmentGroupLink1.Equals(entry.SegmentGroupReference)));
                    }
                    if (segmentGroupOrSegmentReferences2 != null && segmentGroupDifference.SegmentGroupLink2 != null)
                    {
                        parentPositions2.Add(segmentGroupOrSegmentReferences2.FindIndex(entry => segmentGroupDifference.SegmentGroupLink2.Equals(entry.SegmentGroupReference)));
                    }

                    // Children are then resolved against this group's own references. A side that
                    // lacks the group passes null down, and lookups on that side are skipped.
                    segmentGroupOrSegmentReferences1 = segmentGroupDifference.SegmentGroupLink1 != null ? segmentGroupDifference.SegmentGroupLink1.SegmentGroupOrSegmentReferences : null;
                    segmentGroupOrSegmentReferences2 = segmentGroupDifference.SegmentGroupLink2 != null ? segmentGroupDifference.SegmentGroupLink2.SegmentGroupOrSegmentReferences : null;

                    // Each child is kept only when the current group filter has a nested filter
                    // with its name. Nested groups recurse with this group's filter; segment links
                    // become rows.
                    foreach (Almevan.Shared.HL7.Comparison.SegmentGroupOrSegmentDifference difference in segmentGroupDifference.SegmentGroupOrSegmentDifferences)
                    {
                        if (difference.SegmentGroupDifference != null)
                        {
                            Almevan.Shared.HL7.Comparison.SegmentLinkFilter segmentGroupFilter = currentSegmentGroupFilter.GetSegmentLinkFilter(difference.SegmentGroupDifference.Name);
                            if (segmentGroupFilter != null)
                            {
                                ComputeSegmentGroupDifference(gapAnalysisFilterModel, segmentGroupFilter, messageDifference, specificationDifference, difference.SegmentGroupDifference, groupName, parentPositions1, parentPositions2, segmentGroupOrSegmentReferences1, segmentGroupOrSegmentReferences2, specification1, specification2, ref leftModel, ref rightModel);
                            }
                        }
                        else if (difference.SegmentLinkDifference != null && currentSegmentGroupFilter.GetSegmentLinkFilter(difference.SegmentLinkDifference.Name) != null)
                        {
                            AddSegmentLinkDifference(gapAnalysisFilterModel, messageDifference, specificationDifference, groupName, parentPositions1, parentPositions2, segmentGroupOrSegmentReferences1, segmentGroupOrSegmentReferences2, difference.SegmentLinkDifference, specification1, specification2, ref leftModel, ref rightModel);
                        }
                    }
                }
            }
        }

    }


}

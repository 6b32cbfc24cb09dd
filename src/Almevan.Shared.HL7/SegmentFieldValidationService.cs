/*
 * Checks an HL7 message against a list of data filters and returns an overall pass or fail
 * together with per-instance results. Both settings methods change state that ValidateMessage
 * reads later, so call them before ValidateMessage. When any filter carries advanced settings, the
 * filters are built into a grouping tree. That tree is evaluated bottom-up, and each group
 * combines its per-instance results with its And/Or operator; otherwise each filter is checked on
 * its own. For each filter, every occurrence of its segment type is one instance: the addressed
 * node is rendered to text through HL7MessageWriter and compared in ValidateValue. A
 * SegmentFieldValidationException is raised when repeated segment counts cannot be aligned to the
 * instance count.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Table;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
    /// <summary>
    ///     Service used to validate if HL7 Segments are satisfying data filters criteria and operations
    /// </summary>
    public class SegmentFieldValidationService
    {
        #region Member fields

        /// <summary>
        /// Replaces field markers inside the criteria before comparison; ValidateValue calls it for
        /// every operation except Exists, and only when the value is non-null.
        /// </summary>
        private readonly IHL7FieldMarkerService _hl7FieldMarkerService;

        /// <summary>
        /// Read when the grouping tree is built and for InTable lookups; while it is null, InTable
        /// finds no table and the comparison is false before any negation.
        /// </summary>
        private SpecificationDefinition _specificationDefinition;

        /// <summary>
        /// Chooses the comparison for Equals, Like, In and the ordering operations, the regex
        /// IgnoreCase option and the table entry lookup.
        /// </summary>
        private bool _caseSensitive = true;

        #endregion

        #region Constructor

        /// <summary>
        ///     Creates an instance of SegmentFieldValidationService
        /// </summary>
        /// <param name="hl7FieldMarkerService">IHL7FieldMarkerService used to replace runtime field variables within criteria value</param>
        public SegmentFieldValidationService(IHL7FieldMarkerService hl7FieldMarkerService)
        {
            _hl7FieldMarkerService = hl7FieldMarkerService;
        }

        #endregion

        #region Public methods

        /// <summary>
        ///     Sets the specification definition to use
        /// </summary>
        /// <param name="specificationDefinition">SpecificationDefinition</param>
        /// <returns>SegmentFieldValidationService</returns>
        public SegmentFieldValidationService WithSpecificationDefinition(SpecificationDefinition specificationDefinition)
        {
            _specificationDefinition = specificationDefinition;

            // Returns the same instance for chaining; the setting persists for every later
            // ValidateMessage call on this instance.
            return this;
        }

        /// <summary>
        ///     Sets whether operations are case sensitive or not
        /// </summary>
        /// <param name="caseSensitive">Flag to set whether operations are Case Sensitive or not</param>
        /// <returns>SegmentFieldValidationService</returns>
        public SegmentFieldValidationService WithCaseSensitive(bool caseSensitive)
        {
            _caseSensitive = caseSensitive;

            return this;
        }

        /// <summary>
        ///     Validates if a specific Message contains Segments that satisfy data filters criteria
        /// </summary>
        /// <param name="message">A Message instance that wraps an HL7 Message</param>
        /// <param name="dataFilters">List of DataFilters to use within validation</param>
        /// <returns>SegmentFieldValidationResult</returns>
        public SegmentFieldValidationResult ValidateMessage(Message.Message message, List<DataFilter> dataFilters)
        {
            // A null message or an empty filter list counts as success with no detail results.
            if (message != null && dataFilters.IsNotEmpty())
            {
                // One filter with advanced settings is enough to send the whole list down the
                // grouping path.
                return dataFilters.Any(x => x.ContainsAdvancedSettings) ?
                    ValidateMessageWithAdvancedSettings(message, dataFilters) : ValidateMessageWithBasicSettings(message, dataFilters);
            }

            return new SegmentFieldValidationResult(true, new List<ISegmentFieldValidationResult>());
        }

        #endregion

        #region Private methods

        private SegmentFieldValidationResult ValidateMessageWithAdvancedSettings(Message.Message message, List<DataFilter> dataFilters)
        {
            DataFilterGrouping grouping = DataFilterGrouping.GetDataFilterGrouping(dataFilters, _specificationDefinition);

            List<ISegmentFieldValidationResult> results = ValidateGroup(grouping, message);

            // At the top level, success requires every per-instance group result to have
            // succeeded.
            return new SegmentFieldValidationResult(results.All(x => x.ValidationSucceeded), results);
        }

        private SegmentFieldValidationResult ValidateMessageWithBasicSettings(Message.Message message, List<DataFilter> dataFilters)
        {
            List<ISegmentFieldValidationResult> results = new List<ISegmentFieldValidationResult>();

            bool validationSucceeded = true;

            foreach (DataFilter dataFilter in dataFilters)
            {
                // Wrapping each filter alone means its instance count and the nondeterminism check
                // depend only on its own segment type.
                List<DataFilter> filters = new List<DataFilter> { dataFilter };

                results.AddRange(ValidateFilters(filters, message, 1));

                // results accumulates across iterations, so All re-checks earlier results as well;
                // the AND keeps any earlier failure.
                validationSucceeded &= results.All(x => x.ValidationSucceeded);
            }

            return new SegmentFieldValidationResult(validationSucceeded, results);
        }

        /// <summary>
        /// distinctInstanceIds is a lower bound on how many instances are evaluated; it can be
        /// raised by the segment counts.
        /// </summary>
        private List<ISegmentFieldValidationResult> ValidateFilters(List<DataFilter> filters, Message.Message message, int distinctInstanceIds)
        {
            List<ISegmentFieldValidationResult> results = new List<ISegmentFieldValidationResult>();

            if (filters.IsNotEmpty())
            {
                // Duplicate segment names are collapsed so each segment type is fetched from the
                // message only once.
                HashSet<string> filterSegments = new HashSet<string>(filters.Select(x => x.Segment));

                Dictionary<string, List<Segment>> segmentDictionary = new Dictionary<string, List<Segment>>();

                foreach (string segment in filterSegments)
                {
                    segmentDictionary[segment] = message.GetAllSegment(segment);
                }

                // Example: one PID, three OBX and a floor of 1 give 3 instances; if no filtered
                // segment exists the counts are 0 and the floor still yields at least one
                // instance, evaluated with a null segment.
                distinctInstanceIds = Math.Max(segmentDictionary.Values.Max(x => x.Count), distinctInstanceIds);

                // Runs before any evaluation. With three instances, an NTE segment occurring twice
                // is flagged and the whole validation throws; segments occurring once are accepted
                // and reused for every instance.
                CheckNonDeterministicFilters(filters, segmentDictionary, distinctInstanceIds);

                foreach (DataFilter filter in filters)
                {
                    for (int instanceId = 0; instanceId < distinctInstanceIds; instanceId++)
                    {
                        // A segment type occurring once is reused for every instance id; when the
                        // type is absent this is null, which later counts as a missing value.
                        Segment currentSegment = segmentDictionary[filter.Segment].ElementAtOrDefault(instanceId)
                            ?? segmentDictionary[filter.Segment].FirstOrDefault();

                        results.Add(ValidateFilterInstance(instanceId, filter, message, currentSegment));
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Evaluates nested groups first and returns one GroupValidationResult per instance id.
        /// </summary>
        private List<ISegmentFieldValidationResult> ValidateGroup(DataFilterGrouping group, Message.Message message)
        {
            List<ISegmentFieldValidationResult> results = new List<ISegmentFieldValidationResult>();

            List<DataFilterGrouping> nestedGroups = group.Entries.Where(x => x.Grouping != null).Select(x => x.Grouping).ToList();

            results.AddRange(nestedGroups.SelectMany(x => ValidateGroup(x, message)));

            // The number of distinct instance ids produced by the nested groups becomes the floor
            // for this group's own filters; with no nested results the floor is 1.
            int distinctInstanceIds = results.Any() ? results.Distinct(x => x.InstanceId).Count() : 1;

            // Entries whose Filter is not a DataFilter are skipped here; nested groupings were
            // already handled above.
            List<DataFilter> filters = group.Entries.Where(x => x.Filter is DataFilter).Select(x => x.Filter as DataFilter).ToList();

            results.AddRange(ValidateFilters(filters, message, distinctInstanceIds));

            List<ISegmentFieldValidationResult> groupResults = new List<ISegmentFieldValidationResult>();

            // Nested group results and this group's filter results that share an instance id are
            // combined into one outcome for that instance.
            foreach (IGrouping<int, ISegmentFieldValidationResult> instanceResult in results.GroupBy(x => x.InstanceId))
            {
                List<ISegmentFieldValidationResult> children = new List<ISegmentFieldValidationResult>();

                // Or needs one passing child for the instance; any other operator needs all
                // children to pass.
                bool instanceValidationSucceeded = group.OperatorType == OperatorType.Or ?
                    instanceResult.Any(x => x.ValidationSucceeded) : instanceResult.All(x => x.ValidationSucceeded);

                if (!instanceValidationSucceeded)
                {
                    // Children are recorded only for a failed instance, and only the failing ones,
                    // so a passing instance carries an empty child list.
                    children.AddRange(instanceResult.Where(x => !x.ValidationSucceeded));
                }

                // The parent group or the caller sees only these per-instance summaries, not the
                // detailed results gathered above.
                groupResults.Add(new GroupValidationResult(instanceResult.Key, group, instanceValidationSucceeded, children));
            }

            return groupResults;
        }

        /// <summary>
        /// A Field of 0 addresses the whole segment. results maps each failing node (segment,
        /// field, component or subcomponent) to the text that was compared.
        /// </summary>
        private FilterValidationResult ValidateFilterInstance(int instanceId, DataFilter filter, Message.Message message, Segment segment)
        {
            bool validationResult = false;

            Dictionary<object, string> results = new Dictionary<object, string>();

            if (filter.Field > 0)
            {
                List<Field> fields = GetFields(filter, segment);

                // No segment, or no matching field, is treated as an absent value, so only the
                // Exists operation can succeed here.
                if (fields.IsNullOrEmpty())
                {
                    validationResult = ValidateValue(filter, message, null);

                    if (!validationResult && segment != null)
                    {
                        // The failure is tied to the segment with an empty value because there is
                        // no field node to report.
                        results.Add(segment, string.Empty);
                    }
                }
                else
                {
                    List<bool> validationResults = new List<bool>();

                    foreach (Field field in fields)
                    {
                        if (filter.Component > 0)
                        {
                            Component component = field.GetComponent(filter.Component);

                            if (filter.SubComponent > 0)
                            {
                                SubComponent subComponent = component?.GetSubComponent(filter.SubComponent);

                                string valueOfSubComponent = GetValue(subComponent);

                                // Fallback for a missing first subcomponent. Example: filter 5.1.1
                                // on a field holding plain "Smith" has no subcomponent or
                                // component nodes, so the whole field text "Smith" is compared.
                                if (subComponent == null && filter.SubComponent == 1)
                                {
                                    if (component != null && !component.HasChildren)
                                    {
                                        valueOfSubComponent = GetValue(component, message.CharacterEncoding);
                                    }
                                    else if (filter.Component == 1 && !field.HasChildren)
                                    {
                                        valueOfSubComponent = GetValue(field, message.FieldDelimiter, message.CharacterEncoding);
                                    }
                                }

                                validationResult = ValidateValue(filter, message, valueOfSubComponent);

                                if (!validationResult)
                                {
                                    // The failure is keyed by the most specific node that exists:
                                    // subcomponent, then component, then field.
                                    results.Add(subComponent ?? (object)component ?? field, valueOfSubComponent);
                                }
                            }
                            else
                            {
                                string valueOfComponent = GetValue(component, message.CharacterEncoding);

                                // Same fallback one level up: a missing first component of a field
                                // without children uses the whole field text.
                                if (component == null && filter.Component == 1 && !field.HasChildren)
                                {
                                    valueOfComponent = GetValue(field, message.FieldDelimiter, message.CharacterEncoding);
                                }

                                validationResult = ValidateValue(filter, message, valueOfComponent);

                                if (!validationResult)
                                {
                                    results.Add(component ?? (object)field, valueOfComponent);
                                }
                            }
                        }
                        else
                        {
                            string valueOfField = GetValue(field, message.FieldDelimiter, message.CharacterEncoding);

                            validationResult = ValidateValue(filter, message, valueOfField);

                            if (!validationResult)
                            {
                                results.Add(field, valueOfField);
                            }
                        }

                        validationResults.Add(validationResult);
                    }

                    // Each field repetition is checked separately and all must pass; two
                    // repetitions where one fails make this instance fail.
                    validationResult = validationResults.All(x => x);
                }
            }
            else
            {
                // For the whole segment, a null segment gives a null value, which only Exists can
                // satisfy.
                string valueOfSegment = GetValue(segment, message.FieldDelimiter, message.CharacterEncoding);

                validationResult = ValidateValue(filter, message, valueOfSegment);

                if (!validationResult && segment != null)
                {
                    results.Add(segment, valueOfSegment);
                }
            }

            return new FilterValidationResult(instanceId, filter, validationResult, results);
        }

        private bool ValidateValue(DataFilter filter, Message.Message message, string value)
        {
            // Exists ignores the criteria and the case setting; with Is the value must be present
            // (non-null), otherwise it must be absent.
            if (filter.OperationType == FilterOperationType.Exists)
            {
                return filter.IsType != FilterIsType.Is ? value == null : value != null;
            }

            // This return comes before the negation at the end, so a missing value fails every
            // other operation even when IsType is not Is.
            if (value == null)
            {
                return false;
            }

            var comparison = _caseSensitive ? StringComparison.InvariantCulture : StringComparison.InvariantCultureIgnoreCase;

            bool validationResult;

            // A null criteria becomes empty before marker replacement, so the comparisons below
            // never get a null criteria.
            string criteria = filter.Criteria ?? string.Empty;

            criteria = _hl7FieldMarkerService.ReplaceHL7FieldMarkers(criteria, message);

            switch (filter.OperationType)
            {
                case FilterOperationType.Empty:
                    // True only for a node that is present but renders to zero-length text; an
                    // absent node already returned above.
                    validationResult = value == string.Empty;
                    break;
                case FilterOperationType.Equals:
                    validationResult = value.Equals(criteria, comparison);
                    break;
                case FilterOperationType.Like:
                    validationResult = StringUtil.Contains(value, criteria, comparison);
                    break;
                case FilterOperationType.In:
                    // The items are not trimmed, so with criteria "A, B" the value "B" fails
                    // because the second item is " B".
                    validationResult = criteria.Split(',').Any(x => x.Equals(value, comparison));
                    break;
                case FilterOperationType.InTable:
                    // The criteria is used as the table id; a missing specification definition,
                    // table metadata or table gives false.
                    TableMetadata metadata = _specificationDefinition?.GetTableMetadataById(criteria);
                    Almevan.Shared.Table.Table table = metadata?.Table;
                    validationResult = table != null && table.EntryExists(value, _caseSensitive);
                    break;
                case FilterOperationType.Regex:
                    var regexOptions = _caseSensitive ? RegexOptions.CultureInvariant : RegexOptions.CultureInvariant | RegexOptions.IgnoreCase;
                    // Regex.Match succeeds on a match anywhere in the value, so anchors such as ^
                    // and $ are needed to test the whole value.
                    validationResult = Regex.Match(value, criteria, regexOptions).Success;
                    break;
                case FilterOperationType.GreaterThan:
                    // Numeric comparison is used only when both sides parse. For example, "10" >
                    // "9" is true numerically, while a culture string comparison would put "10"
                    // before "9".
                    if (TryParseAsDouble(value, criteria, out double doubleValue, out double doubleCriteria))
                    {
                        validationResult = doubleValue > doubleCriteria;
                    }
                    else
                    {
                        validationResult = String.Compare(value, criteria, comparison) > 0;
                    }

                    break;
                case FilterOperationType.GreaterThanOrEquals:
                    if (TryParseAsDouble(value, criteria, out doubleValue, out doubleCriteria))
                    {
                        validationResult = doubleValue >= doubleCriteria;
                    }
                    else
                    {
                        validationResult = String.Compare(value, criteria, comparison) >= 0;
                    }

                    break;
                case FilterOperationType.LessThan:
                    if (TryParseAsDouble(value, criteria, out doubleValue, out doubleCriteria))
                    {
                        validationResult = doubleValue < doubleCriteria;
                    }
                    else
                    {
                        validationResult = String.Compare(value, criteria, comparison) < 0;
                    }

                    break;
                case FilterOperationType.LessThanOrEquals:
                    if (TryParseAsDouble(value, criteria, out doubleValue, out doubleCriteria))
                    {
                        validationResult = doubleValue <= doubleCriteria;
                    }
                    else
                    {
                        validationResult = String.Compare(value, criteria, comparison) <= 0;
                    }

                    break;
                default:
                    // Any operation type not handled above throws, so adding a new operation
                    // requires a case here.
                    throw new ArgumentOutOfRangeException();
            }

            // Negation applies to every operation except Exists, and only after a non-null value
            // was compared.
            if (filter.IsType != FilterIsType.Is)
            {
                return !validationResult;
            }

            return validationResult;
        }

        private static string GetValue(Segment segment, string fieldDelimiter, string characterEncoding)
        {
            if (segment == null)
            {
                return null;
            }

            // A present segment without fields renders as empty text, which keeps it distinct from
            // an absent segment (null).
            return !segment.ContainsField ? string.Empty : HL7MessageWriter.WriteSegment(segment, fieldDelimiter, characterEncoding);
        }

        private static string GetValue(Field field, string fieldDelimiter, string characterEncoding)
        {
            if (field == null)
            {
                return null;
            }

            // A null field stays null so that callers treat it as absent rather than empty.
            return HL7MessageWriter.WriteField(field, fieldDelimiter, characterEncoding);
        }

        private static string GetValue(Component component, string characterEncoding)
        {
            if (component == null)
            {
                return null;
            }

            return HL7MessageWriter.WriteComponent(component, characterEncoding);
        }

        private static string GetValue(SubComponent subComponent)
        {
            if (subComponent == null)
            {
                return null;
            }

            return HL7MessageWriter.WriteSubComponent(subComponent);
        }

        /// <summary>
        /// A positive FieldRepetition selects that single repetition; otherwise every repetition of
        /// the field is returned. A null segment or a Field of 0 yields an empty list.
        /// </summary>
        private static List<Field> GetFields(DataFilter filter, Segment segment)
        {
            List<Field> fields = new List<Field>();

            if (filter.Field > 0 && segment != null)
            {
                if (filter.FieldRepetition > 0)
                {
                    Field field = segment.GetFieldById(filter.Field, filter.FieldRepetition);

                    if (field != null)
                    {
                        fields.Add(field);
                    }
                }
                else
                {
                    List<Field> fieldsById = segment.GetFieldById(filter.Field);

                    if (fieldsById != null)
                    {
                        fields.AddRange(fieldsById);
                    }
                }
            }

            return fields;
        }

        private static void CheckNonDeterministicFilters(
            List<DataFilter> filters, Dictionary<string, List<Segment>> segmentDictionary, int distinctInstanceIds)
        {
            List<DataFilter> nonDeterministicFilters = filters.Where(f => IsFilterCausingNonDeterministicResult(f, segmentDictionary, distinctInstanceIds)).ToList();

            if (nonDeterministicFilters.Any())
            {
                throw new SegmentFieldValidationException("Nondeterministic state reached. The validation algorithm cannot validate the message with provided validation rules.", nonDeterministicFilters);
            }
        }

        private static bool IsFilterCausingNonDeterministicResult(DataFilter filter, Dictionary<string, List<Segment>> segmentDictionary, int distinctInstanceIds)
        {
            List<Segment> segmentsWithCurrentFilterSegmentType = segmentDictionary[filter.Segment];
            // A segment type occurring zero or one time is always deterministic; more occurrences
            // must equal the instance count exactly, e.g. 2 NTE against 3 instances is flagged.
            return segmentsWithCurrentFilterSegmentType.Count > 1 && segmentsWithCurrentFilterSegmentType.Count != distinctInstanceIds;
        }

        private static bool TryParseAsDouble(string value, string criteria, out double valueAsDouble, out double criteriaAsDouble)
        {
            valueAsDouble = 0;
            criteriaAsDouble = 0;

            // Both values must parse under the invariant culture, and criteria is not parsed if
            // value fails. AllowThousands lets "1,000" read as 1000, and Float accepts a decimal
            // point, an exponent and surrounding whitespace.
            return Double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out valueAsDouble) &&
                Double.TryParse(criteria, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out criteriaAsDouble);
        }

        #endregion
    }
}

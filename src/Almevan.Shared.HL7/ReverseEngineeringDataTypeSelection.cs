/*
 * Gathers the data needed to choose a data type for one field being reverse engineered: the
 * generated definition, the non-compliant element groups, and a snapshot of the process's current
 * element, base definition, lengths and usages. The constructor copies these from a
 * ReverseEngineeringProcess when one is given and takes ElementType from the first element. Counts
 * and percentages are sums of MessageElementPair.Count, not list lengths. Missing elements are
 * added to both the overall total and the empty total. The other settable properties start unset
 * and are filled by callers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7
{
    public class ReverseEngineeringDataTypeSelection
    {
        public ReverseEngineeringDataTypeSelection()
        {
        }

        public ReverseEngineeringDataTypeSelection(
            ReverseEngineeringProcess reverseEngineeringProcess,
            FieldDefinition generatedFieldDefinition,
            List<MessageElementPair> nonCompliantElements,
            string progress,
            bool lowMemoryUsageModeEnabled)
        {
            GeneratedFieldDefinition = generatedFieldDefinition;
            NonCompliantElements = nonCompliantElements;
            Progress = progress;
            LowMemoryUsageModeEnabled = lowMemoryUsageModeEnabled;

            // With a null process, every process-derived property keeps its default, AllElements
            // stays null and ElementType is not set.
            if (reverseEngineeringProcess != null)
            {
                AllElements = reverseEngineeringProcess.ElementList;
                MissingElementNumber = reverseEngineeringProcess.MissingElementNumber;
                SegmentNames = reverseEngineeringProcess.SegmentNames;
                SpecificationDefinition = reverseEngineeringProcess.SpecificationDefinition;

                BaseFieldDefinition = reverseEngineeringProcess.BaseDefinition;
                // Only ExpectedFieldPosition, CurrentFieldName and ExpectedFieldDescription come
                // from the process; ExpectedFieldName and CurrentFieldDescription are not set
                // here.
                ExpectedFieldPosition = reverseEngineeringProcess.ElementPosition;
                CurrentFieldName = reverseEngineeringProcess.ElementName;
                ExpectedFieldDescription = reverseEngineeringProcess.ElementDescription;
                BaseMaxLength = reverseEngineeringProcess.BaseLinkLength;
                CurrentMaxLength = reverseEngineeringProcess.LinkLength;
                BaseUsage = reverseEngineeringProcess.BaseLinkUsage;
                CurrentUsage = reverseEngineeringProcess.LinkUsage;
            }

            // Only the first element's runtime type is taken, yet EmptyQuantity uses it to read
            // IsEmpty from every element in AllElements.
            if (AllElements != null && AllElements.Count > 0 &&
                AllElements[0].Element != null)
            {
                ElementType = AllElements[0].Element.GetType();
            }
        }

        public bool LowMemoryUsageModeEnabled { get; set; }

        public Type ElementType { get; set; }

        public FieldDefinition GeneratedFieldDefinition { get; set; }

        public List<MessageElementPair> NonCompliantElements { get; set; }

        public List<MessageElementPair> AllElements { get; set; }

        public int MissingElementNumber { get; set; }

        public HashSet<string> SegmentNames { get; set; }

        public SpecificationDefinition SpecificationDefinition { get; set; }

        public FieldDefinition BaseFieldDefinition { get; set; }

        public string FlaggedDataValues { get; set; }

        public string CurrentFieldName { get; set; }

        public string CurrentFieldDescription { get; set; }

        public string CurrentDataType { get; set; }

        public int CurrentMaxLength { get; set; }

        public UsageType CurrentUsage { get; set; }

        public string UsagePrecision { get; set; }

        public string ExpectedFieldPosition { get; set; }

        public string Progress { get; set; }

        /// <summary>
        /// Returns ExpectedFieldPosition and has no separate backing value.
        /// </summary>
        public string CurrentFieldPosition
        {
            get
            {
                return ExpectedFieldPosition;
            }
        }

        public string ExpectedFieldName { get; set; }

        public string ExpectedFieldDescription { get; set; }

        public bool ExpectedDataTypeDifferent { get; set; }

        public string ExpectedDataType { get; set; }

        public bool ExpectedMaxLengthDifferent { get; set; }

        public string ExpectedMaxLength { get; set; }

        public int BaseMaxLength { get; set; }

        public bool ExpectedUsageDifferent { get; set; }

        public string ExpectedUsage { get; set; }

        public UsageType BaseUsage { get; set; }

        public string Description { get; set; }

        public bool DontAskMeAgain { get; set; }

        public bool IsGenerated { get; set; }

        public FieldDefinition SelectedFieldDefinition { get; set; }

        public int NonCompliantElementsNumber
        {
            get
            {
                // Counts occurrences rather than pairs, since each pair adds its Count; a null
                // list gives 0.
                return NonCompliantElements != null ? NonCompliantElements.Sum(p => p.Count) : 0;
            }
        }

        public int AllElementsNumber
        {
            get
            {
                // Missing elements are part of the total: MissingElementNumber 2 plus pairs with
                // counts 3 and 5 gives 10.
                return MissingElementNumber + (AllElements != null ? AllElements.Sum(p => p.Count) : 0);
            }
        }

        public double NonCompliantElementsPercent
        {
            get
            {
                // With a total of 10 and non-compliant counts summing to 4, the result is 40.0. A
                // total of 0 is a floating-point division and yields NaN or infinity instead of
                // throwing.
                return ((double)NonCompliantElementsNumber * 100.0) / (double)AllElementsNumber;
            }
        }

        public int ExpectedComponentNumber
        {
            get
            {
                // Taken from the base definition's FieldReferences, while ActualComponentNumber
                // counts the generated definition's Fields; each returns 0 when its source is
                // null.
                if (BaseFieldDefinition != null &&
                    BaseFieldDefinition.FieldReferences != null)
                {
                    return BaseFieldDefinition.FieldReferences.Count;
                }

                return 0;
            }
        }

        public int ActualComponentNumber
        {
            get
            {
                if (GeneratedFieldDefinition != null &&
                    GeneratedFieldDefinition.Fields != null)
                {
                    return GeneratedFieldDefinition.Fields.Count;
                }

                return 0;
            }
        }

        public int EmptyQuantity
        {
            get
            {
                // Missing elements count as empty from the start.
                var emptyQty = MissingElementNumber;
                
                if (ElementType != null &&
                    AllElements != null)
                {
                    // IsEmpty is looked up by reflection on ElementType; if no such property
                    // exists, only the missing elements are counted.
                    var property = ElementType.GetProperty("IsEmpty");
                    if (property != null)
                    {
                        foreach (var nonCompliantElement in AllElements)
                        {
                            // Walks AllElements, and each pair whose element reports IsEmpty adds
                            // its whole Count: 2 missing plus an empty pair with Count 3 gives 5.
                            if ((bool)property.GetValue(nonCompliantElement.Element, null))
                            {
                                emptyQty += nonCompliantElement.Count;
                            }
                        }
                    }
                }

                return emptyQty;
            }
        }

        public double EmptyPourcent
        {
            get
            {
                // Uses the same denominator as NonCompliantElementsPercent, so 5 empty out of 10
                // in total gives 50.0.
                return ((double)EmptyQuantity * 100.0) / (double)AllElementsNumber;
            }
        }
    }
}

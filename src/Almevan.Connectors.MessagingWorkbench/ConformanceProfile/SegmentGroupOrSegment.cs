namespace Almevan.Connectors.MessagingWorkbench.ConformanceProfile
{
    using Almevan.Connectors.HL7;
    using Almevan.Shared.Util;
    using System;
    using System.Linq;

    /// <summary>
    /// A segment or a segment group.
    /// </summary>
    /// <remarks>
    /// Can actually only contains one of those two. 
    /// </remarks>
    public class SegmentGroupOrSegment
    {
        /// <summary>
        /// Segment description
        /// </summary>
        public Segment Segment { get; set; }

        /// <summary>
        /// Segment group description
        /// </summary>
        public SegGroup SegGroup { get; set; }

        /// <summary>
        /// Indicates if it is a segment.
        /// </summary>
        public Boolean ContainsSegment
        {
            get
            {
                return Segment != null;
            }
        }

        /// <summary>
        /// Indicates if it is a segment group.
        /// </summary>
        public Boolean ContainsSegGroup
        {
            get
            {
                return SegGroup != null;
            }
        }

        /// <summary>
        /// Indicates if it is a segment group or a segment.
        /// </summary>
        public Boolean ContainsSegmentGroupOrSegment
        {
            get
            {
                return ContainsSegment || ContainsSegGroup;
            }
        }

        /// <summary>
        /// Get <see cref="BaseSegmentGroupOrSegmentLink"/> from <see cref="SegmentGroupOrSegment"/>.
        /// </summary>
        /// <param name="specificationDefinition">The associated <see cref="BaseSpecificationDefinition"/> object.</param>
        /// <returns>The associated <see cref="BaseSegmentGroupOrSegmentLink"/>.</returns>
        /// <remarks>
        /// At the end we should have something like that:
        /// <code>
        ///     SegmentGroupOrSegment(XML)
        ///         SegmentGroup - SegmentReference
        ///             SegmentReference(Cloned)
        ///     SegmentGroupOrSegment(API)
        ///         <see cref="BaseSegmentGroupLink"/> - <see cref="BaseSegmentLink"/>
        ///             <see cref="BaseSegmentDefinition"/>
        /// </code>
        /// </remarks>
        public BaseSegmentGroupOrSegmentLink GetSegentGroupOrSegmentLink(BaseSpecificationDefinition specificationDefinition)
        {
            var segmentGroupOrSegmentLink = new BaseSegmentGroupOrSegmentLink();

            if (Segment != null)
            {
                var segmentLink = new BaseSegmentLink();
                segmentLink.Name = Segment.Name;
                segmentLink.Max = Segment.Max;
                segmentLink.Min = Segment.Min;

                var baseUsageTypes = CollectionUtil.GetListFromEnumerator<object>(Enum.GetValues(typeof(BaseUsageType)).GetEnumerator()).Select(p => p.ToString());

                segmentLink.Usage = !string.IsNullOrEmpty(Segment.Usage) && baseUsageTypes.Contains(Segment.Usage) ?
                    (BaseUsageType)Enum.Parse(typeof(BaseUsageType), Segment.Usage) : BaseUsageType.Conditional;

                segmentGroupOrSegmentLink.SegmentReference = segmentLink;

                // Add the segment definition if it hasn't already been added.
                if (!specificationDefinition.ContainsSegment(Segment.Name))
                {
                    var segmentDefinition = Segment.GetSegmentDefinition(specificationDefinition);
                    if (segmentDefinition != null)
                    {
                        specificationDefinition.AddSegment(segmentDefinition);
                    }
                }
            }
            else if (SegGroup != null)
            {
                var segmentGroupLink = new BaseSegmentGroupLink();
                segmentGroupLink.Name = SegGroup.Name;
                segmentGroupLink.Max = SegGroup.Max;
                segmentGroupLink.Min = SegGroup.Min;

                var baseUsageTypes = CollectionUtil.GetListFromEnumerator<object>(Enum.GetValues(typeof(BaseUsageType)).GetEnumerator()).Select(p => p.ToString());

                segmentGroupLink.Usage = !string.IsNullOrEmpty(SegGroup.Usage) && baseUsageTypes.Contains(SegGroup.Usage) ? 
                    (BaseUsageType)Enum.Parse(typeof(BaseUsageType), SegGroup.Usage) : BaseUsageType.Conditional;

                segmentGroupOrSegmentLink.SegmentGroupReference = segmentGroupLink;

                // We don't add segment group definition to the list because it will always be available from segment grouplink.

                if (SegGroup.SegmentGroupOrSegments != null && SegGroup.SegmentGroupOrSegments.Count > 0)
                {
                    // Initialize the list of groups.
                    segmentGroupLink.SegmentGroupOrSegmentReferences = new System.Collections.Generic.List<BaseSegmentGroupOrSegmentLink>();

                    foreach (var subGrouOrSegment in SegGroup.SegmentGroupOrSegments)
                    {
                        var subGroupOrSegmentLink = subGrouOrSegment.GetSegentGroupOrSegmentLink(specificationDefinition);
                        if (subGroupOrSegmentLink != null)
                        {
                            segmentGroupLink.SegmentGroupOrSegmentReferences.Add(subGroupOrSegmentLink);
                        }
                    }                   
                }
            }

            return segmentGroupOrSegmentLink;
        }

        /// <summary>
        /// Get <see cref="SegmentGroupOrSegment"/> from <see cref="BaseSegmentGroupOrSegmentLink"/>.
        /// </summary>
        /// <param name="pair">The associated <see cref="BaseSegmentGroupOrSegmentLink"/>.</param>
        /// <param name="specificationDefinition">The associated <see cref="BaseSpecificationDefinition"/> object.</param>
        /// <param name="simpleSpecificationFilter">The associated <see cref="BaseSimpleSpecificationFilter"/>.</param>
        /// <param name="segmentChildren">List of fields per segment.</param>
        /// <param name="fieldChildren">List of components per field.</param>
        /// <param name="componentChildren">List of subcomponents per components.</param>
        /// <returns>The associted <see cref="SegmentGroupOrSegment"/>.</returns>
        /// <remarks>
        /// At the end we should have something like that:
        /// <code>
        ///     SegmentGroupOrSegment(API)
        ///         <see cref="BaseSegmentGroupLink"/> - <see cref="BaseSegmentLink"/>
        ///             <see cref="BaseSegmentDefinition"/>
        ///     SegmentGroupOrSegment(XML)
        ///         SegmentGroup - SegmentReference
        ///             SegmentReference(Cloned)        
        /// </code>
        /// </remarks>
        public static SegmentGroupOrSegment GetFromSegmentGroupOrSegment(BaseSegmentGroupOrSegmentLink pair,
                                                                         BaseSpecificationDefinition specificationDefinition,
                                                                         BaseSimpleSpecificationFilter simpleSpecificationFilter,
                                                                         ref System.Collections.Generic.Dictionary<String, System.Collections.Generic.List<Field>> segmentChildren,
                                                                         ref System.Collections.Generic.Dictionary<String, System.Collections.Generic.List<Component>> fieldChildren,
                                                                         ref System.Collections.Generic.Dictionary<String, System.Collections.Generic.List<SubComponent>> componentChildren)
        {
            var segmentGroupOrSegment = new SegmentGroupOrSegment();

            if (pair != null && specificationDefinition != null)
            {
                if (pair.SegmentReference != null)
                {
                    segmentGroupOrSegment.Segment = Segment.GetFromSegmentDefinition(pair.SegmentReference, specificationDefinition, simpleSpecificationFilter, ref segmentChildren, ref fieldChildren, ref componentChildren);
                }
                else if (pair.SegmentGroupReference != null)
                {
                    segmentGroupOrSegment.SegGroup = SegGroup.GetFromSegmentGroupLink(pair.SegmentGroupReference, specificationDefinition, simpleSpecificationFilter, ref segmentChildren, ref fieldChildren, ref componentChildren);
                }
            }

            return segmentGroupOrSegment;
        }
    }
}

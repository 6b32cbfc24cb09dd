/*
 * Reports a changed gap-analysis filter, optionally with the specification definition it applies
 * to. The two-argument constructor chains to the one-argument one, and the parameterless one
 * leaves both properties null for the sender to set.
 */
using System;

namespace Almevan.Conformance.Shared.Presentation
{
    public class GapAnalysisFilterChangedEventArgs : EventArgs
    {
        public GapAnalysisFilterChangedEventArgs() { }

        public GapAnalysisFilterChangedEventArgs(GapAnalysisFilterModel gapAnalysisFilter)
        {
            GapAnalysisFilter = gapAnalysisFilter;
        }

        public GapAnalysisFilterChangedEventArgs(GapAnalysisFilterModel gapAnalysisFilter, global::Almevan.Shared.HL7.Specification.SpecificationDefinition specificationDefinition) : this(gapAnalysisFilter)
        {
            SpecificationDefinition = specificationDefinition;
        }

        public GapAnalysisFilterModel GapAnalysisFilter { get; set; }

        public global::Almevan.Shared.HL7.Specification.SpecificationDefinition SpecificationDefinition { get; set; }
    }
}

/*
 * Carries the specification filter type in effect when the gap-analysis attribute selection
 * changes; the value is set at construction and cannot be changed afterwards.
 */
using System;

namespace Almevan.Conformance.Shared.Presentation
{
    public class GapAnalysisAttributesSelectionChangedEventArgs : EventArgs
    {
        public GapAnalysisAttributesSelectionChangedEventArgs(global::Almevan.Shared.HL7.SpecificationFilterType specificationFilterType)
        {
            SpecificationFilterType = specificationFilterType;
        }

        public global::Almevan.Shared.HL7.SpecificationFilterType SpecificationFilterType { get; private set; }
    }
}

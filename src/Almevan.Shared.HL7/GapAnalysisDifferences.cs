/*
 * Groups the trigger event, segment, field and table comparison models of one gap analysis, with
 * the segment, field and table models sharing the table library of the specification passed in,
 * plus a settable filter.
 */
using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.HL7.Specification;
using System;

namespace Almevan.Shared.HL7
{
    public class GapAnalysisDifferences: IDisposable
    {
        public GapAnalysisDifferences(SpecificationDefinition specificationDefinition)
        {
            TriggerEventComparisonsModel = new TriggerEventComparisonCollection();
            // specificationDefinition must not be null, because its TableLibrary is read here.
            SegmentComparisonsModel = new SegmentComparisonCollection(specificationDefinition.TableLibrary);
            FieldComparisonsModel = new FieldComparisonCollection(specificationDefinition.TableLibrary);
            TableComparisonsModel = new TableComparisonCollection(specificationDefinition.TableLibrary);
        }

        public TriggerEventComparisonCollection TriggerEventComparisonsModel { get; private set; }

        public SegmentComparisonCollection SegmentComparisonsModel { get; private set; }

        public FieldComparisonCollection FieldComparisonsModel { get; private set; }

        public TableComparisonCollection TableComparisonsModel { get; private set; }

        public GapAnalysisFilter GapAnalysisFilterModel { get; set; }

        public void Dispose()
        {
            // Disposes the four models in order; an exception stops the remaining calls and is
            // swallowed, and the filter is not disposed.
            try
            {
                TriggerEventComparisonsModel.Dispose();
                SegmentComparisonsModel.Dispose();
                FieldComparisonsModel.Dispose();
                TableComparisonsModel.Dispose();
            }
            catch { }
        }
    }
}

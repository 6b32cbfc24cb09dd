/*
 * Enumerates five comparisons against the other specification, from EqualsOtherSpecification (0)
 * through LessThanOrEqualsOtherSpecification (4), with values set explicitly.
 */
namespace Almevan.Conformance.Shared.Presentation
{
    public enum GapAnalysisFilterOperationType { EqualsOtherSpecification = 0, GreaterThanOtherSpecification = 1, GreaterThanOrEqualsOtherSpecification = 2, LessThanOtherSpecification = 3, LessThanOrEqualsOtherSpecification = 4 }
}

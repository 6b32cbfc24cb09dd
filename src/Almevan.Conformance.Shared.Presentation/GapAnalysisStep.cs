/*
 * Enumerates three steps with fixed values, ComparisonSelection 0 through Finished 2.
 */
namespace Almevan.Conformance.Shared.Presentation
{
    public enum GapAnalysisStep { ComparisonSelection = 0, ProfileComparison = 1, Finished = 2 }
}

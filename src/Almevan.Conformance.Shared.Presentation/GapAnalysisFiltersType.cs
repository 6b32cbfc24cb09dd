/*
 * Enumerates five filter kinds, Bidirectional 0 through Custom 4, with values set explicitly.
 */
namespace Almevan.Conformance.Shared.Presentation
{
    public enum GapAnalysisFiltersType { Bidirectional = 0, LeftToRight = 1, RightToLeft = 2, NoFlow = 3, Custom = 4 }
}

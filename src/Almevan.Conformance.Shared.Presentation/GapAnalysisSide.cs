/*
 * Enumerates the two comparison sides, with Left as 0 and Right as 1.
 */
namespace Almevan.Conformance.Shared.Presentation
{
    public enum GapAnalysisSide { Left = 0, Right = 1 }
}

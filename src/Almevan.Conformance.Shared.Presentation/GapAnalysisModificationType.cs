/*
 * Enumerates three modification kinds with fixed values: LeftToRight 0, RightToLeft 1, Input 2.
 */
namespace Almevan.Conformance.Shared.Presentation
{
    public enum GapAnalysisModificationType { LeftToRight = 0, RightToLeft = 1, Input = 2}
}

namespace Almevan.Conformance.Shared.Presentation
{
    public enum GapAnalysisSide { Left = 0, Right = 1, Reference = Left, Query = Right }
}

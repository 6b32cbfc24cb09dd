/*
 * Enumerates four difference grid kinds, numbered 0 through 3 in declared order.
 */
namespace Almevan.Conformance.Shared.Presentation
{
    public enum GapAnalysisDifferenceGridType { TriggerEvent = 0, Segment = 1, Field = 2, Table = 3 }
}

/*
 * Positions one segment can hold relative to another, plus None when no position applies.
 */
namespace Almevan.Shared.HL7
{
    public enum SegmentNameIndexPosition
    {
        None,
        Follow,
        DirectlyFollow,
        Precede,
        DirectlyPrecede,
        Equal
    }
}

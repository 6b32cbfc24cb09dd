/*
 * Flags whether a variable is a sequence and whether it recycles, and holds a settable sequence
 * value.
 */
namespace Almevan.Shared
{
    public interface ISequenceVariable
    {
        bool IsSequence { get; }

        bool IsSequenceRecycling { get; }
        
        object SequenceValue { get; set; }
    }
}

/*
 * Read-only list result with a count, a has-entries flag and string lookup by index.
 */
namespace Almevan.Shared
{
    public interface IVariableListResult
    {
        bool ContainsEntry { get; }
        int Count { get; }

        string GetEntryValue(int index);
    }
}

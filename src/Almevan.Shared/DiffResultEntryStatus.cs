/*
 * Status values for diff result entries; NoChange is the default, zero.
 */
namespace Almevan.Shared
{
    public enum DiffResultEntryStatus
    {
        NoChange,
        Change,
        Deleted,
        Added,
        DestinationAdded,
        Match,
        Replace,
        SourceAdded
    }

    /// <summary>
    /// Explicit values: Matched is 1, NoMatch is -1 and Unknown is -2, so the default zero matches
    /// none of them.
    /// </summary>
    enum DiffStatus
    {
        Matched = 1,
        NoMatch = -1,
        Unknown = -2
    }
}

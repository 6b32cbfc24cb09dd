namespace Almevan.Shared
{
    public enum DiffResultEntryStatus
    {
        NoChange,
        Change,
        Deleted,
        Added
    }

    enum DiffStatus
    {
        Matched = 1,
        NoMatch = -1,
        Unknown = -2
    }
}

namespace Almevan.Shared
{
    /// <summary>
    /// Save timing choices for a persistent dictionary; Never is the default, zero.
    /// </summary>
    public enum PersistentDictionarySaveFrequency
    {
        Never,
        Always,
        Once,
        AfterClose,
        Close,
        Disabled,
        Disposed,
        EndOfSessionOnly,
        OnDispose,
        Periodically,
        Yield
    }
}

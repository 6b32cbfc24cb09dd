namespace Almevan.Shared
{
    public enum PersistentDictionarySaveFrequency
    {
        Never,
        Always,
        Once
    }
}

namespace Almevan.Shared
{
    public enum ShowType
    {
        None,
        Subset,
        All
    }
}

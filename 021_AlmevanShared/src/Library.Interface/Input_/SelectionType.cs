namespace Almevan.Shared
{
    public enum SelectionType
    {
        None,
        Full,
        Single
    }
}

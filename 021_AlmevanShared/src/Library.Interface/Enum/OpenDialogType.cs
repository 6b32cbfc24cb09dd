namespace Almevan.Shared
{
    public enum OpenDialogType
    {
        Simple,
        Multiple
    }
}

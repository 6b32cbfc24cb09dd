namespace Almevan.Shared
{
    public enum PackageExceptionType
    {
        CannotCreateFile,
        CannotOpenFile,
        CannotFindDocument,
        InvalidDocument,
        UnhandledVersion,
        Other
    }
}

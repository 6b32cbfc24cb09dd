/*
 * Reasons a package operation can fail, from file access and document lookup to invalid packages
 * and versions; CannotCreateFile is the default, zero.
 */
namespace Almevan.Shared
{
    public enum PackageExceptionType
    {
        CannotCreateFile,
        CannotOpenFile,
        CannotFindDocument,
        InvalidDocument,
        UnhandledVersion,
        Other,
        BadPackageType,
        FilePathNull,
        GetDocumentFromDatabaseFailed,
        InvalidPackage,
        Public,
        UnableToExportToLocalFolder,
        Undefined,
        Unknown
    }
}

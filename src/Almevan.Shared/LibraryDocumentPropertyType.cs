/*
 * Library document property names; HL7Version is the default, zero, and NONE is one.
 */
namespace Almevan.Shared
{
    public enum LibraryDocumentPropertyType
    {
        HL7Version,
        NONE,
        Version,
        VersionId
    }
}

/*
 * Sources for an import table entry; Excel is the default, zero.
 */
namespace Almevan.Shared.Table
{
    public enum ImportTableEntryType
    {
        Excel,
        SQL,
        Text,
        Data,
        TableEntry
    }
}

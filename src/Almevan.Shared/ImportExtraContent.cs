/*
 * Sources of extra import content: Excel or SQL.
 */
namespace Almevan.Shared
{
    public enum ImportExtraContentEntryType
    {
        Excel,
        SQL
    }
}

/*
 * Kinds of variable, covering literal and generated values, lookups from tables, SQL, files and
 * directories, HL7 or XML fields, encryption and environment variables; Static is the zero
 * default.
 */
namespace Almevan.Shared
{
    public enum VariableType
    {
        Static,
        String,
        LoremIpsum,
        Boolean,
        Numeric,
        DateTime,
        Table,
        SQLQuery,
        TextFile,
        ExcelFile,
        Substring,
        UnstructuredData,
        KeepOriginal,
        EncryptValue,
        DecryptValue,
        HL7Field,
        XmlField,
        DirectoryListing,
        EnvironmentVariable
    }
}

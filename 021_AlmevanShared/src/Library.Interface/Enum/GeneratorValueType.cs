namespace Almevan.Shared
{
    public enum GeneratorValueType
    {
        String,
        Char,
        Boolean,
        Int,
        Long,
        Double,
        DateTime,
        MappingTable,
        EnvironmentVariable
    }
}

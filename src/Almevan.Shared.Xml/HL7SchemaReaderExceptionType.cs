namespace Almevan.Shared.Xml
{
    /// <summary>
    ///     The type of <see cref="HL7SchemaReaderException" />.
    /// </summary>
    public enum HL7SchemaReaderExceptionType
    {
        /// <summary>
        ///     Other type of exception.
        /// </summary>
        Other = 0,

        /// <summary>
        ///     The schema file provided was invalid.
        /// </summary>
        InvalidSchemaFile = 1
    }
}

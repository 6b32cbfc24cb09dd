namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// Represents common Mirth3 exceptions types.
    /// </summary>
    public enum Mirth3ExceptionType
    {
        /// <summary>
        /// Other.
        /// </summary>
        Other = 0,
        /// <summary>
        /// SQL.
        /// </summary>
        Sql = 1
    }
}

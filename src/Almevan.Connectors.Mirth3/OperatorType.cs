namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// Represents the type of an operator for comparing equality or inequality between a pair of values or text.
    /// </summary>
    public enum OperatorType
    {
        /// <summary>
        /// The operator for checking that a pair of both equality and inequality of values or text are included.
        /// </summary>
        None = 0,
        /// <summary>
        /// The operator for checking that a pair of equality values or text are included.
        /// </summary>
        And = 1,
        /// <summary>
        /// The operator for checking that a pair of inequality or equality values or text are included.
        /// </summary>
        Or = 2
    }
}

namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// Represents the type of condition.
    /// </summary>
    public enum ConditionType
    {
        /// <summary>
        /// The variable exists.
        /// </summary>
        Exists = 0,
        /// <summary>
        /// The variable does not exists.
        /// </summary>
        NotExist = 1,
        /// <summary>
        /// The variable equals (field or value).
        /// </summary>
        Equals = 2,
        /// <summary>
        /// The variable does not equal (field or value).
        /// </summary>
        NotEqual = 3,
        /// <summary>
        /// The value or field contains a certain pair of text or values.
        /// </summary>
        Contains = 4,
        /// <summary>
        /// The value or field does not contain a certain pair of text or values.
        /// </summary>
        NotContain = 5
    }
}

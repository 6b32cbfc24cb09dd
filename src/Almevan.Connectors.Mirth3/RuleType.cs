namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// Represents the type of mapping/step.
    /// </summary>
    public enum RuleType
    {
        /// <summary>
        /// External script.
        /// </summary>
        ExternalScript = 0,
        /// <summary>
        /// RuleBuilder.
        /// </summary>
        RuleBuilder = 1,
        /// <summary>
        /// JavaScript.
        /// </summary>
        JavaScript = 2
    }
}

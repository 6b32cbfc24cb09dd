namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// Represents the type of the transformation step.
    /// </summary>
    public enum StepType
    {
        /// <summary>
        /// Message builder.
        /// </summary>
        MessageBuilder = 0,
        /// <summary>
        /// Mapper.
        /// </summary>
        Mapper = 1,
        /// <summary>
        /// External script.
        /// </summary>
        ExternalScript = 2,
        /// <summary>
        /// XSLT.
        /// </summary>
        XSLTStep = 3,
        /// <summary>
        /// JavaScript.
        /// </summary>
        JavaScript = 4
    }
}

namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// Represents the scope of the step.
    /// </summary>
    public enum StepScopeType
    {
        /// <summary>
        /// The connector scope.
        /// </summary>
        ConnectorMap = 0,
        /// <summary>
        /// The channel scope.
        /// </summary>
        ChannelMap = 1,
        /// <summary>
        /// The global channel scope.
        /// </summary>
        GlobalChannelMap = 2,
        /// <summary>
        /// The global scripts scope.
        /// </summary>
        GlobalMap = 3,
        /// <summary>
        /// The response scope.
        /// </summary>
        ResponseMap = 4
    }
}

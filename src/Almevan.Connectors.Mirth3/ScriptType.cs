namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// Represents the type of script. 
    /// </summary>
    public enum ScriptType
    {
        /// <summary>
        /// The script that executes whenever the channel deploys and channel subscriptions, such as sourceMap.put(...) is reset.
        /// </summary>
        /// <remarks>
        /// Represents "Deploy" option in the Scripts tab of the Messages Summary Panel.
        /// </remarks>
        Deploy = 0,
        /// <summary>
        /// The script that executes whenever the channel shuts down.
        /// </summary>
        /// <remarks>
        /// Represents "Shutdown" option in the Scripts tab of the Messages Summary Panel.
        /// </remarks>
        Shutdown = 1,
        /// <summary>
        /// The script that executes before the source connector processes the message.
        /// </summary>
        /// <remarks>
        /// Represents "Preprocessor" option in the Scripts tab of the Messages Summary Panel.
        /// </remarks>
        Preprocessor = 2,
        /// <summary>
        /// The script that executes after the source connector and all destination connectors have processed the message.
        /// </summary>
        /// <remarks>
        /// Represents "Postprocessor" option in the Scripts tab of the Messages Summary Panel.
        /// </remarks>
        Postprocessor = 3
    }
}

namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// Represents the type of polling the data.
    /// </summary>
    public enum PollingType
    {
        /// <summary>
        /// Interval (in millisecons) mode.
        /// </summary>
        Interval = 0,
        /// <summary>
        /// Time mode.
        /// </summary>
        Time = 1
    }
}

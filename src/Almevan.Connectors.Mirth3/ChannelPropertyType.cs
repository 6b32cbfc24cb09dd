namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// Represents the types of channel properties.
    /// </summary>
    public enum ChannelPropertyType
    {
        /// <summary>
        /// A flag to determine whether the global channel map should be cleared.
        /// </summary>
        ClearGlobalChannelMap = 0,
        /// <summary>
        /// A flag to determine whether or not to discard messages that are ignored by the filter.
        /// </summary>
        DontStoreFiltered = 1,
        /// <summary>
        /// A flag to determine if message content should be encrypted.
        /// </summary>
        EncryptData = 2,
        /// <summary>
        /// A flag to discard successful messages.
        /// </summary>
        ErrorMessagesOnly = 3,
        /// <summary>
        /// The initial state of the channel after a restart. Can be started, stopped, or paused.
        /// This attribute also refers to restart connectors.
        /// </summary>
        InitialState = 4,
        /// <summary>
        /// The maximum age to keep message for.
        /// </summary>
        MaxMessageAge = 5,
        /// <summary>
        /// A flag to determine whether or not to store messages in the database.
        /// This attribute also applies to encrypted message content.
        /// </summary>
        /// <remarks>
        /// Represents "Store Messages" option in the Channel Summary panel -> Channel Settings.
        /// </remarks>
        StoreMessages = 6,
        /// <summary>
        /// A flag to determine whether the channel should wait for the previous message to process before beginning to process the current message.
        /// </summary>
        Synchronous = 7,
        /// <summary>
        /// A flag to determine whether or not to apply connector storage settings without enabling channel storage.
        /// </summary>
        Transactional = 8
    }
}

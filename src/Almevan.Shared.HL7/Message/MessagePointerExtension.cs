namespace Almevan.Shared.HL7.Message
{
    /// <summary>
    /// Utility class represents extension of MessagePointer
    /// </summary>
    public class MessagePointerExtension : MessagePointer
    {
        private Message _message;

        /// <summary>
        /// Creates an instance of MessagePointerExtension
        /// </summary>
        /// <param name="message">message to use.</param>
        public MessagePointerExtension(Message message)
            : base(message)
        {
            _message = message;
        }

        /// <summary>
        /// Returns the string of the message.
        /// </summary>
        /// <returns>The string of the message.</returns>
        public override string GetContent()
        {
            return HL7MessageWriter.WriteHL7Message(_message);
        }

        /// <summary>
        /// Returns the message object. 
        /// </summary>
        /// <returns>An instance of Message</returns>
        public override Message GetMessageObject()
        {
            return _message;
        }
    }
}

using System;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Specifies what acknowledgment Iguana will accept
    /// </summary>
    public enum AckVerificationType
    {
        /// <summary>
        /// Accept all acknowledgment messages that Iguana receives
        /// </summary>
        AnyMessage,
        /// <summary>
        /// Accept any acknowledgment message conforming to the HL7 specification, regardless of whether the Application Ack matches the message being acknowledged
        /// </summary>
        AnyAckMessage,
        /// <summary>
        /// A positive acknowledgment message must be sent back conforming to the rules of the HL7 standard and 
        /// - if Version-specific acknowledgments is not enabled - the Application Ack must match the message being acknowledged
        /// </summary>
        VerifiedAckMessage,
    }
}

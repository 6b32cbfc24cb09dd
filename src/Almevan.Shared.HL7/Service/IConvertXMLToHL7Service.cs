namespace Almevan.Shared.HL7.Service
{
    /// <summary>
    /// The ConvertXMLToHL7Service interface.
    /// </summary>
    public interface IConvertXMLToHL7Service
    {
        /// <summary>
        /// Converts an XML Message to HL7.
        /// </summary>
        /// <param name="message">The XML HL7 message.</param>
        /// <returns>The hl7 string of the message.</returns>
        string ConvertToHL7(string message);
    }
}

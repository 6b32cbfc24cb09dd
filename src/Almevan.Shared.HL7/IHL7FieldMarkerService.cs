using Almevan.Shared.HL7.Message;

namespace Almevan.Shared.HL7
{
    public interface IHL7FieldMarkerService
    {
        /// <summary>
        /// Replace all the markers found in the source string by their corresponding 
        /// field content
        /// </summary>
        /// <param name="source">The source string to perform replacement into</param>
        /// <param name="message">For replacing the field markers</param>
        /// <returns>The conversion content</returns>
        string ReplaceHL7FieldMarkers(string source, Message.Message message);
    }
}

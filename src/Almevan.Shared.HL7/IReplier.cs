/*
 * Contract that maps an incoming message string to a reply string.
 */
namespace Almevan.Shared.HL7
{
    public interface IReplier
    {
        string CreateReplyForMessage(string message);
    }
}

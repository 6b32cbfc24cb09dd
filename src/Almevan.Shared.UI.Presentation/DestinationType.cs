/*
 * Lists the directions a destination can take, each member given its own explicit integer from 0
 * to 8.
 */
namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Direction of a destination
    /// </summary>
    public enum DestinationType
    {
        Sending = 0,
        Receiving = 1,
        Both = 2,
        Same = 3,
        None = 4,
        DuplicatedToBothSystems = 5,
        HL7SendNode = 6,
        HL7ReceiveNode = 7,
        BothWaySending = 8,
    }
}

/*
 * The three HL7 acknowledgement codes: application accept, error and reject.
 */
namespace Almevan.Shared.HL7.Message
{
    public enum AcknowledgementCodeType
    {
        AA,
        AE,
        AR
    }
}

namespace Almevan.Shared.HL7
{
    public class HL7MessageComparisonIdentificationField
    {
    }
}

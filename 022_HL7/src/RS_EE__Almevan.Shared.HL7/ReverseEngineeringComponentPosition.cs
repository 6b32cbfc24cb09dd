namespace Almevan.Shared.HL7.Specification
{
    public class ReverseEngineeringComponentPosition
    {
    }
}

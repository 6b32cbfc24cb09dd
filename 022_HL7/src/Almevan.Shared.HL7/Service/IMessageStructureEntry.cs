namespace Almevan.Shared.HL7.Service
{
    public interface IMessageStructureEntry
    {
    }
}

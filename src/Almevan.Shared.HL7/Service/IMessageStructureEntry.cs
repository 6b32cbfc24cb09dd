namespace Almevan.Shared.HL7.Service
{
    /// <summary>
    /// An entry of a message structure read from text: a segment or a segment group.
    /// </summary>
    public interface IMessageStructureEntry
    {
    }
}

namespace Almevan.Shared.HL7.Service
{
    /// <summary>
    /// A node of the tree of a message laid on its message structure: a segment or a segment group.
    /// </summary>
    public interface INode
    {
    }
}

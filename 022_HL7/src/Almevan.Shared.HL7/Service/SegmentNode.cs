namespace Almevan.Shared.HL7.Service
{
    public class SegmentNode : INode
    {
    }
}

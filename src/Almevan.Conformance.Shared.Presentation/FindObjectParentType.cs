/*
 * Enumerates three parent kinds with fixed values: Message 0, Segment 1, DataType 2.
 */
namespace Almevan.Conformance.Shared.Presentation
{
    public enum FindObjectParentType { Message = 0, Segment = 1, DataType = 2}
}

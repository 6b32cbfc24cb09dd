/*
 * Defines a node contract with a settable selection type and read-only text.
 */
namespace Almevan.Conformance.Shared.Presentation
{
    public interface IElementNode
    {
        Almevan.Shared.SelectionType SelectionType { get; set; }
        string Text { get; }
    }
}

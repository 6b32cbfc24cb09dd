namespace Almevan.Report
{
    /// <summary>
    /// An element of a Word report table row: a <see cref="TextElement"/> or a <see cref="HyperlinkElement"/>.
    /// </summary>
    public interface IElement
    {
    }
}

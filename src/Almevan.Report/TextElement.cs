/*
 * Wraps a single string of text as an IElement.
 */
namespace Almevan.Report
{
    public class TextElement : IElement
    {
        public TextElement(string text)
        {
            Text = text;
        }

        public string Text { get; set; }
    }
}

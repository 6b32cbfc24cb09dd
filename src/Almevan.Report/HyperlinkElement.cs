/*
 * Holds a hyperlink, the text before and after it, and a page reference as one IElement, storing
 * only the constructor values.
 */
namespace Almevan.Report
{
    public class HyperlinkElement : IElement
    {
        public HyperlinkElement(string hyperlink, string prefix, string suffix, string pageRef)
        {
            Prefix = prefix;
            Hyperlink = hyperlink;
            Suffix = suffix;
            PageRef = pageRef;
        }

        public string Prefix { get; set; }

        public string Hyperlink { get; set; }

        public string Suffix { get; set; }

        public string PageRef { get; set; }
    }
}

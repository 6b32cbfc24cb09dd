/*
 * Carries the outcome of a message-element search: a result type plus the matching schema Element,
 * which stays null when only a type is given.
 */
namespace Almevan.Shared.Xml
{
    public class FindMessageElementResult
    {
        public FindMessageElementResult()
        {
            
        }

        public FindMessageElementResult(FindMessageElementResultType type)
        {
            Type = type;
        }

        public FindMessageElementResult(Element element, FindMessageElementResultType type)
            : this(type)
        {
            Element = element;
        }

        public Element Element { get; set; }

        public FindMessageElementResultType Type { get; set; }
    }
}

/*
 * Search-result row for a Schematron node, showing its text in Attribute1 and its path in
 * Attribute2.
 */
namespace Almevan.Shared.Xml.UI.Presentation
{
    public class SearchSchematronResultEntry : SearchResultEntry
    {
        public SearchSchematronResultEntry(BaseNode baseNode)
        {
            BaseNode = baseNode;
            Attribute1 = baseNode.Text;
            Attribute2 = baseNode.GetPath();
        }

        public BaseNode BaseNode { get; private set; }
    }
}

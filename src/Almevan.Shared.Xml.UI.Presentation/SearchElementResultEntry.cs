/*
 * Builds a search-result row for a found schema element: its name goes to Attribute1, and a
 * backslash-separated path goes to both Attribute2 and UniqueId.
 */
using System.Text;

namespace Almevan.Shared.Xml.UI.Presentation
{
    public class SearchElementResultEntry : SearchResultEntry
    {
        public SearchElementResultEntry(SearchElementEntry searchElementEntry)
        {
            SearchElementEntry = searchElementEntry;

            var fullPath = new StringBuilder();

            // The item name starts the path, and it stays as Attribute1 only if no element
            // follows.
            if (searchElementEntry.Item != null)
            {
                fullPath.AppendFormat("{0}\\", searchElementEntry.Item.Name);
                Attribute1 = searchElementEntry.Item.Name;
            }

            if (searchElementEntry.Element != null)
            {
                if (searchElementEntry.ContainsHierarchy)
                {
                    // The hierarchy is walked only when an element is present; Sequence shows as
                    // ..., Choice as ?, and other node types are skipped.
                    foreach (var elementChild in searchElementEntry.Hierarchy)
                    {
                        if (elementChild is Element)
                        {
                            fullPath.AppendFormat("{0}\\", ((Element)elementChild).Name);
                        }
                        else if (elementChild is ElementGroupReference)
                        {
                            fullPath.AppendFormat("{0}\\", ((ElementGroupReference)elementChild).Ref);
                        }
                        else if (elementChild is Sequence)
                        {
                            fullPath.Append("...\\");
                        }
                        else if (elementChild is Choice)
                        {
                            fullPath.Append("?\\");
                        }

                    }
                }
                // Example: item Order, hierarchy [Element Header, Sequence] and element Id give
                // Order\Header\...\Id; without an element the path keeps a trailing backslash, as
                // in Order\.
                fullPath.Append(searchElementEntry.Element.Name);
                Attribute1 = searchElementEntry.Element.Name;
            }

            UniqueId = Attribute2 = fullPath.ToString();
        }

        public SearchElementEntry SearchElementEntry { get; private set; }
    }
}

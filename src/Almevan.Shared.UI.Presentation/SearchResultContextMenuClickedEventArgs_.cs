/*
 * Event data pairing a search result entry with a context menu entry. Both are supplied at
 * construction and cannot be reassigned afterwards, because there is no parameterless constructor
 * or public setter.
 */
namespace Almevan.Shared.UI.Presentation
{
    public class SearchResultContextMenuClickedEventArgs : System.EventArgs
    {

        public SearchResultContextMenuClickedEventArgs(SearchResultEntry searchResultEntry, MenuEntry contextMenuEntry)
            : base()
        {
            this.SearchResultEntry = searchResultEntry;
            ContextMenuEntry = contextMenuEntry;
        }


        public SearchResultEntry SearchResultEntry { get; private set; }
        public MenuEntry ContextMenuEntry { get; private set; }
    }
}

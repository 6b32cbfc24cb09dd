/*
 * Search results list. The presenter passes a SearchResultsModel to DisplayData and sets a
 * message. It reads the model and the selected entry back through getters.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Shared.UI.Presentation
{
    public interface ISearchResultsControlView : IBaseView
    {
        /// <summary>
        /// The context-menu request names the entry, and the presenter answers by calling
        /// SetSearchResultContextMenu with menu entries for it.
        /// </summary>
        event EventHandler<ObjectEventArgs> SearchResult_ContextMenu_Needed;
        event EventHandler<SearchResultContextMenuClickedEventArgs> SearchResult_ContextMenu_Clicked;
        event EventHandler<ObjectEventArgs> SearchResult_DoubleClicked;
        event EventHandler<ObjectEventArgs> SearchResult_Clicked;

        SearchResultsModel SearchResultsModel { get; }
        SearchResultEntry SelectedResultEntry { get; }
        string Message { set; }

        void DisplayData(SearchResultsModel data);
        /// <summary>
        /// Attaches the entries to one result, so menus can differ per entry.
        /// </summary>
        void SetSearchResultContextMenu(SearchResultEntry searchResultEntry, List<MenuEntry> contextMenuEntries);
    }
}

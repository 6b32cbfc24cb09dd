/*
 * Relays user actions on a search results view outward as presenter events, and pushes result
 * lists into that view along with a status message. RegisterView must run first. It stores the
 * view and resource manager and subscribes four private handlers. Each handler forwards its
 * arguments to an On… method that re-raises them with the presenter as sender. DisplayData wraps
 * the entries in a SearchResultsModel and picks the message by comparing the model's entry count
 * with MaximumSearchResults. UnregisterView detaches the same handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;

namespace Almevan.Shared.UI.Presentation
{
    public class SearchResultsControlPresenter : PresenterBase
    {
        private ISearchResultsControlView _view;
        private ResourceManager _resourceManager;

        /// <summary>
        /// The limit is only compared with the displayed count, and the constructor does not check
        /// it, so a zero or negative limit makes every non-empty list show the maximum message.
        /// </summary>
        public SearchResultsControlPresenter(int maximumSearchResults)
        {
            MaximumSearchResults = maximumSearchResults;
        }

        public event EventHandler<ObjectEventArgs> SearchResult_ContextMenu_Needed;
        public event EventHandler<SearchResultContextMenuClickedEventArgs> SearchResult_ContextMenu_Clicked;
        public event EventHandler<ObjectEventArgs> SearchResult_DoubleClicked;
        public event EventHandler<ObjectEventArgs> SearchResult_Clicked;

        public int MaximumSearchResults { private set; get; }

        public SearchResultEntry SelectedResultEntry
        {
            get
            {
                // This is read straight from the view with no try block, so calling it before
                // RegisterView throws a NullReferenceException to the caller instead of going
                // through ManageException.
                return _view.SelectedResultEntry;
            }
        }

        public void RegisterView(ISearchResultsControlView view, ResourceManager resourceManager)
        {
            try
            {
                // Hands view and resources to PresenterBase before keeping the typed copies that
                // the rest of this class uses.
                base.RegisterView(view, resourceManager);
                _view = view;
                _resourceManager = resourceManager;

                _view.SearchResult_ContextMenu_Needed += new EventHandler<ObjectEventArgs>(View_SearchResult_ContextMenu_Needed);
                _view.SearchResult_ContextMenu_Clicked += new EventHandler<SearchResultContextMenuClickedEventArgs>(View_SearchResult_ContextMenu_Clicked);
                _view.SearchResult_DoubleClicked += new EventHandler<ObjectEventArgs>(View_SearchResult_DoubleClicked);
                _view.SearchResult_Clicked += new EventHandler<ObjectEventArgs>(View_SearchResult_Clicked);
            }
            catch (Exception Ex)
            {
                ManageException(ErrorType.Operation, Ex);
            }
        }

        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    // Removing new delegate instances works because delegate equality compares
                    // target and method, so these match the ones added in RegisterView; any
                    // exception during removal is discarded.
                    _view.SearchResult_ContextMenu_Needed -= new EventHandler<ObjectEventArgs>(View_SearchResult_ContextMenu_Needed);
                    _view.SearchResult_ContextMenu_Clicked -= new EventHandler<SearchResultContextMenuClickedEventArgs>(View_SearchResult_ContextMenu_Clicked);
                    _view.SearchResult_DoubleClicked -= new EventHandler<ObjectEventArgs>(View_SearchResult_DoubleClicked);
                    _view.SearchResult_Clicked -= new EventHandler<ObjectEventArgs>(View_SearchResult_Clicked);
                }
            }
            catch
            {
            }
        }

        public void DisplayData<T>(List<T> searchResultEntries) where T : SearchResultEntry
        {
            // Passes false for keepExistingOrder and takes the empty-list text from resources.
            DisplayData(searchResultEntries, false);
        }

        public void DisplayData<T>(List<T> searchResultEntries, Boolean keepExistingOrder) where T : SearchResultEntry
        {
            // The no-item message is looked up on every call, even when the list is not empty.
            DisplayData(searchResultEntries, Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "msgSearchResultsControl_NoItem"), keepExistingOrder);
        }

        public void DisplayData<T>(List<T> searchResultEntries, String msgNoDocumentListed, Boolean keepExistingOrder) where T : SearchResultEntry
        {
            try
            {
                // OfType upcasts each T to SearchResultEntry and drops null elements; a null list
                // makes OfType throw, and the catch hands that to ManageException.
                var model = new SearchResultsModel(searchResultEntries.OfType<SearchResultEntry>().ToList(), keepExistingOrder);

                // The empty check comes first, so an empty list shows msgNoDocumentListed whatever
                // the limit is. Example with a limit of 100: 0 entries gives the no-item text, 100
                // or more gives the limit message formatted with 100, and 1 to 99 clear the
                // message.
                if (model.SearchResultEntries.Count == 0)
                {
                    _view.Message = msgNoDocumentListed;
                }
                else if (model.SearchResultEntries.Count >= MaximumSearchResults)
                {
                    _view.Message = String.Format(Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "msgSearchResultsControl_MaxSearchResults"), MaximumSearchResults);
                }
                else
                {
                    _view.Message = string.Empty;
                }

                _view.DisplayData(model);
            }
            catch (Exception Ex)
            {
                ManageException(ErrorType.Operation, Ex);
            }
        }

        public void SetSearchDocumentResultContextMenu(SearchDocumentResultEntry searchDocumentEntry, List<MenuEntry> contextMenu)
        {
            try
            {
                // Passes the entry and its menu entries to the view unchanged; failures in the
                // view go to ManageException.
                _view.SetSearchResultContextMenu(searchDocumentEntry, contextMenu);
            }
            catch (Exception Ex)
            {
                ManageException(ErrorType.Operation, Ex);
            }
        }

        #region Event Handlers
        /// <summary>
        /// The view's sender is dropped while the same args object is passed on, so subscribers get
        /// the presenter as sender but the view's data.
        /// </summary>
        private void View_SearchResult_ContextMenu_Needed(object sender, ObjectEventArgs e)
        {
            OnSearchResult_ContextMenu_Needed(e);
        }

        private void View_SearchResult_ContextMenu_Clicked(object sender, SearchResultContextMenuClickedEventArgs e)
        {
            OnSearchResult_ContextMenu_Clicked(e);
        }

        private void View_SearchResult_DoubleClicked(object sender, ObjectEventArgs e)
        {
            OnSearchResult_DoubleClicked(e);
        }

        private void View_SearchResult_Clicked(object sender, ObjectEventArgs e)
        {
            OnSearchResult_Clicked(e);
        }
        #endregion

        #region EventTriggers
        protected void OnSearchResult_ContextMenu_Needed(ObjectEventArgs e)
        {
            // When no subscriber is attached, nothing is raised; the triggers are protected, so
            // derived presenters can raise these events too.
            if (SearchResult_ContextMenu_Needed != null)
            {
                SearchResult_ContextMenu_Needed(this, e);
            }
        }

        protected void OnSearchResult_ContextMenu_Clicked(SearchResultContextMenuClickedEventArgs e)
        {
            if (SearchResult_ContextMenu_Clicked != null)
            {
                SearchResult_ContextMenu_Clicked(this, e);
            }
        }

        protected void OnSearchResult_DoubleClicked(ObjectEventArgs e)
        {
            if (SearchResult_DoubleClicked != null)
            {
                SearchResult_DoubleClicked(this, e);
            }
        }
        protected void OnSearchResult_Clicked(ObjectEventArgs e)
        {
            if (SearchResult_Clicked != null)
            {
                SearchResult_Clicked(this, e);
            }
        }
        #endregion
    }
}

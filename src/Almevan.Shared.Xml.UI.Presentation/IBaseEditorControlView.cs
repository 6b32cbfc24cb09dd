/*
 * Declares the view contract shared by tree-based editors. It raises search, selection, rename and
 * action-request events for a presenter, exposes the root and selected nodes, and opens child
 * controls whose presenters it returns to the caller.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation {

    public interface IBaseEditorControlView : IBaseView {
        event EventHandler<SearchStringEventArgs> Search_Clicked;
        event EventHandler<EventArgs> Search_Closed;

        event EventHandler<ActionsNeededEventArgs> Actions_Needed;

        event EventHandler<EventArgs> Element_SelectionChanged;
        event EventHandler<NodeRenamedEventArgs> Node_Renamed;

        #region Getter/Setter Methods
        List<BaseNode> RootNodes { get; }

        List<BaseNode> SelectedNodes { get; }
        #endregion

        SpecificationDefinitionDetailControlPresenter ShowSpecificationDefinitionDetailControl();
        CreateElementDialogResult ShowCreateElementDialog(CreateElementDialogArgs args, String title);
        /// <summary>
        /// ShowSearchResultsControl and HideSearchResultsControl open and close the search results
        /// display as a pair.
        /// </summary>
        SearchResultsControlPresenter ShowSearchResultsControl();
        void HideSearchResultsControl();

        void AddRootNode(BaseNode node, int? indexOf);
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Interface for the Schematron edit view.
    /// </summary>
    public interface ISchematronEditorControlView : IBaseView
    {
        /// <summary>
        /// Called when the parent form is closing.
        /// </summary>
        event EventHandler<CancelEventArgs> ParentForm_Closing;
        /// <summary>
        /// Called when the Schematron editor actions are needed.
        /// </summary>
        event EventHandler<ActionsNeededEventArgs> Actions_Needed;
        /// <summary>
        /// Called when a search is to be performed.
        /// </summary>
        event EventHandler<SearchStringEventArgs> Search_Clicked;
        /// <summary>
        /// Called when the Search Results view is cancelled.
        /// </summary>
        event EventHandler<EventArgs> Search_Closed;
        /// <summary>
        /// Called when the selected rule changes.
        /// </summary>
        event EventHandler<EventArgs> Element_SelectionChanged;
        /// <summary>
        /// Called when the OK button is clicked.
        /// </summary>
        event EventHandler<EventArgs> OK_Clicked;
        /// <summary>
        /// Called when the cancel button is clicked.
        /// </summary>
        event EventHandler<EventArgs> Cancel_Clicked;
        /// <summary>
        /// The Schematron library being edited.
        /// </summary>
        SchematronLibraryModel SchematronLibrary { get; set; }
        /// <summary>
        /// All root nodes in the view.
        /// </summary>
        List<BaseNode> RootNodes { get; }
        /// <summary>
        /// All selected nodes in the view.
        /// </summary>
        List<BaseNode> SelectedNodes { get; }
        /// <summary>
        /// Makes visible and returns the SchematronDetail associated with the Schematron rule element.
        /// </summary>
        /// <returns>The SchematronDetailControlPresenter associated with the SchematronDetailControlView.</returns>
        SchematronDetailControlPresenter ShowSchematronDetail();
        /// <summary>
        /// Makes visible the Search Results to replace the ItemHierarchy.
        /// </summary>
        /// <returns>The SearchResultsControlPresenter associated with the SearchResultsControlView.</returns>
        SearchResultsControlPresenter ShowSearchResultsControl();
        /// <summary>
        /// Hides the Search Results.
        /// </summary>
        void HideSearchResultsControl();
        /// <summary>
        /// Adds the specified root node to the view.
        /// </summary>
        /// <param name="baseNode">The root node to add.</param>
        void AddRootNode(BaseNode baseNode);
    }
}

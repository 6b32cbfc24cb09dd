using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// The view for the editing profiles or versions.
    /// </summary>
    public interface IProfileEditorControlView : IBaseEditorControlView, IBaseView
    {
        /// <summary>
        /// Called when the parent form is closing.
        /// </summary>
        event EventHandler<CancelEventArgs> ParentForm_Closing;
        /// <summary>
        /// Called when the ProfileEditor needs recent files.
        /// </summary>
        event EventHandler<RecentFilesNeededEventArgs> RecentFiles_Needed;
        /// <summary>
        /// Called when the create new button is clicked.
        /// </summary>
        event EventHandler<EventArgs> CreateNew_Clicked;
        /// <summary>
        /// Called when the create from XSD button is clicked.
        /// </summary>
        event EventHandler<EventArgs> CreateFromXsd_Clicked;
        /// <summary>
        /// Called when a file is opened.
        /// </summary>
        event EventHandler<EventArgs> Open_Clicked;
        /// <summary>
        /// Called when a file is saved.
        /// </summary>
        event EventHandler<EventArgs> Save_Clicked;
        /// <summary>
        /// Called when a file is to be saved in a new location.
        /// </summary>
        event EventHandler<EventArgs> SaveAs_Clicked;
        /// <summary>
        /// Called when a recently opened file is opened.
        /// </summary>
        event EventHandler<ObjectEventArgs> RecentFile_Clicked;
        /// <summary>
        /// Specification definition being edited.
        /// </summary>
        SpecificationDefinitionModel SpecificationDefinitionModel { get; set; }
        /// <summary>
        /// Shows an editor for the items of the specification definition.
        /// </summary>
        /// <returns>The ItemEditorControlPresenter associated with the item editor.</returns>
        ItemEditorControlPresenter ShowItemEditor();
        /// <summary>
        /// Shows an editor for setting up Schematron rules.
        /// </summary>
        /// <returns></returns>
        SchematronEditorControlPresenter ShowSchematronEditor();
        /// <summary>
        /// Shows the child nodes of a node anew from its entity (its attributes once changed).
        /// </summary>
        void RefreshNode(BaseNode node);
    }
}

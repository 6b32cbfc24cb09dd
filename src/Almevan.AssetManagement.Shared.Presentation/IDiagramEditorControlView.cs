/*
 * Defines the contract for the editor shell that hosts the diagram control. Events report file
 * actions (new, open, save, save as, recent diagrams), imports, cancelling a load and the parent
 * form closing. Show methods open the import and connection selectors and the diagram control, and
 * each returns the presenter it creates.
 */
using System;
using System.ComponentModel;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.AssetManagement.Shared.Presentation
{
    public interface IDiagramEditorControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        #region Events

        /// <summary>
        /// CancelEventArgs lets a handler set Cancel to stop the parent form from closing.
        /// </summary>
        event EventHandler<CancelEventArgs> ParentForm_Closing;

        /// <summary>
        /// Raised when the view needs its recent-diagrams list, which the handler fills in through
        /// the event args.
        /// </summary>
        event EventHandler<RecentFilesNeededEventArgs> RecentDiagrams_Needed;

        event EventHandler<ObjectEventArgs> RecentDiagram_Clicked;

        event EventHandler<EventArgs> StartNew_Clicked;

        event EventHandler<EventArgs> Open_Clicked;

        event EventHandler<EventArgs> Save_Clicked;

        event EventHandler<EventArgs> SaveAs_Clicked;

        event EventHandler<ActionsNeededEventArgs> Actions_Needed;

        event EventHandler<ActionsNeededEventArgs> ToolsConvertInterfaceEngine_Needed;

        event EventHandler<EventArgs> ImportDiagram_Clicked;

        event EventHandler<EventArgs> LoadingCancel_Clicked;

        #endregion

        ImportInterfaceEngineSelectorPresenter ShowImportDataflowSelector();

        /// <summary>
        /// Takes the selection type together with the table view model that the import selector
        /// will show.
        /// </summary>
        ImportDiagramSelectorPresenter ShowImportDiagramSelector(InterfaceEngineSelectionType selectionType, TableViewModel tableView);        

        InterfaceEngineConnectionSelectorPresenter ShowInterfaceEngineConnectionSelector(InterfaceEngineConnectionSelectorModel data);

        DiagramControlPresenter ShowDiagramControl();

        void UnstackControl();
    }
}

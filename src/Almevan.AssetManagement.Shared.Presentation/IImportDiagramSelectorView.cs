/*
 * Defines the contract for the diagram import dialog, which hosts a table view and offers Import
 * and Cancel.
 */
using System;

namespace Almevan.AssetManagement.Shared.Presentation
{
    public interface IImportDiagramSelectorView : Almevan.Shared.UI.Presentation.IBaseView
    {
        event EventHandler<EventArgs> Import_Clicked;

        event EventHandler<EventArgs> Cancel_Clicked;

        void CloseImportDiagramSelector();

        /// <summary>
        /// Embeds a table view control built from the given model and returns its presenter.
        /// </summary>
        TableViewControlPresenter ShowTableView(TableViewModel data);
    }
}

/*
 * Shows an imported diagram in a table control and, when Import is clicked, passes the checked
 * part on through the ImportDiagram event. RegisterView subscribes to Import and Cancel and asks
 * the view to show the table, keeping the table presenter it returns. UnregisterView detaches both
 * handlers and also unregisters that table presenter. Both buttons close the dialog.
 */
using System;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// Presenter of the dialog that shows an imported diagram as tables, to check the systems and dataflows to add to the diagram.
    /// </summary>
    public class ImportDiagramSelectorPresenter : PresenterBase
    {
        #region Fields

        private IImportDiagramSelectorView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// The full imported diagram as tables, given to the table control when the view registers.
        /// </summary>
        private readonly TableViewModel _tableView;
        /// <summary>
        /// Set by RegisterView; it supplies the checked selection when Import is clicked.
        /// </summary>
        private TableViewControlPresenter _tableViewControlPresenter;

        #endregion

        #region Events

        /// <summary>
        /// Triggered with the checked part of the imported diagram when Import is clicked.
        /// </summary>
        public event EventHandler<ImportDiagramEventArgs> ImportDiagram;

        #endregion

        #region Constructors

        public ImportDiagramSelectorPresenter(TableViewModel tableView)
        {
            _tableView = tableView;
        }

        #endregion

        #region Methods

        public void RegisterView(IImportDiagramSelectorView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.Import_Clicked += View_Import_Clicked;
                    _view.Cancel_Clicked += View_Cancel_Clicked;
                    _tableViewControlPresenter = _view.ShowTableView(_tableView);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Windows, ex);
            }
        }

        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.Import_Clicked -= View_Import_Clicked;
                    _view.Cancel_Clicked -= View_Cancel_Clicked;
                }
                // The table presenter is unregistered separately, even when the view itself is
                // null.
                if (_tableViewControlPresenter != null)
                {
                    _tableViewControlPresenter.UnregisterView();
                }
            }
            catch
            {
            }
        }

        private void View_Import_Clicked(object sender, EventArgs e)
        {
            try
            {
                // With no table presenter or no subscriber, no selection is built, but the dialog
                // still closes.
                if (_tableViewControlPresenter != null && ImportDiagram != null)
                {
                    // The checked part is wrapped in a new TableViewModel before it is sent.
                    var selection = new TableViewModel(_tableViewControlPresenter.GetSelectedDiagram(), false);
                    ImportDiagram(this, new ImportDiagramEventArgs(selection));
                }
                _view.CloseImportDiagramSelector();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Windows, ex);
            }
        }

        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.CloseImportDiagramSelector();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Windows, ex);
            }
        }

        #endregion
    }
}

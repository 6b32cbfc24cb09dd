/*
 * Presenter for a table-entry editing control. RegisterView wires the view's events to private
 * handlers, and UnregisterView detaches the same five. DisplayData and SelectValue push data into
 * the view, while grid and button events edit the view's table in place. A data change, a
 * delete-all and a completed import each end by raising Table_DataChanged, so listeners receive
 * the table after the change. The import flow hands the table to a separate import presenter and
 * listens for its completion.
 */
#pragma warning disable IDE0007
#pragma warning disable CS1591

using System;
using System.ComponentModel;
using System.Linq;
using System.Resources;

using Almevan.Shared.Service;
using Almevan.Shared.Table;
using Almevan.Shared.Util;
using static Almevan.Shared.Util.ResourceUtil;

namespace Almevan.Shared.UI.Presentation
{
    public class TableEntryControlPresenter : PresenterBase
    {
        private ITableEntryControlView _view;
        private ResourceManager _resourceManager;

        /// <summary>
        /// Raised with a TableDataChangedEventArgs built from the view's current table. The sender
        /// is this presenter, or the import presenter when an import completes.
        /// </summary>
        public event EventHandler<TableDataChangedEventArgs> Table_DataChanged;

        public void RegisterView(ITableEntryControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                _view = view;
                _resourceManager = resourceManager;

                _view.Table_DataChanged += this.View_Table_DataChanged;
                _view.GridEntries_SelectionChanged += this.View_GridEntries_SelectionChanged;
                _view.GridEntries_RowAdded += this.View_GridEntries_RowAdded;
                _view.Import_Clicked += this.View_Import_Clicked;
                _view.DeleteAll_Clicked += this.View_DeleteAll_Clicked;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        /// <summary>
        /// Does nothing when no view was registered. Exceptions while detaching are swallowed, so
        /// teardown always proceeds.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.Table_DataChanged -= this.View_Table_DataChanged;
                    _view.GridEntries_SelectionChanged -= this.View_GridEntries_SelectionChanged;
                    _view.GridEntries_RowAdded -= this.View_GridEntries_RowAdded;
                    _view.Import_Clicked -= this.View_Import_Clicked;
                    _view.DeleteAll_Clicked -= this.View_DeleteAll_Clicked;
                }
            }
            catch
            {
                // ignored
            }
        }

        public void DisplayData(TableModel data)
        {
            try
            {
                _view.Table = data;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        public void SelectValue(string value)
        {
            try
            {
                // An empty value or a missing table leaves the current selection untouched. A
                // value with no matching entry sets the selection to null, because FirstOrDefault
                // finds nothing.
                if (!string.IsNullOrEmpty(value) && _view.Table != null)
                {
                    _view.SelectedTableEntry = _view.Table.TableEntries.FirstOrDefault(p => p.Value == value);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        #region Events Handling
        private void View_Table_DataChanged(object sender, EventArgs e)
        {
            try
            {
                this.ManageTableDataChanged();
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void View_GridEntries_SelectionChanged(object sender, RowSelectionChangedEventArgs e)
        {
            try
            {
                if (e != null && _view.Table != null && _view.Table.TableEntries != null)
                {
                    var selectedItem = e.SelectedItem as TableEntryModel;
                    // CreationHandled marks an entry whose defaults were already applied. A
                    // freshly added row gets the localized placeholder description and value once,
                    // the first time it is selected, and later selections leave user edits alone.
                    if (selectedItem != null && !selectedItem.CreationHandled)
                    {
                        selectedItem.Description = ResourceUtil.GetResource(_resourceManager, $"namNewTableEntryDescription");
                        selectedItem.Value = ResourceUtil.GetResource(_resourceManager, $"namNewTableEntryValue");
                        selectedItem.CreationHandled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        private void View_GridEntries_RowAdded(object sender, EventArgs e)
        {
            try
            {
                // Creates the entry list lazily when the first row is added to a table that has
                // none, so later handlers can rely on TableEntries being non-null.
                if (_view.Table != null && _view.Table.TableEntries == null)
                    _view.Table.TableEntries = new BindingList<TableEntryModel>();
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void View_Import_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The import view returns its own presenter. That presenter receives the current
                // table, and its Import_Completed is relayed through
                // ImportTablePresenter_Import_Completed.
                var presenter = _view.ShowTableImport();
                presenter.DisplayData(_view.Table);
                presenter.Import_Completed += ImportTablePresenter_Import_Completed;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        private void View_DeleteAll_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_view.Table.TableEntries.Count > 0)
                {
                    var delete = true;
                    // A single entry is deleted without asking, while two or more require a Yes
                    // answer to the localized confirmation.
                    if (_view.Table.TableEntries.Count > 1)
                    {
                        var title = ResourceUtil.GetResource(_resourceManager, $"ttlTableEntryControlDeleteAllEntries");
                        var text = ResourceUtil.GetResource(_resourceManager, $"lblTableEntryControlDeleteAllEntries");
                        delete = _view.ShowQuestion(new QuestionMessage(title, text, MessageBoxButton.YesNo)) == System.Windows.Forms.DialogResult.Yes;
                    }
                    if (delete)
                    {
                        // The data-change handler is detached around Clear, so anything the view
                        // raises while the list empties doesn't fire the event midway. One
                        // notification is raised explicitly once the handler is reattached.
                        _view.Table_DataChanged -= this.View_Table_DataChanged;
                        _view.Table.TableEntries.Clear();
                        _view.Table_DataChanged += this.View_Table_DataChanged;
                        this.ManageTableDataChanged();
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }


        private void ImportTablePresenter_Import_Completed(object sender, TableDataChangedEventArgs e)
        {
            try
            {
                // Assigning the same table back runs the view's Table setter again, so the view
                // picks up the entries the import changed on that table object.
                _view.Table = _view.Table;
                // The import presenter's sender and arguments are forwarded unchanged rather than
                // rebuilt from the view's table.
                OnTable_DataChanged(sender, e);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }
        #endregion

        private void OnTable_DataChanged(object sender, TableDataChangedEventArgs e)
        {
            this.Table_DataChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Raise the Table_DataChanged event
        /// </summary>
        private void ManageTableDataChanged()
        {
            var args = new TableDataChangedEventArgs(_view.Table);
            OnTable_DataChanged(this, args);
        }
    }
}

/*
 * A WinForms user control that shows a TableModel's entries in a grid and passes the grid's add,
 * remove, selection, import and delete-all events on to its own listeners. It registers itself
 * with a presenter when constructed and unregisters when disposed. Setting Table detaches the
 * handler from the old model, applies read-only state and custom columns, binds the entries
 * through a BindingSource, and subscribes to the new model's DataChanged. A model change only sets
 * a flag. The next selection change, row add, row removal or validated cell clears that flag and
 * raises Table_DataChanged once, so several model changes between grid events produce one
 * notification.
 */
using System;
using System.Windows.Forms;

using Almevan.Shared.UI.Presentation;

using Telerik.WinControls.UI;

namespace Almevan.Shared.UI
{
	public partial class TableEntryControl : BaseControl, ITableEntryControlView
	{
		#region Fields
		// the model
		private TableEntryControlPresenter _presenter;
		private TableModel _table;
		/// <summary>
		/// Set by the model's DataChanged and cleared when Table_DataChanged is raised. It stays
		/// true until one of the four grid handlers runs.
		/// </summary>
		private bool _tableDataChanged;

		#endregion Fields

		#region Events

		/// <summary>
		/// Indicates if the content in the grid entries has been changed
		/// </summary>
		public event EventHandler<EventArgs> Table_DataChanged;

		/// <summary>
		/// Indicates a selection changed in the entries
		/// </summary>
		public event EventHandler<RowSelectionChangedEventArgs> GridEntries_SelectionChanged;
		public event EventHandler<EventArgs> GridEntries_RowAdded;
		public event EventHandler<EventArgs> GridEntries_RowRemoved;
		public event EventHandler<EventArgs> Import_Clicked;
		public event EventHandler<EventArgs> DeleteAll_Clicked;
		#endregion

		#region Constructor

		public TableEntryControl(TableEntryControlPresenter presenter)
		{
			_presenter = presenter;

			InitializeComponent();

			// InitializeComponent runs first, so the grid and its event handlers already exist
			// when the presenter receives this view.
			_presenter.RegisterView(this, Resources.Resource.ResourceManager);
		}

		#endregion
		#region Private

		/// <summary>
		/// This method is called when the content of the table datasource has changes
		/// </summary>
		private void TableModel_DataChanged(object sender, EventArgs e)
		{
			_tableDataChanged = true;
		}

		private void grdEntries_RowSelectionChanged(object sender, RowSelectionChangedEventArgs e)
		{
			// The selection event is raised before any pending data-change notification, so
			// listeners see the selection first.
			OnGridEntries_SelectionChanged(sender, e);

			if (_tableDataChanged)
			{
				_tableDataChanged = false;
				OnTable_DataChanged(sender, e);
			}
		}

		private void grdEntries_RowAdded(object sender, GridViewRowEventArgs e)
		{
			OnGridEntries_RowAdded(sender, e);

			if (_tableDataChanged)
			{
				_tableDataChanged = false;
				OnTable_DataChanged(sender, e);
			}
		}

		private void grdEntries_RowRemoved(object sender, EventArgs e)
		{
			OnGridEntries_RowRemoved(sender, e);

			if (_tableDataChanged)
			{
				_tableDataChanged = false;
				OnTable_DataChanged(sender, e);
			}
		}

		/// <summary>
		/// Cell validation raises no event of its own; it only flushes a pending data change.
		/// </summary>
		private void grdEntries_CellValidated(object sender, CellValidatedEventArgs e)
		{
			if (_tableDataChanged)
			{
				_tableDataChanged = false;
				OnTable_DataChanged(sender, e);
			}
		}

		private void grdEntries_ImportClick(object sender, EventArgs e)
		{
			OnGrdEntries_ImportClicked(sender, e);
		}

		private void grdEntries_DeleteAll_Clicked(object sender, EventArgs e)
		{
			OnDeleteAll_Clicked(sender, e);
		}

		#endregion

		#region Properties
		public TableModel Table
		{
			get { return _table; }
			// The value must not be null, because _table.TableEntries and _table.DataChanged are
			// used without a check. Assigning the same model again detaches and then reattaches
			// the handler, so it is never subscribed twice.
			set
			{
				// if previously set table is not null, remove the data changed event handler
				if (_table != null)
				{
					_table.DataChanged -= TableModel_DataChanged;
				}

				_table = value;

				ClearAllBinding();

				AddAllBinding();

				grdEntries.SetDataSourceCustomColumn();

				// Bind the datasource to the grid
				var bindingSource = new BindingSource {DataSource = _table.TableEntries};
				grdEntries.DataSource = bindingSource;

				grdEntries.UpdateAllRowCustomColumns();

				// listen to our own datachanged event here
				_table.DataChanged += TableModel_DataChanged;
			}
		}

		public TableEntryModel SelectedTableEntry
		{
			// Returns null when there is no current item or when the current item is not a
			// TableEntryModel.
			get { return grdEntries.GetCurrentDataBoundItem() as TableEntryModel; }
			set { grdEntries.SetCurrentDataboundItem(value); }
		}
		#endregion Properties

		#region Methods

		public TableImportPresenter ShowTableImport()
		{
			return NavigationManager.Instance.ShowTableImport(TopForm);
		}

		#endregion Methods

		#region Event handlers

		private void OnTable_DataChanged(object sender, EventArgs e)
		{
			if (Table_DataChanged != null)
			{
				Table_DataChanged(sender, e);
			}
		}

		private void OnGridEntries_SelectionChanged(object sender, RowSelectionChangedEventArgs e)
		{
			if (GridEntries_SelectionChanged != null)
			{
				GridEntries_SelectionChanged(sender, e);
			}
		}

		private void OnGridEntries_RowAdded(object sender, EventArgs e)
		{
			if (GridEntries_RowAdded != null)
			{
				GridEntries_RowAdded(sender, e);
			}
		}

		private void OnGridEntries_RowRemoved(object sender, EventArgs e)
		{
			if (GridEntries_RowRemoved != null)
			{
				GridEntries_RowRemoved(sender, e);
			}
		}

		private void OnGrdEntries_ImportClicked(object sender, EventArgs e)
		{
			if (Import_Clicked != null)
			{
				Import_Clicked(sender, e);
			}
		}

		protected void OnDeleteAll_Clicked(object sender, EventArgs e)
		{
			if (DeleteAll_Clicked != null)
			{
				DeleteAll_Clicked(sender, e);
			}
		}

		#endregion Event handlers

		#region Binding

		private void ClearAllBinding()
		{
		}

		/// <summary>
		/// Create all binding needed for the control since we use a presenter
		/// </summary>
		private void AddAllBinding()
		{
			// Assigns ReadOnly only when it differs from the model's IsReadOnly value.
			if (grdEntries.ReadOnly != _table.IsReadOnly)
			{
				grdEntries.ReadOnly = _table.IsReadOnly;
			}
			grdEntries.CustomColumnModel = _table;
			grdEntries.CustomColumnOffset = 2;

			grdEntries.DisplayCustomColumns();
		}


		#endregion Binding
		#region IDisposable Members

		protected override void Dispose(bool disposing)
		{
			// Any exception thrown by the cleanup below, or by base.Dispose, is caught and
			// discarded.
			try
			{
				if (disposing)
				{
					if (grdEntries != null)
					{
						grdEntries.DataSource = null;
						grdEntries.RowRemoved -= grdEntries_RowRemoved;
						grdEntries.CellValidated -= grdEntries_CellValidated;
						grdEntries.RowAdded -= grdEntries_RowAdded;
						grdEntries.RowSelectionChanged -= grdEntries_RowSelectionChanged;
						grdEntries.ImportClick -= grdEntries_ImportClick;
						grdEntries.DeleteAll_Clicked -= grdEntries_DeleteAll_Clicked;

						grdEntries.Dispose();
					}

					// Unregistering here pairs with the RegisterView call in the constructor.
					if (_presenter != null)
					{
						_presenter.UnregisterView();
					}

					if (components != null)
					{
						components.Dispose();
					}
				}
				base.Dispose(disposing);
			}
			catch
			{
			}
		}

		#endregion IDisposable Members
	}
}

/*
 * Runs a table import dialog. It wires the view's data-source selector and OK/Cancel buttons,
 * shows a sub-control for the chosen source and passes the actual import to that sub-control's
 * presenter. RegisterView must run first, because every other method uses the view it stores.
 * DisplayData sets the table and the initial source, and each change of source rebuilds the
 * sub-presenter through UpdateSettings. When OK gives a successful import, Import_Completed is
 * raised with the view's table and the dialog closes.
 */
using System;
using System.Resources;
using Almevan.Shared.Table;

namespace Almevan.Shared.UI.Presentation
{
	public class TableImportPresenter : PresenterBase
	{
		private ITableImportView _view;

		/// <summary>
		/// Resource manager.
		/// </summary>
		private ResourceManager _resourceManager;

		/// <summary>
		/// UpdateSettings replaces these presenters; View_Ok_Clicked uses the first one that is
		/// non-null.
		/// </summary>
		private TableImportExcelControlPresenter _tableImportExcelControlPresenter;
		private TableImportSQLControlPresenter _tableImportSQLControlPresenter;
		private TableImportTextControlPresenter _tableImportTextControlPresenter;

		#region Constructor & Initialization
		
		public event EventHandler<TableDataChangedEventArgs> Import_Completed;
		
		public void RegisterView(ITableImportView view, ResourceManager resourceManager)
		{
			try
			{
				base.RegisterView(view, resourceManager);
				_view = view;
				_resourceManager = resourceManager;

				_view.DataSourceType_SelectedIndexChanged += new EventHandler<EventArgs>(View_DataSourceType_SelectedIndexChanged);
				_view.Ok_Clicked += new EventHandler<EventArgs>(View_Ok_Clicked);
				_view.Cancel_Clicked += new EventHandler<EventArgs>(View_Cancel_Clicked);

				_view.InitializeDisplay();				
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}
		}
		
		public void UnregisterView()
		{
			try
			{
				if (_view != null)
				{
					// A newly built delegate can be removed here because delegates compare equal
					// by target and method, so this detaches the handlers added in RegisterView.
					_view.DataSourceType_SelectedIndexChanged -= new EventHandler<EventArgs>(View_DataSourceType_SelectedIndexChanged);
					_view.Ok_Clicked -= new EventHandler<EventArgs>(View_Ok_Clicked);
					_view.Cancel_Clicked -= new EventHandler<EventArgs>(View_Cancel_Clicked);
				}
			}
			catch
			{
			}
		}
		
		public void DisplayData(TableModel data)
		{
			try
			{
				_view.Table = data;

				if (data != null)
				{
					// The handler is detached while the selection is set, so the setter cannot
					// trigger UpdateSettings; it runs once, explicitly, below.
					_view.DataSourceType_SelectedIndexChanged -= new EventHandler<EventArgs>(View_DataSourceType_SelectedIndexChanged);

					// A table without import infos defaults to Excel.
					_view.SelectedImportTableEntryType = data.ContainsImportTableInfos ? data.ImportTableInfos.ImportType : Table.ImportTableEntryType.Excel;

					_view.DataSourceType_SelectedIndexChanged += new EventHandler<EventArgs>(View_DataSourceType_SelectedIndexChanged);
				}

				// Runs even when data is null, so a sub-control is still shown for the current
				// selection.
				UpdateSettings();
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}
		}
		#endregion

		void View_DataSourceType_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateSettings();
		}

		void View_Ok_Clicked(object sender, EventArgs e)
		{
			try
			{
				bool result = false;
										
				// Checked in the order Excel, SQL, Text, passing whether existing values are kept.
				// If none is set, result stays false.
				if (_tableImportExcelControlPresenter != null)
				{
					result = _tableImportExcelControlPresenter.Import(_view.KeepCurrentValues);
				}
				else if (_tableImportSQLControlPresenter != null)
				{
					result = _tableImportSQLControlPresenter.Import(_view.KeepCurrentValues);
				}
				else if (_tableImportTextControlPresenter != null)
				{
					result = _tableImportTextControlPresenter.Import(_view.KeepCurrentValues);
				}
				
				// A false result raises no event and leaves the dialog open.
				if (result)
				{
					OnImport_Completed(this, new TableDataChangedEventArgs(_view.Table));
					_view.CloseTableImport();
				}			
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}
		}

		void View_Cancel_Clicked(object sender, EventArgs e)
		{
			try
			{
				_view.CloseTableImport();
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}
		}

		protected void OnImport_Completed(object sender, TableDataChangedEventArgs e)
		{
			// The null check avoids invoking an event that has no subscribers, which would throw.
			if (Import_Completed != null)
				Import_Completed(sender, e);
		}

		private void UpdateSettings()
		{
			try
			{
				// Cleared so that View_Ok_Clicked does not pick an Excel or SQL presenter left
				// over from an earlier source.
				_tableImportExcelControlPresenter = null;
				_tableImportSQLControlPresenter = null;
				
				// Each case has the view show the matching control, keeps that control's presenter
				// and loads the current table into it.
				switch (_view.SelectedImportTableEntryType)
				{
					case ImportTableEntryType.Excel:
						_tableImportExcelControlPresenter = _view.ShowTableImportExcelControl();
						_tableImportExcelControlPresenter.DisplayData(_view.Table);
						break;
					case ImportTableEntryType.Data:
						_tableImportSQLControlPresenter = _view.ShowTableImportSQLControl();
						_tableImportSQLControlPresenter.DisplayData(_view.Table);
						break;
					case ImportTableEntryType.Text:
					        _tableImportTextControlPresenter = _view.ShowTableImportTextControl();
						_tableImportTextControlPresenter.DisplayData(_view.Table);
						break;

				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}
		}
	}
}

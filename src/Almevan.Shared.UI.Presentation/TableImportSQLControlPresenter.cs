/*
 * Loads a table into the view with a default SQL query, then imports query results as its entries.
 * DisplayData builds that query and sets ColumnCount, the number of columns the query must return:
 * description, value, comment and then each visible custom column. Import runs the query on a
 * named connection and turns the rows into per-column lists. It checks the column count, can merge
 * with current entries by Value, and may add new combo box possible values to settings before it
 * replaces the entries. RegisterView must run first, because both methods use the stored view and
 * resource manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Almevan.Shared.Table;
using Almevan.Shared.Util;
using System.ComponentModel;
using System.Data;

namespace Almevan.Shared.UI.Presentation
{
	public class TableImportSQLControlPresenter : PresenterBase
	{
		private ITableImportSQLControlView _view;

		/// <summary>
		/// Resource manager.
		/// </summary>
		private ResourceManager _resourceManager;

		#region Constructor & Initialization

		public void RegisterView(ITableImportSQLControlView view, ResourceManager resourceManager)
		{
			try
			{
				base.RegisterView(view, resourceManager);
				_view = view;
				_resourceManager = resourceManager;

				_view.ShowSQLQueryControl();
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}
		}

		public void UnregisterView()
		{
		}
		#endregion

		/// <summary>
		/// Builds the default column list from three label resources plus each visible custom
		/// column name. With custom columns A and B it gives "&lt;description&gt;, &lt;value&gt;,
		/// &lt;comment&gt;, A, B" and columnCount 5.
		/// </summary>
		public void DisplayData(TableModel data)
		{
			try
			{
				_view.Table = data;
				
				string lblDescription = ResourceUtil.GetResource(_resourceManager, "lblTableImportColumnMapping_Description");
				string lblValue = ResourceUtil.GetResource(_resourceManager, "lblTableImportColumnMapping_Value");
				string lblComment = ResourceUtil.GetResource(_resourceManager, "lblTableImportColumnMapping_Comment");
				
				string defaultSQLText = lblDescription + ", " + lblValue + ", " + lblComment;
				// Counts the three fixed columns; each visible custom column adds one below.
				int columnCount = 3; //lblDescription, lblValue, lblComment;
				
				foreach (CustomColumn customColumn in _view.Table.VisibleCustomColumns)
				{
					defaultSQLText += ", " + customColumn.Name;
					columnCount++;
				}
				
				TableImportSQLModel tableImportSQL = new TableImportSQLModel();
				
				// A stored connection and query are reused only when the table was last imported
				// as Data. Otherwise the last-used connection from app settings and a query built
				// from a resource format are offered.
				if (data != null && data.ContainsImportTableInfos && data.ImportTableInfos.ImportType == ImportTableEntryType.Data)
				{
					tableImportSQL.DatabaseConnectionName = data.ImportTableInfos.DatabaseConnectionName;
					tableImportSQL.SQLQuery = data.ImportTableInfos.SQLQuery;
				}
				else
				{
					tableImportSQL.DatabaseConnectionName = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.LastResultsFileDatabaseConnection);
					tableImportSQL.SQLQuery = String.Format(ResourceUtil.GetResource(_resourceManager, "lblTableImportSQLControlNewSQLQuery"), defaultSQLText);
				}

				// Import compares the query result's column count with this value, so it must
				// match the visible custom columns at import time.
				tableImportSQL.ColumnCount = columnCount;
				_view.TableImportSQL = tableImportSQL;
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}
		}

		/// <summary>
		/// Returns true only when the table entries were replaced. Missing table or input, a failed
		/// check, a user cancel, an unknown connection, an empty result or a caught exception all
		/// leave it false.
		/// </summary>
		public bool Import(bool keepCurrentValues)
		{
			bool result = false;
			
			try
			{
				if (_view.Table != null && _view.Table.TableEntries != null && _view.TableImportSQL != null)
				{
					if (String.IsNullOrEmpty(_view.TableImportSQL.DatabaseConnectionName))
					{
						string title = ResourceUtil.GetResource(_resourceManager, "ttlTableImportSQLControlNoDatabaseConnectionSelected");
						string message = ResourceUtil.GetResource(_resourceManager, "lblTableImportSQLControlNoDatabaseConnectionSelected");
								
						// ErrorType.Message is used for input problems the user can correct,
						// unlike the ErrorType.Error passed to ManageException.
						_view.ShowError(new ErrorMessage(ErrorType.Message, title, message, null));
						return result;
					}
					
					if (String.IsNullOrEmpty(_view.TableImportSQL.SQLQuery))
					{
						string title = ResourceUtil.GetResource(_resourceManager, "ttlTableImportSQLControlNoSQLQuery");
						string message = ResourceUtil.GetResource(_resourceManager, "lblTableImportSQLControlNoSQLQuery");
								
						_view.ShowError(new ErrorMessage(ErrorType.Message, title, message, null));
						return result;
					}

					string waitMessage = ResourceUtil.GetResource(_resourceManager, "msgTableImportSQLControlImporting");
					_view.ShowWaitIcon(waitMessage);

					DbConnector connector = new DbConnector();
					System.Data.Common.DbConnection connection = null;
					DataSet resultSet = null;

					// Retrieve the selected connection
					DatabaseConnection databaseConnection = ApplicationContext.Instance.CommonSettings.GetDatabaseConnectionByName(_view.TableImportSQL.DatabaseConnectionName);

					// An unknown connection name skips the import with no message; the wait icon
					// is still hidden further down.
					if (databaseConnection != null)
					{
						// Open the connection and execute the SQL query
						try
						{
							// The finally block closes the connection even when the query throws;
							// the exception then reaches the outer catch.
							connection = connector.ConnectToDatabase(databaseConnection);
							resultSet = DatabaseUtil.ExecuteSelectQueries(connection, _view.TableImportSQL.SQLQuery);
						}
						finally
						{
							if (connection != null)
							{
								connector.CloseConnection(connection);
							}
						}

						if (resultSet != null && resultSet.Tables.Count > 0)
						{
							// Only the first result table is read; any further tables from a
							// multi-statement query are ignored.
							DataTable dataTable = resultSet.Tables[0];
							int numberOfRows = dataTable.Rows.Count;
							
							// Despite its name, dataRows is column-major: dataRows[i] holds column
							// i for every row. Rows (a,1,x) and (b,2,y) become
							// [[a,b],[1,2],[x,y]].
							List<List<string>> dataRows = new List<List<string>>();

							foreach (DataRow row in dataTable.Rows)
							{
								if (row.ItemArray != null)
								{
									for (int rowItem = row.ItemArray.Length, i = 0; i < rowItem; i++)
									{
										if (dataRows.Count <= i)
										{
											dataRows.Add(new List<string>());
										}

										// Database nulls come back as DBNull, whose ToString is
										// empty, so they become empty strings here.
										dataRows[i].Add(row.ItemArray[i] != null ? row.ItemArray[i].ToString() : String.Empty);
									}
								}
							}

							// The query must select at least 3 columns : description, value and comment and the custom columns
							if (dataRows.Count < 3
							    || dataRows.Count != _view.TableImportSQL.ColumnCount)
							{
								_view.HideWaitIcon();
								string title = ResourceUtil.GetResource(_resourceManager, "ttlTableImportSQLControlInvalidNumberOfColumn");
								string message = String.Format(ResourceUtil.GetResource(_resourceManager, "lblTableImportSQLControlInvalidNumberOfColumn"), _view.TableImportSQL.ColumnCount);

								_view.ShowError(new ErrorMessage(ErrorType.Message, title, message, null));
								return result;
							}

							// Values found both in the current entries and in imported column 1
							// are listed so the current copies are dropped and the imported rows
							// win. With current A,B and import B,C the result is A plus the
							// imported B and C.
							List<string> valueToRemove = new List<string>();
							if (keepCurrentValues)
							{
								var currentValues = _view.Table.TableEntries.ToLookup(p => p.Value, p => p);
								var newValues = dataRows[1].ToLookup(p => p, p => p);

								// Select all key that exists in current values and in the import and store them in valueToRemove since they will be replaced with the imported values (import values prevails).
								foreach (var currentValue in currentValues )
								{
									if (newValues.Contains(currentValue.Key))
									{
										valueToRemove.Add(currentValue.Key);
									}
								}
							}

							List<TableEntryModel> newTableEntries = null;
							if (!keepCurrentValues)
							{
								newTableEntries = new List<TableEntryModel>();
							}
							else
							{
								// Remove all current value that exists in the import.
								newTableEntries = new List<TableEntryModel>(_view.Table.TableEntries.Where(v => !valueToRemove.Contains(v.Value)));
							}

							// Add all new possible values to the TableLibrary
							for (int i = 0; i < _view.Table.VisibleCustomColumns.Count; i++)
							{
								// Custom column i reads result column i+3, so the query must
								// return custom columns in the same order as VisibleCustomColumns.
								CustomColumn customColumn = _view.Table.VisibleCustomColumns[i];
								if (customColumn.Type == CustomColumnType.ComboBox && customColumn.PossibleValues != null)
								{
									IEnumerable<string> possibleValues = customColumn.PossibleValues.Select(p => p.Value);
									List<string> distinctValues = dataRows.Count > (i + 3) ? dataRows[i + 3].Distinct().ToList() : new List<string>();
									// After Distinct there is at most one empty string, so a
									// single Remove is enough to stop blanks being offered as
									// possible values.
									distinctValues.Remove(String.Empty);

									// For each values that are not in the existing possible ones, ask if the user wants to set them as possible values.
									List<string> newPossibleValues = distinctValues.Where(v => !possibleValues.Contains(v)).ToList();
									if (newPossibleValues.Count > 0)
									{
										_view.HideWaitIcon();
										string title = ResourceUtil.GetResource(_resourceManager, "ttlTableImportSQLControlValueNotInPossibleValues");
										string message = String.Format(ResourceUtil.GetResource(_resourceManager, "lblTableImportSQLControlValueNotInPossibleValues"), customColumn.Name);

										// Any answer other than OK stops the import with nothing
										// changed in the table. Possible values already saved for
										// earlier columns stay saved.
										if (_view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.OkCancel))
										    != System.Windows.Forms.DialogResult.OK)
										{
											// The user said no, so we interrupt the import.
											return result;
										}

										// Add the new possible values directly to the TableLibrary for it to be recorded even if the user cancel
										if (_view.Table != null && _view.Table.TableLibrary != null
										    && !string.IsNullOrEmpty(_view.Table.TableLibrary.CustomTemplateId))
										{
											// New possible values are written to common settings
											// right away, before any entries are built, so they
											// persist even if the import later fails.
											ApplicationContext.Instance.CommonSettings.AddPossibleValuesToCustomColumn(_view.Table.TableLibrary.CustomTemplateId, _view.Table.TableLibrary.CustomTemplateType,
																															TableCustomControlType.TableCustomControls.ToString(),
																															String.Empty, customColumn.Name, newPossibleValues);
										}
										
										// The wait icon hidden before the question is shown again
										// for the rest of the import.
										_view.ShowWaitIcon(waitMessage);
									}
								}
							}

							// Row count comes from the data table, and a short column falls back
							// to an empty string for the missing rows.
							for (int i = 0; i < numberOfRows; i++)
							{
								TableEntry newTableEntry = new TableEntry();
								newTableEntry.Value = dataRows[1].Count > i ? dataRows[1][i] : String.Empty;
								newTableEntry.Description = dataRows[0].Count > i ? dataRows[0][i] : String.Empty;
								newTableEntry.Comment = dataRows[2].Count > i ? dataRows[2][i] : String.Empty;

								// Add all non-empty custom column values
								for (int j = 0; j < _view.Table.VisibleCustomColumns.Count; j++)
								{
									CustomColumn customColumn = _view.Table.VisibleCustomColumns[j];
									List<string> customColumnValues = dataRows.Count > (j + 3) ? dataRows[j + 3] : new List<string>();
									string customValue = customColumnValues.Count > i ? customColumnValues[i] : null;
									// Empty custom values are skipped. If two visible custom
									// columns share a name, only the first value is kept.
									if (!String.IsNullOrEmpty(customValue) && !newTableEntry.CustomPropertyValues.ContainsKey(customColumn.Name))
									{
										newTableEntry.CustomPropertyValues.Add(customColumn.Name, customValue);
									}
								}
								
								// The new table entries are readonly only if the table is readonly
								newTableEntries.Add(new TableEntryModel(newTableEntry, _view.Table.IsReadOnly));
							}
							
							// The merged list is sorted by Value and wrapped in a new BindingList,
							// which replaces the table's entries.
							_view.Table.TableEntries = new BindingList<TableEntryModel>(newTableEntries.OrderBy(t => t.Value).ToList());
							// The connection and query are stored on the table; DisplayData reads
							// them back when ImportTableInfos reports the Data import type.
							_view.Table.ImportTableInfos = new ImportTableInfos(_view.TableImportSQL.DatabaseConnectionName, _view.TableImportSQL.SQLQuery);
							result = true;
						}
					}

					_view.HideWaitIcon();
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}
			return result;
		}
	}
}

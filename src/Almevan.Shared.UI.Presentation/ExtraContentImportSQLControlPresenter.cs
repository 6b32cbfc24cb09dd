/*
 * Imports grid rows from a SQL query into a custom value grid. DisplayData stores the grid in the
 * view and prepares the query model: the query and connection of an earlier SQL import if the grid
 * has one, otherwise the last-used connection and a template query naming the visible columns,
 * plus the visible column count. Import then checks the connection and query, runs the query,
 * pivots the first result table into per-column lists, checks the column count and combo-box
 * values, and replaces the grid entries with one entry per result row. The column count Import
 * checks against is the one DisplayData stored, so DisplayData must run first.
 */
using System;
using Almevan.Shared.Util;
using System.Data.Common;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using Almevan.Shared.Table;
using System.Linq;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// ExtraContentImportSQLControl presenter
    /// </summary>
    public class ExtraContentImportSQLControlPresenter : PresenterBase
    {
        #region Members

        private IExtraContentImportSQLControlView _view;
        private System.Resources.ResourceManager _resourceManager;

        #endregion

        #region Registration

        #region RegisterView
        /// <summary>
        /// Register the view
        /// </summary>
        /// <param name="view"></param>
        /// <param name="resourceManager"></param>
        public void RegisterView(IExtraContentImportSQLControlView view, System.Resources.ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                // Unlike the other presenters, the view is stored and the SQL control shown
                // whatever the base registration reports.
                _view = view;
                _resourceManager = resourceManager;

                _view.ShowSQLQueryControl();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }
        #endregion

        #region UnregisterView
        /// <summary>
        /// UnRegister the view
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                   
                }
            }

            catch (Exception)
            {
            }
        }
        #endregion
        
        #endregion

        #region Public methods

        #region DisplayData
        /// <summary>
        /// Display data
        /// </summary>
        /// <param name="data"></param>
        public void DisplayData(CustomControlValueGrid data)
        {
            try
            {
                _view.ValueGrid = data;
                string columnNames = string.Empty;
                int columnCount = 0;
                foreach (var column in _view.ValueGrid.VisibleCustomColumns)
                {
                    // Builds a comma-separated list: visible columns "A", "B", "C" give "A, B, C"
                    // and columnCount 3.
                    columnNames += (!String.IsNullOrEmpty(columnNames) ? ", " : string.Empty) + column.Name;
                    columnCount++;
                }
                ExtraContentImportSQLModel data2Display = new ExtraContentImportSQLModel();
                // An earlier import only prefills the form when it was of SQL type; any other case
                // falls back to defaults.
                if (data != null && data.ContainsImportExtraContentInfos && data.ImportExtraContentInfos.ImportType == ImportExtraContentEntryType.SQL)
                {
                    data2Display.DatabaseConnectionName = data.ImportExtraContentInfos.DatabaseConnectionName;
                    data2Display.SQLQuery = data.ImportExtraContentInfos.SQLQuery;
                }
                else
                {
                    data2Display.DatabaseConnectionName = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.ExtraContentSQLLastDatabaseConnection);
                    // The resource text is used as a format string with the column list as its
                    // first argument.
                    data2Display.SQLQuery = string.Format(Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "lblExtraContentImportSQLControlNewSQLQuery"), columnNames);
                }
                // Stored for Import, which requires the query to return exactly this many columns.
                data2Display.ColumnCount = columnCount;
                _view.ExtraContentImportSQL = data2Display;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }
        #endregion

        #region Import
        /// <summary>
        /// Import data
        /// </summary>
        public bool Import()
        {
            // Stays false on every path except a completed import, including validation failures
            // and a connection name not found.
            bool success = false;

            try
            {
                // Without a grid, entries or query model, nothing happens and false is returned
                // without any message.
                if (_view.ValueGrid != null && _view.ValueGrid.Entries != null && _view.ExtraContentImportSQL != null)
                {
                    if (string.IsNullOrEmpty(_view.ExtraContentImportSQL.DatabaseConnectionName))
                    {
                        string ttl = Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "ttlExtraContentImportSQLControlNoDatabaseConnectionSelected");
                        string msg = Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "lblExtraContentImportSQLControlNoDatabaseConnectionSelected");
                        _view.ShowError(new ErrorMessage(ErrorType.Warning, ttl, msg));
                        return success;
                    }
                    if(string.IsNullOrEmpty(_view.ExtraContentImportSQL.SQLQuery))
                    {
                        string ttl = Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "ttlExtraContentImportSQLControlNoSQLQuery");
                        string msg = Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "lblExtraContentImportSQLControlNoSQLQuery");
                        _view.ShowError(new ErrorMessage(ErrorType.Warning, ttl, msg));
                        return success;
                    }

                    string msgWait = ResourceUtil.GetResource(_resourceManager, "msgExtraContentImportSQLControlImporting");
                    // The wait icon shown here is hidden on every exit after this point: before
                    // each warning, at the end, and in the catch.
                    _view.ShowWaitIcon(msgWait);

                    DbConnector dbConnector = new DbConnector();

                    DbConnection dbConnection = null;
                    DataSet exportedSqlResult = null;
                    DatabaseConnection databaseConnection = ApplicationContext.Instance.CommonSettings.GetDatabaseConnectionByName(_view.ExtraContentImportSQL.DatabaseConnectionName);
                    if(databaseConnection != null)
                    {
                        // The inner finally closes the connection even when the query throws; the
                        // exception then reaches the outer catch.
                        try
                        {
                            dbConnection = dbConnector.ConnectToDatabase(databaseConnection);
                            exportedSqlResult = DatabaseUtil.ExecuteSelectQueries(dbConnection, _view.ExtraContentImportSQL.SQLQuery);
                        }
                        finally
                        {
                            if(dbConnection != null)
                            {
                                dbConnector.CloseConnection(dbConnection);
                            }
                        }

                        // Only the first result table is used; a null result or no tables yields
                        // false without a message.
                        if (exportedSqlResult != null && exportedSqlResult.Tables.Count > 0)
                        {
                            DataTable dataTable = exportedSqlResult.Tables[0];
                            int rowCount = dataTable.Rows.Count;
                            List<List<string>> valueByColumns = new List<List<string>>();
                            // Pivots rows into columns: rows ("1","x") and ("2","y") give
                            // valueByColumns [["1","2"],["x","y"]]. A null cell becomes an empty
                            // string, and a DBNull cell's ToString also gives an empty string.
                            foreach (DataRow dataRow in dataTable.Rows)
                            {
                                if (dataRow.ItemArray != null)
                                {
                                    for(int iCol = 0, colCount = dataRow.ItemArray.Length; iCol < colCount; iCol++)
                                    {
                                        if(valueByColumns.Count <=  iCol)
                                        {
                                            valueByColumns.Add(new List<string>());
                                        }
                                        valueByColumns[iCol].Add((dataRow.ItemArray[iCol] != null ? dataRow.ItemArray[iCol].ToString() : string.Empty));
                                    }
                                }
                            }

                            // Worked example: a query returning 2 columns for a grid with 3
                            // visible columns shows a warning formatted with 3 and returns false.
                            if (valueByColumns.Count != _view.ExtraContentImportSQL.ColumnCount)
                            {
                                _view.HideWaitIcon();
                                string ttl = ResourceUtil.GetResource(_resourceManager, "ttlExtraContentImportSQLControlInvalidNumberOfColumn");
                                string msg = String.Format(ResourceUtil.GetResource(_resourceManager, "lblExtraContentImportSQLControlInvalidNumberOfColumn"), _view.ExtraContentImportSQL.ColumnCount);
                                _view.ShowError(new ErrorMessage(ErrorType.Warning, ttl, msg));
                                return success;
                            }

                            // check that value in column have possible value
                            for (int iColVGrid = 0; iColVGrid < _view.ValueGrid.VisibleCustomColumns.Count; iColVGrid++)
                            {
                                CustomColumn customColumn = _view.ValueGrid.VisibleCustomColumns[iColVGrid];
                                if (customColumn.Type == CustomColumnType.ComboBox && customColumn.PossibleValues != null)
                                {
                                    var customColumnCustomPossibleValues = customColumn.PossibleValues.Select(p => p.Value);

                                    // Distinct values are taken and the empty string removed, so
                                    // blank cells never count as unknown values.
                                    List<string> valuesInColumn = valueByColumns.Count > iColVGrid ? valueByColumns[iColVGrid].Distinct().ToList() : new List<string>();

                                    valuesInColumn.Remove(string.Empty);

                                    List<String> valuesNotInPossibleValues = valuesInColumn.Where(v => !customColumnCustomPossibleValues.Contains(v)).ToList();
                                    if (valuesNotInPossibleValues.Count > 0)
                                    {
                                        _view.HideWaitIcon();
                                        string ttl = ResourceUtil.GetResource(_resourceManager, "ttlExtraContentImportSQLControlValueNotInPossibleValues");
                                        string msg = String.Format(ResourceUtil.GetResource(_resourceManager, "lblExtraContentImportSQLControlValueNotInPossibleValues"), customColumn.Name);
                                        // Any answer other than OK stops the import; OK accepts
                                        // the unknown values.
                                        if (_view.ShowQuestion(new QuestionMessage(ttl, msg, MessageBoxButton.OKCancel)) != DialogResult.OK)
                                        {
                                            return success;
                                        }
                                        // The unknown values are added to the column's possible
                                        // values only when the grid has a table library with a
                                        // template id; otherwise the import still goes on.
                                        if (_view.ValueGrid != null && _view.ValueGrid.TableLibrary != null && !String.IsNullOrEmpty(_view.ValueGrid.TableLibrary.CustomTemplateId))
                                        {
                                            ApplicationContext.Instance.CommonSettings.AddPossibleValuesToCustomColumn(_view.ValueGrid.TableLibrary.CustomTemplateId, _view.ValueGrid.TableLibrary.CustomTemplateType, TableCustomControlType.TableCustomControls.ToString(), string.Empty, customColumn.Name, valuesNotInPossibleValues);
                                        }
                                        _view.ShowWaitIcon(msgWait);
                                    }
                                }
                            }

                            List<CustomControlValueGridEntry> newItems = new List<CustomControlValueGridEntry>();
                            // One entry is created per result row, even when every value in it is
                            // empty.
                            for (int iRow = 0; iRow < rowCount; iRow++)
                            {
                                CustomControlValueGridEntry item = new CustomControlValueGridEntry();

                                for (int iCol = 0; iCol < _view.ValueGrid.VisibleCustomColumns.Count; iCol++)
                                {
                                    CustomColumn customColumn = _view.ValueGrid.VisibleCustomColumns[iCol];
                                    List<string> valueInColumn = valueByColumns.Count > iCol ? valueByColumns[iCol] : new List<string>();
                                    string valueInRow = valueInColumn.Count > iRow ? valueInColumn[iRow] : null;
                                    // Empty values are left out of the entry, and if two visible
                                    // columns share a name only the first value is kept.
                                    if (!string.IsNullOrEmpty(valueInRow) && !item.CustomPropertyValues.ContainsKey(customColumn.Name))
                                    {
                                        item.CustomPropertyValues.Add(customColumn.Name, valueInRow);
                                    }
                                }
                                newItems.Add(item);
                            }

                            // Existing entries are replaced wholesale, not merged.
                            _view.ValueGrid.Entries.ResetList(newItems);
                            // Recording the connection and query lets a later DisplayData prefill
                            // the form with this import.
                            _view.ValueGrid.ImportExtraContentInfos = new ImportExtraContentInfos(_view.ExtraContentImportSQL.DatabaseConnectionName, _view.ExtraContentImportSQL.SQLQuery);

                            success = true;
                        }
                    }
                    _view.HideWaitIcon();
                }
            }
            catch (Exception ex)
            {
                if (_view != null)
                {
                    _view.HideWaitIcon();
                }
                ManageException(ErrorType.Error, ex);
            }

            return success;
        }
        #endregion
        #endregion
    }
}

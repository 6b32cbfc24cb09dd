/*
 * Imports table entries from an Excel workbook. Changing the source path, whether typed or chosen
 * through Browse, loads the workbook into _excelFile and gives the view each worksheet's column
 * headers and row range. DisplayData builds the column mapping with one entry each for
 * description, value, comment and every visible custom column, and restores the previous Excel
 * file and mapping when the table recorded one. Import reads each mapped column from the loaded
 * workbook, builds entries row by row, replaces the table's entry list and stores the mapping for
 * the next time. Because Import depends on _excelFile, a file must be loaded before Import is
 * called.
 */
#pragma warning disable IDE0007
#pragma warning disable CS1591
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Almevan.Shared.Table;
using Almevan.Shared.Util;
using static Almevan.Shared.Util.ResourceUtil;

namespace Almevan.Shared.UI.Presentation
{
    public class TableImportExcelControlPresenter : PresenterBase
    {
        private ITableImportExcelControlView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// Holds the workbook loaded for the current source path. It is reset to null whenever the
        /// path changes, and it stays null when the path is empty or the file doesn't exist.
        /// </summary>
        private ExcelFileValues _excelFile;

        public void RegisterView(ITableImportExcelControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                _view = view;
                _resourceManager = resourceManager;

                _view.TableImportExcelColumnMapping_DataChanged += this.View_TableImportExcelColumnMapping_DataChanged;
                _view.TableImportExcelColumMapping_Entry_DataChanged += this.View_TableImportExcelColumMapping_Entry_DataChanged;
                _view.TableImportExcelColumnMapping_SelectedIndexChanged += this.View_TableImportExcelColumnMapping_SelectedIndexChanged;
                _view.PathSource_Changed += this.View_PathSource_Changed;
                _view.Browse_Clicked += this.View_Browse_Clicked;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.TableImportExcelColumnMapping_DataChanged -= this.View_TableImportExcelColumnMapping_DataChanged;
                    _view.TableImportExcelColumMapping_Entry_DataChanged -= this.View_TableImportExcelColumMapping_Entry_DataChanged;
                    _view.TableImportExcelColumnMapping_SelectedIndexChanged -= this.View_TableImportExcelColumnMapping_SelectedIndexChanged;
                    _view.PathSource_Changed -= this.View_PathSource_Changed;
                    _view.Browse_Clicked -= this.View_Browse_Clicked;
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
                var descriptionText = ResourceUtil.GetResource(_resourceManager, "lblTableImportColumnMapping_Description");
                var valueText = ResourceUtil.GetResource(_resourceManager, "lblTableImportColumnMapping_Value");
                var commentText = ResourceUtil.GetResource(_resourceManager, "lblTableImportColumnMapping_Comment");
                var columnMapping = new TableImportExcelColumnMappingModel();
                // The first argument is the key Import uses to find each column. The built-in
                // columns are keyed by their localized labels, so Import must look them up with
                // the same resource strings.
                columnMapping.Entries.Add(new TableImportExcelColumnMappingEntryModel(descriptionText, descriptionText, string.Empty, 1));
                columnMapping.Entries.Add(new TableImportExcelColumnMappingEntryModel(valueText, valueText, string.Empty, 1));
                columnMapping.Entries.Add(new TableImportExcelColumnMappingEntryModel(commentText, commentText, string.Empty, 1));
                if (data != null)
                {
                    // Custom columns are keyed by their Name, which matches the lookups Import
                    // does for visible custom columns.
                    foreach (var customColumn in data.VisibleCustomColumns)
                    {
                        columnMapping.Entries.Add(new TableImportExcelColumnMappingEntryModel(customColumn.Name, customColumn.DisplayName, string.Empty, 1));
                    }

                    // Stored import settings are restored only for an earlier Excel import whose
                    // source file can be made available locally. Otherwise the mapping keeps its
                    // defaults.
                    if (data.ContainsImportTableInfos && data.ImportTableInfos.ImportType == ImportTableEntryType.Excel)
                    {
                        if (LoadSourceFile(data.ImportTableInfos.SourceFile))
                        {
                            _view.SourceFile = data.ImportTableInfos.SourceFile;
                            _view.PathSource = data.ImportTableInfos.SourceFile.LocalFullName;
                            columnMapping.SetImportTableInfosExcelColumns(data.ImportTableInfos.ExcelColumns);
                        }
                    }
                }
                _view.TableImportExcelColumnMapping = columnMapping;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        public bool Import(bool keepCurrentValues)
        {
            var result = false;
            try
            {
                // If the table, its entries, the mapping or the mapping's entries are missing,
                // Import returns false without any message.
                if (_view.Table != null && _view.Table.TableEntries != null && _view.TableImportExcelColumnMapping != null && _view.TableImportExcelColumnMapping.Entries != null)
                {
                    // _excelFile is null when no path was entered or when the path pointed to a
                    // file that doesn't exist.
                    if (_excelFile == null)
                    {
                        var titleError = ResourceUtil.GetResource(_resourceManager, "ttlTableImportExcelControlNoFileSelected");
                        var textError = ResourceUtil.GetResource(_resourceManager, "lblTableImportExcelControlNoFileSelected");
                        _view.ShowError(new ErrorMessage(ErrorType.User, titleError, textError, null));
                        return result;
                    }

                    if (_excelFile.Worksheets == null || _excelFile.Worksheets.Count == 0)
                    {
                        var titleError = ResourceUtil.GetResource(_resourceManager, "ttlTableImportExcelControlFileNotExcelOrEmpty");
                        var textError = ResourceUtil.GetResource(_resourceManager, "lblTableImportExcelControlFileNotExcelOrEmpty");
                        _view.ShowError(new ErrorMessage(ErrorType.User, titleError, textError, null));
                        return result;
                    }
                    var waitText = ResourceUtil.GetResource(_resourceManager, "msgTableImportExcelControlImporting");
                    _view.ShowWaitIcon(waitText);
                    var columns = new Dictionary<string, List<string>>();
                    var valueToRemove = new List<string>();
                    var maxLines = 0;
                    var descriptionText = ResourceUtil.GetResource(_resourceManager, "lblTableImportColumnMapping_Description");
                    var valueText = ResourceUtil.GetResource(_resourceManager, "lblTableImportColumnMapping_Value");
                    var commentText = ResourceUtil.GetResource(_resourceManager, "lblTableImportColumnMapping_Comment");
                    foreach (var columnMapping in _view.TableImportExcelColumnMapping.Entries)
                    {
                        // Each mapping names a worksheet, and the first worksheet with that name
                        // is used.
                        var worksheet = _excelFile.Worksheets.Where(w => w.Name == columnMapping.Worksheet).FirstOrDefault();
                        // A mapping is skipped when its worksheet isn't found, when a column with
                        // the same name was already read (the first mapping wins), or when the
                        // column lies past the worksheet's values. For example, with Left 3 and
                        // ColumnIndex 5 the offset is 2, so Values needs at least three items.
                        if (worksheet != null && !columns.ContainsKey(columnMapping.ColumnName) && worksheet.Values.Count > (columnMapping.ColumnIndex - worksheet.Left))
                        {
                            var columnValues = worksheet.GetValues(columnMapping.ColumnIndex, columnMapping.StartRowIndex, columnMapping.EndRowIndex);

                            // maxLines tracks the longest column read and sets how many entries
                            // are built. Shorter columns are padded later with empty text.
                            maxLines = columnValues.Count > maxLines ? columnValues.Count : maxLines;
                            columns.Add(columnMapping.ColumnName, columnValues);
                            // When keeping current values, existing entries whose Value also
                            // appears in the imported value column are marked for removal, so the
                            // imported row replaces them. For example, existing A and B with
                            // imported B and C mark B, which leaves A plus the imported B and C.
                            if (keepCurrentValues && columnMapping.ColumnName == valueText)
                            {
                                var toRemove = _view.Table.TableEntries.ToLookup(p => p.Value, p => p) as Lookup<string, TableEntryModel>; ;
                                var toInsert = columnValues.ToLookup(p => p, p => p) as Lookup<string, string>;
                                foreach (var entry in toRemove)
                                {
                                    if (toInsert.Contains(entry.Key))
                                    {
                                        valueToRemove.Add(entry.Key);
                                    }
                                }
                            }
                        }
                    }
                    List<TableEntryModel> data = null;
                    // Without keepCurrentValues the new list starts empty, so the imported rows
                    // replace every existing entry.
                    if (!keepCurrentValues)
                    {
                        data = new List<TableEntryModel>();
                    }
                    else
                    {
                        data = new List<TableEntryModel>(_view.Table.TableEntries.Where(v => !valueToRemove.Contains(v.Value)));
                    }

                    for (var i = 0; i < _view.Table.VisibleCustomColumns.Count; i++)
                    {
                        var customColumn = _view.Table.VisibleCustomColumns[i];
                        // Imported values for a combo-box column are checked against its possible
                        // values, comparing distinct values and ignoring empty cells. With
                        // possible values Low and High and imported Low, Mid and empty, only Mid
                        // is missing.
                        if (customColumn.Type == CustomColumnType.ComboBox && customColumn.PossibleValues != null)
                        {
                            var possibleValues = customColumn.PossibleValues.Select(p => p.Value);
                            var columnsValue = columns.ContainsKey(customColumn.Name) ? columns[customColumn.Name].Distinct().ToList() : new List<string>();
                            columnsValue.Remove(string.Empty);
                            var missingValues = columnsValue.Where(v => !possibleValues.Contains(v)).ToList();
                            if (missingValues.Count > 0)
                            {
                                // The wait icon is hidden while the question is shown and restored
                                // afterwards. Cancel returns false before the table is changed.
                                _view.HideWaitIcon();
                                var textCustomColumnPossibleValues = ResourceUtil.GetResource(_resourceManager, "ttlTableImportExcelControlValueNotInPossibleValues");
                                var textValueNotInPossibleValues = string.Format(ResourceUtil.GetResource(_resourceManager, "lblTableImportExcelControlValueNotInPossibleValues"), customColumn.Name);
                                if (_view.ShowQuestion(new QuestionMessage(textCustomColumnPossibleValues, textValueNotInPossibleValues, MessageBoxButton.OKCancel)) != DialogResult.OK)
                                    return result;
                                else
                                {
                                    // On OK the missing values are added to the column's possible
                                    // values in the common settings, but only when the table's
                                    // library has a custom template id. Otherwise the import
                                    // continues without registering them.
                                    if (_view.Table != null && _view.Table.TableLibrary != null && !string.IsNullOrEmpty(_view.Table.TableLibrary.CustomTemplateId))
                                        ApplicationContext.Instance.CommonSettings.AddPossibleValuesToCustomColumn(_view.Table.TableLibrary.CustomTemplateId, _view.Table.TableLibrary.CustomTemplateType, TableCustomControlType.TableCustomControls.ToString(), string.Empty, customColumn.Name, missingValues);
                                }
                                _view.ShowWaitIcon(waitText);
                            }
                        }
                    }
                    // Built-in columns with no mapped data become empty lists, so their fields are
                    // filled with empty text.
                    var valueColumn = columns.ContainsKey(valueText) ? columns[valueText] : new List<string>();
                    var value1Column = columns.ContainsKey(descriptionText) ? columns[descriptionText] : new List<string>();
                    var value2Column = columns.ContainsKey(commentText) ? columns[commentText] : new List<string>();
                    for (int i = 0; i < maxLines; i++)
                    {
                        TableEntry entry = new TableEntry();
                        entry.Value = valueColumn.Count > i ? valueColumn[i] : string.Empty;
                        entry.Description = value1Column.Count > i ? value1Column[i] : string.Empty;
                        entry.Comment = value2Column.Count > i ? value2Column[i] : string.Empty;
                        foreach (var customColumn in _view.Table.VisibleCustomColumns)
                        {
                            var columnValue = columns.ContainsKey(customColumn.Name) ? columns[customColumn.Name] : new List<string>();
                            // A custom value is stored only when it is non-empty, and only once
                            // per column name for each entry.
                            var value = columnValue.Count > i ? columnValue[i] : null;
                            if (!string.IsNullOrEmpty(value) && !entry.CustomPropertyValues.ContainsKey(customColumn.Name))
                                entry.CustomPropertyValues.Add(customColumn.Name, value);
                        }
                        // Each row index from 0 to maxLines - 1 yields one entry, even if every
                        // mapped cell on that row is empty.
                        data.Add(new TableEntryModel(entry, _view.Table.IsReadOnly));
                    }
                    // The entry list is replaced with a new BindingList sorted by Value, which
                    // puts kept and imported entries together in one order.
                    _view.Table.TableEntries = new BindingList<TableEntryModel>(data.OrderBy(t => t.Value).ToList());

                    // Recording the source file and column mapping lets DisplayData restore this
                    // configuration the next time the import view opens.
                    _view.Table.ImportTableInfos = new ImportTableInfos(_view.SourceFile, _view.TableImportExcelColumnMapping.GetImportTableInfosExcelColumns());

                    result = true;
                    _view.HideWaitIcon();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
            return result;
        }

        #region Events Handling
        private void View_TableImportExcelColumnMapping_DataChanged(object sender, EventArgs e)
        {
        }

        private void View_TableImportExcelColumMapping_Entry_DataChanged(object sender, DataChangedEventArgs e)
        {
        }

        private void View_TableImportExcelColumnMapping_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void View_PathSource_Changed(object sender, EventArgs e)
        {
            try
            {
                _excelFile = null;
                // _excelFile is cleared first, so an empty or missing path leaves no workbook and
                // Import then reports that no file is selected.
                if (!string.IsNullOrEmpty(_view.PathSource) && File.Exists(FileUtil.GetRealPath(_view.PathSource, true)))
                {
                    var waitText = ResourceUtil.GetResource(_resourceManager, "lblTableImportExcelControlLoadingFile");
                    _view.ShowWaitIcon(waitText);
                    _excelFile = ExcelUtil.GetExcelFile(_view.PathSource);
                    if (_excelFile.Worksheets != null)
                    {
                        var result = new Dictionary<string, ExcelColumnAndRow>();
                        foreach (var worksheet in _excelFile.Worksheets)
                        {
                            var headerColumns = new List<KeyValuePair<string, int>>();
                            // For each worksheet, every column index from Left to Right gets a
                            // header named by StringUtil.GetBase26, paired with the index itself.
                            // A worksheet with Left greater than Right gets no headers but still
                            // records its Top and Bottom rows.
                            if (worksheet.Left <= worksheet.Right)
                            {
                                for (var i = worksheet.Left; i <= worksheet.Right; i++)
                                {
                                    headerColumns.Add(new KeyValuePair<string, int>(StringUtil.GetBase26(i), i));
                                }
                            }
                                  result.Add(worksheet.Name, new ExcelColumnAndRow(headerColumns, worksheet.Top, worksheet.Bottom));
                        }
                        // The view receives a map from each worksheet name to its headers and row
                        // range.
                        _view.ExcelTemplate = result;
                    }
                    _view.HideWaitIcon();
                }
            }
            catch (PackageException pEx)
            {
                // A PackageException is shown as a user error with its own message after the wait
                // icon is hidden. Other exceptions go to the system error handling.
                _view.HideWaitIcon();
                var title = ResourceUtil.GetResource(_resourceManager, "ttlTableImportExcelControlview_PathSource_ChangedError");
                _view.ShowError(new ErrorMessage(ErrorType.User, title, pEx.Message, null));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        private void View_Browse_Clicked(object sender, EventArgs e)
        {
            try
            {
                var filter = ResourceUtil.GetResource(_resourceManager, "fltOpenExcelFileDialog");
                var title = ResourceUtil.GetResource(_resourceManager, "ttlOpenExcelFileDialog");
                var filterIndex = ResourceUtil.GetResource(_resourceManager, "ffrOpenExcelFileDialog");
                var path = _view.ShowOpenDialog(title, filter, filterIndex, OpenDialogType.Open);
                // A null result or an empty local name means the dialog gave no file, and the
                // current source is kept.
                if (path != null && !string.IsNullOrEmpty(path.LocalFullName))
                {
                    // The source entry is stored along with the local path, and Import records
                    // this entry in ImportTableInfos.
                    _view.SourceFile = path.OpenEntry;
                    _view.PathSource = path.LocalFullName;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }
        #endregion

        /// <summary>
        /// Returns true only when the file exists locally after the optional library download. A
        /// failed download is ignored and simply yields false if no local copy exists, and the
        /// loading icon is hidden in every case.
        /// </summary>
        private bool LoadSourceFile(OpenSaveEntry sourceFile)
        {
            if (sourceFile != null)
            {
                if (sourceFile.UseLibrary)
                {
                    try
                    {
                        _view.ShowLoadingIcon();
                        LibraryUtil.DownloadLibraryDocument(sourceFile);
                    }
                    catch
                    {
                        // ignored
                    }
                    finally
                    {
                        _view.HideLoadingIcon();
                    }
                }
                if (sourceFile.LocalExists)
                    return true;
            }
            return false;
        }


    }
}

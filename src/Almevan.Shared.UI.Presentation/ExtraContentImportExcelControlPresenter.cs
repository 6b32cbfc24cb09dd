/*
 * Imports rows from an Excel workbook into a custom value grid, with the view holding the grid,
 * the column mapping and the chosen path. RegisterView stores the view and subscribes to its
 * events. DisplayData builds a mapping entry for each visible grid column and restores an earlier
 * Excel import's file and column settings when that file can be loaded locally. A path change
 * loads the workbook into _excelFile and publishes each worksheet's columns and row bounds to the
 * view. Import reads the mapped ranges from that same _excelFile, so a path must have been loaded
 * first.
 */
using Almevan.Shared.Util;
using Almevan.Shared.Table;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

namespace Almevan.Shared.UI.Presentation
{
    public class ExtraContentImportExcelControlPresenter : PresenterBase
    {
        #region Fields
        /// <summary>
        /// Set by RegisterView; every other method dereferences it without a null check, so
        /// RegisterView must run first.
        /// </summary>
        private IExtraContentImportExcelControlView _view = null;
        private ResourceManager _resourceManager = null;

        /// <summary>
        /// Workbook loaded by the path-change handler and read by Import; it is reset to null at
        /// the start of each path change, so a missing file or a failed load leaves Import seeing
        /// no file.
        /// </summary>
        private ExcelFileValues _excelFile = null;
        #endregion

        #region Public Methods
        public void RegisterView(IExtraContentImportExcelControlView view, ResourceManager resourceManager)
        {
            try
            {
                // The base registration runs before the fields are stored and the handlers are
                // attached.
                base.RegisterView(view, resourceManager);

                this._view = view;
                this._resourceManager = resourceManager;

                // Each handler attached here is detached in UnregisterView, and both lists must
                // stay in step.
                _view.ExtraContentImportExcelColumnMapping_DataChanged += View_ExtraContentImportExcelColumnMapping_DataChanged;
                _view.ExtraContentImportExcelColumMapping_Entry_DataChanged += View_ExtraContentImportExcelColumMapping_Entry_DataChanged;
                _view.ExtraContentImportExcelColumnMapping_SelectedIndexChanged += View_ExtraContentImportExcelColumnMapping_SelectedIndexChanged;
                _view.PathSource_Changed += View_PathSource_Changed;
                _view.Browse_Clicked += View_Browse_Clicked;
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Application, ex);
            }
        }

        public void UnregisterView()
        {
            try
            {
                // Unregistering before any registration does nothing, and any exception while
                // detaching is swallowed.
                if (_view != null)
                {
                    _view.ExtraContentImportExcelColumnMapping_DataChanged -= View_ExtraContentImportExcelColumnMapping_DataChanged;
                    _view.ExtraContentImportExcelColumMapping_Entry_DataChanged -= View_ExtraContentImportExcelColumMapping_Entry_DataChanged;
                    _view.ExtraContentImportExcelColumnMapping_SelectedIndexChanged -= View_ExtraContentImportExcelColumnMapping_SelectedIndexChanged;
                    _view.PathSource_Changed -= View_PathSource_Changed;
                    _view.Browse_Clicked -= View_Browse_Clicked;
                }
            }
            catch { }
        }

        public void DisplayData(CustomControlValueGrid data)
        {
            try
            {
                // The grid is handed to the view before the mapping is built, because Import later
                // reads both back from the view.
                _view.ValueGrid = data;

                ExtraContentImportExcelColumnMappingModel extraContentImportExcelColumnMapping = new ExtraContentImportExcelColumnMappingModel();
                if (data != null)
                {
                    // Each entry starts with an empty worksheet name, so it matches no worksheet
                    // in Import until the user picks one or saved settings overwrite it.
                    foreach (CustomColumn column in data.VisibleCustomColumns)
                    {
                        extraContentImportExcelColumnMapping.Entries.Add(new ExtraContentImportExcelColumnMappingEntryModel(column.Name, column.DisplayName, string.Empty, 1));
                    }

                    // The conditions short-circuit, so LoadSourceFile, which may download a
                    // library document, runs only for an earlier Excel import. If loading fails,
                    // the path is not restored and the default mapping stays.
                    if (data.ContainsImportExtraContentInfos && data.ImportExtraContentInfos.ImportType == ImportExtraContentEntryType.Excel && LoadSourceFile(data.ImportExtraContentInfos.SourceFile))
                    {
                        _view.SourceFile = data.ImportExtraContentInfos.SourceFile;
                        _view.PathSource = data.ImportExtraContentInfos.SourceFile.LocalFullName;

                        // Saved column settings are applied onto the fresh entries built above.
                        extraContentImportExcelColumnMapping.SetImportExtraContentInfosExcelColumns(data.ImportExtraContentInfos.ExcelColumns);
                    }
                }
                // The mapping is assigned whenever no exception occurs, so a null grid still gets
                // an empty mapping.
                _view.ExtraContentImportExcelColumnMapping = extraContentImportExcelColumnMapping;
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Application, ex);
            }
        }

        public bool Import()
        {
            bool importCompleted = false;

            try
            {
                // If the grid, its entries or the mapping are missing, the method returns false
                // without any message.
                if (_view.ValueGrid != null && _view.ValueGrid.Entries != null && _view.ExtraContentImportExcelColumnMapping != null && _view.ExtraContentImportExcelColumnMapping.Entries != null)
                {
                    // Both warnings return before the wait icon is shown, so neither needs to hide
                    // it.
                    if (_excelFile == null)
                    {
                        // Excel file not chosen
                        string messageTitle = ResourceUtil.GetResource(_resourceManager, "ttlExtraContentImportExcelControlNoFileSelected");
                        string messageText = ResourceUtil.GetResource(_resourceManager, "lblExtraContentImportExcelControlNoFileSelected");
                        _view.ShowError(new ErrorMessage(ErrorType.Warning, messageTitle, messageText, null));
                        return importCompleted;
                    }
                    else if (_excelFile.Worksheets == null || _excelFile.Worksheets.Count == 0)
                    {
                        // Excel file not valid
                        string messageTitle = ResourceUtil.GetResource(_resourceManager, "ttlExtraContentImportExcelControlFileNotExcelOrEmpty");
                        string messageText = ResourceUtil.GetResource(_resourceManager, "lblExtraContentImportExcelControlFileNotExcelOrEmpty");
                        _view.ShowError(new ErrorMessage(ErrorType.Warning, messageTitle, messageText, null));
                        return importCompleted;
                    }

                    string importingMessage = ResourceUtil.GetResource(_resourceManager, "msgExtraContentImportExcelControlImporting");
                    _view.ShowWaitIcon(importingMessage);

                    // Build a dictionary where the key is the custom column name in the grid and the value is a list of strings containing the cell values for the corresponding column index in Excel
                    Dictionary<string, List<string>> columnNameValuesDictionary = new Dictionary<string, List<string>>();
                    // Holds the length of the longest mapped column. For example, columns yielding
                    // 10 and 7 values give 10 rows, and the shorter column leaves its last three
                    // cells empty.
                    int totalRowsInImportData = 0;
                    foreach (ExtraContentImportExcelColumnMappingEntryModel columnMapping in _view.ExtraContentImportExcelColumnMapping.Entries)
                    {
                        // The first worksheet whose name matches is used, and an entry naming no
                        // existing worksheet is skipped.
                        var worksheet = _excelFile.Worksheets.Where(w => w.Name == columnMapping.Worksheet).FirstOrDefault();
                        // Only the first mapping for a grid column name is kept. The column's
                        // offset from worksheet.Left must fall within Values: with Left 2 and
                        // ColumnIndex 5 the offset is 3, which needs at least 4 values.
                        if (worksheet != null && !columnNameValuesDictionary.ContainsKey(columnMapping.ColumnName) && worksheet.Values.Count > (columnMapping.ColumnIndex - worksheet.Left))
                        {
                            List<string> columnValues = worksheet.GetValues(columnMapping.ColumnIndex, columnMapping.StartRowIndex, columnMapping.EndRowIndex);

                            totalRowsInImportData = columnValues.Count > totalRowsInImportData ? columnValues.Count : totalRowsInImportData;

                            columnNameValuesDictionary.Add(columnMapping.ColumnName, columnValues);
                        }
                    }

                    List<CustomControlValueGridEntry> dataEntries = new List<CustomControlValueGridEntry>();

                    // for each column in the grid visible columns (not visible hidden) that is a list type
                    // if the values used in the col are not present in possible values, throw a question to the user too add them
                    for (int ctrlValueGridCustomColIndex = 0; ctrlValueGridCustomColIndex < _view.ValueGrid.VisibleCustomColumns.Count; ctrlValueGridCustomColIndex++)
                    {
                        var customColumn = _view.ValueGrid.VisibleCustomColumns[ctrlValueGridCustomColIndex];
                        if (customColumn.Type == CustomColumnType.ComboBox && customColumn.PossibleValues != null)
                        {
                            // The comparison is by exact string against each possible value's
                            // Value.
                            var possibleValues = customColumn.PossibleValues.Select(p => p.Value);
                            // Duplicates are removed before the empty string, so one Remove call
                            // drops every blank cell and blank cells never trigger the question.
                            var fileValues = columnNameValuesDictionary.ContainsKey(customColumn.Name) ? columnNameValuesDictionary[customColumn.Name].Distinct().ToList() : new List<string>();
                            fileValues.Remove(string.Empty);
                            var valuesNotPresentInList = fileValues.Where(v => !possibleValues.Contains(v)).ToList();
                            // The wait icon is hidden while the question is open and shown again
                            // after OK. Cancel returns false and leaves the grid entries
                            // unchanged, but values already added for earlier columns stay added.
                            if (valuesNotPresentInList.Count > 0)
                            {
                                _view.HideWaitIcon();
                                string messageTitle = ResourceUtil.GetResource(_resourceManager, "ttlExtraContentImportExcelControlValueNotInPossibleValues");
                                string messageText = string.Format(ResourceUtil.GetResource(_resourceManager, "lblExtraContentImportExcelControlValueNotInPossibleValues"), customColumn.Name);

                                if (_view.ShowQuestion(new QuestionMessage(messageTitle, messageText, MessageBoxButton.OkCancel)) != DialogResult.OK)
                                {
                                    return importCompleted;
                                }
                                else
                                {
                                    // The missing values are stored only when the grid's library
                                    // has a custom template id. Otherwise the import goes on after
                                    // OK without storing them.
                                    if (_view.ValueGrid != null && _view.ValueGrid.TableLibrary != null && !string.IsNullOrEmpty(_view.ValueGrid.TableLibrary.CustomTemplateId))
                                    {
                                        ApplicationContext.Instance.CommonSettings.AddPossibleValuesToCustomColumn(
                                            _view.ValueGrid.TableLibrary.CustomTemplateId,
                                            _view.ValueGrid.TableLibrary.CustomTemplateType,
                                            TableCustomControlType.TableCustomControls.ToString(),
                                            string.Empty,
                                             customColumn.Name,
                                           valuesNotPresentInList);
                                    }
                                    _view.ShowWaitIcon(importingMessage);
                                }
                            }
                        }
                    }

                    // Create entries in the grid for each value in the column values dictionary
                    for (int i = 0; i < totalRowsInImportData; i++)
                    {
                        // One entry is built per row index, up to the longest column, even if
                        // every cell in that row is empty.
                        CustomControlValueGridEntry dataEntry = new CustomControlValueGridEntry();
                        foreach (CustomColumn column in _view.ValueGrid.VisibleCustomColumns)
                        {
                            var columnValues = columnNameValuesDictionary.ContainsKey(column.Name) ? columnNameValuesDictionary[column.Name] : new List<string>();
                            // A column shorter than the current row, or not mapped at all, yields
                            // null here.
                            string value = columnValues.Count > i ? columnValues[i] : null;
                            // Empty cells are not stored, and the key check stops a repeated
                            // visible column name from throwing on Add.
                            if (!string.IsNullOrEmpty(value) && !dataEntry.CustomPropertyValues.ContainsKey(column.Name))
                            {
                                dataEntry.CustomPropertyValues.Add(column.Name, value);
                            }
                        }
                        dataEntries.Add(dataEntry);
                    }

                    // The imported rows replace all existing entries rather than being appended.
                    _view.ValueGrid.Entries.ResetList(dataEntries);
                    // Records the source file and the mapping's column settings, which DisplayData
                    // reads back to restore this import.
                    _view.ValueGrid.ImportExtraContentInfos = new ImportExtraContentInfos(_view.SourceFile, _view.ExtraContentImportExcelColumnMapping.GetImportExtraContentInfosExcelColumns());

                    importCompleted = true;
                    // The wait icon is hidden here only on success.
                    _view.HideWaitIcon();
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Application, ex);
            }

            return importCompleted;
        }
        #endregion

        #region Events
        private void View_ExtraContentImportExcelColumnMapping_DataChanged(object sender, EventArgs e)
        {

        }

        private void View_ExtraContentImportExcelColumMapping_Entry_DataChanged(object sender, DataChangedEventArgs e)
        {

        }

        private void View_ExtraContentImportExcelColumnMapping_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void View_PathSource_Changed(object sender, EventArgs e)
        {
            try
            {
                // Cleared first so that a blank path, a missing file or a load exception leaves no
                // stale workbook behind.
                _excelFile = null;

                // Existence is checked on the path returned by FileUtil.GetRealPath, while the
                // load below uses PathSource as entered.
                if (!string.IsNullOrEmpty(_view.PathSource) && System.IO.File.Exists(FileUtil.GetRealPath(_view.PathSource, true)))
                {
                    string loadingExcelFileMessage = ResourceUtil.GetResource(_resourceManager, "lblExtraContentImportExcelControlLoadingFile");
                    _view.ShowWaitIcon(loadingExcelFileMessage);

                    _excelFile = ExcelUtil.GetExcelFile(_view.PathSource);
                    if (_excelFile.Worksheets != null)
                    {
                        var excelTemplate = new Dictionary<string, ExcelColumnAndRow>();
                        foreach (ExcelWorksheet worksheet in _excelFile.Worksheets)
                        {
                            var excelColumns = new List<KeyValuePair<string, int>>();
                            // Lists each column index from Left to Right inclusive, labelled by
                            // StringUtil.GetBase26. For example, Left 1 and Right 3 give three
                            // entries, and a sheet with Left greater than Right gets an empty
                            // list.
                            if (worksheet.Left <= worksheet.Right)
                            {
                                for (int i = worksheet.Left; i <= worksheet.Right; i++)
                                {
                                    excelColumns.Add(new KeyValuePair<string, int>(StringUtil.GetBase26(i), i));
                                }
                            }

                            // Dictionary.Add throws on a repeated worksheet name, and the general
                            // catch below handles that.
                            excelTemplate.Add(worksheet.Name, new ExcelColumnAndRow(excelColumns, worksheet.Top, worksheet.Bottom));
                        }
                        _view.ExcelTemplate = excelTemplate;
                    }

                    // This line is reached only when loading succeeds, so the PackageException
                    // branch hides the icon itself.
                    _view.HideWaitIcon();
                }
            }
            catch (PackageException ex)
            {
                // A package error is shown to the user as a warning carrying the exception's own
                // message, not routed to ManageException.
                _view.HideWaitIcon();
                string messageTitle = ResourceUtil.GetResource(_resourceManager, "ttlExtraContentImportExcelControlview_PathSource_ChangedError");
                _view.ShowError(new ErrorMessage(ErrorType.Warning, messageTitle, ex.Message, null));
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Application, ex);
            }
        }

        private void View_Browse_Clicked(object sender, EventArgs e)
        {
            try
            {
                string openExcelFileDialogFilter = ResourceUtil.GetResource(this._resourceManager, "fltOpenExcelFileDialog");
                string openExcelFileDialogTitle = ResourceUtil.GetResource(this._resourceManager, "ttlOpenExcelFileDialog");
                string openExcelFileDialogFilterFilterIndex = ResourceUtil.GetResource(this._resourceManager, "ffrOpenExcelFileDialog");
                // All three dialog settings, including the filter index, come from resources as
                // strings.
                OpenDialogResult result = _view.ShowOpenDialog(openExcelFileDialogTitle, openExcelFileDialogFilter, openExcelFileDialogFilterFilterIndex, OpenDialogType.File);
                // A cancelled dialog or an empty local name leaves the view's file and path
                // untouched.
                if (result != null && !string.IsNullOrEmpty(result.LocalFullName))
                {
                    // SourceFile is set before PathSource, so the library entry is in place when
                    // the path changes.
                    _view.SourceFile = result.OpenEntry;
                    _view.PathSource = result.LocalFullName;
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// If this file uses a library, retrieve it from the library.
        /// If this file has a local full path, use that one.
        /// </summary>
        private bool LoadSourceFile(OpenSaveEntry sourceFile)
        {
            // A null entry returns false.
            if (sourceFile != null)
            {
                if (sourceFile.UseLibrary)
                {
                    // Download failures are swallowed, the loading icon is always hidden, and the
                    // result depends only on LocalExists afterward.
                    try
                    {
                        _view.ShowLoadingIcon();
                        LibraryUtil.DownloadLibraryDocument(sourceFile);
                    }
                    catch { }
                    finally
                    {
                        _view.HideLoadingIcon();
                    }
                }
                // A file that exists locally counts as loaded, whether or not a download ran or
                // succeeded.
                if (sourceFile.LocalExists)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}

using System;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using Almevan.ServerAdapter;
using Almevan.Shared.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Presenter which manage the Message generator settings for Excel file.
    /// </summary>
    public class GeneratorSettingsExcelFileControlPresenter : PresenterBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public GeneratorSettingsExcelFileControlPresenter() : base() { }
        #endregion Constructor

        #region Fields

        private IGeneratorSettingsExcelFileControlView _view;
        // Resource
        private ResourceManager _resourceManager;

        // Excel file values cache to improve performances
        private ExcelFileValues _excelFileValues;
        #endregion Fields

        #region Events
        public event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;
        public event EventHandler<EventArgs> RefreshPreview_Needed;
        #endregion Events

        #region Public Methods        
        /// <summary>
        /// Registers the view.
        /// </summary>
        /// <param name="view">View to register to the presenter.</param>
        /// <param name="resourceManager">The resource manager.</param>
        public void RegisterView(IGeneratorSettingsExcelFileControlView view, System.Resources.ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                // Do not bind view events if view is not registered
                if (this.IsViewRegistered)
                {
                    // Set the references
                    _view = view;
                    _resourceManager = resourceManager;

                    // Set the events        
                    _view.GeneratorSettings_PropertyChanged += View_GeneratorSettings_PropertyChanged;
                    _view.Browse_Clicked += View_Browse_Clicked;
                    _view.ResetSequence_Clicked += View_ResetSequence_Clicked;
                    _view.Refresh_Clicked += View_Refresh_Clicked;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Unregisters the view.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.GeneratorSettings_PropertyChanged -= View_GeneratorSettings_PropertyChanged;
                    _view.Browse_Clicked -= View_Browse_Clicked;
                    _view.ResetSequence_Clicked -= View_ResetSequence_Clicked;
                    _view.Refresh_Clicked -= View_Refresh_Clicked;
                }
            }
            catch { }
        }

        /// <summary>
        /// Displays the data.
        /// </summary>
        /// <param name="data">The data.</param>
        public void DisplayData(BaseGeneratorSettingsExcelModel data)
        {
            try
            {
                _view.GeneratorSettings = data;
                GetLibraryFile(false, false);
                LoadExcelFile(false);
                UpdateColumnList();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Refreshes the display.
        /// </summary>     
        public void RefreshDisplay()
        {
            try
            {
                _view.ResetBinding();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Gets the loaded Excel file values.
        /// </summary>
        /// <returns>The Excel file values.</returns>
        public ExcelFileValues GetLoadedExcelFileValues()
        {
            return _excelFileValues;
        }

        /// <summary>
        /// Reuses the Excel file values.
        /// </summary>
        /// <param name="excelFileValues">The Excel file values to load.</param>
        public void ReuseExcelFileValues(ExcelFileValues excelFileValues)
        {
            _excelFileValues = excelFileValues;
        }
        #endregion Public Methods
        #region Protected Methods

        /// <summary>
        /// Raises the <see cref="E:GeneratorSettings_PropertyChanged" /> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        protected void OnGeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (GeneratorSettings_PropertyChanged != null)
                GeneratorSettings_PropertyChanged(sender, e);
        }

        /// <summary>
        /// Raises the <see cref="E:RefreshPreview_Needed" /> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void OnRefreshPreview_Needed(object sender, EventArgs e)
        {
            if (RefreshPreview_Needed != null)
                RefreshPreview_Needed(sender, e);
        }
        #endregion Protected Methods

        #region Private Methods

        #region Event handlers

        /// <summary>
        /// Handles the GeneratorSettings_PropertyChanged event of the View control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void View_GeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Reload the dependent data
                if (e.PropertyName == "LibraryFilePath")
                {
                    GetLibraryFile(true, true);
                }
                else if (e.PropertyName == "FilePath")
                {
                    LoadExcelFile(true);
                }
                else if (e.PropertyName == "WorksheetName")
                {
                    UpdateColumnList();
                }

                if (e.PropertyName != "DisplayFilePath"
                    && e.PropertyName != "IsRandomVisible"
                    && e.PropertyName != "UseLimitation")
                {
                    OnGeneratorSettings_PropertyChanged(sender, e);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Handles the Browse_Clicked event of the View control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void View_Browse_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Show the open dialog
                string title = ResourceUtil.GetResource(_resourceManager, "ttlOpenExcelFileDialog");
                OpenDialogResult result = _view.ShowOpenDialog(title, DocumentPackageType.Excel, OpenDialogType.LibraryAndLocalFile);

                // Set the model
                if (result != null && !String.IsNullOrEmpty(result.LocalFullName) && _view.GeneratorSettings != null)
                {
                    _view.GeneratorSettings.SetFilePath(result.LocalFullName, result.LibraryFullName);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Handles the ResetSequence_Clicked event of the View control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void View_ResetSequence_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_view.GeneratorSettings is GeneratorSettingsExcelFileModel)
                    ((GeneratorSettingsExcelFileModel)_view.GeneratorSettings).SequenceValue = null;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Handles the Refresh_Clicked event of the View control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void View_Refresh_Clicked(object sender, EventArgs e)
        {
            try
            {
                GetLibraryFile(true, false);
                LoadExcelFile(true);
                OnRefreshPreview_Needed(sender, e);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Gets the library file.
        /// </summary>
        private void GetLibraryFile(bool force, bool displayError)
        {
            if (_view.GeneratorSettings != null && !String.IsNullOrEmpty(_view.GeneratorSettings.LibraryFilePath))
            {
                if (force || _excelFileValues == null || _excelFileValues.LibraryFilePath != _view.GeneratorSettings.LibraryFilePath)
                {
                    // Retrieve the path from the database
                    string excelFileLibraryPath = _view.GeneratorSettings.GetInstantiatedPath(_view.GeneratorSettings.LibraryFilePath);

                    // Export the document to a local folder
                    _view.ShowLoadingIcon();
                    OpenSaveEntry entry = DocumentLibraryUtilProvider.ExportDocumentToLocalFolder(excelFileLibraryPath, LibraryUtil.TempPath);
                    _view.HideLoadingIcon();

                    // Verify if file has been correctly downloaded
                    if (displayError && (entry == null || !entry.LocalExists))
                    {
                        string errorTitle = ResourceUtil.GetResource(_resourceManager, "ttlGeneratorSettingsExcelFileControlCannotGetLibraryFile");
                        string errorMessage = String.Format(ResourceUtil.GetResource(_resourceManager, "lblGeneratorSettingsExcelFileControlCannotGetLibraryFile"), _view.GeneratorSettings.LibraryFilePath);
                        _view.ShowError(new ErrorMessage(ErrorType.Warning, errorTitle, errorMessage, null));
                    }

                    if (entry != null)
                    {
                        // Set the LocalFileFullPath
                        _view.GeneratorSettings.FilePath = entry.LocalFullName;
                    }
                }

                // Restore the local file when reusing excel values
                if (_excelFileValues != null && _excelFileValues.LibraryFilePath == _view.GeneratorSettings.LibraryFilePath
                    && _excelFileValues.FilePath != _view.GeneratorSettings.FilePath)
                {
                    _view.GeneratorSettings_PropertyChanged -= View_GeneratorSettings_PropertyChanged;
                    _view.GeneratorSettings.FilePath = _excelFileValues.FilePath;
                    _view.GeneratorSettings_PropertyChanged += View_GeneratorSettings_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Loads the excel file.
        /// </summary>
        /// <param name="force">if set to <c>true</c> [force].</param>
        /// <returns>Always <c>false</c>.</returns>
        private bool LoadExcelFile(bool force)
        {
            try
            {
                if (_view.GeneratorSettings != null && !String.IsNullOrEmpty(_view.GeneratorSettings.FilePath))
                {
                    // Load the file
                    if (force || _excelFileValues == null || _excelFileValues.FilePath != _view.GeneratorSettings.FilePath)
                    {
                        // Retrieve the real path
                        string realPath = _view.GeneratorSettings.GetInstantiatedPath(_view.GeneratorSettings.FilePath);

                        ExcelFileValues.ResetLoadedEntries(new string[] { realPath });
                        _excelFileValues = null;
                        System.IO.FileInfo fileInfo = null;
                        fileInfo = new System.IO.FileInfo(FileUtil.GetRealPath(realPath, true));

                        // Verify if file exists
                        if (!fileInfo.Exists)
                        {
                            string errorTitle = ResourceUtil.GetResource(_resourceManager, "ttlGeneratorSettingsExcelFileFileNotExists");
                            string errorMessage = String.Format(ResourceUtil.GetResource(_resourceManager, "lblGeneratorSettingsExcelFileFileNotExists"), fileInfo.Name);
                            _view.ShowWarning(new WarningMessage(errorTitle, errorMessage));
                            return false;
                        }
                        else
                        {
                            _view.ShowLoadingIcon();
                            try
                            {
                                _excelFileValues = ExcelFileValues.GetOrLoadFile(realPath);
                                _excelFileValues.LibraryFilePath = _view.GeneratorSettings.LibraryFilePath; //Could be null
                            }
                            catch (PackageException pkgException)
                            {
                                _view.HideLoadingIcon();
                                switch (pkgException.Type)
                                {
                                    case PackageExceptionType.FilePathNull:
                                    case PackageExceptionType.GetDocumentFromDatabaseFailed:
                                        _view.GeneratorSettings.SetFilePath(String.Empty, String.Empty);
                                        string errorTitle = ResourceUtil.GetResource(_resourceManager, "ttlGeneratorSettingsExcelFileControlCannotLoadFile");
                                        _view.ShowError(new ErrorMessage(ErrorType.Warning, errorTitle, pkgException.Message, null));
                                        break;
                                    default:
                                        throw;
                                }
                            }
                            _view.HideLoadingIcon();
                        }
                    }

                    // Update the worksheet
                    if (_excelFileValues != null && _excelFileValues.Worksheets != null)
                    {
                        _view.UpdateWorksheetList(_excelFileValues.Worksheets.Select(p => p.Name).ToList());

                        // Autoselect the first worksheet when a new file is loaded
                        if (String.IsNullOrEmpty(_view.GeneratorSettings.WorksheetName) && _excelFileValues.Worksheets.Count > 0)
                            _view.GeneratorSettings.WorksheetName = _excelFileValues.Worksheets[0].Name;
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }

            return false;
        }

        /// <summary>
        /// Updates the column list.
        /// </summary>
        private void UpdateColumnList()
        {
            try
            {
                if (_excelFileValues != null && _excelFileValues.Worksheets != null && _view.GeneratorSettings != null)
                {
                    // Update the column Ids
                    var columnLst = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, int>>();

                    // Retrieve the columns in the file
                    if (!String.IsNullOrEmpty(_view.GeneratorSettings.WorksheetName))
                    {
                        ExcelWorksheet workSheetEntry = _excelFileValues.Worksheets.FirstOrDefault(entry => entry.Name == _view.GeneratorSettings.WorksheetName);
                        if (workSheetEntry != null && workSheetEntry.Left <= workSheetEntry.Right)
                        {
                            for (int i = workSheetEntry.Left; i <= workSheetEntry.Right; i++)
                            {
                                columnLst.Add(new System.Collections.Generic.KeyValuePair<string, int>(StringUtil.GetBase26(i), i));
                            }

                            // Adjust column index (when user picks a new worksheet, column index values could be out of range)
                            if (_view.GeneratorSettings is GeneratorSettingsExcelFileModel)
                            {
                                GeneratorSettingsExcelFileModel generatorSettingsExcelFileModel = (GeneratorSettingsExcelFileModel)_view.GeneratorSettings;
                                if ((generatorSettingsExcelFileModel.ColumnId <= 0 && workSheetEntry.Left > 0)
                                    || generatorSettingsExcelFileModel.ColumnId > workSheetEntry.Right)
                                {
                                    generatorSettingsExcelFileModel.ColumnId = workSheetEntry.Left;
                                }
                            }
                            else if (_view.GeneratorSettings is GeneratorSettingsMappingFileModel)
                            {
                                GeneratorSettingsMappingFileModel generatorSettingsMappingFileModel = (GeneratorSettingsMappingFileModel)_view.GeneratorSettings;
                                if ((generatorSettingsMappingFileModel.ColumnIdKey <= 0 || generatorSettingsMappingFileModel.ColumnIdValue <= 0) && workSheetEntry.Left > 0
                                    || (generatorSettingsMappingFileModel.ColumnIdKey < workSheetEntry.Left || generatorSettingsMappingFileModel.ColumnIdValue < workSheetEntry.Left
                                    || generatorSettingsMappingFileModel.ColumnIdKey > workSheetEntry.Right || generatorSettingsMappingFileModel.ColumnIdValue > workSheetEntry.Right))
                                {
                                    generatorSettingsMappingFileModel.ColumnIdKey = workSheetEntry.Left;
                                    generatorSettingsMappingFileModel.ColumnIdValue = workSheetEntry.Left + 1;
                                }
                            }
                        }
                    }

                    _view.UpdateColumnIdLists(columnLst);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }
        #endregion Private Methods
        #endregion Event handlers
    }
}

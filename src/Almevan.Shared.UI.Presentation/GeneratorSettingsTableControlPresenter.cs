/*
 * Connects a generator settings view to a table library file. It takes the settings' library path,
 * exports that document to a local temp folder, loads a table library from the local copy and
 * shows its tables, sorted by name, in the view. DisplayData, a LibraryFilePath change and Refresh
 * all run GetLibraryFile and then LoadTableLibrary. The loaded library is cached in
 * _tableLibraryValues, and its paths are compared with the view's paths so that a reload happens
 * only when forced or when the paths differ. RegisterView must succeed before any other call,
 * because _view is used without a null check. Accepted view changes are re-raised through
 * GeneratorSettings_PropertyChanged, and refreshes are announced through RefreshPreview_Needed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Almevan.Server.Interface;
using Almevan.ServerAdapter;
using Almevan.Shared.Table;
using Almevan.Shared.Util;
using Crypto = System.Security.Cryptography;

namespace Almevan.Shared.UI.Presentation
{
  /// <summary>
  /// Presenter for generator settings table control.
  /// </summary>
  public class GeneratorSettingsTableControlPresenter : PresenterBase
  {
    #region Attributes

    /// <summary>
    /// Assigned only when the base class accepts the view, so it stays null after a failed
    /// registration.
    /// </summary>
    private IGeneratorSettingsTableControlView _view;
    private ResourceManager _resourceManager;
    /// <summary>
    /// The last loaded library, or null after a failed or missing load. Its FilePath and
    /// LibraryFilePath decide whether the loaders skip reloading.
    /// </summary>
    private TableLibraryValues _tableLibraryValues;

    #endregion

    #region Events

    /// <summary>
    /// Carries the view's property changes, except display-only ones, plus a "TableId" change
    /// raised after the table editor saves edits.
    /// </summary>
    public event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;

    /// <summary>
    /// Raised after a refresh has reloaded the library, so listeners can rebuild their preview.
    /// </summary>
    public event EventHandler<EventArgs> RefreshPreview_Needed;


    #endregion

    #region Register/Unregister

    public void RegisterView(IGeneratorSettingsTableControlView view, ResourceManager resourceManager)
    {
      try
      {
        base.RegisterView(view, resourceManager);

        // Handlers are attached only when the base class accepted the view.
        if (IsViewRegistered)
        {
          _view = view;
          _resourceManager = resourceManager;

          _view.EditTable_Clicked += new EventHandler<EventArgs>(View_EditTable_Clicked);
          _view.GeneratorSettings_PropertyChanged += new EventHandler<PropertyChangedEventArgs>(View_GeneratorSettings_PropertyChanged);
          _view.ResetSequence_Clicked += new EventHandler<EventArgs>(View_ResetSequence_Clicked);
          _view.Browse_Clicked += new EventHandler<EventArgs>(View_Browse_Clicked);
          _view.Refresh_Clicked += new EventHandler<EventArgs>(View_Refresh_Clicked);
        }
      }
      catch (Exception ex)
      {
        ManageException(ErrorType.Application, ex);
      }
    }

    /// <summary>
    /// Removing a freshly built delegate detaches the original handler, because delegates compare
    /// equal by target and method. Removing a handler that is not attached does nothing, and _view
    /// is kept.
    /// </summary>
    public void UnregisterView()
    {
      try
      {
        if (_view != null)
        {
          _view.EditTable_Clicked -= new EventHandler<EventArgs>(View_EditTable_Clicked);
          _view.GeneratorSettings_PropertyChanged -= new EventHandler<PropertyChangedEventArgs>(View_GeneratorSettings_PropertyChanged);
          _view.ResetSequence_Clicked -= new EventHandler<EventArgs>(View_ResetSequence_Clicked);
          _view.Browse_Clicked -= new EventHandler<EventArgs>(View_Browse_Clicked);
          _view.Refresh_Clicked -= new EventHandler<EventArgs>(View_Refresh_Clicked);
        }
      }
      catch
      {
        //Do nothing 
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Displays the data.
    /// </summary>
    /// <param name="data">The data.</param>
    public void DisplayData(GeneratorSettingsTableModel data)
    {
      try
      {
        // The settings must be in place first, because both loaders read _view.GeneratorSettings.
        _view.GeneratorSettings = data;

        // Neither call is forced and no error is shown, so an already cached library with matching
        // paths, such as one passed to ReuseTableLibraryValues, is used again without a reload.
        GetLibraryFile(false, false);
        LoadTableLibrary(false);
      }
      catch (Exception ex)
      {
        ManageException(ErrorType.Application, ex);
      }
    }
    /// <summary>
    /// Refreshs the display.
    /// </summary>
    public void RefreshDisplay()
    {
      try
      {
        _view.ResetBinding();
      }
      catch (Exception ex)
      {
        ManageException(ErrorType.Application, ex);
      }
    }

    /// <summary>
    /// Together with ReuseTableLibraryValues, lets a loaded library be passed to another presenter
    /// so that matching paths skip the export and the load.
    /// </summary>
    public TableLibraryValues GetLoadedTableLibraryValues()
    {
      return _tableLibraryValues;
    }

    public void ReuseTableLibraryValues(TableLibraryValues tableLibraryValues)
    {
      _tableLibraryValues = tableLibraryValues;
    }

    #endregion

    #region Event Handlers

    private void View_EditTable_Clicked(object sender, EventArgs e)
    {
      try
      {
        // Does nothing until a library has loaded successfully.
        if (_tableLibraryValues != null && _tableLibraryValues.TableLibrary != null)
        {
          //Launch table editor
          string message = ResourceUtil.GetResource(_resourceManager, "msgLoadingTableLibrary");
          // The editor opens read-only when either the settings or the table library is read-only,
          // and it starts on the table selected in the view.
          _view.ShowWaitIcon(message);

          //Initialize data
          TableEditorModel data = new TableEditorModel(new TableLibrary(_tableLibraryValues.TableLibrary), _view.GeneratorSettings.LibraryDocument, false, _view.GeneratorSettings.IsReadOnly || _view.GeneratorSettings.TableLibraryIsReadOnly)
          {
            CurrentTableMetadata = _view.SelectedTable
          };

          //Show table editor screen and register to DataChanged event
          TableEditorPresenter presenter = _view.ShowTableEditor();
          // Subscribed before DisplayData, so any change the editor reports reaches this
          // presenter.
          presenter.TableEditor_DataChanged += new EventHandler<TableEditorDataChangedEventArgs>(TableEditorPresenter_TableEditor_DataChanged);

          _view.HideWaitIcon();

          //Display data
          presenter.DisplayData(data);
        }
      }
      catch (Exception ex)
      {
        ManageException(ErrorType.Application, ex);
      }
    }

    private void View_GeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      try
      {
        // A new library path forces a fresh export and shows a warning if the file can't be
        // obtained. A new local path forces a fresh load.
        if (e.PropertyName == "LibraryFilePath")
        {
          //Library file has been set, get its local path
          GetLibraryFile(true, true);
        }
        else if (e.PropertyName == "FilePath")
        {
          //Table file has been set (from library file), load it
          LoadTableLibrary(true);
        }

        //Note: "DisplayFilePath" is only used by GeneratorSourceControl's BindData
        //      "IsEditTableEnabled" is only used for the Edit table button enabled property
        //      "UseLimitation" is used for output control to activate/desactivate limitation
        //      that implies headers look up.
        if (e.PropertyName != "DisplayFilePath" && e.PropertyName != "IsEditTableEnabled" && e.PropertyName != "UseLimitation")
        {
          // Changes that only affect display or the button state stop here, and every other change
          // goes to subscribers.
          OnGeneratorSettings_PropertyChanged(sender, e);
        }
      }
      catch (Exception ex)
      {
        ManageException(ErrorType.Application, ex);
      }
    }

    private void View_ResetSequence_Clicked(object sender, EventArgs e)
    {
      try
      {
        if (_view.GeneratorSettings != null)
        {
          // Clearing the value resets the sequence for the settings.
          _view.GeneratorSettings.SequenceValue = null;
        }
      }
      catch (Exception ex)
      {
        ManageException(ErrorType.Application, ex);
      }
    }

    private void View_Browse_Clicked(object sender, EventArgs e)
    {
      try
      {
        // This resource is passed as the dialog's file filter.
        string fileFilter = ResourceUtil.GetResource(_resourceManager, "ttlGeneratorSettingsTableControl_BrowseTableLibrary");

        OpenDialogResult result = _view.ShowOpenDialog(fileFilter, DocumentPackageType.Generic, OpenDialogType.Local);

        if (result != null && result.OpenEntry != null)
        {
          // Runs only when the user picked an entry. It sets both the local path and the library
          // path, which can start the property-change flow above.
          _view.GeneratorSettings.SetFilePath(result.LocalFullName, result.LibraryFullName);
        }
      }
      catch (Exception ex)
      {
        ManageException(ErrorType.Application, ex);
      }
    }

    private void View_Refresh_Clicked(object sender, EventArgs e)
    {
      try
      {
        // Both steps are forced, so the library is exported and read again even when the cached
        // paths match. No error popup is shown for the export.
        GetLibraryFile(true, false);
        LoadTableLibrary(true);

        OnRefreshPreview_Needed(sender, e);
      }
      catch (Exception ex)
      {
        ManageException(ErrorType.Application, ex);
      }
    }

    private void TableEditorPresenter_TableEditor_DataChanged(object sender, TableEditorDataChangedEventArgs e)
    {
      try
      {
        //Table library modified in editor, update the loaded entries
        if (e != null && e.TableEditorData != null && _tableLibraryValues != null && _tableLibraryValues.TableLibrary != null)
        {
          // The entries are replaced in place by clearing and merging. The cached object that may
          // be shared through GetLoadedTableLibraryValues therefore sees the edits.
          if (e.TableEditorData.TableLibrary != null && e.TableEditorData.TableLibrary.TableEntries != null)
          {
            //Replace the entries with the edited ones
            _tableLibraryValues.TableLibrary.TableEntries.Clear();
            _tableLibraryValues.TableLibrary.TableEntries.MergeWith(e.TableEditorData.TableLibrary.TableEntries);
          }

          // The paths are unchanged, so this skips the reload and only pushes the re-sorted table
          // list to the view.
          LoadTableLibrary(false);
          // Listeners are told that the table selection may have changed after the edit.
          OnGeneratorSettings_PropertyChanged(_view.GeneratorSettings, new PropertyChangedEventArgs("TableId"));
        }
      }
      catch (Exception ex)
      {
        ManageException(ErrorType.Application, ex);
      }
    }

    #endregion

    #region GeneratorSettings Events Invocation

    protected void OnGeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Raises the event only when there are subscribers.
      if (GeneratorSettings_PropertyChanged != null)
      {
        GeneratorSettings_PropertyChanged(sender, e);
      }
    }

    protected void OnRefreshPreview_Needed(object sender, EventArgs e)
    {
      if (RefreshPreview_Needed != null)
      {
        RefreshPreview_Needed(sender, e);
      }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Gets the library file.
    /// </summary>
    /// <param name="force">if set to <c>true</c> [force].</param>
    private void GetLibraryFile(bool force, bool displayError)
    {
      // Nothing happens while the settings or their library path are missing.
      if (_view.GeneratorSettings != null && !string.IsNullOrEmpty(_view.GeneratorSettings.LibraryFilePath))
      {
        // The document is exported again only when forced, when nothing is cached, or when the
        // cached library path differs from the view's.
        if (force || _tableLibraryValues == null || _tableLibraryValues.LibraryFilePath != _view.GeneratorSettings.LibraryFilePath)
        {
          string fullPath = _view.GeneratorSettings.GetInstantiatedPath(_view.GeneratorSettings.LibraryFilePath);

          _view.ShowLoadingIcon();
          // The library document is copied into the shared temp folder, and the returned entry
          // gives its local name.
          OpenSaveEntry openSaveEntry = DocumentLibraryUtilProvider.ExportDocumentToLocalFolder(fullPath, Almevan.Shared.Util.LibraryUtil.TempPath);
          _view.HideLoadingIcon();

          //if none exists, show error to user
          if (displayError)
          {
            // The warning appears only when displayError is true and the export returned nothing
            // or the local file does not exist.
            if (openSaveEntry == null || openSaveEntry.LocalExists == false)
            {
              string title = ResourceUtil.GetResource(_resourceManager, "ttlGeneratorSettingsExcelFileControlCannotGetLibraryFile");
              string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblGeneratorSettingsExcelFileControlCannotGetLibraryFile"), _view.GeneratorSettings.LibraryFilePath);
              _view.ShowError(new ErrorMessage(ErrorType.Warning, title, message, null));
            }
          }

          // The local path is set whenever an entry comes back, even if its file is reported
          // missing.
          if (openSaveEntry != null)
          {
            //Set the local file path on the view (which will raised the PropertyChanged event)
            _view.GeneratorSettings.FilePath = openSaveEntry.LocalFullName;
          }
        }

        //Make sure that there is no synchronisation problem between file path of view and file path of TableLibraryValues
        if (_tableLibraryValues != null && _tableLibraryValues.LibraryFilePath == _view.GeneratorSettings.LibraryFilePath && _tableLibraryValues.FilePath != _view.GeneratorSettings.FilePath)
        {
          // If the cache matches this library but points at a different local file, the view is
          // reset to the cached file. The handler is detached meanwhile so the assignment does not
          // trigger a forced reload. For example, a cached path A and a fresh export B leave the
          // view on A.
          _view.GeneratorSettings_PropertyChanged -= new EventHandler<PropertyChangedEventArgs>(View_GeneratorSettings_PropertyChanged);
          _view.GeneratorSettings.FilePath = _tableLibraryValues.FilePath;
          _view.GeneratorSettings_PropertyChanged += new EventHandler<PropertyChangedEventArgs>(View_GeneratorSettings_PropertyChanged);
        }
      }
    }
    /// <summary>
    /// Loads the table library.
    /// </summary>
    /// <param name="force">if set to <c>true</c> [force].</param>
    private bool LoadTableLibrary(bool force)
    {
      try
      {
        // A local file path is needed before anything can load.
        if (_view.GeneratorSettings != null && !string.IsNullOrEmpty(_view.GeneratorSettings.FilePath))
        {
          // This follows the same caching rule as GetLibraryFile, applied to the local file path.
          if (force || _tableLibraryValues == null || _tableLibraryValues.FilePath != _view.GeneratorSettings.FilePath)
          {
            string fullPath = _view.GeneratorSettings.GetInstantiatedPath(_view.GeneratorSettings.FilePath);

            // Before the reload, ExcelFileValues is asked to reset its loaded entries for this
            // path.
            ExcelFileValues.ResetLoadedEntries(new string[] { fullPath });

            // The cache is cleared first, so a missing or unreadable file leaves it null, which
            // disables editing and skips the list update.
            _tableLibraryValues = null;

            FileInfo fileInfo = new FileInfo(FileUtil.GetRealPath(fullPath, true));
            // A missing file only produces a warning, and the method returns at once with the
            // cache still null.
            if(!fileInfo.Exists)
            {              
              string title = ResourceUtil.GetResource(_resourceManager, "ttlGeneratorSettingsTableFileNotExists");
              string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblGeneratorSettingsTableFileNotExists"), fileInfo.Name);
              _view.ShowWarning(new WarningMessage(title, message));
              return false;
            }

            _view.ShowLoadingIcon();
            try
            {
              // The library path is stamped on the result so that later GetLibraryFile comparisons
              // treat this library as current.
              _tableLibraryValues = TableLibraryValues.GetOrLoadTableLibrary(fullPath);
              _tableLibraryValues.LibraryFilePath = _view.GeneratorSettings.LibraryFilePath;
            }
            catch(Exception exc)
            {
              _view.HideLoadingIcon();
              // After a load failure, both paths in the settings are cleared and the exception
              // message is shown as a warning.
              _view.GeneratorSettings.SetFilePath(string.Empty, string.Empty);
              string title = ResourceUtil.GetResource(_resourceManager, "ttlGeneratorSettingsTableCannotLoadFile");
              _view.ShowError(new ErrorMessage(ErrorType.Warning, title, exc.Message, null));
            }
            _view.HideLoadingIcon();
          }

          if (_tableLibraryValues != null && _tableLibraryValues.TableLibrary != null && _tableLibraryValues.TableLibrary.TableEntries != null)
          {
            // The tables are sorted by name for display.
            List<TableMetadata> orderedList = _tableLibraryValues.TableLibrary.TableEntries.Values.OrderBy(entry => entry.Name).ToList();

            // A default table is chosen only when none is set. For example, names "Beta" and
            // "Alpha" select the Id of "Alpha".
            if (orderedList.Count > 0 && string.IsNullOrEmpty(_view.GeneratorSettings.TableId))
            {
              _view.GeneratorSettings.TableId = orderedList.FirstOrDefault().Id;
            }

            _view.Tables = orderedList;
          }
        }
      }
      catch (Exception ex)
      {
        ManageException(ErrorType.Application, ex);
      }
      return false;
    }
    #endregion
  }
}

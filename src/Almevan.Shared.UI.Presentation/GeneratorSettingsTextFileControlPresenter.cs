/*
 * Connects a text-file generator settings view to its listeners and handles its file actions.
 * RegisterView lets PresenterBase register the view, and only when registration succeeds does it
 * store the view and resource manager and subscribe to property changes and the browse,
 * reset-sequence and refresh clicks. Browse reads dialog strings from the stored ResourceManager,
 * shows a local open dialog and writes the chosen paths into the settings. Refresh resets
 * TextFileValues for the current file path and then raises RefreshPreview_Needed. DisplayData and
 * RefreshDisplay set and rebind the view's settings, and all of these need RegisterView to have
 * stored _view.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using Almevan.Server.Interface;
using Almevan.Server.License.Interface;
using Almevan.ServerAdapter;
using Almevan.Shared.Table;
using Almevan.Shared.Util;
using Crypto = System.Security.Cryptography;

namespace Almevan.Shared.UI.Presentation
{
  /// <summary>
  /// Presenter for generator settings text file control.
  /// </summary>
  public class GeneratorSettingsTextFileControlPresenter : PresenterBase
  {
    #region Attributes

    private IGeneratorSettingsTextFileControlView _view;
    private ResourceManager _resourceManager;

    #endregion

    #region Events

    public event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;

    public event EventHandler<EventArgs> RefreshPreview_Needed;

    #endregion

    #region Register/Unregister

    public void RegisterView(IGeneratorSettingsTextFileControlView view, ResourceManager resourceManager)
    {
      try
      {
        // The result of this call is what IsViewRegistered reports, so nothing below runs on a
        // failed registration.
        base.RegisterView(view, resourceManager);

        if (IsViewRegistered)
        {
          _view = view;
          // Kept because View_Browse_Clicked reads its dialog strings from this manager.
          _resourceManager = resourceManager;

          _view.GeneratorSettings_PropertyChanged += new EventHandler<PropertyChangedEventArgs>(View_GeneratorSettings_PropertyChanged);
          _view.Browse_Clicked += new EventHandler<EventArgs>(View_Browse_Clicked);
          _view.ResetSequence_Clicked += new EventHandler<EventArgs>(View_ResetSequence_Clicked);
          _view.Refresh_Clicked += new EventHandler<EventArgs>(View_Refresh_Clicked);
        }
      }
      catch (Exception ex)
      {
        ManageException(ErrorType.Application, ex);
      }
    }

    /// <summary>
    /// Each of the four handlers is detached by delegate equality. Exceptions are swallowed and the
    /// fields stay set.
    /// </summary>
    public void UnregisterView()
    {
      try
      {
        if (_view != null)
        {
          _view.GeneratorSettings_PropertyChanged -= new EventHandler<PropertyChangedEventArgs>(View_GeneratorSettings_PropertyChanged);
          _view.Browse_Clicked -= new EventHandler<EventArgs>(View_Browse_Clicked);
          _view.ResetSequence_Clicked -= new EventHandler<EventArgs>(View_ResetSequence_Clicked);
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
    public void DisplayData(GeneratorSettingsTextFileModel data)
    {
      try
      {
        _view.GeneratorSettings = data;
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

    #endregion

    #region Event Handlers

    private void View_GeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      try
      {
        //Note: "DisplayFilePath" is only used by GeneratorSourceControl's BindData
        //      "UseLimitation" is used for output control to activate/desactivate limitation
        //      that implies headers look up.
        if (e.PropertyName != "DisplayFilePath" && e.PropertyName != "UseLimitation")
        {
          // Forwarded with the view's sender, so listeners see the view as the source.
          OnGeneratorSettings_PropertyChanged(sender, e);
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
        // The three resource values are passed to ShowOpenDialog in title, filter, filter order,
        // as the variables are named, not in the order they are read.
        string fileFilter = ResourceUtil.GetResource(_resourceManager, "fltOpenTextFileDialog");
        string titleFilter = ResourceUtil.GetResource(_resourceManager, "ttlOpenTextFileDialog");
        string filter = ResourceUtil.GetResource(_resourceManager, "ffrOpenTextFileDialog");

        // Open dialog (Local)
        OpenDialogResult result = _view.ShowOpenDialog(titleFilter, fileFilter, filter, OpenDialogType.Local);

        //FilePath can't be null or empty
        if (result != null && !string.IsNullOrEmpty(result.LocalFullName) && _view.GeneratorSettings != null)
        {
          _view.GeneratorSettings.SetFilePath(result.LocalFullName, result.LibraryFullName);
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
        // No-op when no settings are displayed.
        if (_view.GeneratorSettings != null)
        {
          _view.GeneratorSettings.SequenceValue = null;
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
        // Has no null check on GeneratorSettings, so without displayed settings this throws,
        // ManageException handles it, and no refresh event is raised. The reset comes before the
        // event so that listeners rebuilding the preview act after it.
        TextFileValues.ResetLoadedEntries(_view.GeneratorSettings.FilePath);

        OnRefreshPreview_Needed(sender, e);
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
      if (GeneratorSettings_PropertyChanged != null)
      {
        GeneratorSettings_PropertyChanged(sender, e);
      }
    }

    /// <summary>
    /// Raised only from View_Refresh_Clicked, after the reset has succeeded.
    /// </summary>
    protected void OnRefreshPreview_Needed(object sender, EventArgs e)
    {
      if (RefreshPreview_Needed != null)
      {
        RefreshPreview_Needed(sender, e);
      }
    }

    #endregion
  }
}

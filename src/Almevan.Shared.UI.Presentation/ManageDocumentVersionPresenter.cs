/*
 * Drives a dialog that lists a document's versions. The constructor stores the model; RegisterView
 * subscribes ten view events and then pushes the model to the view. Each button handler checks the
 * current selection and either shows a warning or raises a matching event for outside listeners.
 * View, restore, save-as and compare-with-working-copy act on exactly one version,
 * compare-versions needs at least two, and delete goes through DeleteDocumentVersion, which asks
 * for confirmation, deletes each version through DocumentLibraryUtil and drops it from the list.
 * Restore and save-as close the dialog only when the listener leaves Cancel unset, while view and
 * both compare actions always close it. Button enablement is recomputed after every selection
 * change and after a deletion.
 */
using System;
using Almevan.Shared.Util;
using System.Linq;
using Almevan.ServerAdapter;
using System.Collections.Generic;
using System.Resources;

namespace Almevan.Shared.UI.Presentation
{
  public class ManageDocumentVersionPresenter : PresenterBase
  {
    #region Fields (3) 

    private IManageDocumentVersionView _view;
    private ResourceManager _resourceManager;
    /// <summary>
    /// Supplied by the constructor and handed to the view in DisplayData; after that, the handlers
    /// read the model back through the view's ManageDocumentVersionData.
    /// </summary>
    private ManageDocumentVersionModel _data;

    #endregion Fields 

    #region Constructors (1) 

    public ManageDocumentVersionPresenter(ManageDocumentVersionModel data)
    {
      _data = data;
    }
    #endregion Constructors 
    
    #region Events (6)
    
    public event EventHandler<ManageDocumentVersionEventArgs> RestoreVersion_Selected;
    public event EventHandler<ManageDocumentVersionEventArgs> ViewVersion_Selected;
    public event EventHandler<ManageDocumentVersionEventArgs> SaveAsVersion_Selected;
    public event EventHandler<ManageDocumentVersionEventArgs> CompareWithWorkingCopy_Selected;
    public event EventHandler<ManageDocumentVersionEventArgs> CompareVersions_Selected;
    /// <summary>
    /// Raised when the view reports it has closed, with this presenter as the sender.
    /// </summary>
    public event EventHandler<System.EventArgs> Closed;

    #endregion Events 

    #region Methods (13) 

    // Public Methods (2) 

    public void RegisterView(IManageDocumentVersionView view, ResourceManager resourceManager)
    {
      try
      {
        // Unlike the custom-detail presenter, the fields are assigned even when the base class
        // rejects the view; only a null view skips the subscriptions.
        base.RegisterView(view, resourceManager);

        _view = view;
        _resourceManager = resourceManager;

        if (_view != null)
        {
          _view.View_Closed += new EventHandler<System.EventArgs>(View_View_Closed);
          _view.Close_Clicked += new EventHandler<System.EventArgs>(View_Close_Clicked);
          _view.View_Clicked += new EventHandler<System.EventArgs>(View_View_Clicked);
          _view.Restore_Clicked += new EventHandler<System.EventArgs>(View_Restore_Clicked);
          _view.SaveAs_Clicked += new EventHandler<System.EventArgs>(View_SaveAs_Clicked);
          _view.CompareWithWorkingCopy_Clicked += new EventHandler<System.EventArgs>(View_CompareWithWorkingCopy_Clicked);
          _view.CompareVersions_Clicked += new EventHandler<System.EventArgs>(View_CompareVersions_Clicked);
          _view.Delete_Clicked += new EventHandler<System.EventArgs>(View_Delete_Clicked);
          _view.DeleteAll_Clicked += new EventHandler<System.EventArgs>(View_DeleteAll_Clicked);
          _view.Selection_Changed += new EventHandler<System.EventArgs>(View_Selection_Changed);

          // The model is displayed only after every handler is attached, so the view is filled as
          // soon as it is registered.
          DisplayData();
        }
      }
      catch (Exception exc)
      {
        ManageException(ErrorType.Generic, exc);
      }
    }

    public void UnregisterView()
    {
      try
      {
        if (_view != null)
        {
          _view.View_Closed -= new EventHandler<System.EventArgs>(View_View_Closed);
          _view.Close_Clicked -= new EventHandler<System.EventArgs>(View_Close_Clicked);
          _view.View_Clicked -= new EventHandler<System.EventArgs>(View_View_Clicked);
          _view.Restore_Clicked -= new EventHandler<System.EventArgs>(View_Restore_Clicked);
          _view.SaveAs_Clicked -= new EventHandler<System.EventArgs>(View_SaveAs_Clicked);
          _view.CompareWithWorkingCopy_Clicked -= new EventHandler<System.EventArgs>(View_CompareWithWorkingCopy_Clicked);
          _view.CompareVersions_Clicked -= new EventHandler<System.EventArgs>(View_CompareVersions_Clicked);
          _view.Delete_Clicked -= new EventHandler<System.EventArgs>(View_Delete_Clicked);
          _view.DeleteAll_Clicked -= new EventHandler<System.EventArgs>(View_DeleteAll_Clicked);
          _view.Selection_Changed -= new EventHandler<System.EventArgs>(View_Selection_Changed);
        }
      }
      catch
      { }
    }

    // Protected Methods (6) 

    protected void OnRestoreVersion_Selected(object sender,  ManageDocumentVersionEventArgs e)
    {
      // Each of these helpers does nothing when the event has no subscribers.
      if (RestoreVersion_Selected != null)
      {
        RestoreVersion_Selected(sender, e);
      }
    }

    protected void OnViewVersion_Selected(object sender, ManageDocumentVersionEventArgs e)
    {
      if (ViewVersion_Selected != null)
      {
        ViewVersion_Selected(sender, e);
      }
    }

    /// <summary>
    /// This helper always sends this presenter as sender; the others pass on the sender they are
    /// given.
    /// </summary>
    protected void OnSaveAsVersion_Selected(ManageDocumentVersionEventArgs e)
    {
      if (SaveAsVersion_Selected != null)
      {
        SaveAsVersion_Selected(this, e);
      }
    }

    protected void OnCompareWithWorkingCopy_Selected(object sender, ManageDocumentVersionEventArgs e)
    {
      if (CompareWithWorkingCopy_Selected != null)
      {
        CompareWithWorkingCopy_Selected(sender, e);
      }
    }

    protected void OnCompareVersions_Selected(object sender, ManageDocumentVersionEventArgs e)
    {
      if (CompareVersions_Selected != null)
      {
        CompareVersions_Selected(sender, e);
      }
    }

    protected void OnClosed(object sender, System.EventArgs e)
    {
      if (Closed != null)
      {
        Closed(sender, e);
      }
    }
  #endregion Methods 

    #region Methods with exceptions (2) 

    // Private Methods (2) 

    private void DisplayData()
    {
      try
      {
        _view.ManageDocumentVersionData = _data;
      }
      catch (Exception exc)
      {
        ManageException(ErrorType.Generic, exc);
      }
    }

    /// <summary>
    /// Sets button states from the selection count. For example, with CompareEnabled true and 1
    /// version selected, compare-with-working-copy, view and restore are on and compare-versions is
    /// off; with 3 selected only compare-versions is on; with none selected all four are off. It
    /// has no try block, so its callers handle any exception.
    /// </summary>
    private void ProcessCompareMenuVisibility()
    {
      _view.CompareWithWorkingCopyEnabled = _view.ManageDocumentVersionData.CompareEnabled && _view.SelectedDocumentVersions.Count == 1;
      _view.CompareVersionsEnabled = _view.ManageDocumentVersionData.CompareEnabled && _view.SelectedDocumentVersions.Count > 1;
      _view.ViewEnabled = _view.SelectedDocumentVersions.Count == 1;
      _view.RestoreEnabled = _view.SelectedDocumentVersions.Count == 1;
    }

    #endregion Methods with exceptions 

    #region Delegate Methods (11)

    // Private Methods (11)

    private void View_View_Closed(object sender, EventArgs e)
    {
      // The view's arguments are not forwarded; listeners receive this presenter and
      // EventArgs.Empty.
      OnClosed(this, EventArgs.Empty);
    }


    private void View_Close_Clicked(object sender, System.EventArgs e)
    {
      try
      {
        _view.CloseManageDocumentVersion();
      }
      catch (Exception exc)
      {
        ManageException(ErrorType.Generic, exc);
      }
    }

    private void View_View_Clicked(object sender, System.EventArgs e)
    {
      try
      {
        // With more than one selection, a warning is shown and nothing is raised; with none,
        // FirstOrDefault gives null and the handler does nothing.
        if (_view.SelectedDocumentVersions.Count > 1)
        {
          string messageTitle = ResourceUtil.GetResource(_resourceManager, "ttlManageDocumentVersion_OnlySelectOneVersion");
          string messageLabel = ResourceUtil.GetResource(_resourceManager, "lblManageDocumentVersion_OnlySelectOneVersion");

          _view.ShowWarning(new WarningMessage(messageTitle, messageLabel));
          return;
        }

        DocumentVersionModel documentVersionModel = _view.SelectedDocumentVersions.FirstOrDefault();

        if (documentVersionModel != null)
        {
          // The arguments pair the whole model with the server object built from the chosen
          // version.
          ManageDocumentVersionEventArgs args = new ManageDocumentVersionEventArgs(_view.ManageDocumentVersionData, documentVersionModel.GetObjectFromModel());
          OnViewVersion_Selected(this, args);

          _view.CloseManageDocumentVersion();
        }
      }
      catch (Exception exc)
      {
        ManageException(ErrorType.Generic, exc);
      }
    }

    private void View_Restore_Clicked(object sender, System.EventArgs e)
    {
      try
      {
        if (_view.SelectedDocumentVersions.Count > 1)
        {
          string messageTitle = ResourceUtil.GetResource(_resourceManager, "ttlManageDocumentVersion_OnlySelectOneVersion");
          string messageLabel = ResourceUtil.GetResource(_resourceManager, "lblManageDocumentVersion_OnlySelectOneVersion");

          _view.ShowWarning(new WarningMessage(messageTitle, messageLabel));
          return;
        }

        DocumentVersionModel documentVersionModel = _view.SelectedDocumentVersions.FirstOrDefault();
        if (documentVersionModel != null)
        {
          ManageDocumentVersionEventArgs args = new ManageDocumentVersionEventArgs(_view.ManageDocumentVersionData, documentVersionModel.GetObjectFromModel());
          OnRestoreVersion_Selected(this, args);

          // A listener can set Cancel to keep the dialog open, for instance when the restore did
          // not go ahead.
          if (!args.Cancel)
          {
            _view.CloseManageDocumentVersion();  
          }
        }
      }
      catch (Exception exc)
      {
        ManageException(ErrorType.Generic, exc);
      }
    }

    private void View_SaveAs_Clicked(object sender, System.EventArgs e)
    {
      try
      {
        if (_view.SelectedDocumentVersions.Count > 1)
        {
          string messageTitle = ResourceUtil.GetResource(_resourceManager, "ttlManageDocumentVersion_OnlySelectOneVersion");
          string messageLabel = ResourceUtil.GetResource(_resourceManager, "lblManageDocumentVersion_OnlySelectOneVersion");

          _view.ShowWarning(new WarningMessage(messageTitle, messageLabel));
          return;
        }

        DocumentVersionModel documentVersionModel = _view.SelectedDocumentVersions.FirstOrDefault();
        if (documentVersionModel != null)
        {
          ManageDocumentVersionEventArgs args = new ManageDocumentVersionEventArgs(_view.ManageDocumentVersionData, documentVersionModel.GetObjectFromModel());
          OnSaveAsVersion_Selected(args);

          // Save-as keeps the same rule as restore: the dialog stays open when a listener cancels.
          if (!args.Cancel)
          {
            _view.CloseManageDocumentVersion();
          }
        }
      }
      catch (Exception exc)
      {
        ManageException(ErrorType.Generic, exc);
      }
    }

    private void View_CompareWithWorkingCopy_Clicked(object sender, System.EventArgs e)
    {
      try
      {
        if (_view.SelectedDocumentVersions.Count > 1)
        {
          string messageTitle = ResourceUtil.GetResource(_resourceManager, "ttlManageDocumentVersion_OnlySelectOneVersion");
          string messageLabel = ResourceUtil.GetResource(_resourceManager, "lblManageDocumentVersion_OnlySelectOneVersion");

          _view.ShowWarning(new WarningMessage(messageTitle, messageLabel));
          return;
        }
        DocumentVersionModel documentVersionModel = _view.SelectedDocumentVersions.FirstOrDefault();

        if (documentVersionModel != null)
        {
          ManageDocumentVersionEventArgs args = new ManageDocumentVersionEventArgs(_view.ManageDocumentVersionData, documentVersionModel.GetObjectFromModel());
        
          OnCompareWithWorkingCopy_Selected(this, args);
          _view.CloseManageDocumentVersion();
        }
      }
      catch (Exception exc)
      {
        ManageException(ErrorType.Generic, exc);
      }
    }

    private void View_CompareVersions_Clicked(object sender, System.EventArgs e)
    {
      try
      {
        // Only the first and last selected versions are compared, so with three selected the
        // middle one is ignored and which version comes first follows the view's list order. With
        // fewer than two, nothing happens.
        if (_view.SelectedDocumentVersions.Count > 1)
        {
          ManageDocumentVersionEventArgs args = new ManageDocumentVersionEventArgs(_view.ManageDocumentVersionData,
                                                                                    _view.SelectedDocumentVersions[0].GetObjectFromModel(),
                                                                                    _view.SelectedDocumentVersions[_view.SelectedDocumentVersions.Count - 1].GetObjectFromModel());

          OnCompareVersions_Selected(this, args);
          _view.CloseManageDocumentVersion();
        }
      }
      catch (Exception exc)
      {
        ManageException(ErrorType.Generic, exc);
      }
    }

    private void View_Delete_Clicked(object sender, System.EventArgs e)
    {
      try
      {
        DeleteDocumentVersion(_view.SelectedDocumentVersions);
      }
      catch (Exception exc)
      {
        // DeleteDocumentVersion catches only GenericException, so any other failure lands here
        // after the wait icon may have been shown; it is hidden before reporting.
        _view.HideWaitIcon();
        ManageException(ErrorType.Generic, exc);
      }
    }

    private void View_DeleteAll_Clicked(object sender, System.EventArgs e)
    {
      try
      {
        // ToList gives a separate copy, so removing versions from DocumentVersions during deletion
        // does not change the list being looped over.
        DeleteDocumentVersion(_view.ManageDocumentVersionData.DocumentVersions.ToList());
      }
      catch (Exception exc)
      {
        _view.HideWaitIcon();
        ManageException(ErrorType.Generic, exc);
      }
    }

    private void View_Selection_Changed(object sender, System.EventArgs e)
    {
      try
      {
        ProcessCompareMenuVisibility();
      }
      catch (Exception exc)
      {
        // Selection errors go to the ManageException overload that takes no error type.
        ManageException(exc);
      }
    }


    private void DeleteDocumentVersion(IList<DocumentVersionModel> documentVersions)
    {
      try
      {
        // An empty list returns at once, without a prompt.
        if (documentVersions.Count > 0)
        {
          string messageTitle = ResourceUtil.GetResource(_resourceManager, "ttlManageDocumentVersionDeleteDocumentVersionQuestion");
          // The version labels are joined into the question, e.g. versions 1.0 and 1.1 become
          // "1.0, 1.1" in the resource's format placeholder.
          string messageLabel = string.Format(ResourceUtil.GetResource(_resourceManager, "lblManageDocumentVersionDeleteDocumentVersionQuestion"), string.Join(", ", documentVersions.Select(p => p.Version).ToArray()));

          if (_view.ShowQuestion(new QuestionMessage(messageTitle, messageLabel, MessageBoxButton.YesNo)) == System.Windows.Forms.DialogResult.Yes)
          {
            string messageLoading = ResourceUtil.GetResource(_resourceManager, "lblManageDocumentVersionDeleteDocumentVersionLoading");
            _view.ShowWaitIcon(messageLoading);

            // Each version is deleted on the server before it is removed locally; if one deletion
            // throws, the versions already handled stay removed and the rest remain listed.
            foreach (DocumentVersionModel documentVersion in documentVersions)
            {
              DocumentLibraryUtil.DeleteDocumentVersion(documentVersion.GetObjectFromModel());
              _view.ManageDocumentVersionData.DocumentVersions.Remove(documentVersion);
            }
            _view.HideWaitIcon();

            // The selection may now refer to fewer versions, so the button states are recomputed.
            ProcessCompareMenuVisibility();
          }
        }
      }
      catch (GenericException exc)
      {
        // A GenericException is shown as a business error using its own title and message, and the
        // dialog is then closed.
        _view.HideWaitIcon();
        _view.ShowError(new ErrorMessage(ErrorType.Business, exc.Title, exc.Message, null));
        _view.CloseManageDocumentVersion();
      }
    }

    #endregion Delegate Methods
  }
}

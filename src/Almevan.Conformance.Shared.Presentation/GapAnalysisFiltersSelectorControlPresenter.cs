/*
 * Runs a dialog where the user picks gap analysis filters for comparing a left and a right
 * specification, either a built-in filter type or a custom filters file. RegisterView subscribes
 * to the view's button, info tip and form-closing events, and DisplayData fills the view model and
 * its recent-file list. The OK and Cancel handlers close the form and raise Closed. OK passes the
 * view's model in the event, while Cancel and a direct form close pass an empty argument. Custom
 * filter files are added to the recently opened list when chosen, and removed from it when they
 * can no longer be found.
 */
using System;
using System.ComponentModel;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Shared.UI.Presentation;
using Almevan.ServerAdapter;
namespace Almevan.Conformance.Shared.Presentation
{
  public class GapAnalysisFiltersSelectorControlPresenter 
          : PresenterBase
  {
    /// <summary>
    /// Raised when the dialog ends: the argument holds the selected model on OK, and
    /// ObjectEventArgs.Empty on Cancel or a direct form close.
    /// </summary>
    public event EventHandler<ObjectEventArgs> Closed;
    private IGapAnalysisFiltersSelectorControlView _view;
    private ResourceManager                        _resourceManager;
    public void RegisterView(IGapAnalysisFiltersSelectorControlView view, ResourceManager resourceManager)
    {
      try
      {
        base.RegisterView(view, resourceManager);
        if (this.IsViewRegistered == true)
        {          
          _view                                 = view;
          _resourceManager                      = resourceManager;

          _view.OK_Clicked                      += View_OK_Clicked;
          _view.Cancel_Clicked                  += View_Cancel_Clicked;
          
          _view.InfoxBoxCloseClicked            += View_InfoxBoxCloseClicked;
          
          _view.ParentForm_Closing              += View_ParentForm_Closing;

          // The info tip is shown only if ToolTipUtil reports this tooltip type as visible, and
          // the info box close handler hides the same type.
          if (ToolTipUtil.IsToolTipVisible(ToolTipType.GapAnalysisFiltersSelector))
          {
            _view.ShowInfoTip();
          }
        }
      }
      catch (Exception exception)
      {
        ManageException(ErrorType.MajorReport, exception);
      }
    }
    public void UnregisterView()
    {
      try
      {
        // Detaches the same four handlers that RegisterView attached, and the null check covers a
        // view that never registered successfully.
        if (_view != null)
        {
          _view.ParentForm_Closing                -= View_ParentForm_Closing;
          _view.OK_Clicked                        -= View_OK_Clicked;
          _view.Cancel_Clicked                    -= View_Cancel_Clicked;
          _view.InfoxBoxCloseClicked              -= View_InfoxBoxCloseClicked;
        }
      }
      catch { }
    }
    public void DisplayData(string leftSpecificationName, string rightSpecificationName, LogReferenceSelectionType rightSpcecificationType)
    {
      try
      {
        // A new model replaces any earlier one and carries only the two specification names and
        // the right-hand type, and the recent filter list is then filled on that new model.
        _view.GapAnalysisFiltersSelectorModel = new GapAnalysisFiltersSelectorModel
        {
          LeftSpecificationName  = leftSpecificationName,
          RightSpecificationName = rightSpecificationName,
          RightSpecificationType = rightSpcecificationType
        };

        this.UpdateRecentFile();
      }
      catch (Exception exception)
      {
        this.ManageException(ErrorType.MajorReport, exception);
      }
    }
    private void View_OK_Clicked(object sender, EventArgs e)
    {
      try
      {
        GapAnalysisFiltersSelectorModel gapAnalysisSelector = _view.GapAnalysisFiltersSelectorModel;

        // Custom filters need a file: with no filename the user is asked to browse, and otherwise
        // the stored name is resolved and checked before use.
        if (_view.GapAnalysisFiltersSelectorModel.SelectedGapAnalysisFiltersType == GapAnalysisFiltersType.Custom)
        {
          OpenSaveEntry openEntry;
          
          if (string.IsNullOrEmpty(_view.GapAnalysisFiltersSelectorModel.GapAnalysisFiltersTypeCustomFilename))
          {
            string dialogTitle      = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisFiltersSelectorControlBrowseCustomFilters");

            OpenDialogResult result = _view.ShowOpenDialog(dialogTitle, DocumentPackageType.GapAnalysisFilters, OpenDialogType.OpenDocument);

            // When the open dialog yields nothing, the handler returns without calling CloseForm,
            // so the form stays open for another choice.
            if (result == null || result.OpenEntry == null)
              return;
            
            openEntry                                               = result.OpenEntry;
            // A library entry stores its library path as the custom filename, and a local entry
            // stores its local path.
            _view.GapAnalysisFiltersSelectorModel.GapAnalysisFiltersTypeCustomFilename = (openEntry.UseLibrary == true) ? openEntry.LibraryFullName : openEntry.LocalFullName;
          }
          else
          {
            openEntry = DocumentLibraryUtil.GetOpenSaveEntryFromFileName(_view.GapAnalysisFiltersSelectorModel.GapAnalysisFiltersTypeCustomFilename, true);
            // A stored filename that no longer resolves raises a warning, is dropped from the
            // recent list, and the list is refreshed, while the form stays open.
            if (openEntry == null)
            {
              string title   = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisRecentFileNotFoundWarning");
              string message = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisRecentFileNotFoundWarning");
              
              _view.ShowWarning(new WarningMessage(title, message));

              //remove from the list the recent file not longer available 
              RecentlyOpenedFiles.RemoveRecentFile(DocumentPackageType.GapAnalysisFilters, _view.GapAnalysisFiltersSelectorModel.GapAnalysisFiltersTypeCustomFilename, Adapter.Instance.CurrentLibraryPath);
              
              //update the view
               UpdateRecentFile();
              return;
            }
          }
          
          if (openEntry != null)
          {
            // A resolved or browsed file is recorded in the recent files for the current library
            // path.
            RecentlyOpenedFiles.AddRecentFile(DocumentPackageType.GapAnalysisFilters, openEntry, Adapter.Instance.CurrentLibraryPath);
          }
        }

        //keep track of the default filters
        if (gapAnalysisSelector.UseAsDefaultGapAnalysisFilters == true)
        {
          // For custom filters the default is stored as the custom filename, and otherwise as the
          // ToString text of the selected filter type.
          Context.Instance.DefaultGapAnalysisFilters = (_view.GapAnalysisFiltersSelectorModel.SelectedGapAnalysisFiltersType == GapAnalysisFiltersType.Custom) ?
                                           _view.GapAnalysisFiltersSelectorModel.GapAnalysisFiltersTypeCustomFilename :
                                           _view.GapAnalysisFiltersSelectorModel.SelectedGapAnalysisFiltersType.ToString();
        }
        // Unsubscribing before CloseForm means that, if closing the form raises
        // ParentForm_Closing, Closed is not raised again with an empty argument after the one
        // carrying the selection.
        _view.ParentForm_Closing -= View_ParentForm_Closing;                        
        _view.CloseForm();
        OnClosed(this, new ObjectEventArgs(gapAnalysisSelector));
      }
      catch (Exception exception)
      {
        this.ManageException(ErrorType.MajorReport, exception);
      }
    }
    private void View_Cancel_Clicked(object sender, EventArgs e)
    {
      try
      {
        _view.ParentForm_Closing                -= View_ParentForm_Closing;
        _view.CloseForm();
        OnClosed(this, ObjectEventArgs.Empty);  
      }
      catch (Exception exception)
      {
        this.ManageException(ErrorType.MajorReport, exception);
      }
    }
    private void View_InfoxBoxCloseClicked(object sender, EventArgs e)
    {
      try
      {
        ToolTipUtil.HideToolTip(ToolTipType.GapAnalysisFiltersSelector);
      }
      catch (Exception exception)
      {
        this.ManageException(ErrorType.MajorReport, exception);
      }
    }
    /// <summary>
    /// Covers a form closed by means other than the buttons, and the listener gets an empty
    /// argument, as on Cancel.
    /// </summary>
    private void View_ParentForm_Closing(object sender, CancelEventArgs e)
    {
      try
      {
        OnClosed(this, ObjectEventArgs.Empty);  
      }
      catch (Exception exception)
      {
        this.ManageException(ErrorType.MajorReport, exception);
      }
    }
    /// <summary>
    /// Does nothing when no handler is subscribed.
    /// </summary>
    protected void OnClosed(object sender, ObjectEventArgs e)
    {
      if (Closed != null)
      {
        Closed(sender, e);
      }
    }
    private void UpdateRecentFile()
    {
      // Sets the gap analysis filter files recorded for the current library path on whichever
      // model the view currently holds.
      _view.GapAnalysisFiltersSelectorModel.RecentFilterFiles = ApplicationContext.Instance.RecentFiles.GetFiles(DocumentPackageType.GapAnalysisFilters, Adapter.Instance.CurrentLibraryPath);
    }
  }  
}

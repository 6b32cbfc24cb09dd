/*
 * Shows the custom controls of a detail record and handles the user's actions on them.
 * RegisterView hooks six view events. DisplayData pairs each visible control with its stored
 * value, creating a fresh value when none exists or the stored type differs, and hands the
 * resulting entries to the view. The handlers clear or import grid entries, open, browse or clear
 * images, and pass value edits upward through CustomDetail_DataChanged along with the detail the
 * view currently holds. RegisterView must run before DisplayData or any handler, because they read
 * _view and _resourceManager. Most methods route exceptions to ManageException instead of letting
 * them propagate.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Resources;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;

using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{

  public class CustomDetailControlPresenter : PresenterBase
  {
    #region Fields (3) 

    /// <summary>
    /// Set only when the base class reports the view as registered; until then it stays null, and
    /// DisplayData and the handlers cannot use it.
    /// </summary>
    private ICustomDetailControlView _view;
    private ResourceManager _resourceManager;
    /// <summary>
    /// Raised through OnCustomDetail_DataChanged each time the view reports a property change on a
    /// custom control value.
    /// </summary>
    public event EventHandler<CustomDetailEventArgs> CustomDetail_DataChanged;

    #endregion Fields 

    #region Methods (11) 

    // Public Methods (5) 

    public void RegisterView(ICustomDetailControlView view, System.Resources.ResourceManager resourceManager)
    {
      try
      {
        base.RegisterView(view, resourceManager);

        // If the base class declines the view, neither field is assigned and no handlers are
        // attached.
        if (IsViewRegistered)
        {
          _view = view;
          _resourceManager = resourceManager;

          // Every call adds another subscription, so UnregisterView has to run before registering
          // again or each handler fires more than once per event.
          _view.CustomControl_DeleteAll_Clicked += new EventHandler<System.EventArgs>(View_CustomControl_DeleteAll_Clicked);
          _view.CustomControl_Import_Clicked += new EventHandler<ObjectEventArgs>(View_CustomControl_Import_Clicked);
          _view.CustomControlValue_PropertyChanged += new EventHandler<System.ComponentModel.PropertyChangedEventArgs>(View_CustomControlValue_PropertyChanged);
          _view.CustomControlValue_Image_Clicked += new EventHandler<ImageEventArgs>(View_CustomControlValue_Image_Clicked);
          _view.CustomControlValue_ImageBrowse_Clicked += new EventHandler<System.EventArgs>(View_CustomControlValue_ImageBrowse_Clicked);
          _view.CustomControlValue_ImageClear_Clicked += new EventHandler<ObjectEventArgs>(View_CustomControlValue_ImageClear_Clicked);
        }
      }
      catch (Exception exc)
      {
        ManageException(ErrorType.Generic, exc);
      }
    }

    public void UnregisterView()
    {
      // Any failure while detaching is swallowed, so unregistering never throws to the caller.
      try
      {
        if (_view != null)
        {
          // Removal works because a new delegate for the same method on the same instance compares
          // equal to the one added in RegisterView.
          _view.CustomControl_DeleteAll_Clicked -= new EventHandler<System.EventArgs>(View_CustomControl_DeleteAll_Clicked);
          _view.CustomControl_Import_Clicked -= new EventHandler<ObjectEventArgs>(View_CustomControl_Import_Clicked);
          _view.CustomControlValue_PropertyChanged -= new EventHandler<System.ComponentModel.PropertyChangedEventArgs>(View_CustomControlValue_PropertyChanged);
          _view.CustomControlValue_Image_Clicked -= new EventHandler<ImageEventArgs>(View_CustomControlValue_Image_Clicked);
          _view.CustomControlValue_ImageBrowse_Clicked -= new EventHandler<System.EventArgs>(View_CustomControlValue_ImageBrowse_Clicked);
          _view.CustomControlValue_ImageClear_Clicked -= new EventHandler<ObjectEventArgs>(View_CustomControlValue_ImageClear_Clicked);
        }
      }
      catch
      { }
    }

    public void DisplayData(CustomDetailModel data)
    {
      try
      {
        // The detail is handed over first and the old controls are cleared next, so displaying
        // again replaces the previous controls instead of adding to them.
        _view.CustomDetail = data;
        _view.ClearCustomControl();       

        bool containsCustomControlValues = false;
        // Controls are built only when the detail, its control definition, at least one contained
        // control and the value collection are all present; otherwise only the template check
        // below applies.
        if (data != null && data.CustomControl != null && data.CustomControl.ContainsControl && data.CustomControlValues != null)
        {
          CustomControlValues customControlValuesTemp = data.CustomControlValues;
          List<CustomDetailEntryModel> entries = new List<CustomDetailEntryModel>();

          foreach (ICustomControl control in data.CustomControl.Controls)
          {
            if (control.Visible)
            {
              // A null name becomes an empty string so it can still serve as the lookup key in
              // Values.
              control.Name = control.Name ?? string.Empty;

              // A value is replaced when it is missing or its Type no longer matches the control,
              // e.g. a control changed from Text to Image gets a new empty image value and the old
              // text is dropped.
              if (!customControlValuesTemp.Values.ContainsKey(control.Name) || customControlValuesTemp.Values[control.Name].Type != control.Type)
              {
                ICustomControlValue newValue = null;
                switch (control.Type)
                {
                  case CustomControlType.Image:
                    newValue = new CustomControlValueImage(control.Name);
                    break;
                  case CustomControlType.Grid:
                    newValue = new CustomControlValueGrid(control.Name);
                    break;
                  case CustomControlType.Text:
                    newValue = new CustomControlValueText(control.Name);
                    break;
                }

                // Only the three known types produce a value; for any other type nothing is stored
                // under the name.
                if (newValue != null)
                {
                  customControlValuesTemp.Values[control.Name] = newValue;
                }
              }

              // Grid values receive the control's column definitions and the detail's table
              // library on every display, not just when they are created.
              if (control.Type == CustomControlType.Grid)
              {
                (customControlValuesTemp.Values[control.Name] as CustomControlValueGrid).CustomColumns = (control as CustomControlGrid).CustomColumns;
                (customControlValuesTemp.Values[control.Name] as CustomControlValueGrid).TableLibrary = data.TableLibrary;
              }

              ICustomControlValue customControlValue = customControlValuesTemp.Values[control.Name];
              // Each entry carries the control's sequence and group together with the detail's
              // read-only flag.
              entries.Add(new CustomDetailEntryModel(control.Sequence, control.Group, control.Type, control.Name, customControlValue, data.IsReadOnly));
            }
          }

          // All entries go to the view in one call after the loop.
          _view.AddCustomControls(entries);
          containsCustomControlValues = true;
        }

        // The template marker is shown only when no control values were displayed but the detail
        // names a current template.
        if ( ! containsCustomControlValues &&  
            data != null && 
            ! String.IsNullOrEmpty(data.CurrentTemplateId)  )
        {
          _view.AddIsCustomTemplateSet();
        }
        
      }
      catch (Exception exc)
      {
        ManageException(ErrorType.Generic, exc);
      }
    }

    // Private Methods (6) 

    private void View_CustomControl_DeleteAll_Clicked(object sender, System.EventArgs e)
    {
      try
      {
        // The sender is the grid value itself; any other sender, or a grid with no entries, is
        // ignored.
        CustomControlValueGrid grid = sender as CustomControlValueGrid;
        if (grid != null && grid.ContainsEntry)
        {
          // Confirmation is asked only for two or more entries, so a single entry is removed
          // without asking; any answer other than Yes leaves the entries untouched.
          if (grid.Entries.Count > 1)
          {
            string messageTitle = ResourceUtil.GetResource(_resourceManager, "ttlCustomDetailControl_CustomControlDeleteAll");
            string messageLabel = ResourceUtil.GetResource(_resourceManager, "lblCustomDetailControl_CustomControlDeleteAll");

            if (_view.ShowQuestion(new QuestionMessage(messageTitle, messageLabel, MessageBoxButton.YesNo)) != DialogResult.Yes)
            {
              return;
            }
          }
          
          grid.Entries.Clear();
        }
      }
      catch (Exception exc)
      {
        ManageException(ErrorType.Generic, exc);
      }
    }

    private void View_CustomControl_Import_Clicked(object sender, ObjectEventArgs e)
    {
      try
      {
        CustomControlValueGrid grid = sender as CustomControlValueGrid;
        if (grid != null)
        {
          // The view opens the import screen and returns its presenter, which is told to display
          // before the completion handler is attached.
          ExtraContentImportPresenter presenter = _view.ShowExtraContentImport(grid);
          presenter.DisplayData();
          presenter.Import_Completed += new EventHandler<ExtraContentImportEventArgs>(ExtraContentImportPresenter_Import_Completed);
        }
      }
      catch (Exception exc)
      {
        ManageException(ErrorType.Generic, exc);
      }
    }
    
    private void View_CustomControlValue_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      try
      {
        // The sender is passed through unchanged, and the arguments wrap the view's whole current
        // detail rather than the single changed value.
        OnCustomDetail_DataChanged(sender, new CustomDetailEventArgs(_view.CustomDetail));
      }
      catch (Exception exc)
      {
        ManageException(ErrorType.Generic, exc);
      }
    }

    private void View_CustomControlValue_Image_Clicked(object sender, ImageEventArgs e)
    {
      try
      {
        // Needs both a name and a stream, since the file name and its extension are derived from
        // them.
        if (e != null && !String.IsNullOrEmpty(e.Name) && e.Stream != null)
        {
          // Null when the stream's image format has no matching decoder or extension, in which
          // case nothing is written or opened.
          string imageFileName = GetImageFileName(e.Name, e.Stream);
          if (!String.IsNullOrEmpty(imageFileName))
          {
            string filePath = FileUtil.GetTempFilePath(imageFileName);
            // The image is written to a temporary file and then opened with the shell's default
            // program for its extension.
            StreamUtil.SaveToFile(filePath, e.Stream);
            Process.Start(filePath);
          }
        }
      }
      catch (Exception exc)
      {
        ManageException(ErrorType.Generic, exc);
      }
    }
    
    private void View_CustomControlValue_ImageBrowse_Clicked(object sender, System.EventArgs e)
    {
      try
      {
        string titleDialog = ResourceUtil.GetResource(_resourceManager, "ttlCustomDetailControl_Image_OpenDialog");
        // The open dialog is limited to image packages.
        OpenDialogResult result = _view.ShowOpenDialog(titleDialog, DocumentPackageType.Image, OpenDialogType.BrowseFileToSave);

        if (result != null && !string.IsNullOrEmpty(result.LocalFullName))
        {
          SetImage(result.LocalFullName);
        }
      }
      catch (Exception exc)
      {
        ManageException(ErrorType.Generic, exc);
      }
    }
    
    private void View_CustomControlValue_ImageClear_Clicked(object sender, ObjectEventArgs e)
    {
      try
      {
        // Nothing happens and the view is not refreshed unless the value currently holds image
        // data.
        CustomControlValueImage customControlValueImage = e.Object as CustomControlValueImage;
        if (customControlValueImage != null && customControlValueImage.Value != null)
        {
          // The data and the file name are cleared together so the value keeps no name for an
          // image it no longer holds.
          customControlValueImage.Value = null;
          customControlValueImage.FileName = null;
          _view.UpdateImage(null);
        }
      }
      catch (Exception exc)
      {
        ManageException(exc);
      }
    }

    /// <summary>
    /// This method has no body, so a completed import triggers no further work from this presenter.
    /// </summary>
    private void ExtraContentImportPresenter_Import_Completed(object sender, ExtraContentImportEventArgs e)
    {
    }
    
    protected void OnCustomDetail_DataChanged(object sender, CustomDetailEventArgs e)
    {
      // With no subscribers, raising the event does nothing.
      if (CustomDetail_DataChanged != null)
      {
        CustomDetail_DataChanged(sender, e);
      }
    }

    /// <summary>
    /// Picks a file name whose extension matches the image's real format. For example, the name
    /// "C:\pics\logo.dat" with a PNG stream yields the decoder extensions ".PNG"; ".dat" does not
    /// match, so the result is "logo.png". A name whose extension already matches, in any letter
    /// case, is returned as it is apart from its directory.
    /// </summary>
    private static string GetImageFileName(string name, Stream stream)
    {
      // The position is saved and restored in finally, even when decoding throws, so the caller
      // can still write the full stream afterward.
      long position = stream.Position;
      Guid formatId;
      try
      {
        // Passing false for both flags skips embedded colour management and full image validation;
        // only the format is needed here.
        using (Image image = Image.FromStream(stream, false, false))
        {
          formatId = image.RawFormat.Guid;
        }
      }
      finally
      {
        stream.Position = position;
      }

      // The format GUID is matched against the installed GDI+ decoders to find the extension list.
      ImageCodecInfo codec = ImageCodecInfo.GetImageDecoders().FirstOrDefault(c => c.FormatID == formatId);
      if (codec == null || string.IsNullOrEmpty(codec.FilenameExtension))
      {
        return null;
      }

      // The list "*.JPG;*.JPEG" becomes ".JPG" and ".JPEG"; empty pieces are dropped.
      string[] extensions = codec.FilenameExtension.Split(';').Select(x => x.Trim().TrimStart('*')).Where(x => x.Length > 0).ToArray();
      if (extensions.Length == 0)
      {
        return null;
      }

      string fileName = Path.GetFileName(name);
      string extension = Path.GetExtension(fileName);
      if (extensions.Any(x => string.Equals(x, extension, StringComparison.OrdinalIgnoreCase)))
      {
        return fileName;
      }
      // When no extension matches, the first one the decoder lists is used, in lower case.
      return Path.GetFileNameWithoutExtension(fileName) + extensions[0].ToLowerInvariant();
    }

    private void SetImage(string fileName)
    {
      try
      {
        // Works only when the view has an image value to receive the file.
        if (!string.IsNullOrEmpty(fileName) && _view.CustomControlValueImage != null)
        {
          FileInfo localFileInfo = new System.IO.FileInfo(fileName);
          // The same stream is kept on the value and decoded for the preview; it is not disposed
          // here because GDI+ images need their source stream to stay open.
          Stream localStream = FileUtil.ReadStreamFromFile(fileName);
          _view.CustomControlValueImage.FileStream = localStream;
          _view.CustomControlValueImage.FileName = localFileInfo.Name;

          _view.UpdateImage(Image.FromStream(localStream));
        }
      }
      catch (Exception exc)
      {
        ManageException(ErrorType.Generic, exc);
      }
    }

    #endregion Methods 
  }
}

/*
 * Drives a dialog for editing one HL7 content value, either as free text or as the name of a
 * generator variable. RegisterView hooks the view's events and fills the view from the model given
 * to the constructor. Each button handler writes the chosen text into the view's Content, raises
 * HL7ContentEditor_DataChanged with that content and closes the dialog. The form's own closing is
 * passed on as Closed. Errors in the handlers go to ManageException as a session-expired error,
 * and UnregisterView detaches the handlers again.
 */
#region Usings

using System;
using System.Linq;
using System.Resources;
using Almevan.Shared.UI.Presentation;

#endregion

namespace Almevan.Shared.HL7.UI.Presentation
{
  public class HL7ContentEditorPresenter : PresenterBase
  {
    #region Events

    public event EventHandler<HL7ContentEditorDataChangedEventArgs> HL7ContentEditor_DataChanged;
    public event EventHandler<EventArgs> Closed;

    #endregion

    private IHL7ContentEditorView _view;
    private ResourceManager _resourceManager;
    private HL7ContentEditorModel _data;

    public HL7ContentEditorPresenter(HL7ContentEditorModel data)
    {
      _data = data;
    }

    public void RegisterView(IHL7ContentEditorView view, ResourceManager resourceManager)
    {
      try
      {
        base.RegisterView(view, resourceManager);

        // Handlers are attached and data shown only when the base registration succeeded;
        // otherwise the view is not kept.
        if (IsViewRegistered)
        {
          _view = view;
          _resourceManager = resourceManager;

          _view.UseVariable_CheckedChanged += View_UseVariable_CheckedChanged;
          _view.Ok_Clicked += View_Ok_Clicked;
          _view.Cancel_Clicked += View_Cancel_Clicked;
          _view.CreateVariable_Clicked += View_CreateVariable_Clicked;

        _view.Form_Closed += View_Form_Closed;

        DisplayData();
      }
    }
    catch(Exception exception)
    {
      ManageException(ErrorType.SessionExpired, exception);
    }
}

    public void UnregisterView()
    {
      try
      {
        if (_view != null)
        {
          _view.UseVariable_CheckedChanged -= View_UseVariable_CheckedChanged;
          _view.Ok_Clicked -= View_Ok_Clicked;
          _view.Cancel_Clicked -= View_Cancel_Clicked;
          _view.CreateVariable_Clicked -= View_CreateVariable_Clicked;
          _view.Form_Closed -= View_Form_Closed;
        }
      }
      catch
      {
      }
    }

    #region Events Handler

    private void View_UseVariable_CheckedChanged(object sender, EventArgs e)
    {
      try
      {
        if (_view.UseVariable)
        {
          // Turning the variable option on looks for a generator whose name equals the text
          // currently entered. If one is found it is selected, and the text box is cleared either
          // way.
          var useVariableSelectedItem = _view.Content?.Generators?.Count > 0 ? _view.Content?.Generators.FirstOrDefault(entry => _view.SelectedTableEntryValue == entry.Name) : null;
          if (useVariableSelectedItem != null)
          {
            _view.SelectedGenerator = useVariableSelectedItem;
          }
          _view.SelectedTableEntryValue = string.Empty;
        }
        else
        {
          // Turning it off moves the selected generator's name back into the text box, or restores
          // the content's original text when no generator was selected.
          if (_view.SelectedGenerator != null)
          {
            _view.SelectedTableEntryValue = _view.SelectedGenerator.Name;
          }
          else
          {
            _view.SelectedTableEntryValue = _view.Content.ContentTextBefore;
          }

          _view.SelectedGenerator = null;
        }
        _view.SelectContent();
      }
      catch(Exception exception)
      {
        ManageException(ErrorType.SessionExpired, exception);
      }
    }

    private void View_Ok_Clicked(object sender, EventArgs e)
    {
      try
      {  
        // The generator name is saved only when the variable option is on and a generator is
        // selected. Otherwise the entered text is saved, even when the option is on.
        if (_view.UseVariable && _view.SelectedGenerator != null)
        {
          _view.Content.ContentText = _view.SelectedGenerator.Name;
        }
        else
        {
          _view.Content.ContentText = _view.SelectedTableEntryValue;
        }

        var eventArgs = new HL7ContentEditorDataChangedEventArgs(_view.Content);
        OnHL7ContentEditor_DataChanged(this, eventArgs);

        _view.CloseHL7ContentEditor();
      }
      catch(Exception exception)
      {
        ManageException(ErrorType.SessionExpired, exception);
      }
    }

    private void View_Cancel_Clicked(object sender, EventArgs e)
    {
      try
      {
        _view.CloseHL7ContentEditor();
      }
      catch(Exception exception)
      {
        ManageException(ErrorType.SessionExpired, exception);
      }
    }

    private void View_CreateVariable_Clicked(object sender, EventArgs e)
    {
      try
      {
        // The content is replaced by a variable reference built from its own absolute position, so
        // a position P becomes "${P}".
        _view.Content.ContentText = "${" + _view.Content.AbsolutePosition + "}";
        var eventArgs = new HL7ContentEditorDataChangedEventArgs(_view.Content);
        OnHL7ContentEditor_DataChanged(this, eventArgs);

        _view.CloseHL7ContentEditor();
      }
      catch(Exception exception)
      {
        ManageException(ErrorType.SessionExpired, exception);
      }
    }

    private void View_Form_Closed(object sender, EventArgs e)
    {
      // Listeners receive the view's own event arguments, with this presenter as sender.
      OnClosed(this, e);
    }

    private void OnHL7ContentEditor_DataChanged(object sender, HL7ContentEditorDataChangedEventArgs e)
    {
      if (HL7ContentEditor_DataChanged != null)
      {
        HL7ContentEditor_DataChanged(sender, e);
      }
    }

    private void OnClosed(object sender, EventArgs e)
    {
      if (Closed != null)
      {
        Closed(sender, e);
      }
    }

    #endregion

    #region Private Methods

    private void DisplayData()
    {
      try
      {
        if (_data != null)
        {
          _view.Content = _data;
          _view.Generators = _data.Generators;
          _view.TableEntries = _data.TableEntries;
          _view.UseVariableEnabled = _data.UseVariableEnabled;
          _view.CreateVariableEnabled = _data.CreateVariableEnabled;

          if (!string.IsNullOrEmpty(_data.CreateVariableText))
          {
            _view.CreateVariableText = _data.CreateVariableText;
          }

          // The position and long name are added to the title only when the model has an editor
          // node.
          if (_data.EditorNode != null)
          {
            _view.Title = _view.Title + " " + _data.AbsolutePosition + " (" + _data.LongName + ")";
          }
          if (_data.UseVariableEnabled && _data.Generators?.Count > 0)
          {
            // If the starting text names one of the generators, the dialog opens with the variable
            // option on and that generator selected.
            var useVariableGenerator = _data.Generators.FirstOrDefault(entry => _data.ContentTextBefore == entry.Name);
            if (useVariableGenerator != null)
            {
              _view.UseVariable = true;
              _view.SelectedGenerator = useVariableGenerator;
            }
          }

          // In every other case no generator is selected, and the starting text goes into the text
          // box, or an empty string when that text is null or empty.
          if (!_view.UseVariable)
          {
            _view.SelectedGenerator = null;

            if (string.IsNullOrEmpty(_data.ContentTextBefore))
            {
              _view.SelectedTableEntryValue = string.Empty;
            }
            else
            {
              _view.SelectedTableEntryValue = _data.ContentTextBefore;
            }
          }
          _view.SelectContent();
        }
      }
      catch(Exception exception)
      {
        ManageException(ErrorType.SessionExpired, exception);
      }
    }

    #endregion
  }
}

/*
 * Pushes a text editor model into a registered view and subscribes to that view's Actions_Needed
 * event. RegisterView must run first, since DisplayData reads the stored view. Failures in
 * registering or displaying go to ManageException as system errors, while failures in
 * unsubscribing are swallowed.
 */
using System;
using System.Resources;
using Almevan.Shared.Util;
using static Almevan.Shared.Util.ResourceUtil;

#pragma warning disable IDE0007
#pragma warning disable CS1591
namespace Almevan.Shared.UI.Presentation
{
  public class TextEditorControlPresenter : PresenterBase
  {
    private ITextEditorControlView _view;
    private ResourceManager        _resourceManager;

    public void RegisterView(ITextEditorControlView view, ResourceManager resourceManager)
    {
      try
      {
        base.RegisterView(view, resourceManager);
        // If the base registration fails, the view stays unset, so a later DisplayData throws and
        // that error is handled as a system error.
        if ( IsViewRegistered )
        {
          _view            = view;
          _resourceManager = resourceManager;
          _view.Actions_Needed += this.View_Actions_Needed;
        }
      }
      catch ( Exception ex )
      {
        ManageException(ErrorType.System, ex);
      }
    }

    public void UnregisterView()
    {
      try
      {
        // Calling this before any successful registration does nothing.
        if ( _view != null )
          _view.Actions_Needed -= this.View_Actions_Needed;
      }
      catch
      {
        // ignored
      }
    }

    public void DisplayData(TextBoxEditorModel data)
    {
      try
      {
        _view.TextBoxEditor = data;
      }
      catch ( Exception ex )
      {
        ManageException(ErrorType.System, ex);
      }
    }

    #region Events Handling
    private void View_Actions_Needed(object sender, TextSelectionActionsNeededEventArgs e)
    {
    }
    #endregion
  }
}

/*
 * Connects a string generator settings view to its listeners. RegisterView lets PresenterBase
 * register the view, and only if that succeeds does it keep the view and subscribe to its property
 * changes. It subscribes to no reset-sequence event and asks for no display initialization.
 * DisplayData and RefreshDisplay then set and rebind the view's settings, and they need
 * RegisterView to have stored _view first. Every property change is passed on through
 * GeneratorSettings_PropertyChanged with no filtering.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using Almevan.Shared.Util;
using Crypto = System.Security.Cryptography;

namespace Almevan.Shared.UI.Presentation
{
  /// <summary>
  /// Presenter for generator settings string control.
  /// </summary>
  public class GeneratorSettingsStringControlPresenter : PresenterBase
  {
    #region Attributes

    private IGeneratorSettingsStringControlView _view;
    private ResourceManager _resourceManager;

    #endregion

    #region Events

    public event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;

    #endregion

    #region Register/Unregister

    public void RegisterView(IGeneratorSettingsStringControlView view, ResourceManager resourceManager)
    {
      try
      {
        // IsViewRegistered, tested next, depends on this call, so the order matters.
        base.RegisterView(view, resourceManager);

        if (IsViewRegistered)
        {
          _view = view;
          _resourceManager = resourceManager;

          _view.GeneratorSettings_PropertyChanged += new EventHandler<PropertyChangedEventArgs>(View_GeneratorSettings_PropertyChanged);
        }
      }
      catch (Exception ex)
      {
        ManageException(ErrorType.Application, ex);
      }
    }

    /// <summary>
    /// Removes the handler by delegate equality, ignores any exception and leaves _view set.
    /// </summary>
    public void UnregisterView()
    {
      try
      {
        if (_view != null)
        {
          _view.GeneratorSettings_PropertyChanged -= new EventHandler<PropertyChangedEventArgs>(View_GeneratorSettings_PropertyChanged);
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
    public void DisplayData(GeneratorSettingsStringModel data)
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

    /// <summary>
    /// Forwards every property name. Unlike the other handlers here, it has no try, so an exception
    /// from a subscriber propagates back to whatever raised the view's event instead of reaching
    /// ManageException.
    /// </summary>
    private void View_GeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      OnGeneratorSettings_PropertyChanged(sender, e);
    }

    #endregion

    #region GeneratorSettings Events Invocation

    /// <summary>
    /// The null check skips raising when no one has subscribed.
    /// </summary>
    protected void OnGeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (GeneratorSettings_PropertyChanged != null)
      {
        GeneratorSettings_PropertyChanged(sender, e);
      }
    }

    #endregion
  }
}

/*
 * Connects an SQL query generator settings view to its listeners. RegisterView lets PresenterBase
 * register the view, and only when IsViewRegistered is then true does it keep the view, subscribe
 * to property changes and reset-sequence clicks, and tell the view to show its SQL query control.
 * DisplayData hands the view its settings, and RefreshDisplay asks it to rebind. Both expect
 * RegisterView to have run first, because an unset _view makes them fail into ManageException.
 * Property changes reach GeneratorSettings_PropertyChanged, except the use-limitation property,
 * which this presenter holds back.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using Almevan.Shared.Util;
using Almevan.Connectors;
using Crypto = System.Security.Cryptography;

namespace Almevan.Shared.UI.Presentation
{
  /// <summary>
  /// Presenter for generator settings SQL query control.
  /// </summary>
  public class GeneratorSettingsSQLQueryControlPresenter : PresenterBase
  {
    #region Attributes

    private IGeneratorSettingsSQLQueryControlView _view;
    private ResourceManager _resourceManager;

    #endregion

    #region Events

    public event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;

    #endregion

    #region Register/Unregister

    public void RegisterView(IGeneratorSettingsSQLQueryControlView view, ResourceManager resourceManager)
    {
      try
      {
        // Registration with the base decides IsViewRegistered, so it must precede the check below.
        base.RegisterView(view, resourceManager);

        if (IsViewRegistered)
        {
          _view = view;
          _resourceManager = resourceManager;

          _view.GeneratorSettings_PropertyChanged += new EventHandler<PropertyChangedEventArgs>(View_GeneratorSettings_PropertyChanged);

          _view.ResetSequence_Clicked += new EventHandler<EventArgs>(View_ResetSequence_Clicked);

          // Here ShowSQLQueryControl takes the place of an InitializeDisplay call. It runs after
          // the subscriptions are in place.
          _view.ShowSQLQueryControl();
        }
      }
      catch (Exception ex)
      {
        ManageException(ErrorType.Application, ex);
      }
    }

    /// <summary>
    /// Detaches the same handlers by delegate equality and swallows any error. The view reference
    /// is kept.
    /// </summary>
    public void UnregisterView()
    {
      try
      {
        if (_view != null)
        {
          _view.GeneratorSettings_PropertyChanged -= new EventHandler<PropertyChangedEventArgs>(View_GeneratorSettings_PropertyChanged);

          _view.ResetSequence_Clicked -= new EventHandler<EventArgs>(View_ResetSequence_Clicked);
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
    public void DisplayData(GeneratorSettingsSQLQueryModel data)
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
        // Only the use-limitation property is filtered out. Any other name, including one the view
        // raises during ShowSQLQueryControl, is forwarded with the original sender.
        if (e.PropertyName != GeneratorSettingsSQLQueryModel.PROPERTY_USE_LIMITATION)
        {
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
        // Clicking reset before settings are displayed has no effect.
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

    #endregion

    #region GeneratorSettings Events Invocation

    /// <summary>
    /// With no listener attached, the change is dropped. A listener's exception propagates to the
    /// handler's catch.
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

/*
 * Connects an information box view's close event to hiding a tooltip of the type given at
 * construction. RegisterView stores the view and subscribes, UnregisterView detaches the handler,
 * and errors from registration or closing go to ManageException.
 */
using System;
using Almevan.Shared.Util;
using System.Resources;

namespace Almevan.Shared.UI.Presentation
{
  public class InformationBoxPresenter : PresenterBase
  {
    #region Fields (2) 

    private IInformationBoxView _view;
    private ResourceManager _resourceManager;

    #endregion Fields 

    #region Constructors (2) 

    /// <summary>
    /// Leaves ToolTipType null, so closing the box hides no tooltip.
    /// </summary>
    public InformationBoxPresenter()
      : this(null)
    {

    }

    public InformationBoxPresenter(ToolTipType? toolTipType)
    {
      ToolTipType = toolTipType;
    }

    #endregion Constructors 

    #region Properties (1) 

    public ToolTipType? ToolTipType { get; private set; }

    #endregion Properties 

    #region Methods (2) 

    // Public Methods (2) 

    public void RegisterView(IInformationBoxView view, ResourceManager resourceManager)
    {
      try
      {
        base.RegisterView(view, resourceManager);

        _view = view;
        _resourceManager = resourceManager;

        // Each RegisterView call adds another handler, so closing runs it once per registration.
        _view.Close_Clicked += new EventHandler<System.EventArgs>(View_Close_Clicked);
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
          // A new delegate still removes the earlier one, because delegates to the same method on
          // the same instance compare equal.
          _view.Close_Clicked -= new EventHandler<System.EventArgs>(View_Close_Clicked);
        }
      }
      catch
      { }
    }
    
    #endregion Methods 
    
    #region Event Methods (1)
    
    // Private Methods (1) 
    
    private void View_Close_Clicked(object sender, System.EventArgs e)
    {
      try
      {
        // Null means no tooltip type was supplied.
        if (ToolTipType != null)
        {
          ToolTipUtil.HideToolTip(ToolTipType.Value);
        }
      }
      catch (Exception exc)
      {
        ManageException(ErrorType.Generic, exc);
      }
    }
    
    #endregion Event Methods
  }
}

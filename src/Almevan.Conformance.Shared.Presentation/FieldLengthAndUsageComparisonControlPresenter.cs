/*
 * Passes a field length and usage comparison model to a registered view. RegisterView must succeed
 * first, because DisplayData writes straight through the stored view reference and sends any
 * exception to ManageException as a major report.
 */
using System;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.Util;
using Almevan.Shared.UI.Presentation;
namespace Almevan.Conformance.Shared.Presentation
{
  public class FieldLengthAndUsageComparisonControlPresenter: PresenterBase
  {
    private IFieldLengthAndUsageComparisonControlView _view;
    private ResourceManager                           _resourceManager;
    public void RegisterView(IFieldLengthAndUsageComparisonControlView view, ResourceManager resourceManager)
    {
      try
      {
        base.RegisterView(view, resourceManager);
        // The view and resource manager are stored only when the base registration reports
        // success, so a failed registration leaves both fields null.
        if (this.IsViewRegistered == true)
        {
          _resourceManager  = resourceManager;
          _view             = view;
        }
      }
      catch (Exception exception)
      {
        this.ManageException(ErrorType.MajorReport, exception);
      }
    }
    public void UnregisterView()
    {
      try
      {
      }
      catch { }
    }
    public void DisplayData(FieldLengthAndUsageComparisonModel data)
    {
      try
      {
        _view.FieldLengthAndUsageComparisonData = data;
      }
      catch (Exception exception)
      {
        this.ManageException(ErrorType.MajorReport, exception);
      }
    }
  }
}

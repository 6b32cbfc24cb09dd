/*
 * Coordinates a gap analysis filter panel made of six child presenters: one element presenter for
 * messages, one data presenter for tables, and four attribute presenters keyed by
 * SpecificationFilterType (Message, Segment, DataType, Table). RegisterView obtains each child
 * from the view and subscribes to its events, and DisplayData then pushes the same
 * GapAnalysisFilterModel into every child and into the view. Child and view events are raised
 * again as this presenter's own events, and the attribute ones are tagged with the filter type
 * they came from, so a parent only needs to subscribe here. RegisterView must run before
 * DisplayData or any handler, because they use the fields it fills, and UnregisterView detaches
 * the same handlers.
 */
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using System;
using System.Resources;

namespace Almevan.Conformance.Shared.Presentation
{
  /// <summary>
  /// Gap analysis filter control presenter.
  /// </summary>
  public class GapAnalysisFilterControlPresenter : PresenterBase
  {
    #region Fields

    /// <summary>
    /// Set by RegisterView. The Apply handler reads GapAnalysisFilter back from it, so the view
    /// holds the filter model between DisplayData and Apply.
    /// </summary>
    private IGapAnalysisFilterControlView _view;
    private ResourceManager _resourceManager;

    // Presenter
    private GapAnalysisFilterElementControlPresenter _messageFilterElementPresenter;
    /// <summary>
    /// Typed as the data presenter rather than the element presenter. Its check changes go out
    /// through the same FilterElement_CheckedChanged event as the message element presenter's.
    /// </summary>
    private GapAnalysisFilterDataControlPresenter _tableFilterElementPresenter;
    /// <summary>
    /// The four attribute presenters share one type and differ only in the SpecificationFilterType
    /// used to obtain them, which decides which handler each is wired to.
    /// </summary>
    private GapAnalysisFilterAttributeControlPresenter _messageFilterAttributePresenter;
    private GapAnalysisFilterAttributeControlPresenter _segmentFilterAttributePresenter;
    private GapAnalysisFilterAttributeControlPresenter _dataTypeFilterAttributePresenter;
    private GapAnalysisFilterAttributeControlPresenter _tableFilterAttributePresenter;

    #endregion

    #region Events

    /// <summary>
    /// Raised only when the view's Apply is clicked, not on each check change, and it carries the
    /// model read from the view at that moment.
    /// </summary>
    public event EventHandler<GapAnalysisFilterChangedEventArgs> GapAnalysisFilter_DataChanged;

    public event EventHandler<GapAnalysisElementsSelectionChangedEventArgs> Elements_SelectionChanged;

    /// <summary>
    /// The arguments carry only which filter type changed, because the child's own EventArgs are
    /// replaced by the forwarding handlers.
    /// </summary>
    public event EventHandler<GapAnalysisAttributesSelectionChangedEventArgs> Attributes_SelectionChanged;

    /// <summary>
    /// The view's ObjectEventArgs are passed through unchanged, but the sender becomes this
    /// presenter.
    /// </summary>
    public event EventHandler<ObjectEventArgs> ExpandedPanel_Changed;

    /// <summary>
    /// Shared by both element presenters, with this presenter as sender and EventArgs.Empty as
    /// arguments, so subscribers cannot tell which child fired.
    /// </summary>
    public event EventHandler<EventArgs> FilterElement_CheckedChanged;

    #endregion

    #region Interface

    public void RegisterView(IGapAnalysisFilterControlView view, ResourceManager resourceManager)
    {
      try
      {
        // Base registration runs first, and the view's own Apply and panel events are hooked
        // before any child is created.
        base.RegisterView(view, resourceManager);

        this._view = view;
        this._resourceManager = resourceManager;
        this._view.Apply_Clicked += new EventHandler<EventArgs>(this.View_Apply_Clicked);
        this._view.ExpandedPanel_Changed += new EventHandler<ObjectEventArgs>(this.View_ExpandedPanel_Changed);

        // Filter element
        this._messageFilterElementPresenter = this._view.ShowGapAnalysisFilterElementControl();
        // The view creates the child presenter and returns it, and subscribing immediately makes
        // its events reach this class from then on.
        this._messageFilterElementPresenter.Elements_SelectionChanged += new EventHandler<GapAnalysisElementsSelectionChangedEventArgs>(this.MessageFilterElementPresenter_Elements_SelectionChanged);
        this._messageFilterElementPresenter.Element_CheckedChanged += new EventHandler<EventArgs>(this.MessageFilterElementPresenter_Element_CheckedChanged);

        this._tableFilterElementPresenter = view.ShowGapAnalysisFilterDataControl();
        this._tableFilterElementPresenter.Data_CheckedChanged += new EventHandler<EventArgs>(this.TableFilterElementPresenter_Data_CheckedChanged);

        // Filter attribute
        this._messageFilterAttributePresenter = this._view.ShowGapAnalysisFilterAttributeControl(SpecificationFilterType.Message);
        // Each ShowGapAnalysisFilterAttributeControl call returns a separate presenter, and each
        // one gets its own handler that stamps the matching filter type.
        this._messageFilterAttributePresenter.Attributes_SelectionChanged += new EventHandler<EventArgs>(this.MessageFilterAttributePresenter_Attributes_SelectionChanged);
        
        this._segmentFilterAttributePresenter = this._view.ShowGapAnalysisFilterAttributeControl(SpecificationFilterType.Segment);
        this._segmentFilterAttributePresenter.Attributes_SelectionChanged += new EventHandler<EventArgs>(this.SegmentFilterAttributePresenter_Attributes_SelectionChanged);

        this._dataTypeFilterAttributePresenter = this._view.ShowGapAnalysisFilterAttributeControl(SpecificationFilterType.DataType);
        this._dataTypeFilterAttributePresenter.Attributes_SelectionChanged += new EventHandler<EventArgs>(this.DataTypeFilterAttributePresenter_Attributes_SelectionChanged);

        this._tableFilterAttributePresenter = this._view.ShowGapAnalysisFilterAttributeControl(SpecificationFilterType.Table);
        this._tableFilterAttributePresenter.Attributes_SelectionChanged += new EventHandler<EventArgs>(this.TableFilterAttributePresenter_Attributes_SelectionChanged);
      }
      catch (Exception ex)
      {
        // If wiring fails partway, children already obtained stay subscribed, and the null checks
        // in UnregisterView skip the ones never created.
        ManageException(ErrorType.Technical, ex);
      }
    }

    public void DisplayData(GapAnalysisFilterModel data, string referenceProfileName, string comparedProfileName)
    {
      try
      {
        // With null data the children are left untouched, but the view is still given null below.
        if (data != null)
        {
          // Runs first because the element presenter re-sorts data.AllMessages in place, so the
          // attribute presenters and the view receive the sorted collections.
          this._messageFilterElementPresenter.DisplayData(data);
          this._tableFilterElementPresenter.DisplayData(data);

          // Each attribute presenter receives the same model together with its own filter type and
          // both profile names.
          this._messageFilterAttributePresenter.DisplayData(data, SpecificationFilterType.Message, referenceProfileName, comparedProfileName);
          this._segmentFilterAttributePresenter.DisplayData(data, SpecificationFilterType.Segment, referenceProfileName, comparedProfileName);
          this._dataTypeFilterAttributePresenter.DisplayData(data, SpecificationFilterType.DataType, referenceProfileName, comparedProfileName);
          this._tableFilterAttributePresenter.DisplayData(data, SpecificationFilterType.Table, referenceProfileName, comparedProfileName);
        }

        this._view.GapAnalysisFilter = data;
      }
      catch (Exception ex)
      {
        ManageException(ErrorType.Technical, ex);
      }
    }

    public void SetAttributeTabVisible(SpecificationFilterType specificationFilterType)
    {
      try
      {
        this._view.SetAttributeTabVisible(specificationFilterType);
      }
      catch (Exception ex)
      {
        ManageException(ErrorType.Technical, ex);
      }
    }

    /// <summary>
    /// Removing through new delegate instances works because delegates compare equal when they
    /// share a target and a method.
    /// </summary>
    public void UnregisterView()
    {
      try
      {
        // Each reference is checked separately so this can run after a failed or skipped
        // RegisterView.
        if (this._view != null)
        {
          this._view.Apply_Clicked -= new EventHandler<EventArgs>(this.View_Apply_Clicked);
          this._view.ExpandedPanel_Changed -= new EventHandler<ObjectEventArgs>(this.View_ExpandedPanel_Changed);
        }
        if (this._messageFilterElementPresenter != null)
        {
          this._messageFilterElementPresenter.Elements_SelectionChanged -= new System.EventHandler<GapAnalysisElementsSelectionChangedEventArgs>(this.MessageFilterElementPresenter_Elements_SelectionChanged);
          this._messageFilterElementPresenter.Element_CheckedChanged -= new EventHandler<EventArgs>(this.MessageFilterElementPresenter_Element_CheckedChanged);
        }
        if (this._tableFilterElementPresenter != null)
        {

          this._tableFilterElementPresenter.Data_CheckedChanged -= new EventHandler<EventArgs>(this.TableFilterElementPresenter_Data_CheckedChanged);

        }
        if (this._messageFilterAttributePresenter != null)
        {
          this._messageFilterAttributePresenter.Attributes_SelectionChanged -= new EventHandler<EventArgs>(this.MessageFilterAttributePresenter_Attributes_SelectionChanged);
        }
        if (this._segmentFilterAttributePresenter != null)
        {
          this._segmentFilterAttributePresenter.Attributes_SelectionChanged -= new EventHandler<EventArgs>(this.SegmentFilterAttributePresenter_Attributes_SelectionChanged);
        }
        if (this._dataTypeFilterAttributePresenter != null)
        {
          this._dataTypeFilterAttributePresenter.Attributes_SelectionChanged -= new EventHandler<EventArgs>(this.DataTypeFilterAttributePresenter_Attributes_SelectionChanged);
        }
        if (this._tableFilterAttributePresenter != null)
        {
          this._tableFilterAttributePresenter.Attributes_SelectionChanged -= new EventHandler<EventArgs>(this.TableFilterAttributePresenter_Attributes_SelectionChanged);
        }
      }
      catch (Exception)
      {
        
      }
    }

    #endregion

    #region Private methods

    // Events View
    private void View_Apply_Clicked(object sender, EventArgs e)
    {
      // The filter is read from the view at click time rather than from anything cached by this
      // presenter.
      GapAnalysisFilterChangedEventArgs model = new GapAnalysisFilterChangedEventArgs(this._view.GapAnalysisFilter);
      // The view's sender is passed through unchanged to subscribers.
      this.OnGapAnalysisFilter_DataChanged(sender, model);
    }

    private void View_ExpandedPanel_Changed(object sender, ObjectEventArgs e)
    {
      this.OnExpandedPanel_Changed(this, e);
    }

    // Events Presenters
    private void MessageFilterElementPresenter_Elements_SelectionChanged(object sender, GapAnalysisElementsSelectionChangedEventArgs e)
    {
      // The child presenter stays the sender, unlike the check-change forwarding below.
      OnElements_SelectionChanged(sender, e);
    }

    private void MessageFilterElementPresenter_Element_CheckedChanged(object sender, EventArgs e)
    {
      OnFilterElement_CheckedChanged(this, EventArgs.Empty);
    }

    private void TableFilterElementPresenter_Data_CheckedChanged(object sender, EventArgs e)
    {
      OnFilterElement_CheckedChanged(this, EventArgs.Empty);
    }

    private void MessageFilterAttributePresenter_Attributes_SelectionChanged(object sender, EventArgs e)
    {
      // Defines message as the type of attribute the user selection has changed for.
      this.OnAttributes_SelectionChanged(sender, new GapAnalysisAttributesSelectionChangedEventArgs(SpecificationFilterType.Message));
    }

    private void SegmentFilterAttributePresenter_Attributes_SelectionChanged(object sender, EventArgs e)
    {
      // Defines segment as the type of attribute the user selection has changed for.
      this.OnAttributes_SelectionChanged(sender, new GapAnalysisAttributesSelectionChangedEventArgs(SpecificationFilterType.Segment));
    }

    private void DataTypeFilterAttributePresenter_Attributes_SelectionChanged(object sender, EventArgs e)
    {
      // Defines data type as the type of attribute the user selection has changed for.
      this.OnAttributes_SelectionChanged(sender, new GapAnalysisAttributesSelectionChangedEventArgs(SpecificationFilterType.DataType));
    }

    private void TableFilterAttributePresenter_Attributes_SelectionChanged(object sender, EventArgs e)
    {
      // Defines table as the type of attribute the user selection has changed for.
      this.OnAttributes_SelectionChanged(sender, new GapAnalysisAttributesSelectionChangedEventArgs(SpecificationFilterType.Table));
    }

    // Event raisers
    private void OnGapAnalysisFilter_DataChanged(object sender, GapAnalysisFilterChangedEventArgs e)
    {
      // An event with no subscribers is null, and invoking it would throw NullReferenceException.
      if (this.GapAnalysisFilter_DataChanged != null)
      {
        this.GapAnalysisFilter_DataChanged(sender, e);
      }
    }

    protected void OnElements_SelectionChanged(object sender, GapAnalysisElementsSelectionChangedEventArgs e)
    {
      if (this.Elements_SelectionChanged != null)
      {
        this.Elements_SelectionChanged(sender, e);
      }
    }

    protected void OnAttributes_SelectionChanged(object sender, GapAnalysisAttributesSelectionChangedEventArgs e)
    {
      if (this.Attributes_SelectionChanged != null)
      {
        this.Attributes_SelectionChanged(sender, e);
      }
    }

    protected void OnExpandedPanel_Changed(object sender, ObjectEventArgs e)
    {
      if (this.ExpandedPanel_Changed != null)
      {
        this.ExpandedPanel_Changed(sender, e);
      }
    }

    protected void OnFilterElement_CheckedChanged(object sender, EventArgs e)
    {
      if (this.FilterElement_CheckedChanged != null)
      {
        FilterElement_CheckedChanged(sender, e);
      }
    }
    #endregion
  }
}

/*
 * Presents the tree of messages, segments and fields whose selection the user toggles in the gap
 * analysis filter. DisplayData sorts the model's messages by key and each message's list by Name
 * before handing the model to the view. Select-all and unselect-all requests for a field or a
 * segment walk every message type, message and segment in the view's model. They set SelectionType
 * on each node that matches the clicked one by field Description or by segment Name, then refresh
 * the view's select-all check box and raise Element_CheckedChanged. RegisterView must succeed
 * first, since it sets the view that every handler walks and subscribes those handlers.
 */
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using System;
using System.Linq;
using System.Resources;

namespace Almevan.Conformance.Shared.Presentation
{
  /// <summary>
  /// Gap analysis filter element control presenter.
  /// </summary>
  public class GapAnalysisFilterElementControlPresenter : PresenterBase
  {
    #region Fields

    /// <summary>
    /// Every bulk selection handler walks the model held in this view's GapAnalysisFilter, read
    /// fresh at each click.
    /// </summary>
    private IGapAnalysisFilterElementControlView _view;
    private ResourceManager _resourceManager;
    #endregion    
   
    public GapAnalysisFilterElementControlPresenter()
      : base()
    {
    }

    #region Events
    /// <summary>
    /// Forwarded from the view with the original sender and arguments.
    /// </summary>
    public event EventHandler<GapAnalysisElementsSelectionChangedEventArgs> Elements_SelectionChanged;

    /// <summary>
    /// Raised for the view's own check changes and after every bulk select or unselect, always with
    /// this presenter as sender.
    /// </summary>
    public event EventHandler<EventArgs> Element_CheckedChanged;
    #endregion

    #region Interface

    public void RegisterView(IGapAnalysisFilterElementControlView view, ResourceManager resourceManager)
    {
      try
      {
        base.RegisterView(view, resourceManager);
        // Handlers are wired only if the base accepted the view. Otherwise _view stays null and
        // UnregisterView does nothing.
        if (this.IsViewRegistered)
        {
          this._view = view;
          this._resourceManager = resourceManager;
          this._view.Elements_SelectionChanged += new EventHandler<GapAnalysisElementsSelectionChangedEventArgs>(this.View_Elements_SelectionChanged);
          this._view.Element_CheckedChanged += new EventHandler<EventArgs>(this.View_Element_CheckedChanged);
          // The four bulk handlers share one argument type, and SelectedObject carries the clicked
          // node, either a field or a segment.
          this._view.Field_SelectAllClicked += new EventHandler<GapAnalysisElementsSelectionChangedEventArgs>(this.View_Field_SelectAllClicked);
          this._view.Field_UnselectAllClicked += new EventHandler<GapAnalysisElementsSelectionChangedEventArgs>(this.View_Field_UnselectAllClicked);
          this._view.Segment_SelectAllClicked += new EventHandler<GapAnalysisElementsSelectionChangedEventArgs>(this.View_Segment_SelectAllClicked);
          this._view.Segment_UnselectAllClicked += new EventHandler<GapAnalysisElementsSelectionChangedEventArgs>(this.View_Segment_UnselectAllClicked);
          // A data change in the view triggers recomputing the selected messages from the node
          // tree.
          this._view.Elements_DataChanged += new EventHandler<EventArgs>(this.View_Elements_DataChanged);
        }
      }
      catch (Exception ex)
      {
        base.ManageException(ErrorType.Technical, ex);
      }
    }

    public void DisplayData(GapAnalysisFilterModel data)
    {
      try
      {
        // With null data no sorting happens, and the view simply receives null.
        if (data != null)
        {
          // Sort entries
          data.AllMessages = data.AllMessages.OrderBy(m => m.Key).ToDictionary(p => p.Key, p => p.Value);

          // The sorted dictionary has already replaced the old one, and this loop swaps each value
          // for a copy ordered by Name. For example, a list holding entries named B then A becomes
          // A then B.
          for (int i = 0; i < data.AllMessages.Keys.Count; i++)
          {
            data.AllMessages[data.AllMessages.Keys.ElementAt(i)] = data.AllMessages[data.AllMessages.Keys.ElementAt(i)].OrderBy(m => m.Name).ToList();
          }
        }

        // The model was changed in place, so the caller's reference, which is shared with the
        // parent presenter, also sees the sorted collections.
        this._view.GapAnalysisFilter = data;
      }
      catch (Exception ex)
      {
        this.ManageException(ErrorType.Technical, ex);
      }
    }

    public void UnregisterView()
    {
      try
      {
        // Skips removal when registration never stored a view.
        if (this._view != null)
        {
          this._view.Elements_SelectionChanged -= new EventHandler<GapAnalysisElementsSelectionChangedEventArgs>(this.View_Elements_SelectionChanged);
          this._view.Element_CheckedChanged -= new EventHandler<EventArgs>(this.View_Element_CheckedChanged);
          this._view.Field_SelectAllClicked -= new EventHandler<GapAnalysisElementsSelectionChangedEventArgs>(this.View_Field_SelectAllClicked);
          this._view.Field_UnselectAllClicked -= new EventHandler<GapAnalysisElementsSelectionChangedEventArgs>(this.View_Field_UnselectAllClicked);
          this._view.Segment_SelectAllClicked -= new EventHandler<GapAnalysisElementsSelectionChangedEventArgs>(this.View_Segment_SelectAllClicked);
          this._view.Segment_UnselectAllClicked -= new EventHandler<GapAnalysisElementsSelectionChangedEventArgs>(this.View_Segment_UnselectAllClicked);
          this._view.Elements_DataChanged -= new EventHandler<EventArgs>(this.View_Elements_DataChanged);
        }
      }
      catch (Exception)
      {

      }
    }

    #endregion

    #region Private methods

    // Events View
    private void View_Elements_SelectionChanged(object sender, GapAnalysisElementsSelectionChangedEventArgs e)
    {
      this.OnElements_SelectionChanged(sender, e);
    }

    private void View_Element_CheckedChanged(object sender, EventArgs e)
    {
      // The sender is replaced with this presenter, as it is after bulk changes.
      this.OnElement_CheckedChanged(this, e);
    }

    private void View_Field_SelectAllClicked(object sender, GapAnalysisElementsSelectionChangedEventArgs e)
    {
      try
      {
        // If the clicked object is not a field node, the as-cast yields null and nothing changes
        // or is raised.
        FieldLinkFilterNode currentFieldNode = e.SelectedObject as FieldLinkFilterNode;
        if (currentFieldNode != null)
        {
          // Matching is by Description across all messages. For example, clicking a field
          // described as X selects every field described as X in every message, not only the one
          // clicked.
          foreach (MsgTypeNode currentMessageTypeNode in this._view.GapAnalysisFilter.MsgTypeNodes)
          {
            foreach (MessageFilterNode currentMessageFilterNode in currentMessageTypeNode.MessageFilterNodes)
            {
              foreach (SegmentLinkFilterNode currentSegmentNode in currentMessageFilterNode.SegmentLinkFilterNodes)
              {
                // The recursive walk descends through segment groups and nested fields to reach
                // each candidate.
                this.SegmentNode_Field_SetSelectionTypeRec(currentSegmentNode, currentFieldNode.Description, SelectionType.Selected);
              }
            }
          }

          // The select-all box is refreshed only after the tree has changed, and then the parent
          // is notified.
          this._view.ManageChkSelectAllElement();
          OnElement_CheckedChanged(this, EventArgs.Empty);
        }
      }
      catch (Exception ex)
      {
        this.ManageException(ErrorType.Technical, ex);
      }
    }

    private void View_Field_UnselectAllClicked(object sender, GapAnalysisElementsSelectionChangedEventArgs e)
    {
      try
      {
        FieldLinkFilterNode currentFieldNode = e.SelectedObject as FieldLinkFilterNode;
        if (currentFieldNode != null)
        {
          foreach (MsgTypeNode currentMessageTypeNode in this._view.GapAnalysisFilter.MsgTypeNodes)
          {
            foreach (MessageFilterNode currentMessageFilterNode in currentMessageTypeNode.MessageFilterNodes)
            {
              foreach (SegmentLinkFilterNode currentSegmentNode in currentMessageFilterNode.SegmentLinkFilterNodes)
              {
                // Identical to the select walk except that matches are set to Unselected.
                this.SegmentNode_Field_SetSelectionTypeRec(currentSegmentNode, currentFieldNode.Description, SelectionType.Unselected);
              }
            }
          }

          this._view.ManageChkSelectAllElement();
          OnElement_CheckedChanged(this, EventArgs.Empty);
        }
      }
      catch (Exception ex)
      {
        this.ManageException(ErrorType.Technical, ex);
      }
    }

    private void View_Segment_SelectAllClicked(object sender, GapAnalysisElementsSelectionChangedEventArgs e)
    {
      try
      {
        // Segments are matched by Name rather than Description, again across every message in the
        // model.
        SegmentLinkFilterNode currentSegmentNode = e.SelectedObject as SegmentLinkFilterNode;
        if (currentSegmentNode != null)
        {
          foreach (MsgTypeNode currentMessageTypeNode in this._view.GapAnalysisFilter.MsgTypeNodes)
          {
            foreach (MessageFilterNode currentMessageFilterNode in currentMessageTypeNode.MessageFilterNodes)
            {
              foreach (SegmentLinkFilterNode currentSegmentNode2 in currentMessageFilterNode.SegmentLinkFilterNodes)
              {
                // Each top-level segment of each message is compared by Name, and groups are
                // searched recursively.
                this.SegmentNode_Segment_SetSelectionTypeRec(currentSegmentNode2, currentSegmentNode.Name, SelectionType.Selected);
              }
            }
          }

          this._view.ManageChkSelectAllElement();
          OnElement_CheckedChanged(this, EventArgs.Empty);
        }
      }
      catch (Exception ex)
      {
        this.ManageException(ErrorType.Technical, ex);
      }
    }

    private void View_Segment_UnselectAllClicked(object sender, GapAnalysisElementsSelectionChangedEventArgs e)
    {
      try
      {
        SegmentLinkFilterNode currentSegmentNode = e.SelectedObject as SegmentLinkFilterNode;
        if (currentSegmentNode != null)
        {
          foreach (MsgTypeNode currentMessageTypeNode in this._view.GapAnalysisFilter.MsgTypeNodes)
          {
            foreach (MessageFilterNode currentMessageFilterNode in currentMessageTypeNode.MessageFilterNodes)
            {
              foreach (SegmentLinkFilterNode currentSegmentNode2 in currentMessageFilterNode.SegmentLinkFilterNodes)
              {
                // Identical to the select walk except that matches are set to Unselected.
                this.SegmentNode_Segment_SetSelectionTypeRec(currentSegmentNode2, currentSegmentNode.Name, SelectionType.Unselected);
              }
            }
          }
          this._view.ManageChkSelectAllElement();
          OnElement_CheckedChanged(this, EventArgs.Empty);
        }
      }
      catch (Exception ex)
      {
        this.ManageException(ErrorType.Technical, ex);
      }
    }
    private void View_Elements_DataChanged(object sender, EventArgs e)
    {
      try
      {
       // Recomputes the model's selected messages from its own node tree, and any failure is
       // reported as a technical error.
       this._view.GapAnalysisFilter.UpdateSelectedMessages(this._view.GapAnalysisFilter.MsgTypeNodes);
      }
      catch (Exception ex)
      {
        this.ManageException(ErrorType.Technical, ex);
      }
    }
    // Event raisers
    protected void OnElements_SelectionChanged(object sender, GapAnalysisElementsSelectionChangedEventArgs e)
    {
      // An event with no subscribers is null, and invoking it would throw NullReferenceException.
      if (this.Elements_SelectionChanged != null)
      {
        this.Elements_SelectionChanged(sender, e);
      }
    }

    protected void OnElement_CheckedChanged(object sender, EventArgs e)
    {
      if (this.Element_CheckedChanged != null)
      {
        this.Element_CheckedChanged(sender, e);
      }
    }

    #endregion

    #region Private Functions

    /// <summary>
    /// Segments with no children stop the walk. Groups recurse into their child segments, and plain
    /// segments hand each field to the field walker, so segment nodes themselves are never changed
    /// here.
    /// </summary>
    private void SegmentNode_Field_SetSelectionTypeRec(SegmentLinkFilterNode currentSegmentNode, string description, SelectionType selectionType)
    {
      if (currentSegmentNode.ContainsNode)
      {
        if (currentSegmentNode.IsSegmentGroup)
        {
          foreach (SegmentLinkFilterNode currentSegmentNode2 in currentSegmentNode.SegmentLinkFilterNodes)
          {
            this.SegmentNode_Field_SetSelectionTypeRec(currentSegmentNode2, description, selectionType);
          }
        }
        else
        {
          foreach (FieldLinkFilterNode currentFieldNode in currentSegmentNode.FieldLinkFilterNodes)
          {
            this.FieldNode_Field_SetSelectionTypeRec(currentFieldNode, description, selectionType);
          }
        }
      }
    }

    private void FieldNode_Field_SetSelectionTypeRec(FieldLinkFilterNode currentFieldNode, string description, SelectionType selectionType)
    {
      // A match sets the field and stops, so fields nested under a matching field keep their own
      // state. Only non-matching fields with children are searched deeper.
      if (currentFieldNode.Description == description)
      {
        currentFieldNode.SelectionType = selectionType;
      }
      else if (currentFieldNode.ContainsFieldLinkFilter)
      {
        foreach (FieldLinkFilterNode currentFieldNode2 in currentFieldNode.FieldLinkFilterNodes)
        {
          this.FieldNode_Field_SetSelectionTypeRec(currentFieldNode2, description, selectionType);
        }
      }
    }

    /// <summary>
    /// A matching segment, including a group, gets the new SelectionType while its children stay as
    /// they are. Only non-matching groups are searched deeper, and ContainsNode is not consulted.
    /// </summary>
    private void SegmentNode_Segment_SetSelectionTypeRec(SegmentLinkFilterNode currentSegmentNode, string name, SelectionType selectionType)
    {
      if (currentSegmentNode.Name == name)
      {
        currentSegmentNode.SelectionType = selectionType;
      }
      else if (currentSegmentNode.IsSegmentGroup)
      {
        foreach (SegmentLinkFilterNode currentSegmentNode2 in currentSegmentNode.SegmentLinkFilterNodes)
        {
          this.SegmentNode_Segment_SetSelectionTypeRec(currentSegmentNode2, name, selectionType);
        }
      }
    }

    #endregion
  }
}

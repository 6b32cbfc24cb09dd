/*
 * Presents a diagram of nested items (groups hold child items) and dataflows, which are ordered
 * lists of segments each linking an Item1 to an Item2, and turns view events into changes on the
 * model held in _view.Diagram. RegisterView subscribes handlers to the view; they validate input,
 * raise Diagram_PropertyChanging so outside listeners can veto a change, update the model and ask
 * the view to redraw. Context menus are rebuilt on each Actions_Needed request from the current
 * selection, and each entry calls back into a private action method. Dataflow editing is a view
 * mode: a flow is started and extended, then either saved after a naming prompt or cancelled.
 * TempDataflow holds the second half of a flow split by an unlink until that save or cancel.
 * Import merges another diagram's items and flows into the current group, then splices flows whose
 * endpoints share host and port.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.UI.Util;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Connectors;
using Almevan.Connectors.Util;
using Almevan.Report.Util;
using Almevan.ServerAdapter;
using System.Drawing.Imaging;
using ResourceUtil = Almevan.Shared.Util.ResourceUtil;
using FileUtil = Almevan.Shared.Util.FileUtil;
using DiagramUtil = Almevan.Connectors.Util.DiagramUtil;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// Interaction logic for the diagram control presenter.
    /// </summary>
    public class DiagramControlPresenter : PresenterBase
    {
        /// <value>
        /// [PROPERTY_INFORMATION] The property name for the diagram info.
        /// </value>
        public const string PROPERTY_INFORMATION = "Information";

        /// <value>
        /// [_View] Reference on the diagram control view.
        /// </value>
        private IDiagramControlView _view;

        /// <value>
        /// [_ResourceManager] Reference on the resource manager.
        /// </value>
        private System.Resources.ResourceManager _resourceManager = null;

        /// <value>
        /// [_DataflowSegmentInformationPresenter] Reference on the data flow segment information presenter.
        /// </value>
        private DataflowSegmentInformationPresenter _dataflowSegmentInformationPresenter = null;

        /// <value>
        /// [_DataflowSegmentItemInformationPresenter] Reference on the data flow segment item information presenter.
        /// </value>
        private DataflowSegmentItemInformationPresenter _dataflowSegmentItemInformationPresenter = null;

        private bool CutAction { get; set; } = false;

        private List<DiagramItemModel> CopyItemsList { get; set; }

        #region Events

        /// <summary>
        /// Triggered before a property of the diagram or one of his child changes.
        /// </summary>
        public event EventHandler<PropertyChangingEventArgs> Diagram_PropertyChanging;

        /// <summary>
        /// Triggered after a property of the diagram or one of his child changed.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> Diagram_PropertyChanged;

        /// <summary>
        /// Triggered when the refresh button is clicked.
        /// </summary>
        public event EventHandler<EventArgs> Refresh_Clicked;

        #endregion
      
        /// <summary>
        /// Registrates the diagram control view.
        /// </summary>
        /// <param name="view">The diagram control view.</param>
        /// <param name="resourceManager">The resource manager.</param>
        public void RegisterView(IDiagramControlView view, System.Resources.ResourceManager resourceManager)
        {
            // Every handler added below must be matched by a removal in UnregisterView, or a view
            // that is no longer used keeps calling into this presenter.
            try
            {
                // The base class is registered first, and also when view is null; only the
                // diagram-specific wiring below needs a non-null view.
                base.RegisterView(view, resourceManager);
                if (view != null)
                {
                    // _view and _resourceManager are set only here, and most methods read _view
                    // without a null check, so they need RegisterView to have run with a real
                    // view.
                    _view = view;
                    _resourceManager = resourceManager;
                    // Changing and changed notifications from items and dataflows are relayed
                    // through this presenter's own Diagram_PropertyChanging and
                    // Diagram_PropertyChanged events, so outside code can watch and veto edits.
                    _view.DiagramItem_PropertyChanging += View_DiagramItem_PropertyChanging;
                    _view.DiagramItem_PropertyChanged += View_DiagramItem_PropertyChanged;
                    _view.Diagram_Item_Added += View_Diagram_Item_Added;
                    _view.DiagramItem_DoubleClick += View_DiagramItem_DoubleClick;
                    _view.Move_DiagramItems += View_Move_DiagramItems;
                    _view.Insert_DiagramItem += View_Insert_DiagramItem;
                    // The append gesture has two steps: BeforeClick lets this presenter refuse the
                    // item by setting Cancel, and Clicked then performs the append.
                    _view.DiagramItem_AddDataflow_BeforeClick += View_DiagramItem_AddDataflow_BeforeClick;
                    _view.DiagramItem_AddDataflow_Clicked += View_DiagramItem_AddDataflow_Clicked;
                    _view.Diagram_CreateDataflow_Clicked += View_Diagram_CreateDataflow_Clicked;
                    _view.Diagram_NewDataflow_Clicked += View_Diagram_NewDataflow_Clicked;
                    _view.Diagram_JoinDataflow_Clicked += View_Diagram_JoinDataflow_Clicked;
                    _view.Drawings_Dataflow_MouseEnter += View_Drawings_Dataflow_MouseEnter;
                    _view.Drawings_Dataflow_MouseLeave += View_Drawings_Dataflow_MouseLeave;
                    // Each hover and leave pair drives one information window, whose presenter is
                    // kept in a field so that only one window of each kind is open at a time.
                    _view.DataflowSegment_MouseHover += View_DataflowSegment_MouseHover;
                    _view.DataflowSegment_MouseLeave += View_DataflowSegment_MouseLeave;
                    _view.DataflowSegmentItem_MouseHover += View_DataflowSegmentItem_MouseHover;
                    _view.DataflowSegmentItem_MouseLeave += View_DataflowSegmentItem_MouseLeave;
                    // Actions_Needed is how the view asks for context menu entries; the handler
                    // fills the list carried by its arguments.
                    _view.Actions_Needed += View_Actions_Needed;
                    _view.NavigationBar_Breadcrumb_Clicked += View_NavigationBar_Breadcrumb_Clicked;
                    _view.OpenTableView_Clicked += View_OpenTableView_Clicked;

                    CopyItemsList = new List<DiagramItemModel>();
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        /// <summary>
        /// Unregisters the diagram control view.
        /// </summary>
        public void UnregisterView()
        {
            // Only detaches the handlers; _view and the other fields keep their values, and any
            // exception while detaching is ignored by the empty catch.
            try
            {
                // Calling this twice is harmless, because removing a handler that is not attached
                // does nothing in C#.
                if (_view != null)
                {
                    _view.DiagramItem_PropertyChanging -= View_DiagramItem_PropertyChanging;
                    _view.DiagramItem_PropertyChanged -= View_DiagramItem_PropertyChanged;
                    _view.Diagram_Item_Added -= View_Diagram_Item_Added;
                    _view.DiagramItem_DoubleClick -= View_DiagramItem_DoubleClick;
                    _view.Move_DiagramItems -= View_Move_DiagramItems;
                    _view.Insert_DiagramItem -= View_Insert_DiagramItem;
                    _view.DiagramItem_AddDataflow_BeforeClick -= View_DiagramItem_AddDataflow_BeforeClick;
                    _view.DiagramItem_AddDataflow_Clicked -= View_DiagramItem_AddDataflow_Clicked;
                    _view.Diagram_CreateDataflow_Clicked -= View_Diagram_CreateDataflow_Clicked;
                    _view.Diagram_NewDataflow_Clicked -= View_Diagram_NewDataflow_Clicked;
                    _view.Diagram_JoinDataflow_Clicked -= View_Diagram_JoinDataflow_Clicked;
                    _view.Drawings_Dataflow_MouseEnter -= View_Drawings_Dataflow_MouseEnter;
                    _view.Drawings_Dataflow_MouseLeave -= View_Drawings_Dataflow_MouseLeave;
                    _view.DataflowSegment_MouseHover -= View_DataflowSegment_MouseHover;
                    _view.DataflowSegment_MouseLeave -= View_DataflowSegment_MouseLeave;
                    _view.DataflowSegmentItem_MouseHover -= View_DataflowSegmentItem_MouseHover;
                    _view.DataflowSegmentItem_MouseLeave -= View_DataflowSegmentItem_MouseLeave;
                    _view.Actions_Needed -= View_Actions_Needed;
                    _view.NavigationBar_Breadcrumb_Clicked -= View_NavigationBar_Breadcrumb_Clicked;
                    _view.OpenTableView_Clicked -= View_OpenTableView_Clicked;
                }
            }
            catch { }
        }

        /// <summary>
        /// Displays the diagram.
        /// </summary>
        /// <param name="diagram">The diagram to display.</param>
        public void DisplayData(DiagramModel diagram)
        {
            try
            {
                // The loading icon brackets the assignment because setting the view's Diagram is
                // the step where the view takes in the whole model.
                this._view.ShowLoadingIcon();
                _view.Diagram = diagram;
                this._view.HideLoadingIcon();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        /// <summary>
        /// Refresh control
        /// </summary>
        /// <param name="isReadOnly">Is control in readonly mode?</param>
        public void RefreshControl(bool isReadOnly)
        {
            // Sets the flag on the model the view already holds, then assigns the same object back
            // to the Diagram property so the view receives it again with the new read-only state;
            // a diagram must already be displayed.
            _view.Diagram.IsReadOnly = isReadOnly;
            _view.Diagram = _view.Diagram;
        }

        /// <summary>
        /// Gets the diagram menu entries.
        /// </summary>
        /// <returns>List<MenuEntry>.</returns>
        public List<MenuEntry> GetMenuEntries()
        {
            try
            {
                // Passing null makes CreateMenuEntries use only the view's current selection,
                // since each of its tests on the event arguments requires them to be non-null.
                return CreateMenuEntries(null);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }

            // Reached only after an exception, so callers get null rather than an empty list in
            // that case.
            return null;
        }

        /// <summary>
        /// Import a diagram (could be a whole diagram, a DiagramGroup or a DiagramItem).
        /// </summary>
        /// <param name="diagram">The diagram to import.</param>
        public void ImportDiagram(Diagram diagram)
        {
            // Import runs in three phases: items of the imported root go into the current group,
            // then imported dataflows into the diagram, then InterconnectDataflows splices flows
            // that meet at the same host and port. Items come first because a Merge rewrites item
            // ids inside the imported diagram's dataflows, and those dataflows are read only in
            // the second phase.
            try
            {
                // Nothing happens unless the imported diagram has a root and a displayed diagram
                // has a current group; new and replacing items are added to the group being
                // browsed, not to the root.
                if (diagram != null && diagram.RootItem != null && _view.Diagram != null && _view.Diagram.CurrentDiagramGroup != null)
                {
                    this._view.ShowLoadingIcon();
                    // Import sources of the other diagram are registered before any of its items
                    // or dataflows are copied in.
                    _view.Diagram.AddImportSources(diagram.ImportSourceManager);
                    var currentDiagramGroup = _view.Diagram.CurrentDiagramGroup;
                    var rootItem = diagram.RootItem;
                    // These lists collect what this import touched; dataflows later tells
                    // InterconnectDataflows which flows count as imported, all others in the
                    // diagram being treated as existing.
                    var diagramItems = new List<DiagramItemModel>();
                    var dataflows = new List<DataflowModel>();

                    if (rootItem.ContainsItem)
                    {
                        // One slot is requested: GetStartingPoint(1) asks for a free area of 260
                        // by 67 (1 × 67.5 truncated), and its top-left corner offsets each item
                        // created in New mode.
                        var startingPoint = GetStartingPoint(1);
                        foreach (var diagramItemModel in rootItem.Items.Values)
                        {
                            // The model copy is built before the conflict check so the Replace and
                            // New branches can add it directly.
                            var newDiagramItem = new DiagramItemModel(diagramItemModel);
                            var importDiagramMode = ImportDiagramMode.New;
                            // A conflict is an item of the current group with the same Uid; items
                            // without a match are imported as New without any question.
                            var oldDiagramItem = currentDiagramGroup.GetItemByUid(diagramItemModel.Uid);
                            if (oldDiagramItem != null)
                            {
                                var title = ResourceUtil.GetResource(_resourceManager, "ttlDiagramControl_ImportDiagram_ItemAlreadyExists");
                                var message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDiagramControl_ImportDiagram_ItemAlreadyExists"), diagramItemModel.Name);
                                var button1Text = ResourceUtil.GetResource(_resourceManager, "lblDiagramControl_ImportDiagram_ReplaceItem");
                                var button2Text = ResourceUtil.GetResource(_resourceManager, "lblDiagramControl_ImportDiagram_MergeItem");
                                var button3Text = ResourceUtil.GetResource(_resourceManager, "lblDiagramControl_ImportDiagram_CreateItem");
                                // The loading icon is hidden while the modal question is shown and
                                // put back once it is answered.
                                this._view.HideLoadingIcon();
                                var dialogResult = _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.CancelYesNo) { Button1Text = button1Text, Button2Text = button2Text, Button3Text = button3Text });
                                this._view.ShowLoadingIcon();
                                // Answers map No to Replace, Yes to Merge and every other result,
                                // Cancel included, to New, so dismissing the question still
                                // imports the item as a renamed copy.
                                importDiagramMode = (dialogResult == DialogResult.No ? ImportDiagramMode.Replace :
                                    (dialogResult == DialogResult.Yes ? ImportDiagramMode.Merge : ImportDiagramMode.New));
                            }

                            switch (importDiagramMode)
                            {
                                case ImportDiagramMode.Replace:
                                    // Replace keeps the old item's position and rewires the
                                    // diagram's existing dataflows from the old id to the new one
                                    // before the old item leaves the group, so those flows still
                                    // point at an item that is present.
                                    newDiagramItem.Location = oldDiagramItem.Location;
                                    _view.Diagram.ChangeDiagramItemIdInDataflow(oldDiagramItem.Id, newDiagramItem.Id);
                                    currentDiagramGroup.RemoveItem(oldDiagramItem);
                                    currentDiagramGroup.AddItem(newDiagramItem);
                                    diagramItems.Add(newDiagramItem);
                                    break;
                                case ImportDiagramMode.Merge:
                                    // Merge folds the imported data into the existing item, then
                                    // renames the id inside the imported diagram's own dataflows
                                    // so that, when those flows are copied in the next phase, they
                                    // point at the surviving item.
                                    oldDiagramItem.Merge(newDiagramItem);
                                    diagram.ChangeDiagramItemIdInDataflow(newDiagramItem.Id, oldDiagramItem.Id);
                                    diagramItems.Add(oldDiagramItem);
                                    break;
                                case ImportDiagramMode.New:
                                    // A New item gets a name not yet used in the current group,
                                    // and the same text as its display name.
                                    newDiagramItem.Name = currentDiagramGroup.GetUnusedItemName(newDiagramItem.Name);
                                    newDiagramItem.DisplayName = newDiagramItem.Name;
                                    // Point is a struct, so the location is copied, offset and
                                    // assigned back; calling Offset on the property directly would
                                    // change only a temporary copy. An item stored at (10, 20)
                                    // with a starting point of (300, 40) ends up at (310, 60).
                                    var location = newDiagramItem.Location;
                                    location.Offset(startingPoint);
                                    newDiagramItem.Location = location;
                                    currentDiagramGroup.AddItem(newDiagramItem);
                                    diagramItems.Add(newDiagramItem);
                                    break;
                            }
                        }
                    }

                    // Dataflow conflicts are looked up by Uid across the whole diagram, not only
                    // in the current group.
                    if (diagram.ContainsDataflow)
                    {
                        foreach (var diagramDataflow in diagram.Dataflows.Values)
                        {
                            var newDataflow = new DataflowModel(diagramDataflow);
                            var importDiagramMode = ImportDiagramMode.New;
                            var oldDataflow = _view.Diagram.GetDataflowByUid(diagramDataflow.Uid);
                            if (oldDataflow != null)
                            {
                                var title = ResourceUtil.GetResource(_resourceManager, "ttlDiagramControl_ImportDiagram_DataflowAlreadyExists");
                                var message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDiagramControl_ImportDiagram_DataflowAlreadyExists"), diagramDataflow.Name);
                                var button1Text = ResourceUtil.GetResource(_resourceManager, "lblDiagramControl_ImportDiagram_ReplaceDataflow");
                                var button2Text = ResourceUtil.GetResource(_resourceManager, "lblDiagramControl_ImportDiagram_MergeDataflow");
                                var button3Text = ResourceUtil.GetResource(_resourceManager, "lblDiagramControl_ImportDiagram_CreateDataflow");
                                this._view.HideLoadingIcon();
                                var dialogResult = _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.CancelYesNo) { Button1Text = button1Text, Button2Text = button2Text, Button3Text = button3Text });
                                this._view.ShowLoadingIcon();
                                // Same answer mapping as for items: No replaces, Yes merges,
                                // anything else adds a renamed copy.
                                importDiagramMode = (dialogResult == DialogResult.No ? ImportDiagramMode.Replace :
                                    (dialogResult == DialogResult.Yes ? ImportDiagramMode.Merge : ImportDiagramMode.New));
                            }

                            switch (importDiagramMode)
                            {
                                case ImportDiagramMode.Replace:
                                    // Replace removes the stored flow by its id and appends the
                                    // imported copy in its place.
                                    _view.Diagram.RemoveDataflow(oldDataflow.Id);
                                    _view.Diagram.Dataflows.Add(newDataflow);
                                    dataflows.Add(newDataflow);
                                    break;
                                case ImportDiagramMode.Merge:
                                    // Merge keeps the existing flow object, so that object is the
                                    // one recorded for interconnection.
                                    oldDataflow.Merge(newDataflow);
                                    dataflows.Add(oldDataflow);
                                    break;
                                case ImportDiagramMode.New:
                                    // New mode picks a name not used by any dataflow of the
                                    // diagram.
                                    newDataflow.Name = _view.Diagram.GetUnusedDataflowName(newDataflow.Name);
                                    newDataflow.DisplayName = newDataflow.Name;
                                    _view.Diagram.Dataflows.Add(newDataflow);
                                    dataflows.Add(newDataflow);
                                    break;
                            }
                        }
                    }

                    // Runs after both phases so that imported flows can be joined to flows that
                    // were already in the diagram.
                    InterconnectDataflows(diagramItems, dataflows);

                    this._view.HideLoadingIcon();
                    // Browsing into the same group again makes the view show the items and flows
                    // added above.
                    this._view.BrowseInGroup(_view.Diagram.CurrentDiagramGroup);
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        /// <summary>
        /// Gets the updated diagram.
        /// </summary>
        /// <returns>Diagram.</returns>
        public Diagram GetUpdatedDiagram()
        {
            // With no diagram displayed, callers get an empty Diagram instead of an error.
            if (_view.Diagram == null)
            {
                return new Diagram();
            }

            // Converts the view model back to the Diagram object form, the same form ImportDiagram
            // takes as input.
            return _view.Diagram.GetObjectFromModel();
        }

        #region View Event Handlers

        /// <summary>
        /// Eventhanler occuring when the a diagram item is being modified.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments. DataChangingEventArgs. </param>
        private void View_DiagramItem_PropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            try
            {
                var eventArgs = e as DataChangingEventArgs;
                // Outside listeners see the change first; only if none cancelled it do the
                // presenter's own name checks run, and they can still cancel through the same
                // arguments. One event serves both items and dataflows, so the sender is cast to
                // each type and the check for the other type receives null and does nothing.
                if (OnDiagram_PropertyChanging(sender, eventArgs))
                {
                    ManageDiagramItemModelPropertyChanging(sender as DiagramItemModel, eventArgs);
                    ManageDataflowModelPropertyChanging(sender as DataflowModel, eventArgs);
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        /// <summary>
        /// Eventhanler occuring when the a diagram item is modified.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments. PropertyChangedEventArgs. </param>
        private void View_DiagramItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Only relays the notification; the presenter keeps no state that depends on it.
                OnDiagram_PropertyChanged(sender, e);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        /// <summary>
        /// Eventhanler occuring when a new child item is added in the current group of the diagram.<br />
        /// Ex.: New interface engine added.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments. ObjectEventArgs. </param>
        private void View_Diagram_Item_Added(object sender, ObjectEventArgs e)
        {
            try
            {
                // The addition is announced as a ChildItems change on the current group, so a
                // listener can veto it before the new item is named or attached.
                var dataChangingEventArgs = new DataChangingEventArgs(_view.Diagram.CurrentDiagramGroup, DiagramItemModel.PROPERTY_CHILD_ITEMS, null, null);
                if (OnDiagram_PropertyChanging(dataChangingEventArgs.Entity, dataChangingEventArgs))
                {
                    var currentDiagramGroup = _view.Diagram.CurrentDiagramGroup;
                    // Only a DiagramItemModel payload with a current group is handled; other
                    // payloads are ignored.
                    if (e == null || !(e.Object is DiagramItemModel) || currentDiagramGroup == null)
                    {
                        return;
                    }

                    var addedDiagramItem = e.Object as DiagramItemModel;
                    var baseName = ResourceUtil.GetResource(_resourceManager, "lblDiagramControl_NewSystemName");
                    // The name is made unique against the names already in the current group,
                    // starting from the localized base name, and is used for display as well.
                    addedDiagramItem.Name = StringUtil.GetUniqueName(baseName, currentDiagramGroup.Items.Select(entry => entry.Name).ToList());
                    addedDiagramItem.DisplayName = addedDiagramItem.Name;
                    // Parent is set before AddItem so the item knows its group; the view then
                    // draws it and opens inline renaming right away.
                    addedDiagramItem.Parent = _view.Diagram.CurrentDiagramGroup;
                    _view.Diagram.CurrentDiagramGroup.AddItem(addedDiagramItem);
                    _view.AddDiagramItem(addedDiagramItem, true);
                    _view.RenameDiagramItem(addedDiagramItem);
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        /// <summary>
        /// Eventhanler occuring when a diagram item is double clicked.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments. ObjectEventArgs. </param>
        private void View_DiagramItem_DoubleClick(object sender, ObjectEventArgs e)
        {
            try
            {
                // Only groups, meaning items with children, can be opened; double clicking a plain
                // item does nothing.
                if (e == null || !(e.Object is DiagramItemModel) || !(e.Object as DiagramItemModel).ContainsItem)
                {
                    return;
                }

                var diagramGroup = e.Object as DiagramItemModel;
                this._view.BrowseInGroup(diagramGroup);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        /// <summary>
        /// Eventhanler occuring when selected diagram items are moved in another group.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments. ObjectEventArgs. </param>
        private void View_Move_DiagramItems(object sender, ObjectEventArgs e)
        {
            try
            {
                // The payload is the destination group; any other payload ends the handler without
                // a change.
                var destinationGroup = e.Object as DiagramItemModel;
                if (destinationGroup != null)
                {
                    foreach (var diagramItem in _view.SelectedDiagramItemsModels)
                    {
                        // Each selected item gets a free spot in the destination group, computed
                        // before the item is detached from its current parent.
                        var availableSpace = _view.GetAvailableSpace(diagramItem, destinationGroup, false);
                        var newLocation = new Point(availableSpace.Left, availableSpace.Top);

                        destinationGroup.GetParentIds().Add(destinationGroup.Id);
                        // The model is updated first, the item leaving its old parent's collection
                        // and joining the destination, and then the view moves its drawing into
                        // that group.
                        diagramItem.Parent.Items.Remove(diagramItem);
                        destinationGroup.AddItem(diagramItem);
                        _view.MoveDiagramItemInGroup(diagramItem, newLocation, destinationGroup, false);
                    }
                }
            }
            catch (GenericException ex)
            {
                // A GenericException carries a title and message meant for the user, so it is
                // shown as a user error instead of going through ManageException.
                _view.HideSavingIcon();
                _view.ShowError(new ErrorMessage(ErrorType.User, ex.Title, ex.Message, null));
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        /// <summary>
        /// Eventhanler occuring when a selected diagram item is inserted in a dataflow.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments. InsertItemInDataflowEventArgs. </param>
        public void View_Insert_DiagramItem(object sender, InsertItemInDataflowEventArgs e)
        {
            try
            {
                // Insertion splits one segment in two around the new item. For segment X → Y at
                // index 2 and item M, the segment becomes X → M and a new segment M → Y is
                // inserted at index 3, so the flow stays one continuous chain.
                var diagramItem = e.Item;
                var dataflow = e.Dataflow;
                var dataflowSegment = e.DataflowSegment;

                if (diagramItem != null && dataflow != null && dataflowSegment != null)
                {
                    var index = dataflow.Segments.IndexOf(dataflowSegment);

                    var newDataflowSegment = new DataflowSegment();
                    // Two separate segment items are created for M, one per segment, each with the
                    // item's id and properties.
                    newDataflowSegment.Item1 = new DataflowSegmentItem() { Id = diagramItem.Id, Properties = diagramItem.Properties };
                    // The old end Y is moved to the new segment before it is overwritten on the
                    // original one; swapping these two steps would lose Y.
                    newDataflowSegment.Item2 = dataflowSegment.Item2;
                    dataflowSegment.Item2 = new DataflowSegmentItem() { Id = diagramItem.Id, Properties = diagramItem.Properties };
                    dataflow.Segments.Insert(index + 1, newDataflowSegment);
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        /// <summary>
        /// Eventhanler occuring when a diagram item is about to be added at the end of a dataflow.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments. AddDataflowEventArgs. </param>
        private void View_DiagramItem_AddDataflow_BeforeClick(object sender, AddDataflowEventArgs e)
        {
            try
            {
                // Groups cannot be appended to a dataflow; with missing arguments Cancel is left
                // as the view set it.
                if (e == null || e.Dataflow == null || e.DiagramItem == null || e.DiagramItem.ContainsItem)
                {
                    return;
                }

                // Cancel becomes true whenever the dataflow refuses this item's id, which tells
                // the view the append may not go ahead.
                e.Cancel = !CanAddDiagramItemToDataflow(e.DiagramItem, e.Dataflow);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        /// <summary>
        /// Eventhanler occuring when a diagram item is added at the end of a dataflow.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments. AddDataflowEventArgs. </param>
        private void View_DiagramItem_AddDataflow_Clicked(object sender, AddDataflowEventArgs e)
        {
            try
            {
                // Same guard as the BeforeClick handler, so a group is never appended here.
                if (e == null || e.Dataflow == null || e.DiagramItem == null || e.DiagramItem.ContainsItem)
                {
                    return;
                }

                // The segment is added with the diagram passed along, and the flow's drawing is
                // refreshed at once.
                e.Dataflow.AddSegment(_view.Diagram, e.DiagramItem);
                _view.RefreshDataflow(e.Dataflow);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        /// <summary>
        /// Creates a dataflow between 2 diagram items.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments. CreateDataflowEventArgs. </param>
        private void View_Diagram_CreateDataflow_Clicked(object sender, CreateDataflowEventArgs e)
        {
            try
            {
                // Both ends are required; the flow is named after them, so items A and B give "A
                // -> B".
                if (e == null || e.Source == null || e.Destination == null)
                {
                    return;
                }

                var name = string.Format("{0} -> {1}", e.Source.Name, e.Destination.Name);

                var dataflow = new DataflowModel()
                {
                    Name = name,
                    DisplayName = name
                };

                // The new flow holds the single segment Source → Destination and is handed to the
                // view to be drawn.
                dataflow.AddSegment(e.Source, e.Destination);
                _view.AddDataflow(dataflow);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        /// <summary>
        /// Event handler occuring when new dataflow is clicked.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments. ObjectEventArgs. </param>
        private void View_Diagram_NewDataflow_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                // A null payload item is accepted, in which case StartNewDataflow begins an empty
                // flow.
                if (e == null)
                {
                    return;
                }

                StartNewDataflow(e.Object as DiagramItemModel);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        /// <summary>
        /// Event handler occuring when 2 data flows must be joined.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments. ObjectEventArgs.</param>
        public void View_Diagram_JoinDataflow_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                // The selected flow absorbs the segments of the flow carried by the event; the
                // second flow is then removed from both model and view.
                var dataflowModel1 = _view.SelectedDataflow;
                var dataflowModel2 = e != null ? e.Object as DataflowModel : null;

                if (dataflowModel1 != null && dataflowModel2 != null)
                {
                    dataflowModel1.AddDataflowSegmentItems(_view.Diagram, dataflowModel2);
                    // Two cases follow. If the selected flow is already stored in the diagram, a
                    // name is asked only when a TempDataflow from an unlink is pending, and that
                    // remainder is committed first. If the flow is new, a name is always asked.
                    // Declining the name prompt cancels the edit in both cases.
                    if (_view.Diagram.GetDataflowById(dataflowModel1.Id) != null)
                    {
                        if (_view.Diagram.TempDataflow == null || ConfirmSaveDataflow(dataflowModel1))
                        {
                            if (_view.Diagram.TempDataflow != null)
                            {
                                // The pending remainder becomes a regular dataflow in model and
                                // view, and TempDataflow is cleared so it is not committed twice.
                                _view.Diagram.Dataflows.Add(_view.Diagram.TempDataflow);
                                _view.AddDataflow(_view.Diagram.TempDataflow);
                                _view.Diagram.TempDataflow = null;
                            }
                            // Both flows are removed by id and the merged one is added back, which
                            // swaps the stored entry for the edited object.
                            _view.Diagram.RemoveDataflow(dataflowModel2.Id);
                            _view.Diagram.RemoveDataflow(dataflowModel1.Id);
                            _view.Diagram.Dataflows.Add(dataflowModel1);
                            _view.RemoveDataflow(dataflowModel2);
                            _view.AddDataflow(dataflowModel1);
                            // The view leaves dataflow edition only after the model holds the
                            // result.
                            _view.SaveDataflow();
                        }
                        else
                        {
                            CancelDataflow(dataflowModel1);
                        }
                    }
                    else
                    {
                        if (ConfirmSaveDataflow(dataflowModel1))
                        {
                            _view.Diagram.RemoveDataflow(dataflowModel2.Id);
                            _view.Diagram.Dataflows.Add(dataflowModel1);
                            _view.AddDataflow(dataflowModel1);
                            _view.SaveDataflow();
                        }
                        else
                        {
                            CancelDataflow(dataflowModel1);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        /// <summary>
        /// Event handler occuring when mouse enter the diagram area.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments. EventArgs. </param>
        private void View_Drawings_Dataflow_MouseEnter(object sender, System.EventArgs e)
        {
            try
            {
                // Entering the drawing area allows creation only when CanCreateDataflow agrees;
                // leaving it resets creation to allowed.
                _view.ManageCanCreateDataflow(CanCreateDataflow());
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        /// <summary>
        /// Event handler occuring when mouse leave the diagram area.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments. EventArgs. </param>
        private void View_Drawings_Dataflow_MouseLeave(object sender, System.EventArgs e)
        {
            try
            {
                _view.ManageCanCreateDataflow(true);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        /// <summary>
        /// Event handler occuring when a mouse cursor is over a dataflow segment in the diagram.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments. ObjectEventArgs. Contains the DataflowSegmentInformationModel</param>
        private void View_DataflowSegment_MouseHover(object sender, ObjectEventArgs e)
        {
            try
            {
                // A window is opened only if none is open, so hovering again while one is shown
                // does not create a second.
                if (_dataflowSegmentInformationPresenter == null)
                {
                    _dataflowSegmentInformationPresenter = _view.ShowDataflowSegmentInformation(e.Object as DataflowSegmentInformationModel);
                }
            }
            catch { }
        }

        /// <summary>
        /// Event handler occuring when a mouse cursor leave a dataflow segment in the diagram.<br />
        /// Close displayed window for dataflow segment information.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments. EventArgs.</param>
        private void View_DataflowSegment_MouseLeave(object sender, System.EventArgs e)
        {
            try
            {
                if (_dataflowSegmentInformationPresenter != null)
                {
                    // Closing and clearing the field lets the next hover open a fresh window;
                    // exceptions in these hover and leave handlers are swallowed and never reach
                    // ManageException.
                    _dataflowSegmentInformationPresenter.Close();
                    _dataflowSegmentInformationPresenter = null;
                }
            }
            catch { }
        }

        /// <summary>
        /// Event handler occuring when a mouse cursor is over a dataflow segment item in the diagram.<br />
        /// Display the dataflow segment item information in it's toolbox window.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments. ObjectEventArgs. Contains de DataflowSegmentItemInformationModel</param>
        private void View_DataflowSegmentItem_MouseHover(object sender, ObjectEventArgs e)
        {
            try
            {
                if (_dataflowSegmentItemInformationPresenter == null)
                {
                    _dataflowSegmentItemInformationPresenter = _view.ShowDataflowSegmentItemInformation(e.Object as DataflowSegmentItemInformationModel);
                }
            }
            catch { }
        }

        /// <summary>
        /// Event handler occuring when a mouse cursor leave a dataflow segment item in the diagram.<br />
        /// Close displayed window for dataflow segment item information.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments. EventArgs.</param>
        private void View_DataflowSegmentItem_MouseLeave(object sender, System.EventArgs e)
        {
            try
            {
                if (_dataflowSegmentItemInformationPresenter != null)
                {
                    _dataflowSegmentItemInformationPresenter.Close();
                    _dataflowSegmentItemInformationPresenter = null;
                }
            }
            catch { }
        }

        /// <summary>
        /// Manage diagram events.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments. DiagramActionsNeededEventArgs. </param>
        private void View_Actions_Needed(object sender, DiagramActionsNeededEventArgs e)
        {
            try
            {
                // The entries are appended to the list owned by the event arguments, which the
                // view then displays.
                e.Actions.AddRange(CreateMenuEntries(e));
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        /// <summary>
        /// Eventhandler occuring when a breadcrumb element is clicked.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments. ObjectEventArgs. Contains the DiagramItemModel assigned to the clicked breadcrumb</param>
        private void View_NavigationBar_Breadcrumb_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                // A breadcrumb carries the group to open; other payloads are ignored.
                if (e == null || !(e.Object is DiagramItemModel))
                {
                    return;
                }

                _view.BrowseInGroup(e.Object as DiagramItemModel);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        /// <summary>
        /// Eventhandler occuring when the diagram is clicked to open the table view.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments. EventArgs. </param>
        private void View_OpenTableView_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Needs a displayed diagram and a current group; both are converted to object form
                // for the table view model.
                _view.ShowTableView(new TableViewModel(_view.Diagram.GetObjectFromModel(), _view.Diagram.CurrentDiagramGroup.GetObjectFromModel()));
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        #endregion

        #region Presenter Events

        /// <summary>
        /// First eventhandler to execute when exporting a data flow.<br />
        /// Manage the selection of a connector.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments. ExportInterfaceSelectorEventArgs. </param>
        private void ExportDataflowSelectorPresenter_InterfaceEngineConnection_Selected(object sender, ExportInterfaceSelectorEventArgs e)
        {
            try
            {
                // The handler unhooks itself from the sender first, so each selector presenter
                // delivers at most one selection here even if it raises the event again.
                var presenter = sender as ExportInterfaceSelectorPresenter;
                if (presenter != null)
                {
                    presenter.InterfaceEngineConnection_Selected -= ExportDataflowSelectorPresenter_InterfaceEngineConnection_Selected;
                }
                // Export runs only when both a connection and a target diagram were chosen in the
                // selector.
                if (e != null && e.ExportInterfaceSelector != null && e.ExportInterfaceSelector.SelectedDataAccessConnection != null && e.ExportInterfaceSelector.SelectedDiagram != null)
                {
                    this._view.ShowLoadingIcon();
                    Almevan.Connectors.Util.DiagramUtil.SetDiagram(_view.TopForm, e.ExportInterfaceSelector.SelectedDataAccessConnection, e.ExportInterfaceSelector.SelectedDiagram);
                    this._view.HideLoadingIcon();
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Menu action for a new dataflow: ignored while a flow is already being edited; otherwise
        /// the flow starts from the first selected item, or empty when nothing is selected.
        /// </summary>
        private void NewDataflow(MenuEntryEventArgs e)
        {
            try
            {
                var selectedItemModels = _view.SelectedDiagramItemsModels;
                if (!_view.DataflowEditionMode)
                {
                    if (selectedItemModels != null && selectedItemModels.Count > 0)
                    {
                        StartNewDataflow(selectedItemModels[0]);
                    }
                    else
                    {
                        StartNewDataflow(null);
                    }
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        /// <summary>
        /// Turns a plain item into a group by creating a child inside it with the same name and
        /// icon, then moving each dataflow reference from the item's id to the child's id, so
        /// existing flows now end at the child; the view finally opens the item as a group.
        /// </summary>
        private void ConvertItemToGroup(MenuEntryEventArgs e)
        {
            try
            {
                var diagramItemModel = _view.SelectedDiagramItemsModels.FirstOrDefault();
                if (!_view.DataflowEditionMode && diagramItemModel != null)
                {
                    var newItem = CreateDiagramItemModel(diagramItemModel, diagramItemModel.Name);

                    newItem.IconId = diagramItemModel.IconId;
                    // The child is placed where DiagramItemUtil puts the first new item, index 0.
                    newItem.Location = DiagramItemUtil.GetDiagramItemInsertLocation(0, InsertDiagramItemType.NewItem);

                    var dataflows = _view.Diagram.GetDataflowsForItem(diagramItemModel.Id);
                    foreach(var dataflow in dataflows)
                    {
                        dataflow.ChangeDiagramItemId(diagramItemModel.Id, newItem.Id);
                    }

                    _view.BrowseInGroup(diagramItemModel);
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        /// <summary>
        /// Event handler occuring when the refresh button is clicked.
        /// </summary>
        /// <param name="e">The menu entry event args.</param>
        private void Refresh(MenuEntryEventArgs e)
        {
            // Only raises Refresh_Clicked; the reload itself is left to whoever handles that
            // event.
            try
            {
                OnRefresh_Clicked(EventArgs.Empty);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        /// <summary>
        /// Renaming is first announced as a Name change with empty old and new values so listeners
        /// can forbid it before the inline editor opens; the typed name is checked later, when the
        /// view raises the real property change.
        /// </summary>
        private void Rename(MenuEntryEventArgs e)
        {
            try
            {
                var selectedItemModels = _view.SelectedDiagramItemsModels;
                if (selectedItemModels != null)
                {
                    var firstSelectedItemModel = selectedItemModels.FirstOrDefault();
                    if (firstSelectedItemModel != null)
                    {
                        DataChangingEventArgs dataChangingEventArgs = new DataChangingEventArgs(firstSelectedItemModel, DiagramItemModel.PROPERTY_NAME, string.Empty, string.Empty);
                        if (!_view.DataflowEditionMode && OnDiagram_PropertyChanging(firstSelectedItemModel, dataChangingEventArgs))
                        {
                            _view.RenameDiagramItem(selectedItemModels[0]);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        /// <summary>
        /// Delete acts on the selected dataflow if there is one, otherwise on the selected items,
        /// and does nothing while a flow is being edited.
        /// </summary>
        private void Delete(MenuEntryEventArgs e)
        {
            try
            {
                var selectedItemModels = _view.SelectedDiagramItemsModels;
                if (!_view.DataflowEditionMode)
                {
                    if (_view.SelectedDataflow != null)
                    {
                        // The dataflow path asks for confirmation inside RemoveDataflow.
                        RemoveDataflow(_view.SelectedDataflow, true);
                    }
                    else if (selectedItemModels != null)
                    {
                        RemoveDiagramItemsWithConfirmation(selectedItemModels);
                    }
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        /// <summary>
        /// Chosen from the list shown when several flows lie under the cursor; the entry's value
        /// wraps the flow to select.
        /// </summary>
        private void SelectDataflow(MenuEntryEventArgs e)
        {
            try
            {
                if (!_view.DataflowEditionMode)
                {
                    var selectDataflowCallbackArgs = e.MenuEntry.Value as SelectDataflowCallbackArgs;
                    if (selectDataflowCallbackArgs != null)
                    {
                        _view.SetSelectedDataflow(selectDataflowCallbackArgs.DataflowToSelect);
                    }
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        /// <summary>
        /// Save and Cancel act on the view's selected dataflow, which is the flow being edited
        /// whenever these entries are offered.
        /// </summary>
        private void SaveDataflow(MenuEntryEventArgs e)
        {
            try
            {
                SaveDataflow(_view.SelectedDataflow);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        private void CancelDataflow(MenuEntryEventArgs e)
        {
            try
            {
                CancelDataflow(_view.SelectedDataflow);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        private void ExportDataflowWithConnector(MenuEntryEventArgs e)
        {
            try
            {
                // A missing menu entry, or a value of another type, gives null, which
                // ExportDataflowWithConnector ignores.
                var connector = e != null && e.MenuEntry != null ? e.MenuEntry.Value as IDiagramExporterConnector : null;
                ExportDataflowWithConnector(connector);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        private void EditDataflowSegmentInformation(MenuEntryEventArgs e)
        {
            try
            {
                // The editor gets a new information model built from the menu's one; the diagram
                // changes only when the editor's Information_Edited event comes back.
                var dataflowSegmentInformationModel = e.MenuEntry.Value as DataflowSegmentInformationModel;
                if (dataflowSegmentInformationModel != null)
                {
                    // Subscribing on the returned presenter routes that editor's result to
                    // EditDataflowSegmentPresenter_Information_Edited.
                    _view.ShowEditDataflowSegment(new DataflowSegmentInformationModel(dataflowSegmentInformationModel)).Information_Edited += new EventHandler<EditDataflowSegmentEventArgs>(EditDataflowSegmentPresenter_Information_Edited);
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        /// <summary>
        /// Same pattern as segment editing, but for one item of a segment; the result comes back
        /// through EditDataflowSegmentItemPresenter_Information_Edited.
        /// </summary>
        private void EditDataflowSegmentItemInformation(MenuEntryEventArgs e)
        {
            try
            {
                var dataflowSegmentItemInformationModel = e.MenuEntry.Value as DataflowSegmentItemInformationModel;
                if (dataflowSegmentItemInformationModel != null)
                {
                    _view.ShowEditDataflowSegmentItem(new DataflowSegmentItemInformationModel(dataflowSegmentItemInformationModel)).Information_Edited += new EventHandler<EditDataflowSegmentItemEventArgs>(EditDataflowSegmentItemPresenter_Information_Edited);
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        /// <summary>
        /// Unlink splits a flow at the clicked item. The part before the item becomes the flow
        /// being edited again, restarted from the segment's Item1 item so a new continuation can be
        /// chosen; the part after it, if any, is drawn and held in TempDataflow until SaveDataflow,
        /// the join handler or CancelDataflow settles it.
        /// </summary>
        private void UnlinkDataflowSegmentItem(MenuEntryEventArgs e)
        {
            try
            {
                var dataflowSegmentItemInformationModel = e.MenuEntry.Value as DataflowSegmentItemInformationModel;
                if (dataflowSegmentItemInformationModel != null)
                {
                    var unlinkedDataflowSegmentItemInformation = new DataflowSegmentItemInformationModel(dataflowSegmentItemInformationModel);
                    var dataflowBeforeCurrentItem = new DataflowModel(unlinkedDataflowSegmentItemInformation.GetDataflowBeforeCurrentItem());
                    var diagramItem = _view.Diagram.GetDiagramItem(unlinkedDataflowSegmentItemInformation.Segment.Item1.Id);
                    var remainingDataflow = unlinkedDataflowSegmentItemInformation.GetRemainingDataflow();
                    if (remainingDataflow != null)
                    {
                        var remainingDataflowModel = new DataflowModel(remainingDataflow);
                        // TempDataflow is drawn but not yet in Dataflows; SaveDataflow and the
                        // join handler add it, while CancelDataflow removes its drawing.
                        _view.Diagram.TempDataflow = remainingDataflowModel;
                        _view.AddDataflow(remainingDataflowModel);
                    }
                    // The old drawing of the first part is removed before edition restarts on it.
                    _view.RemoveDataflow(dataflowBeforeCurrentItem);
                    _view.StartNewDataflow(diagramItem, dataflowBeforeCurrentItem);
                    _view.RefreshDataflow(dataflowBeforeCurrentItem);
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        /// <summary>
        /// Exports the rendered diagram: a save dialog picks the target, a busy file is retried
        /// until it is free or the user gives up, the image is written as PNG, optionally imported
        /// into the document library, and the file is then opened.
        /// </summary>
        private void ExportToPng(MenuEntryEventArgs e)
        {
            try
            {
                var title = ResourceUtil.GetResource(_resourceManager, "ttlDiagramControl_ExportToPng");
                var name = ResourceUtil.GetResource(_resourceManager, "namDiagramControl_ExportToPng");
                var result = _view.ShowSaveDialog(title, DocumentPackageType.PortableNetworkGraphic, name);
                if (result != null && result.SaveEntry != null)
                {
                    // Any answer other than Cancel checks the file again, so the loop ends only
                    // when the file is free or Cancel is chosen.
                    while (FileUtil.FileInUse(result.LocalFullName))
                    {
                        var ttlDiagramFileInUse = ResourceUtil.GetResource(_resourceManager, "ttlDiagramControl_ExportDiagramFileInUse");
                        var messageDiagramFileInUse = ResourceUtil.GetResource(_resourceManager, "lblDiagramControl_ExportDiagramFileInUse");
                        var dialogResult = _view.ShowQuestion(new QuestionMessage(ttlDiagramFileInUse, messageDiagramFileInUse, MessageBoxButton.RetryCancel, false, false));
                        if (dialogResult == DialogResult.Cancel)
                        {
                            return;
                        }
                    }
                    var image = _view.GetImage();
                    image.Save(result.LocalFullName, ImageFormat.Png);
                    // A GenericException from the library import is shown and logged but the file
                    // is still opened; any other exception reaches the outer catch and the file is
                    // not opened.
                    if (result.UseLibrary)
                    {
                        try
                        {
                            DocumentLibraryUtil.Instance.ImportOrReplaceDocument(result.SaveEntry);
                        }
                        catch (GenericException exception)
                        {
                            _view.ShowError(new ErrorMessage(ErrorType.User, exception.Title, exception.Message, null));
                            ErrorUtil.LogError(exception);
                        }
                    }
                    System.Diagnostics.Process.Start(result.LocalFullName);
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        /// <summary>
        /// Same steps as the PNG export, except that the image is placed in a PDF document by
        /// PDFUtil.CreateImageDocument.
        /// </summary>
        private void ExportToPdf(MenuEntryEventArgs e)
        {
            try
            {
                var title = ResourceUtil.GetResource(_resourceManager, "ttlDiagramControl_ExportToPdf");
                var name = ResourceUtil.GetResource(_resourceManager, "namDiagramControl_ExportToPdf");
                var result = _view.ShowSaveDialog(title, DocumentPackageType.PortableDocumentFormat, name);
                if (result != null && result.SaveEntry != null)
                {
                    while (FileUtil.FileInUse(result.LocalFullName))
                    {
                        var ttlDiagramFileInUse = ResourceUtil.GetResource(_resourceManager, "ttlDiagramControl_ExportDiagramFileInUse");
                        var messageDiagramFileInUse = ResourceUtil.GetResource(_resourceManager, "lblDiagramControl_ExportDiagramFileInUse");
                        var dialogResult = _view.ShowQuestion(new QuestionMessage(ttlDiagramFileInUse, messageDiagramFileInUse, MessageBoxButton.RetryCancel, false, false));
                        if (dialogResult == DialogResult.Cancel)
                        {
                            return;
                        }
                    }
                    var image = _view.GetImage();
                    PDFUtil.CreateImageDocument(result.LocalFullName, image);
                    if (result.UseLibrary)
                    {
                        try
                        {
                            DocumentLibraryUtil.Instance.ImportOrReplaceDocument(result.SaveEntry);
                        }
                        catch (GenericException exception)
                        {
                            _view.ShowError(new ErrorMessage(ErrorType.User, exception.Title, exception.Message, null));
                            ErrorUtil.LogError(exception);
                        }
                    }
                    System.Diagnostics.Process.Start(result.LocalFullName);
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        #endregion

        #region Event Invocators

        /// <summary>
        /// Listeners veto by setting Cancel on the shared arguments; the method returns true when
        /// the change may go ahead, which without listeners depends only on the Cancel value the
        /// arguments arrived with.
        /// </summary>
        protected bool OnDiagram_PropertyChanging(object sender, DataChangingEventArgs e)
        {
            if (Diagram_PropertyChanging != null)
            {
                Diagram_PropertyChanging(sender, e);
            }

            return !e.Cancel;
        }

        protected void OnDiagram_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Diagram_PropertyChanged != null)
            {
                Diagram_PropertyChanged(sender, e);
            }
        }

        /// <summary>
        /// Invocator for the <see cref="Refresh_Clicked"/> event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected void OnRefresh_Clicked(EventArgs e)
        {
            // The sender passed on is this presenter, not the menu entry that triggered the
            // refresh.
            if (Refresh_Clicked != null)
            {
                Refresh_Clicked(this, e);
            }
        }

        #endregion

        #region Information edition events
        /// <summary>
        /// Event handler for the data flow segment information edition event.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments. EditDataflowSegmentEventArgs.</param>
        private void EditDataflowSegmentPresenter_Information_Edited(object sender, EditDataflowSegmentEventArgs e)
        {
            try
            {
                // The edited copy is matched back to the live model by dataflow id and by the
                // segment's position in the copy's segment list.
                if (e != null && e.DataflowSegmentInformation != null && e.DataflowSegmentInformation.Dataflow != null && e.DataflowSegmentInformation.Segment != null)
                {
                    DataflowModel dataflow = _view.Diagram.GetDataflowById(e.DataflowSegmentInformation.Dataflow.Id);
                    // The index comes from the edited copy's own list and is then applied to the
                    // diagram's flow; the range check drops it if that flow is shorter, for
                    // example index 4 against a flow of 3 segments.
                    var dataflowSegmentIndex = e.DataflowSegmentInformation.Dataflow.Segments.IndexOf(e.DataflowSegmentInformation.Segment);
                    DataflowSegment dataflowSegment = dataflow != null && dataflowSegmentIndex >= 0 && dataflowSegmentIndex < dataflow.Segments.Count ? dataflow.Segments[dataflowSegmentIndex] : null;
                    if (dataflowSegment != null)
                    {
                        dataflowSegment.Update(e.DataflowSegmentInformation.Segment);
                        // Listeners get a change named Information with this presenter as sender,
                        // not the segment.
                        OnDiagram_PropertyChanged(this, new PropertyChangedEventArgs(PROPERTY_INFORMATION));
                    }
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }

        /// <summary>
        /// Event handler for the data flow segment item information edition event.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments. EditDataflowSegmentItemEventArgs.</param>
        private void EditDataflowSegmentItemPresenter_Information_Edited(object sender, EditDataflowSegmentItemEventArgs e)
        {
            try
            {
                // Dataflow, segment and item must all be present in the edited information before
                // it is matched back.
                if (e != null && e.DataflowSegmentItemInformation != null && e.DataflowSegmentItemInformation.Dataflow != null && e.DataflowSegmentItemInformation.Segment != null && e.DataflowSegmentItemInformation.Item != null)
                {
                    DataflowModel dataflow = _view.Diagram.GetDataflowById(e.DataflowSegmentItemInformation.Dataflow.Id);
                    var dataflowSegmentIndex = e.DataflowSegmentItemInformation.Dataflow.Segments.IndexOf(e.DataflowSegmentItemInformation.Segment);
                    DataflowSegment dataflowSegment = dataflow != null && dataflowSegmentIndex >= 0 && dataflowSegmentIndex < dataflow.Segments.Count ? dataflow.Segments[dataflowSegmentIndex] : null;
                    // The target is Item1 when its id matches the edited item's id and Item2
                    // otherwise; a segment whose Item1 is null falls through to Item2.
                    DataflowSegmentItem dataflowSegmentItem = dataflowSegment != null ? (dataflowSegment.Item1 != null && dataflowSegment.Item1.Id == e.DataflowSegmentItemInformation.Item.Id ? dataflowSegment.Item1 : dataflowSegment.Item2) : null;
                    if (dataflowSegmentItem != null)
                    {
                        dataflowSegmentItem.Update(e.DataflowSegmentItemInformation.Item);
                        OnDiagram_PropertyChanged(this, new PropertyChangedEventArgs(PROPERTY_INFORMATION));
                    }
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Marshall, exception);
            }
        }
        #endregion

        #region Context Menus

        /// <summary>
        /// Entries are chosen by priority: a segment item under the cursor, then a segment, then
        /// the selected dataflow (edit mode menu, a pick list when several flows are hit, or the
        /// plain dataflow menu), then selected items, and finally the blank canvas menu. Only the
        /// first matching branch adds entries.
        /// </summary>
        private List<MenuEntry> CreateMenuEntries(DiagramActionsNeededEventArgs e)
        {
            var results = new List<MenuEntry>();
            if (e != null && e.ContainsDataflowSegmentItem)
            {
                CreateDataflowSegmentItemContextMenu(e.DataflowSegmentItem, ref results);
            }
            else if (e != null && e.ContainsDataflowSegment)
            {
                CreateDataflowSegmentContextMenu(e.DataflowSegment, ref results);
            }
            else if (_view.SelectedDataflow != null)
            {
                // In edition mode only Save and Cancel are offered, even when several flows lie
                // under the cursor.
                if (_view.DataflowEditionMode)
                {
                    CreateDataflowEditionModeContextMenu(_view.SelectedDataflow, ref results);
                }
                else if (e != null && e.ContainsDataflow)
                {
                    CreateDataflowsContextMenu(e.Dataflows, ref results);
                }
                else
                {
                    CreateDataflowContextMenu(ref results);
                }
            }
            else if (_view.SelectedDiagramItemsModels.Count > 0)
            {
                CreateDiagramItemContextMenu(ref results);
            }
            else
            {
                CreateBlankContextMenu(ref results);
            }

            return results;
        }

        /// <summary>
        /// Creating a flow needs an editable diagram, at least one item in the current group and at
        /// least two items across the diagram; one item in the current group plus another elsewhere
        /// allows it, a diagram with a single item does not.
        /// </summary>
        private bool CanCreateDataflow()
        {
            // Read-only is assumed when no diagram is shown, which also keeps the next two lines
            // from reading a null diagram thanks to short-circuit evaluation.
            var isReadOnly = _view.Diagram == null || _view.Diagram.IsReadOnly;
            var hasAtLeastOneItem = !isReadOnly && _view.Diagram.CurrentDiagramGroup != null && _view.Diagram.CurrentDiagramGroup.Items.OfType<DiagramItemModel>().Count() >= 1;
            var hasAtLeastTwoItems = !isReadOnly && _view.Diagram.GetAllDiagramItems().OfType<DiagramItemModel>().Count() >= 2;
            return (hasAtLeastOneItem && hasAtLeastTwoItems);
        }

        /// <summary>
        /// Blank canvas menu: New dataflow in group 1, an Export to submenu holding PNG and PDF in
        /// group 2, and Refresh with F5 in group 3.
        /// </summary>
        private void CreateBlankContextMenu(ref List<MenuEntry> results)
        {
            var entryDisplayName = ResourceUtil.GetResource(_resourceManager, "lblDiagramControl_MenuEntry_NewDataflow");
            results.Add(new MenuEntry() { DisplayName = entryDisplayName, GroupID = 1, Enabled = CanCreateDataflow(), EventHandler = new MenuEntryEventHandler(NewDataflow) });
            entryDisplayName = ResourceUtil.GetResource(_resourceManager, "lblDiagramControl_MenuEntry_ExportTo");
            var exportEntry = new MenuEntry() { DisplayName = entryDisplayName, GroupID = 2 };
            results.Add(exportEntry);
            entryDisplayName = ResourceUtil.GetResource(_resourceManager, "lblDiagramControl_MenuEntry_ExportTo_Png");
            exportEntry.MenuEntries.Add(new MenuEntry() { DisplayName = entryDisplayName, EventHandler = new MenuEntryEventHandler(ExportToPng) });
            entryDisplayName = ResourceUtil.GetResource(_resourceManager, "lblDiagramControl_MenuEntry_ExportTo_Pdf");
            exportEntry.MenuEntries.Add(new MenuEntry() { DisplayName = entryDisplayName, EventHandler = new MenuEntryEventHandler(ExportToPdf) });
            entryDisplayName = ResourceUtil.GetResource(_resourceManager, "lblDiagramControl_MenuEntry_Refresh");
            results.Add(new MenuEntry() { DisplayName = entryDisplayName, GroupID = 3, ShortcutKeys = Keys.F5, EventHandler = new MenuEntryEventHandler(Refresh) });
        }

        private void CreateDiagramItemContextMenu(ref List<MenuEntry> results)
        {
            var selectedItemModels = _view.SelectedDiagramItemsModels;
            var entryDisplayName = string.Empty;
            var isReadOnly = _view.Diagram == null || _view.Diagram.IsReadOnly;

            // A single plain item gets New dataflow and Convert to group, a single item that is
            // not a parent gets Rename, and Delete is offered for any non-empty selection with the
            // whole selection as its value.
            if (selectedItemModels.Count > 0)
            {
                if (selectedItemModels.Count == 1)
                {
                    var firstItem = selectedItemModels[0];

                    // Groups cannot start a dataflow or be converted again, so those two entries
                    // are left out for them.
                    if (!firstItem.ContainsItem)
                    {
                        entryDisplayName = ResourceUtil.GetResource(_resourceManager, "lblDiagramControl_MenuEntry_NewDataflow");
                        results.Add(new MenuEntry() { DisplayName = entryDisplayName, GroupID = 1, Enabled = CanCreateDataflow(), EventHandler = new MenuEntryEventHandler(NewDataflow) });
                    
                        entryDisplayName = ResourceUtil.GetResource(_resourceManager, "lblDiagramControl_MenuEntry_ConvertItemToGroup");
                        results.Add(new MenuEntry() { DisplayName = entryDisplayName, GroupID = 1, Enabled = !isReadOnly, EventHandler = new MenuEntryEventHandler(ConvertItemToGroup) });
                    }

                    if (!firstItem.IsParent)
                    {
                        entryDisplayName = ResourceUtil.GetResource(_resourceManager, "lblDiagramControl_MenuEntry_Rename");
                        results.Add(new MenuEntry() { DisplayName = entryDisplayName, GroupID = 2, Enabled = !isReadOnly, ShortcutKeys = Keys.F2, Value = selectedItemModels[0], EventHandler = new MenuEntryEventHandler(Rename) });
                    }
                }

                entryDisplayName = ResourceUtil.GetResource(_resourceManager, "lblDiagramControl_MenuEntry_Delete");
                results.Add(new MenuEntry() { DisplayName = entryDisplayName, GroupID = 2, Enabled = !isReadOnly, ShortcutKeys = Keys.Delete, Value = selectedItemModels, EventHandler = new MenuEntryEventHandler(Delete) });
            }
        }

        private void CreateDataflowContextMenu(ref List<MenuEntry> results)
        {
            var entryDisplayName = string.Empty;
            var isReadOnly = _view.Diagram == null || _view.Diagram.IsReadOnly;
            // The Export dataflow submenu appears only when at least one exporter connector is
            // available, with one entry per connector carrying that connector as its value.
            var connectors = DiagramUtil.GetDiagramExporterConnectors();
            if (connectors.Count > 0)
            {
                entryDisplayName = ResourceUtil.GetResource(_resourceManager, "lblDiagramControl_MenuEntry_ExportDataflow");
                var exportEntry = new MenuEntry() { DisplayName = entryDisplayName, GroupID = 2 };
                results.Add(exportEntry);
                foreach (var connector in connectors)
                {
                    entryDisplayName = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDiagramControl_MenuEntry_ConnectorDisplayName"), connector.DisplayName);
                    exportEntry.MenuEntries.Add(new MenuEntry() { DisplayName = entryDisplayName, Value = connector, EventHandler = new MenuEntryEventHandler(ExportDataflowWithConnector) });
                }
            }
            entryDisplayName = ResourceUtil.GetResource(_resourceManager, "lblDiagramControl_MenuEntry_Delete");
            results.Add(new MenuEntry() { DisplayName = entryDisplayName, GroupID = 3, Enabled = !isReadOnly, ShortcutKeys = Keys.Delete, Value = _view.SelectedDataflow, EventHandler = new MenuEntryEventHandler(Delete) });
        }

        private void CreateDataflowsContextMenu(List<DataflowModel> dataflows, ref List<MenuEntry> results)
        {
            // One entry per flow under the cursor, labelled with its name; choosing it selects
            // that flow.
            foreach (var dataflow in dataflows)
            {
                results.Add(new MenuEntry() { DisplayName = dataflow.Name, Value = new SelectDataflowCallbackArgs(dataflow), EventHandler = new MenuEntryEventHandler(SelectDataflow) });
            }
        }

        private void CreateDataflowSegmentContextMenu(DataflowSegmentInformationModel dataflowSegmentInformationModel, ref List<MenuEntry> results)
        {
            var isReadOnly = _view.Diagram == null || _view.Diagram.IsReadOnly;
            var entryDisplayName = ResourceUtil.GetResource(_resourceManager, "lblDiagramControl_MenuEntry_EditDataflowSegmentInformation");
            results.Add(new MenuEntry() { DisplayName = entryDisplayName, GroupID = 2, Enabled = !isReadOnly, Value = dataflowSegmentInformationModel, EventHandler = new MenuEntryEventHandler(EditDataflowSegmentInformation) });
        }

        private void CreateDataflowSegmentItemContextMenu(DataflowSegmentItemInformationModel dataflowSegmentItemInformationModel, ref List<MenuEntry> results)
        {
            var isReadOnly = _view.Diagram == null || _view.Diagram.IsReadOnly;
            var entryDisplayName = ResourceUtil.GetResource(_resourceManager, "lblDiagramControl_MenuEntry_EditDataflowSegmentItemInformation");
            results.Add(new MenuEntry() { DisplayName = entryDisplayName, GroupID = 2, Enabled = !isReadOnly, Value = dataflowSegmentItemInformationModel, EventHandler = new MenuEntryEventHandler(EditDataflowSegmentItemInformation) });
            entryDisplayName = ResourceUtil.GetResource(_resourceManager, "lblDiagramControl_MenuEntry_UnlinkDataflowSegmentItem");
            results.Add(new MenuEntry() { DisplayName = entryDisplayName, GroupID = 2, Enabled = !isReadOnly, Value = dataflowSegmentItemInformationModel, EventHandler = new MenuEntryEventHandler(UnlinkDataflowSegmentItem) });
        }

        private void CreateDataflowEditionModeContextMenu(DataflowModel dataflow, ref List<MenuEntry> results)
        {
            var isReadOnly = _view.Diagram == null || _view.Diagram.IsReadOnly;
            var entryDisplayName = ResourceUtil.GetResource(_resourceManager, "lblDiagramControl_MenuEntry_SaveDataflow");
            // Save is enabled only when the edited flow already has a segment; Cancel is enabled
            // whenever the diagram is editable.
            results.Add(new MenuEntry() { DisplayName = entryDisplayName, Enabled = (!isReadOnly && _view.SelectedDataflow.Segments.Count > 0), Value = dataflow, EventHandler = new MenuEntryEventHandler(SaveDataflow) });
            entryDisplayName = ResourceUtil.GetResource(_resourceManager, "lblDiagramControl_MenuEntry_CancelDataflow");
            results.Add(new MenuEntry() { DisplayName = entryDisplayName, Enabled = !isReadOnly, Value = dataflow, EventHandler = new MenuEntryEventHandler(CancelDataflow) });
        }

        #endregion

        #region Other Event Manipulations

        /// <summary>
        /// Compares the flow's segments against each other flow of the diagram; the flow itself is
        /// excluded by reference, so a stored object with the same id but a different instance is
        /// still compared.
        /// </summary>
        private bool IsDataflowAlreadyExists(DataflowModel currentDataflow)
        {
            var dataflows = _view.Diagram.Dataflows.Where(p => p != currentDataflow);

            foreach(var dataflow in dataflows)
            {
                if(dataflow.CompareSegments(currentDataflow))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Asks first only when showConfirmation is set; RemoveDiagramItems passes false because
        /// the item deletion was already confirmed.
        /// </summary>
        private void RemoveDataflow(DataflowModel dataflow, bool showConfirmation)
        {
            var shouldContinue = true;
            if (showConfirmation)
            {
                var title = ResourceUtil.GetResource(_resourceManager, "ttlDiagramControlConfirmRemoveDataflow");
                var message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDiagramControlConfirmRemoveDataflow"), dataflow.Name);
                shouldContinue = _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) == DialogResult.Yes;
            }

            if (shouldContinue)
            {
                // The flow is refreshed, its drawing removed, and only then is it taken out of the
                // model by id.
                _view.RefreshDataflow(dataflow);
                _view.RemoveDataflow(dataflow);
                _view.Diagram.RemoveDataflow(dataflow.Id);
            }
        }

        /// <summary>
        /// Returns true only when the flow has at least one segment and the user accepts a name,
        /// which becomes both Name and DisplayName. The default text is "First -&gt; Last" from the
        /// first segment's Item1 and the last segment's Item2, made unique against existing flow
        /// names with the "{0} ({1})" pattern.
        /// </summary>
        private bool ConfirmSaveDataflow(DataflowModel dataflow)
        {
            if (dataflow.Segments.Count > 0)
            {
                // The first segment's Item1 and the last segment's Item2 must be set; SaveDataflow
                // trims a dangling last segment before calling this.
                var firstDiagramItem = _view.Diagram.GetDiagramItem(dataflow.Segments.First().Item1.Id);
                var lastDiagramItem = _view.Diagram.GetDiagramItem(dataflow.Segments.Last().Item2.Id);
                var simpleTextEntry = new SimpleTextEntryArgs()
                {
                    Title = ResourceUtil.GetResource(_resourceManager, "ttlNewDataflow"),
                    Label = ResourceUtil.GetResource(_resourceManager, "lblSpecifyName"),
                    DefaultText = StringUtil.GetUniqueName(string.Format("{0} -> {1}", firstDiagramItem.Name, lastDiagramItem.Name), "{0} ({1})", _view.Diagram.Dataflows.Select(entry => entry.Name).ToList()),
                    Button1TextMandatory = true
                };
                var result = _view.ShowSimpleTextEntry(simpleTextEntry);
                if (result.DialogResult == DialogResult.OK)
                {
                    dataflow.Name = result.UserText;
                    dataflow.DisplayName = dataflow.Name;
                    return true;
                }
            }
            return false;
        }

        private void SaveDataflow(DataflowModel dataflow)
        {
            // A flow being edited may end with a segment whose Item2 is still empty. With A → B
            // and B → (none), the open segment is dropped and A → B is saved; with only A → (none)
            // there is nothing to save and the edit is cancelled.
            var lastDataflowSegment = dataflow.Segments.Count > 0 ? dataflow.Segments[dataflow.Segments.Count - 1] : null;
            if (lastDataflowSegment != null && lastDataflowSegment.Item2 == null)
            {
                if (dataflow.Segments.Count > 1)
                {
                    dataflow.Segments.Remove(lastDataflowSegment);
                }
                else
                {
                    CancelDataflow(dataflow);
                    return;
                }
            }

            // A flow already stored in the diagram follows the same commit steps as the join
            // handler: commit any pending TempDataflow, then swap the stored entry for the edited
            // object.
            if (_view.Diagram.GetDataflowById(dataflow.Id) != null)
            {
                // A pending TempDataflow forces the naming prompt; without one, an already stored
                // flow is saved under its current name.
                if (_view.Diagram.TempDataflow == null || ConfirmSaveDataflow(dataflow))
                {
                    if (_view.Diagram.TempDataflow != null)
                    {
                        _view.Diagram.Dataflows.Add(_view.Diagram.TempDataflow);
                        _view.AddDataflow(_view.Diagram.TempDataflow);
                        _view.Diagram.TempDataflow = null;
                    }
                    _view.Diagram.RemoveDataflow(dataflow.Id);
                    _view.Diagram.Dataflows.Add(dataflow);
                    _view.AddDataflow(dataflow);
                    _view.SaveDataflow();
                }
                else
                {
                    CancelDataflow(dataflow);
                }
            }
            else
            {
                // A new flow whose segments match an existing flow needs an explicit Yes before
                // the naming prompt; declining either question cancels the edit.
                var doSaveDataflow = true;
                if (IsDataflowAlreadyExists(dataflow))
                {
                    var title = ResourceUtil.GetResource(_resourceManager, "ttlDiagramControlSaveDataflowDataflowAlreadyExists");
                    var message = ResourceUtil.GetResource(_resourceManager, "lblDiagramControlSaveDataflowDataflowAlreadyExists");
                    doSaveDataflow = _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) == DialogResult.Yes;
                }

                // Only after both questions is the flow added to Dataflows, drawn and the edition
                // closed.
                if (doSaveDataflow && ConfirmSaveDataflow(dataflow))
                {
                    _view.Diagram.Dataflows.Add(dataflow);
                    _view.AddDataflow(dataflow);
                    _view.SaveDataflow();
                }
                else
                {
                    CancelDataflow(dataflow);
                }
            }
        }

        /// <summary>
        /// Undoes the current edit. If the diagram still holds a flow with the same id, that stored
        /// version is drawn again, the drawing of any TempDataflow is removed and TempDataflow
        /// cleared; otherwise the flow is removed from the model by id. The view leaves edition
        /// mode in both cases.
        /// </summary>
        private void CancelDataflow(DataflowModel dataflow)
        {
            _view.RefreshDataflow(dataflow);
            _view.RemoveDataflow(dataflow);
            var sameDataflow = _view.Diagram.GetDataflowById(dataflow.Id);
            if (sameDataflow != null)
            {
                if (_view.Diagram.TempDataflow != null)
                {
                    _view.RefreshDataflow(_view.Diagram.TempDataflow);
                    _view.RemoveDataflow(_view.Diagram.TempDataflow);
                }
                _view.AddDataflow(sameDataflow);
                _view.RefreshDataflow(sameDataflow);
                _view.Diagram.TempDataflow = null;
            }
            else
            {
                _view.Diagram.RemoveDataflow(dataflow.Id);
            }
            _view.CancelDataflow();
        }

        #endregion

        #region Methods

        /// <summary>
        /// With an item the new flow starts with a segment beginning at that item; with null it
        /// starts with no segments.
        /// </summary>
        private void StartNewDataflow(DiagramItemModel diagramItem)
        {
            var dataflow = new DataflowModel();
            if (diagramItem != null)
            {
                dataflow.AddSegment(_view.Diagram, diagramItem);
            }
            _view.StartNewDataflow(diagramItem, dataflow);
        }

        /// <summary>
        /// Opens the export selector for the selected flow and the whole diagram, both in object
        /// form, with the connector's name; the choice returns through
        /// ExportDataflowSelectorPresenter_InterfaceEngineConnection_Selected.
        /// </summary>
        private void ExportDataflowWithConnector(IDiagramExporterConnector connector)
        {
            if (connector != null && _view.SelectedDataflow != null)
            {
                var selector = _view.ShowExportDataflowSelector(new ExportInterfaceSelectorModel(_view.SelectedDataflow.GetObjectFromModel(), _view.Diagram.GetObjectFromModel(), connector.Name));
                selector.InterfaceEngineConnection_Selected += ExportDataflowSelectorPresenter_InterfaceEngineConnection_Selected;
            }
        }

        /// <summary>
        /// Joins imported flows to existing ones when one ends where the other starts, comparing
        /// the Host and Port properties of the endpoint segment items. If an existing flow ends at
        /// host H port P and an imported flow starts at H and P, the existing flow is continued by
        /// the imported one; if instead the imported flow ends where the existing one starts, the
        /// imported flow is continued. An empty host or port never matches.
        /// </summary>
        private void InterconnectDataflows(List<DiagramItemModel> diagramItems, List<DataflowModel> dataflows)
        {
            // Copied into a new list because InterconnectDataflow removes flows from
            // _view.Diagram.Dataflows while this loop runs.
            var modifiedDataflows = new List<DataflowModel>(_view.Diagram.Dataflows.Where(p => !dataflows.Contains(p)));

            foreach (var dataflow in modifiedDataflows)
            {
                // A flow without segments gets empty endpoints here and so cannot match on its
                // side.
                var firstDataflowSegment = dataflow.Segments.Count > 0 ? dataflow.Segments[0] : null;
                var lastDataflowSegment = dataflow.Segments.Count > 0 ? dataflow.Segments[dataflow.Segments.Count - 1] : null;
                var firstIpAddress = firstDataflowSegment != null && firstDataflowSegment.Item1 != null ? firstDataflowSegment.Item1.GetProperty<string>(DataflowSegmentItemPropertyType.Host) : string.Empty;
                var firstPort = firstDataflowSegment != null && firstDataflowSegment.Item1 != null ? firstDataflowSegment.Item1.GetProperty<string>(DataflowSegmentItemPropertyType.Port) : string.Empty;
                var lastIpAddress = lastDataflowSegment != null && lastDataflowSegment.Item2 != null ? lastDataflowSegment.Item2.GetProperty<string>(DataflowSegmentItemPropertyType.Host) : string.Empty;
                var lastPort = lastDataflowSegment != null && lastDataflowSegment.Item2 != null ? lastDataflowSegment.Item2.GetProperty<string>(DataflowSegmentItemPropertyType.Port) : string.Empty;

                foreach(var dfl in dataflows)
                {
                    var fDfltSgmt = dfl.Segments.Count > 0 ? dfl.Segments[0] : null;
                    var lDfltSgmt = dfl.Segments.Count > 0 ? dfl.Segments[dfl.Segments.Count - 1] : null;
                    var fDfltSgmtIpAddress = fDfltSgmt != null && fDfltSgmt.Item1 != null ? fDfltSgmt.Item1.GetProperty<string>(DataflowSegmentItemPropertyType.Host) : string.Empty;
                    var fDfltSgmtPort = fDfltSgmt != null && fDfltSgmt.Item1 != null ? fDfltSgmt.Item1.GetProperty<string>(DataflowSegmentItemPropertyType.Port) : string.Empty;
                    var lDfltSgmtIpAddress = lDfltSgmt != null && lDfltSgmt.Item2 != null ? lDfltSgmt.Item2.GetProperty<string>(DataflowSegmentItemPropertyType.Host) : string.Empty;
                    var lDfltSgmtPort = lDfltSgmt != null && lDfltSgmt.Item2 != null ? lDfltSgmt.Item2.GetProperty<string>(DataflowSegmentItemPropertyType.Port) : string.Empty;

                    // The first condition is tested before the second, so when both ends match
                    // only the existing-then-imported join is made.
                    if (!string.IsNullOrEmpty(fDfltSgmtIpAddress) && !string.IsNullOrEmpty(lastIpAddress) && !string.IsNullOrEmpty(fDfltSgmtPort) && !string.IsNullOrEmpty(lastPort) &&
                        fDfltSgmtIpAddress == lastIpAddress && fDfltSgmtPort == lastPort)
                    {
                        InterconnectDataflow(dataflow, dfl, lastDataflowSegment, fDfltSgmt);
                    }
                    else if (!string.IsNullOrEmpty(lDfltSgmtIpAddress) && !string.IsNullOrEmpty(firstIpAddress) && !string.IsNullOrEmpty(lDfltSgmtPort) && !string.IsNullOrEmpty(firstPort) &&
                        lDfltSgmtIpAddress == firstIpAddress && lDfltSgmtPort == firstPort)
                    {
                        InterconnectDataflow(dfl, dataflow, lDfltSgmt, firstDataflowSegment);
                    }
                }
            }
        }

        /// <summary>
        /// Appends continuingDataflow to startingDataflow at their shared endpoint and removes
        /// continuingDataflow from the diagram. With A → B, B → C and C2 → D, D → E: if item B's
        /// IpAddress equals C's host, item D's equals C2's host, and the two segment items B and D
        /// have the same Type, the joint collapses into A → B, B → D, D → E; otherwise C2's id is
        /// replaced by C, giving A → B, B → C, C → D, D → E.
        /// </summary>
        private void InterconnectDataflow(DataflowModel startingDataflow, DataflowModel continuingDataflow, DataflowSegment startingLastDataflowSegment, DataflowSegment continuingFirstDataflowSegment)
        {
            var startingIpAddress = startingLastDataflowSegment != null && startingLastDataflowSegment.Item2 != null ? startingLastDataflowSegment.Item2.GetProperty<string>(DataflowSegmentItemPropertyType.Host) : string.Empty;
            var continuingIpAddress = continuingFirstDataflowSegment != null && continuingFirstDataflowSegment.Item1 != null ? continuingFirstDataflowSegment.Item1.GetProperty<string>(DataflowSegmentItemPropertyType.Host) : string.Empty;
            var lastDataflowSegmentItem1 = startingLastDataflowSegment.Item1 != null ? _view.Diagram.GetDiagramItem(startingLastDataflowSegment.Item1.Id) : null;
            var firstDataflowSegmentItem2 = continuingFirstDataflowSegment.Item2 != null ? _view.Diagram.GetDiagramItem(continuingFirstDataflowSegment.Item2.Id) : null;

            if (lastDataflowSegmentItem1 != null && firstDataflowSegmentItem2 != null &&
                lastDataflowSegmentItem1.IpAddress == startingIpAddress && firstDataflowSegmentItem2.IpAddress == continuingIpAddress &&
                startingLastDataflowSegment.Item1.Type == continuingFirstDataflowSegment.Item2.Type)
            {
                // The ids of C and C2 are kept for the removal call at the end, since the
                // collapsed flow no longer refers to them.
                var startingId = startingLastDataflowSegment.Item2.Id;
                var continuingId = continuingFirstDataflowSegment.Item1.Id;
                startingLastDataflowSegment.Item2.Id = continuingFirstDataflowSegment.Item2.Id;
                // Properties shift by one place: item B takes C's properties and the new end D
                // takes C2's. This line must run before the next, or B would receive C2's
                // properties.
                startingLastDataflowSegment.Item1.Properties = startingLastDataflowSegment.Item2.Properties;
                startingLastDataflowSegment.Item2.Properties = continuingFirstDataflowSegment.Item1.Properties;

                // Starts at 1 because segment 0 of the continuing flow is already represented by
                // the collapsed last segment.
                for (int i = 1; i < continuingDataflow.Segments.Count; i++)
                {
                    startingDataflow.Segments.Add(continuingDataflow.Segments[i]);
                }

                _view.Diagram.RemoveDataflowAndItemNotInDataflow(continuingDataflow.Id, new string[] { startingId, continuingId });
            }
            else
            {
                // C2's id is kept for the removal call, since after this step the joint uses C's
                // id.
                var continuingId = continuingFirstDataflowSegment.Item1.Id;
                continuingFirstDataflowSegment.Item1.Id = startingLastDataflowSegment.Item2.Id;

                // Every continuing segment is appended, the first now starting at C.
                foreach (var dataflowSegment in continuingDataflow.Segments)
                {
                    startingDataflow.Segments.Add(dataflowSegment);
                }

                _view.Diagram.RemoveDataflowAndItemNotInDataflow(continuingDataflow.Id, new string[] { continuingId });
            }
        }

        private void CopyDiagramItems(List<DiagramItemModel> selectedItemModels)
        {
            CopyItemsList = selectedItemModels;
            CutAction = false;
        }

        private void CutDiagramItems(List<DiagramItemModel> selectedItemModels)
        {
            CopyItemsList = selectedItemModels;
            CutAction = true;
        }

        private void PasteDiagramItems(List<DiagramItemModel> selectedItemModels)
        {
            var diagramItemModel = _view.Diagram.CurrentDiagramGroup;

            if (selectedItemModels != null && selectedItemModels.Count > 0)
            {
                if (CutAction)
                {
                    _view.ShowLoadingIcon();
                    foreach (var item in selectedItemModels)
                    {
                        var availableSpace = _view.GetAvailableSpace(item, diagramItemModel, true);
                        var newLocation = new Point(availableSpace.Left, availableSpace.Top);

                        _view.MoveDiagramItemInGroup(item, newLocation, diagramItemModel, true);
                    }

                    selectedItemModels.Clear();
                    _view.HideLoadingIcon();
                }
                else
                {
                    foreach (var item in selectedItemModels)
                    {
                        var newItem = CreateDiagramItemModel(item.Parent, item.Name);
                        var availableSpace = _view.GetAvailableSpace(item, diagramItemModel, true);
                        var newLocation = new Point(availableSpace.Left, availableSpace.Top);

                        newItem.Location = newLocation;
                        _view.AddDiagramItem(newItem, false);
                    }
                }
            }
        }

        private List<DiagramItemModel> GetItemParents(DiagramItemModel itemModel)
        {
            var results = new List<DiagramItemModel>();

            if (itemModel.Parent != null)
            {
                results.AddRange(GetItemParents(itemModel.Parent));
                results.Add(itemModel.Parent);
            }

            return results;
        }

        /// <summary>
        /// Items are removed only after the user confirms, and ConfirmRemoveItems may shorten the
        /// list first.
        /// </summary>
        private void RemoveDiagramItemsWithConfirmation(List<DiagramItemModel> diagramItemsToRemove)
        {
            if (ConfirmRemoveItems(diagramItemsToRemove))
            {
                RemoveDiagramItems(diagramItemsToRemove);
            }
        }

        /// <summary>
        /// Removes items from the current group and the view, then handles the affected flows:
        /// those left with no segments are deleted without another question, the others are
        /// redrawn. Flows are collected first and removed after the item loop, so Dataflows is not
        /// changed while RemoveDiagramItemFromGroup is enumerating it.
        /// </summary>
        private void RemoveDiagramItems(List<DiagramItemModel> diagramItemsToRemove)
        {
            var dataflowsToRemove = new List<DataflowModel>();
            var dataflowsToRefresh = new List<DataflowModel>();

            foreach (var diagramItemToRemove in diagramItemsToRemove)
            {
                if (diagramItemToRemove.ContainsItem)
                {
                    // Groups are removed recursively with everything inside them, with the current
                    // group passed as parent, so the selection is expected to belong to the group
                    // being browsed.
                    RemoveDiagramGroupFromGroup(diagramItemToRemove, _view.Diagram.CurrentDiagramGroup, ref dataflowsToRefresh, ref dataflowsToRemove);
                }
                else
                {
                    RemoveDiagramItemFromGroup(diagramItemToRemove, _view.Diagram.CurrentDiagramGroup, ref dataflowsToRefresh, ref dataflowsToRemove);
                }

                _view.RemoveDiagramItem(diagramItemToRemove);
            }

            foreach (var dataflow in dataflowsToRemove)
            {
                RemoveDataflow(dataflow, false);
            }
            foreach (var dataflow in dataflowsToRefresh)
            {
                _view.RefreshDataflow(dataflow);
            }
        }

        /// <summary>
        /// One item gets a group or device message with its name, several items get a count
        /// message, and an empty list returns false so nothing is deleted. When several items
        /// include a parent item, the first such item is taken out of the list and the message
        /// counts the rest, so 4 selected with one parent reads 3.
        /// </summary>
        private bool ConfirmRemoveItems(List<DiagramItemModel> itemsToRemove)
        {
            if (itemsToRemove.Count == 1)
            {
                var diagramItemModel = itemsToRemove[0];
                if (diagramItemModel.ContainsItem)
                {
                    var title = ResourceUtil.GetResource(_resourceManager, "ttlDiagramControlConfirmDeleteGroup");
                    var message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDiagramControlConfirmDeleteGroup"), diagramItemModel.Name);
                    return _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) == DialogResult.Yes;
                }
                else
                {
                    var title = ResourceUtil.GetResource(_resourceManager, "ttlDiagramControlConfirmDeleteDevice");
                    var message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDiagramControlConfirmDeleteDevice"), diagramItemModel.Name);
                    return _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) == DialogResult.Yes;
                }
            }
            else if (itemsToRemove.Count > 1)
            {
                var title = ResourceUtil.GetResource(_resourceManager, "ttlDiagramControlConfirmDeleteItems");
                var message = string.Empty;

                var firstParentItem = itemsToRemove.FirstOrDefault(p => p.IsParent);
                if (firstParentItem != null)
                {
                    message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDiagramControlConfirmDeleteItemsWithoutParentGroup"), itemsToRemove.Count - 1);
                    // This removal changes the caller's list, so RemoveDiagramItems will not
                    // delete that parent item.
                    itemsToRemove.Remove(firstParentItem);
                }
                else
                {
                    message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDiagramControlConfirmDeleteItems"), itemsToRemove.Count);
                }

                return _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) == DialogResult.Yes;
            }

            return false;
        }

        /// <summary>
        /// Depth-first: children, nested groups included, are removed before the group itself
        /// leaves parentGroup, and each plain item also loses its place in the flows that contain
        /// it.
        /// </summary>
        private void RemoveDiagramGroupFromGroup(DiagramItemModel currentDiagramItem, DiagramItemModel parentGroup, ref List<DataflowModel> dataflowsToRefresh, ref List<DataflowModel> dataflowsToRemove)
        {
            // ToList takes a snapshot because the recursive calls remove children from
            // currentDiagramItem.Items while the loop runs.
            foreach (var diagramItemModel in currentDiagramItem.Items.ToList())
            {
                if (diagramItemModel.ContainsItem)
                {
                    RemoveDiagramGroupFromGroup(diagramItemModel, currentDiagramItem, ref dataflowsToRefresh, ref dataflowsToRemove);
                }
                else
                {
                    RemoveDiagramItemFromGroup(diagramItemModel, currentDiagramItem, ref dataflowsToRefresh, ref dataflowsToRemove);
                }
            }

            parentGroup.Items.Remove(currentDiagramItem);
        }

        private void RemoveDiagramItemFromGroup(DiagramItemModel currentDiagramItem, DiagramItemModel parentGroup, ref List<DataflowModel> dataflowsToRefresh, ref List<DataflowModel> dataflowsToRemove)
        {
            // Each flow containing the item loses it. A flow with segments left is queued for
            // redraw; an emptied flow is queued for removal and taken off the redraw list. Both
            // lists are checked before adding, so a flow touched by several deleted items is
            // handled once.
            foreach (var dataflow in _view.Diagram.Dataflows.Where(entry => entry.ContainsDiagramItem(currentDiagramItem.Id)))
            {
                dataflow.RemoveDiagramItem(currentDiagramItem.Id);
                
                if (dataflow.Segments.Count > 0)
                {
                    if (!dataflowsToRefresh.Contains(dataflow))
                    {
                        dataflowsToRefresh.Add(dataflow);
                    }
                }
                else
                {
                    if (!dataflowsToRemove.Contains(dataflow))
                    {
                        dataflowsToRemove.Add(dataflow);
                    }
                    if (dataflowsToRefresh.Contains(dataflow))
                    {
                        dataflowsToRefresh.Remove(dataflow);
                    }
                }
            }

            parentGroup.Items.Remove(currentDiagramItem);
        }

        /// <summary>
        /// Creates an item with the given name as both name and display name and adds it to
        /// parentItem, which must not be null.
        /// </summary>
        private DiagramItemModel CreateDiagramItemModel(DiagramItemModel parentItem, string name)
        {
            var newItem = new DiagramItemModel();
            newItem.Name = name;
            newItem.DisplayName = name;
            parentItem.AddItem(newItem);

            return newItem;
        }

        /// <summary>
        /// The area asked for is 260 wide and 67.5 per engine tall, truncated: 1 engine gives 67, 2
        /// give 135. Only the top-left corner of the free area is returned.
        /// </summary>
        private Point GetStartingPoint(int enginesCount)
        {
            var availableSpace = _view.GetAvailableSpace(new Size(260, (int)((double)enginesCount * 67.5)));
            return new Point(availableSpace.Left, availableSpace.Top);
        }

        private Point GetDiagramItemInsertLocation(Point referenceLocation, int interfaceIndex, int itemIndex)
        {
            var location = new Point();
            var indexInRow = interfaceIndex / 2;
            var indexInColumn = interfaceIndex - (indexInRow * 2);

            location.X = 50 + (indexInColumn * 250);
            location.Y = 75 + (indexInRow * 250);

            if (itemIndex == -1)
            {
                location.X += 75;
                location.Y += 75;
            }
            else
            {
                var item_indexInRow = itemIndex / 2;
                var item_indexInColumn = itemIndex - (item_indexInRow * 2);

                location.X += item_indexInColumn * 150;
                location.Y += item_indexInRow * 150;
            }

            location.Offset(referenceLocation);
            return location;
        }

        /// <summary>
        /// Null arguments give false; otherwise the dataflow decides from the item's id.
        /// </summary>
        private bool CanAddDiagramItemToDataflow(DiagramItemModel diagramItem, DataflowModel dataflow)
        {
            return diagramItem != null && dataflow != null && dataflow.CanAddDiagramItem(diagramItem.Id);
        }

        /// <summary>
        /// Item names are trimmed and must be non-empty; a name already used in the item's parent
        /// group or at the diagram's root level is refused with a warning, and cancelling through
        /// args stops the rename.
        /// </summary>
        private void ManageDiagramItemModelPropertyChanging(DiagramItemModel diagramItem, DataChangingEventArgs args)
        {
            if (diagramItem != null && args != null && args.PropertyName == DiagramItemModel.PROPERTY_NAME)
            {
                // A new value that is not a string counts as empty and is therefore refused.
                var newName = args.NewValue is string ? (args.NewValue as string).Trim() : string.Empty;
                if (string.IsNullOrEmpty(newName))
                {
                    args.Cancel = true;
                    return;
                }

                if (((diagramItem.Parent != null && diagramItem.Parent.Items.Any(p => p.Name == newName)) ||
                    _view.Diagram.RootItem.Items.Any(p => p.Name == newName)))
                {
                    var title = ResourceUtil.GetResource(_resourceManager, "ttlDiagramControlDiagramItemNameAlreadyExists");
                    var message = ResourceUtil.GetResource(_resourceManager, "lblDiagramControlDiagramItemNameAlreadyExists");
                    _view.ShowWarning(new WarningMessage(title, message));
                    args.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Dataflow names must be non-empty and unique across the diagram's flows; unlike item
        /// names they are not trimmed, so "X " and "X" count as different names.
        /// </summary>
        private void ManageDataflowModelPropertyChanging(DataflowModel dataflow, DataChangingEventArgs args)
        {
            if (dataflow != null && args != null && args.PropertyName == DataflowModel.PROPERTY_NAME)
            {
                var newName = args.NewValue as string;
                if (string.IsNullOrEmpty(newName))
                {
                    args.Cancel = true;
                    return;
                }

                if (_view.Diagram.Dataflows.Any(p => p.Name == newName))
                {
                    var title = ResourceUtil.GetResource(_resourceManager, "ttlDiagramControlDataflowNameAlreadyExists");
                    var message = ResourceUtil.GetResource(_resourceManager, "lblDiagramControlDataflowNameAlreadyExists");
                    _view.ShowWarning(new WarningMessage(title, message));
                    args.Cancel = true;
                }
            }
        }

        #endregion



    }
}

/*
 * A Windows Forms view that shows a diagram: a scrollable canvas of diagram items and dataflows,
 * an information panel, a drawings toolbox, a breadcrumb bar and a context menu. Most
 * child-control events are re-raised unchanged as this control's own public events, and the
 * presenter passed to the constructor drives the view back through public methods such as
 * BrowseInGroup, AddDiagramItem, StartNewDataflow and SaveDataflow. Dragging from the toolbox
 * captures the mouse on this control and ends with an event only when the drop lands on the
 * canvas. Context menus and keyboard shortcuts are built from whatever MenuEntry list the
 * Actions_Needed subscribers fill in.
 */
using Almevan.AssetManagement.Shared.Presentation;
using Almevan.AssetManagement.Shared.Resources;
using Almevan.Shared;
using Almevan.Shared.UI;
using ResourceBranding = Almevan.Shared.UI.Resources.ResourceBranding;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Security.Permissions;
using System.Windows.Forms;

namespace Almevan.AssetManagement.Shared
{
    /// <summary>
    /// Implements IDiagramControlView, so the presenter sees it only through that interface;
    /// selection lives in panDiagramCanvas, and this class mostly reads it and forwards it.
    /// </summary>
    public class DiagramControl : BaseControl, IDiagramControlView
    {
        #region Fields

        private DiagramControlPresenter _presenter;
        private DiagramModel _diagram;
        /// <summary>
        /// Floating copy of a toolbox item that follows the pointer during a drag; it is replaced
        /// on every new drag.
        /// </summary>
        private DiagramItemControl _newDiagramItem;
        /// <summary>
        /// Dataflow that was being selected when the selection last changed; BrowseInGroup
        /// reselects it after redrawing when no dataflow is being edited.
        /// </summary>
        private DataflowModel _lastSelectedDataflow;
        private Cursor _dataflowCursor;
        /// <summary>
        /// Polls whether the pointer has left the information panel. Its Interval is never set, so
        /// the Windows Forms default applies; it runs only while _isOnInformationBox is true.
        /// </summary>
        private Timer _informationBoxTimer;
        private bool _isOnInformationBox;

        #endregion

        #region Constructor

        /// <summary>
        /// Child controls and their event wiring come from InitializeComponent, so that call must
        /// precede anything touching panels or menus. RegisterView runs last, after the timer and
        /// menu renderer exist, so any call the presenter makes back during registration finds the
        /// control complete.
        /// </summary>
        public DiagramControl(DiagramControlPresenter presenter)
        {
            _presenter = presenter;
            this.InitializeComponent();
            // Dispose removes this handler with RemoveRecursiveMouseEnterHandler, so the two calls
            // must stay paired.
            this.panDiagramInformation.AddRecursiveMouseEnterHandler(this.panDiagramInformation_MouseEnter);
            this.ctxMenu.Renderer = MenuRenderer.Instance;
            this._informationBoxTimer = new Timer();
            this._informationBoxTimer.Tick += this.timer_Tick;
            // Keeps the right-hand split panel, which holds the information and drawings panels,
            // at least 175 pixels wide whenever the splitter moves.
            this.splitContainer.Panel2MinSize = 175;
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Properties

        private DiagramItemControl NewDiagramItem
        {
            get
            {
                return _newDiagramItem;
            }
            set
            {
                _newDiagramItem = value;
            }
        }

        public DiagramModel Diagram
        {
            get
            {
                return _diagram;
            }
            // The old model's change handlers are removed before the swap so that its later
            // changes no longer reach this view. A null diagram or one with IsReadOnly makes all
            // three panels read-only. Assigning null does not clear the canvas; it only locks the
            // panels and shows the empty-canvas label. A non-null diagram is browsed at its
            // current group, or at its root when no group is current.
            set
            {
                if (_diagram != null)
                {
                    _diagram.PropertyChanging -= this.DiagramModel_PropertyChanging;
                    _diagram.PropertyChanged -= this.DiagramModel_PropertyChanged;
                }
                _diagram = value;
                this.panDiagramCanvas.ReadOnly = _diagram == null || _diagram.IsReadOnly;
                this.panDrawings.ReadOnly = _diagram == null || _diagram.IsReadOnly;
                this.panDiagramInformation.IsReadOnly = _diagram == null || _diagram.IsReadOnly;
                if (_diagram != null)
                {
                    _diagram.PropertyChanging += this.DiagramModel_PropertyChanging;
                    _diagram.PropertyChanged += this.DiagramModel_PropertyChanged;
                    this.BrowseInGroup(_diagram.CurrentDiagramGroup ?? _diagram.RootItem);
                }
                this.ManageEmptyCanvasVisibility();
            }
        }

        private DataflowModel LastSelectedDataflow
        {
            get
            {
                return _lastSelectedDataflow;
            }
            set
            {
                _lastSelectedDataflow = value;
            }
        }

        /// <summary>
        /// Yields a dataflow only when exactly one object is selected and that object is a
        /// DataflowModel; with two selected dataflows, or one selected item, it returns null.
        /// </summary>
        public DataflowModel SelectedDataflow
        {
            get
            {
                DataflowModel selectedDataflow = null;
                if (panDiagramCanvas.SelectedObjects.Count == 1)
                    selectedDataflow = panDiagramCanvas.SelectedObjects[0] as DataflowModel;
                return selectedDataflow;
            }
        }

        /// <summary>
        /// Builds a new list on every call, keeping only the selected DiagramItemModel objects; an
        /// empty selection gives an empty list.
        /// </summary>
        public List<DiagramItemModel> SelectedDiagramItemsModels
        {
            get
            {
                return panDiagramCanvas.SelectedObjects.OfType<DiagramItemModel>().ToList();
            }
        }

        public bool DataflowEditionMode
        {
            get
            {
                return panDiagramCanvas.DataflowEditionMode;
            }
        }

        private Timer InformationBoxTimer
        {
            get
            {
                return _informationBoxTimer;
            }
            set
            {
                _informationBoxTimer = value;
            }
        }

        /// <summary>
        /// The custom cursor is loaded from the branding resource on first use and cached for the
        /// control's lifetime.
        /// </summary>
        private Cursor DataflowCursor
        {
            get
            {
                if (_dataflowCursor == null)
                {
                    _dataflowCursor = ImageUtil.LoadCustomCursor(ResourceBranding.DataflowCursor);
                }
                return _dataflowCursor;
            }
        }

        private bool IsOnInformationBox
        {
            get
            {
                return _isOnInformationBox;
            }
            // Only a real change acts: false to true starts the polling timer and true to false
            // stops it, so repeated assignments of the same value neither restart nor stop it.
            set
            {
                if (_isOnInformationBox != value)
                {
                    _isOnInformationBox = value;
                    if (_isOnInformationBox == true)
                    {
                        this.InformationBoxTimer.Start();
                    }
                    else
                    {
                        this.InformationBoxTimer.Stop();
                    }
                }
            }
        }

        #endregion

        #region Custom methods

        #region Raising event handlers

        /// <summary>
        /// Each entry pairs a group's Name, used as the display text, with the group model, which
        /// is handed back when the crumb is clicked. For example, if GetDiagramItemFullPath returns
        /// [Root, A] for current group B, the result is [(Root.Name, Root), (A.Name, A), (B.Name,
        /// B)]. With no diagram or no current group the list is empty.
        /// </summary>
        private List<KeyValuePair<string, object>> GetBreadcrumbPath()
        {
            var breadcrumbPath = new List<KeyValuePair<string, object>>();
            if (Diagram != null && Diagram.CurrentDiagramGroup != null)
            {
                var groupPath = DiagramModel.GetDiagramItemFullPath(Diagram.CurrentDiagramGroup);
                groupPath.Add(Diagram.CurrentDiagramGroup);
                foreach (DiagramItemModel group in groupPath)
                {
                    breadcrumbPath.Add(new KeyValuePair<string, object>(group.Name, group));
                }
            }
            return breadcrumbPath;
        }

        private void DiagramModel_PropertyChanging(object sender, System.ComponentModel.PropertyChangingEventArgs e)
        {
            this.OnDiagramItem_PropertyChanging(sender, e);
        }

        private void DiagramModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.OnDiagramItem_PropertyChanged(sender, e);
        }

        /// <summary>
        /// Attached only between a toolbox mouse-down and the matching mouse-up, while this control
        /// holds the mouse capture.
        /// </summary>
        private void View_CaptureDiagramItem_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                this.ManageDiagramItemMouseMove(this.NewDiagramItem, e.Location);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Capture is released and both drag handlers are detached before the drop is processed, so
        /// a later drag starts with exactly one subscription each.
        /// </summary>
        private void View_CaptureDiagramItem_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                this.Capture = false;
                this.MouseMove -= this.View_CaptureDiagramItem_MouseMove;
                this.MouseUp -= this.View_CaptureDiagramItem_MouseUp;
                this.ManageDiagramItemMouseUp(this.NewDiagramItem);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Ends a dataflow drag from the toolbox. Only a left-button release inside the canvas
        /// bounds raises Diagram_NewDataflow_Clicked; it carries the item under the pointer, or
        /// null when the release is on empty canvas. Releases elsewhere only restore the cursor.
        /// </summary>
        private void View_CaptureDataflow_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                this.Capture = false;
                this.MouseUp -= this.View_CaptureDataflow_MouseUp;
                this.Cursor = Cursors.Default;
                if (e.Button == MouseButtons.Left)
                {
                    if (panDiagramCanvas.Bounds.Contains(e.Location))
                    {
                        // The empty list means that no diagram items are excluded from the hit
                        // test.
                        DiagramItemControl dragDiagramItem = panDiagramCanvas.GetFirstDiagramItemAtLocation(e.Location, new List<DiagramItemModel>());
                        DiagramItemModel item = dragDiagramItem == null ? null : dragDiagramItem.ItemModel;
                        this.OnDiagram_NewDataflow_Clicked(this, new ObjectEventArgs(item));
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Shows the object the canvas reports as current. When that object is null, the panel
        /// falls back to the selection, but only when exactly one object is selected; otherwise the
        /// panel is given null.
        /// </summary>
        private void panDiagramCanvas_CurrentObject_Changed(object sender, ObjectEventArgs e)
        {
            try
            {
                var displayedObject = e.Object;
                if (displayedObject == null && panDiagramCanvas.SelectedObjects.Count == 1)
                    displayedObject = panDiagramCanvas.SelectedObjects[0];
                panDiagramInformation.DisplayedObject = displayedObject;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Records the incoming selection before it takes effect: a DataflowModel is kept, and
        /// anything else, including null, clears the record.
        /// </summary>
        private void panDiagramCanvas_SelectedObjects_Changing(object sender, ObjectEventArgs e)
        {
            try
            {
                if (e.Object is DataflowModel)
                {
                    LastSelectedDataflow = e.Object as DataflowModel;
                }
                else
                {
                    LastSelectedDataflow = null;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Besides updating the information panel, this re-evaluates the empty-canvas label,
        /// because selection changes can follow adds or removals of items.
        /// </summary>
        private void panDiagramCanvas_SelectedObject_Changed(object sender, ObjectEventArgs e)
        {
            try
            {
                panDiagramInformation.DisplayedObject = e.Object;
                this.ManageEmptyCanvasVisibility();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// A plain relay: the canvas event is re-raised unchanged as this control's own event, so
        /// listeners subscribe only here. The handlers below that call an On... method work the
        /// same way.
        /// </summary>
        private void panDiagramCanvas_DiagramItem_DoubleClick(object sender, ObjectEventArgs e)
        {
            this.OnDiagramItem_DoubleClick(sender, e);
        }

        /// <summary>
        /// The runtime type of e.Object decides which actions ShowCtxMenu requests, so the same
        /// menu code serves items, dataflows, segments and segment items.
        /// </summary>
        private void panDiagramCanvas_DiagramItem_RightClick(object sender, ObjectEventArgs e)
        {
            try
            {
                this.ShowCtxMenu(e);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void panDiagramCanvas_DiagramItem_AddDataflow_BeforeClick(object sender, AddDataflowEventArgs e)
        {
            this.OnDiagramItem_AddDataflow_BeforeClick(sender, e);
        }

        private void panDiagramCanvas_DiagramItem_AddDataflow_Clicked(object sender, AddDataflowEventArgs e)
        {
            this.OnDiagramItem_AddDataflow_Clicked(sender, e);
        }

        private void panDiagramCanvas_Move_DiagramItems(object sender, ObjectEventArgs e)
        {
            this.OnMove_DiagramItems(sender, e);
        }

        private void panDiagramCanvas_Insert_DiagramItem(object sender, InsertItemInDataflowEventArgs e)
        {
            this.OnInsert_DiagramItem(sender, e);
        }

        private void panDiagramCanvas_CreateDataflow_Clicked(object sender, CreateDataflowEventArgs e)
        {
            this.OnDiagram_CreateDataflow_Clicked(sender, e);
        }

        private void panDiagramCanvas_JoinDataflow_Clicked(object sender, ObjectEventArgs e)
        {
            this.OnDiagram_JoinDataflow_Clicked(sender, e);
        }

        private void panDiagramCanvas_Dataflow_RightClick(object sender, ObjectEventArgs e)
        {
            try
            {
                this.ShowCtxMenu(e);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Unlike the right-click handlers, this opens the menu on a plain click; the actions still
        /// depend on what the canvas put in e.Object.
        /// </summary>
        private void panDiagramCanvas_Dataflows_Click(object sender, ObjectEventArgs e)
        {
            try
            {
                this.ShowCtxMenu(e);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void panDiagramCanvas_DataflowSegment_RightClick(object sender, ObjectEventArgs e)
        {
            try
            {
                this.ShowCtxMenu(e);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void panDiagramCanvas_DataflowSegment_MouseHover(object sender, ObjectEventArgs e)
        {
            this.OnDataflowSegment_MouseHover(sender, e);
        }

        private void panDiagramCanvas_DataflowSegment_MouseLeave(object sender, EventArgs e)
        {
            this.OnDataflowSegment_MouseLeave(sender, e);
        }

        private void panDiagramCanvas_DataflowSegmentItem_RightClick(object sender, ObjectEventArgs e)
        {
            try
            {
                this.ShowCtxMenu(e);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void panDiagramCanvas_DataflowSegmentItem_MouseHover(object sender, ObjectEventArgs e)
        {
            this.OnDataflowSegmentItem_MouseHover(sender, e);
        }

        private void panDiagramCanvas_DataflowSegmentItem_MouseLeave(object sender, EventArgs e)
        {
            this.OnDataflowSegmentItem_MouseLeave(sender, e);
        }

        /// <summary>
        /// Asks the subscribers for the actions that apply to the selected dataflows, then picks
        /// the first enabled entry whose ShortcutKeys equals the full KeyData, modifiers included.
        /// For example, Ctrl+S has KeyData Control|S and matches an entry with that shortcut, while
        /// a plain S does not. A Cancel from a subscriber means no key does anything.
        /// </summary>
        private void panDiagramCanvas_Canvas_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                DiagramActionsNeededEventArgs eventArgs = new DiagramActionsNeededEventArgs(panDiagramCanvas.SelectedObjects == null ? null : panDiagramCanvas.SelectedObjects.OfType<DataflowModel>().ToList());
                if (this.OnActions_Needed(eventArgs))
                {
                    MenuEntry action = eventArgs.Actions.FirstOrDefault(entry => entry.Enabled && e.KeyData == entry.ShortcutKeys);
                    // Return and Escape have no shortcut match of their own, so they fall back to
                    // the save and cancel entries, found by comparing each entry's DisplayName
                    // with the localized label text.
                    if (action == null)
                    {
                        if (e.KeyCode == Keys.Return)
                        {
                            String entryName = ResourceUtil.GetResource(Resource.ResourceManager, "lblDiagramControl_MenuEntry_SaveDataflow");
                            action = eventArgs.Actions.FirstOrDefault(entry => entryName == entry.DisplayName);
                        }
                        else if (e.KeyCode == Keys.Escape)
                        {
                            String entryName = ResourceUtil.GetResource(Resource.ResourceManager, "lblDiagramControl_MenuEntry_CancelDataflow");
                            action = eventArgs.Actions.FirstOrDefault(entry => entryName == entry.DisplayName);
                        }
                    }
                    if (action != null)
                    {
                        action.PerformAction();
                        // After any action runs, the canvas repaints the link it draws to the
                        // cursor.
                        panDiagramCanvas.InvalidateLinkToCursor();
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// A left click on empty canvas opens the menu only while a dataflow is being edited;
        /// passing null requests actions with a null dataflow list.
        /// </summary>
        private void panDiagramCanvas_Canvas_LeftClick(object sender, EventArgs e)
        {
            try
            {
                if (DataflowEditionMode)
                {
                    this.ShowCtxMenu(null);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void panDiagramCanvas_Canvas_RightClick(object sender, EventArgs e)
        {
            try
            {
                this.ShowCtxMenu(null);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        #region Handlers

        /// <summary>
        /// Menu items carry their MenuEntry in Tag; clicks on items without one do nothing.
        /// </summary>
        private void ctxMenu_Item_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem genericItem = sender as ToolStripMenuItem;
                if (genericItem != null && genericItem.Tag is MenuEntry)
                {
                    (genericItem.Tag as MenuEntry).PerformAction();
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Previews the dataflow that a select-dataflow entry would choose by making it the
        /// canvas's only current object. Entries with any other Value only clear the current
        /// objects.
        /// </summary>
        private void ctxMenu_Item_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                ToolStripItem item = sender as ToolStripItem;
                if (item != null && item.Tag is MenuEntry)
                {
                    SelectDataflowCallbackArgs eventArgs = (item.Tag as MenuEntry).Value as SelectDataflowCallbackArgs;
                    panDiagramCanvas.ClearObjectsInList(panDiagramCanvas.CurrentObjects);
                    if (eventArgs != null && eventArgs.DataflowToSelect != null)
                        panDiagramCanvas.CurrentObjects.Add(eventArgs.DataflowToSelect);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Restores the current objects to the single selected dataflow, or leaves them empty when
        /// SelectedDataflow is null.
        /// </summary>
        private void ctxMenu_Item_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                panDiagramCanvas.ClearObjectsInList(panDiagramCanvas.CurrentObjects);
                if (SelectedDataflow != null)
                    panDiagramCanvas.CurrentObjects.Add(SelectedDataflow);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Control.MouseButtons reports the buttons held right now, so the drag starts only when
        /// the event's button is the one actually down. The copy is added to this control rather
        /// than to a panel, and brought to front, so it can float over every child. Handlers are
        /// removed before they are added so that a repeated mouse-down never subscribes twice, and
        /// mouse capture keeps move and up events coming here while the pointer is over other
        /// controls.
        /// </summary>
        private void panDrawings_DiagramItem_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                DiagramItemControl diagramItemControl = sender as DiagramItemControl;
                if (diagramItemControl != null && e.Button == Control.MouseButtons)
                {
                    this.NewDiagramItem = new DiagramItemControl(diagramItemControl);
                    this.Controls.Add(this.NewDiagramItem);
                    this.NewDiagramItem.BringToFront();

                    this.MouseMove -= this.View_CaptureDiagramItem_MouseMove;
                    this.MouseUp -= this.View_CaptureDiagramItem_MouseUp;
                    this.MouseMove += this.View_CaptureDiagramItem_MouseMove;
                    this.MouseUp += this.View_CaptureDiagramItem_MouseUp;
                    this.Capture = true;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Same capture pattern as the item drag, but nothing follows the pointer: only the cursor
        /// changes, and View_CaptureDataflow_MouseUp restores it.
        /// </summary>
        private void panDrawings_Dataflow_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == Control.MouseButtons)
                {
                    this.MouseUp -= this.View_CaptureDataflow_MouseUp;
                    this.MouseUp += this.View_CaptureDataflow_MouseUp;
                    this.Capture = true;
                    this.Cursor = DataflowCursor;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void panDrawings_Dataflow_MouseEnter(object sender, EventArgs e)
        {
            this.OnDrawings_Dataflow_MouseEnter(sender, e);
        }

        private void panDrawings_Dataflow_MouseLeave(object sender, EventArgs e)
        {
            this.OnDrawings_Dataflow_MouseLeave(sender, e);
        }

        private void navigationBar_Breadcrumb_Clicked(object sender, ObjectEventArgs e)
        {
            this.OnNavigationBar_Breadcrumb_Clicked(sender, e);
        }

        /// <summary>
        /// While the flag is set, each tick checks the pointer against the information panel in
        /// screen coordinates. Once the pointer is outside, clearing the flag also stops the timer.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (this.IsOnInformationBox == true)
                {
                    Rectangle informationBoxRectangle = this.RectangleToScreen(this.panDiagramInformation.Bounds);
                    if (!informationBoxRectangle.Contains(Control.MousePosition))
                    {
                        this.IsOnInformationBox = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Entering the information panel starts tracking only when the canvas has at least one
        /// selected object.
        /// </summary>
        private void panDiagramInformation_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                if (!this.IsOnInformationBox && panDiagramCanvas.SelectedObjects.Count > 0)
                {
                    this.IsOnInformationBox = true;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void btnTableView_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnOpenTableView_Clicked(sender, e);
        }

        #endregion

        #region Dialogs

        /// <summary>
        /// The dialog methods all delegate to the NavigationManager singleton. The export and edit
        /// dialogs get TopForm as their owner; the two information dialogs are shown without one.
        /// </summary>
        public ExportInterfaceSelectorPresenter ShowExportDataflowSelector(ExportInterfaceSelectorModel data)
        {
            return NavigationManager.Instance.ShowExportDataflowSelector(this.TopForm, data);
        }

        public DataflowSegmentInformationPresenter ShowDataflowSegmentInformation(DataflowSegmentInformationModel data)
        {
            return NavigationManager.Instance.ShowDataflowSegmentInformation(data);
        }

        public EditDataflowSegmentPresenter ShowEditDataflowSegment(DataflowSegmentInformationModel data)
        {
            return NavigationManager.Instance.ShowEditDataflowSegment(this.TopForm, data);
        }

        public DataflowSegmentItemInformationPresenter ShowDataflowSegmentItemInformation(DataflowSegmentItemInformationModel data)
        {
            return NavigationManager.Instance.ShowDataflowSegmentItemInformation(data);
        }

        public EditDataflowSegmentItemPresenter ShowEditDataflowSegmentItem(DataflowSegmentItemInformationModel data)
        {
            return NavigationManager.Instance.ShowEditDataflowSegmentItem(this.TopForm, data);
        }

        #endregion

        #region Update selection and information

        /// <summary>
        /// Empties the canvas, its selection and the breadcrumb, then shows the empty-canvas label
        /// if the current diagram has no root items. The Diagram property itself is left as it is.
        /// </summary>
        public void Reset()
        {
            panDiagramCanvas.ClearCanvas();
            panDiagramCanvas.ClearSelection();
            this.navigationBar.ClearNavigationBar();
            ManageEmptyCanvasVisibility();
        }

        /// <summary>
        /// When fromAddDevice is true, the model's location is shifted by panMain's offset and the
        /// item is marked selected before it is drawn. For example, with panMain at (0, 21), a
        /// location of (100, 150) becomes (100, 129). In every case the created control is scrolled
        /// into view.
        /// </summary>
        public void AddDiagramItem(DiagramItemModel diagramItemModel, bool fromAddDevice)
        {
            if (fromAddDevice)
            {
                Point visibilityPoint = diagramItemModel.Location;
                visibilityPoint.Offset(-panMain.Location.X, -panMain.Location.Y);
                diagramItemModel.Location = visibilityPoint;
                panDiagramCanvas.SetSelectedDiagramItemModel(diagramItemModel);
            }
            panDiagramCanvas.ScrollControlIntoView(panDiagramCanvas.AddDiagramItem(diagramItemModel));
        }

        /// <summary>
        /// Starts editing: the dataflow is selected first, the information panel shows the starting
        /// item, and both side panels are locked until SaveDataflow or CancelDataflow clears the
        /// locks. The dataflow is added with true, where AddDataflow passes false.
        /// </summary>
        public void StartNewDataflow(DiagramItemModel diagramItem, DataflowModel dataflow)
        {
            panDiagramCanvas.SetSelectedDataflow(dataflow);
            panDiagramInformation.DisplayedObject = diagramItem;
            panDiagramInformation.IsReadOnly = true;
            panDrawings.ReadOnly = true;
            panDiagramCanvas.AddVisibleDataflow(dataflow, true);
        }

        /// <summary>
        /// Unlike StartNewDataflow, the dataflow is drawn before it is selected, and the side
        /// panels stay editable.
        /// </summary>
        public void AddDataflow(DataflowModel dataflow)
        {
            panDiagramCanvas.AddVisibleDataflow(dataflow, false);
            panDiagramCanvas.SetSelectedDataflow(dataflow);
        }

        public void RemoveDiagramItem(DiagramItemModel diagramItem)
        {
            panDiagramCanvas.RemoveDiagramItem(diagramItem);
        }

        public void RemoveDataflow(DataflowModel dataflow)
        {
            panDiagramCanvas.RemoveVisibleDataflow(dataflow);
        }

        /// <summary>
        /// Refresh repaints the canvas immediately instead of waiting for the next paint message.
        /// </summary>
        public void RefreshDataflow(DataflowModel dataflow)
        {
            panDiagramCanvas.RefreshDataflow(dataflow);
            panDiagramCanvas.Refresh();
        }

        /// <summary>
        /// Leaves edit mode and unlocks both side panels; the selection is kept, whereas
        /// CancelDataflow also clears it.
        /// </summary>
        public void SaveDataflow()
        {
            panDiagramCanvas.DataflowEditionMode = false;
            panDiagramInformation.IsReadOnly = false;
            panDrawings.ReadOnly = false;
        }

        public void CancelDataflow()
        {
            panDiagramCanvas.DataflowEditionMode = false;
            panDiagramInformation.IsReadOnly = false;
            panDrawings.ReadOnly = false;
            panDiagramCanvas.SelectedObjects.Clear();
        }

        /// <summary>
        /// Shows one group's level: the group's children plus its parent, never the group itself.
        /// For example, group G under P with children C1 and C2 displays [P, C1, C2], and only P
        /// gets IsParent = true; for the root, with no parent, only the children are shown. Drawing
        /// is suspended for the whole rebuild and resumed at the end.
        /// </summary>
        public void BrowseInGroup(DiagramItemModel diagramItemModel)
        {
            ControlUtil.SuspendDrawing(panDiagramCanvas);


            //No longer a parent
            diagramItemModel.IsParent = false;
            // IsParent is cleared on the group and on its children first, so that only the parent
            // chosen below is flagged.
            foreach (var item in diagramItemModel.Items)
                item.IsParent = false;


            // Set before the breadcrumb is built, because GetBreadcrumbPath reads
            // CurrentDiagramGroup.
            Diagram.CurrentDiagramGroup = diagramItemModel;

            var displayedItems = new List<DiagramItemModel>();

            //New parent
            if (diagramItemModel.Parent != null)
            {
                diagramItemModel.Parent.IsParent = true;
                displayedItems.Add(diagramItemModel.Parent);
            }

            displayedItems.AddRange(diagramItemModel.Items);

            var displayedDataflows = Diagram.GetVisibleDataflowsForItems(this.Diagram.Dataflows, displayedItems);

            // In edit mode, the stored copy of the dataflow being edited is dropped from the list.
            // The temporary dataflow takes its place only if it touches a displayed item, and the
            // edited dataflow is then re-added on top after DisplayData.
            DataflowModel existing = this.DataflowEditionMode && this.SelectedDataflow != null ?
                displayedDataflows.FirstOrDefault(p => p.Id == this.SelectedDataflow.Id) : null;
            if (existing != null)
            {
                displayedDataflows.Remove(existing);
                if (Diagram.TempDataflow != null && Diagram.TempDataflow.ContainsAnyDiagramItem(displayedItems))
                {
                    displayedDataflows.Add(Diagram.TempDataflow);
                }
            }

            panDiagramCanvas.DisplayData(this.Diagram, displayedItems, displayedDataflows);

            if (this.DataflowEditionMode)
            {
                panDiagramCanvas.AddVisibleDataflow(this.SelectedDataflow, true);
            }
            else
            {
                // Read into a local before the selection is cleared, so that the dataflow
                // reselected afterwards is the one from before the clear, whatever the clear does
                // to LastSelectedDataflow.
                var lastDataflow = this.LastSelectedDataflow;
                panDiagramCanvas.ClearObjectsInList(panDiagramCanvas.SelectedObjects);
                if (lastDataflow != null)
                    panDiagramCanvas.SelectedObjects.Add(lastDataflow);
            }


            this.ManageEmptyCanvasVisibility();
            // Rebuilt on every browse, so the breadcrumb always ends at the group just entered.
            this.navigationBar.Breadcrumb.BreadcrumbPath = this.GetBreadcrumbPath();

            ControlUtil.ResumeDrawing(panDiagramCanvas);
        }

        public void RenameDiagramItem(DiagramItemModel diagramItem)
        {
            panDiagramCanvas.StartRenameDiagramItem(diagramItem);
        }

        public void SetSelectedDataflow(DataflowModel dataflow)
        {
            panDiagramCanvas.SetSelectedDataflow(dataflow);
        }

        /// <summary>
        /// Size.Empty signals that the size should come from the given item rather than from an
        /// explicit size.
        /// </summary>
        public Rectangle GetAvailableSpace(DiagramItemModel diagramItemModel, DiagramItemModel groupModel, bool pasteAction)
        {
            return this.panDiagramCanvas.GetAvailableSpace(diagramItemModel, groupModel, pasteAction, Size.Empty);
        }

        /// <summary>
        /// Searches the current group for a free area of the given size, with no item and no paste.
        /// </summary>
        public Rectangle GetAvailableSpace(Size neededSize)
        {
            return this.panDiagramCanvas.GetAvailableSpace(null, Diagram.CurrentDiagramGroup, false, neededSize);
        }

        public void MoveDiagramItemInGroup(DiagramItemModel itemModel, Point location, DiagramItemModel groupModel, bool fromCut)
        {
            panDiagramCanvas.MoveDiagramItemInGroup(itemModel, location, groupModel, fromCut);
        }

        #endregion

        #region Enabling

        /// <summary>
        /// Only toggles the toolbox; an existing drag in progress is not affected.
        /// </summary>
        public void ManageCanCreateDataflow(bool canCreateDataflow)
        {
            panDrawings.CanCreateDataflow = canCreateDataflow;
        }

        #endregion

        #region UI

        public TableViewControlPresenter ShowTableView(TableViewModel tableView)
        {
            return NavigationManager.Instance.ShowTableView(this.TopForm, tableView);
        }

        /// <summary>
        /// The image comes entirely from the canvas control.
        /// </summary>
        public System.Drawing.Image GetImage()
        {
            return panDiagramCanvas.GetImage();
        }

        #endregion

        #region Event raisers

        /// <summary>
        /// Each raiser checks for subscribers first, so raising with none attached does nothing and
        /// never throws.
        /// </summary>
        protected void OnDiagramItem_PropertyChanging(object sender, System.ComponentModel.PropertyChangingEventArgs e)
        {
            if (this.DiagramItem_PropertyChanging != null)
            {
                this.DiagramItem_PropertyChanging(sender, e);
            }
        }

        protected void OnDiagramItem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (this.DiagramItem_PropertyChanged != null)
            {
                this.DiagramItem_PropertyChanged(sender, e);
            }
        }

        protected void OnDiagram_Item_Added(object sender, ObjectEventArgs e)
        {
            if (this.Diagram_Item_Added != null)
            {
                this.Diagram_Item_Added(sender, e);
            }
        }

        protected void OnDiagramItem_DoubleClick(object sender, ObjectEventArgs e)
        {
            if (this.DiagramItem_DoubleClick != null)
            {
                this.DiagramItem_DoubleClick(sender, e);
            }
        }

        protected void OnMove_DiagramItems(object sender, ObjectEventArgs e)
        {
            if (Move_DiagramItems != null)
            {
                Move_DiagramItems(sender, e);
            }
        }

        protected void OnInsert_DiagramItem(object sender, InsertItemInDataflowEventArgs e)
        {
            if (Insert_DiagramItem != null)
            {
                Insert_DiagramItem(sender, e);
            }
        }

        protected void OnDiagramItem_AddDataflow_BeforeClick(object sender, AddDataflowEventArgs e)
        {
            if (DiagramItem_AddDataflow_BeforeClick != null)
            {
                DiagramItem_AddDataflow_BeforeClick(sender, e);
            }
        }

        protected void OnDiagramItem_AddDataflow_Clicked(object sender, AddDataflowEventArgs e)
        {
            if (DiagramItem_AddDataflow_Clicked != null)
            {
                DiagramItem_AddDataflow_Clicked(sender, e);
            }
        }

        protected void OnDiagram_CreateDataflow_Clicked(object sender, CreateDataflowEventArgs e)
        {
            if (Diagram_CreateDataflow_Clicked != null)
            {
                Diagram_CreateDataflow_Clicked(sender, e);
            }
        }

        protected void OnDiagram_NewDataflow_Clicked(object sender, ObjectEventArgs e)
        {
            if (Diagram_NewDataflow_Clicked != null)
            {
                Diagram_NewDataflow_Clicked(sender, e);
            }
        }

        protected void OnDiagram_JoinDataflow_Clicked(object sender, ObjectEventArgs e)
        {
            if (Diagram_JoinDataflow_Clicked != null)
            {
                Diagram_JoinDataflow_Clicked(sender, e);
            }
        }

        protected void OnDrawings_Dataflow_MouseEnter(object sender, EventArgs e)
        {
            if (Drawings_Dataflow_MouseEnter != null)
            {
                Drawings_Dataflow_MouseEnter(sender, e);
            }
        }

        protected void OnDrawings_Dataflow_MouseLeave(object sender, EventArgs e)
        {
            if (Drawings_Dataflow_MouseLeave != null)
            {
                Drawings_Dataflow_MouseLeave(sender, e);
            }
        }

        protected void OnDataflowSegment_MouseHover(object sender, ObjectEventArgs e)
        {
            if (DataflowSegment_MouseHover != null)
            {
                DataflowSegment_MouseHover(sender, e);
            }
        }

        protected void OnDataflowSegment_MouseLeave(object sender, EventArgs e)
        {
            if (DataflowSegment_MouseLeave != null)
            {
                DataflowSegment_MouseLeave(sender, e);
            }
        }

        protected void OnDataflowSegmentItem_MouseHover(object sender, ObjectEventArgs e)
        {
            if (DataflowSegmentItem_MouseHover != null)
            {
                DataflowSegmentItem_MouseHover(sender, e);
            }
        }

        protected void OnDataflowSegmentItem_MouseLeave(object sender, EventArgs e)
        {
            if (DataflowSegmentItem_MouseLeave != null)
            {
                DataflowSegmentItem_MouseLeave(sender, e);
            }
        }

        /// <summary>
        /// Unlike the other raisers, it always passes this control as sender and returns a result:
        /// false when a subscriber set Cancel, and true otherwise, including when nobody is
        /// subscribed. Callers use eventArgs.Actions only after a true result.
        /// </summary>
        protected bool OnActions_Needed(DiagramActionsNeededEventArgs e)
        {
            if (this.Actions_Needed != null)
            {
                this.Actions_Needed(this, e);
            }
            return (e.Cancel == false);
        }

        protected void OnNavigationBar_Breadcrumb_Clicked(object sender, ObjectEventArgs e)
        {
            if (this.NavigationBar_Breadcrumb_Clicked != null)
            {
                this.NavigationBar_Breadcrumb_Clicked(sender, e);
            }
        }

        protected void OnOpenTableView_Clicked(object sender, EventArgs e)
        {
            if (this.OpenTableView_Clicked != null)
            {
                this.OpenTableView_Clicked(sender, e);
            }
        }

        #endregion

        /// <summary>
        /// Looks only at the root's children, not at the group being browsed, so an empty subgroup
        /// of a non-empty diagram keeps the label hidden.
        /// </summary>
        private void ManageEmptyCanvasVisibility()
        {
            this.lblEmptyCanvas.Visible = Diagram == null || Diagram.RootItem == null || Diagram.RootItem.Items.Count == 0;
        }

        /// <summary>
        /// Ends any inline rename on the canvas, then centres the floating copy on the pointer. For
        /// example, an 80 by 40 control with the pointer at (200, 150) moves to (160, 130).
        /// </summary>
        private void ManageDiagramItemMouseMove(DiagramItemControl diagramItem, Point mouseLocation)
        {
            panDiagramCanvas.StopDiagramItemEdition();
            if (diagramItem != null)
            {
                diagramItem.Location = Point.Subtract(mouseLocation, new Size(diagramItem.Width / 2, diagramItem.Height / 2));
            }
        }

        /// <summary>
        /// The model's location is updated from the floating copy before the copy is removed. The
        /// add event fires only when the copy's whole rectangle lies inside the canvas bounds; a
        /// drop that only partly overlaps the canvas is discarded.
        /// </summary>
        private void ManageDiagramItemMouseUp(DiagramItemControl diagramItem)
        {
            if (diagramItem != null)
            {
                diagramItem.UpdateDiagramItemModelLocation();
                this.Controls.Remove(diagramItem);
                if (panDiagramCanvas.Bounds.Contains(diagramItem.Bounds))
                {
                    this.OnDiagram_Item_Added(this, new ObjectEventArgs(diagramItem.ItemModel));
                }
            }
        }

        /// <summary>
        /// Only top-level menu items whose entry value is SelectDataflowCallbackArgs get the
        /// preview handlers, so unbinding must use the same test. It runs before the items are
        /// cleared, so no handler stays attached to a discarded item.
        /// </summary>
        private void UnbindSelectDataflowMouseEvents(ToolStripItemCollection collection)
        {
            foreach (var menuItem in collection.OfType<ToolStripMenuItem>())
            {
                if (menuItem.Tag is MenuEntry && (menuItem.Tag as MenuEntry).Value is SelectDataflowCallbackArgs)
                {
                    menuItem.MouseEnter -= new EventHandler(ctxMenu_Item_MouseEnter);
                    menuItem.MouseLeave -= new EventHandler(ctxMenu_Item_MouseLeave);
                }
            }
        }

        private void BindSelectDataflowMouseEvents(ToolStripItemCollection collection)
        {
            foreach (var menuItem in collection.OfType<ToolStripMenuItem>())
            {
                if (menuItem.Tag is MenuEntry && (menuItem.Tag as MenuEntry).Value is SelectDataflowCallbackArgs)
                {
                    menuItem.MouseEnter += new EventHandler(ctxMenu_Item_MouseEnter);
                    menuItem.MouseLeave += new EventHandler(ctxMenu_Item_MouseLeave);
                }
            }
        }

        /// <summary>
        /// The type of e.Object picks the request: a segment item wins over a segment, and any
        /// other object, or a null e, yields a dataflow list that may be null. The previous items
        /// are unbound and cleared first. The menu is shown at the pointer's screen position only
        /// when no subscriber cancels; otherwise it stays empty and hidden.
        /// </summary>
        private void ShowCtxMenu(ObjectEventArgs e)
        {
            try
            {
                List<DataflowModel> dataflows = e == null ? null : e.Object as List<DataflowModel>;
                DataflowSegmentItemInformationModel segmentItem = e == null ? null : e.Object as DataflowSegmentItemInformationModel;
                DataflowSegmentInformationModel segment = e == null ? null : e.Object as DataflowSegmentInformationModel;

                UnbindSelectDataflowMouseEvents(ctxMenu.Items);
                MenuUtil.ClearToolStripItemCollection(ctxMenu.Items, new EventHandler(ctxMenu_Item_Click));
                DiagramActionsNeededEventArgs eventArgs = null;
                if (segmentItem != null)
                {
                    eventArgs = new DiagramActionsNeededEventArgs(segmentItem);
                }
                else if (segment != null)
                {
                    eventArgs = new DiagramActionsNeededEventArgs(segment);
                }
                else
                {
                    eventArgs = new DiagramActionsNeededEventArgs(dataflows);
                }
                if (this.OnActions_Needed(eventArgs))
                {
                    MenuUtil.AddToolStripItemsToCollection(ctxMenu.Items, eventArgs.Actions, true, new EventHandler(ctxMenu_Item_Click));
                    BindSelectDataflowMouseEvents(ctxMenu.Items);
                    ctxMenu.Show(Control.MousePosition);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Every detach sits inside a try whose catch is empty, so a failure there cannot stop
        /// components and the base class from being disposed. The mouse capture is released and all
        /// three capture handlers are removed, in case the control is disposed in the middle of a
        /// drag.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.UnbindSelectDataflowMouseEvents(this.ctxMenu.Items);
                    MenuUtil.ClearToolStripItemCollection(ctxMenu.Items, new EventHandler(ctxMenu_Item_Click));
                    this.panDiagramInformation.RemoveRecursiveMouseEnterHandler(this.panDiagramInformation_MouseEnter);

                    this.Capture = false;
                    this.MouseMove -= this.View_CaptureDiagramItem_MouseMove;
                    this.MouseUp -= this.View_CaptureDiagramItem_MouseUp;
                    this.MouseUp -= this.View_CaptureDataflow_MouseUp;

                    this.panDiagramCanvas.CurrentObject_Changed -= this.panDiagramCanvas_CurrentObject_Changed;
                    this.panDiagramCanvas.SelectedObjects_Changing -= this.panDiagramCanvas_SelectedObjects_Changing;
                    this.panDiagramCanvas.SelectedObject_Changed -= this.panDiagramCanvas_SelectedObject_Changed;
                    this.panDiagramCanvas.DiagramItem_DoubleClick -= this.panDiagramCanvas_DiagramItem_DoubleClick;
                    this.panDiagramCanvas.DiagramItem_RightClick -= this.panDiagramCanvas_DiagramItem_RightClick;
                    this.panDiagramCanvas.DiagramItem_AddDataflow_BeforeClick -= this.panDiagramCanvas_DiagramItem_AddDataflow_BeforeClick;
                    this.panDiagramCanvas.DiagramItem_AddDataflow_Clicked -= this.panDiagramCanvas_DiagramItem_AddDataflow_Clicked;
                    this.panDiagramCanvas.Move_DiagramItems -= this.panDiagramCanvas_Move_DiagramItems;
                    this.panDiagramCanvas.Insert_DiagramItem -= this.panDiagramCanvas_Insert_DiagramItem;
                    this.panDiagramCanvas.CreateDataflow_Clicked -= this.panDiagramCanvas_CreateDataflow_Clicked;
                    this.panDiagramCanvas.JoinDataflow_Clicked -= this.panDiagramCanvas_JoinDataflow_Clicked;
                    this.panDiagramCanvas.Dataflow_RightClick -= this.panDiagramCanvas_Dataflow_RightClick;
                    this.panDiagramCanvas.Dataflows_Click -= this.panDiagramCanvas_Dataflows_Click;
                    this.panDiagramCanvas.DataflowSegment_MouseHover -= this.panDiagramCanvas_DataflowSegment_MouseHover;
                    this.panDiagramCanvas.DataflowSegment_MouseLeave -= this.panDiagramCanvas_DataflowSegment_MouseLeave;
                    this.panDiagramCanvas.DataflowSegmentItem_RightClick -= this.panDiagramCanvas_DataflowSegmentItem_RightClick;
                    this.panDiagramCanvas.DataflowSegmentItem_MouseHover -= this.panDiagramCanvas_DataflowSegmentItem_MouseHover;
                    this.panDiagramCanvas.DataflowSegmentItem_MouseLeave -= this.panDiagramCanvas_DataflowSegmentItem_MouseLeave;
                    this.panDiagramCanvas.Canvas_KeyDown -= this.panDiagramCanvas_Canvas_KeyDown;
                    this.panDiagramCanvas.Canvas_LeftClick -= this.panDiagramCanvas_Canvas_LeftClick;
                    this.panDiagramCanvas.Canvas_RightClick -= this.panDiagramCanvas_Canvas_RightClick;
                    this.panDrawings.DiagramItem_MouseDown -= this.panDrawings_DiagramItem_MouseDown;
                    this.panDrawings.Dataflow_MouseDown -= this.panDrawings_Dataflow_MouseDown;
                    this.panDrawings.Dataflow_MouseEnter -= this.panDrawings_Dataflow_MouseEnter;
                    this.panDrawings.Dataflow_MouseLeave -= this.panDrawings_Dataflow_MouseLeave;
                    this.navigationBar.Breadcrumb_Clicked -= this.navigationBar_Breadcrumb_Clicked;
                    this.panDiagramInformation.MouseEnter -= this.panDiagramInformation_MouseEnter;
                    if (this.InformationBoxTimer != null)
                    {
                        this.InformationBoxTimer.Tick -= this.timer_Tick;
                    }

                    if (_diagram != null)
                    {
                        _diagram.PropertyChanging -= this.DiagramModel_PropertyChanging;
                        _diagram.PropertyChanged -= this.DiagramModel_PropertyChanged;
                    }
                    if (_presenter != null)
                    {
                        // Ends the pairing made by RegisterView in the constructor.
                        _presenter.UnregisterView();
                    }
                }
                catch { }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Events

        /// <summary>
        /// Public surface that the presenter listens to; Actions_Needed is the only event whose
        /// arguments carry results back, through Actions and Cancel.
        /// </summary>
        public event EventHandler<PropertyChangingEventArgs> DiagramItem_PropertyChanging;
        public event EventHandler<PropertyChangedEventArgs> DiagramItem_PropertyChanged;
        public event EventHandler<ObjectEventArgs> Diagram_Item_Added;
        public event EventHandler<ObjectEventArgs> DiagramItem_DoubleClick;
        public event EventHandler<ObjectEventArgs> Move_DiagramItems;
        public event EventHandler<InsertItemInDataflowEventArgs> Insert_DiagramItem;
        public event EventHandler<AddDataflowEventArgs> DiagramItem_AddDataflow_BeforeClick;
        public event EventHandler<AddDataflowEventArgs> DiagramItem_AddDataflow_Clicked;
        public event EventHandler<CreateDataflowEventArgs> Diagram_CreateDataflow_Clicked;
        public event EventHandler<ObjectEventArgs> Diagram_NewDataflow_Clicked;
        public event EventHandler<ObjectEventArgs> Diagram_JoinDataflow_Clicked;
        public event EventHandler<EventArgs> Drawings_Dataflow_MouseEnter;
        public event EventHandler<EventArgs> Drawings_Dataflow_MouseLeave;
        public event EventHandler<ObjectEventArgs> DataflowSegment_MouseHover;
        public event EventHandler<EventArgs> DataflowSegment_MouseLeave;
        public event EventHandler<ObjectEventArgs> DataflowSegmentItem_MouseHover;
        public event EventHandler<EventArgs> DataflowSegmentItem_MouseLeave;
        public event EventHandler<DiagramActionsNeededEventArgs> Actions_Needed;
        public event EventHandler<ObjectEventArgs> NavigationBar_Breadcrumb_Clicked;
        public event EventHandler<EventArgs> OpenTableView_Clicked;

        #endregion

        #region Designer

        /// <summary>
        /// Builds the layout: the navigation strip is docked at the top, and panMain fills the rest
        /// with the split canvas and side panels. Every child event subscribed here is unsubscribed
        /// in Dispose.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.navigationBar = new Almevan.Shared.UI.NavigationBar();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.lblEmptyCanvas = new System.Windows.Forms.Label();
            this.panDiagramCanvas = new Almevan.AssetManagement.Shared.DiagramCanvasControl();
            this.panDiagramInformation = new Almevan.AssetManagement.Shared.DiagramInformationControl();
            this.panDrawings = new Almevan.AssetManagement.Shared.DrawingsControl();
            this.ctxMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.panNavigation = new System.Windows.Forms.Panel();
            this.btnTableView = new Almevan.Shared.UI.LinkLabel();
            this.panMain = new System.Windows.Forms.Panel();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.panNavigation.SuspendLayout();
            this.panMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // navigationBar
            // 
            this.navigationBar.AccessibleName = "navigationBar";
            this.navigationBar.AfterSizeChangedEnabled = true;
            this.navigationBar.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.navigationBar.BackColor = System.Drawing.Color.White;
            this.navigationBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.navigationBar.Location = new System.Drawing.Point(0, 0);
            this.navigationBar.Name = "navigationBar";
            this.navigationBar.Size = new System.Drawing.Size(1002, 21);
            this.navigationBar.TabIndex = 5;
            this.navigationBar.Breadcrumb_Clicked += new System.EventHandler<Almevan.Shared.ObjectEventArgs>(this.navigationBar_Breadcrumb_Clicked);
            // 
            // splitContainer
            // 
            this.splitContainer.AccessibleName = "splitContainer";
            this.splitContainer.BackColor = System.Drawing.Color.White;
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(1, 1);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.lblEmptyCanvas);
            this.splitContainer.Panel1.Controls.Add(this.panDiagramCanvas);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.panDiagramInformation);
            this.splitContainer.Panel2.Controls.Add(this.panDrawings);
            this.splitContainer.Size = new System.Drawing.Size(1000, 604);
            this.splitContainer.SplitterDistance = 804;
            this.splitContainer.TabIndex = 7;
            // 
            // lblEmptyCanvas
            // 
            this.lblEmptyCanvas.AccessibleName = "lblEmptyCanvas";
            this.lblEmptyCanvas.AutoSize = true;
            this.lblEmptyCanvas.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEmptyCanvas.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.lblEmptyCanvas.Location = new System.Drawing.Point(7, 10);
            this.lblEmptyCanvas.Margin = new System.Windows.Forms.Padding(8, 8, 3, 0);
            this.lblEmptyCanvas.Name = "lblEmptyCanvas";
            this.lblEmptyCanvas.Size = new System.Drawing.Size(313, 14);
            this.lblEmptyCanvas.TabIndex = 7;
            this.lblEmptyCanvas.Text = "To get started, drag and drop items from the Drawings toolbox.";
            this.lblEmptyCanvas.Visible = false;
            // 
            // panDiagramCanvas
            // 
            this.panDiagramCanvas.AccessibleName = "panDiagramCanvas";
            this.panDiagramCanvas.AutoScroll = true;
            this.panDiagramCanvas.DataflowEditionMode = false;
            this.panDiagramCanvas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panDiagramCanvas.Location = new System.Drawing.Point(0, 0);
            this.panDiagramCanvas.Name = "panDiagramCanvas";
            this.panDiagramCanvas.ReadOnly = false;
            this.panDiagramCanvas.Size = new System.Drawing.Size(804, 604);
            this.panDiagramCanvas.TabIndex = 6;
            this.panDiagramCanvas.Canvas_KeyDown += new System.EventHandler<System.Windows.Forms.KeyEventArgs>(this.panDiagramCanvas_Canvas_KeyDown);
            this.panDiagramCanvas.DataflowSegmentItem_MouseHover += new System.EventHandler<Almevan.Shared.ObjectEventArgs>(this.panDiagramCanvas_DataflowSegmentItem_MouseHover);
            this.panDiagramCanvas.DiagramItem_RightClick += new System.EventHandler<Almevan.Shared.ObjectEventArgs>(this.panDiagramCanvas_DiagramItem_RightClick);
            this.panDiagramCanvas.DiagramItem_AddDataflow_BeforeClick += new System.EventHandler<Almevan.AssetManagement.Shared.Presentation.AddDataflowEventArgs>(this.panDiagramCanvas_DiagramItem_AddDataflow_BeforeClick);
            this.panDiagramCanvas.Canvas_RightClick += new System.EventHandler<System.EventArgs>(this.panDiagramCanvas_Canvas_RightClick);
            this.panDiagramCanvas.Insert_DiagramItem += new System.EventHandler<Almevan.AssetManagement.Shared.Presentation.InsertItemInDataflowEventArgs>(this.panDiagramCanvas_Insert_DiagramItem);
            this.panDiagramCanvas.DataflowSegment_MouseHover += new System.EventHandler<Almevan.Shared.ObjectEventArgs>(this.panDiagramCanvas_DataflowSegment_MouseHover);
            this.panDiagramCanvas.Move_DiagramItems += new System.EventHandler<Almevan.Shared.ObjectEventArgs>(this.panDiagramCanvas_Move_DiagramItems);
            this.panDiagramCanvas.CreateDataflow_Clicked += new System.EventHandler<Almevan.AssetManagement.Shared.Presentation.CreateDataflowEventArgs>(this.panDiagramCanvas_CreateDataflow_Clicked);
            this.panDiagramCanvas.DiagramItem_DoubleClick += new System.EventHandler<Almevan.Shared.ObjectEventArgs>(this.panDiagramCanvas_DiagramItem_DoubleClick);
            this.panDiagramCanvas.DataflowSegment_MouseLeave += new System.EventHandler<System.EventArgs>(this.panDiagramCanvas_DataflowSegment_MouseLeave);
            this.panDiagramCanvas.DataflowSegmentItem_MouseLeave += new System.EventHandler<System.EventArgs>(this.panDiagramCanvas_DataflowSegmentItem_MouseLeave);
            this.panDiagramCanvas.DataflowSegment_RightClick += new System.EventHandler<Almevan.Shared.ObjectEventArgs>(this.panDiagramCanvas_DataflowSegment_RightClick);
            this.panDiagramCanvas.DiagramItem_AddDataflow_Clicked += new System.EventHandler<Almevan.AssetManagement.Shared.Presentation.AddDataflowEventArgs>(this.panDiagramCanvas_DiagramItem_AddDataflow_Clicked);
            this.panDiagramCanvas.JoinDataflow_Clicked += new System.EventHandler<Almevan.Shared.ObjectEventArgs>(this.panDiagramCanvas_JoinDataflow_Clicked);
            this.panDiagramCanvas.Dataflows_Click += new System.EventHandler<Almevan.Shared.ObjectEventArgs>(this.panDiagramCanvas_Dataflows_Click);
            this.panDiagramCanvas.SelectedObjects_Changing += new System.EventHandler<Almevan.Shared.ObjectEventArgs>(this.panDiagramCanvas_SelectedObjects_Changing);
            this.panDiagramCanvas.SelectedObject_Changed += new System.EventHandler<Almevan.Shared.ObjectEventArgs>(this.panDiagramCanvas_SelectedObject_Changed);
            this.panDiagramCanvas.CurrentObject_Changed += new System.EventHandler<Almevan.Shared.ObjectEventArgs>(this.panDiagramCanvas_CurrentObject_Changed);
            this.panDiagramCanvas.DataflowSegmentItem_RightClick += new System.EventHandler<Almevan.Shared.ObjectEventArgs>(this.panDiagramCanvas_DataflowSegmentItem_RightClick);
            this.panDiagramCanvas.Dataflow_RightClick += new System.EventHandler<Almevan.Shared.ObjectEventArgs>(this.panDiagramCanvas_Dataflow_RightClick);
            this.panDiagramCanvas.Canvas_LeftClick += new System.EventHandler<System.EventArgs>(this.panDiagramCanvas_Canvas_LeftClick);
            // 
            // panDiagramInformation
            // 
            this.panDiagramInformation.AccessibleName = "panDiagramInformation";
            this.panDiagramInformation.AfterSizeChangedEnabled = false;
            this.panDiagramInformation.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panDiagramInformation.BackColor = System.Drawing.Color.Transparent;
            this.panDiagramInformation.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panDiagramInformation.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            this.panDiagramInformation.IsReadOnly = false;
            this.panDiagramInformation.Location = new System.Drawing.Point(4, 4);
            this.panDiagramInformation.Margin = new System.Windows.Forms.Padding(4);
            this.panDiagramInformation.Name = "panDiagramInformation";
            this.panDiagramInformation.Padding = new System.Windows.Forms.Padding(2, 23, 2, 13);
            this.panDiagramInformation.Size = new System.Drawing.Size(184, 391);
            this.panDiagramInformation.TabIndex = 3;
            this.panDiagramInformation.Text = "Information";
            // 
            // panDrawings
            // 
            this.panDrawings.AccessibleName = "panDrawings";
            this.panDrawings.AfterSizeChangedEnabled = false;
            this.panDrawings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panDrawings.BackColor = System.Drawing.Color.Transparent;
            this.panDrawings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panDrawings.CanCreateDataflow = true;
            this.panDrawings.Cursor = System.Windows.Forms.Cursors.Default;
            this.panDrawings.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panDrawings.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            this.panDrawings.Location = new System.Drawing.Point(4, 404);
            this.panDrawings.Margin = new System.Windows.Forms.Padding(5);
            this.panDrawings.Name = "panDrawings";
            this.panDrawings.ReadOnly = false;
            this.panDrawings.Size = new System.Drawing.Size(184, 195);
            this.panDrawings.TabIndex = 4;
            this.panDrawings.Text = "Drawings";
            this.panDrawings.Dataflow_MouseLeave += new System.EventHandler(this.panDrawings_Dataflow_MouseLeave);
            this.panDrawings.DiagramItem_MouseDown += new System.Windows.Forms.MouseEventHandler(this.panDrawings_DiagramItem_MouseDown);
            this.panDrawings.Dataflow_MouseEnter += new System.EventHandler(this.panDrawings_Dataflow_MouseEnter);
            this.panDrawings.Dataflow_MouseDown += new System.Windows.Forms.MouseEventHandler(this.panDrawings_Dataflow_MouseDown);
            // 
            // ctxMenu
            // 
            this.ctxMenu.AccessibleName = "ctxMenu";
            this.ctxMenu.Name = "ctxMenu";
            this.ctxMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.ctxMenu.Size = new System.Drawing.Size(61, 4);
            // 
            // panNavigation
            // 
            this.panNavigation.Controls.Add(this.btnTableView);
            this.panNavigation.Controls.Add(this.navigationBar);
            this.panNavigation.Dock = System.Windows.Forms.DockStyle.Top;
            this.panNavigation.Location = new System.Drawing.Point(0, 0);
            this.panNavigation.Name = "panNavigation";
            this.panNavigation.Size = new System.Drawing.Size(1002, 21);
            this.panNavigation.TabIndex = 8;
            // 
            // btnTableView
            // 
            this.btnTableView.AccessibleName = "btnTableView";
            this.btnTableView.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnTableView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnTableView.AutoSize = true;
            this.btnTableView.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnTableView.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnTableView.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnTableView.Location = new System.Drawing.Point(871, 5);
            this.btnTableView.Name = "btnTableView";
            this.btnTableView.Size = new System.Drawing.Size(60, 13);
            this.btnTableView.TabIndex = 6;
            this.btnTableView.TabStop = true;
            this.btnTableView.Text = "Table View";
            this.btnTableView.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnTableView.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnTableView_LinkClicked);
            // 
            // panMain
            // 
            this.panMain.BackColor = System.Drawing.Color.DarkGray;
            this.panMain.Controls.Add(this.splitContainer);
            this.panMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panMain.Location = new System.Drawing.Point(0, 21);
            this.panMain.Name = "panMain";
            this.panMain.Padding = new System.Windows.Forms.Padding(1);
            this.panMain.Size = new System.Drawing.Size(1002, 606);
            this.panMain.TabIndex = 9;
            // 
            // DiagramControl
            // 
            this.AccessibleName = "DiagramControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panMain);
            this.Controls.Add(this.panNavigation);
            this.Name = "DiagramControl";
            this.Size = new System.Drawing.Size(1002, 627);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.panNavigation.ResumeLayout(false);
            this.panNavigation.PerformLayout();
            this.panMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private Almevan.Shared.UI.NavigationBar navigationBar;
        private DiagramInformationControl panDiagramInformation;
        private DrawingsControl panDrawings;
        private DiagramCanvasControl panDiagramCanvas;
        private SplitContainer splitContainer;
        private System.Windows.Forms.Label lblEmptyCanvas;
        private ContextMenuStrip ctxMenu;
        private System.Windows.Forms.Panel panNavigation;
        private System.Windows.Forms.Panel panMain;
        private Almevan.Shared.UI.LinkLabel btnTableView;
        #endregion

    }
}

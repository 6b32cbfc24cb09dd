/*
 * Shows the items of the diagram group being browsed as child controls and draws the dataflows
 * between them as arrows on the canvas itself. Arrow ends are found through item centers, so any
 * item inside a shown group is drawn at that group's center. Hit tests measure the cursor's
 * distance to each drawn segment, and mouse handling turns the result into selection, drawing of a
 * new dataflow, dragging of items or events for the owner to handle. The selected and highlighted
 * lists are read by OnPaint and can be filled from outside, so `Invalidate` follows each change
 * made through this class.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Almevan.AssetManagement.Shared.Presentation;
using Almevan.Shared;

namespace Almevan.AssetManagement.Shared
{
    /// <summary>
    /// The drawing area of the diagram: the items of the group being browsed (moved by dragging) and the dataflows
    /// between them, drawn as arrows. A click selects an item or a dataflow; while a dataflow is drawn, a click on an item
    /// adds it at the end of the dataflow. Hovering over a dataflow shows its segment (or, near an end, its segment item).
    /// </summary>
    public class DiagramCanvasControl : Panel
    {
        #region Constants

        /// <summary>
        /// Greatest distance in pixels from a drawn segment at which the cursor still counts as
        /// being on it.
        /// </summary>
        private const int HIT_DISTANCE = 5;
        /// <summary>
        /// Near either end of a segment, hovering or right-clicking within this distance plus 20
        /// pixels (50 in all) reports the segment item rather than the segment.
        /// </summary>
        private const int ITEM_END_DISTANCE = 30;

        #endregion

        #region Fields

        /// <summary>
        /// One control per shown item model; `AddDiagramItem` attaches the handlers and
        /// `RemoveItemControl` detaches them.
        /// </summary>
        private readonly Dictionary<DiagramItemModel, DiagramItemControl> _itemControls = new Dictionary<DiagramItemModel, DiagramItemControl>();
        /// <summary>
        /// Dataflows that are drawn and hit-tested; the dataflow being drawn is held in
        /// `_editedDataflow` instead and is not hit-tested.
        /// </summary>
        private readonly List<DataflowModel> _visibleDataflows = new List<DataflowModel>();
        private readonly List<object> _selectedObjects = new List<object>();
        /// <summary>
        /// Dataflows in this list are drawn in the highlight color unless they are also selected.
        /// </summary>
        private readonly List<object> _currentObjects = new List<object>();
        private DiagramModel _diagram;
        private DataflowModel _editedDataflow;
        private bool _dataflowEditionMode;
        /// <summary>
        /// Last mouse position over the canvas, where the dashed link of the dataflow being drawn
        /// ends.
        /// </summary>
        private Point _cursorLocation;
        private DiagramItemControl _draggedItem;
        /// <summary>
        /// Position of the press in the dragged control's own coordinates.
        /// </summary>
        private Point _dragStart;
        /// <summary>
        /// Set once the drag threshold is passed, so that a plain click does not move the item.
        /// </summary>
        private bool _itemMoved;
        /// <summary>
        /// Last segment or segment item reported as hovered, so that leave and hover events fire
        /// only when it changes.
        /// </summary>
        private object _hoveredInformation;

        #endregion

        #region Constructors

        public DiagramCanvasControl()
        {
            // Double buffering avoids flicker, since every mouse move in edition mode repaints the
            // canvas. Selectable lets the canvas take focus and receive key events.
            SetStyle(ControlStyles.Selectable | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            BackColor = Color.White;
        }

        #endregion

        #region Events

        public event EventHandler<ObjectEventArgs> CurrentObject_Changed;
        public event EventHandler<ObjectEventArgs> SelectedObjects_Changing;
        public event EventHandler<ObjectEventArgs> SelectedObject_Changed;
        public event EventHandler<ObjectEventArgs> DiagramItem_DoubleClick;
        public event EventHandler<ObjectEventArgs> DiagramItem_RightClick;
        public event EventHandler<AddDataflowEventArgs> DiagramItem_AddDataflow_BeforeClick;
        public event EventHandler<AddDataflowEventArgs> DiagramItem_AddDataflow_Clicked;
        public event EventHandler<ObjectEventArgs> Move_DiagramItems;
        public event EventHandler<InsertItemInDataflowEventArgs> Insert_DiagramItem;
        public event EventHandler<CreateDataflowEventArgs> CreateDataflow_Clicked;
        public event EventHandler<ObjectEventArgs> JoinDataflow_Clicked;
        public event EventHandler<ObjectEventArgs> Dataflow_RightClick;
        public event EventHandler<ObjectEventArgs> Dataflows_Click;
        public event EventHandler<ObjectEventArgs> DataflowSegment_RightClick;
        public event EventHandler<ObjectEventArgs> DataflowSegment_MouseHover;
        public event EventHandler<EventArgs> DataflowSegment_MouseLeave;
        public event EventHandler<ObjectEventArgs> DataflowSegmentItem_RightClick;
        public event EventHandler<ObjectEventArgs> DataflowSegmentItem_MouseHover;
        public event EventHandler<EventArgs> DataflowSegmentItem_MouseLeave;
        public event EventHandler<KeyEventArgs> Canvas_KeyDown;
        public event EventHandler<EventArgs> Canvas_LeftClick;
        public event EventHandler<EventArgs> Canvas_RightClick;

        #endregion

        #region Properties

        public bool ReadOnly { get; set; }

        /// <summary>
        /// Whether a dataflow is being drawn.
        /// </summary>
        public bool DataflowEditionMode
        {
            get { return _dataflowEditionMode; }
            set
            {
                // Turning the mode off also drops the dataflow being drawn, which removes its
                // dashed link on the next paint.
                _dataflowEditionMode = value;
                if (!value)
                {
                    _editedDataflow = null;
                }
                Invalidate();
            }
        }

        /// <summary>
        /// The selected items and dataflows.
        /// </summary>
        public List<object> SelectedObjects
        {
            get { return _selectedObjects; }
        }

        /// <summary>
        /// The items and dataflows highlighted (under the cursor, or in a menu).
        /// </summary>
        public List<object> CurrentObjects
        {
            get { return _currentObjects; }
        }

        #endregion

        #region Content

        /// <summary>
        /// Shows the given items and dataflows of a diagram.
        /// </summary>
        public void DisplayData(DiagramModel diagram, List<DiagramItemModel> diagramItems, List<DataflowModel> dataflows)
        {
            // The diagram is stored first because `MoveDiagramItemInGroup` compares groups against
            // its current group.
            _diagram = diagram;
            // Clears the previous content, so calling this again replaces the view instead of
            // adding to it.
            ClearCanvas();
            foreach (var item in diagramItems)
            {
                AddDiagramItem(item);
            }
            // Dataflows are added without a duplicate check, unlike `AddVisibleDataflow`.
            _visibleDataflows.AddRange(dataflows);
            Invalidate();
        }

        public void ClearCanvas()
        {
            foreach (var control in _itemControls.Values.ToList())
            {
                RemoveItemControl(control);
            }
            _itemControls.Clear();
            _visibleDataflows.Clear();
            // Clearing the canvas drops the dataflow being drawn but leaves the edition mode flag
            // as it is.
            _editedDataflow = null;
            Invalidate();
        }

        public void ClearSelection()
        {
            _selectedObjects.Clear();
            Invalidate();
        }

        public void ClearObjectsInList(List<object> objects)
        {
            objects.Clear();
            Invalidate();
        }

        public Control AddDiagramItem(DiagramItemModel diagramItem)
        {
            DiagramItemControl control;
            // Calling this again for an item that is already shown adds nothing and returns the
            // existing control.
            if (!_itemControls.TryGetValue(diagramItem, out control))
            {
                // The control is read-only when the canvas is read-only or when the item is a
                // parent; the same two conditions also block dragging in `ItemControl_MouseDown`.
                control = new DiagramItemControl(diagramItem, ReadOnly || diagramItem.IsParent);
                control.MouseDown += ItemControl_MouseDown;
                control.MouseMove += ItemControl_MouseMove;
                control.MouseUp += ItemControl_MouseUp;
                control.DoubleClick += ItemControl_DoubleClick;
                control.MouseEnter += ItemControl_MouseEnter;
                control.MouseLeave += ItemControl_MouseLeave;
                control.KeyDown += ItemControl_KeyDown;
                control.CenterCoordonateChanged += ItemControl_CenterCoordonateChanged;
                _itemControls.Add(diagramItem, control);
                Controls.Add(control);
            }
            Invalidate();
            return control;
        }

        public void RemoveDiagramItem(DiagramItemModel diagramItem)
        {
            DiagramItemControl control;
            if (_itemControls.TryGetValue(diagramItem, out control))
            {
                _itemControls.Remove(diagramItem);
                RemoveItemControl(control);
            }
            // The item is removed from the selection even when it had no control.
            _selectedObjects.Remove(diagramItem);
            Invalidate();
        }

        public void SetSelectedDiagramItemModel(DiagramItemModel diagramItem)
        {
            Select(diagramItem);
        }

        public void SetSelectedDataflow(DataflowModel dataflow)
        {
            Select(dataflow);
        }

        /// <summary>
        /// Adds a dataflow to those drawn; the dataflow being drawn is shown with a link to the cursor.
        /// </summary>
        public void AddVisibleDataflow(DataflowModel dataflow, bool editionMode)
        {
            if (dataflow == null)
            {
                return;
            }
            // The dataflow being drawn is kept apart from the visible list; OnPaint draws it last,
            // on top, in the selected color.
            if (editionMode)
            {
                _editedDataflow = dataflow;
                // The field is set directly, skipping the property setter.
                _dataflowEditionMode = true;
                // Focus lets the canvas receive key presses while the dataflow is drawn.
                Focus();
            }
            else if (!_visibleDataflows.Contains(dataflow))
            {
                _visibleDataflows.Add(dataflow);
            }
            Invalidate();
        }

        public void RemoveVisibleDataflow(DataflowModel dataflow)
        {
            _visibleDataflows.Remove(dataflow);
            _selectedObjects.Remove(dataflow);
            _currentObjects.Remove(dataflow);
            // Removing the dataflow being drawn also stops its dashed link to the cursor.
            if (_editedDataflow == dataflow)
            {
                _editedDataflow = null;
            }
            Invalidate();
        }

        public void RefreshDataflow(DataflowModel dataflow)
        {
            Invalidate();
        }

        public void InvalidateLinkToCursor()
        {
            Invalidate();
        }

        public void StartRenameDiagramItem(DiagramItemModel diagramItem)
        {
            DiagramItemControl control;
            // Renaming is refused on a read-only canvas and for items that are not shown.
            if (!ReadOnly && _itemControls.TryGetValue(diagramItem, out control))
            {
                control.EditMode = true;
            }
        }

        public void StopDiagramItemEdition()
        {
            foreach (var control in _itemControls.Values.Where(p => p.EditMode))
            {
                control.EditMode = false;
            }
        }

        /// <summary>
        /// The first item whose control is at a location of the diagram control holding the canvas, other than the given ones.
        /// </summary>
        public DiagramItemControl GetFirstDiagramItemAtLocation(Point location, List<DiagramItemModel> excludedItems)
        {
            // Walks up the parents to the enclosing `DiagramControl`, because the location is
            // given in that control's coordinates.
            Control owner = Parent;
            while (owner != null && !(owner is DiagramControl))
            {
                owner = owner.Parent;
            }
            // Converts the location through screen coordinates into canvas coordinates; without
            // such an ancestor, the location is used as it is.
            var point = owner != null ? PointToClient(owner.PointToScreen(location)) : location;
            // Items whose models are in `excludedItems`, such as the items being moved, are
            // skipped.
            return _itemControls.Values.FirstOrDefault(p => p.Bounds.Contains(point) && !excludedItems.Contains(p.ItemModel));
        }

        /// <summary>
        /// A free place in a group: right of its items.
        /// </summary>
        public Rectangle GetAvailableSpace(DiagramItemModel diagramItem, DiagramItemModel group, bool pasteAction, Size neededSize)
        {
            // With no size given, 100 by 100 is used.
            var size = neededSize.IsEmpty ? new Size(100, 100) : neededSize;
            var items = group != null ? group.Items.Where(p => p != diagramItem).ToList() : new List<DiagramItemModel>();
            // The place is 150 pixels right of the rightmost item, at the height of the topmost
            // item; for items at (100,50) and (300,200) it is (450,50). With no other items it is
            // (75,75).
            var x = items.Count > 0 ? items.Max(p => p.Location.X) + 150 : 75;
            var y = items.Count > 0 ? items.Min(p => p.Location.Y) : 75;
            return new Rectangle(new Point(x, y), size);
        }

        /// <summary>
        /// Moves an item to a location of a group; from a cut, the item also leaves its group for this one.
        /// </summary>
        public void MoveDiagramItemInGroup(DiagramItemModel diagramItem, Point location, DiagramItemModel group, bool fromCut)
        {
            // The item changes groups only for a cut into another group; otherwise only its
            // location is set.
            if (fromCut && diagramItem.Parent != group)
            {
                if (diagramItem.Parent != null)
                {
                    diagramItem.Parent.RemoveItem(diagramItem);
                }
                group.AddItem(diagramItem);
            }
            diagramItem.Location = location;
            // The item is shown if the target group is the one being browsed, and removed from the
            // canvas otherwise.
            if (_diagram != null && group == _diagram.CurrentDiagramGroup)
            {
                AddDiagramItem(diagramItem);
            }
            else
            {
                RemoveDiagramItem(diagramItem);
            }
        }

        /// <summary>
        /// A picture of the whole drawing.
        /// </summary>
        public Image GetImage()
        {
            // The union of all item bounds gives the drawn area, or the client rectangle when no
            // item is shown.
            var bounds = _itemControls.Values.Select(p => p.Bounds).DefaultIfEmpty(ClientRectangle).Aggregate(Rectangle.Union);
            // The picture starts at the canvas origin and reaches 20 pixels past the rightmost and
            // lowest bounds; `Math.Max` keeps each side at least 1 pixel.
            var bitmap = new Bitmap(Math.Max(1, bounds.Right + 20), Math.Max(1, bounds.Bottom + 20));
            DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
            return bitmap;
        }

        #endregion

        #region Mouse and keyboard

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            // A click anywhere on the canvas ends any item rename in progress.
            StopDiagramItemEdition();
            var dataflows = GetDataflowsAt(e.Location);
            if (e.Button == MouseButtons.Left)
            {
                // Outside edition mode, one dataflow under the cursor is selected, and several are
                // passed to the owner to choose from. In edition mode, a click on another dataflow
                // asks for a join. Any other click counts as a canvas click, which clears the
                // selection only outside edition mode.
                if (!_dataflowEditionMode && dataflows.Count == 1)
                {
                    Select(dataflows[0]);
                }
                else if (!_dataflowEditionMode && dataflows.Count > 1)
                {
                    Dataflows_Click?.Invoke(this, new ObjectEventArgs(dataflows));
                }
                else if (_dataflowEditionMode && dataflows.Count > 0 && dataflows[0] != _editedDataflow)
                {
                    JoinDataflow_Clicked?.Invoke(this, new ObjectEventArgs(dataflows[0]));
                }
                else
                {
                    if (!_dataflowEditionMode)
                    {
                        Select(null);
                    }
                    Canvas_LeftClick?.Invoke(this, EventArgs.Empty);
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                var information = GetInformationAt(e.Location);
                // Right-clicking a segment or segment item gives its own menu only when the first
                // dataflow under the cursor is already selected. `GetInformationAt` and
                // `GetDataflowsAt` walk `_visibleDataflows` in the same order, so both refer to
                // that dataflow.
                if (information is DataflowSegmentItemInformationModel && _selectedObjects.Contains(dataflows.FirstOrDefault()))
                {
                    DataflowSegmentItem_RightClick?.Invoke(this, new ObjectEventArgs(information));
                }
                else if (information is DataflowSegmentInformationModel && _selectedObjects.Contains(dataflows.FirstOrDefault()))
                {
                    DataflowSegment_RightClick?.Invoke(this, new ObjectEventArgs(information));
                }
                else if (dataflows.Count > 0 && !_dataflowEditionMode)
                {
                    Select(dataflows[0]);
                    // The right-clicked dataflow is selected first, and the event carries no
                    // object, so handlers read the selection.
                    Dataflow_RightClick?.Invoke(this, new ObjectEventArgs(null));
                }
                else
                {
                    Canvas_RightClick?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            _cursorLocation = e.Location;
            if (_dataflowEditionMode)
            {
                // Repaints so that the dashed link of the dataflow being drawn follows the cursor.
                Invalidate();
            }
            // Hover events are raised only when the segment or segment item under the cursor
            // changes.
            UpdateHoveredInformation(GetInformationAt(e.Location));
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            UpdateHoveredInformation(null);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            Canvas_KeyDown?.Invoke(this, e);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // Every key, including arrows and Tab, reaches `OnKeyDown` and `Canvas_KeyDown`
            // instead of being used for focus moves.
            return true;
        }

        private void ItemControl_MouseDown(object sender, MouseEventArgs e)
        {
            var control = (DiagramItemControl)sender;
            Focus();
            // While a dataflow is drawn, clicking an item asks the owner to add it; a handler of
            // the before event can set `Cancel` to stop the add.
            if (e.Button == MouseButtons.Left && _dataflowEditionMode && _editedDataflow != null)
            {
                var args = new AddDataflowEventArgs(_editedDataflow, control.ItemModel);
                DiagramItem_AddDataflow_BeforeClick?.Invoke(this, args);
                if (!args.Cancel)
                {
                    DiagramItem_AddDataflow_Clicked?.Invoke(this, args);
                }
                Invalidate();
            }
            else if (!_dataflowEditionMode)
            {
                // An item already in the selection keeps the selection as it is, so right-clicking
                // or dragging it does not reset it.
                if (!_selectedObjects.Contains(control.ItemModel))
                {
                    Select(control.ItemModel);
                }
                // Only left-button presses on items that are neither read-only nor parents start a
                // drag.
                if (e.Button == MouseButtons.Left && !ReadOnly && !control.ItemModel.IsParent)
                {
                    _draggedItem = control;
                    _dragStart = e.Location;
                    _itemMoved = false;
                }
                else if (e.Button == MouseButtons.Right)
                {
                    DiagramItem_RightClick?.Invoke(this, new ObjectEventArgs(control.ItemModel));
                }
            }
        }

        private void ItemControl_MouseMove(object sender, MouseEventArgs e)
        {
            // The drag starts only after the cursor moves more than 3 pixels in X plus Y; a move
            // of 2 right and 2 down (4) starts it. Once started, every later move follows the
            // cursor.
            if (_draggedItem != null && _draggedItem == sender && (_itemMoved || Math.Abs(e.X - _dragStart.X) + Math.Abs(e.Y - _dragStart.Y) > 3))
            {
                _itemMoved = true;
                // The mouse position is relative to the control, which moves with it, so the
                // offset from the press point is the step since the last move. With the press at
                // (10,10) and the mouse at (15,12), the control shifts by (5,2).
                _draggedItem.Location = new Point(_draggedItem.Left + e.X - _dragStart.X, _draggedItem.Top + e.Y - _dragStart.Y);
                Invalidate();
            }
        }

        private void ItemControl_MouseUp(object sender, MouseEventArgs e)
        {
            var control = _draggedItem;
            _draggedItem = null;
            if (control != null && _itemMoved)
            {
                // After a real move, the first other shown item that can hold items and overlaps
                // the dropped control counts as the drop target.
                var group = _itemControls.Values.FirstOrDefault(p => p != control && p.ItemModel.ContainsItem && p.Bounds.IntersectsWith(control.Bounds));
                if (group != null)
                {
                    // When dropped on such an item, the control's move is undone and the owner is
                    // asked to move the item into that group.
                    control.UndoDiagramItemMove();
                    Move_DiagramItems?.Invoke(this, new ObjectEventArgs(group.ItemModel));
                }
                else
                {
                    // Otherwise the new location is written to the model first, then
                    // `UndoDiagramItemMove` is called.
                    control.UpdateDiagramItemModelLocation();
                    control.UndoDiagramItemMove();
                }
                Invalidate();
            }
        }

        private void ItemControl_DoubleClick(object sender, EventArgs e)
        {
            DiagramItem_DoubleClick?.Invoke(this, new ObjectEventArgs(((DiagramItemControl)sender).ItemModel));
        }

        private void ItemControl_MouseEnter(object sender, EventArgs e)
        {
            CurrentObject_Changed?.Invoke(this, new ObjectEventArgs(((DiagramItemControl)sender).ItemModel));
        }

        private void ItemControl_MouseLeave(object sender, EventArgs e)
        {
            CurrentObject_Changed?.Invoke(this, new ObjectEventArgs(null));
        }

        private void ItemControl_KeyDown(object sender, KeyEventArgs e)
        {
            // While the item's name is being edited, its key presses are not passed on as canvas
            // keys.
            if (!((DiagramItemControl)sender).EditMode)
            {
                Canvas_KeyDown?.Invoke(this, e);
            }
        }

        private void ItemControl_CenterCoordonateChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        #endregion

        #region Drawing

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            var itemCenters = GetDisplayedItemCenters();
            // Other dataflows are drawn first, selected ones in a thicker line, and the one being
            // drawn is drawn last, on top.
            foreach (var dataflow in _visibleDataflows.Where(p => p != _editedDataflow))
            {
                var color = _selectedObjects.Contains(dataflow) ? Color.FromArgb(22, 116, 178) : (_currentObjects.Contains(dataflow) ? Color.FromArgb(144, 180, 62) : Color.DimGray);
                DrawDataflow(e.Graphics, dataflow, itemCenters, color, _selectedObjects.Contains(dataflow) ? 3 : 2);
            }
            if (_editedDataflow != null)
            {
                DrawDataflow(e.Graphics, _editedDataflow, itemCenters, Color.FromArgb(22, 116, 178), 3);
                var last = _editedDataflow.Segments.LastOrDefault();
                // The dashed link starts at the last segment's second item, or its first when the
                // second is not set yet; nothing is linked when that item is not shown.
                var lastItem = last != null ? (last.Item2 ?? last.Item1) : null;
                Point start;
                if (lastItem != null && itemCenters.TryGetValue(lastItem.Id, out start))
                {
                    using (var pen = new Pen(Color.FromArgb(22, 116, 178), 2) { DashStyle = DashStyle.Dash })
                    {
                        e.Graphics.DrawLine(pen, start, _cursorLocation);
                    }
                }
            }
        }

        private void DrawDataflow(Graphics graphics, DataflowModel dataflow, Dictionary<string, Point> itemCenters, Color color, int width)
        {
            using (var pen = new Pen(color, width) { CustomEndCap = new AdjustableArrowCap(4, 4) })
            {
                foreach (var line in GetSegmentLines(dataflow, itemCenters))
                {
                    graphics.DrawLine(pen, line.Item2, line.Item3);
                }
            }
        }

        /// <summary>
        /// Where each item (or the shown group holding it) is drawn, by item id.
        /// </summary>
        private Dictionary<string, Point> GetDisplayedItemCenters()
        {
            var centers = new Dictionary<string, Point>();
            foreach (var entry in _itemControls)
            {
                // Centers are computed from the control bounds, so a dragged control moves its
                // arrows during the drag.
                var center = new Point(entry.Value.Left + entry.Value.Width / 2, entry.Value.Top + entry.Value.Height / 2);
                AddCenter(centers, entry.Key, center);
            }
            return centers;
        }

        /// <summary>
        /// Records the center under the item's id and, recursively, under the ids of all items
        /// nested in it, so flows to hidden children end at the shown group. Items without an id
        /// are skipped but their children are still added.
        /// </summary>
        private static void AddCenter(Dictionary<string, Point> centers, DiagramItemModel item, Point center)
        {
            if (!string.IsNullOrEmpty(item.Id))
            {
                centers[item.Id] = center;
            }
            foreach (var child in item.Items)
            {
                AddCenter(centers, child, center);
            }
        }

        /// <summary>
        /// The lines of the segments of a dataflow whose two ends are shown, with the index of their segment.
        /// </summary>
        private static List<Tuple<int, Point, Point>> GetSegmentLines(DataflowModel dataflow, Dictionary<string, Point> itemCenters)
        {
            var lines = new List<Tuple<int, Point, Point>>();
            // A segment is kept only when both ends are set and shown, and they fall at different
            // points; two items inside the same shown group give equal centers and are dropped.
            // The index stays that of the segment in `dataflow.Segments`, even when earlier
            // segments are skipped.
            for (int i = 0; i < dataflow.Segments.Count; i++)
            {
                var segment = dataflow.Segments[i];
                Point start, end;
                if (segment.Item1 != null && segment.Item2 != null && itemCenters.TryGetValue(segment.Item1.Id, out start) && itemCenters.TryGetValue(segment.Item2.Id, out end) && start != end)
                {
                    lines.Add(Tuple.Create(i, start, end));
                }
            }
            return lines;
        }

        #endregion

        #region Hit tests

        private List<DataflowModel> GetDataflowsAt(Point location)
        {
            var itemCenters = GetDisplayedItemCenters();
            // A dataflow is under the point when any of its drawn segments lies within
            // `HIT_DISTANCE`.
            return _visibleDataflows.Where(p => GetSegmentLines(p, itemCenters).Any(line => GetDistance(location, line.Item2, line.Item3) <= HIT_DISTANCE)).ToList();
        }

        /// <summary>
        /// The segment (or, near one of its ends, the segment item) of the first dataflow at a location.
        /// </summary>
        private object GetInformationAt(Point location)
        {
            var itemCenters = GetDisplayedItemCenters();
            foreach (var dataflow in _visibleDataflows)
            {
                foreach (var line in GetSegmentLines(dataflow, itemCenters))
                {
                    if (GetDistance(location, line.Item2, line.Item3) <= HIT_DISTANCE)
                    {
                        // Only the first segment within `HIT_DISTANCE`, in list order, is used.
                        var dataflowObject = dataflow.GetObjectFromModel();
                        // The start end is checked before the far end. On a line from (0,0) to
                        // (200,0), a point at (40,3) is 3 pixels from the line and about 40 from
                        // the start, so it gives the segment item at the start (false). At (100,3)
                        // it gives the segment itself.
                        if (GetLength(location, line.Item2) <= ITEM_END_DISTANCE + 20)
                        {
                            return new DataflowSegmentItemInformationModel(dataflowObject, line.Item1, false);
                        }
                        if (GetLength(location, line.Item3) <= ITEM_END_DISTANCE + 20)
                        {
                            return new DataflowSegmentItemInformationModel(dataflowObject, line.Item1, true);
                        }
                        return new DataflowSegmentInformationModel(dataflowObject, line.Item1);
                    }
                }
            }
            return null;
        }

        private void UpdateHoveredInformation(object information)
        {
            // The new object is compared by value, since `GetInformationAt` builds a new one on
            // each call.
            if (SameInformation(_hoveredInformation, information))
            {
                return;
            }
            // The leave event for the old object comes before the hover event for the new one.
            if (_hoveredInformation is DataflowSegmentItemInformationModel)
            {
                DataflowSegmentItem_MouseLeave?.Invoke(this, EventArgs.Empty);
            }
            else if (_hoveredInformation is DataflowSegmentInformationModel)
            {
                DataflowSegment_MouseLeave?.Invoke(this, EventArgs.Empty);
            }
            _hoveredInformation = information;
            if (information is DataflowSegmentItemInformationModel)
            {
                DataflowSegmentItem_MouseHover?.Invoke(this, new ObjectEventArgs(information));
            }
            else if (information is DataflowSegmentInformationModel)
            {
                DataflowSegment_MouseHover?.Invoke(this, new ObjectEventArgs(information));
            }
        }

        private static bool SameInformation(object first, object second)
        {
            var firstSegment = first as DataflowSegmentInformationModel;
            var secondSegment = second as DataflowSegmentInformationModel;
            var firstItem = first as DataflowSegmentItemInformationModel;
            var secondItem = second as DataflowSegmentItemInformationModel;
            // Two nulls are equal; one null is never equal to an object.
            if (first == null || second == null)
            {
                return first == second;
            }
            if (firstSegment != null && secondSegment != null)
            {
                // Segments match by dataflow id and segment index, and segment items by dataflow
                // id and item index; objects of mixed kinds never match.
                return firstSegment.Dataflow.Id == secondSegment.Dataflow.Id && firstSegment.CurrentSegmentIndex == secondSegment.CurrentSegmentIndex;
            }
            if (firstItem != null && secondItem != null)
            {
                return firstItem.Dataflow.Id == secondItem.Dataflow.Id && firstItem.CurrentItemIndex == secondItem.CurrentItemIndex;
            }
            return false;
        }

        private static double GetLength(Point first, Point second)
        {
            return Math.Sqrt(Math.Pow(first.X - second.X, 2) + Math.Pow(first.Y - second.Y, 2));
        }

        /// <summary>
        /// Distance from a point to a line segment.
        /// </summary>
        private static double GetDistance(Point point, Point start, Point end)
        {
            double dx = end.X - start.X;
            double dy = end.Y - start.Y;
            double lengthSquared = dx * dx + dy * dy;
            // `t` places the projection of the point on the segment, clamped from 0 to 1 so the
            // nearest point stays between the ends. A zero-length segment uses its start. For
            // start (0,0), end (10,0) and point (15,4), `t` is 1.5 clamped to 1, so the distance
            // is to (10,0): about 6.4, which is beyond `HIT_DISTANCE`.
            double t = lengthSquared == 0 ? 0 : Math.Max(0, Math.Min(1, ((point.X - start.X) * dx + (point.Y - start.Y) * dy) / lengthSquared));
            double x = start.X + t * dx;
            double y = start.Y + t * dy;
            return Math.Sqrt(Math.Pow(point.X - x, 2) + Math.Pow(point.Y - y, 2));
        }

        #endregion

        #region Methods

        private void Select(object selected)
        {
            // Changing is raised before the list is cleared, so its handlers still see the old
            // selection.
            SelectedObjects_Changing?.Invoke(this, new ObjectEventArgs(selected));
            _selectedObjects.Clear();
            if (selected != null)
            {
                _selectedObjects.Add(selected);
            }
            foreach (var entry in _itemControls)
            {
                // Item controls show their own selection state; dataflows are highlighted by
                // OnPaint.
                entry.Value.Highlighted = _selectedObjects.Contains(entry.Key);
            }
            SelectedObject_Changed?.Invoke(this, new ObjectEventArgs(selected));
            Invalidate();
        }

        private void RemoveItemControl(DiagramItemControl control)
        {
            // Detaches each handler attached in `AddDiagramItem` before the control is disposed.
            control.MouseDown -= ItemControl_MouseDown;
            control.MouseMove -= ItemControl_MouseMove;
            control.MouseUp -= ItemControl_MouseUp;
            control.DoubleClick -= ItemControl_DoubleClick;
            control.MouseEnter -= ItemControl_MouseEnter;
            control.MouseLeave -= ItemControl_MouseLeave;
            control.KeyDown -= ItemControl_KeyDown;
            control.CenterCoordonateChanged -= ItemControl_CenterCoordonateChanged;
            Controls.Remove(control);
            control.Dispose();
        }

        #endregion
    }
}

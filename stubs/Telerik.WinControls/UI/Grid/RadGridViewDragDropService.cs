// Stands in for Telerik WinControls (no registry serves it): dragging rows inside and between grids.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A drag is about to start; the handler says whether it may.
    /// </summary>
    public class PreviewDragStartEventArgs : EventArgs
    {
        public PreviewDragStartEventArgs(object dragInstance)
        {
            DragInstance = dragInstance;
        }

        public object DragInstance { get; private set; }
        public bool CanStart { get; set; }
    }

    /// <summary>
    /// The dragged item is over a target; the handler says whether it may be dropped there.
    /// </summary>
    public class RadDragOverEventArgs : EventArgs
    {
        public RadDragOverEventArgs(object dragInstance, object hitTarget)
        {
            DragInstance = dragInstance;
            HitTarget = hitTarget;
        }

        public object DragInstance { get; private set; }
        public object HitTarget { get; private set; }
        public bool CanDrop { get; set; }
    }

    /// <summary>
    /// The dragged item was dropped; a handler that does the drop sets Handled.
    /// </summary>
    public class RadDropEventArgs : EventArgs
    {
        public RadDropEventArgs(object dragInstance, object hitTarget, Point dropLocation)
        {
            DragInstance = dragInstance;
            HitTarget = hitTarget;
            DropLocation = dropLocation;
        }

        public object DragInstance { get; private set; }
        public object HitTarget { get; private set; }

        /// <summary>The drop point, relative to the target row (or to the grid for the table).</summary>
        public Point DropLocation { get; private set; }

        public bool Handled { get; set; }
    }

    /// <summary>
    /// Drags a row element: started by a row behaviour (Start, on the press), it drags once the mouse has moved
    /// past the system's drag size, follows the mouse over any grid of the form, asking PreviewDragOver whether
    /// the element under the mouse accepts it, and on release raises PreviewDragDrop with that target (a press
    /// and release in place is a click, not a drop).
    /// </summary>
    public class RadGridViewDragDropService
    {
        private readonly RadGridView _grid;
        private object _dragInstance;
        private bool _canDrop;
        private bool _dragging;
        private Rectangle _clickBounds;

        internal RadGridViewDragDropService(RadGridView grid)
        {
            _grid = grid;
        }

        public event EventHandler<PreviewDragStartEventArgs> PreviewDragStart;
        public event EventHandler<RadDragOverEventArgs> PreviewDragOver;
        public event EventHandler<RadDropEventArgs> PreviewDragDrop;

        /// <summary>Starts dragging an element (a GridDataRowElement) if PreviewDragStart allows it.</summary>
        public void Start(object dragInstance)
        {
            PreviewDragStartEventArgs args = new PreviewDragStartEventArgs(dragInstance);
            PreviewDragStart?.Invoke(this, args);
            if (!args.CanStart)
            {
                return;
            }
            _dragInstance = dragInstance;
            _dragging = false;
            Size dragSize = SystemInformation.DragSize;
            _clickBounds = new Rectangle(Cursor.Position.X - dragSize.Width / 2, Cursor.Position.Y - dragSize.Height / 2, dragSize.Width, dragSize.Height);
            _grid.BeginRowDrag();
        }

        /// <summary>Ends the drag without dropping.</summary>
        public void Stop(bool commit)
        {
            _dragInstance = null;
            _canDrop = false;
            _grid.EndRowDrag();
        }

        internal void OnMouseMove(Point screenPoint)
        {
            _dragging = _dragging || !_clickBounds.Contains(screenPoint);
            if (_dragInstance == null || !_dragging)
            {
                return;
            }
            object target;
            Point location;
            FindTarget(screenPoint, out target, out location);
            RadDragOverEventArgs args = new RadDragOverEventArgs(_dragInstance, target);
            PreviewDragOver?.Invoke(this, args);
            _canDrop = target != null && args.CanDrop;
            Cursor.Current = _canDrop ? Cursors.Hand : Cursors.No;
        }

        internal void OnMouseUp(Point screenPoint)
        {
            if (_dragInstance == null)
            {
                return;
            }
            object target;
            Point location;
            FindTarget(screenPoint, out target, out location);
            object instance = _dragInstance;
            bool dragged = _dragging || !_clickBounds.Contains(screenPoint);
            Stop(false);
            if (target == null || !dragged)
            {
                return;
            }
            RadDragOverEventArgs over = new RadDragOverEventArgs(instance, target);
            PreviewDragOver?.Invoke(this, over);
            if (!over.CanDrop)
            {
                return;
            }
            PreviewDragDrop?.Invoke(this, new RadDropEventArgs(instance, target, location));
        }

        private void FindTarget(Point screenPoint, out object target, out Point location)
        {
            target = null;
            location = Point.Empty;
            Form form = _grid.FindForm();
            Control control = form != null ? FindGrid(form, screenPoint) : _grid;
            RadGridView grid = control as RadGridView;
            if (grid == null)
            {
                return;
            }
            location = grid.PointToClient(screenPoint);
            target = grid.GetDropTarget(location);
            GridRowElement row = target as GridRowElement;
            if (row != null)
            {
                Rectangle bounds = row.ControlBoundingRectangle;
                location = new Point(location.X - bounds.Left, location.Y - bounds.Top);
            }
        }

        private static Control FindGrid(Control parent, Point screenPoint)
        {
            foreach (Control child in parent.Controls)
            {
                if (!child.Visible)
                {
                    continue;
                }
                Rectangle bounds = child.RectangleToScreen(child.ClientRectangle);
                if (!bounds.Contains(screenPoint))
                {
                    continue;
                }
                if (child is RadGridView)
                {
                    return child;
                }
                Control found = FindGrid(child, screenPoint);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}

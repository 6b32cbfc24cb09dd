// Stands in for Telerik WinControls (no registry serves it): the main element of RadGridView, its edit manager, behaviours and drag-and-drop service.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Layouts;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The element of the whole grid: the table, the panel the grid's parts (and added elements such as
    /// a bottom panel) are docked in, the edit manager and the grid's services.
    /// </summary>
    public class RadGridViewElement : LightVisualElement
    {
        private readonly RadGridView _grid;
        private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        internal RadGridViewElement(RadGridView grid, GridTableElement tableElement)
        {
            _grid = grid;
            TableElement = tableElement;
            Panel = new DockLayoutPanel();
            Panel.Children.Add(tableElement);
            Children.Add(Panel);
            EditorManager = new GridViewEditManager(grid);
            _services[typeof(RadGridViewDragDropService)] = new RadGridViewDragDropService(grid);
            ElementTree = grid.ElementTree;
        }

        /// <summary>The grid.</summary>
        public RadGridView GridControl
        {
            get { return _grid; }
        }

        /// <summary>The panel the parts are docked in.</summary>
        public DockLayoutPanel Panel { get; private set; }

        /// <summary>The table.</summary>
        public GridTableElement TableElement { get; private set; }

        /// <summary>Opens, commits and cancels cell edits.</summary>
        public GridViewEditManager EditorManager { get; private set; }

        /// <summary>The template shown.</summary>
        public GridViewTemplate Template
        {
            get { return _grid.MasterTemplate; }
        }

        /// <summary>A service of the grid (RadGridViewDragDropService).</summary>
        public T GetService<T>() where T : class
        {
            object service;
            return _services.TryGetValue(typeof(T), out service) ? (T)service : null;
        }

    }

    /// <summary>
    /// Opens, commits and cancels the cell editor of a grid.
    /// </summary>
    public class GridViewEditManager
    {
        private readonly RadGridView _grid;

        internal GridViewEditManager(RadGridView grid)
        {
            _grid = grid;
        }

        public bool IsInEditMode
        {
            get { return _grid.IsInEditMode; }
        }

        public IInputEditor ActiveEditor
        {
            get { return _grid.ActiveEditor; }
        }

        public bool BeginEdit()
        {
            return _grid.BeginEdit();
        }

        public bool EndEdit()
        {
            return _grid.EndEdit();
        }

        public bool CancelEdit()
        {
            return _grid.CancelEdit();
        }

    }

    /// <summary>
    /// What the grid does with mouse and keys in rows of one kind.
    /// </summary>
    public class GridRowBehavior : IDisposable
    {
        /// <summary>The grid the behaviour is registered with.</summary>
        public RadGridView GridControl { get; internal set; }

        /// <summary>The template of the grid.</summary>
        public MasterGridViewTemplate MasterTemplate
        {
            get { return GridControl != null ? GridControl.MasterTemplate : null; }
        }

        /// <summary>The grid's element.</summary>
        public RadGridViewElement GridViewElement
        {
            get { return GridControl != null ? GridControl.GridViewElement : null; }
        }

        /// <summary>The row element under a point of the grid (null when none).</summary>
        public GridRowElement GetRowAtPoint(Point point)
        {
            return GridControl != null ? GridControl.GetRowElementAtPoint(point) : null;
        }

        /// <summary>Handles a mouse press; true when handled (the grid then does nothing more).</summary>
        public virtual bool OnMouseDown(MouseEventArgs e)
        {
            return e.Button == MouseButtons.Left && OnMouseDownLeft(e);
        }

        protected virtual bool OnMouseDownLeft(MouseEventArgs e)
        {
            return false;
        }

        public virtual bool OnMouseUp(MouseEventArgs e)
        {
            return false;
        }

        public virtual bool OnMouseMove(MouseEventArgs e)
        {
            return false;
        }

        public virtual void Dispose()
        {
        }
    }

    /// <summary>
    /// What the grid does with mouse and keys in data rows.
    /// </summary>
    public class GridDataRowBehavior : GridRowBehavior
    {
    }

    /// <summary>
    /// The behaviours of a grid, one per row type.
    /// </summary>
    public interface IGridBehavior
    {
    }

    /// <summary>
    /// The grid's behaviour: the row behaviours by row type; the grid asks them first about mouse input.
    /// </summary>
    public class BaseGridBehavior : IGridBehavior
    {
        private readonly RadGridView _grid;
        private readonly Dictionary<Type, GridRowBehavior> _behaviors = new Dictionary<Type, GridRowBehavior>();

        internal BaseGridBehavior(RadGridView grid)
        {
            _grid = grid;
        }

        public void RegisterBehavior(Type rowType, GridRowBehavior behavior)
        {
            behavior.GridControl = _grid;
            _behaviors[rowType] = behavior;
        }

        public bool UnregisterBehavior(Type rowType)
        {
            return _behaviors.Remove(rowType);
        }

        public GridRowBehavior GetBehavior(Type rowType)
        {
            GridRowBehavior behavior;
            return _behaviors.TryGetValue(rowType, out behavior) ? behavior : null;
        }

        /// <summary>The behaviour for a row (by its type or a base type).</summary>
        internal GridRowBehavior GetBehaviorFor(GridViewRowInfo row)
        {
            for (Type type = row != null ? row.GetType() : null; type != null && type != typeof(object); type = type.BaseType)
            {
                GridRowBehavior behavior = GetBehavior(type);
                if (behavior != null)
                {
                    return behavior;
                }
            }
            return null;
        }
    }
}

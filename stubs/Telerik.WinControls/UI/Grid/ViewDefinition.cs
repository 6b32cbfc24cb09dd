// Stands in for Telerik WinControls (no registry serves it): the view definitions of RadGridView (plain table, column groups).
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// How a grid lays its columns out.
    /// </summary>
    public abstract class ViewDefinition
    {
    }

    /// <summary>
    /// Columns side by side.
    /// </summary>
    public class TableViewDefinition : ViewDefinition
    {
    }

    /// <summary>
    /// Columns side by side under group headers (the stand-in shows the columns; the groups are kept).
    /// </summary>
    public class ColumnGroupsViewDefinition : ViewDefinition
    {
        public ColumnGroupsViewDefinition()
        {
            ColumnGroups = new ColumnGroupCollection();
        }

        public ColumnGroupCollection ColumnGroups { get; private set; }
    }

    /// <summary>
    /// The column groups of a view definition.
    /// </summary>
    public class ColumnGroupCollection : Collection<GridViewColumnGroup>
    {
    }

    /// <summary>
    /// A group of columns under one header.
    /// </summary>
    public class GridViewColumnGroup
    {
        public GridViewColumnGroup()
        {
            Rows = new List<GridViewColumnGroupRow>();
            Groups = new ColumnGroupCollection();
            ShowHeader = true;
        }

        public GridViewColumnGroup(string text)
            : this()
        {
            Text = text;
        }

        public GridViewColumnGroup(string text, string name)
            : this(text)
        {
            Name = name;
        }

        public string Text { get; set; }
        public string Name { get; set; }
        public bool ShowHeader { get; set; }
        public List<GridViewColumnGroupRow> Rows { get; private set; }
        public ColumnGroupCollection Groups { get; private set; }
    }

    /// <summary>
    /// A row of columns in a column group.
    /// </summary>
    public class GridViewColumnGroupRow
    {
        public GridViewColumnGroupRow()
        {
            Columns = new List<GridViewColumn>();
        }

        public List<GridViewColumn> Columns { get; private set; }
    }
}

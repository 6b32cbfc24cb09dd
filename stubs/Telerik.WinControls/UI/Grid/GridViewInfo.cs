// Stands in for Telerik WinControls (no registry serves it): the view of a grid template (its shown rows and header row).
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A view of a template: the rows it shows and its header row.
    /// </summary>
    public class GridViewInfo
    {
        private readonly GridViewTemplate _template;

        public GridViewInfo(GridViewTemplate template)
        {
            _template = template;
            TableHeaderRow = new GridViewTableHeaderRowInfo(this);
        }

        /// <summary>The template viewed.</summary>
        public GridViewTemplate ViewTemplate
        {
            get { return _template; }
        }

        /// <summary>The rows shown, in order (group header rows included).</summary>
        public GridViewChildRowCollection Rows
        {
            get { return new GridViewChildRowCollection(_template.ViewRows); }
        }

        /// <summary>The data rows shown, in order.</summary>
        public GridViewChildRowCollection ChildRows
        {
            get { return _template.ChildRows; }
        }

        /// <summary>The column header row.</summary>
        public GridViewTableHeaderRowInfo TableHeaderRow { get; private set; }

        /// <summary>The current row of the grid.</summary>
        public GridViewRowInfo CurrentRow
        {
            get { return _template.Owner != null ? _template.Owner.CurrentRow : null; }
        }
    }
}

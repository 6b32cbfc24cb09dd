// Stands in for Telerik WinControls (no registry serves it): a sort order on one property, and the list of them.
using System;
using System.ComponentModel;

namespace Telerik.WinControls.Data
{
    /// <summary>
    /// Sorts rows by one property (a column's field name), ascending or descending.
    /// </summary>
    public class SortDescriptor : ICloneable
    {
        public SortDescriptor()
        {
        }

        public SortDescriptor(string propertyName, ListSortDirection direction)
        {
            PropertyName = propertyName;
            Direction = direction;
        }

        /// <summary>The property (column name or field name) sorted on.</summary>
        public string PropertyName { get; set; }

        /// <summary>The sort direction.</summary>
        public ListSortDirection Direction { get; set; }

        public object Clone()
        {
            return new SortDescriptor(PropertyName, Direction);
        }

        public override string ToString()
        {
            return PropertyName + " " + (Direction == ListSortDirection.Ascending ? "ASC" : "DESC");
        }
    }

    /// <summary>
    /// The sort orders of a grid, applied first to last.
    /// </summary>
    public class SortDescriptorCollection : DescriptorCollection<SortDescriptor>
    {
        /// <summary>Adds a sort on a property.</summary>
        public SortDescriptor Add(string propertyName, ListSortDirection direction)
        {
            SortDescriptor descriptor = new SortDescriptor(propertyName, direction);
            Add(descriptor);
            return descriptor;
        }

        protected override string GetPropertyName(SortDescriptor item)
        {
            return item.PropertyName;
        }
    }
}

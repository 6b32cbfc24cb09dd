// Stands in for Telerik WinControls (no registry serves it): a grouping on one or more properties, and the list of them.
using System;
using System.ComponentModel;
using System.Linq;

namespace Telerik.WinControls.Data
{
    /// <summary>
    /// Groups rows by the values of the properties in GroupNames; Format makes the group header text
    /// ({0} the property name, {1} the value).
    /// </summary>
    public class GroupDescriptor
    {
        private readonly SortDescriptorCollection _groupNames = new SortDescriptorCollection();

        public GroupDescriptor()
        {
            Format = "{0}: {1}";
        }

        /// <summary>Groups by one property, ascending.</summary>
        public GroupDescriptor(string propertyName)
            : this()
        {
            _groupNames.Add(propertyName, ListSortDirection.Ascending);
        }

        /// <summary>Groups by one property in the given direction.</summary>
        public GroupDescriptor(string propertyName, ListSortDirection direction)
            : this()
        {
            _groupNames.Add(propertyName, direction);
        }

        /// <summary>
        /// Groups by the properties of the expression ("Name ASC, Other DESC", ascending when the direction is left out),
        /// with the given group header format.
        /// </summary>
        public GroupDescriptor(string expression, string format)
            : this()
        {
            Format = format;
            foreach (string entry in (expression ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = entry.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length > 0)
                {
                    bool descending = parts.Length > 1 && string.Equals(parts[parts.Length - 1], "DESC", StringComparison.OrdinalIgnoreCase);
                    _groupNames.Add(parts[0], descending ? ListSortDirection.Descending : ListSortDirection.Ascending);
                }
            }
        }

        /// <summary>The properties grouped on, with their sort directions.</summary>
        public SortDescriptorCollection GroupNames
        {
            get { return _groupNames; }
        }

        /// <summary>The group header format.</summary>
        public string Format { get; set; }

        /// <summary>The grouping as text: the property names with their directions.</summary>
        public string Expression
        {
            get { return string.Join(", ", _groupNames.Select(entry => entry.ToString())); }
        }
    }

    /// <summary>
    /// The groupings of a grid, outermost first.
    /// </summary>
    public class GroupDescriptorCollection : DescriptorCollection<GroupDescriptor>
    {
        /// <summary>Adds a grouping on a property.</summary>
        public GroupDescriptor Add(string propertyName, ListSortDirection direction)
        {
            GroupDescriptor descriptor = new GroupDescriptor(propertyName, direction);
            Add(descriptor);
            return descriptor;
        }

        protected override string GetPropertyName(GroupDescriptor item)
        {
            return item.GroupNames.Count > 0 ? item.GroupNames[0].PropertyName : null;
        }
    }
}

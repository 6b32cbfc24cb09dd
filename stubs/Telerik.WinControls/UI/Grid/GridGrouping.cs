// Stands in for Telerik WinControls (no registry serves it): groups of grid rows, summary items and the group summary event.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Telerik.WinControls.Data;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A group of rows sharing the values of the grouped properties.
    /// </summary>
    public class DataGroup
    {
        private readonly List<GridViewRowInfo> _rows = new List<GridViewRowInfo>();

        public DataGroup(GroupDescriptor groupDescriptor, object[] key, GridViewGroupRowInfo groupRow)
        {
            GroupDescriptor = groupDescriptor;
            Key = key;
            GroupRow = groupRow;
        }

        /// <summary>The descriptor that made the group.</summary>
        public GroupDescriptor GroupDescriptor { get; private set; }

        /// <summary>The shared values.</summary>
        public object[] Key { get; private set; }

        /// <summary>The header row of the group.</summary>
        public GridViewGroupRowInfo GroupRow { get; private set; }

        /// <summary>The header text from the descriptor's Format ({0} property name, {1} value).</summary>
        public string Header
        {
            get
            {
                string name = GroupDescriptor.GroupNames.Count > 0 ? GroupDescriptor.GroupNames[0].PropertyName : string.Empty;
                object value = Key.Length > 0 ? Key[0] : null;
                try
                {
                    return string.Format(CultureInfo.CurrentCulture, GroupDescriptor.Format ?? "{0}: {1}", name, value);
                }
                catch (FormatException)
                {
                    return Convert.ToString(value, CultureInfo.CurrentCulture);
                }
            }
        }

        /// <summary>The number of rows in the group.</summary>
        public int ItemCount
        {
            get { return _rows.Count; }
        }

        /// <summary>The rows of the group.</summary>
        public IList<GridViewRowInfo> Rows
        {
            get { return _rows; }
        }

        /// <summary>A row of the group.</summary>
        public GridViewRowInfo this[int index]
        {
            get { return _rows[index]; }
        }

        internal void Add(GridViewRowInfo row)
        {
            _rows.Add(row);
        }
    }

    /// <summary>
    /// The aggregate a summary item computes.
    /// </summary>
    public enum GridAggregateFunction
    {
        None,
        Sum,
        Count,
        Min,
        Max,
        Avg,
        First,
        Last
    }

    /// <summary>
    /// An aggregate of a column over rows, with the format of its text.
    /// </summary>
    public class GridViewSummaryItem
    {
        public GridViewSummaryItem()
        {
            FormatString = "{0}";
        }

        public GridViewSummaryItem(string name, string formatString, GridAggregateFunction aggregate)
        {
            Name = name;
            FormatString = formatString;
            Aggregate = aggregate;
        }

        /// <summary>The column aggregated.</summary>
        public string Name { get; set; }

        public string FormatString { get; set; }

        public GridAggregateFunction Aggregate { get; set; }

        /// <summary>Computes the aggregate over the child rows of a row (a group row).</summary>
        public virtual object Evaluate(IHierarchicalRow row)
        {
            IEnumerable<GridViewRowInfo> rows = row != null ? row.ChildRows : Enumerable.Empty<GridViewRowInfo>();
            return Evaluate(rows);
        }

        internal object Evaluate(IEnumerable<GridViewRowInfo> rows)
        {
            List<object> values = rows.Select(entry => entry.ViewTemplate != null ? entry.ViewTemplate.GetRowValue(entry, Name) : null)
                .Where(entry => entry != null && entry != DBNull.Value).ToList();
            switch (Aggregate)
            {
                case GridAggregateFunction.Count:
                    return values.Count;
                case GridAggregateFunction.Sum:
                    return values.Sum(entry => ToDecimal(entry));
                case GridAggregateFunction.Avg:
                    return values.Count == 0 ? 0m : values.Average(entry => ToDecimal(entry));
                case GridAggregateFunction.Min:
                    return values.Count == 0 ? null : values.OrderBy(entry => entry, Comparer<object>.Create(GridViewTemplate.CompareValues)).First();
                case GridAggregateFunction.Max:
                    return values.Count == 0 ? null : values.OrderBy(entry => entry, Comparer<object>.Create(GridViewTemplate.CompareValues)).Last();
                case GridAggregateFunction.First:
                    return values.FirstOrDefault();
                case GridAggregateFunction.Last:
                    return values.LastOrDefault();
                default:
                    return null;
            }
        }

        private static decimal ToDecimal(object value)
        {
            try
            {
                return Convert.ToDecimal(value, CultureInfo.CurrentCulture);
            }
            catch
            {
                return 0m;
            }
        }
    }

    /// <summary>
    /// A summary row: summary items shown under their columns.
    /// </summary>
    public class GridViewSummaryRowItem : List<GridViewSummaryItem>
    {
        public GridViewSummaryRowItem()
        {
        }

        public GridViewSummaryRowItem(GridViewSummaryItem[] items)
            : base(items)
        {
        }
    }

    /// <summary>
    /// Lets the handler change the text of a group header (or a summary).
    /// </summary>
    public class GroupSummaryEvaluationEventArgs : EventArgs
    {
        public GroupSummaryEvaluationEventArgs(object value, DataGroup group, string formatString, GridViewSummaryItem summaryItem, object parent, object context)
        {
            Value = value;
            Group = group;
            FormatString = formatString;
            SummaryItem = summaryItem;
            Parent = parent;
            Context = context;
        }

        public object Value { get; set; }
        public DataGroup Group { get; private set; }

        /// <summary>The text shown (the handler may change it).</summary>
        public string FormatString { get; set; }

        public GridViewSummaryItem SummaryItem { get; private set; }
        public object Parent { get; private set; }

        /// <summary>The row the text is for (a group row).</summary>
        public object Context { get; private set; }
    }

    public delegate void GroupSummaryEvaluateEventHandler(object sender, GroupSummaryEvaluationEventArgs e);
}

// Stands in for Telerik WinControls (no registry serves it): row filters (one condition, or several joined) and the list of them.
using System;
using System.Collections;
using System.Globalization;

namespace Telerik.WinControls.Data
{
    /// <summary>
    /// The comparison a filter makes.
    /// </summary>
    public enum FilterOperator
    {
        None,
        IsEqualTo,
        IsNotEqualTo,
        IsLessThan,
        IsLessThanOrEqualTo,
        IsGreaterThan,
        IsGreaterThanOrEqualTo,
        StartsWith,
        EndsWith,
        Contains,
        NotContains,
        IsLike,
        IsNotLike,
        IsNull,
        IsNotNull,
        IsContainedIn,
        IsNotContainedIn
    }

    /// <summary>
    /// How the conditions of a composite filter are joined.
    /// </summary>
    public enum FilterLogicalOperator
    {
        And,
        Or
    }

    /// <summary>
    /// Keeps the rows whose property value passes one comparison.
    /// </summary>
    public class FilterDescriptor : ICloneable
    {
        public FilterDescriptor()
        {
        }

        public FilterDescriptor(string propertyName, FilterOperator filterOperator, object value)
        {
            PropertyName = propertyName;
            Operator = filterOperator;
            Value = value;
        }

        /// <summary>The property (column name or field name) compared.</summary>
        public virtual string PropertyName { get; set; }

        /// <summary>The comparison.</summary>
        public virtual FilterOperator Operator { get; set; }

        /// <summary>The value compared with.</summary>
        public object Value { get; set; }

        /// <summary>Whether the filter was made by the grid's filter editor.</summary>
        public bool IsFilterEditor { get; set; }

        public virtual object Clone()
        {
            return new FilterDescriptor(PropertyName, Operator, Value) { IsFilterEditor = IsFilterEditor };
        }

        /// <summary>
        /// Whether a row passes; getValue reads a property of the row by name.
        /// </summary>
        public virtual bool Matches(Func<string, object> getValue)
        {
            object actual = getValue(PropertyName);
            string actualText = Convert.ToString(actual, CultureInfo.CurrentCulture) ?? string.Empty;
            string expectedText = Convert.ToString(Value, CultureInfo.CurrentCulture) ?? string.Empty;
            switch (Operator)
            {
                case FilterOperator.None:
                    return true;
                case FilterOperator.IsEqualTo:
                    return Compare(actual, Value) == 0;
                case FilterOperator.IsNotEqualTo:
                    return Compare(actual, Value) != 0;
                case FilterOperator.IsLessThan:
                    return Compare(actual, Value) < 0;
                case FilterOperator.IsLessThanOrEqualTo:
                    return Compare(actual, Value) <= 0;
                case FilterOperator.IsGreaterThan:
                    return Compare(actual, Value) > 0;
                case FilterOperator.IsGreaterThanOrEqualTo:
                    return Compare(actual, Value) >= 0;
                case FilterOperator.StartsWith:
                    return actualText.StartsWith(expectedText, StringComparison.CurrentCultureIgnoreCase);
                case FilterOperator.EndsWith:
                    return actualText.EndsWith(expectedText, StringComparison.CurrentCultureIgnoreCase);
                case FilterOperator.Contains:
                // IsLike and IsNotLike test for a plain substring here, the same way Contains and
                // NotContains do, and give no meaning to wildcard characters. Telerik instead
                // treats the value of IsLike as a LIKE pattern.
                case FilterOperator.IsLike:
                    return actualText.IndexOf(expectedText, StringComparison.CurrentCultureIgnoreCase) >= 0;
                case FilterOperator.NotContains:
                case FilterOperator.IsNotLike:
                    return actualText.IndexOf(expectedText, StringComparison.CurrentCultureIgnoreCase) < 0;
                case FilterOperator.IsNull:
                    return actual == null || actual == DBNull.Value;
                case FilterOperator.IsNotNull:
                    return actual != null && actual != DBNull.Value;
                case FilterOperator.IsContainedIn:
                case FilterOperator.IsNotContainedIn:
                    bool found = false;
                    IEnumerable values = Value as IEnumerable;
                    if (values != null && !(Value is string))
                    {
                        foreach (object entry in values)
                        {
                            if (Compare(actual, entry) == 0)
                            {
                                found = true;
                                break;
                            }
                        }
                    }
                    return Operator == FilterOperator.IsContainedIn ? found : !found;
                default:
                    return true;
            }
        }

        private static int Compare(object left, object right)
        {
            if (left == DBNull.Value)
            {
                left = null;
            }
            if (right == DBNull.Value)
            {
                right = null;
            }
            if (left == null || right == null)
            {
                return left == null ? (right == null ? 0 : -1) : 1;
            }
            if (left.GetType() != right.GetType())
            {
                try
                {
                    right = Convert.ChangeType(right, left.GetType(), CultureInfo.CurrentCulture);
                }
                catch
                {
                    return string.Compare(Convert.ToString(left, CultureInfo.CurrentCulture), Convert.ToString(right, CultureInfo.CurrentCulture), StringComparison.CurrentCulture);
                }
            }
            IComparable comparable = left as IComparable;
            if (comparable != null)
            {
                return comparable.CompareTo(right);
            }
            return Equals(left, right) ? 0 : string.Compare(left.ToString(), right.ToString(), StringComparison.CurrentCulture);
        }

        public override string ToString()
        {
            return PropertyName + " " + Operator + " " + Value;
        }
    }

    /// <summary>
    /// Joins several filters with And or Or.
    /// </summary>
    public class CompositeFilterDescriptor : FilterDescriptor
    {
        private readonly FilterDescriptorCollection _filterDescriptors = new FilterDescriptorCollection();

        /// <summary>The joined filters.</summary>
        public FilterDescriptorCollection FilterDescriptors
        {
            get { return _filterDescriptors; }
        }

        /// <summary>How the filters are joined.</summary>
        public FilterLogicalOperator LogicalOperator { get; set; }

        public override object Clone()
        {
            CompositeFilterDescriptor clone = new CompositeFilterDescriptor
            {
                PropertyName = PropertyName,
                Operator = Operator,
                LogicalOperator = LogicalOperator,
                IsFilterEditor = IsFilterEditor
            };
            foreach (FilterDescriptor descriptor in _filterDescriptors)
            {
                clone.FilterDescriptors.Add((FilterDescriptor)descriptor.Clone());
            }
            return clone;
        }

        public override bool Matches(Func<string, object> getValue)
        {
            bool result = LogicalOperator == FilterLogicalOperator.And;
            foreach (FilterDescriptor descriptor in _filterDescriptors)
            {
                bool match = descriptor.Matches(getValue);
                if (LogicalOperator == FilterLogicalOperator.And && !match)
                {
                    result = false;
                    break;
                }
                if (LogicalOperator == FilterLogicalOperator.Or && match)
                {
                    result = true;
                    break;
                }
            }
            if (_filterDescriptors.Count == 0)
            {
                result = true;
            }
            return result;
        }
    }

    /// <summary>
    /// The filters of a grid; a row shows when it passes all of them (or any, with LogicalOperator Or).
    /// </summary>
    public class FilterDescriptorCollection : DescriptorCollection<FilterDescriptor>
    {
        /// <summary>How the filters are joined.</summary>
        public FilterLogicalOperator LogicalOperator { get; set; }

        /// <summary>Adds a filter on a property.</summary>
        public FilterDescriptor Add(string propertyName, FilterOperator filterOperator, object value)
        {
            FilterDescriptor descriptor = new FilterDescriptor(propertyName, filterOperator, value);
            Add(descriptor);
            return descriptor;
        }

        /// <summary>Whether a row passes the filters.</summary>
        public bool Matches(Func<string, object> getValue)
        {
            if (Count == 0)
            {
                return true;
            }
            foreach (FilterDescriptor descriptor in this)
            {
                bool match = descriptor.Matches(getValue);
                if (LogicalOperator == FilterLogicalOperator.And && !match)
                {
                    return false;
                }
                if (LogicalOperator == FilterLogicalOperator.Or && match)
                {
                    return true;
                }
            }
            return LogicalOperator == FilterLogicalOperator.And;
        }

        protected override string GetPropertyName(FilterDescriptor item)
        {
            return item.PropertyName;
        }
    }
}

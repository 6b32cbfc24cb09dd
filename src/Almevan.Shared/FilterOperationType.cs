/*
 * Operations a filter can apply, from equality and range comparisons to pattern, emptiness, set
 * and table membership checks.
 */
using Almevan.Shared.Entity;

namespace Almevan.Shared
{
    public enum FilterOperationType
    {
        Equals,
        GreaterThan,
        GreaterThanOrEquals,
        LessThan,
        LessThanOrEquals,
        Like,
        Exists,
        Empty,
        Regex,
        In,
        InTable
    }
}

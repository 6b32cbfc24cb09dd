using System;
using System.Linq.Expressions;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// Names of bound properties taken from expressions, so that property-changed handlers compare without literals.
    /// </summary>
    public static class BindableUtil
    {
        #region Methods

        /// <summary>
        /// Returns the name of the property the expression reads, e.g. <c>GetPropertyName&lt;Entry&gt;(p =&gt; p.Sequence)</c> gives "Sequence".
        /// </summary>
        public static string GetPropertyName<T>(Expression<Func<T, object>> property)
        {
            Expression body = property.Body;
            if (body is UnaryExpression unary)
            {
                body = unary.Operand;
            }
            return ((MemberExpression)body).Member.Name;
        }

        #endregion
    }
}

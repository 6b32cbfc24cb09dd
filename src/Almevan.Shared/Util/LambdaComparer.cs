using System;
using System.Collections.Generic;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// Equality comparer defined by a comparison function (hash codes are not used to tell items apart).
    /// </summary>
    public class LambdaComparer<T> : IEqualityComparer<T>
    {
        #region Fields

        private readonly Func<T, T, bool> _comparer;

        #endregion

        #region Constructors / Initializations

        public LambdaComparer(Func<T, T, bool> comparer)
        {
            _comparer = comparer ?? throw new ArgumentNullException(nameof(comparer));
        }

        #endregion

        #region IEqualityComparer

        public bool Equals(T x, T y)
        {
            return _comparer(x, y);
        }

        /// <summary>
        /// Same hash code for all items, so that the comparison function decides.
        /// </summary>
        public int GetHashCode(T obj)
        {
            return 0;
        }

        #endregion
    }
}

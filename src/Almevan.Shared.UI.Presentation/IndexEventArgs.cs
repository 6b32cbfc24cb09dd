using System;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Carries the index of an item.
    /// </summary>
    public class IndexEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="IndexEventArgs"/> class.
        /// </summary>
        /// <param name="index">The index.</param>
        public IndexEventArgs(int index)
        {
            Index = index;
        }

        #endregion

        #region Properties

        public int Index { get; private set; }

        #endregion
    }
}

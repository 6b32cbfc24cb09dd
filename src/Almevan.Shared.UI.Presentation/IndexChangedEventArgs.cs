using System;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Carries the old and the new index of an item that moved.
    /// </summary>
    public class IndexChangedEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="IndexChangedEventArgs"/> class.
        /// </summary>
        /// <param name="oldIndex">The index before the move.</param>
        /// <param name="newIndex">The index after the move.</param>
        public IndexChangedEventArgs(int oldIndex, int newIndex)
        {
            OldIndex = oldIndex;
            NewIndex = newIndex;
        }

        #endregion

        #region Properties

        public int OldIndex { get; private set; }

        public int NewIndex { get; private set; }

        #endregion
    }
}

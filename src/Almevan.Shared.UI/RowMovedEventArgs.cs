using System;
using Telerik.WinControls.UI;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Arguments of <see cref="CxGridView.RowMoved"/>: a row dragged to another place of the bound list.
    /// </summary>
    public class RowMovedEventArgs : EventArgs
    {
        #region Constructor

        public RowMovedEventArgs(GridViewRowInfo row, int oldIndex, int newIndex)
        {
            Row = row;
            OldIndex = oldIndex;
            NewIndex = newIndex;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The row that moved.
        /// </summary>
        public GridViewRowInfo Row { get; private set; }

        /// <summary>
        /// Its index in the list before the move.
        /// </summary>
        public int OldIndex { get; private set; }

        /// <summary>
        /// Its index in the list after the move.
        /// </summary>
        public int NewIndex { get; private set; }

        #endregion
    }
}

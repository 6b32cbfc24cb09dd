using System.ComponentModel;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Arguments of <see cref="TabControl.SelectedIndexChanging"/>, raised while the previous tab is still selected.
    /// </summary>
    public class SelectedIndexChangingEventArgs : CancelEventArgs
    {
        #region Constructor

        /// <summary>
        /// Create the arguments for a change from one tab index to another.
        /// </summary>
        public SelectedIndexChangingEventArgs(int oldIndex, int newIndex)
        {
            OldIndex = oldIndex;
            NewIndex = newIndex;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Index of the tab selected before the change.
        /// </summary>
        public int OldIndex { get; private set; }

        /// <summary>
        /// Index of the tab about to be selected.
        /// </summary>
        public int NewIndex { get; private set; }

        #endregion
    }
}

using System;
using System.Windows.Forms;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Carries the data object of a drag operation; a handler sets <see cref="Cancelled"/> to refuse it.
    /// </summary>
    public class DataObjectEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DataObjectEventArgs"/> class.
        /// </summary>
        /// <param name="dataObject">The dragged data.</param>
        public DataObjectEventArgs(IDataObject dataObject)
        {
            DataObject = dataObject;
        }

        #endregion

        #region Properties

        public IDataObject DataObject { get; private set; }

        public bool Cancelled { get; set; }

        #endregion
    }
}

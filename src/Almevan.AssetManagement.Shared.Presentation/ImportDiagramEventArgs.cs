using System;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// Sent when the part of an imported diagram to add to the current diagram has been chosen.
    /// </summary>
    public class ImportDiagramEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportDiagramEventArgs"/> class.
        /// </summary>
        /// <param name="data">The selected part of the imported diagram.</param>
        public ImportDiagramEventArgs(TableViewModel data)
        {
            ImportDiagramSelection = data;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The selected part of the imported diagram.
        /// </summary>
        public TableViewModel ImportDiagramSelection { get; private set; }

        #endregion
    }
}

using System;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// Sent when the connection to export a dataflow to has been chosen.
    /// </summary>
    public class ExportInterfaceSelectorEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportInterfaceSelectorEventArgs"/> class.
        /// </summary>
        /// <param name="data">The choices made in the export selector.</param>
        public ExportInterfaceSelectorEventArgs(ExportInterfaceSelectorModel data)
        {
            ExportInterfaceSelector = data;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The choices made in the export selector.
        /// </summary>
        public ExportInterfaceSelectorModel ExportInterfaceSelector { get; private set; }

        #endregion
    }
}

using System;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// Sent when the source of a diagram import (messages, Excel file or interface engine) has been chosen.
    /// </summary>
    public class ImportInterfaceEngineSelectorEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportInterfaceEngineSelectorEventArgs"/> class.
        /// </summary>
        /// <param name="data">The choices made in the import selector.</param>
        public ImportInterfaceEngineSelectorEventArgs(ImportInterfaceEngineSelectorModel data)
        {
            ImportInterfaceEngineSelector = data;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The choices made in the import selector.
        /// </summary>
        public ImportInterfaceEngineSelectorModel ImportInterfaceEngineSelector { get; private set; }

        #endregion
    }
}

/*
 * Carries the status of a schema export and an optional message to the handlers of STCUtil's
 * export events. SchemaSelectorPresenter shows Message when Status is not Succeeded.
 */
using System;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    /// <summary>
    /// Outcome of an eGate schema export (stcregutil run by STCUtil).
    /// </summary>
    public class ExportSchemaEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Passes String.Empty, so this form never leaves Message null.
        /// </summary>
        public ExportSchemaEventArgs(ExportSchemaStatus status)
            : this(status, String.Empty)
        {
        }

        public ExportSchemaEventArgs(ExportSchemaStatus status, String message)
        {
            Status = status;
            Message = message;
        }

        #endregion

        #region Properties

        public ExportSchemaStatus Status { get; private set; }

        public String Message { get; private set; }

        #endregion
    }
}

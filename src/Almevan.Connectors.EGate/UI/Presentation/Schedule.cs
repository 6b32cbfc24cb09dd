using System;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    /// <summary>
    /// A schedule entry of the eGate registry export (kept as the text the export holds).
    /// </summary>
    public class Schedule
    {
        #region Constructors

        public Schedule()
        {
            Value = String.Empty;
        }

        public Schedule(String value)
        {
            Value = value ?? String.Empty;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the schedule as written in the schema export.
        /// </summary>
        public String Value { get; set; }

        #endregion

        #region Methods

        public override String ToString()
        {
            return Value;
        }

        #endregion
    }
}

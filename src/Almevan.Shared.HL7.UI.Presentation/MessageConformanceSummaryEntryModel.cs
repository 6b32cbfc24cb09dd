/*
 * Holds one row of a conformance summary: the grouping values as text, plus the validation errors
 * the row stands for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class MessageConformanceSummaryEntryModel
    {
        #region Rows
        public string MessageCode { get; set; }

        public string TriggerEvent { get; set; }

        public string Segment { get; set; }

        public string Position { get; set; }

        public string ErrorType { get; set; }

        public string ErrorSummary { get; set; }

        public string ErrorFrequency { get; set; }
        
        /// <summary>
        /// Counts Errors afresh on each read by enumerating the sequence, and gives 0 when Errors
        /// is null.
        /// </summary>
        public int ErrorCount
        {
            get
            {
                var errors = Errors;
                return errors != null ? errors.Count() : 0;
            }
        }
        public IEnumerable<HL7MessageValidationError> Errors { get; set; }
        #endregion
    }
}

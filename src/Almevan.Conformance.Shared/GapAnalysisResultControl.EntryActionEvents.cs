/*
 * Raises the control's segment, field and table "actions needed" events, each handing the caller's
 * GapAnalysisResultActionsNeededEventArgs to subscribers with this control as sender. The raisers
 * are protected, so only this class and derived classes can trigger them.
 */
using Almevan.Conformance.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace Almevan.Conformance.Shared
{
    public partial class GapAnalysisResultControl : BaseControl, IGapAnalysisResultControlView
    {
        /// <summary>
        /// Has no initializer, so it stays null until assigned.
        /// </summary>
        private List<RadPanel> Panels { get; set; }

        #region Events

        protected void OnSegmentEntry_Actions_Needed(GapAnalysisResultActionsNeededEventArgs e)
        {
            // Skips the call when nothing is subscribed, since invoking a null delegate would
            // throw NullReferenceException.
            if (SegmentEntry_Actions_Needed != null)
            {
                SegmentEntry_Actions_Needed(this, e);
            }
        }

        /// <summary>
        /// Same guarded pattern, for field entries.
        /// </summary>
        protected void OnFieldEntry_Actions_Needed(GapAnalysisResultActionsNeededEventArgs e)
        {
            if (FieldEntry_Actions_Needed != null)
            {
                FieldEntry_Actions_Needed(this, e);
            }
        }

        /// <summary>
        /// Same guarded pattern, for table entries.
        /// </summary>
        protected void OnTableEntry_Actions_Needed(GapAnalysisResultActionsNeededEventArgs e)
        {
            if (TableEntry_Actions_Needed != null)
            {
                TableEntry_Actions_Needed(this, e);
            }
        }

        #endregion
    }
}

/*
 * A plain holder of four sets of column names, one per grid (trigger events, segments, fields,
 * tables), filled by the constructor and replaceable later through the setters.
 */
using System.Collections.Generic;

namespace Almevan.Report.GapAnalysis
{
    /// <summary>
    /// The columns shown in each grid of the gap analysis result, which the report writes.
    /// </summary>
    public class ReportColumnSelection
    {
        #region Constructor
        /// <summary>
        /// Keeps the given sets by reference without copying or checking them, so a null argument
        /// leaves that grid's set null and later edits to a passed set show here.
        /// </summary>
        public ReportColumnSelection(HashSet<string> triggerEventColumns, HashSet<string> segmentColumns, HashSet<string> fieldColumns, HashSet<string> tableColumns)
        {
            TriggerEventColumns = triggerEventColumns;
            SegmentColumns = segmentColumns;
            FieldColumns = fieldColumns;
            TableColumns = tableColumns;
        }
        #endregion

        #region Properties
        public HashSet<string> TriggerEventColumns { get; set; }

        public HashSet<string> SegmentColumns { get; set; }

        public HashSet<string> FieldColumns { get; set; }

        public HashSet<string> TableColumns { get; set; }
        #endregion
    }
}

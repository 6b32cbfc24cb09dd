using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// The report fields (XPaths whose values are reported) shown by the report field control.
    /// </summary>
    public class ReportFieldModel
    {
        #region Events

        /// <summary>
        /// Raised when a report field is added, removed or edited.
        /// </summary>
        public event EventHandler<EventArgs> Entries_Changed;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportFieldModel"/> class.
        /// </summary>
        public ReportFieldModel(IEnumerable<ReportField> reportFields)
        {
            Entries = new BindingList<ReportField>((reportFields ?? Enumerable.Empty<ReportField>()).ToList());
            Entries.ListChanged += (sender, e) => Entries_Changed?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The report fields, one row each.
        /// </summary>
        public BindingList<ReportField> Entries { get; private set; }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Model of the data filter panel of the message editor: the filter rows, and the specification and segments they refer to.
    /// </summary>
    public class DataFilterModel
    {
        #region Events

        /// <summary>
        /// Occurs when a row is added, removed or changed.
        /// </summary>
        public event EventHandler<ListChangedEventArgs> Entries_Changed;

        #endregion

        #region Constructors

        public DataFilterModel()
        {
            Entries = new BindingList<LogDataFilterEntryModel>();
            Entries.ListChanged += Entries_ListChanged;
        }

        #endregion

        #region Properties

        public BindingList<LogDataFilterEntryModel> Entries { get; private set; }

        public SpecificationDefinition SpecificationDefinition { get; set; }

        public HashSet<string> SegmentNames { get; set; }

        #endregion

        #region Methods

        private void Entries_ListChanged(object sender, ListChangedEventArgs e)
        {
            Entries_Changed?.Invoke(this, e);
        }

        #endregion
    }
}

/*
 * A cancelable request raised when a filter criterion needs its set of allowed values. The handler
 * reads CurrentFilter, then fills DataDomain and names the DisplayMember and ValueMember
 * properties of its items, or sets the inherited Cancel.
 */
using System.Collections;
using System.Collections.Generic;

namespace Almevan.Conformance.Shared.Presentation
{
    public class FilterCriteriaDataDomainNeededEventArgs : System.ComponentModel.CancelEventArgs
    {
        public FilterCriteriaDataDomainNeededEventArgs(global::Almevan.Shared.FilterBase currentFilter)
        {
            CurrentFilter = currentFilter;
        }

        public global::Almevan.Shared.FilterBase CurrentFilter { get; private set; }

        public IEnumerable DataDomain { get; set; }

        public string DisplayMember { get; set; }

        public string ValueMember { get; set; }
    }
}

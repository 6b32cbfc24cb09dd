/*
 * Reports a change to specification filter elements. It holds a list of simple filters and one
 * Selected flag shared by the whole list, so a single event covers several filters.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Conformance.Shared.Presentation
{
    public class SpecificationFilterElementChangedEventArgs : EventArgs
    {
        public SpecificationFilterElementChangedEventArgs() { }

        public SpecificationFilterElementChangedEventArgs(List<global::Almevan.Shared.HL7.Comparison.SimpleFilter> filters, bool selected)
        {
            Filters = filters;
            Selected = selected;
        }

        public List<global::Almevan.Shared.HL7.Comparison.SimpleFilter> Filters { get; set; }

        public bool Selected { get; set; }
    }
}

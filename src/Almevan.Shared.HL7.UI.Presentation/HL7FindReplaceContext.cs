/*
 * Extends the shared find/replace context with HL7 search state: optional segment, field,
 * component and sub-component filters, the list of matches found and the currently selected match.
 */
using System.Collections.Generic;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class HL7FindReplaceContext : FindReplaceContext
    {
        public HL7FindReplaceContext()
        {
        }

        public HL7FindReplaceContext(string findWhat, bool caseSensitive, bool searchUp, bool useRegex)
            : base(findWhat, caseSensitive, searchUp, useRegex)
        {
        }

        /// <summary>
        /// Only this constructor turns UseFilters on; the others leave it false, with the filter
        /// properties at their defaults.
        /// </summary>
        public HL7FindReplaceContext(string segment, int field, int component, int subComponent, string findWhat, bool caseSensitive, bool searchUp, bool useRegex)
            : base(findWhat, caseSensitive, searchUp, useRegex)
        {
            UseFilters = true;
            Segment = segment;
            Field = field;
            Component = component;
            SubComponent = subComponent;
        }

        public bool UseFilters { get; set; }

        public List<HL7FindMatch> HL7FindIndexes { get; set; }

        public HL7FindMatch SelectedHL7Find { get; set; }

        public string Segment { get; set; }

        public int Field { get; set; }

        public int Component { get; set; }

        public int SubComponent { get; set; }

        /// <summary>
        /// Clears the HL7 match selection as well as the base selection, but keeps HL7FindIndexes.
        /// </summary>
        public override void ResetSelectedFind()
        {
            base.ResetSelectedFind();

            SelectedHL7Find = null;
        }
    }
}

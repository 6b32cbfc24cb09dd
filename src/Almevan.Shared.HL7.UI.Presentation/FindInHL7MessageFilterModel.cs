using System;
using System.Collections.Generic;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// What the find dialog of the message list may be restricted to: the element selected in the list, and the
    /// segments of the specification and of the displayed messages.
    /// </summary>
    public class FindInHL7MessageFilterModel
    {
        public FindInHL7MessageFilterModel(MessageSelectionArgs messageSelection, SpecificationDefinition specificationDefinition, HashSet<string> segmentNames)
        {
            MessageSelection = messageSelection;
            SpecificationDefinition = specificationDefinition;
            SegmentNames = segmentNames ?? new HashSet<string>();
        }

        /// <summary>
        /// Gets the element selected in the message list, proposed as filter.
        /// </summary>
        public MessageSelectionArgs MessageSelection { get; private set; }

        public SpecificationDefinition SpecificationDefinition { get; private set; }

        /// <summary>
        /// Gets the segments of the displayed messages.
        /// </summary>
        public HashSet<string> SegmentNames { get; private set; }
    }
}

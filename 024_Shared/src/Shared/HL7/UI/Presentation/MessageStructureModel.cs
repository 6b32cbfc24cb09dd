using System;
using System.Collections.Generic;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Model of the message structure tree: the messages, their specification and what the tree hides.
    /// </summary>
    public class MessageStructureModel
    {
        public List<Message.Message> Messages { get; set; }

        public LibraryDocument SpecificationDocument { get; set; }

        public SpecificationDefinition SpecificationDefinition { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the elements missing from the messages are hidden.
        /// </summary>
        public bool HideMissingElements { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the values of the elements are hidden.
        /// </summary>
        public bool HideContent { get; set; }

        /// <summary>
        /// Gets or sets the usages whose elements are hidden.
        /// </summary>
        public HashSet<UsageType> UsageTypeToHide { get; set; }
    }
}

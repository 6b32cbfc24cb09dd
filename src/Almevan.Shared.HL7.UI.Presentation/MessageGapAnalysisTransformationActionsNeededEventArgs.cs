using System;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Actions needed on a node of one of the message trees of the message gap analysis transformation.
    /// </summary>
    public class MessageGapAnalysisTransformationActionsNeededEventArgs : NodeSelectionActionsNeededEventArgs
    {
        public MessageGapAnalysisTransformationActionsNeededEventArgs(BaseNode baseNode, MessageComparisonSide messageComparisonSide)
            : base(baseNode)
        {
            MessageComparisonSide = messageComparisonSide;
        }

        /// <summary>
        /// Gets the tree the node is in.
        /// </summary>
        public MessageComparisonSide MessageComparisonSide { get; private set; }
    }
}

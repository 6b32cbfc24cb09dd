/*
 * Formats a comparison result's message identifier through a localized resource template and
 * appends the text to a caller-supplied list of unmatched entries.
 */
using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.Util;
using System.Collections.Generic;

namespace Almevan.Report.MessageComparison
{
    /// <summary>
    /// Utility class for Message Comparison Report
    /// </summary>
    public class MessageComparisonReportUtil
    {
        public static void AddUnmatchedMessagesEntry(MessageComparisonResult messageComparisonResult, List<string> unmatchedMessageIdentifiers)
        {
            // A null MessageIdentifier makes the ?. call yield null, which string.Format renders
            // as empty text.
            var messageIdentifierEntry = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageComparisonReportResultsIdentificationFields"),
                                                       messageComparisonResult.MessageIdentifier?.GetMessageID());

            // The caller's list is changed in place rather than returned.
            unmatchedMessageIdentifiers.Add(messageIdentifierEntry);
        }
    }
}

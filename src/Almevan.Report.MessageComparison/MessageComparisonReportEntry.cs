/*
 * Pairs a list of HL7 message differences with the message it belongs to, located either by
 * numeric index or by group identifier.
 */
using System.Collections.Generic;

using Almevan.Shared.HL7;

namespace Almevan.Report.MessageComparison
{
	public class MessageComparisonReportEntry
	{
		/// <summary>
		/// Only Index is set here, so MessageIdentifier stays null.
		/// </summary>
		public MessageComparisonReportEntry(int index, List<HL7MessageDifference> differences)
		{
			Index = index;
			Differences = differences;
		}

		/// <summary>
		/// Only MessageIdentifier is set here, so Index stays 0.
		/// </summary>
		public MessageComparisonReportEntry(MessageGroupIdentifier messageIdentifier, List<HL7MessageDifference> differences)
		{
			MessageIdentifier = messageIdentifier;
			Differences = differences;
		}

		public int Index { get; set; }

		public MessageGroupIdentifier MessageIdentifier { get; set; }

		public List<HL7MessageDifference> Differences { get; set; }
	}
}

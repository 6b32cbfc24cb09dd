/*
 * Passes two message lists, a comparison configuration and two callbacks unchanged to the static
 * HL7MessageComparator, through either its by-fields or its by-position comparison.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.HL7.Message;
namespace Almevan.Shared.HL7.Adapters
{
	/// <summary>
	/// Adapter for Almevan.Shared.HL7.Comparison.HL7MessageComparator, extracted to interface to facilitate unit testing
	/// </summary>
	public class HL7MessageComparatorAdapter : IHL7MessageComparatorAdapter
	{
		/// <summary>
		/// The progress callback receives MessageComparisonResult values and the limit callback
		/// receives LimitReachedArguments; when and how often they are raised is decided inside
		/// HL7MessageComparator.
		/// </summary>
		public void CompareMessagesListsByFields(List<IMessage> messages1, List<IMessage> messages2, MessageComparisonConfiguration configuration, Action<MessageComparisonResult> progressAction, Action<LimitReachedArguments> limitReachedAction)
		{
			HL7MessageComparator.CompareMessagesListsByFields(messages1, messages2, configuration, progressAction, limitReachedAction);
		}

		public void CompareMessagesListsByPosition(List<IMessage> messages1, List<IMessage> messages2, MessageComparisonConfiguration configuration, Action<MessageComparisonResult> progressAction, Action<LimitReachedArguments> limitReachedAction)
		{
			HL7MessageComparator.CompareMessagesListsByPosition(messages1, messages2, configuration, progressAction, limitReachedAction);
		}
	}
}

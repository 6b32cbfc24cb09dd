using System;
using System.Collections.Generic;
using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.HL7.Message;

namespace Almevan.Shared.HL7.Adapters
{
    /// <summary>
    /// The HL7 message comparator adapter interface.
    /// </summary>
    public interface IHL7MessageComparatorAdapter
    {
        /// <summary>
        /// Compares the messages lists by order.
        /// </summary>
        /// <param name="messages1">
        /// The first message list.
        /// </param>
        /// <param name="messages2">
        /// The second message list.
        /// </param>
        /// <param name="configuration">
        /// The message comparison configuration.
        /// </param>
        /// <param name="progressAction">
        /// The progress action.
        /// </param>
        /// <param name="limitReachedAction">
        /// The limit reached action.
        /// </param>
        void CompareMessagesListsByPosition(List<IMessage> messages1, List<IMessage> messages2, MessageComparisonConfiguration configuration, Action<MessageComparisonResult> progressAction, Action<LimitReachedArguments> limitReachedAction);
        /// <summary>
        /// Compares the messages lists by fields.
        /// </summary>
        /// <param name="messages1">
        /// The first message list.
        /// </param>
        /// <param name="messages2">
        /// The second message list.
        /// </param>
        /// <param name="configuration">
        /// The message comparison configuration.
        /// </param>
        /// <param name="progressAction">
        /// The progress action.
        /// </param>
        /// <param name="limitReachedAction">
        /// The limit reached action.
        /// </param>
        void CompareMessagesListsByFields(List<IMessage> messages1, List<IMessage> messages2, MessageComparisonConfiguration configuration, Action<MessageComparisonResult> progressAction, Action<LimitReachedArguments> limitReachedAction);
    }
}

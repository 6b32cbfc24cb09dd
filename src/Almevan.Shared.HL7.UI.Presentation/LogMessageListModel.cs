using System;
using System.Collections.Generic;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Model of the message list: the messages (or message pointers) to display, their specification and
    /// the elements to highlight in each message.
    /// </summary>
    public class LogMessageListModel
    {
        #region Constructors

        /// <summary>
        /// Creates the model of a list of messages.
        /// </summary>
        /// <param name="specificationDocument">Library document of the specification.</param>
        /// <param name="specificationDefinition">Specification of the messages.</param>
        /// <param name="messages">Messages to display.</param>
        /// <param name="segmentNames">Names of the segments of the messages.</param>
        /// <param name="highlightedElements">Elements to highlight, one list per message.</param>
        /// <param name="partTypesToDisplay">Types of text parts shown in their style.</param>
        /// <param name="canVerifyDocumentTableValue">True if table values can be checked against the document.</param>
        /// <param name="isEmptySource">True if the source gave nothing (data access error).</param>
        public LogMessageListModel(LibraryDocument specificationDocument, SpecificationDefinition specificationDefinition, List<Message.Message> messages,
            HashSet<string> segmentNames, List<List<object>> highlightedElements, List<StringPartType> partTypesToDisplay, bool canVerifyDocumentTableValue, bool isEmptySource)
        {
            SpecificationDocument = specificationDocument;
            SpecificationDefinition = specificationDefinition;
            Messages = messages;
            SegmentNames = segmentNames;
            HighlightedElements = highlightedElements;
            PartTypesToDisplay = partTypesToDisplay;
            CanVerifyDocumentTableValue = canVerifyDocumentTableValue;
            IsEmptySource = isEmptySource;
        }

        /// <summary>
        /// Creates the model of a list of message pointers (low memory usage mode).
        /// </summary>
        /// <param name="specificationDocument">Library document of the specification.</param>
        /// <param name="specificationDefinition">Specification of the messages.</param>
        /// <param name="messagePointers">Message pointers to display.</param>
        /// <param name="segmentNames">Names of the segments of the messages.</param>
        /// <param name="highlightedElements">Elements to highlight, one list per message.</param>
        /// <param name="partTypesToDisplay">Types of text parts shown in their style.</param>
        /// <param name="isEmptySource">True if the source gave nothing (data access error).</param>
        public LogMessageListModel(LibraryDocument specificationDocument, SpecificationDefinition specificationDefinition, List<MessagePointer> messagePointers,
            HashSet<string> segmentNames, List<List<object>> highlightedElements, List<StringPartType> partTypesToDisplay, bool isEmptySource)
        {
            SpecificationDocument = specificationDocument;
            SpecificationDefinition = specificationDefinition;
            MessagePointers = messagePointers;
            SegmentNames = segmentNames;
            HighlightedElements = highlightedElements;
            PartTypesToDisplay = partTypesToDisplay;
            IsEmptySource = isEmptySource;
        }

        #endregion

        #region Properties

        public LibraryDocument SpecificationDocument { get; set; }

        public SpecificationDefinition SpecificationDefinition { get; set; }

        public List<Message.Message> Messages { get; set; }

        public List<MessagePointer> MessagePointers { get; set; }

        public HashSet<string> SegmentNames { get; set; }

        public List<List<object>> HighlightedElements { get; set; }

        public List<StringPartType> PartTypesToDisplay { get; set; }

        public bool CanVerifyDocumentTableValue { get; set; }

        public bool IsEmptySource { get; set; }

        /// <summary>
        /// Gets the number of messages of the list.
        /// </summary>
        public int MessageCount
        {
            get { return Messages != null ? Messages.Count : MessagePointers != null ? MessagePointers.Count : 0; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the message at an index of the list, read from its file in low memory usage mode.
        /// </summary>
        /// <param name="index">Index in the list.</param>
        /// <returns>Message.</returns>
        public Message.Message GetMessage(int index)
        {
            if (Messages != null)
            {
                return Messages[index];
            }
            return MessagePointers[index].GetMessageObject();
        }

        /// <summary>
        /// Gets the elements to highlight in the message at an index of the list.
        /// </summary>
        /// <param name="index">Index in the list.</param>
        /// <returns>Elements to highlight, or null.</returns>
        public List<object> GetHighlightedElements(int index)
        {
            return HighlightedElements != null && index < HighlightedElements.Count ? HighlightedElements[index] : null;
        }

        #endregion
    }
}

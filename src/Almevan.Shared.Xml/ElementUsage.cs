/*
 * Counts how often an element occurs and keeps the message elements that make up those
 * occurrences; the one-element constructor starts the count at 1 to match its single entry.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Shared.Xml
{
    public class ElementUsage
    {
        private List<MessageElement> _messageElements;

        public ElementUsage()
        {
        }

        public ElementUsage(MessageElement messageElement)
        {
            Occurrence = 1;
            MessageElements.Add(messageElement);
        }

        public Int32 Occurrence { get; set; }

        public List<MessageElement> MessageElements
        {
            get { return _messageElements ?? (_messageElements = new List<MessageElement>()); }
        }
    }
}

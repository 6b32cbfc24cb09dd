/*
 * Tallies how branches of a choice are used by message elements. ChoiceElementUsage records one
 * choice branch, how often it occurred and the message elements that matched it, while ChoiceUsage
 * holds a list of those records. Both lists are created on first read and cannot be replaced from
 * outside.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Shared.Xml
{
    public class ChoiceElementUsage
    {
        private List<MessageElement> _messageElements;

        public ChoiceElementUsage()
        {
        }

        /// <summary>
        /// Starts the count at 1 because the record is created together with its first matching
        /// element.
        /// </summary>
        public ChoiceElementUsage(ElementChild choice, MessageElement messageElement)
        {
            Choice = choice;
            Occurrence = 1;
            MessageElements.Add(messageElement);
        }

        public ElementChild Choice { get; set; }

        public Int32 Occurrence { get; set; }

        public List<MessageElement> MessageElements
        {
            get { return _messageElements ?? (_messageElements = new List<MessageElement>()); }
        }
    }

    public class ChoiceUsage
    {
        private List<ChoiceElementUsage> _choiceElements;

        public ChoiceUsage()
        {
        }

        /// <summary>
        /// Seeds the list with a single record for the given branch and element.
        /// </summary>
        public ChoiceUsage(ElementChild choice, MessageElement messageElement)
        {
            ChoiceElements.Add(new ChoiceElementUsage(choice, messageElement));
        }

        public List<ChoiceElementUsage> ChoiceElements
        {
            get { return _choiceElements ?? (_choiceElements = new List<ChoiceElementUsage>()); }
        }
    }
}

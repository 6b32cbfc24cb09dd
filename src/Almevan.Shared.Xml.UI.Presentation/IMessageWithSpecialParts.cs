using Almevan.Shared.Xml.UI.Presentation.Entity;
using Almevan.Shared;
using System.Collections.Generic;

namespace Almevan.Shared.Xml.UI.Presentation
{
    public class IMessageWithSpecialParts
    {
        private Dictionary<string, MessageSpecialPart> _specialParts;

        public IMessageWithSpecialParts(IMessage iMessage)
        {
            IMessage = iMessage;
        }

        public IMessageWithSpecialParts(IMessage iMessage, List<DeIdentifiedMessageElement> deIdentifiedMessageElements, StringPartType stringPartType)
        {
            IMessage = iMessage;
            AddSpecialParts(deIdentifiedMessageElements, stringPartType);
        }

        public IMessageWithSpecialParts(IMessage iMessage, List<FilteredMessageElement> filteredMessageElements, StringPartType stringPartType)
        {
            IMessage = iMessage;
            AddSpecialParts(filteredMessageElements, stringPartType);
        }

        public IMessage IMessage { get; private set; }

        /// <summary>
        /// Dictionary of Special Parts for the Message's de-identified Message Elements. <br />
        /// Key: XPath against the Message <br />
        /// Value: <see cref="MessageSpecialPart"/> representing the de-identified Message Element at the Key XPath.<br />
        /// </summary>
        public Dictionary<string, MessageSpecialPart> SpecialParts
        {
            get
            {
                if (_specialParts == null)
                {
                    _specialParts = new Dictionary<string, MessageSpecialPart>();
                }
                return _specialParts;
            }
        }

        /// <summary>
        /// Indicates if the Message has Special Parts or not.
        /// </summary>
        public bool ContainsSpecialParts => _specialParts != null && _specialParts.Count > 0;

        /// <summary>
        /// Sets the SpecialPart for each De-Identified Message Element into specialParts field.
        /// </summary>
        public void AddSpecialParts(List<DeIdentifiedMessageElement> deIdentifiedMessageElements, StringPartType stringPartType)
        {
            if (deIdentifiedMessageElements == null)
            {
                return;
            }
            foreach (var deIdentifiedMessageElement in deIdentifiedMessageElements)
            {
                if (string.IsNullOrEmpty(deIdentifiedMessageElement.XPath))
                {
                    continue;
                }
                SpecialParts[deIdentifiedMessageElement.XPath] = new MessageSpecialPart(stringPartType, deIdentifiedMessageElement.DeIdentificationField);

            }
        }

        /// <summary>
        /// Sets the Special Part for each FilteredMessageElement into specialParts field.
        /// </summary>
        public void AddSpecialParts(List<FilteredMessageElement> filteredMessageElements, StringPartType stringPartType)
        {
            if (filteredMessageElements == null)
            {
                return;
            }
            foreach (var filteredMessageElement in filteredMessageElements)
            {
                if (string.IsNullOrEmpty(filteredMessageElement.XPath))
                {
                    continue;
                }
                SpecialParts[filteredMessageElement.XPath] = new MessageSpecialPart(stringPartType);
            }
        }

        /// <summary>
        /// Gets the <see cref="MessageSpecialPart"/> stored in <see cref="SpecialParts"/> that has the same XPath as the
        /// given XPath. If there is no MessageSpecialPart for the given XPath, returns a new <see cref="MessageSpecialPart"/>.
        /// </summary>
        public MessageSpecialPart GetSpecialPartForXPath(string specialPartXPath)
        {
            return ContainsSpecialParts && SpecialParts.ContainsKey(specialPartXPath)
                       ? SpecialParts[specialPartXPath]
                       : new MessageSpecialPart();
        }

        public Message GetMessageObject()
        {
            return IMessage?.GetMessageObject();
        }
    }
}

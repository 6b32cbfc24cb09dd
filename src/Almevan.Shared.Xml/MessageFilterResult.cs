using System.Collections.Generic;

namespace Almevan.Shared.Xml
{
    /// <summary>
    /// This class represents the result of applying a list of filters to a message.
    /// </summary>
    public class MessageFilterResult
    {
        private List<FilteredMessageElement> _elements;

        public MessageFilterResult()
        {
            
        }

        /// <summary>
        /// Constructor that initializes the <seealso cref="Message"/> property.
        /// </summary>
        /// <param name="message"></param>
        public MessageFilterResult(IMessage message)
        {
            this.Message = message;
        }

        /// <summary>
        /// Constructor that initializes the <seealso cref="Message"/> and the <seealso cref="Elements"/> property.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="elements"></param>
        public MessageFilterResult(IMessage message, List<FilteredMessageElement> elements) : this(message)
        {
            this.Elements = elements;
        }
    
        /// <summary>
        /// The message used for the applied filters
        /// </summary>
        public IMessage Message { get; set; }

        /// <summary>
        /// A list of message elements that result from the application of the filters on the message
        /// </summary>
        public List<FilteredMessageElement> Elements
        {
            get
            {
                if (_elements == null)
                {
                    _elements = new List<FilteredMessageElement>();
                }
                return _elements;
            }
            set { _elements = value; }
        }

        public bool ContainsElement => _elements != null && Elements.Count > 0;
    }
}

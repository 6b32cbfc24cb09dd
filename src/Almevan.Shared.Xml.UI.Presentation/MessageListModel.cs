using System.Collections.Generic;
using System.Linq;
using Almevan.Shared;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// The XML messages shown by the message list control, as a tree of elements and attributes.
    /// </summary>
    public class MessageListModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageListModel"/> class.
        /// </summary>
        public MessageListModel(List<IMessage> displayedMessages, List<IMessageWithSpecialParts> messagesWithSpecialParts)
        {
            DisplayedMessages = displayedMessages ?? new List<IMessage>();
            MessagesWithSpecialParts = messagesWithSpecialParts;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The messages of the list.
        /// </summary>
        public List<IMessage> DisplayedMessages { get; private set; }

        /// <summary>
        /// The messages with their highlighted parts (de-identified or filtered elements), or null.
        /// </summary>
        public List<IMessageWithSpecialParts> MessagesWithSpecialParts { get; private set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns one root node per message; the element nodes are added when a node is expanded.
        /// </summary>
        public List<BaseNode> GetMessagesRepresentation()
        {
            List<BaseNode> nodes = new List<BaseNode>();
            IEnumerable<IMessage> messages = MessagesWithSpecialParts != null
                ? MessagesWithSpecialParts.Select(entry => entry.IMessage)
                : DisplayedMessages;
            int index = 0;

            foreach (IMessage message in messages.Where(entry => entry != null))
            {
                Message messageObject = message.GetMessageObject();
                index++;
                BaseNode node = new BaseNode { Text = messageObject != null ? string.Format("{0} - {1}", index, messageObject.Name) : index.ToString(), Tag = message };
                ProcessSubNodes(node);
                nodes.Add(node);
            }

            return nodes;
        }

        /// <summary>
        /// Adds the child nodes (attributes and elements) of a node, once.
        /// </summary>
        public void ProcessSubNodes(BaseNode node)
        {
            if (node == null || node.ContainsNode)
            {
                return;
            }

            MessageElement element = node.Tag is IMessage ? ((IMessage)node.Tag).GetMessageObject() : node.Tag as MessageElement;

            if (element == null)
            {
                return;
            }

            foreach (MessageAttribute attribute in element.Attributes)
            {
                node.AddChild(new BaseNode { Text = "@" + attribute.Name + " = " + attribute.Value, Tag = attribute });
            }

            foreach (MessageElement child in element.Elements)
            {
                node.AddChild(new BaseNode { Text = string.IsNullOrEmpty(child.Value) ? child.Name : child.Name + " = " + child.Value, Tag = child });
            }
        }

        #endregion
    }
}

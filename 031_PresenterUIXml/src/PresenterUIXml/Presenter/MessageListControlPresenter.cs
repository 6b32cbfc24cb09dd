using System;
using System.Resources;
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Presenter of the XML message list control: the messages as trees of elements, with their de-identified or filtered parts highlighted.
    /// </summary>
    public class MessageListControlPresenter : PresenterBase
    {
        #region Members

        private IMessageListControlView _view;
        private ResourceManager _resourceManager;

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view of the presenter.
        /// </summary>
        public void RegisterView(IMessageListControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.LoadMessage_Clicked += View_LoadMessage_Clicked;
                    _view.Messages_DragDrop += View_Messages_DragDrop;
                    _view.Actions_Needed += View_Actions_Needed;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Unregisters the view of the presenter.
        /// </summary>
        public void UnregisterView()
        {
            if (_view != null)
            {
                _view.LoadMessage_Clicked -= View_LoadMessage_Clicked;
                _view.Messages_DragDrop -= View_Messages_DragDrop;
                _view.Actions_Needed -= View_Actions_Needed;
            }

            _view = null;
        }

        /// <summary>
        /// Raised when the user asks to load messages.
        /// </summary>
        public event EventHandler<EventArgs> LoadMessage_Clicked;

        /// <summary>
        /// Raised when files are dropped on the list.
        /// </summary>
        public event EventHandler<LibraryDragDropEventArgs> Messages_DragDrop;

        /// <summary>
        /// Shows messages, with their highlighted parts when given.
        /// </summary>
        public void DisplayData(List<IMessage> messages, List<IMessageWithSpecialParts> messagesWithSpecialParts)
        {
            _view.MessageList = new MessageListModel(messages, messagesWithSpecialParts);
            _view.RefreshDisplayedMessages();
        }

        /// <summary>
        /// Raised when the list needs the actions of its context menu.
        /// </summary>
        public event EventHandler<MessageListActionsNeededEventArgs> Actions_Needed;

        /// <summary>
        /// Shows one message.
        /// </summary>
        public void DisplayData(IMessage message)
        {
            DisplayData(new List<IMessage> { message }, null);
        }

        /// <summary>
        /// Shows messages with their highlighted parts.
        /// </summary>
        public void DisplayData(List<IMessageWithSpecialParts> messagesWithSpecialParts)
        {
            DisplayData(messagesWithSpecialParts.Select(entry => entry.IMessage).ToList(), messagesWithSpecialParts);
        }

        /// <summary>
        /// Returns the identifiers of the expanded nodes.
        /// </summary>
        public Dictionary<string, List<string>> GetExpandedNodes()
        {
            return _view.GetExpandedNodes();
        }

        /// <summary>
        /// Expands the nodes of the given identifiers.
        /// </summary>
        public void ExpandNodes(Dictionary<string, List<string>> nodeToExpandDictionary)
        {
            _view.ExpandNodes(nodeToExpandDictionary);
        }

        /// <summary>
        /// Returns the message elements of the selected nodes.
        /// </summary>
        public List<MessageElement> GetSelectedMessageElements()
        {
            return _view.SelectedNodes.Select(node => node.Tag as MessageElement).Where(element => element != null).ToList();
        }

        /// <summary>
        /// Selects the nodes of the given message elements (matched by XPath) among the loaded nodes.
        /// </summary>
        public void SelectMessageElements(List<MessageElement> messageElements)
        {
            if (messageElements != null)
            {
                HashSet<string> xPaths = new HashSet<string>(messageElements.Select(element => element.XPath));
                foreach (BaseNode node in GetLoadedNodes(_view.RootNodes).Where(node => node.Tag is MessageElement && xPaths.Contains(((MessageElement)node.Tag).XPath)))
                {
                    node.Select();
                }
            }
        }

        /// <summary>
        /// Selects the node of an XPath, after expanding the path to it in every message when asked.
        /// </summary>
        public void SelectNodeFromXPath(string xPath, bool expandNode, bool selectNode)
        {
            if (expandNode)
            {
                Dictionary<string, List<string>> nodeToExpandDictionary = new Dictionary<string, List<string>>();
                for (int index = 0; index < _view.RootNodes.Count; index++)
                {
                    Message message = _view.RootNodes[index].Tag as Message;
                    string messageKey = message != null && message.MessagePointer != null && message.MessagePointer.OpenSourceEntry != null
                        ? message.MessagePointer.OpenSourceEntry.DisplayFullName
                        : index.ToString();
                    nodeToExpandDictionary[messageKey] = new List<string> { xPath };
                }
                _view.ExpandNodes(nodeToExpandDictionary);
            }

            if (selectNode)
            {
                BaseNode node = GetLoadedNodes(_view.RootNodes).FirstOrDefault(entry => entry.Tag is MessageElement && ((MessageElement)entry.Tag).XPath == xPath);
                if (node != null)
                {
                    node.Select();
                }
            }
        }

        /// <summary>
        /// Returns the messages shown.
        /// </summary>
        public List<IMessage> GetDisplayedMessages()
        {
            return _view.MessageList != null ? _view.MessageList.DisplayedMessages : new List<IMessage>();
        }

        /// <summary>
        /// Sets the profile the messages are shown with.
        /// </summary>
        public void UpdateSpecificationDefinition(SpecificationDefinitionXml specificationDefinition)
        {
            _view.SpecificationDefinition = specificationDefinition;
        }

        private void View_LoadMessage_Clicked(object sender, EventArgs e)
        {
            LoadMessage_Clicked?.Invoke(this, e);
        }

        private void View_Messages_DragDrop(object sender, LibraryDragDropEventArgs e)
        {
            Messages_DragDrop?.Invoke(this, e);
        }

        private static IEnumerable<BaseNode> GetLoadedNodes(IEnumerable<BaseNode> nodes)
        {
            foreach (BaseNode node in nodes ?? Enumerable.Empty<BaseNode>())
            {
                yield return node;
                foreach (BaseNode childNode in GetLoadedNodes(node.Nodes.OfType<BaseNode>()))
                {
                    yield return childNode;
                }
            }
        }

        private void View_Actions_Needed(object sender, MessageListActionsNeededEventArgs e)
        {
            Actions_Needed?.Invoke(this, e);
        }
        #endregion
    }
}

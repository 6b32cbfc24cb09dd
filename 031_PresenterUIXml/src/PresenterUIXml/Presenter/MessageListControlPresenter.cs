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

        private void View_Actions_Needed(object sender, MessageListActionsNeededEventArgs e)
        {
            Actions_Needed?.Invoke(this, e);
        }
        #endregion
    }
}

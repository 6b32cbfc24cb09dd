using System;
using System.Resources;
using System.Collections.Generic;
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
        #endregion
    }
}

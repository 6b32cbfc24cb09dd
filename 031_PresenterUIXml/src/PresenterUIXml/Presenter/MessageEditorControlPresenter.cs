using System;
using System.Resources;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Shared.Xml.Util;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Presenter of the XML message editor: messages, their validation against a profile and the selected element.
    /// </summary>
    public class MessageEditorControlPresenter : PresenterBase
    {
        #region Members

        private IMessageEditorControlView _view;
        private ResourceManager _resourceManager;
        private MessageListControlPresenter _messageListPresenter;
        private MessageValidationControlPresenter _messageValidationPresenter;

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view of the presenter.
        /// </summary>
        public void RegisterView(IMessageEditorControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.ParentForm_Closing += View_ParentForm_Closing;
                    _view.BrowseProfile_Clicked += View_BrowseProfile_Clicked;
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
                _view.ParentForm_Closing -= View_ParentForm_Closing;
                _view.BrowseProfile_Clicked -= View_BrowseProfile_Clicked;
            }

            _view = null;
        }

        /// <summary>
        /// Raised when the editor is closed, with the edited message.
        /// </summary>
        public event EventHandler<ObjectEventArgs> Closed;

        /// <summary>
        /// Shows a message, with the variables that can be inserted in its values.
        /// </summary>
        public void DisplayData(IMessage message, List<string> variables)
        {
            _view.Variables = variables;
            DisplayData(message != null ? new List<IMessage> { message } : new List<IMessage>(), _view.SpecificationDefinition);
        }

        /// <summary>
        /// Opens the message of a file, with the variables that can be inserted in its values.
        /// </summary>
        public void OpenFile(OpenSaveEntry openEntry, List<string> variables)
        {
            DisplayData(XmlMessageReader.ReadMessageFromPath(openEntry.LocalFullName), variables);
        }

        /// <summary>
        /// Returns the identifiers of the expanded nodes of the message list.
        /// </summary>
        public Dictionary<string, List<string>> GetExpandedNodes()
        {
            return _messageListPresenter != null ? _messageListPresenter.GetExpandedNodes() : null;
        }

        /// <summary>
        /// Expands the nodes of the given identifiers in the message list.
        /// </summary>
        public void ExpandNodes(Dictionary<string, List<string>> nodeToExpandDictionary)
        {
            if (_messageListPresenter != null)
            {
                _messageListPresenter.ExpandNodes(nodeToExpandDictionary);
            }
        }

        /// <summary>
        /// Selects the given message elements in the message list.
        /// </summary>
        public void SelectMessageElements(List<MessageElement> messageElements)
        {
            if (_messageListPresenter != null)
            {
                _messageListPresenter.SelectMessageElements(messageElements);
            }
        }

        /// <summary>
        /// Returns the selected message elements of the message list.
        /// </summary>
        public List<MessageElement> GetSelectedMessageElements()
        {
            return _messageListPresenter != null ? _messageListPresenter.GetSelectedMessageElements() : new List<MessageElement>();
        }

        /// <summary>
        /// Shows messages with the profile they are validated against.
        /// </summary>
        public void DisplayData(List<IMessage> messages, SpecificationDefinitionXml specificationDefinition)
        {
            _view.SpecificationDefinition = specificationDefinition;

            if (_messageListPresenter == null)
            {
                _messageListPresenter = _view.ShowMessageList();
                _messageValidationPresenter = _view.ShowMessageValidation();
            }

            _messageListPresenter.UpdateSpecificationDefinition(specificationDefinition);
            _messageListPresenter.DisplayData(messages, null);

            if (specificationDefinition != null)
            {
                _messageValidationPresenter.ValidateMessages(messages, specificationDefinition);
            }
        }

        private void View_BrowseProfile_Clicked(object sender, EventArgs e)
        {
            try
            {
                OpenDialogResult result = _view.ShowOpenDialog(ResourceUtil.GetResource(_resourceManager, "ttlMessageEditorControl_OpenProfile"), DocumentPackageType.XmlSpecification, OpenDialogType.Single);

                if (result != null && result.OpenEntry != null)
                {
                    SpecificationDefinitionXml specificationDefinition = SpecificationDefinitionUtil.LoadSpecificationDefinitionPackage(result.OpenEntry.LocalFullName);
                    _view.SpecificationName = result.OpenEntry.DisplayName;
                    DisplayData(_messageListPresenter != null ? _messageListPresenter.GetDisplayedMessages() : new List<IMessage>(), specificationDefinition);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_ParentForm_Closing(object sender, CancelEventArgs e)
        {
            IMessage message = _messageListPresenter != null ? _messageListPresenter.GetDisplayedMessages().FirstOrDefault() : null;
            Closed?.Invoke(this, new ObjectEventArgs(message));
        }
        #endregion
    }
}

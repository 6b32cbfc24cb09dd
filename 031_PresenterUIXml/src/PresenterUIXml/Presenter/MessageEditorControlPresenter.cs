using System;
using System.Resources;
using System.Collections.Generic;
using Almevan.Shared.UI.Presentation;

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
            _view = null;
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
        #endregion
    }
}

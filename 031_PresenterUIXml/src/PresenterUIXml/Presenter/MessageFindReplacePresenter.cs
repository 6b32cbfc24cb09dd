using System;
using System.Resources;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Presenter of the find and replace dialog of the XML message list.
    /// </summary>
    public class MessageFindReplacePresenter : PresenterBase
    {
        #region Members

        private IMessageFindReplaceView _view;
        private ResourceManager _resourceManager;

        private readonly MessageFindReplaceModel _data;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageFindReplacePresenter"/> class with the text to find and to replace.
        /// </summary>
        public MessageFindReplacePresenter(MessageFindReplaceModel data)
        {
            _data = data;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view of the presenter.
        /// </summary>
        public void RegisterView(IMessageFindReplaceView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.MessageFindReplaceModel = _data;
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

        #endregion
    }
}

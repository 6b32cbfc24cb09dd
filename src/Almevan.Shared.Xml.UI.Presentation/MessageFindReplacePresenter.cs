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
                    _view.FindNext_Clicked += View_FindNext_Clicked;
                    _view.Replace_Clicked += View_Replace_Clicked;
                    _view.ReplaceAll_Clicked += View_ReplaceAll_Clicked;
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
                _view.FindNext_Clicked -= View_FindNext_Clicked;
                _view.Replace_Clicked -= View_Replace_Clicked;
                _view.ReplaceAll_Clicked -= View_ReplaceAll_Clicked;
            }

            _view = null;
        }

        /// <summary>
        /// Raised when the user asks for the next element holding the text to find, with the text to find and to replace.
        /// </summary>
        public event EventHandler<ObjectEventArgs> FindNext_Clicked;

        /// <summary>
        /// Raised when the user asks to replace the text in the element found, with the text to find and to replace.
        /// </summary>
        public event EventHandler<ObjectEventArgs> Replace_Clicked;

        /// <summary>
        /// Raised when the user asks to replace the text in every element, with the text to find and to replace.
        /// </summary>
        public event EventHandler<ObjectEventArgs> ReplaceAll_Clicked;

        private void View_FindNext_Clicked(object sender, EventArgs e)
        {
            FindNext_Clicked?.Invoke(this, new ObjectEventArgs(_data));
        }

        private void View_Replace_Clicked(object sender, EventArgs e)
        {
            Replace_Clicked?.Invoke(this, new ObjectEventArgs(_data));
        }

        private void View_ReplaceAll_Clicked(object sender, EventArgs e)
        {
            ReplaceAll_Clicked?.Invoke(this, new ObjectEventArgs(_data));
        }

        #endregion
    }
}

using System;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Handles the business parts of an IChannelFilterControlView: shows the message filter of a channel and opens its
    /// translator code.
    /// </summary>
    public class ChannelFilterControlPresenter : PresenterBase
    {
        #region Members

        private IChannelFilterControlView _view = null;
        private ResourceManager _resourceManager = null;

        #endregion

        #region View

        /// <summary>
        /// Registers a view for this presenter.
        /// </summary>
        /// <param name="view">The view to be registered with this presenter.</param>
        /// <param name="resourceManager">The resource manager used by the view.</param>
        public void RegisterView(IChannelFilterControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                _view = view;
                _resourceManager = resourceManager;
                _view.EditScript_Clicked += View_EditScript_Clicked;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Unregisters the view of this presenter.
        /// </summary>
        public void UnregisterView()
        {
            if (_view != null)
            {
                _view.EditScript_Clicked -= View_EditScript_Clicked;
            }
        }

        /// <summary>
        /// Shows the channel in the view.
        /// </summary>
        public void DisplayData(ChannelModel data)
        {
            try
            {
                _view.Channel = data;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        #endregion

        #region Events handlers

        /// <summary>
        /// Opens the translator code of the channel filter.
        /// </summary>
        private void View_EditScript_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_view.Channel != null)
                {
                    TranslatorControlPresenter translatorPresenter = _view.ShowTranslatorControl(ResourceUtil.GetResource(_resourceManager, "ttlTranslatorControl"));
                    translatorPresenter.DisplayData(_view.Channel.FilterTranslator);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        #endregion
    }
}

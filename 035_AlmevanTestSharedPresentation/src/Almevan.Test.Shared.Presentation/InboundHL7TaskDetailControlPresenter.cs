using System;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Presenter of the inbound HL7 message task detail.
    /// </summary>
    public class InboundHL7TaskDetailControlPresenter : PresenterBase
    {
        #region Private Fields

        private IInboundHL7TaskDetailControlView _view;
        private ResourceManager _resourceManager;

        #endregion

        #region Methods

        /// <summary>
        /// Registers the view shown by this presenter.
        /// </summary>
        public void RegisterView(IInboundHL7TaskDetailControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                _view = view;
                _resourceManager = resourceManager;
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        #endregion
    }
}

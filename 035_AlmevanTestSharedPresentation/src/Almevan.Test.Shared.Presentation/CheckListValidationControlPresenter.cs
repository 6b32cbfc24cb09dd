using System;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Presenter of the check list validations of a task.
    /// </summary>
    public class CheckListValidationControlPresenter : PresenterBase
    {
        #region Private Fields

        private ICheckListValidationControlView _view;
        private ResourceManager _resourceManager;

        #endregion

        #region Methods

        /// <summary>
        /// Registers the view shown by this presenter.
        /// </summary>
        public void RegisterView(ICheckListValidationControlView view, ResourceManager resourceManager)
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

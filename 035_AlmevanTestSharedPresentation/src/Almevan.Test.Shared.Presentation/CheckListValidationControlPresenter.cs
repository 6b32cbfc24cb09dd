using System;
using System.ComponentModel;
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

        #region Events

        /// <summary>
        /// Raised when the validations of the task changed.
        /// </summary>
        public event EventHandler<EventArgs> DataChanged;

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
                _view.CheckListValidation_PropertyChanged += View_CheckListValidation_PropertyChanged;
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        /// <summary>
        /// Stops listening to the view.
        /// </summary>
        public void UnregisterView()
        {
            if (_view != null)
            {
                _view.CheckListValidation_PropertyChanged -= View_CheckListValidation_PropertyChanged;
            }
        }

        /// <summary>
        /// Shows the validations of a task.
        /// </summary>
        public void DisplayData(BaseValidationDetailModel data)
        {
            try
            {
                _view.CheckListValidation = new CheckListValidationModel();
                _view.ValidationDetail = data;
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_CheckListValidation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                OnDataChanged();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void OnDataChanged()
        {
            if (DataChanged != null)
            {
                DataChanged(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}

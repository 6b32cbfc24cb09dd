using System;
using System.ComponentModel;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Test.BusinessObject;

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
                _view.AddValidation_Clicked += View_AddValidation_Clicked;
                _view.DeleteValidation_Clicked += View_DeleteValidation_Clicked;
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
                _view.AddValidation_Clicked -= View_AddValidation_Clicked;
                _view.DeleteValidation_Clicked -= View_DeleteValidation_Clicked;
            }
        }

        /// <summary>
        /// Shows the validations of a task.
        /// </summary>
        public void DisplayData(BaseValidationDetailModel data)
        {
            try
            {
                _view.CheckListValidation = new CheckListValidationModel(data.CheckListValidations);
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

        private void View_AddValidation_Clicked(object sender, EventArgs e)
        {
            try
            {
                var model = _view.ValidationDetail as ValidationDefinitionDetailModel;
                if (model != null && model.TaskDefinition != null && !model.IsReadOnly)
                {
                    var validation = new CheckListValidation { Enabled = true };
                    model.TaskDefinition.Validations.Add(validation);
                    _view.CheckListValidation.Entries.Add(new CheckListValidationEntryModel(validation));
                    OnDataChanged();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_DeleteValidation_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                var model = _view.ValidationDetail as ValidationDefinitionDetailModel;
                if (model != null && model.TaskDefinition != null && !model.IsReadOnly && e.Object != null)
                {
                    _view.CheckListValidation.Entries.Remove((CheckListValidationEntryModel)e.Object);
                    model.TaskDefinition.Validations.Remove(((CheckListValidationEntryModel)e.Object).CheckListValidation);
                    OnDataChanged();
                }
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

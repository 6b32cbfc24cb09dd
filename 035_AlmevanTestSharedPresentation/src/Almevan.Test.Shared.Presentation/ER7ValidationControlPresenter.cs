using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Presenter of the ER7 (HL7 v2) message validations of a task.
    /// </summary>
    public class ER7ValidationControlPresenter : PresenterBase
    {
        #region Private Fields

        private IER7ValidationControlView _view;
        private ResourceManager _resourceManager;
        private DataFilterControlPresenter _hl7ValidationPresenter;

        #endregion

        #region Events

        /// <summary>
        /// Raised when the validations of the task changed.
        /// </summary>
        public event EventHandler<EventArgs> DataChanged;

        /// <summary>
        /// Raised to show the profile (specification) of a message of the list.
        /// </summary>
        public event EventHandler<LogMessageListSelectionEventArgs> ShowProfileDefinition_Clicked;

        #endregion

        #region Methods

        /// <summary>
        /// Registers the view shown by this presenter.
        /// </summary>
        public void RegisterView(IER7ValidationControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                _view = view;
                _resourceManager = resourceManager;
                _view.ER7Validation_PropertyChanged += View_ER7Validation_PropertyChanged;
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
                _view.ER7Validation_PropertyChanged -= View_ER7Validation_PropertyChanged;
            }

            if (_hl7ValidationPresenter != null)
            {
                _hl7ValidationPresenter.DataFilters_Changed -= HL7ValidationPresenter_DataFilters_Changed;
            }
        }

        /// <summary>
        /// Shows the validations of a task.
        /// </summary>
        public void DisplayData(BaseValidationDetailModel data)
        {
            try
            {
                _view.ER7Validation = new ER7ValidationModel();
                _view.ValidationDetail = data;
                ShowHL7Validation();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_ER7Validation_PropertyChanged(object sender, PropertyChangedEventArgs e)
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

        /// <summary>
        /// Shows the field criteria of the task (its HL7 validations) in the filter grid.
        /// </summary>
        private void ShowHL7Validation()
        {
            if (_hl7ValidationPresenter == null)
            {
                _hl7ValidationPresenter = _view.ShowHL7ValidationControl(_view.ValidationDetail is ValidationExecutionDetailModel);
            }

            _hl7ValidationPresenter.DataFilters_Changed -= HL7ValidationPresenter_DataFilters_Changed;
            _hl7ValidationPresenter.UpdateSpecificationDefinition(_view.ValidationDetail.SpecificationDefinition);
            _hl7ValidationPresenter.AddDataFilters(_view.ValidationDetail.HL7Validations.Select(entry => entry.ToDataFilter()).ToList(), true);
            _hl7ValidationPresenter.DataFilters_Changed += HL7ValidationPresenter_DataFilters_Changed;
        }

        private void HL7ValidationPresenter_DataFilters_Changed(object sender, ObjectEventArgs e)
        {
            try
            {
                var model = _view.ValidationDetail as ValidationDefinitionDetailModel;
                if (model != null && model.TaskDefinition != null && e.Object is List<DataFilter>)
                {
                    model.TaskDefinition.Validations.RemoveAll(entry => entry.Type == ValidationType.HL7);
                    model.TaskDefinition.Validations.AddRange(((List<DataFilter>)e.Object).Select(entry => entry.ToHL7Validation()));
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

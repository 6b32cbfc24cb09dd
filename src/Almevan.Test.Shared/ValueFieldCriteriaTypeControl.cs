/*
 * A WinForms control edits a model's task path and ACK flag through two-way data binding and
 * raises BrowseTask_Clicked when the browse button is clicked. Assigning ValueFieldCriteriaType
 * drops the old bindings and binds the text box and checkbox to the new model's TaskPath and
 * UseAck. The presenter is given this view once the designer controls exist, and is released on
 * dispose after the bindings are cleared. ShowSelectTask opens a task selection dialog owned by
 * the top form.
 */
using System;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Test.Shared.Presentation;
using Almevan.Test.Shared.Resources;

namespace Almevan.Test.Shared
{
    public partial class ValueFieldCriteriaTypeControl : Almevan.Shared.UI.BaseControl, IValueFieldCriteriaTypeControlView
    {
        private readonly ValueFieldCriteriaTypeControlPresenter _presenter;

        private ValueFieldCriteriaTypeModel _valueFieldCriteriaType;

        public event EventHandler<EventArgs> BrowseTask_Clicked;

        public ValueFieldCriteriaTypeControl(ValueFieldCriteriaTypeControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            // Called after InitializeComponent, so the child controls already exist when the
            // presenter receives the view.
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // The button is passed on as sender, and nothing is raised while no handler is
            // attached.
            BrowseTask_Clicked?.Invoke(sender, e);
        }

        public ValueFieldCriteriaTypeModel ValueFieldCriteriaType
        {
            get { return _valueFieldCriteriaType; }
            set
            {
                _valueFieldCriteriaType = value;
                // Rebinds on every assignment, and assigning null leaves both controls unbound.
                ResetValueFieldCriteriaTypeBindings();
            }
        }

        public SelectTaskPresenter ShowSelectTask(SelectTaskModel data)
        {
            return NavigationManager.Instance.ShowSelectTask(TopForm, data);
        }

        private void ClearValueFieldCriteriaTypeBindings()
        {
            try
            {
                txtTaskPath.DataBindings.Clear();

                ckUseAck.DataBindings.Clear();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void ResetValueFieldCriteriaTypeBindings()
        {
            try
            {
                // Clearing first avoids a second binding to the same Text or Checked property,
                // which WinForms rejects.
                ClearValueFieldCriteriaTypeBindings();

                if (ValueFieldCriteriaType != null)
                {
                    // OnPropertyChanged writes each edit into the model as it happens, not on
                    // validation.
                    txtTaskPath.DataBindings.Add("Text", ValueFieldCriteriaType, "TaskPath",
                        false, DataSourceUpdateMode.OnPropertyChanged);

                    ckUseAck.DataBindings.Add("Checked", ValueFieldCriteriaType, "UseAck",
                        false, DataSourceUpdateMode.OnPropertyChanged);
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, so the controls can be left partly bound.
                ErrorUtil.LogError(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ClearValueFieldCriteriaTypeBindings();

                _presenter?.UnregisterView();

                components?.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}

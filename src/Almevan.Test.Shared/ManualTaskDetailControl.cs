using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Almevan.Test.Shared.Presentation;

namespace Almevan.Test.Shared
{
    public partial class ManualTaskDetailControl : BaseControl, IManualTaskDetailControlView
    {
        private ManualTaskDetailControlPresenter _presenter;
        private ManualTaskDetailModel _manualTaskDetail;

        /// <summary>
        /// Initializes a new instance of the ManualTaskDetailControl class.
        /// </summary>
        /// <param name="presenter">The presenter.</param>
        public ManualTaskDetailControl(ManualTaskDetailControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        /// <summary>
        /// Manual task detail model
        /// </summary>
        public ManualTaskDetailModel ManualTaskDetail
        {
            get
            {
                return _manualTaskDetail;
            }
            set
            {
                if (_manualTaskDetail != null)
                {
                    _manualTaskDetail.PropertyChanged -= new PropertyChangedEventHandler(manualTaskDetail_PropertyChanged);
                }

                _manualTaskDetail = value;
                this.ResetManualTaskDetailBindings();

                if (_manualTaskDetail != null)
                {
                    _manualTaskDetail.PropertyChanged += new PropertyChangedEventHandler(manualTaskDetail_PropertyChanged);
                }
            }
        }

        /// <summary>
        /// This event will be raised if any manual task detail value changed
        /// </summary>
        public event EventHandler<EventArgs> ManualTaskDetail_DataChanged;

        /// <summary>
        /// Raised when the manual task detail data changed
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void manualTaskDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnManualTaskDetail_DataChanged(sender, e);
        }



        /// <summary>
        /// The user selects some text and the view asks the presenter what can be done with it
        /// The presenter returns a list of action, the widget will handle the case editing its context menu
        /// </summary>
        public event EventHandler<TextSelectionActionsNeededEventArgs> Actions_Needed;

        private void txtDescription_Actions_Needed(object sender, TextSelectionActionsNeededEventArgs e)
        {
            this.OnActions_Needed(e);
        }

        /// <summary>
        /// Shows the generators detail
        /// </summary>
        /// <param name="data">Generators</param>
        /// <param name="selectedGenerator">The generator to be preselected</param>
        /// <param name="title">Form title</param>
        /// <returns>Generator detail presenter</returns>
        public GeneratorsDetailPresenter ShowGeneratorsDetail(GeneratorsDetailModel data, GeneratorModel selectedGenerator, string title)
        {
            return NavigationManager.Instance.ShowGeneratorsDetail(this.TopForm, data, selectedGenerator, title);
        }

        /// <summary>
        /// Shows the criteria editor
        /// </summary>
        /// <param name="data">Criteria editor</param>
        /// <returns>Presenter</returns>
        public TestCriteriaEditorPresenter ShowCriteriaEditor(TestCriteriaEditorModel data)
        {
            return NavigationManager.Instance.ShowCriteriaEditor(this.TopForm, data);
        }


        #region EVENTS

        protected void OnManualTaskDetail_DataChanged(object sender, EventArgs e)
        {
            if (ManualTaskDetail_DataChanged != null)
            {
                ManualTaskDetail_DataChanged(sender, e);
            }
        }

        protected void OnActions_Needed(TextSelectionActionsNeededEventArgs e)
        {
            if (Actions_Needed != null)
            {
                Actions_Needed(this, e);
            }
        }
        #endregion EVENTS



        #region DATABINDINGS

        private void ClearManualTaskDetailBindings()
        {
            Almevan.Shared.UI.Util.FormUtil.StopBindings(new Control[] { this.txtInstruction });
            this.txtInstruction.DataBindings.Clear();
        }

        private void ResetManualTaskDetailBindings()
        {
            this.ClearManualTaskDetailBindings();

            if (this.ManualTaskDetail != null)
            {
                this.txtInstruction.DataBindings.Add("Text", this.ManualTaskDetail, "Instruction", false, DataSourceUpdateMode.OnValidation);
                this.txtInstruction.DataBindings.Add("ReadOnly", this.ManualTaskDetail, "IsReadOnly", false, DataSourceUpdateMode.Never);
            }
        }

        #endregion
    }
}

/*
 * Form that shows web service statistics by binding five text boxes to a
 * WebServiceStatisticsModel, and that passes its OK button on to the presenter as Close_Clicked.
 * The presenter comes in through the constructor, but the form registers with it only on the first
 * idle tick after loading. The presenter then pushes data through WebServiceStatisticsData, whose
 * setter rebuilds every binding. Disposing clears the bindings, detaches the button handler and
 * unregisters the presenter before the designer components are released.
 */
using System;
using System.Windows.Forms;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Cloak.Common.Resources;
using Almevan.Shared.UI;

namespace Almevan.Cloak.Common
{
    /// <summary>
    /// This class will be used to show WebService Statistics.
    /// </summary>
    public partial class WebServiceStatistics : BaseForm, IWebServiceStatisticsView
    {
        #region Fields

        private WebServiceStatisticsPresenter _presenter;
        private WebServiceStatisticsModel _webServiceStatistics;

        #endregion Fields

        #region Invocation

        /// <summary>
        /// Only stores the presenter; registering with it is deferred to View_Load, so the
        /// presenter is not contacted while the form is being built.
        /// </summary>
        public WebServiceStatistics(WebServiceStatisticsPresenter presenter)
        {
            _presenter = presenter;

            InitializeComponent();
        }

        #endregion Invocation

        #region Overrided Methods

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            //fix missing dispose on explicit close...
            Application.Idle += View_Load;
        }

        /// <summary>
        /// Runs on the first idle tick after OnLoad. The handler unsubscribes itself before
        /// anything else so that later idle events do not register the view a second time, then
        /// hands the presenter this form and its resource manager.
        /// </summary>
        private void View_Load(object sender, EventArgs e)
        {
            Application.Idle -= View_Load;
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        /// <summary>
        /// This handler only raises Close_Clicked and does not call Close itself; closing is left
        /// to whoever handles the event, for example through CloseWebServiceStatistics.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            OnClose_Clicked(sender, e);
        }

        #endregion Overrided Methods

        #region IWebServiceStatisticsView memebers

        /// <summary>
        /// Assigning a model replaces the bindings of all five text boxes; assigning null leaves
        /// them all unbound.
        /// </summary>
        public WebServiceStatisticsModel WebServiceStatisticsData
        {
            get { return _webServiceStatistics; }
            set
            {
                _webServiceStatistics = value;

                ResetAllBinding();
            }
        }

        public void CloseWebServiceStatistics()
        {
            Close();
        }

        #endregion IWebServiceStatisticsView memebers

        #region Event Handling

        public event EventHandler<EventArgs> Close_Clicked;

        /// <summary>
        /// Raises Close_Clicked only when at least one handler is attached; with no subscriber the
        /// click has no effect.
        /// </summary>
        protected void OnClose_Clicked(object sender, EventArgs e)
        {
            if (Close_Clicked != null)
                Close_Clicked(sender, e);
        }

        #endregion Event Handling


        #region InternalMethods

        /// <summary>
        /// Clearing must come before binding again, because WinForms throws when a second binding
        /// is added for the same Text property of a control.
        /// </summary>
        private void ClearAllBinding()
        {
            txtNbCalls.DataBindings.Clear();
            txtNbMessageReceived.DataBindings.Clear();
            txtNbMessageError.DataBindings.Clear();
            txtNbDistinctIds.DataBindings.Clear();
            txtStartTime.DataBindings.Clear();
        }

        /// <summary>
        /// Binds each text box's Text to one model property, with formatting off and
        /// OnPropertyChanged, so text typed in a box is written back to the model as it changes.
        /// </summary>
        private void ResetAllBinding()
        {
            ClearAllBinding();

            if (WebServiceStatisticsData != null)
            {
                txtNbCalls.DataBindings.Add("Text", WebServiceStatisticsData, "NbCalls", false, DataSourceUpdateMode.OnPropertyChanged);
                txtNbMessageReceived.DataBindings.Add("Text", WebServiceStatisticsData, "NbMessageReceived", false, DataSourceUpdateMode.OnPropertyChanged);
                txtNbMessageError.DataBindings.Add("Text", WebServiceStatisticsData, "NbMessageError", false, DataSourceUpdateMode.OnPropertyChanged);
                txtNbDistinctIds.DataBindings.Add("Text", WebServiceStatisticsData, "NbDistinctIds", false, DataSourceUpdateMode.OnPropertyChanged);
                txtStartTime.DataBindings.Add("Text", WebServiceStatisticsData, "StartTime", false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        #endregion Internal Methods

        /// <summary>
        /// The cleanup steps sit in a try with an empty catch, so a failure in any of them still
        /// lets the designer components and base.Dispose run.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ClearAllBinding();

                    btnOk.Click -= btnOk_Click;

                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                catch
                {

                }
                
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}

/*
 * A dialog form that serves as the view for a ReverseEngineeringNonCompliantMessagePresenter. The
 * constructor stores the presenter, and the form registers itself with it on first Load. The
 * presenter then drives the form through its public methods: setting the tab title to a message
 * number, replacing the control hosted in the tab page, opening the log message list and closing
 * the form. Clicks on the OK button are passed on as the Ok_Clicked event, and Dispose unregisters
 * from the presenter and disposes the hosted controls.
 */
using Almevan.Conformance.Shared.Presentation;
using Almevan.Conformance.Shared.Resources;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Almevan.Shared.HL7.UI.Presentation;

namespace Almevan.Conformance.Shared {
    public partial class ReverseEngineeringNonCompliantMessage : BaseForm, IReverseEngineeringNonCompliantMessageView {
        #region MemberDeclarations
        /// <summary>
        /// Registered in View_Load and unregistered in Dispose; Dispose checks it for null.
        /// </summary>
        ReverseEngineeringNonCompliantMessagePresenter _presenter;
        #endregion //MemberDeclarations
			
		#region ComponentDesignerCode
		private IContainer components;
		private Almevan.Shared.UI.TabControl tabMessage;
		private Almevan.Shared.UI.TabPage tabMessagePage;
        private System.Windows.Forms.Label lblDescription;
        private Almevan.Shared.UI.Button btnOk;
		#endregion //ComponentDesignerCode
		
		#region Constructor
		public ReverseEngineeringNonCompliantMessage(ReverseEngineeringNonCompliantMessagePresenter presenter) {
			
            _presenter = presenter;
            InitializeComponent();
            // Registration waits for Load, after InitializeComponent has built the controls that
            // the presenter calls into.
            this.Load += View_Load;
        }
        #endregion //Constructor

        #region Event Handlers
        void View_Load(object sender, EventArgs e) {

            // Unsubscribing first means the presenter is registered only once, even if Load fires
            // again.
            this.Load -= View_Load;
            _presenter.RegisterView(this, Resource.ResourceManager);
        }
        #endregion

        #region Event Handlers
        private void btnOk_Click(object sender, EventArgs e)
        {
            OnOk_Clicked(sender, e);
        }
        #endregion Event Handlers
        #region Public Properties
        /// <summary>
        /// The description label's visibility also serves as the flag that UpdateMessageNumber
        /// reads to choose its title format.
        /// </summary>
        public bool FirstMessageDisplayed {
            get { return lblDescription.Visible; }
            set { lblDescription.Visible = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Closes Reverse Engineering Non Compliant Message View
        /// </summary>
        public void CloseReverseEngineeringNonCompliantMessage() {
            this.Close();
        }

        /// <summary>
        /// Updates Message Number
        /// </summary>
        public void UpdateMessageNumber(int number) {
            // When the description label is visible, the distinct-message format string is used;
            // otherwise the plain one is. Either way, number is passed as the single format
            // argument.
            if (FirstMessageDisplayed)
                tabMessagePage.Text = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblReverseEngineeringNonCompliantDistinctMessageMessageNumber"), number);
            else
                tabMessagePage.Text = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblReverseEngineeringNonCompliantMessageMessageNumber"), number);
        }

        /// <summary>
        /// Shows log message list control
        /// </summary>
        /// <returns>LogMessageListControlPresenter</returns>
        public virtual LogMessageListControlPresenter ShowLogMessageListControl()
        {
            // Delegates to the NavigationManager singleton with this form as the host; it is
            // virtual so subclasses can replace it.
            return NavigationManager.Instance.ShowLogMessageListControl(this);
        }

        /// <summary>
        /// Adds control to Messages.
        /// </summary>
        /// <param name="control">Control.</param>
        public void AddControlToMessages(Control control) {
            // A null control is ignored, so the page keeps its current content.
            if (control != null) {
                control.Dock = DockStyle.Fill;
                // Walks a copied list so that disposing each control does not change the
                // collection being enumerated.
                foreach (var controlToDispose in CollectionUtil.GetListFromEnumerator<Control>(tabMessagePage.Controls.GetEnumerator())) {
                    controlToDispose.Dispose();
                }
                // Clearing before adding leaves the page hosting exactly the new control.
                tabMessagePage.Controls.Clear();
                tabMessagePage.Controls.Add(control);
            }
        }
        #endregion //Public Methods

        #region Events
        public event EventHandler<EventArgs> Ok_Clicked;

        protected void OnOk_Clicked(object sender, EventArgs e)
        {
            // The event is raised only when it has at least one subscriber.
            if (Ok_Clicked != null)
            {
                Ok_Clicked(sender, e);
            }
        }
        #endregion Events

        #region Resource and Clean Up
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
			if(disposing) {
                // Any exception in this cleanup is swallowed, so the components and base disposal
                // below still run.
                try {
                    this.btnOk.Click -= btnOk_Click;
                    //If Presenter is not set yet, exception should not be thrown
                    if (_presenter != null) {
                        _presenter.UnregisterView();
                    }

                    foreach (var control in CollectionUtil.GetListFromEnumerator<Control>(tabMessagePage.Controls.GetEnumerator()))
                    {
                        control.Dispose();
                    }
                    tabMessagePage.Controls.Clear();
                }catch {
                }

				
				if(components != null) 
					components.Dispose();
			}
			// Base disposal runs whether or not disposing is true.
			base.Dispose(disposing);
		}
        #endregion //Resource and Clean Up
    }
}

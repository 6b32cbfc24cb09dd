/*
 * Windows Forms dialog that lists each message of a specification definition in a grid, with only
 * the trigger event column editable. The presenter is registered on the first idle pass after the
 * form loads; the presenter then hands in the model, which binds the grid. Closing through the
 * title bar is cancelled and reported as Cancel. The presenter then closes the form through
 * CloseTriggerEventConfiguration, which removes that interception first.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Almevan.Connectors.EGate.UI.Presentation;
using Almevan.Shared.UI;

namespace Almevan.Connectors.EGate.UI
{
    /// <summary>
    /// Form listing the message definitions read from the selected eGate event types, whose trigger events can be
    /// set before the import is finished.
    /// </summary>
    public class TriggerEventConfiguration : BaseForm, ITriggerEventConfigurationView
    {
        #region Fields

        private TriggerEventConfigurationPresenter _presenter;
        private TriggerEventConfigurationModel _triggerEventConfigurations;

        private DataGridView grdMessages;
        private Almevan.Shared.UI.Button btnFinish;
        private Almevan.Shared.UI.Button btnCancel;

        #endregion

        #region Events

        public event EventHandler<EventArgs> Finish_Clicked;

        public event EventHandler<EventArgs> Cancel_Clicked;

        #endregion

        #region Constructor

        public TriggerEventConfiguration(TriggerEventConfigurationPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
        }

        #endregion

        #region LifeCycle

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Registration is deferred to Application.Idle, so it runs after OnLoad has returned
            // and pending messages are handled. View_Load unsubscribes itself, so registration
            // happens once.
            Application.Idle += View_Load;
        }

        #endregion

        #region Event Handlers

        private void View_Load(object sender, EventArgs e)
        {
            Application.Idle -= View_Load;
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        private void View_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            OnCancel_Clicked(sender, e);
        }

        private void btnFinish_Click(object sender, EventArgs e)
        {
            // EndEdit commits a trigger event that is still being typed in a cell, so the value
            // reaches the bound message object before Finish is reported.
            grdMessages.EndEdit();
            OnFinish_Clicked(sender, e);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            OnCancel_Clicked(sender, e);
        }

        #endregion

        #region Properties

        public TriggerEventConfigurationModel TriggerEventConfigurations
        {
            get
            {
                return _triggerEventConfigurations;
            }
            set
            {
                _triggerEventConfigurations = value;
                // A null model or a null definition clears the grid. Otherwise the grid edits the
                // message objects through a list built from Messages.Values.
                grdMessages.DataSource = value == null || value.SpecificationDefinition == null
                    ? null
                    : new BindingSource { DataSource = value.SpecificationDefinition.Messages.Values.ToList() };
            }
        }

        #endregion

        #region Methods

        public void CloseTriggerEventConfiguration()
        {
            // FormClosing is detached first; otherwise View_FormClosing would cancel this close
            // and raise Cancel again.
            FormClosing -= View_FormClosing;
            base.Close();
        }

        protected void OnFinish_Clicked(object sender, EventArgs e)
        {
            if (Finish_Clicked != null)
            {
                Finish_Clicked(sender, e);
            }
        }

        protected void OnCancel_Clicked(object sender, EventArgs e)
        {
            if (Cancel_Clicked != null)
            {
                Cancel_Clicked(sender, e);
            }
        }

        #endregion

        #region Designer

        private void InitializeComponent()
        {
            grdMessages = new DataGridView();
            btnFinish = new Almevan.Shared.UI.Button();
            btnCancel = new Almevan.Shared.UI.Button();
            SuspendLayout();

            grdMessages.Name = "grdMessages";
            grdMessages.AutoGenerateColumns = false;
            grdMessages.AllowUserToAddRows = false;
            grdMessages.AllowUserToDeleteRows = false;
            grdMessages.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grdMessages.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grdMessages.Location = new System.Drawing.Point(8, 8);
            grdMessages.Size = new System.Drawing.Size(468, 240);
            grdMessages.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "MsgStructID", HeaderText = "MESSAGE STRUCTURE", ReadOnly = true });
            grdMessages.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "MsgType", HeaderText = "MESSAGE TYPE", ReadOnly = true });
            grdMessages.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "EventType", HeaderText = "EVENT TYPE", ReadOnly = true });
            grdMessages.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "TriggerEvent", HeaderText = "TRIGGER EVENT" });

            btnFinish.Name = "btnFinish";
            btnFinish.Text = "Finish";
            btnFinish.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnFinish.Location = new System.Drawing.Point(320, 256);
            btnFinish.Click += btnFinish_Click;

            btnCancel.Name = "btnCancel";
            btnCancel.Text = "Cancel";
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Location = new System.Drawing.Point(401, 256);
            btnCancel.Click += btnCancel_Click;

            ClientSize = new System.Drawing.Size(484, 288);
            Controls.Add(grdMessages);
            Controls.Add(btnFinish);
            Controls.Add(btnCancel);
            Name = "TriggerEventConfiguration";
            Text = "Trigger Event Configuration";
            FormClosing += View_FormClosing;
            ResumeLayout(false);
        }

        #endregion
    }
}

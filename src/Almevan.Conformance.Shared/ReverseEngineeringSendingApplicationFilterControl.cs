using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Conformance.Shared.Resources;
using Almevan.Shared.HL7;
using Almevan.Shared.UI;
using Button = Almevan.Shared.UI.Button;

namespace Almevan.Conformance.Shared
{
    /// <summary>
    /// Reverse-engineering step listing the sending and receiving applications of the log: one profile is made per checked pair.
    /// </summary>
    public class ReverseEngineeringSendingApplicationFilterControl : BaseControl, IReverseEngineeringSendingApplicationFilterControlView
    {
        #region Members

        private readonly ReverseEngineeringSendingApplicationFilterControlPresenter _presenter;
        private readonly CheckedListBox _lstApplications = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private ReverseEngineeringModel _reverseEngineeringModel;

        #endregion

        #region Events

        public event EventHandler<EventArgs> Cancel_Clicked;
        public event EventHandler<EventArgs> Previous_Clicked;
        public event EventHandler<EventArgs> Next_Clicked;

        #endregion

        #region Constructors

        public ReverseEngineeringSendingApplicationFilterControl(ReverseEngineeringSendingApplicationFilterControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Properties

        public ReverseEngineeringModel ReverseEngineeringModel
        {
            get { return _reverseEngineeringModel; }
            set
            {
                _reverseEngineeringModel = value;
                _lstApplications.Items.Clear();
                if (_reverseEngineeringModel != null)
                {
                    foreach (SendingAndReceivingApplication application in _reverseEngineeringModel.SendingAndReceivingApplications)
                    {
                        bool selected = _reverseEngineeringModel.SelectedSendingAndReceivingApplications == null || _reverseEngineeringModel.SelectedSendingAndReceivingApplications.Contains(application);
                        _lstApplications.Items.Add(application, selected);
                    }
                }
            }
        }

        public HashSet<SendingAndReceivingApplication> SelectedSendingAndReceivingApplications
        {
            get { return new HashSet<SendingAndReceivingApplication>(_lstApplications.CheckedItems.Cast<SendingAndReceivingApplication>()); }
        }

        #endregion

        #region Methods

        private void InitializeComponent()
        {
            SuspendLayout();
            var panActions = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var btnCancel = new Button { Text = "Cancel" };
            var btnNext = new Button { Text = "Next" };
            var btnPrevious = new Button { Text = "Previous" };
            btnCancel.Click += (sender, e) => Cancel_Clicked?.Invoke(this, e);
            btnNext.Click += (sender, e) => Next_Clicked?.Invoke(this, e);
            btnPrevious.Click += (sender, e) => Previous_Clicked?.Invoke(this, e);
            panActions.Controls.AddRange(new Control[] { btnCancel, btnNext, btnPrevious });
            Controls.Add(_lstApplications);
            Controls.Add(panActions);
            Size = new System.Drawing.Size(600, 400);
            ResumeLayout(false);
        }

        #endregion
    }
}

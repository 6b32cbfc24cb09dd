using System;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Conformance.Shared.Resources;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Util;

namespace Almevan.Conformance.Shared
{
    /// <summary>
    /// The reverse-engineering wizard: the title and description of the current step on top, the step's control below
    /// (log source, log messages and reference profile, message selection, sending applications, then the process).
    /// </summary>
    public class ReverseEngineering : BaseForm, IReverseEngineeringView
    {
        #region Members

        private readonly ReverseEngineeringPresenter _presenter;
        private readonly Label _lblProgress = new Label { Dock = DockStyle.Top, AutoSize = true, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) };
        private readonly Label _lblProgressDescription = new Label { Dock = DockStyle.Top, AutoSize = true };
        private readonly Panel _panMain = new Panel { Dock = DockStyle.Fill };

        #endregion

        #region Events

        public event EventHandler<EventArgs> HL7ReferenceSelector_LoadingCancel_Clicked;
        public event EventHandler<EventArgs> Form_Closed;

        #endregion

        #region Constructors

        public ReverseEngineering(ReverseEngineeringPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            Load += View_Load;
            FormClosed += View_FormClosed;
        }

        #endregion

        #region Properties

        public string Progress
        {
            get { return _lblProgress.Text; }
            set { _lblProgress.Text = value; }
        }

        public string ProgressDescription
        {
            get { return _lblProgressDescription.Text; }
            set { _lblProgressDescription.Text = value; }
        }

        #endregion

        #region Methods

        public void CloseReverseEngineering()
        {
            Close();
        }

        public LogReferenceSelectorControlPresenter ShowLogReferenceSelectorControl()
        {
            var presenter = new LogReferenceSelectorControlPresenter();
            ChangeControl(new LogReferenceSelectorControl(presenter));
            return presenter;
        }

        public LogFilterSelectorControlPresenter ShowLogFilterSelectorControl()
        {
            var presenter = new LogFilterSelectorControlPresenter();
            ChangeControl(new LogFilterSelectorControl(presenter));
            return presenter;
        }

        public ReverseEngineeringProcessControlPresenter ShowReverseEngineeringProcessControl()
        {
            var presenter = new ReverseEngineeringProcessControlPresenter();
            ChangeControl(new ReverseEngineeringProcessControl(presenter));
            return presenter;
        }

        public ReverseEngineeringSendingApplicationFilterControlPresenter ShowSendingApplicationFilterControl()
        {
            var presenter = new ReverseEngineeringSendingApplicationFilterControlPresenter();
            ChangeControl(new ReverseEngineeringSendingApplicationFilterControl(presenter));
            return presenter;
        }

        private void ChangeControl(Control control)
        {
            _panMain.SuspendLayout();
            control.Dock = DockStyle.Fill;
            foreach (Control previous in _panMain.Controls)
            {
                previous.Dispose();
            }
            _panMain.Controls.Clear();
            _panMain.Controls.Add(control);
            _panMain.ResumeLayout();
        }

        private void View_Load(object sender, EventArgs e)
        {
            Load -= View_Load;
            ProgressUtil.Cancel_Clicked += ProgressUtil_Cancel_Clicked;
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        private void View_FormClosed(object sender, FormClosedEventArgs e)
        {
            ProgressUtil.Cancel_Clicked -= ProgressUtil_Cancel_Clicked;
            Form_Closed?.Invoke(this, e);
            _presenter.UnregisterView();
        }

        private void ProgressUtil_Cancel_Clicked(object sender, EventArgs e)
        {
            HL7ReferenceSelector_LoadingCancel_Clicked?.Invoke(this, e);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            Controls.Add(_panMain);
            Controls.Add(_lblProgressDescription);
            Controls.Add(_lblProgress);
            BackColor = Color.White;
            Size = new Size(1024, 768);
            MinimumSize = new Size(800, 600);
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }

        #endregion
    }
}

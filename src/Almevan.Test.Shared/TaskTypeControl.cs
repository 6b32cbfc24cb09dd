using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.UI;
using Almevan.Test.Shared.Presentation;
using Almevan.Test.Shared.Resources;

namespace Almevan.Test.Shared
{
    /// <summary>
    /// The configuration of a task: hosts the detail control of the task's type (outbound HL7, SQL query, manual, ...),
    /// which the <see cref="TaskTypeControlPresenter"/> asks for when a task is displayed.
    /// </summary>
    public class TaskTypeControl : BaseControl, ITaskTypeControlView
    {
        #region Members

        private readonly TaskTypeControlPresenter _presenter;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskTypeControl"/> class.
        /// </summary>
        /// <param name="presenter">The presenter of the control.</param>
        public TaskTypeControl(TaskTypeControlPresenter presenter)
        {
            _presenter = presenter;
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The task displayed.
        /// </summary>
        public TaskTypeModel Task { get; set; }

        #endregion

        #region Public methods

        public OutboundHL7TaskDetailControlPresenter ShowOutboundHL7TaskDetailControl()
        {
            return NavigationManager.Instance.ShowOutboundHL7TaskDetailControl(this);
        }

        public OutboundHL7FileTaskDetailControlPresenter ShowOutboundHL7FileTaskDetailControl()
        {
            return NavigationManager.Instance.ShowOutboundHL7FileTaskDetailControl(this);
        }

        public SQLQueryTaskDetailControlPresenter ShowSQLQueryTaskDetailControl()
        {
            return NavigationManager.Instance.ShowSQLQueryTaskDetailControl(this);
        }

        public ManualTaskDetailControlPresenter ShowManualTaskDetailControl()
        {
            return NavigationManager.Instance.ShowManualTaskDetailControl(this);
        }

        public InboundHL7TaskDetailControlPresenter ShowInboundHL7TaskDetailControl()
        {
            return NavigationManager.Instance.ShowInboundHL7TaskDetailControl(this);
        }

        public CommandLineTaskDetailControlPresenter ShowCommandLineTaskDetailControl()
        {
            return NavigationManager.Instance.ShowCommandLineTaskDetailControl(this);
        }

        public HL7FileReaderTaskDetailControlPresenter ShowHL7FileReaderTaskDetailControl()
        {
            return NavigationManager.Instance.ShowHL7FileReaderTaskDetailControl(this);
        }

        public WebServiceTaskDetailControlPresenter ShowWebServiceControl()
        {
            return NavigationManager.Instance.ShowWebServiceTaskDetailControl(this);
        }

        public JavascriptTaskDetailControlPresenter ShowJavascriptTaskDetailControl()
        {
            return NavigationManager.Instance.ShowJavascriptTaskDetailControl(this);
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Replaces the detail control shown by the one of the task's type.
        /// </summary>
        internal void AddTaskDetailControl(Control newControl)
        {
            SuspendLayout();

            foreach (Control oldControl in Controls.OfType<Control>().ToList())
            {
                oldControl.Dispose();
            }

            Controls.Clear();

            newControl.Dock = DockStyle.Fill;
            Controls.Add(newControl);

            ResumeLayout();
        }

        #endregion
    }
}

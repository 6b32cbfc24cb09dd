/*
 * Lets the user pick a task from a tree that shows a suite, its scenarios, their actions and those
 * actions' tasks. The tree is built from a SelectTaskModel. User actions are forwarded to the
 * presenter as events: a tree selection, OK, Cancel, and property changes on the model. Assigning
 * SelectTaskData moves the PropertyChanged subscription to the new model and rebuilds the tree.
 * Closing from the window frame is cancelled and reported as Cancel_Clicked, and only
 * CloseSelectTask really closes the form. Registration with the presenter waits for the first
 * Application.Idle after load.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Test.BusinessObject;
using Almevan.Test.Shared.Presentation;
using Almevan.Test.Shared.Resources;
using Telerik.WinControls.UI;

namespace Almevan.Test.Shared
{
    public partial class SelectTask : BaseForm, ISelectTaskView
    {

        #region member fields

        /// <summary>
        /// Registered in View_Load and unregistered in Dispose.
        /// </summary>
        private SelectTaskPresenter _presenter;

        /// <summary>
        /// While a model is held here, its PropertyChanged events are relayed as
        /// SelectTaskData_PropertyChanged.
        /// </summary>
        private SelectTaskModel _selectTaskData;

        #endregion member fields

        #region Events
        /// <summary>
        /// OnSelectTaskData_PropertyChanged event
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> SelectTaskData_PropertyChanged;

        /// <summary>
        /// OnTask_SelectionChanged event
        /// </summary>
        public event EventHandler<ObjectEventArgs> Task_SelectionChanged;

        /// <summary>
        /// OnOk_Clicked event
        /// </summary>
        public event EventHandler<EventArgs> Ok_Clicked;

        /// <summary>
        /// OnCancel_Clicked event
        /// </summary>
        public event EventHandler<EventArgs> Cancel_Clicked;

        #endregion

        #region Constructors

        /// <summary>
        /// InitializeComponent must run first, because InitializeDisplay uses trvSuite, which the
        /// designer code creates.
        /// </summary>
        public SelectTask(SelectTaskPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            InitializeDisplay();
        }

        #endregion

        #region Override Methods

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Register view to the presenter
            Application.Idle += View_Load;
        }

        #endregion

        #region UI EventHandlers

        private void View_Load(object sender, EventArgs e)
        {
            // Detached first, since Idle keeps firing and registration must happen only once.
            Application.Idle -= View_Load;
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        private void View_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // The close is cancelled, and Cancel_Clicked receives this form as sender and the
            // FormClosingEventArgs as e.
            e.Cancel = true;
            OnCancel_Clicked(sender, e);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            OnOk_Clicked(sender, e);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            OnCancel_Clicked(sender, e);
        }


        private void trvSuite_SelectedNodeChanged(object sender, RadTreeViewEventArgs e)
        {
            // Passes the node's Tag, which holds the suite, scenario, action or task object
            // UpdateTree attached, so the presenter can decide what the selection allows.
            OnTask_SelectionChanged(this, new ObjectEventArgs(e.Node.Tag));
        }

        private void trvSuite_NodeMouseDoubleClick(object sender, RadTreeViewEventArgs e)
        {
            // A double-click acts as OK only when the node's Tag is a BaseTaskDefinition, which is
            // what UpdateTree puts on task leaf nodes.
            if (e.Node.Tag is BaseTaskDefinition)
                OnOk_Clicked(sender, e);
        }

        /// <summary>
        /// The sender passed on is the model that raised the change.
        /// </summary>
        private void selectTaskData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnSelectTaskData_PropertyChanged(sender, e);
        }

        #endregion

        #region Public methods

        public SelectTaskModel SelectTaskData
        {
            get { return _selectTaskData; }
            set
            {
                // The old model is unsubscribed before the swap. When the same instance is
                // assigned again, it is unsubscribed and then resubscribed, so the handler stays
                // attached once.
                if (_selectTaskData != null)
                {
                    _selectTaskData.PropertyChanged -= selectTaskData_PropertyChanged;
                }
                _selectTaskData = value;
                // The tree is rebuilt from the new value, and a null value leaves it empty.
                UpdateTree();
                if (_selectTaskData != null)
                {
                    _selectTaskData.PropertyChanged += selectTaskData_PropertyChanged;
                }
            }
        }

        public bool OkEnabled
        {
            set
            {
                // The setter is write-only, so the OK state is set from outside; the designer
                // starts the button disabled.
                btnOk.Enabled = value;
            }
        }

        public void CloseSelectTask()
        {
            FormClosing -= View_FormClosing;
            Close();
        }

        #endregion Public methods

        #region Protected methods
        protected void OnSelectTaskData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // With no subscribers, nothing is raised.
            if (SelectTaskData_PropertyChanged != null)
                SelectTaskData_PropertyChanged(sender, e);
        }
        
        protected void OnTask_SelectionChanged(object sender, ObjectEventArgs e)
        {
            if (Task_SelectionChanged != null)
                Task_SelectionChanged(sender, e);
        }

        protected void OnOk_Clicked(object sender, EventArgs e)
        {
            if (Ok_Clicked != null)
                Ok_Clicked(sender, e);
        }

        protected void OnCancel_Clicked(object sender, EventArgs e)
        {
            if (Cancel_Clicked != null)
                Cancel_Clicked(sender, e);
        }
        #endregion

        #region Private methods

        private void InitializeDisplay()
        {
            // The icons are looked up by the TestElementTypes values and by
            // TreeViewModel.GetTaskImageIndex in UpdateTree.
            trvSuite.ImageList = TestElementTypeUtil.GetIcons();
        }

        private void UpdateTree()
        {
            // The tree is cleared first, so repeated assignments don't stack copies of the tree.
            trvSuite.Nodes.Clear();
            if (SelectTaskData != null)
            {
                if (SelectTaskData.ScenarioSuite != null)
                {
                    // Counts the nodes added below the suite node, not the suite node itself.
                    int readableTreeCount = 0;
                    var tnSuite = new RadTreeNode(SelectTaskData.ScenarioSuite.Name) { Tag = SelectTaskData.ScenarioSuite, ImageIndex = (int)TestElementTypes.Suite };
                    trvSuite.Nodes.Add(tnSuite);
                    if (SelectTaskData.ScenarioSuite.ContainsScenario)
                    {
                        foreach (ScenarioDefinition scenarioDef in SelectTaskData.ScenarioSuite.Scenarios)
                        {
                            // Scenario and action nodes are only created when their first task is
                            // met, so scenarios and actions without tasks never appear. For
                            // example, a scenario whose two actions hold no tasks and one task
                            // gives one scenario node, one action node and one task node, for a
                            // count of 3.
                            RadTreeNode tnScenarioDef = null;
                            if (scenarioDef.ContainsAction)
                            {
                                foreach (ActionDefinition actionDef in scenarioDef.Actions)
                                {
                                    RadTreeNode tnActionDef = null;
                                    if (actionDef.ContainsTask)
                                    {
                                        foreach (BaseTaskDefinition task in actionDef.Tasks)
                                        {
                                            if (tnScenarioDef == null)
                                            {
                                                tnScenarioDef = new RadTreeNode(scenarioDef.Name) { Tag = scenarioDef, ImageIndex = (int)TestElementTypes.Scenario };
                                                tnSuite.Nodes.Add(tnScenarioDef);
                                                readableTreeCount++;
                                            }
                                            if (tnActionDef == null)
                                            {

                                                tnActionDef = new RadTreeNode(actionDef.Name) { Tag = actionDef, ImageIndex = (int)TestElementTypes.Action };
                                                tnScenarioDef.Nodes.Add(tnActionDef);
                                                readableTreeCount++;
                                            }
                                            var tnTask = new RadTreeNode(task.Name) { Tag = task, ImageIndex = TreeViewModel.GetTaskImageIndex(task) };
                                            tnActionDef.Nodes.Add(tnTask);
                                            readableTreeCount++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // At 15 or fewer counted nodes the whole tree is expanded; above that, only
                    // the suite's direct children are shown. For example, one scenario with two
                    // actions holding 12 tasks gives 1 + 2 + 12 = 15 and expands fully, while a
                    // 13th task makes 16 and only the suite level expands.
                    if (readableTreeCount <= 15)
                    {
                        tnSuite.ExpandAll();
                    }
                    else
                    {
                        tnSuite.Expand();
                    }
                }
            }
        }
        #endregion Private methods

        #region Windows Members

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Detaches the designer-wired handlers and the model subscription, so the
                    // model can no longer call back into the disposed form.
                    FormClosing -= View_FormClosing;
                    btnOk.Click -= btnOk_Click;
                    btnCancel.Click -= btnCancel_Click;
                    trvSuite.SelectedNodeChanged -= trvSuite_SelectedNodeChanged;
                    trvSuite.NodeMouseDoubleClick -= trvSuite_NodeMouseDoubleClick;
                    if (_selectTaskData != null)
                    {
                        _selectTaskData.PropertyChanged -= selectTaskData_PropertyChanged;
                    }
                    // Exceptions here are ignored, so components and the base form are still
                    // disposed.
                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                catch
                {
                    // Ignore exceptions thrown by view unregistration during form closure
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}

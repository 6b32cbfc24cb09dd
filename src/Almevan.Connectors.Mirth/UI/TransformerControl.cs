/*
 * Lists a connector transformer's steps in a grid above a group box that hosts the view of the
 * selected step. Assigning Transformer binds the grid to its Steps and applies the transformer's
 * ReadOnly flag. Each selection change raises SelectedStepChanged with the bound StepModel, or
 * with null. The Show methods pass this control to NavigationManager and return the presenter it
 * gives back. AddStepControl replaces the hosted view and disposes the previous one. The control
 * registers with its presenter when constructed and unregisters when disposed.
 */
namespace Almevan.Connectors.Mirth.UI
{
    using System;
    using System.Windows.Forms;
    using Almevan.Connectors.Mirth.UI.Presentation;
    using Almevan.Shared;
    using Almevan.Shared.UI;
    using Almevan.Shared.Util;

    /// <summary>
    /// Shows the steps of a connector's transformer; the selected step is shown beside the list in the view of its type.
    /// </summary>
    public class TransformerControl : GenericDialogControl, ITransformerControlView
    {
        #region Fields
        private TransformerControlPresenter _presenter;
        private TransformerModel _transformer;
        private SplitContainer sptMain;
        private DataGridView grdSteps;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewComboBoxColumn colStepType;
        private GroupBox panStep;
        #endregion

        #region Events
        public event EventHandler<ObjectEventArgs> SelectedStepChanged;
        #endregion

        #region Constructor
        public TransformerControl(TransformerControlPresenter presenter)
        {
            this.InitializeComponent();
            // DisplayMember and ValueMember are set before DataSource, so each combo cell shows
            // the Key of a pair and matches the step's StepType against the pair's Value.
            this.colStepType.DisplayMember = "Key";
            this.colStepType.ValueMember = "Value";
            this.colStepType.DataSource = StepTypeUtil.GetKVPs();
            this._presenter = presenter;
            this._presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }
        #endregion Constructor

        #region Properties
        public TransformerModel Transformer
        {
            get
            {
                return this._transformer;
            }
            set
            {
                this._transformer = value;

                this.ResetAllBindings();
            }
        }

        public StepModel SelectedStep
        {
            // Null when the grid has no current row or when its bound item is not a StepModel.
            get { return this.grdSteps.CurrentRow != null ? this.grdSteps.CurrentRow.DataBoundItem as StepModel : null; }
        }
        #endregion Properties

        #region UI
        private void grdSteps_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // A failing subscriber is logged instead of being thrown back into the grid's
                // selection handling.
                this.OnSelectedStepChanged(this, new ObjectEventArgs(this.SelectedStep));
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
        #endregion UI

        #region Navigation
        public JavascriptControlPresenter ShowJavascriptControl()
        {
            return NavigationManager.Instance.ShowJavascriptControl(this);
        }

        public ExternalScriptControlPresenter ShowExternalScriptControl()
        {
            return NavigationManager.Instance.ShowExternalScriptControl(this);
        }

        public MapperControlPresenter ShowMapperControl()
        {
            return NavigationManager.Instance.ShowMapperControl(this);
        }

        public MessageBuilderControlPresenter ShowMessageBuilderControl()
        {
            return NavigationManager.Instance.ShowMessageBuilderControl(this);
        }

        public XSLTStepControlPresenter ShowXSLTStepControl()
        {
            return NavigationManager.Instance.ShowXSLTStepControl(this);
        }

        internal void AddStepControl(Control newControl)
        {
            // Controls.Clear only removes children, so the old step view is disposed first. For a
            // StepControl, disposal clears its bindings and unregisters its presenter.
            foreach (Control control in this.panStep.Controls)
            {
                control.Dispose();
            }

            this.panStep.Controls.Clear();

            newControl.Dock = DockStyle.Fill;
            this.panStep.Controls.Add(newControl);
        }
        #endregion Navigation

        #region Event Handling
        private void OnSelectedStepChanged(object sender, ObjectEventArgs e)
        {
            this.SelectedStepChanged?.Invoke(sender, e);
        }
        #endregion Event Handling

        #region Binding
        private void ResetAllBindings()
        {
            // Nulling first drops the previous rows, even when the new transformer is null.
            this.grdSteps.DataSource = null;

            if (this.Transformer != null)
            {
                // The BindingSource wraps the Steps list, so CurrentRow.DataBoundItem yields the
                // step model for each row.
                this.grdSteps.DataSource = new BindingSource() { DataSource = this.Transformer.Steps };
                // The type column is read-only in every case, so this flag only decides whether
                // step names can be edited.
                this.grdSteps.ReadOnly = this.Transformer.ReadOnly;
            }
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detached before the base disposal, so tearing down the grid raises no
                // SelectedStepChanged.
                this.grdSteps.SelectionChanged -= this.grdSteps_SelectionChanged;

                if (this._presenter != null)
                {
                    this._presenter.UnregisterView();
                }
            }
            base.Dispose(disposing);
        }
        #endregion Dispose

        #region Component Designer generated code
        /// <summary>
        /// Horizontal orientation stacks the two panels, with the grid on top and the splitter 180
        /// pixels down. AutoGenerateColumns is off, so only the name and type columns appear, bound
        /// to the Name and StepType properties.
        /// </summary>
        private void InitializeComponent()
        {
            this.sptMain = new System.Windows.Forms.SplitContainer();
            this.grdSteps = new System.Windows.Forms.DataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStepType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.panStep = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.grdSteps)).BeginInit();
            this.sptMain.Panel1.SuspendLayout();
            this.sptMain.Panel2.SuspendLayout();
            this.sptMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // sptMain
            // 
            this.sptMain.AccessibleName = "sptMain";
            this.sptMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sptMain.Name = "sptMain";
            this.sptMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.sptMain.Panel1.Controls.Add(this.grdSteps);
            this.sptMain.Panel2.Controls.Add(this.panStep);
            this.sptMain.Size = new System.Drawing.Size(600, 450);
            this.sptMain.SplitterDistance = 180;
            // 
            // grdSteps
            // 
            this.grdSteps.AccessibleName = "grdSteps";
            this.grdSteps.AllowUserToAddRows = false;
            this.grdSteps.AllowUserToDeleteRows = false;
            this.grdSteps.AutoGenerateColumns = false;
            this.grdSteps.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grdSteps.BackgroundColor = System.Drawing.Color.White;
            this.grdSteps.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.colName, this.colStepType });
            this.grdSteps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdSteps.MultiSelect = false;
            this.grdSteps.Name = "grdSteps";
            this.grdSteps.RowHeadersVisible = false;
            this.grdSteps.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdSteps.TabIndex = 0;
            this.grdSteps.SelectionChanged += new System.EventHandler(this.grdSteps_SelectionChanged);
            // 
            // colName
            // 
            this.colName.DataPropertyName = "Name";
            this.colName.HeaderText = "NAME";
            this.colName.Name = "Name";
            // 
            // colStepType
            // 
            this.colStepType.DataPropertyName = "StepType";
            this.colStepType.HeaderText = "TYPE";
            this.colStepType.Name = "StepType";
            this.colStepType.ReadOnly = true;
            this.colStepType.Width = 120;
            // 
            // panStep
            // 
            this.panStep.AccessibleName = "panStep";
            this.panStep.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panStep.Name = "panStep";
            this.panStep.TabIndex = 1;
            this.panStep.TabStop = false;
            // 
            // TransformerControl
            // 
            this.AccessibleName = "TransformerControl";
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.sptMain);
            this.Name = "TransformerControl";
            this.Size = new System.Drawing.Size(600, 450);
            ((System.ComponentModel.ISupportInitialize)(this.grdSteps)).EndInit();
            this.sptMain.Panel1.ResumeLayout(false);
            this.sptMain.Panel2.ResumeLayout(false);
            this.sptMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}

/*
 * Hosts a visual query designer and an editable SQL text box in one form, and turns every user
 * action into an event for a presenter. The constructor builds the controls, then reads
 * QueryBuilderData, which creates a model bound to the designer and links the plain-text SQL
 * builder to it. When the designer reports a change, the generated SQL is copied into the text box
 * and SQLQuery_Changed is raised. Editing the text box raises the same event. The presenter is
 * registered on the first idle pass after load and unregistered in Dispose. Result controls go on
 * the preview tab through AddDataSetControl.
 */
namespace Almevan.Shared.UI
{
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Almevan.Shared.UI.Presentation;

    /// <summary>
    /// The Query Builder form
    /// </summary>
    public class QueryBuilder : BaseForm, IQueryBuilderView, IBaseView
    {
        #region Private Fields

        /// <summary>
        /// Given to the constructor, registered in View_Load and unregistered in Dispose if it is
        /// not null.
        /// </summary>
        private QueryBuilderPresenter _presenter;

        /// <summary>
        /// Stays null until QueryBuilderData is first read or set.
        /// </summary>
        private QueryBuilderModel _queryBuilderData;

        #endregion

        #region Controls

        private System.ComponentModel.IContainer components;

        private Button btnCancel;

        private Button btnOk;

        private Button btnExecute;

        public System.Windows.Forms.TextBox txtSqlQuery;

        public ActiveDatabaseSoftware.ActiveQueryBuilder.QueryBuilder qryQueryBuilder;

        /// <summary>
        /// Its SQL property is read in QueryBuilder_SQLUpdated, and the constructor links it to the
        /// model's designer.
        /// </summary>
        private ActiveDatabaseSoftware.ActiveQueryBuilder.PlainTextSQLBuilder pltSQLQuery;

        private TabControl tabQueryBuilder;

        private TabPage tabQueryBuilderPage;

        private TabPage tabQueryBuilderPreview;

        private System.Windows.Forms.SplitContainer sptMain;

        #endregion

        #region Events

        /// <summary>
        /// Each event is raised through its matching On method, which does nothing when there is no
        /// subscriber.
        /// </summary>
        public event EventHandler<EventArgs> QueryBuilder_DataChanged;
        public event EventHandler<EventArgs> SQLQuery_Changed;
        public event EventHandler<EventArgs> Execute_Clicked;
        public event EventHandler<EventArgs> Ok_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;

        #endregion

        #region Constructor

        public QueryBuilder(QueryBuilderPresenter presenter)
        {
            _presenter = presenter;
            // This must run before QueryBuilderData is read below, because the getter copies
            // qryQueryBuilder into the new model, and before that point the field is still null.
            InitializeComponent();
            tabQueryBuilder.SelectedTab = tabQueryBuilderPage;
            qryQueryBuilder.SQLUpdated += QueryBuilder_SQLUpdated;
            // This is the first read of QueryBuilderData, so the model is created and subscribed
            // here.
            pltSQLQuery.QueryBuilder = this.QueryBuilderData.QueryBuilder;
        }

        #endregion Constructor

        #region Events

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Registration waits for the message loop to go idle after loading, so the presenter
            // receives a form that has finished its load processing.
            Application.Idle += View_Load;
        }

        private void View_Load(object sender, EventArgs e)
        {
            // Idle fires again and again, so the handler removes itself first and registration
            // happens only once.
            Application.Idle -= View_Load;
            _presenter.RegisterView(this, Almevan.Shared.UI.Resources.Resource.ResourceManager);
        }

        #endregion Events

        #region Public Properties

        public QueryBuilderModel QueryBuilderData
        {
            get
            {
                // The model is created lazily, and later reads return the same instance.
                if (this._queryBuilderData == null)
                {
                    try
                    {
                        this._queryBuilderData = new QueryBuilderModel();
                        this._queryBuilderData.QueryBuilder = this.qryQueryBuilder;
                        this._queryBuilderData.DataChanged += QueryBuilderModel_DataChanged;
                    }
                    catch (Exception ex)
                    {
                        // Any exception is logged and swallowed. If the model's constructor
                        // throws, the field stays null and the getter returns null.
                        Almevan.Shared.Util.ErrorUtil.LogError(ex);
                    }

                }
                return this._queryBuilderData;
            }
            set
            {
                // The new model keeps whatever designer it already has, and pltSQLQuery stays
                // linked to the designer set in the constructor.
                this._queryBuilderData = value;
                this._queryBuilderData.DataChanged += QueryBuilderModel_DataChanged;
            }
        }

        #region IQueryBuilderView members

        public string SQLQuery
        {
            get
            {
                return txtSqlQuery.Text;
            }
            set
            {
                txtSqlQuery.Text = value;
            }
        }
        #endregion IQueryBuilderView members
        #endregion Public Properties
        #region Public Methods

        public void CloseQueryBuilder()
        {
            Close();
        }
        public DataSetControlPresenter ShowDataSetControl()
        {
            return NavigationManager.Instance.ShowDataSetControl(this);
        }

        /// <summary>
        /// Shows the tab that AddDataSetControl fills.
        /// </summary>
        public void SelectDataSetTab()
        {
            this.tabQueryBuilder.SelectedTab = this.tabQueryBuilderPreview;
        }

        void IBaseView.Show()
        {
            base.Show();
        }
        #endregion Public Methods

        #region Internal Methods
        /// <summary>
        /// Replaces the preview tab's content with at most one control, which is docked to fill the
        /// tab. Passing null leaves the tab empty.
        /// </summary>
        internal void AddDataSetControl(Control newControl)
        {
            //Remove old control
            foreach (Control control in tabQueryBuilderPreview.Controls.OfType<Control>().ToList())
            {
                control.Dispose();
            }
            tabQueryBuilderPreview.Controls.Clear();

            if (newControl != null)
            {
                newControl.Dock = DockStyle.Fill;
                this.tabQueryBuilderPreview.Controls.Add(newControl);
            }
        }
        #endregion

        #region Private Event Handler

        private void QueryBuilderModel_DataChanged(object sender, EventArgs e)
        {
            this.OnQueryBuilder_DataChanged(sender, e);
        }

        /// <summary>
        /// Triggered when the SQL query update
        /// </summary>
        /// <param name="sender">Parameter</param>
        /// <param name="e">Parameter</param>
        void QueryBuilder_SQLUpdated(object sender, EventArgs e)
        {
            // An empty result from the SQL builder is ignored. The text box then keeps its
            // previous text, and no change event is raised.
            if (!string.IsNullOrEmpty(this.pltSQLQuery.SQL))
            {
                this.txtSqlQuery.Text = this.pltSQLQuery.SQL;
                // Here the sender is the designer, while txtSqlQuery_Validated passes the text
                // box, so a subscriber can tell which side changed.
                this.OnSQLQuery_Changed(sender, e);
            }
        }

        /// <summary>
        /// SQL Query text changed
        /// </summary>
        /// <param name="sender">Parameter</param>
        /// <param name="e">Parameter</param>
        private void txtSqlQuery_Validated(object sender, EventArgs e)
        {
            // Validated fires once, when focus leaves the text box after validation succeeds.
            // Typing therefore raises SQLQuery_Changed on leaving the box, not on every keystroke.
            this.OnSQLQuery_Changed(sender, e);
        }

        /// <summary>
        /// Execute button clicked
        /// </summary>
        /// <param name="sender">Parameter</param>
        /// <param name="e">Parameter</param>
        private void btnExecute_Click(object sender, EventArgs e)
        {
            this.OnExecute_Clicked(sender, e);
        }

        /// <summary>
        /// Ok button clicked
        /// </summary>
        /// <param name="sender">Parameter</param>
        /// <param name="e">Parameter</param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            this.OnOk_Clicked(sender, e);
        }

        /// <summary>
        /// Cancel button clicked
        /// </summary>
        /// <param name="sender">Parameter</param>
        /// <param name="e">Parameter</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.OnCancel_Clicked(sender, e);
        }

        #endregion Private Event Handler

        #region Protected Event Handler

        /// <summary>
        /// Passes on the model's DataChanged with the model as sender.
        /// </summary>
        private void OnQueryBuilder_DataChanged(object sender, EventArgs e)
        {
            if (this.QueryBuilder_DataChanged != null)
            {
                this.QueryBuilder_DataChanged(sender, e);
            }
        }

        /// <summary>
        /// SQL query changed event
        /// </summary>
        /// <param name="sender">Parameter</param>
        /// <param name="e">Parameter</param>
        protected void OnSQLQuery_Changed(object sender, EventArgs e)
        {
            if (this.SQLQuery_Changed != null)
            {
                this.SQLQuery_Changed(sender, e);
            }
        }

        /// <summary>
        /// Execute clicked event
        /// </summary>
        /// <param name="sender">Parameter</param>
        /// <param name="e">Parameter</param>
        private void OnExecute_Clicked(object sender, EventArgs e)
        {
            if (this.Execute_Clicked != null)
            {
                this.Execute_Clicked(sender, e);
            }
        }

        /// <summary>
        /// Ok clicked event
        /// </summary>
        /// <param name="sender">Parameter</param>
        /// <param name="e">Parameter</param>
        private void OnOk_Clicked(object sender, EventArgs e)
        {
            if (this.Ok_Clicked != null)
            {
                this.Ok_Clicked(sender, e);
            }
        }

        /// <summary>
        /// Cancel clicked event
        /// </summary>
        /// <param name="sender">Parameter</param>
        /// <param name="e">Parameter</param>
        private void OnCancel_Clicked(object sender, EventArgs e)
        {
            if (this.Cancel_Clicked != null)
            {
                this.Cancel_Clicked(sender, e);
            }
        }

        #endregion Protected Event Handler

        #region Destructor

        /// <summary>
        /// Detaches the handlers wired in InitializeComponent and the constructor, and unsubscribes
        /// from the model only if one was created. It then unregisters from the presenter, disposes
        /// the component container, and finally calls the base class. The empty catch swallows any
        /// exception from these steps, including one from base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    this.qryQueryBuilder.SQLUpdated -= QueryBuilder_SQLUpdated;
                    this.txtSqlQuery.Validated -= txtSqlQuery_Validated;
                    this.btnCancel.Click -= btnCancel_Click;
                    this.btnExecute.Click -= btnExecute_Click;
                    this.btnOk.Click -= btnOk_Click;
                    if (this._queryBuilderData != null)
                    {
                        this._queryBuilderData.DataChanged -= QueryBuilderModel_DataChanged;
                    }

                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }

                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose(disposing);
            }
            catch
            {}
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the layout: the top panel of the split container holds the designer tab and the
        /// preview tab, the bottom panel holds the SQL text box, and the three buttons sit on the
        /// form. The designer's metadata provider, syntax provider and expression editor are left
        /// null here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QueryBuilder));
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.btnExecute = new Button();
            this.txtSqlQuery = new System.Windows.Forms.TextBox();
            this.qryQueryBuilder = new ActiveDatabaseSoftware.ActiveQueryBuilder.QueryBuilder();
            this.pltSQLQuery = new ActiveDatabaseSoftware.ActiveQueryBuilder.PlainTextSQLBuilder();
            this.tabQueryBuilder = new TabControl();
            this.tabQueryBuilderPage = new TabPage();
            this.tabQueryBuilderPreview = new TabPage();
            this.sptMain = new System.Windows.Forms.SplitContainer();
            this.tabQueryBuilder.SuspendLayout();
            this.tabQueryBuilderPage.SuspendLayout();
            this.sptMain.Panel1.SuspendLayout();
            this.sptMain.Panel2.SuspendLayout();
            this.sptMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackColor = Color.FromArgb(109, 105, 98);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderColor = Color.Black;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.MouseOverBackColor = Color.FromArgb(144, 179, 0);
            this.btnCancel.ForeColor = Color.White;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.BackColor = Color.FromArgb(109, 105, 98);
            this.btnOk.ButtonStyle = ButtonStyle.Highlight;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOk.FlatAppearance.BorderColor = Color.Black;
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatAppearance.MouseOverBackColor = Color.FromArgb(144, 179, 0);
            this.btnOk.ForeColor = Color.White;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnExecute
            // 
            resources.ApplyResources(this.btnExecute, "btnExecute");
            this.btnExecute.BackColor = Color.FromArgb(109, 105, 98);
            this.btnExecute.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExecute.FlatAppearance.BorderColor = Color.Black;
            this.btnExecute.FlatAppearance.BorderSize = 0;
            this.btnExecute.FlatAppearance.MouseOverBackColor = Color.FromArgb(144, 179, 0);
            this.btnExecute.ForeColor = Color.White;
            this.btnExecute.Name = "btnExecute";
            this.btnExecute.UseVisualStyleBackColor = true;
            this.btnExecute.Click += new System.EventHandler(this.btnExecute_Click);
            // 
            // txtSqlQuery
            // 
            resources.ApplyResources(this.txtSqlQuery, "txtSqlQuery");
            this.txtSqlQuery.Name = "txtSqlQuery";
            this.txtSqlQuery.Validated += new System.EventHandler(this.txtSqlQuery_Validated);
            // 
            // qryQueryBuilder
            // 
            resources.ApplyResources(this.qryQueryBuilder, "qryQueryBuilder");
            this.qryQueryBuilder.AddObjectFormOptions.MinimumSize = new Size(430, 430);
            this.qryQueryBuilder.CriteriaListOptions.CriteriaListFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.qryQueryBuilder.DiagramObjectColor = SystemColors.Window;
            this.qryQueryBuilder.DiagramObjectFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.qryQueryBuilder.ExpressionEditor = null;
            this.qryQueryBuilder.FieldListOptions.DescriptionColumnOptions.Color = Color.LightBlue;
            this.qryQueryBuilder.FieldListOptions.MarkColumnOptions.PKIcon = ((Image)(resources.GetObject("resource.PKIcon")));
            this.qryQueryBuilder.FieldListOptions.NameColumnOptions.Color = SystemColors.WindowText;
            this.qryQueryBuilder.FieldListOptions.NameColumnOptions.PKColor = SystemColors.WindowText;
            this.qryQueryBuilder.FieldListOptions.TypeColumnOptions.Color = SystemColors.GrayText;
            this.qryQueryBuilder.MetadataProvider = null;
            this.qryQueryBuilder.MetadataTreeOptions.ImageList = null;
            this.qryQueryBuilder.MetadataTreeOptions.ProceduresNodeText = null;
            this.qryQueryBuilder.MetadataTreeOptions.SynonymsNodeText = null;
            this.qryQueryBuilder.MetadataTreeOptions.TablesNodeText = null;
            this.qryQueryBuilder.MetadataTreeOptions.ViewsNodeText = null;
            ((Control)this.qryQueryBuilder).Name = "qryQueryBuilder";
            this.qryQueryBuilder.QueryStructureTreeOptions.ImageList = null;
            this.qryQueryBuilder.SleepModeText = null;
            this.qryQueryBuilder.SnapSize = new Size(5, 5);
            this.qryQueryBuilder.SyntaxProvider = null;
            this.qryQueryBuilder.TreeFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            // 
            // tabQueryBuilder
            // 
            resources.ApplyResources(this.tabQueryBuilder, "tabQueryBuilder");
            this.tabQueryBuilder.Controls.Add(this.tabQueryBuilderPage);
            this.tabQueryBuilder.Controls.Add(this.tabQueryBuilderPreview);
            this.tabQueryBuilder.Name = "tabQueryBuilder";
            this.tabQueryBuilder.SelectedIndex = 0;
            this.tabQueryBuilder.SelectedTab = this.tabQueryBuilderPage;
            // 
            // tabQueryBuilderPage
            // 
            resources.ApplyResources(this.tabQueryBuilderPage, "tabQueryBuilderPage");
            this.tabQueryBuilderPage.BackColor = Color.White;
            this.tabQueryBuilderPage.Controls.Add(this.qryQueryBuilder);
            this.tabQueryBuilderPage.Displayed = true;
            this.tabQueryBuilderPage.ImageIndex = -1;
            this.tabQueryBuilderPage.IsHighlighted = false;
            this.tabQueryBuilderPage.Name = "tabQueryBuilderPage";
            // 
            // tabQueryBuilderPreview
            // 
            resources.ApplyResources(this.tabQueryBuilderPreview, "tabQueryBuilderPreview");
            this.tabQueryBuilderPreview.BackColor = Color.White;
            this.tabQueryBuilderPreview.Displayed = true;
            this.tabQueryBuilderPreview.ImageIndex = -1;
            this.tabQueryBuilderPreview.IsHighlighted = false;
            this.tabQueryBuilderPreview.Name = "tabQueryBuilderPreview";
            // 
            // sptMain
            // 
            resources.ApplyResources(this.sptMain, "sptMain");
            this.sptMain.Name = "sptMain";
            this.sptMain.Panel1.Controls.Add(this.tabQueryBuilder);
            this.sptMain.Panel2.Controls.Add(this.txtSqlQuery);
            // 
            // QueryBuilder
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.sptMain);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnExecute);
            this.Name = "QueryBuilder";
            this.UseAutoSizeSetting = true;
            this.tabQueryBuilder.ResumeLayout(false);
            this.tabQueryBuilderPage.ResumeLayout(false);
            this.sptMain.Panel1.ResumeLayout(false);
            this.sptMain.Panel2.ResumeLayout(false);
            this.sptMain.Panel2.PerformLayout();
            this.sptMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

    }
}

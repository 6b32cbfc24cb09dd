/*
 * Shows a document's version history in a grid and acts as a passive view. Each button,
 * context-menu item, grid delete and selection change goes through a protected On... method that
 * raises a matching public event, and the presenter given to the constructor decides what happens.
 * The presenter registers the view on the first idle pass after loading. It then drives the form
 * through setter-only properties and through ManageDocumentVersionData, which binds the grid, and
 * reads the selection back through SelectedDocumentVersions. Dispose unhooks the designer's
 * handlers and unregisters the view before disposing the components.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using Telerik.WinControls.UI;

namespace Almevan.Shared.UI
{
    public partial class ManageDocumentVersion : BaseForm, IManageDocumentVersionView
    {
        /// <summary>
        /// These strings must equal the Name set on the grid columns in InitializeComponent,
        /// because InitializeDisplay looks the columns up by them.
        /// </summary>
        private static string COLUMN_VERSION = "Version";
        private static string COLUMN_DATE = "Date";
        /// <summary>
        /// Kept so the view can be registered after loading and unregistered again in Dispose.
        /// </summary>
        private ManageDocumentVersionPresenter _presenter;
        /// <summary>
        /// Backing field for ManageDocumentVersionData; only its DocumentVersions list is bound to
        /// the grid.
        /// </summary>
        private ManageDocumentVersionModel _manageDocumentVersion;
        /// <summary>
        /// Each event is raised only by its On... method, which does nothing when no handler is
        /// attached.
        /// </summary>
        public event EventHandler<EventArgs> Close_Clicked;
        public event EventHandler<EventArgs> View_Clicked;
        public event EventHandler<EventArgs> Restore_Clicked;
        public event EventHandler<EventArgs> SaveAs_Clicked;
        public event EventHandler<EventArgs> CompareWithWorkingCopy_Clicked;
        public event EventHandler<EventArgs> CompareVersions_Clicked;
        public event EventHandler<EventArgs> Delete_Clicked;
        public event EventHandler<EventArgs> DeleteAll_Clicked;
        public event EventHandler<EventArgs> Selection_Changed;
        public event EventHandler<EventArgs> View_Closed;
        

        public ManageDocumentVersion(ManageDocumentVersionPresenter presenter)
        {
            _presenter = presenter;

            // InitializeComponent has to run before InitializeDisplay, which indexes grid columns
            // created here.
            InitializeComponent();
            InitializeDisplay();
            // Set after InitializeComponent so it replaces the Professional render mode the
            // designer assigned.
            ctxVersions.Renderer = MenuRenderer.Instance;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Registration is postponed to the first moment the message loop goes idle after the
            // base load handling, rather than done inside OnLoad.
            Application.Idle += View_Load;
        }

        private void View_Load(object sender, System.EventArgs e)
        {
            // Idle fires again and again, so the handler removes itself first to make registration
            // happen once.
            Application.Idle -= View_Load;
            _presenter.RegisterView(
                (IManageDocumentVersionView)this,
                Resources.Resource.ResourceManager);
        }

        private void ManageDocumentVersion_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The form itself is passed as sender, not the object that raised FormClosed.
            this.OnView_Closed(this, e);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.OnClose_Clicked(sender, e);
        }

        private void btnView_Click(object sender, EventArgs e)
        {
            this.OnView_Clicked(sender, e);
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            this.OnRestore_Clicked(sender, e);
        }

        private void btnSaveAs_Click(object sender, EventArgs e)
        {
            this.OnSaveAs_Clicked(sender, e);
        }

        private void ctxVersionsCompareWithWorkingCopy_Click(object sender, EventArgs e)
        {
            this.OnCompareWithWorkingCopy_Clicked(sender, e);
        }

        private void ctxVersionsCompareVersions_Click(object sender, EventArgs e)
        {
            this.OnCompareVersions_Clicked(sender, e);
        }

        /// <summary>
        /// Despite the name, this shows or hides the menu item instead of greying it out.
        /// </summary>
        public bool CompareWithWorkingCopyEnabled
        {
            set
            {
                this.ctxVersionsCompareWithWorkingCopy.Visible = value;
            }
        }

        public bool CompareVersionsEnabled
        {
            set
            {
                this.ctxVersionsCompareVersions.Visible = value;
            }
        }


        /// <summary>
        /// The designer starts btnView and btnRestore disabled, and they stay disabled until the
        /// presenter sets these properties.
        /// </summary>
        public bool ViewEnabled
        {
            set
            {
                this.btnView.Enabled = value;
            }
        }

        public bool RestoreEnabled
        {
            set
            {
                this.btnRestore.Enabled = value;
            }
        }
        
        public ManageDocumentVersionModel ManageDocumentVersionData
        {
            get { return this._manageDocumentVersion; }
            set
            {
                this._manageDocumentVersion = value;
                // Assigning null only clears the field; the grid keeps showing the list bound
                // before.
                if(this._manageDocumentVersion != null)
                {
                    // A new BindingSource is created on every assignment. Because
                    // AutoGenerateColumns is false, only the designer's columns appear, filled by
                    // FieldName (Version, Contributor, Date, CommitComment).
                    this.grdSpecificationDefinitionVersion.DataSource = new BindingSource { DataSource = this._manageDocumentVersion.DocumentVersions };
                }
            }
        } 

        public System.Collections.Generic.List<DocumentVersionModel> SelectedDocumentVersions
        {
            get
            {
                // MultiSelect is on, so this can hold several rows, or none as an empty list.
                // Bound items that are not DocumentVersionModel are dropped, and each call builds
                // a new list.
                return this.grdSpecificationDefinitionVersion.SelectedDataBoundItems.OfType<DocumentVersionModel>().ToList();
            }
        }
        
        public void CloseManageDocumentVersion()
        {
            // Closing raises FormClosed, so subscribers receive View_Closed after this call.
            this.Close();
        }

        private void grdSpecificationDefinitionVersion_DeleteClick(object sender, GridViewCellEventArgs e)
        {
            // The GridViewCellEventArgs pass through typed as EventArgs, so a handler that needs
            // the clicked cell must cast them back.
            this.OnDelete_Clicked(sender, e);
        }

        private void grdSpecificationDefinitionVersion_DeleteAll_Clicked(object sender, EventArgs e)
        {
            this.OnDeleteAll_Clicked(sender, e);
        }

        private void grdSpecificationDefinitionVersion_SelectionChanged(object sender, EventArgs e)
        {
            this.OnSelection_Changed(sender, e);
        }

        protected void OnClose_Clicked(object sender, EventArgs e)
        {
            if(this.Close_Clicked != null)
            {
                this.Close_Clicked(sender, e);
            }
        }

        protected void OnView_Clicked(object sender, EventArgs e)
        {
            if (this.View_Clicked != null)
            {
                this.View_Clicked(sender, e);
            }
        }

        protected void OnRestore_Clicked(object sender, EventArgs e)
        {
            if (this.Restore_Clicked != null)
            {
                this.Restore_Clicked(sender, e);
            }
        }

        protected void OnSaveAs_Clicked(object sender, EventArgs e)
        {
            if (this.SaveAs_Clicked != null)
            {
                this.SaveAs_Clicked(sender, e);
            }
        }

        protected void OnCompareWithWorkingCopy_Clicked(object sender, EventArgs e)
        {
            if (this.CompareWithWorkingCopy_Clicked != null)
            {
                this.CompareWithWorkingCopy_Clicked(sender, e);
            }
        }

        protected void OnCompareVersions_Clicked(object sender, EventArgs e)
        {
            if (this.CompareVersions_Clicked != null)
            {
                this.CompareVersions_Clicked(sender, e);
            }
        }

        protected void OnDelete_Clicked(object sender, EventArgs e)
        {
            if (this.Delete_Clicked != null)
            {
                this.Delete_Clicked(sender, e);
            }
        }

        protected void OnDeleteAll_Clicked(object sender, EventArgs e)
        {
            if (this.DeleteAll_Clicked != null)
            {
                this.DeleteAll_Clicked(sender, e);
            }
        }

        protected void OnSelection_Changed(object sender, EventArgs e)
        {
            if (this.Selection_Changed != null)
            {
                this.Selection_Changed(sender, e);
            }
        }

        /// <summary>
        /// Accepts FormClosedEventArgs, but the View_Closed event is declared with plain EventArgs.
        /// </summary>
        protected void OnView_Closed(object sender, FormClosedEventArgs e)
        {
            if (this.View_Closed != null)
            {
                this.View_Closed(sender, e);
            }
        }

        private void InitializeDisplay()
        {
            // Typing Version as Decimal and Date as DateTime lets the grid sort and filter them as
            // numbers and dates, not as text, so that version 10 sorts after version 9.
            this.grdSpecificationDefinitionVersion.Columns[COLUMN_VERSION].DataType = typeof(System.Decimal);
            this.grdSpecificationDefinitionVersion.Columns[COLUMN_DATE].DataType = typeof(System.DateTime);
        }

        /// <summary>
        /// Explicit IBaseView implementation: a caller holding the interface gets the form's
        /// non-modal Show.
        /// </summary>
        void IBaseView.Show()
        {
            base.Show();
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // A new delegate for the same method and target equals the one the designer
                    // added, so each -= removes that subscription.
                    this.grdSpecificationDefinitionVersion.DeleteClick -= new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdSpecificationDefinitionVersion_DeleteClick);
                    this.grdSpecificationDefinitionVersion.DeleteAll_Clicked -= new System.EventHandler<System.EventArgs>(this.grdSpecificationDefinitionVersion_DeleteAll_Clicked);
                    this.grdSpecificationDefinitionVersion.SelectionChanged -= new System.EventHandler(this.grdSpecificationDefinitionVersion_SelectionChanged);
                    this.ctxVersionsCompareWithWorkingCopy.Click -= new System.EventHandler(this.ctxVersionsCompareWithWorkingCopy_Click);
                    this.ctxVersionsCompareVersions.Click -= new System.EventHandler(this.ctxVersionsCompareVersions_Click);
                    this.btnView.Click -= new System.EventHandler(this.btnView_Click);
                    this.btnRestore.Click -= new System.EventHandler(this.btnRestore_Click);
                    this.btnSaveAs.Click -= new System.EventHandler(this.btnSaveAs_Click);
                    this.btnClose.Click -= new System.EventHandler(this.btnClose_Click);
                    this.FormClosed -= new System.Windows.Forms.FormClosedEventHandler(this.ManageDocumentVersion_FormClosed);

                    // The presenter may be null if null was passed to the constructor, and
                    // UnregisterView is then skipped.
                    if (this._presenter != null)
                    {
                        this._presenter.UnregisterView();
                    }

                    if (this.components != null)
                    {
                        this.components.Dispose();
                    }
                }

                // Any exception thrown in the try block, including from UnregisterView or
                // base.Dispose, is caught and discarded, so Dispose itself never throws.
                base.Dispose(disposing);
            }
            catch { }
        }
    }
}

using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;
using System;
using System.Drawing;
using Telerik.WinControls.UI;
using System.Windows.Forms;

namespace Almevan.Shared.UI
{
    public class VariableFilterPatternEditorControl : GenericDialogControl, IVariableFilterPatternEditorControlView
    {

        #region Private Members

        private VariableFilterPatternEditorControlPresenter _presenter;
        private VariableFilterPatternEditorModel _variableFilterPattern;

        #endregion

        #region Events

        public event EventHandler<DataChangingEventArgs> VariableFilterPattern_PropertyChanging;
        public event EventHandler<System.ComponentModel.PropertyChangedEventArgs> VariableFilterPattern_PropertyChanged;
        public event EventHandler<EventArgs> AddVariableFilterPatternEntry_Clicked;
        public event EventHandler<ObjectEventArgs> DeleteVariableFilterPatternEntry_Clicked;
        public event EventHandler<EventArgs> DeleteAllVariableFilterPatternEntry_Clicked;
        public event EventHandler<EventArgs> OK_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;

        #endregion

        #region Public Members

        public VariableFilterPatternEditorControl(VariableFilterPatternEditorControlPresenter presenter)
        {
            _presenter = presenter;

            InitializeComponent();

            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Private Methods

        private void variableFilterPattern_PropertyChanging(object sender, System.ComponentModel.PropertyChangingEventArgs e)
        {
            OnVariableFilterPattern_PropertyChanging(sender, (e as DataChangingEventArgs));
        }

        private void variableFilterPattern_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnVariableFilterPattern_PropertyChanged(sender, e);
        }

        private void grdEntries_AddClick(object sender, EventArgs e)
        {
            OnAddVariableFilterPatternEntry_Clicked(EventArgs.Empty);
        }

        private void grdEntries_DeleteClick(object sender, GridViewCellEventArgs e)
        {
            OnDeleteVariableFilterPatternEntry_Clicked(new ObjectEventArgs(e.Row.DataBoundItem));
        }

        private void grdEntries_DeleteAll_Clicked(object sender, EventArgs e)
        {
            OnDeleteAllVariableFilterPatternEntry_Clicked(EventArgs.Empty);
        }

        private void btnOK_Click(Object sender, EventArgs e)
        {
            OnOK_clicked(EventArgs.Empty);
        }

        private void btnCancel_Click(Object sender, EventArgs e)
        {
            OnCancel_Clicked(EventArgs.Empty);
        }

        #endregion

        #region Properties

        public VariableFilterPatternEditorModel VariableFilterPattern
        {
            get
            {
                return _variableFilterPattern;
            }
            set
            {
                if (_variableFilterPattern != null)
                {
                    _variableFilterPattern.PropertyChanging -= new System.ComponentModel.PropertyChangingEventHandler(variableFilterPattern_PropertyChanging);
                    _variableFilterPattern.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(variableFilterPattern_PropertyChanged);
                }

                _variableFilterPattern = value;

                ResetVariableFilterPatternBindings();

                if (_variableFilterPattern != null)
                {
                    _variableFilterPattern.PropertyChanging += new System.ComponentModel.PropertyChangingEventHandler(variableFilterPattern_PropertyChanging);
                    _variableFilterPattern.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(variableFilterPattern_PropertyChanged);
                }
            }
        }

        #endregion

        #region Protected Methods

        protected void OnVariableFilterPattern_PropertyChanging(object sender, DataChangingEventArgs e)
        {
            if (null != VariableFilterPattern_PropertyChanging)
            {
                VariableFilterPattern_PropertyChanging(sender, e);
            }
        }

        protected void OnVariableFilterPattern_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (null != VariableFilterPattern_PropertyChanged)
            {
                VariableFilterPattern_PropertyChanged(sender, e);
            }
        }

        protected void OnAddVariableFilterPatternEntry_Clicked( EventArgs e )
        {
            if ( null != AddVariableFilterPatternEntry_Clicked )
            {
                AddVariableFilterPatternEntry_Clicked( this, e );
            }
        }

        protected void OnDeleteVariableFilterPatternEntry_Clicked(ObjectEventArgs e)
        {
            if (null != DeleteVariableFilterPatternEntry_Clicked)
            {
                DeleteVariableFilterPatternEntry_Clicked(this, e);
            }
        }

        protected void OnDeleteAllVariableFilterPatternEntry_Clicked(EventArgs e)
        {
            if (null != DeleteAllVariableFilterPatternEntry_Clicked)
            {
                DeleteAllVariableFilterPatternEntry_Clicked(this, e);
            }
        }

        protected void OnOK_clicked(EventArgs e)
        {
            if (null != OK_Clicked)
            {
                OK_Clicked(this, e);
            }
        }

        protected void OnCancel_Clicked(EventArgs e)
        {
            if (null != Cancel_Clicked)
            {
                Cancel_Clicked(this, e);
            }
        }

        #endregion

        private void ClearVariableFilterPatternBindings()
        {
            rbExclude.DataBindings.Clear();
            rbInclude.DataBindings.Clear();
            grdEntries.DataSource = null;
        }

        private void ResetVariableFilterPatternBindings()
        {
            ClearVariableFilterPatternBindings();

            if (VariableFilterPattern != null)
            {
                rbExclude.DataBindings.Add("Checked", this.VariableFilterPattern, "VariableFilterPatternTypeExcludeSelected", false, DataSourceUpdateMode.OnPropertyChanged);
                rbInclude.DataBindings.Add("Checked", this.VariableFilterPattern, "VariableFilterPatternTypeIncludeSelected", false, DataSourceUpdateMode.OnPropertyChanged);

                grdEntries.DataSource = new BindingSource
                {
                    DataSource = this.VariableFilterPattern.Entries,
                };
            }
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ClearVariableFilterPatternBindings();
                    grdEntries.AddClick -= new EventHandler<EventArgs>(grdEntries_AddClick);
                    grdEntries.DeleteClick -= new EventHandler<GridViewCellEventArgs>(grdEntries_DeleteClick);
                    grdEntries.DeleteAll_Clicked -= new EventHandler<EventArgs>(grdEntries_DeleteAll_Clicked);
                    btnOK.Click -= new EventHandler(this.btnOK_Click);
                    btnCancel.Click -= new EventHandler(this.btnCancel_Click);

                    if (_variableFilterPattern != null)
                    {
                        _variableFilterPattern.PropertyChanging -= new System.ComponentModel.PropertyChangingEventHandler(variableFilterPattern_PropertyChanging);
                        _variableFilterPattern.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(variableFilterPattern_PropertyChanged);
                    }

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Almevan.Shared.UI.CustomCheckBoxColumn gridViewCheckBoxColumn = new Almevan.Shared.UI.CustomCheckBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewCheckBoxColumn gridViewCheckBoxColumn1 = new Telerik.WinControls.UI.GridViewCheckBoxColumn();
            Almevan.Shared.UI.CustomDeleteColumn gridViewImageColumn = new Almevan.Shared.UI.CustomDeleteColumn();
            this.grdEntries = new CxGridView();
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.rbExclude = new System.Windows.Forms.RadioButton();
            this.rbInclude = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.grdEntries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdEntries.MasterTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // grdEntries
            // 
            this.grdEntries.AccessibleName = "grdEntries";
            this.grdEntries.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdEntries.AllowUserToAddRows = true;
            this.grdEntries.AllowUserToDeleteRows = true;
            this.grdEntries.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdEntries.BackColor = System.Drawing.Color.White;
            this.grdEntries.DrawBorders = true;
            this.grdEntries.Location = new System.Drawing.Point(27, 45);
            // 
            // 
            // 
            this.grdEntries.MasterTemplate.AllowAddNewRow = false;
            this.grdEntries.MasterTemplate.AllowCellContextMenu = false;
            this.grdEntries.MasterTemplate.AllowColumnChooser = false;
            this.grdEntries.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdEntries.MasterTemplate.AllowColumnReorder = false;
            this.grdEntries.MasterTemplate.AllowDeleteRow = false;
            this.grdEntries.MasterTemplate.AllowDragToGroup = false;
            this.grdEntries.MasterTemplate.AllowRowResize = false;
            this.grdEntries.MasterTemplate.AutoGenerateColumns = false;
            this.grdEntries.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewCheckBoxColumn.AllowResize = false;
            gridViewCheckBoxColumn.AllowSort = false;
            gridViewCheckBoxColumn.FieldName = "Enabled";
            gridViewCheckBoxColumn.HeaderText = "";
            gridViewCheckBoxColumn.MinWidth = 37;
            gridViewCheckBoxColumn.Name = "Enabled";
            gridViewCheckBoxColumn.Width = 37;
            gridViewTextBoxColumn.FieldName = "Pattern";
            gridViewTextBoxColumn.HeaderText = "PATTERN";
            gridViewTextBoxColumn.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn.MinWidth = 100;
            gridViewTextBoxColumn.Name = "Pattern";
            gridViewTextBoxColumn.Width = 200;
            gridViewCheckBoxColumn1.AllowResize = false;
            gridViewCheckBoxColumn1.FieldName = "CaseSensitive";
            gridViewCheckBoxColumn1.HeaderText = "MATCH CASE";
            gridViewCheckBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewCheckBoxColumn1.MinWidth = 100;
            gridViewCheckBoxColumn1.Name = "CaseSensitive";
            gridViewCheckBoxColumn1.Width = 100;
            gridViewImageColumn.AllowResize = false;
            gridViewImageColumn.AllowSort = false;
            gridViewImageColumn.HeaderText = "";
            gridViewImageColumn.MinWidth = 30;
            gridViewImageColumn.Name = "Delete";
            gridViewImageColumn.Width = 30;
            this.grdEntries.MasterTemplate.Columns.Add(gridViewCheckBoxColumn);
            this.grdEntries.MasterTemplate.Columns.Add(gridViewTextBoxColumn);
            this.grdEntries.MasterTemplate.Columns.Add(gridViewCheckBoxColumn1);
            this.grdEntries.MasterTemplate.Columns.Add(gridViewImageColumn);
            this.grdEntries.MasterTemplate.EnableGrouping = false;
            this.grdEntries.MasterTemplate.ShowFilteringRow = false;
            this.grdEntries.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdEntries.Name = "grdEntries";
            this.grdEntries.Size = new System.Drawing.Size(365, 216);
            this.grdEntries.TabIndex = 0;
            this.grdEntries.ThemeName = "AlmevanTheme";
            this.grdEntries.AddClick += new System.EventHandler<System.EventArgs>(this.grdEntries_AddClick);
            this.grdEntries.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdEntries_DeleteClick);
            this.grdEntries.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdEntries_DeleteAll_Clicked);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleName = "btnCancel";
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(239, 267);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.AccessibleName = "btnOK";
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.ButtonStyle = ButtonStyle.Highlight;
            this.btnOK.Location = new System.Drawing.Point(317, 267);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // rbExclude
            // 
            this.rbExclude.AccessibleName = "rbExclude";
            this.rbExclude.AutoSize = true;
            this.rbExclude.Location = new System.Drawing.Point(8, 3);
            this.rbExclude.Name = "rbExclude";
            this.rbExclude.Size = new System.Drawing.Size(63, 17);
            this.rbExclude.TabIndex = 4;
            this.rbExclude.Text = "Exclude";
            this.rbExclude.UseVisualStyleBackColor = true;
            // 
            // rbInclude
            // 
            this.rbInclude.AccessibleName = "rbInclude";
            this.rbInclude.AutoSize = true;
            this.rbInclude.Location = new System.Drawing.Point(8, 22);
            this.rbInclude.Name = "rbInclude";
            this.rbInclude.Size = new System.Drawing.Size(60, 17);
            this.rbInclude.TabIndex = 5;
            this.rbInclude.Text = "Include";
            this.rbInclude.UseVisualStyleBackColor = true;
            // 
            // VariableFilterPatternEditorControl
            // 
            this.AccessibleName = "VariableFilterPatternEditorControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.grdEntries);
            this.Controls.Add(this.rbInclude);
            this.Controls.Add(this.rbExclude);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Name = "VariableFilterPatternEditorControl";
            this.Size = new System.Drawing.Size(400, 300);
            ((System.ComponentModel.ISupportInitialize)(this.grdEntries.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdEntries)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


        #endregion

        private CxGridView grdEntries;
        private Button btnCancel;
        private Button btnOK;
        private System.Windows.Forms.RadioButton rbExclude;
        private System.Windows.Forms.RadioButton rbInclude;
    }
}

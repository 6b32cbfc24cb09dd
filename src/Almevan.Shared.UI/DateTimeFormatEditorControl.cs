using System;
using System.Windows.Forms;
using Almevan.Shared.Entity;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;
using Telerik.WinControls.UI;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Editor of the custom date/time formats of an unstructured data variable, shown in a <see cref="GenericDialog"/>:
    /// the formats (each one enabled or not) and whether only they are used. OK closes the dialog with its result OK.
    /// </summary>
    public class DateTimeFormatEditorControl : GenericDialogControl, IDateTimeFormatEditorControlView
    {
        #region Member Variables

        private DateTimeFormatEditorControlPresenter _presenter;
        private DateTimeFormatEditorModel _data;

        #endregion

        #region Constructor

        /// <summary>
        /// Create the editor and register it with its presenter.
        /// </summary>
        public DateTimeFormatEditorControl(DateTimeFormatEditorControlPresenter presenter)
        {
            _presenter = presenter;

            InitializeComponent();

            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets the formats edited.
        /// </summary>
        public DateTimeFormatEditorModel Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
                ResetDataBindings();
            }
        }

        #endregion

        #region Event Handlers

        private void grdEntries_AddClick(object sender, EventArgs e)
        {
            if (_data != null)
            {
                _data.Entries.Add(new CustomDateTimeFormatEntry { Enabled = true, Format = string.Empty });
            }
        }

        private void grdEntries_DeleteClick(object sender, GridViewCellEventArgs e)
        {
            CustomDateTimeFormatEntry entry = e.Row != null ? e.Row.DataBoundItem as CustomDateTimeFormatEntry : null;
            if (_data != null && entry != null)
            {
                _data.Entries.Remove(entry);
            }
        }

        private void grdEntries_DeleteAll_Clicked(object sender, EventArgs e)
        {
            if (_data != null)
            {
                _data.Entries.Clear();
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            CloseParentForm(DialogResult.OK);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            CloseParentForm(DialogResult.Cancel);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Close the hosting dialog with the given result (the presenter reads it when the dialog has closed).
        /// </summary>
        private void CloseParentForm(DialogResult dialogResult)
        {
            Form form = ParentForm;
            if (form != null)
            {
                form.DialogResult = dialogResult;
                form.Close();
            }
        }

        private void ClearDataBindings()
        {
            chkOnlyUseCustomEntries.DataBindings.Clear();
            grdEntries.DataSource = null;
        }

        private void ResetDataBindings()
        {
            ClearDataBindings();

            if (_data != null)
            {
                chkOnlyUseCustomEntries.DataBindings.Add("Checked", _data, "OnlyUseCustomEntries", false, DataSourceUpdateMode.OnPropertyChanged);
                grdEntries.DataSource = new BindingSource { DataSource = _data.Entries };
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ClearDataBindings();
                    grdEntries.AddClick -= grdEntries_AddClick;
                    grdEntries.DeleteClick -= grdEntries_DeleteClick;
                    grdEntries.DeleteAll_Clicked -= grdEntries_DeleteAll_Clicked;
                    btnOK.Click -= btnOK_Click;
                    btnCancel.Click -= btnCancel_Click;

                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                catch
                {
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            CustomCheckBoxColumn gridViewCheckBoxColumn = new CustomCheckBoxColumn();
            GridViewTextBoxColumn gridViewTextBoxColumn = new GridViewTextBoxColumn();
            CustomDeleteColumn gridViewImageColumn = new CustomDeleteColumn();
            this.grdEntries = new CxGridView();
            this.chkOnlyUseCustomEntries = new CxCheckBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdEntries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdEntries.MasterTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // grdEntries
            // 
            this.grdEntries.AccessibleName = "grdEntries";
            this.grdEntries.AccessibleRole = AccessibleRole.Table;
            this.grdEntries.AllowUserToAddRows = true;
            this.grdEntries.AllowUserToDeleteRows = true;
            this.grdEntries.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grdEntries.BackColor = System.Drawing.Color.White;
            this.grdEntries.Location = new System.Drawing.Point(12, 12);
            this.grdEntries.MasterTemplate.AllowAddNewRow = false;
            this.grdEntries.MasterTemplate.AllowColumnReorder = false;
            this.grdEntries.MasterTemplate.AllowDeleteRow = false;
            this.grdEntries.MasterTemplate.AutoGenerateColumns = false;
            this.grdEntries.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
            gridViewCheckBoxColumn.AllowResize = false;
            gridViewCheckBoxColumn.AllowSort = false;
            gridViewCheckBoxColumn.FieldName = "Enabled";
            gridViewCheckBoxColumn.HeaderText = "";
            gridViewCheckBoxColumn.MinWidth = 37;
            gridViewCheckBoxColumn.Name = "Enabled";
            gridViewCheckBoxColumn.Width = 37;
            gridViewTextBoxColumn.FieldName = "Format";
            gridViewTextBoxColumn.HeaderText = "FORMAT";
            gridViewTextBoxColumn.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn.MinWidth = 100;
            gridViewTextBoxColumn.Name = "Format";
            gridViewTextBoxColumn.Width = 300;
            gridViewImageColumn.AllowResize = false;
            gridViewImageColumn.AllowSort = false;
            gridViewImageColumn.HeaderText = "";
            gridViewImageColumn.MinWidth = 30;
            gridViewImageColumn.Name = "Delete";
            gridViewImageColumn.Width = 30;
            this.grdEntries.MasterTemplate.Columns.Add(gridViewCheckBoxColumn);
            this.grdEntries.MasterTemplate.Columns.Add(gridViewTextBoxColumn);
            this.grdEntries.MasterTemplate.Columns.Add(gridViewImageColumn);
            this.grdEntries.MasterTemplate.EnableGrouping = false;
            this.grdEntries.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdEntries.Name = "grdEntries";
            this.grdEntries.Size = new System.Drawing.Size(456, 240);
            this.grdEntries.TabIndex = 0;
            this.grdEntries.AddClick += new EventHandler<EventArgs>(this.grdEntries_AddClick);
            this.grdEntries.DeleteClick += new EventHandler<GridViewCellEventArgs>(this.grdEntries_DeleteClick);
            this.grdEntries.DeleteAll_Clicked += new EventHandler<EventArgs>(this.grdEntries_DeleteAll_Clicked);
            // 
            // chkOnlyUseCustomEntries
            // 
            this.chkOnlyUseCustomEntries.AccessibleName = "chkOnlyUseCustomEntries";
            this.chkOnlyUseCustomEntries.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.chkOnlyUseCustomEntries.AutoSize = true;
            this.chkOnlyUseCustomEntries.Location = new System.Drawing.Point(12, 264);
            this.chkOnlyUseCustomEntries.Name = "chkOnlyUseCustomEntries";
            this.chkOnlyUseCustomEntries.Size = new System.Drawing.Size(200, 17);
            this.chkOnlyUseCustomEntries.TabIndex = 1;
            this.chkOnlyUseCustomEntries.Text = "Only use the custom formats";
            this.chkOnlyUseCustomEntries.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.AccessibleName = "btnOK";
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.ButtonStyle = ButtonStyle.Highlight;
            this.btnOK.Location = new System.Drawing.Point(312, 292);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleName = "btnCancel";
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Location = new System.Drawing.Point(393, 292);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // DateTimeFormatEditorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.grdEntries);
            this.Controls.Add(this.chkOnlyUseCustomEntries);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MinimumSize = new System.Drawing.Size(380, 200);
            this.Name = "DateTimeFormatEditorControl";
            this.Size = new System.Drawing.Size(480, 327);
            ((System.ComponentModel.ISupportInitialize)(this.grdEntries.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdEntries)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private CxGridView grdEntries;
        private CxCheckBox chkOnlyUseCustomEntries;
        private Button btnOK;
        private Button btnCancel;

        #endregion
    }
}

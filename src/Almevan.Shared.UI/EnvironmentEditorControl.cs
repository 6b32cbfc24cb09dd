/*
 * A dialog that edits a list of environments in a grid with name, description and delete columns,
 * bound to the model's Environments collection. Button clicks, grid delete actions and model
 * property changes are re-raised as events for the presenter. The constructor builds the controls
 * and then registers with the presenter, and Dispose unregisters it. Setting EnvironmentEditor
 * moves the PropertyChanged subscription from the old model to the new one and rebinds the grid. A
 * close from the window frame is cancelled and reported as an Abort quit, so only
 * CloseEnvironmentEditorControl really closes the form.
 */
using System;
using System.Windows.Forms;
using Almevan.Shared.Util;
using System.ComponentModel;
using Almevan.Shared.UI.Presentation;
using Telerik.WinControls.UI;

// ReSharper disable StringLiteralTypo
namespace Almevan.Shared.UI
{
    public class EnvironmentEditorControl : BaseForm, IEnvironmentEditorControlView
    {
        /// <summary>
        /// Registered in the constructor after the controls exist, and unregistered in Dispose.
        /// </summary>
        private readonly EnvironmentEditorControlPresenter _presenter;

        private EnvironmentEditorControlModel _environmentEditor;

        private IContainer components;
        private CxGridView grdEnvironments;
        private Button btnOk;
        private Button btnCancel;
        private LinkLabel lblDescription;

        public EnvironmentEditorControlModel EnvironmentEditor
        {
            get => _environmentEditor;
            set
            {
                // Unsubscribing the old model first means a replaced model stops reaching this
                // view, and assigning the same instance twice still leaves only one subscription.
                if (_environmentEditor != null)
                {
                    _environmentEditor.PropertyChanged -= OnGeneratorSettings_PropertyChanged;
                }

                _environmentEditor = value;
                // Rebinding happens before the null check, so a null model leaves the grid with no
                // data source and no handler attached.
                ResetEnvironmentEditorBindings();

                if (_environmentEditor == null)
                {
                    return;
                }

                _environmentEditor.PropertyChanged += OnGeneratorSettings_PropertyChanged;
            }
        }

        public event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;
        public event EventHandler<QuitClickedEventArgs> Quit_Clicked;
        public event EventHandler<ObjectEventArgs> DeleteEnvironment_Clicked;
        public event EventHandler<EventArgs> DeleteEnvironments_Clicked;

        public EnvironmentEditorControl(EnvironmentEditorControlPresenter presenter)
        {
            _presenter = presenter;

            InitializeComponent();
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        public void CloseEnvironmentEditorControl()
        {
            // FormClosing cancels every close, so Close would only raise Quit_Clicked again unless
            // this handler is removed first.
            FormClosing -= EnvironmentEditorControl_FormClosing;
            Close();
        }

        private void OnGeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The model stays as the sender rather than this form.
            GeneratorSettings_PropertyChanged?.Invoke(sender, e);
        }

        private void EnvironmentEditorControl_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close not started by CloseEnvironmentEditorControl, such as one from the title
            // bar, is cancelled and reported as Abort.
            e.Cancel = true;
            Quit_Clicked?.Invoke(sender, new QuitClickedEventArgs(DialogResult.Abort));
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            OnQuit_Clicked(new QuitClickedEventArgs(DialogResult.Cancel));
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            OnQuit_Clicked(new QuitClickedEventArgs(DialogResult.OK));
        }

        private void grdEnvironments_DeleteClick(object sender, GridViewCellEventArgs e)
        {
            // The item comes from the grid's current selection, not from the cell arguments in e.
            OnDeleteEnvironment_Clicked(
                new ObjectEventArgs(grdEnvironments.SelectedDataBoundItem));
        }

        private void grdEnvironments_DeleteAll_Clicked(object sender, EventArgs e)
        {
            OnDeleteEnvironments_Clicked(e);
        }

        private void OnQuit_Clicked(QuitClickedEventArgs e)
        {
            Quit_Clicked?.Invoke(this, e);
        }

        private void OnDeleteEnvironment_Clicked(ObjectEventArgs e)
        {
            DeleteEnvironment_Clicked?.Invoke(this, e);
        }

        private void OnDeleteEnvironments_Clicked(EventArgs e)
        {
            DeleteEnvironments_Clicked?.Invoke(this, e);
        }

        private void lnkEnvironmentDescription_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // A failure to start the process is logged and swallowed, so the click never
                // throws out of the handler.
                System.Diagnostics.Process.Start(
                    "https://vendor.example/help-center/v3/workgroup/test-scenarios/variables/user-defined-variables/generators/environment-variables/\u200E");
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void ClearEnvironmentEditorBindings()
        {
            grdEnvironments.DataSource = null;
        }

        private void ResetEnvironmentEditorBindings()
        {
            ClearEnvironmentEditorBindings();

            if (EnvironmentEditor != null)
            {
                // A new BindingSource per model keeps the grid from holding on to the previous
                // model's list.
                grdEnvironments.DataSource = new BindingSource { DataSource = EnvironmentEditor.Environments };
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
                // Unregistering only when disposing is true keeps finalizer-time disposal from
                // touching the managed presenter.
                _presenter?.UnregisterView();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Name and Description columns bind by FieldName to properties of each environment
        /// item. Name input is capped at 156 characters, and the delete column is fixed at 30
        /// pixels.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var gridViewTextBoxColumn1 = new GridViewTextBoxColumn();
            var gridViewTextBoxColumn2 = new GridViewTextBoxColumn();
            var gridViewDeleteColumn = new Shared.UI.CustomDeleteColumn();
            var resources = new ComponentResourceManager(typeof(EnvironmentEditorControl));
            grdEnvironments = new Shared.UI.CxGridView();
            btnOk = new Button();
            btnCancel = new Button();
            lblDescription = new LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(grdEnvironments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grdEnvironments.MasterTemplate)).BeginInit();
            SuspendLayout();
            //
            // grdEnvironments
            //
            grdEnvironments.AccessibleName = "grdEnvironments";
            grdEnvironments.AccessibleRole = AccessibleRole.Table;
            grdEnvironments.AddRowOnAddClick = true;
            grdEnvironments.AllowUserToAddRows = true;
            grdEnvironments.AllowUserToDeleteRows = true;
            grdEnvironments.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            grdEnvironments.AutoScroll = true;
            grdEnvironments.BackColor = System.Drawing.Color.White;
            grdEnvironments.Location = new System.Drawing.Point(3, 46);
            // 
            // grdEnvironments.MasterTemplate
            // 
            grdEnvironments.MasterTemplate.AllowAddNewRow = false;
            grdEnvironments.MasterTemplate.AllowDragToGroup = false;
            grdEnvironments.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
            gridViewTextBoxColumn1.FieldName = "Name";
            gridViewTextBoxColumn1.HeaderText = "NAME";
            gridViewTextBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn1.MaxLength = 156;
            gridViewTextBoxColumn1.MinWidth = 150;
            gridViewTextBoxColumn1.Name = "Name";
            gridViewTextBoxColumn1.Width = 154;
            gridViewTextBoxColumn2.FieldName = "Description";
            gridViewTextBoxColumn2.HeaderText = "DESCRIPTION";
            gridViewTextBoxColumn2.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn2.MinWidth = 150;
            gridViewTextBoxColumn2.Name = "Description";
            gridViewTextBoxColumn2.Width = 436;
            gridViewDeleteColumn.AllowResize = false;
            gridViewDeleteColumn.AllowSort = false;
            gridViewDeleteColumn.HeaderText = "";
            gridViewDeleteColumn.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewDeleteColumn.ImageAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewDeleteColumn.MaxWidth = 30;
            gridViewDeleteColumn.MinWidth = 30;
            gridViewDeleteColumn.Name = "Delete";
            gridViewDeleteColumn.StretchVertically = false;
            gridViewDeleteColumn.Width = 30;
            grdEnvironments.MasterTemplate.Columns.Add(gridViewTextBoxColumn1);
            grdEnvironments.MasterTemplate.Columns.Add(gridViewTextBoxColumn2);
            grdEnvironments.MasterTemplate.Columns.Add(gridViewDeleteColumn);
            grdEnvironments.MasterTemplate.ShowRowHeaderColumn = false;
            grdEnvironments.Name = "grdEnvironments";
            grdEnvironments.ShowGroupPanel = false;
            grdEnvironments.Size = new System.Drawing.Size(619, 354);
            grdEnvironments.TabIndex = 0;
            grdEnvironments.Text = "cxGridView1";
            grdEnvironments.ThemeName = "AlmevanTheme";
            grdEnvironments.DeleteClick += grdEnvironments_DeleteClick;
            grdEnvironments.DeleteAll_Clicked += grdEnvironments_DeleteAll_Clicked;
            // 
            // btnOk
            // 
            btnOk.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            btnOk.BackColor = System.Drawing.SystemColors.Control;
            btnOk.ButtonStyle = ButtonStyle.Highlight;
            btnOk.Location = new System.Drawing.Point(537, 406);
            btnOk.Name = "btnOk";
            btnOk.Size = new System.Drawing.Size(75, 23);
            btnOk.TabIndex = 1;
            btnOk.Text = "OK";
            btnOk.UseVisualStyleBackColor = false;
            btnOk.Click += btnOk_Click;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            btnCancel.Location = new System.Drawing.Point(456, 406);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            // 
            // lblDescription
            // 
            lblDescription.ActiveLinkColor = System.Drawing.Color.FromArgb(144, 180, 62);
            lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            lblDescription.DisabledLinkColor = System.Drawing.Color.FromArgb(208, 202, 194);
            lblDescription.LinkArea = new System.Windows.Forms.LinkArea(156, 13);
            lblDescription.LinkBehavior = LinkBehavior.HoverUnderline;
            lblDescription.LinkColor = System.Drawing.Color.FromArgb(22, 116, 178);
            lblDescription.Location = new System.Drawing.Point(3, 2);
            lblDescription.Name = "lblDescription";
            lblDescription.Padding = new System.Windows.Forms.Padding(8);
            lblDescription.Size = new System.Drawing.Size(619, 41);
            lblDescription.TabIndex = 3;
            lblDescription.TabStop = true;
            lblDescription.Text = resources.GetString("lblDescription.Text");
            lblDescription.UseCompatibleTextRendering = true;
            lblDescription.VisitedLinkColor = System.Drawing.Color.FromArgb(51, 153, 255);
            lblDescription.LinkClicked += lnkEnvironmentDescription_LinkClicked;
            // 
            // EnvironmentEditorControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size(624, 441);
            Controls.Add(lblDescription);
            Controls.Add(btnCancel);
            Controls.Add(btnOk);
            Controls.Add(grdEnvironments);
            MinimumSize = new System.Drawing.Size(400, 300);
            Name = "EnvironmentEditorControl";
            Text = "Environment Editor";
            FormClosing += EnvironmentEditorControl_FormClosing;
            ((System.ComponentModel.ISupportInitialize)(grdEnvironments.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(grdEnvironments)).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// The explicit interface member sends IBaseView.Show to the form's modeless Show.
        /// </summary>
        void IBaseView.Show()
        {
            base.Show();
        }
    }
}

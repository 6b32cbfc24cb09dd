/*
 * Shows a drop-down of named database connections and a link that opens the connection editor,
 * serving as the view of DataAccessConnectionInformationControlPresenter. The presenter registers
 * itself with this control once the child controls exist and unregisters on disposal. The combo
 * box's SelectedValue is bound two-way to the model's DatabaseConnectionName, where the value is a
 * connection's Name. The model's PropertyChanged events and the link clicks are passed on as this
 * control's public events. Setting DataAccessConnectionInformation moves the event subscription
 * and the binding to the new model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Connectors.Mirth3.UI.Presentation;
using Resource = Almevan.Connectors.Mirth3.Resources.Resource;

namespace Almevan.Connectors.Mirth3.UI
{
    /// <summary>
    /// Lets the user choose the named database connection of the Mirth 3 database.
    /// </summary>
    public class DataAccessConnectionInformationControl : BaseControl, IDataAccessConnectionInformationControlView
    {
        /// <summary>
        /// Kept so Dispose can unregister the view from the presenter.
        /// </summary>
        private DataAccessConnectionInformationControlPresenter _presenter;
        private DataAccessConnectionInformationModel _dataAccessConnectionInformation;

        public event EventHandler<PropertyChangedEventArgs> DataAccessConnectionInformation_PropertyChanged;
        public event EventHandler<EventArgs> OpenDatabaseConnectionEditor_Clicked;

        public DataAccessConnectionInformationControl(DataAccessConnectionInformationControlPresenter presenter)
        {
            _presenter = presenter;

            InitializeComponent();

            // Must follow InitializeComponent, since the presenter may touch the combo box and
            // link as soon as it is registered.
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        private void DataAccessConnectionInformationModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Mono's bindings follow no PropertyChanged of their object: the box reads the database the connection holds again.
            ReadBindings(cbxDatabaseConnection);
            // Forwards with the model as sender, so listeners see which object changed.
            OnDataAccessConnectionInformation_PropertyChanged(sender, e);
        }

        private void btnOpenDatabaseConnectionEditor_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnOpenDatabaseConnectionEditor_Clicked(sender, e);
        }

        public DataAccessConnectionInformationModel DataAccessConnectionInformation
        {
            get
            {
                return _dataAccessConnectionInformation;
            }

            set
            {
                // Unsubscribing from the previous model keeps it from calling into this control
                // after it is replaced.
                if (_dataAccessConnectionInformation != null)
                {
                    _dataAccessConnectionInformation.PropertyChanged -= DataAccessConnectionInformationModel_PropertyChanged;
                }

                _dataAccessConnectionInformation = value;
                // The binding is rebuilt before the new subscription, and null leaves the combo
                // box unbound.
                ResetAllBinding();

                if (_dataAccessConnectionInformation != null)
                {
                    _dataAccessConnectionInformation.PropertyChanged += DataAccessConnectionInformationModel_PropertyChanged;
                }
            }
        }

        public List<DatabaseConnection> DatabaseConnections
        {
            get
            {
                // Returns null when no list has been set or the source is of another type.
                return this.cbxDatabaseConnection.DataSource as List<DatabaseConnection>;
            }
            set
            {
                // Both members are set before DataSource, so the new list shows and selects by
                // Name; with a connection named "Main", SelectedValue is "Main".
                this.cbxDatabaseConnection.DisplayMember = "Name";
                this.cbxDatabaseConnection.ValueMember = "Name";
                this.cbxDatabaseConnection.DataSource = value;
            }
        }

        public DatabaseConnectionEditorPresenter ShowDatabaseConnectionEditor(DatabaseConnectionEditorModel data)
        {
            return Almevan.Shared.UI.NavigationManager.Instance.ShowDatabaseConnectionEditor(this.TopForm, data);
        }

        protected void OnDataAccessConnectionInformation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            DataAccessConnectionInformation_PropertyChanged?.Invoke(sender, e);
        }

        protected void OnOpenDatabaseConnectionEditor_Clicked(object sender, EventArgs e)
        {
            OpenDatabaseConnectionEditor_Clicked?.Invoke(sender, e);
        }

        private void ClearAllBinding()
        {
            this.cbxDatabaseConnection.DataBindings.Clear();
        }

        private void ResetAllBinding()
        {
            ClearAllBinding();

            if (DataAccessConnectionInformation != null)
            {
                // OnPropertyChanged writes every change of selection to the model at once, and an
                // empty selection is written as null rather than as DBNull.
                this.cbxDatabaseConnection.DataBindings.Add(new Binding("SelectedValue", DataAccessConnectionInformation, "DatabaseConnectionName", false, DataSourceUpdateMode.OnPropertyChanged) { DataSourceNullValue = null });
            }
        }

        /// <summary>
        /// Order: detach the link handler, drop the binding, unregister from the presenter,
        /// unsubscribe from the model, then dispose designer components and the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    this.btnOpenDatabaseConnectionEditor.LinkClicked -= btnOpenDatabaseConnectionEditor_LinkClicked;
                    ClearAllBinding();

                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }

                    if (_dataAccessConnectionInformation != null)
                    {
                        _dataAccessConnectionInformation.PropertyChanged -= DataAccessConnectionInformationModel_PropertyChanged;
                    }

                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                // Any exception thrown while disposing, including one from the base class, is
                // caught and ignored.
                base.Dispose(disposing);
            }
            catch
            {
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Link label whose click raises OpenDatabaseConnectionEditor_Clicked.
        /// </summary>
        private Almevan.Shared.UI.LinkLabel btnOpenDatabaseConnectionEditor;
        /// <summary>
        /// Lists the DatabaseConnections; DropDownList style allows only names from the list.
        /// </summary>
        private Almevan.Shared.UI.CxComboBox cbxDatabaseConnection;
        private System.Windows.Forms.Label lblDatabaseConnection;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOpenDatabaseConnectionEditor = new Almevan.Shared.UI.LinkLabel();
            this.cbxDatabaseConnection = new Almevan.Shared.UI.CxComboBox();
            this.lblDatabaseConnection = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnOpenDatabaseConnectionEditor
            // 
            this.btnOpenDatabaseConnectionEditor.AccessibleName = "btnOpenDatabaseConnectionEditor";
            this.btnOpenDatabaseConnectionEditor.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnOpenDatabaseConnectionEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpenDatabaseConnectionEditor.AutoSize = true;
            this.btnOpenDatabaseConnectionEditor.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnOpenDatabaseConnectionEditor.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnOpenDatabaseConnectionEditor.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnOpenDatabaseConnectionEditor.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnOpenDatabaseConnectionEditor.Location = new System.Drawing.Point(321, 6);
            this.btnOpenDatabaseConnectionEditor.Name = "btnOpenDatabaseConnectionEditor";
            this.btnOpenDatabaseConnectionEditor.Size = new System.Drawing.Size(66, 13);
            this.btnOpenDatabaseConnectionEditor.TabIndex = 5;
            this.btnOpenDatabaseConnectionEditor.TabStop = true;
            this.btnOpenDatabaseConnectionEditor.Text = "Connections";
            this.btnOpenDatabaseConnectionEditor.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnOpenDatabaseConnectionEditor.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnOpenDatabaseConnectionEditor_LinkClicked);
            // 
            // cbxDatabaseConnection
            // 
            this.cbxDatabaseConnection.AccessibleName = "cbxDatabaseConnection";
            this.cbxDatabaseConnection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxDatabaseConnection.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxDatabaseConnection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxDatabaseConnection.FormattingEnabled = true;
            this.cbxDatabaseConnection.Location = new System.Drawing.Point(102, 3);
            this.cbxDatabaseConnection.Name = "cbxDatabaseConnection";
            this.cbxDatabaseConnection.Size = new System.Drawing.Size(218, 21);
            this.cbxDatabaseConnection.TabIndex = 4;
            // 
            // lblDatabaseConnection
            // 
            this.lblDatabaseConnection.AccessibleName = "lblDatabaseConnection";
            this.lblDatabaseConnection.AutoSize = true;
            this.lblDatabaseConnection.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDatabaseConnection.Location = new System.Drawing.Point(40, 6);
            this.lblDatabaseConnection.Name = "lblDatabaseConnection";
            this.lblDatabaseConnection.Size = new System.Drawing.Size(56, 13);
            this.lblDatabaseConnection.TabIndex = 3;
            this.lblDatabaseConnection.Text = "Database:";
            this.lblDatabaseConnection.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // DataAccessConnectionInformationControl
            // 
            this.AccessibleName = "DataAccessConnectionInformationControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btnOpenDatabaseConnectionEditor);
            this.Controls.Add(this.cbxDatabaseConnection);
            this.Controls.Add(this.lblDatabaseConnection);
            this.Name = "DataAccessConnectionInformationControl";
            this.Size = new System.Drawing.Size(402, 27);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

/*
 * A WinForms user control for editing the task path and JSON path of a JSON field criteria model,
 * working with a presenter. The constructor stores the presenter, builds the child controls, and
 * then registers itself as the presenter's view. Assigning JSONFieldCriteriaType does three things
 * in order: it unhooks the old model, binds both text boxes to the new one, and hooks the new
 * model's change event. Model changes are then re-raised through
 * JSONFieldCriteriaType_PropertyChanged, and browse clicks are raised through BrowseTask_Clicked.
 * Dispose detaches the bindings, handlers and presenter registration before it releases
 * components.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Test.Shared.Presentation;
using Almevan.Test.Shared.Resources;

namespace Almevan.Test.Shared
{
    public class JSONFieldCriteriaTypeControl : BaseControl, IJSONFieldCriteriaTypeControlView
    {
        #region Variables

        private JSONFieldCriteriaTypeControlPresenter _presenter;
        /// <summary>
        /// The model being edited; when it is null, both text boxes are unbound. Change it only
        /// through the JSONFieldCriteriaType property so that the event subscription stays in step
        /// with the field.
        /// </summary>
        private JSONFieldCriteriaTypeModel _jsonFieldCriteriaType;

        private System.ComponentModel.IContainer components;
        private Almevan.Shared.UI.CommonActionButton btnBrowse;
        private System.Windows.Forms.Label lblTaskPath;
        private System.Windows.Forms.TextBox txtTaskPath;
        private System.Windows.Forms.Label lblXPath;
        private Telerik.WinControls.UI.RadTextBoxControl txtJSONPath;
        private Almevan.Shared.UI.LinkLabel btnJsonPathHelp;

        #endregion

        #region Events

        public event EventHandler<PropertyChangedEventArgs> JSONFieldCriteriaType_PropertyChanged;
        public event EventHandler<EventArgs> BrowseTask_Clicked;

        #endregion        

        public JSONFieldCriteriaTypeControl(JSONFieldCriteriaTypeControlPresenter presenter)
        {
            _presenter = presenter;

            // This must run before RegisterView, because binding needs txtTaskPath and txtJSONPath
            // to exist if the presenter assigns a model during registration.
            InitializeComponent();

            _presenter.RegisterView(this, Resource.ResourceManager);
        }
        
        #region Private Voids

        #region Events
                
        /// <summary>
        /// Relays the model's change with the original sender, so listeners see the model as sender
        /// and not this control.
        /// </summary>
        private void JsonFieldCriteriaTypePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnJSONFieldCriteriaType_PropertyChanged(sender, e);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OnBrowseTask_Clicked(EventArgs.Empty);
        }

        #endregion

        #endregion

        #region Properties       

        public JSONFieldCriteriaTypeModel JSONFieldCriteriaType
        {
            get
            {
                return _jsonFieldCriteriaType;
            }
            set
            {
                // The old model is unsubscribed first; otherwise a replaced model could still
                // raise events through this control and would stay referenced by it.
                if (_jsonFieldCriteriaType != null)
                {
                    _jsonFieldCriteriaType.PropertyChanged -= JsonFieldCriteriaTypePropertyChanged;
                }

                _jsonFieldCriteriaType = value;
                // Rebinding comes after the field is set because
                // ResetJSONFieldCriteriaTypeBindings reads the property; assigning null only
                // clears the bindings.
                ResetJSONFieldCriteriaTypeBindings();

                if (_jsonFieldCriteriaType != null)
                {
                    _jsonFieldCriteriaType.PropertyChanged += JsonFieldCriteriaTypePropertyChanged;
                }
            }
        }        

        #endregion

        #region Public Methods

        public SelectTaskPresenter ShowSelectTask(SelectTaskModel data)
        {
            // Opens task selection with TopForm as owner and hands the resulting presenter back to
            // the caller.
            return NavigationManager.Instance.ShowSelectTask(TopForm, data);
        }

        #endregion

        #region Handling Events        

        protected void OnJSONFieldCriteriaType_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // With no subscribers the event is null, so this check avoids a
            // NullReferenceException.
            if (JSONFieldCriteriaType_PropertyChanged != null)
            {
                JSONFieldCriteriaType_PropertyChanged(sender, e);
            }
        }

        protected void OnBrowseTask_Clicked(EventArgs e)
        {
            if (BrowseTask_Clicked != null)
            {
                BrowseTask_Clicked(this, e);
            }
        }

        #endregion

        #region Private Methods

        private void ClearJSONFieldCriteriaTypeBindings()
        {
            txtTaskPath.DataBindings.Clear();
            txtJSONPath.DataBindings.Clear();
        }

        /// <summary>
        /// Bindings are cleared first because WinForms rejects a second binding on the same Text
        /// property with an ArgumentException.
        /// </summary>
        private void ResetJSONFieldCriteriaTypeBindings()
        {
            ClearJSONFieldCriteriaTypeBindings();

            if (JSONFieldCriteriaType != null)
            {
               
                // OnPropertyChanged pushes each keystroke into the model at once instead of
                // waiting for validation, so the model's PropertyChanged fires while the user
                // types.
                txtTaskPath.DataBindings.Add("Text", JSONFieldCriteriaType, "TaskPath", false, DataSourceUpdateMode.OnPropertyChanged);
                txtJSONPath.DataBindings.Add("Text", JSONFieldCriteriaType, "JsonPath", false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }        

        #endregion

        #region Event handlers       

        private void btnJsonPathHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The help page opens through the shell's default handler; if that fails, the
                // error is logged and not shown to the user.
                Process.Start("https://support.smartbear.com/alertsite/docs/monitors/api/endpoint/jsonpath.html");
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        #region Overrides

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Any exception from these detach steps is swallowed, so components and the base
                // class are still disposed.
                try
                {
                    ClearJSONFieldCriteriaTypeBindings();
                    btnBrowse.Click -= btnBrowse_Click;

                    if (_jsonFieldCriteriaType != null)
                    {
                        _jsonFieldCriteriaType.PropertyChanged -= JsonFieldCriteriaTypePropertyChanged;
                    }

                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                catch { }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion    

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.btnBrowse = new Almevan.Shared.UI.CommonActionButton();
            this.lblTaskPath = new System.Windows.Forms.Label();
            this.txtTaskPath = new System.Windows.Forms.TextBox();
            this.lblXPath = new System.Windows.Forms.Label();
            this.txtJSONPath = new Telerik.WinControls.UI.RadTextBoxControl();
            this.btnJsonPathHelp = new Almevan.Shared.UI.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJSONPath)).BeginInit();
            this.SuspendLayout();
            // 
            // btnBrowse
            // 
            this.btnBrowse.AccessibleName = "btnBrowse";
            this.btnBrowse.ActionType = CommonActionType.Browse;
            this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowse.Location = new System.Drawing.Point(638, 5);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Padding = new System.Windows.Forms.Padding(3);
            this.btnBrowse.Size = new System.Drawing.Size(22, 20);
            this.btnBrowse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnBrowse.TabIndex = 15;
            this.btnBrowse.TabStop = false;
            this.btnBrowse.ToolTipDuration = 1500;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblTaskPath
            // 
            this.lblTaskPath.AccessibleName = "lblTaskPath";
            this.lblTaskPath.AutoSize = true;
            this.lblTaskPath.Location = new System.Drawing.Point(8, 9);
            this.lblTaskPath.Name = "lblTaskPath";
            this.lblTaskPath.Size = new System.Drawing.Size(58, 13);
            this.lblTaskPath.TabIndex = 14;
            this.lblTaskPath.Text = "Task path:";
            // 
            // txtTaskPath
            // 
            this.txtTaskPath.AccessibleName = "txtTaskPath";
            this.txtTaskPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTaskPath.Location = new System.Drawing.Point(68, 5);
            this.txtTaskPath.Name = "txtTaskPath";
            this.txtTaskPath.Size = new System.Drawing.Size(561, 20);
            this.txtTaskPath.TabIndex = 13;
            // 
            // lblXPath
            // 
            this.lblXPath.AccessibleName = "lblXPath";
            this.lblXPath.AutoSize = true;
            this.lblXPath.Location = new System.Drawing.Point(3, 35);
            this.lblXPath.Name = "lblXPath";
            this.lblXPath.Size = new System.Drawing.Size(63, 13);
            this.lblXPath.TabIndex = 16;
            this.lblXPath.Text = "JSON-Path:";
            // 
            // txtJSONPath
            // 
            this.txtJSONPath.AccessibleName = "txtJSONPath";
            this.txtJSONPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtJSONPath.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.txtJSONPath.Location = new System.Drawing.Point(68, 31);
            this.txtJSONPath.Name = "txtJSONPath";
            this.txtJSONPath.Size = new System.Drawing.Size(561, 20);
            this.txtJSONPath.TabIndex = 17;
            this.txtJSONPath.ThemeName = "AlmevanTheme";
            // 
            // btnJsonPathHelp
            // 
            this.btnJsonPathHelp.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnJsonPathHelp.AutoSize = true;
            this.btnJsonPathHelp.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnJsonPathHelp.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnJsonPathHelp.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnJsonPathHelp.Location = new System.Drawing.Point(65, 54);
            this.btnJsonPathHelp.Name = "btnJsonPathHelp";
            this.btnJsonPathHelp.Size = new System.Drawing.Size(95, 13);
            this.btnJsonPathHelp.TabIndex = 18;
            this.btnJsonPathHelp.TabStop = true;
            this.btnJsonPathHelp.Text = "JSON-Path Syntax";
            this.btnJsonPathHelp.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnJsonPathHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnJsonPathHelp_LinkClicked);
            // 
            // JSONFieldCriteriaTypeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btnJsonPathHelp);
            this.Controls.Add(this.txtJSONPath);
            this.Controls.Add(this.lblXPath);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.lblTaskPath);
            this.Controls.Add(this.txtTaskPath);
            this.Name = "JSONFieldCriteriaTypeControl";
            this.Size = new System.Drawing.Size(667, 154);
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJSONPath)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

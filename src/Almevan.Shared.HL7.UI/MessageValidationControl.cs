/*
 * Shows a model's validation errors in a read-only grid with a footer that reports how many are
 * displayed and lets the user switch between a subset and all errors. The constructor builds the
 * controls, sets the initial display, and then registers the control with its presenter as the
 * view. Assigning MessageValidation moves the Errors_Changed subscription to the new model,
 * rebinds the grid to its DisplayedErrors, and recounts. The grid's row-selection and
 * actions-needed events, and changes of ShowType, are raised again as this control's own events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Shared.HL7.UI.Resources;

namespace Almevan.Shared.HL7.UI
{
    public class MessageValidationControl : BaseControl, IMessageValidationControlView
    {
        private MessageValidationControlPresenter _presenter = null;
        private MessageValidationModel _messageValidation = null;
        /// <summary>
        /// Starts as Subset, so the ShowType assignment in InitializeDisplay raises no change event
        /// and only sets link visibility.
        /// </summary>
        private ShowType _showType = ShowType.Subset;

        private System.ComponentModel.IContainer components = null;
        private Almevan.Shared.UI.CxGridView grdValidator;
        private System.Windows.Forms.FlowLayoutPanel flpShowAll;
        private Almevan.Shared.UI.LinkLabel btnShowAll;
        private System.Windows.Forms.Label lblDisplayed;
        private System.Windows.Forms.Panel panSeparator;
        private Almevan.Shared.UI.LinkLabel btnShowSubset;

        public MessageValidationControl(MessageValidationControlPresenter presenter)
        {
            // Registration runs last, so any MessageValidation or ShowType the presenter assigns
            // during registration finds the grid and the footer links already built.
            _presenter = presenter;

            InitializeComponent();

            // Initial Display Setup
            InitializeDisplay();

            // Register this View
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #region Event Section

        public event EventHandler<GridViewActionsNeededEventArgs> Actions_Needed;

        public event EventHandler<RowSelectionChangedEventArgs> Error_SelectionChanged;

        public event EventHandler<EventArgs> ShowType_Changed;

        private void messageValidation_Errors_Changed(object sender, ListChangedEventArgs e)
        {
            try
            {
                // Only a Reset of the list triggers a recount; other ListChangedType values leave
                // the label as it is.
                if (e.ListChangedType == ListChangedType.Reset)
                {
                    UpdateDisplayedErrorCount();
                }
            }
            catch (Exception exc)
            {
                // Failures are logged here and do not leave the event handler.
                ErrorUtil.LogError(exc);
            }
        }

        private void btnShowAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Goes through the property so that link visibility and ShowType_Changed are
                // handled in one place.
                ShowType = ShowType.All;
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }
        }

        private void btnShowSubset_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                ShowType = ShowType.Subset;
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }
        }

        /// <summary>
        /// Re-raised with this control as sender, not the grid.
        /// </summary>
        private void grdValidator_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            OnValidator_Actions_Needed(e);
        }

        private void grdValidator_RowSelectionChanged(object sender, RowSelectionChangedEventArgs e)
        {
            OnError_SelectionChanged(e);
        }

        #endregion

        #region Properties Section

        public MessageValidationModel MessageValidation
        {
            get
            {
                return _messageValidation;
            }
            set
            {
                // Unhooking before replacing means the old model no longer updates this control;
                // assigning the same instance unhooks and rehooks it, so the handler is never
                // attached twice.
                if (_messageValidation != null)
                    _messageValidation.Errors_Changed -= messageValidation_Errors_Changed;

                _messageValidation = value;
                ResetMessageValidationBindings();

                if (_messageValidation != null)
                    _messageValidation.Errors_Changed += messageValidation_Errors_Changed;
            }
        }

        public ShowType ShowType
        {
            get
            {
                return _showType;
            }
            set
            {
                // Visibility is set on every assignment, even when the value is unchanged, so only
                // the link for the mode not in effect stays visible.
                btnShowAll.Visible = value != ShowType.All;
                btnShowSubset.Visible = value != ShowType.Subset;

                // The event fires only on an actual change; for example, setting All while already
                // All only refreshes the links.
                if (value != ShowType)
                {
                    _showType = value;
                    OnShowType_Changed(EventArgs.Empty);
                }
            }
        }

        #endregion

        #region Methods Section

        protected void OnValidator_Actions_Needed(GridViewActionsNeededEventArgs e)
        {
            if (Actions_Needed != null)
                Actions_Needed(this, e);
        }

        protected void OnError_SelectionChanged(RowSelectionChangedEventArgs e)
        {
            if (Error_SelectionChanged != null)
                Error_SelectionChanged(this, e);
        }

        protected void OnShowType_Changed(EventArgs e)
        {
            if (ShowType_Changed != null)
                ShowType_Changed(this, e);
        }

        private void InitializeDisplay()
        {
            // No model is assigned yet, so this shows a count of 0 and hides the footer.
            UpdateDisplayedErrorCount();
            ShowType = ShowType.Subset;
        }

        private void ClearMessageValidationBindings()
        {
            grdValidator.DataSource = null;
        }

        private void ResetMessageValidationBindings()
        {
            ClearMessageValidationBindings();
            if (MessageValidation != null)
            {
                // A new BindingSource wraps DisplayedErrors each time, so the grid shows only the
                // displayed list and not the full Errors collection.
                grdValidator.DataSource = new BindingSource()
                {
                    DataSource = MessageValidation.DisplayedErrors
                };
            }
            UpdateDisplayedErrorCount();
        }

        private void UpdateDisplayedErrorCount()
        {
            // A null model gives a count of 0, which fills the placeholder in the localized format
            // string.
            var count = MessageValidation?.DisplayedErrors.Count ?? 0;
            lblDisplayed.Text = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblMessageValidationControl_ErrorCount"), count);
            // The footer and its separator appear only when the full Errors list holds more than
            // 100 entries: 150 errors shows them and exactly 100 hides them.
            panSeparator.Visible = flpShowAll.Visible = MessageValidation != null && MessageValidation.Errors != null && MessageValidation.Errors.Count > 100;
        }

        #endregion

        #region Maintenance Section

        /// <summary>
        /// Detaches the link and grid handlers, stops listening to the model and unregisters from
        /// the presenter; the empty catch makes sure that a failure in these steps still lets the
        /// components and the base class be disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ClearMessageValidationBindings();
                    btnShowAll.LinkClicked -= btnShowAll_LinkClicked;
                    btnShowSubset.LinkClicked -= btnShowSubset_LinkClicked;
                    grdValidator.Actions_Needed -= grdValidator_Actions_Needed;
                    grdValidator.RowSelectionChanged -= grdValidator_RowSelectionChanged;

                    if (_messageValidation != null)
                        _messageValidation.Errors_Changed -= messageValidation_Errors_Changed;

                    if (_presenter != null)
                        _presenter.UnregisterView();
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
            this.components = new System.ComponentModel.Container();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn4 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn5 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn6 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn7 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            this.grdValidator = new Almevan.Shared.UI.CxGridView();
            this.flpShowAll = new System.Windows.Forms.FlowLayoutPanel();
            this.btnShowSubset = new Almevan.Shared.UI.LinkLabel();
            this.btnShowAll = new Almevan.Shared.UI.LinkLabel();
            this.lblDisplayed = new System.Windows.Forms.Label();
            this.panSeparator = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.grdValidator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdValidator.MasterTemplate)).BeginInit();
            this.flpShowAll.SuspendLayout();
            this.SuspendLayout();
            // 
            // grdValidator
            // 
            this.grdValidator.AccessibleName = "grdValidator";
            this.grdValidator.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdValidator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdValidator.Location = new System.Drawing.Point(0, 0);
            // 
            // 
            // 
            this.grdValidator.MasterTemplate.AllowAddNewRow = false;
            this.grdValidator.MasterTemplate.AllowCellContextMenu = false;
            this.grdValidator.MasterTemplate.AllowColumnChooser = false;
            this.grdValidator.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdValidator.MasterTemplate.AllowColumnReorder = false;
            this.grdValidator.MasterTemplate.AllowEditRow = false;
            this.grdValidator.MasterTemplate.AllowRowResize = false;
            this.grdValidator.MasterTemplate.AutoGenerateColumns = false;
            this.grdValidator.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewTextBoxColumn1.AllowFiltering = false;
            gridViewTextBoxColumn1.AllowResize = false;
            gridViewTextBoxColumn1.FieldName = "Id";
            gridViewTextBoxColumn1.HeaderText = "#";
            gridViewTextBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn1.MaxWidth = 50;
            gridViewTextBoxColumn1.MinWidth = 50;
            gridViewTextBoxColumn1.Name = "Id";
            gridViewTextBoxColumn2.FieldName = "MessageCode";
            gridViewTextBoxColumn2.HeaderText = "MESSAGE CODE";
            gridViewTextBoxColumn2.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn2.MinWidth = 60;
            gridViewTextBoxColumn2.Name = "MessageCode";
            gridViewTextBoxColumn2.Width = 60;
            gridViewTextBoxColumn3.FieldName = "TriggerEvent";
            gridViewTextBoxColumn3.HeaderText = "TRIGGER EVENT";
            gridViewTextBoxColumn3.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn3.MinWidth = 60;
            gridViewTextBoxColumn3.Name = "TriggerEvent";
            gridViewTextBoxColumn3.Width = 60;
            gridViewTextBoxColumn4.AllowResize = false;
            gridViewTextBoxColumn4.FieldName = "Position";
            gridViewTextBoxColumn4.HeaderText = "POSITION";
            gridViewTextBoxColumn4.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn4.MinWidth = 75;
            gridViewTextBoxColumn4.Name = "Position";
            gridViewTextBoxColumn4.Width = 75;
            gridViewTextBoxColumn5.FieldName = "ErrorType";
            gridViewTextBoxColumn5.HeaderText = "ERROR TYPE";
            gridViewTextBoxColumn5.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn5.MinWidth = 125;
            gridViewTextBoxColumn5.Name = "ErrorType";
            gridViewTextBoxColumn5.Width = 125;
            gridViewTextBoxColumn6.FieldName = "Summary";
            gridViewTextBoxColumn6.HeaderText = "SUMMARY";
            gridViewTextBoxColumn6.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn6.MinWidth = 175;
            gridViewTextBoxColumn6.Name = "Summary";
            gridViewTextBoxColumn6.Width = 175;
            gridViewTextBoxColumn7.FieldName = "Description";
            gridViewTextBoxColumn7.HeaderText = "DESCRIPTION";
            gridViewTextBoxColumn7.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn7.MinWidth = 175;
            gridViewTextBoxColumn7.Name = "Description";
            gridViewTextBoxColumn7.Width = 175;
            this.grdValidator.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewTextBoxColumn1,
            gridViewTextBoxColumn2,
            gridViewTextBoxColumn3,
            gridViewTextBoxColumn4,
            gridViewTextBoxColumn5,
            gridViewTextBoxColumn6,
            gridViewTextBoxColumn7});
            this.grdValidator.MasterTemplate.EnableFiltering = true;
            this.grdValidator.MasterTemplate.ShowFilteringRow = false;
            this.grdValidator.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdValidator.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdValidator.Name = "grdValidator";
            this.grdValidator.ReadOnly = true;
            this.grdValidator.ShowHeaderCellButtons = true;
            this.grdValidator.Size = new System.Drawing.Size(562, 138);
            this.grdValidator.TabIndex = 1;
            this.grdValidator.Text = "cxGridView1";
            this.grdValidator.ThemeName = "AlmevanTheme";
            this.grdValidator.RowSelectionChanged += new System.EventHandler<Almevan.Shared.UI.Presentation.RowSelectionChangedEventArgs>(this.grdValidator_RowSelectionChanged);
            this.grdValidator.Actions_Needed += new System.EventHandler<Almevan.Shared.UI.Presentation.GridViewActionsNeededEventArgs>(this.grdValidator_Actions_Needed);
            // 
            // flpShowAll
            // 
            this.flpShowAll.AccessibleName = "flpShowAll";
            this.flpShowAll.AutoSize = true;
            this.flpShowAll.Controls.Add(this.btnShowSubset);
            this.flpShowAll.Controls.Add(this.btnShowAll);
            this.flpShowAll.Controls.Add(this.lblDisplayed);
            this.flpShowAll.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flpShowAll.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flpShowAll.Location = new System.Drawing.Point(0, 139);
            this.flpShowAll.Name = "flpShowAll";
            this.flpShowAll.Size = new System.Drawing.Size(562, 29);
            this.flpShowAll.TabIndex = 2;
            // 
            // btnShowSubset
            // 
            this.btnShowSubset.AccessibleName = "btnShowSubset";
            this.btnShowSubset.ActiveLinkColor = System.Drawing.Color.FromArgb(144, 180, 62);
            this.btnShowSubset.AutoSize = true;
            this.btnShowSubset.DisabledLinkColor = System.Drawing.Color.FromArgb(208, 202, 194);
            this.btnShowSubset.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnShowSubset.LinkColor = System.Drawing.Color.FromArgb(22, 116, 178);
            this.btnShowSubset.Location = new System.Drawing.Point(515, 8);
            this.btnShowSubset.Margin = new System.Windows.Forms.Padding(3, 8, 0, 3);
            this.btnShowSubset.Name = "btnShowSubset";
            this.btnShowSubset.Size = new System.Drawing.Size(47, 13);
            this.btnShowSubset.TabIndex = 2;
            this.btnShowSubset.TabStop = true;
            this.btnShowSubset.Text = "Top 100";
            this.btnShowSubset.VisitedLinkColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.btnShowSubset.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnShowSubset_LinkClicked);
            // 
            // btnShowAll
            // 
            this.btnShowAll.AccessibleName = "btnShowAll";
            this.btnShowAll.ActiveLinkColor = System.Drawing.Color.FromArgb(144, 180, 62);
            this.btnShowAll.AutoSize = true;
            this.btnShowAll.DisabledLinkColor = System.Drawing.Color.FromArgb(208, 202, 194);
            this.btnShowAll.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnShowAll.LinkColor = System.Drawing.Color.FromArgb(22, 116, 178);
            this.btnShowAll.Location = new System.Drawing.Point(464, 8);
            this.btnShowAll.Margin = new System.Windows.Forms.Padding(3, 8, 0, 8);
            this.btnShowAll.Name = "btnShowAll";
            this.btnShowAll.Size = new System.Drawing.Size(48, 13);
            this.btnShowAll.TabIndex = 1;
            this.btnShowAll.TabStop = true;
            this.btnShowAll.Text = "Show All";
            this.btnShowAll.VisitedLinkColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.btnShowAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnShowAll_LinkClicked);
            // 
            // lblDisplayed
            // 
            this.lblDisplayed.AccessibleName = "lblDisplayed";
            this.lblDisplayed.AutoSize = true;
            this.lblDisplayed.Location = new System.Drawing.Point(395, 8);
            this.lblDisplayed.Margin = new System.Windows.Forms.Padding(3, 8, 0, 8);
            this.lblDisplayed.Name = "lblDisplayed";
            this.lblDisplayed.Size = new System.Drawing.Size(66, 13);
            this.lblDisplayed.TabIndex = 0;
            this.lblDisplayed.Text = "(0 displayed)";
            // 
            // panSeparator
            // 
            this.panSeparator.AccessibleName = "panSeparator";
            this.panSeparator.BackColor = System.Drawing.Color.DarkGray;
            this.panSeparator.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panSeparator.Location = new System.Drawing.Point(0, 138);
            this.panSeparator.Name = "panSeparator";
            this.panSeparator.Size = new System.Drawing.Size(562, 1);
            this.panSeparator.TabIndex = 3;
            // 
            // MessageValidationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.grdValidator);
            this.Controls.Add(this.panSeparator);
            this.Controls.Add(this.flpShowAll);
            this.Name = "MessageValidationControl";
            this.Size = new System.Drawing.Size(562, 168);
            ((System.ComponentModel.ISupportInitialize)(this.grdValidator.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdValidator)).EndInit();
            this.flpShowAll.ResumeLayout(false);
            this.flpShowAll.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

using System;
using System.Diagnostics;
using System.Windows.Forms;

using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using Almevan.Test.Shared.Presentation;
using Almevan.Test.Shared.Resources;

namespace Almevan.Test.Shared
{
    /// <summary>
    /// The task detail execution control.
    /// </summary>
    public class FakeExecutionDetailControl : BaseControl, IFakeExecutionDetailControlView
    {
        #region Variables

        /// <summary>
        /// The view presenter.
        /// </summary>
        private readonly FakeExecutionDetailControlPresenter _presenter;

        /// <summary>
        /// The fake execution detail model.
        /// </summary>
        private FakeExecutionDetailModel _data;

        #region Designer Controls

        private System.ComponentModel.IContainer components = null;
        private Almevan.Shared.UI.LinkLabel lblDescription;
        private Almevan.Shared.UI.CxCheckBox cxEnabled;
        private System.Windows.Forms.Panel panJavascriptEditorControl;

        #endregion

        #endregion

        #region Initialization

        /// <summary>
        /// Initializes a new instance of the FakeExecutionDetailControl class.
        /// </summary>
        public FakeExecutionDetailControl(FakeExecutionDetailControlPresenter presenter)
        {
            _presenter = presenter;

            InitializeComponent();

            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Event Responses

        /// <summary>
        /// Description link clicked event handler.
        /// </summary>
        /// <param name="sender">The Object that sent the Event.</param>
        /// <param name="e">Argument for the Event.</param>
        private void lblDescription_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start("https://help.example/help-center/v3/workgroup/test-scenarios/task/fake-execution/");
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the fake execution data.
        /// </summary>
        public FakeExecutionDetailModel Data
        {
            get { return _data; }
            set
            {
                _data = value;

                ResetDataBindings();
            }
        }

        #endregion

        #region IFakeExecutionDetailControlView Members

        /// <summary>
        /// Opens a Javascript editor control.
        /// </summary>
        /// <returns>The presenter of the control.</returns>
        public JavascriptEditorControlPresenter ShowJavascriptEditorControl()
        {
            return Almevan.Shared.UI.NavigationManager.Instance.ShowJavascriptEditorControl(AddJavascriptEditorControl);
        }

        /// <summary>
        /// Opens a Generators detail control.
        /// </summary>
        /// <param name="data">The model containing the data to edit.</param>
        /// <returns>The presenter of the Generators Detail Control.</returns>
        public GeneratorsDetailPresenter ShowGeneratorsDetail(GeneratorsDetailModel data)
        {
            return NavigationManager.Instance.ShowGeneratorsDetail(TopForm, data, null,string.Empty);
        }

        /// <summary>
        /// Opens a criteria editor.
        /// </summary>
        /// <param name="data">The model containing the criteria to edit.</param>
        /// <returns>The presenter of the opened criteria editor.</returns>
        public CriteriaEditorPresenter ShowCriteriaEditor(TestCriteriaEditorModel data)
        {
            return NavigationManager.Instance.ShowCriteriaEditor(TopForm, data);
        }

        /// <summary>
        /// Opens the network connection editor window.
        /// </summary>
        /// <param name="selectedConnectionId">The connection id currently selected.</param>
        /// <returns>The presenter of the opened network connection editor.</returns>
        public NetworkConnectionEditorPresenter ShowNetworkConnectionEditor(string selectedConnectionId)
        {
            return Almevan.Shared.UI.NavigationManager.Instance.ShowNetworkConnectionEditor(TopForm, selectedConnectionId);
        }

        /// <summary>
        /// Opens the Javascript snippet manager window.
        /// </summary>
        /// <returns>The presenter of the opened JavascriptSnippetManagerControl.</returns>
        public JavascriptSnippetManagerControlPresenter ShowJavascriptSnippetManagerControl()
        {
            return Almevan.Shared.UI.NavigationManager.Instance.ShowJavascriptSnippetManagerControl(TopForm);
        }

        /// <summary>
        /// Refreshes the displayed data.
        /// </summary>
        public void UpdateDisplay()
        {
            ResetDataBindings();
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Adds the javascript editor control to this control.
        /// </summary>
        /// <param name="javascriptEditorControl">The control to add to host.</param>
        private void AddJavascriptEditorControl(JavascriptEditorControl javascriptEditorControl)
        {
            javascriptEditorControl.Dock = DockStyle.Fill;
            panJavascriptEditorControl.Controls.Add(javascriptEditorControl);
        }

        #region Data Binding Methods

        /// <summary>
        /// Clears all the data bindings from all the controls on this view.
        /// </summary>
        private void ClearDataBindings()
        {
            try
            {
                // Under Mono the cleared binding would go on writing the box's next values into the node shown before.
                FormUtil.StopBindings(new Control[] { cxEnabled });
                cxEnabled.DataBindings.Clear();
            }
            catch (Exception error)
            {
                ErrorUtil.LogError(error);
            }
        }

        /// <summary>
        /// Resets the data bindings to all controls on this view.
        /// </summary>
        private void ResetDataBindings()
        {
            ClearDataBindings();

            try
            {
                cxEnabled.DataBindings.Add("Checked", Data, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
                cxEnabled.DataBindings.Add("ReadOnly", Data, "IsReadOnly", false, DataSourceUpdateMode.Never);
            }
            catch (Exception error)
            {
                ErrorUtil.LogError(error);
            }
        }

        #endregion

        #endregion

        #region IDisposable Overrides

        /// <summary>
        /// Releases the unmanaged resources used by the System.Windows.Forms.Control and
        /// its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources; false to release
        /// only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ClearDataBindings();

                _presenter?.UnregisterView();

                components?.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDescription = new Almevan.Shared.UI.LinkLabel();
            this.cxEnabled = new Almevan.Shared.UI.CxCheckBox();
            this.panJavascriptEditorControl = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            //
            // lblDescription
            //
            this.lblDescription.ActiveLinkColor = System.Drawing.Color.FromArgb(144, 180, 62);
            this.lblDescription.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblDescription.AutoEllipsis = true;
            this.lblDescription.DisabledLinkColor = System.Drawing.Color.FromArgb(208, 202, 194);
            this.lblDescription.ForeColor = System.Drawing.Color.FromArgb(109, 104, 98);
            this.lblDescription.LinkArea = new System.Windows.Forms.LinkArea(60, 13);
            this.lblDescription.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lblDescription.LinkColor = System.Drawing.Color.FromArgb(22, 116, 178);
            this.lblDescription.Location = new System.Drawing.Point(3, 28);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(8);
            this.lblDescription.Size = new System.Drawing.Size(479, 43);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.TabStop = true;
            this.lblDescription.Text = "Use JavaScript to fake your task execution result. Read the [online help] to see the available objects to interact with.";
            this.lblDescription.UseCompatibleTextRendering = true;
            this.lblDescription.VisitedLinkColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.lblDescription.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblDescription_LinkClicked);
            //
            // cxEnabled
            //
            this.cxEnabled.AutoSize = true;
            this.cxEnabled.Location = new System.Drawing.Point(3, 8);
            this.cxEnabled.Name = "cxEnabled";
            this.cxEnabled.Size = new System.Drawing.Size(146, 17);
            this.cxEnabled.TabIndex = 3;
            this.cxEnabled.Text = "Use fake execution script";
            this.cxEnabled.UseVisualStyleBackColor = true;
            //
            // panJavascriptEditorControl
            //
            this.panJavascriptEditorControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panJavascriptEditorControl.Location = new System.Drawing.Point(3, 74);
            this.panJavascriptEditorControl.Name = "panJavascriptEditorControl";
            this.panJavascriptEditorControl.Size = new System.Drawing.Size(476, 246);
            this.panJavascriptEditorControl.TabIndex = 4;
            //
            // FakeExecutionDetailControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panJavascriptEditorControl);
            this.Controls.Add(this.cxEnabled);
            this.Controls.Add(this.lblDescription);
            this.Name = "FakeExecutionDetailControl";
            this.Size = new System.Drawing.Size(482, 323);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

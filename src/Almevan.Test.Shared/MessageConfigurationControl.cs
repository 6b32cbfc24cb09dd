using System;
using System.ComponentModel;
using System.Windows.Forms;

using Almevan.Shared;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using Almevan.Shared.Xml.UI;
using Almevan.Shared.Xml.UI.Presentation;
using Almevan.Test.Shared.Presentation;
using Almevan.Test.Shared.Resources;
using MessageEditorControlPresenter = Almevan.Shared.Xml.UI.Presentation.MessageEditorControlPresenter;

using PictureBox = Almevan.Shared.UI.PictureBox;

namespace Almevan.Test.Shared
{
    /// <summary>
    /// The view interface used to manage message configurations in the Testing Tool application.
    /// </summary>
    public class MessageConfigurationControl : BaseControl, IMessageConfigurationControlView
    {
        #region Variables

        /// <summary>
        /// The view presenter.
        /// </summary>
        private readonly MessageConfigurationControlPresenter _presenter;

        #region Model

        /// <summary>
        /// The message configuration model.
        /// </summary>
        private IMessageConfigurationModel _messageConfiguration;

        #endregion

        #region Message Controls

        /// <summary>
        /// Label control displaying the HL7 free text message.
        /// </summary>
        private Label _freeTextControl;

        #endregion

        #region Designer Controls

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.FlowLayoutPanel flpMessageFormat;
        private System.Windows.Forms.Label lblMessageFormat;
        private System.Windows.Forms.RadioButton radUseER7Format;
        private System.Windows.Forms.RadioButton radUseXmlFormat;
        private System.Windows.Forms.FlowLayoutPanel flpBrowseProfile;
        private System.Windows.Forms.Label lblBrowseProfile;
        private System.Windows.Forms.Label lblBrowseProfileValue;
        private Almevan.Shared.UI.CommonActionButton btnBrowseProfile;
        private System.Windows.Forms.Panel panMessage;
        private System.Windows.Forms.ContextMenuStrip ctxActions;

        #endregion

        #endregion

        #region Events

        /// <summary>
        /// Occurs then "Browse Profile" is clicked.
        /// </summary>
        public event EventHandler<EventArgs> BrowseProfile_Clicked;

        /// <summary>
        /// Occurs then actions are needed to display the context menu.
        /// </summary>
        public event EventHandler<ActionsNeededEventArgs> FreeTextActions_Needed;

        #endregion

        #region Initialization

        /// <summary>
        /// Initializes a new instance of the MessageConfigurationControl class.
        /// </summary>
        public MessageConfigurationControl(MessageConfigurationControlPresenter presenter)
        {
            _presenter = presenter;

            InitializeComponent();
            InitializeDisplay();

            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Event Responses

        /// <summary>
        /// Browse profile button clicked event handler.
        /// </summary>
        /// <param name="sender">The Object that sent the Event.</param>
        /// <param name="e">Argument for the Event.</param>
        private void btnBrowseProfile_Click(object sender, EventArgs e)
        {
            OnBrowseProfile_Clicked(sender, e);
        }

        /// <summary>
        /// Actions context menu opening event handler.
        /// </summary>
        /// <param name="sender">The Object that sent the Event.</param>
        /// <param name="e">Argument for the Event.</param>
        private void ctxActions_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                ActionsNeededEventArgs actionsNeeded = new ActionsNeededEventArgs();

                MenuUtil.ClearToolStripItemCollection(ctxActions.Items, ctxActions_Item_Clicked);

                if (OnFreeTextActions_Needed(actionsNeeded))
                {
                    MenuUtil.AddToolStripItemsToCollection(ctxActions.Items, actionsNeeded.Actions, false, ctxActions_Item_Clicked);
                }
                else
                {
                    e.Cancel = true;
                }
            }
            catch (Exception error)
            {
                ErrorUtil.LogError(error);
            }
        }

        /// <summary>
        /// Actions context menu clicked event handler.
        /// </summary>
        /// <param name="sender">The Object that sent the Event.</param>
        /// <param name="e">Argument for the Event.</param>
        private void ctxActions_Item_Clicked(object sender, EventArgs e)
        {
            try
            {
                ToolStripItem item = sender as ToolStripItem;

                if (item?.Tag is MenuEntry)
                {
                    ((MenuEntry)item.Tag).PerformAction();
                }
            }
            catch (Exception error)
            {
                ErrorUtil.LogError(error);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the message configuration to display to user.
        /// </summary>
        public IMessageConfigurationModel MessageConfiguration
        {
            get { return _messageConfiguration; }
            set
            {
                _messageConfiguration = value;
                // The free text label is bound to the configuration it was made for: another task's gets its own.
                _freeTextControl = null;
                ResetAllBindings();
            }
        }

        #endregion

        #region IMessageConfigurationControlView Members

        /// <summary>
        /// Requests the messages control to display the list of HL7 messages in ER7 format.
        /// </summary>
        public LogMessageListControlPresenter ShowMessageListEr7()
        {
            return NavigationManager.Instance.ShowLogMessageListControl(SetMessageControl);
        }

        /// <summary>
        /// Requests the messages control to display the list of HL7 messages in XML format.
        /// </summary>
        public MessageListControlPresenter ShowMessageListXml()
        {
            return NavigationManager.Instance.ShowMessageListControl(SetMessageControl);
        }

        /// <summary>
        /// Requests the messages control to display the message configuration message as free text.
        /// </summary>
        public void ShowMessageFreeText()
        {
            if (_freeTextControl == null || _freeTextControl.IsDisposed)
            {
                _freeTextControl = new Label()
                {
                    BackColor = System.Drawing.Color.White,
                    ContextMenuStrip = ctxActions
                };

                _freeTextControl.DataBindings.Add("Text", MessageConfiguration, "Message", false, DataSourceUpdateMode.Never);
            }

            SetMessageControl(_freeTextControl);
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
        /// Opens a select message editor.
        /// </summary>
        /// <param name="messageConfigurationSpecificationId">The id of the current profile.</param>
        /// <returns>The presenter of the SelectMessage dialog.</returns>
        public SelectMessagePresenter ShowSelectMessage(string messageConfigurationSpecificationId)
        {
            return Almevan.Shared.HL7.UI.NavigationManager.Instance.ShowSelectMessage(TopForm, messageConfigurationSpecificationId);
        }

        /// <summary>
        /// Opens an random message editor.
        /// </summary>
        /// <param name="data">The model containing the field generators to edit.</param>
        /// <param name="selectedGenerator">The currently selected value generator.</param>
        /// <param name="dialogTitle">The title to display in the header of the dialog.</param>
        /// <returns>The presenter of the GeneratorsDetail.</returns>
        public GeneratorsDetailPresenter ShowGeneratorsDetail(GeneratorsDetailModel data, GeneratorModel selectedGenerator, string dialogTitle)
        {
            return NavigationManager.Instance.ShowGeneratorsDetail(TopForm, data, selectedGenerator, dialogTitle);
        }

        /// <summary>
        /// Opens a message editor.
        /// </summary>
        /// <returns>The presenter of the MessageEditor.</returns>
        public MessageEditorControlPresenter ShowMessageEditorXml()
        {
            return Almevan.Shared.Xml.UI.NavigationManager.Instance.ShowMessageEditor(TopForm, false, false);
        }

        /// <summary>
        /// Opens a HL7v2 message editor.
        /// </summary>
        /// <param name="data">The model containing the data to edit.</param>
        /// <returns>The presenter of the HL7MessageEditor.</returns>
        public HL7MessageEditorPresenter ShowHL7MessageEditor(HL7MessageEditorModel data)
        {
            return Almevan.Shared.HL7.UI.NavigationManager.Instance.ShowHL7MessageEditor(TopForm, data);
        }

        #endregion

        #region Event Invocators

        /// <summary>
        /// Invokes the BrowseProfile_Clicked event.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void OnBrowseProfile_Clicked(Object sender, EventArgs e)
        {
            BrowseProfile_Clicked?.Invoke(this, e);
        }

        /// <summary>
        /// Invokes the FreeTextActions_Needed event.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        /// <returns>True if all handlers allowed this event to occur; otherwise False.</returns>
        private Boolean OnFreeTextActions_Needed(ActionsNeededEventArgs e)
        {
            FreeTextActions_Needed?.Invoke(this, e);

            return (!e.Cancel);
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Sets the main message content control.
        /// </summary>
        /// <param name="newControl">The control to display.</param>
        private void SetMessageControl(Control newControl)
        {
            try
            {
                panMessage.SuspendLayout();

                foreach (object ctl in panMessage.Controls)
                {
                    if (ctl != newControl)
                    {
                        ((Control)ctl).Dispose();
                    }
                }

                panMessage.Controls.Clear();

                newControl.Dock = DockStyle.Fill;
                panMessage.Controls.Add(newControl);
            }
            catch (Exception error)
            {
                ErrorUtil.LogError(error);
            }
            finally
            {
                panMessage.ResumeLayout();
            }
        }

        /// <summary>
        /// Initializes the display of this control.
        /// </summary>
        private void InitializeDisplay()
        {
            try
            {
                ctxActions.Renderer = MenuRenderer.Instance;
            }
            catch (Exception error)
            {
                ErrorUtil.LogError(error);
            }
        }

        #endregion

        #region Data Binding Methods

        /// <summary>
        /// Clears all the data bindings from all the controls on this view.
        /// </summary>
        private void ClearAllBindings()
        {
            try
            {
                Almevan.Shared.UI.Util.FormUtil.StopBindings(new Control[] { radUseER7Format, radUseXmlFormat, lblBrowseProfileValue });
                radUseER7Format.DataBindings.Clear();
                radUseXmlFormat.DataBindings.Clear();

                lblBrowseProfileValue.DataBindings.Clear();
            }
            catch (Exception error)
            {
                ErrorUtil.LogError(error);
            }
        }

        /// <summary>
        /// Resets the data bindings to all controls on this view.
        /// </summary>
        private void ResetAllBindings()
        {
            ClearAllBindings();

            try
            {
                radUseER7Format.DataBindings.Add(new NegateBinding("Checked", MessageConfiguration, "UseXmlFormat", DataSourceUpdateMode.Never));
                radUseXmlFormat.DataBindings.Add("Checked", MessageConfiguration, "UseXmlFormat", false, DataSourceUpdateMode.OnPropertyChanged);

                lblBrowseProfileValue.DataBindings.Add("Text", MessageConfiguration, "SpecificationName", false, DataSourceUpdateMode.Never);
            }
            catch (Exception error)
            {
                ErrorUtil.LogError(error);
            }
        }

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
                ClearAllBindings();

                btnBrowseProfile.Click -= btnBrowseProfile_Click;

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
            this.components = new System.ComponentModel.Container();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.flpMessageFormat = new System.Windows.Forms.FlowLayoutPanel();
            this.lblMessageFormat = new System.Windows.Forms.Label();
            this.radUseER7Format = new System.Windows.Forms.RadioButton();
            this.radUseXmlFormat = new System.Windows.Forms.RadioButton();
            this.flpBrowseProfile = new System.Windows.Forms.FlowLayoutPanel();
            this.lblBrowseProfile = new System.Windows.Forms.Label();
            this.lblBrowseProfileValue = new System.Windows.Forms.Label();
            this.btnBrowseProfile = new Almevan.Shared.UI.CommonActionButton();
            this.panMessage = new System.Windows.Forms.Panel();
            this.ctxActions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tlpMain.SuspendLayout();
            this.flpMessageFormat.SuspendLayout();
            this.flpBrowseProfile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowseProfile)).BeginInit();
            this.SuspendLayout();
            //
            // tlpMain
            //
            this.tlpMain.AccessibleName = "tlpMain";
            this.tlpMain.ColumnCount = 1;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.flpMessageFormat, 0, 0);
            this.tlpMain.Controls.Add(this.flpBrowseProfile, 0, 1);
            this.tlpMain.Controls.Add(this.panMessage, 0, 2);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 3;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpMain.Size = new System.Drawing.Size(640, 480);
            this.tlpMain.TabIndex = 0;
            //
            // flpMessageFormat
            //
            this.flpMessageFormat.AccessibleName = "flpMessageFormat";
            this.flpMessageFormat.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.flpMessageFormat.AutoSize = true;
            this.flpMessageFormat.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpMessageFormat.Controls.Add(this.lblMessageFormat);
            this.flpMessageFormat.Controls.Add(this.radUseER7Format);
            this.flpMessageFormat.Controls.Add(this.radUseXmlFormat);
            this.flpMessageFormat.Location = new System.Drawing.Point(3, 0);
            this.flpMessageFormat.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.flpMessageFormat.Name = "flpMessageFormat";
            this.flpMessageFormat.Size = new System.Drawing.Size(217, 24);
            this.flpMessageFormat.TabIndex = 32;
            this.flpMessageFormat.WrapContents = false;
            //
            // lblMessageFormat
            //
            this.lblMessageFormat.AccessibleName = "lblMessageFormat";
            this.lblMessageFormat.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblMessageFormat.AutoSize = true;
            this.lblMessageFormat.Location = new System.Drawing.Point(3, 5);
            this.lblMessageFormat.Name = "lblMessageFormat";
            this.lblMessageFormat.Size = new System.Drawing.Size(85, 13);
            this.lblMessageFormat.TabIndex = 8;
            this.lblMessageFormat.Text = "Message format:";
            //
            // radUseER7Format
            //
            this.radUseER7Format.AccessibleName = "radUseER7Format";
            this.radUseER7Format.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.radUseER7Format.AutoSize = true;
            this.radUseER7Format.Font = new System.Drawing.Font("Arial", 8.25F);
            this.radUseER7Format.Location = new System.Drawing.Point(94, 3);
            this.radUseER7Format.Name = "radUseER7Format";
            this.radUseER7Format.Size = new System.Drawing.Size(68, 18);
            this.radUseER7Format.TabIndex = 23;
            this.radUseER7Format.TabStop = true;
            this.radUseER7Format.Text = "HL7 v2.x";
            this.radUseER7Format.UseVisualStyleBackColor = true;
            //
            // radUseXmlFormat
            //
            this.radUseXmlFormat.AccessibleName = "radUseXmlFormat";
            this.radUseXmlFormat.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.radUseXmlFormat.AutoSize = true;
            this.radUseXmlFormat.Font = new System.Drawing.Font("Arial", 8.25F);
            this.radUseXmlFormat.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radUseXmlFormat.Location = new System.Drawing.Point(168, 3);
            this.radUseXmlFormat.Name = "radUseXmlFormat";
            this.radUseXmlFormat.Size = new System.Drawing.Size(46, 18);
            this.radUseXmlFormat.TabIndex = 24;
            this.radUseXmlFormat.TabStop = true;
            this.radUseXmlFormat.Text = "XML";
            this.radUseXmlFormat.UseVisualStyleBackColor = true;
            //
            // flpBrowseProfile
            //
            this.flpBrowseProfile.AccessibleName = "flpBrowseProfile";
            this.flpBrowseProfile.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.flpBrowseProfile.AutoSize = true;
            this.flpBrowseProfile.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpBrowseProfile.Controls.Add(this.lblBrowseProfile);
            this.flpBrowseProfile.Controls.Add(this.lblBrowseProfileValue);
            this.flpBrowseProfile.Controls.Add(this.btnBrowseProfile);
            this.flpBrowseProfile.Location = new System.Drawing.Point(3, 24);
            this.flpBrowseProfile.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.flpBrowseProfile.Name = "flpBrowseProfile";
            this.flpBrowseProfile.Size = new System.Drawing.Size(634, 28);
            this.flpBrowseProfile.TabIndex = 55;
            //
            // lblBrowseProfile
            //
            this.lblBrowseProfile.AccessibleName = "lblBrowseProfile";
            this.lblBrowseProfile.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblBrowseProfile.AutoSize = true;
            this.lblBrowseProfile.Location = new System.Drawing.Point(3, 7);
            this.lblBrowseProfile.Name = "lblBrowseProfile";
            this.lblBrowseProfile.Size = new System.Drawing.Size(84, 13);
            this.lblBrowseProfile.TabIndex = 0;
            this.lblBrowseProfile.Text = "Message profile:";
            //
            // lblBrowseProfileValue
            //
            this.lblBrowseProfileValue.AccessibleName = "lblBrowseProfileValue";
            this.lblBrowseProfileValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblBrowseProfileValue.AutoSize = true;
            this.lblBrowseProfileValue.Location = new System.Drawing.Point(93, 7);
            this.lblBrowseProfileValue.Name = "lblBrowseProfileValue";
            this.lblBrowseProfileValue.Size = new System.Drawing.Size(0, 13);
            this.lblBrowseProfileValue.TabIndex = 1;
            //
            // btnBrowseProfile
            //
            this.btnBrowseProfile.AccessibleName = "btnBrowseProfile";
            this.btnBrowseProfile.ActionType = Almevan.Shared.UI.Presentation.CommonActionType.Browse;
            this.btnBrowseProfile.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnBrowseProfile.Location = new System.Drawing.Point(99, 3);
            this.btnBrowseProfile.Name = "btnBrowseProfile";
            this.btnBrowseProfile.Padding = new System.Windows.Forms.Padding(3);
            this.btnBrowseProfile.Size = new System.Drawing.Size(22, 22);
            this.btnBrowseProfile.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnBrowseProfile.TabIndex = 2;
            this.btnBrowseProfile.TabStop = false;
            this.btnBrowseProfile.ToolTipDuration = 1500;
            this.btnBrowseProfile.Click += new System.EventHandler(this.btnBrowseProfile_Click);
            //
            // panMessage
            //
            this.panMessage.AccessibleName = "panMessage";
            this.panMessage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panMessage.Location = new System.Drawing.Point(3, 55);
            this.panMessage.Name = "panMessage";
            this.panMessage.Size = new System.Drawing.Size(634, 422);
            this.panMessage.TabIndex = 1;
            //
            // ctxActions
            //
            this.ctxActions.AccessibleName = "ctxActions";
            this.ctxActions.Name = "ctxActions";
            this.ctxActions.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.ctxActions.Size = new System.Drawing.Size(61, 4);
            this.ctxActions.Opening += new System.ComponentModel.CancelEventHandler(this.ctxActions_Opening);
            //
            // MessageConfigurationControl
            //
            this.AccessibleName = "MessagesControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpMain);
            this.Name = "MessageConfigurationControl";
            this.Size = new System.Drawing.Size(640, 480);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.flpMessageFormat.ResumeLayout(false);
            this.flpMessageFormat.PerformLayout();
            this.flpBrowseProfile.ResumeLayout(false);
            this.flpBrowseProfile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowseProfile)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}

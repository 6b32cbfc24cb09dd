/*
 * Hosts the source-connector editor for one channel as a WinForms user control that works as a
 * view for a presenter, which registers itself with the view in the constructor. User actions,
 * such as a committed connector-type choice and clicks on the filter or transformer tasks, are
 * raised as events for the presenter. The presenter answers by calling the Show methods, which go
 * through NavigationManager, and by calling AddConnectorControl, which swaps the hosted editor and
 * syncs the combo, group title and task counts from Channel. The Load handler fills the combo
 * once, and setting Channel reapplies read-only state and visibility.
 */
using Almevan.Connectors.Mirth.UI.Presentation;
using Almevan.Shared.UI;
using System;
using System.Windows.Forms;

namespace Almevan.Connectors.Mirth.UI
{
    public class ChannelSourceControl : BaseControl, IChannelSourceControlView
    {
        private ChannelSourceControlPresenter _presenter;
        private ChannelModel _channel;

        private System.ComponentModel.IContainer components;
        private Label lblConnectorType;
        private CxComboBox cboConnectorType;
        private GroupBox panConnector;
        private Panel panConnectorType;
        private ChannelTasks channelTasks;

        public event EventHandler<Almevan.Shared.ObjectEventArgs> ConnectorTypeSelectionChanged;
        public event EventHandler FilterTaskClick;
        public event EventHandler TransformerTaskClick;

        public ChannelSourceControl(ChannelSourceControlPresenter presenter)
        {
            InitializeComponent();

            _presenter = presenter;
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        private void ChannelSourceControl_Load(object sender, EventArgs e)
        {
            try
            {
                // The handler unsubscribes itself before doing any work, so the combo's data
                // source is set at most once. Any exception is logged and not rethrown, so a
                // failure here leaves the control shown but unfilled.
                this.Load -= ChannelSourceControl_Load;
                InitializeDisplay();
                RefreshVisibility();
            }
            catch (Exception ex)
            {
                Almevan.Shared.Util.ErrorUtil.LogError(ex);
            }
        }

        private void cboConnectorType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // SelectedValue is the Value member of the chosen key/value pair. WinForms raises
            // SelectionChangeCommitted for user choices but not when SelectedValue is set in code.
            OnConnectorTypeSelectionChanged(this, new Almevan.Shared.ObjectEventArgs(cboConnectorType.SelectedValue));
        }

        public ChannelModel Channel
        {
            get { return _channel; }
            set
            {
                _channel = value;
                // When Channel is null, the combo's read-only state is left as it was and the
                // connector-type panel is hidden.
                ResetAllBindings();
                RefreshVisibility();
            }
        }

        public ConnectorFileReaderControlPresenter ShowConnectorFileReaderControl()
        {
            return NavigationManager.Instance.ShowConnectorFileReaderControl(this);
        }

        public ConnectorLLPListenerControlPresenter ShowConnectorLLPListenerControl()
        {
            return NavigationManager.Instance.ShowConnectorLLPListenerControl(this);
        }

        public FilterControlPresenter ShowFilterControl(string title)
        {
            return NavigationManager.Instance.ShowFilterControl(this.ParentForm, title);
        }

        public TransformerControlPresenter ShowTransformerControl(string title)
        {
            return NavigationManager.Instance.ShowTransformerControl(this.ParentForm, title);
        }

        internal void AddConnectorControl(Control control)
        {
            // Controls.Clear removes children without disposing them, so the previous connector
            // editors are disposed here first.
            foreach (Control ctrl in panConnector.Controls)
            {
                ctrl.Dispose();
            }

            panConnector.Controls.Clear();
            control.Dock = DockStyle.Fill;
            panConnector.Controls.Add(control);

            if (Channel != null && Channel.SourceConnector != null)
            {
                // The handler is detached while the combo is synced to the model, so this sync is
                // never reported to the presenter as a user's choice.
                cboConnectorType.SelectionChangeCommitted -= cboConnectorType_SelectionChangeCommitted;
                cboConnectorType.SelectedValue = _channel.SourceConnector.ConnectorType;
                cboConnectorType.SelectionChangeCommitted += cboConnectorType_SelectionChangeCommitted;

                panConnector.Text = ConnectorTypeUtil.GetDisplayName(_channel.SourceConnector.ConnectorType);

                int filterCount = Channel.SourceConnector.Filter.Rules.Count;
                int txCount = Channel.SourceConnector.Transformer.Steps.Count;

                channelTasks.SetFilterCount(filterCount);
                // The filter task is enabled when the filter is editable or already has rules. For
                // example, a read-only filter with 0 rules is disabled, while a read-only filter
                // with 2 rules stays enabled.
                channelTasks.SetFilterEnabled(!Channel.SourceConnector.Filter.ReadOnly || filterCount > 0);

                channelTasks.SetTransformerCount(txCount);
                channelTasks.SetTransformerEnabled(!Channel.SourceConnector.Transformer.ReadOnly || txCount > 0);
            }
        }

        private void OnConnectorTypeSelectionChanged(object sender, Almevan.Shared.ObjectEventArgs e)
        {
            if (ConnectorTypeSelectionChanged != null)
            {
                ConnectorTypeSelectionChanged(sender, e);
            }
        }

        private void ChannelTasks_FilterClick(object sender, System.EventArgs e)
        {
            OnFilterTaskClick();
        }

        /// <summary>
        /// This is public so the presenter or other code can trigger the same event a task click
        /// raises; the sender is always this control.
        /// </summary>
        public void OnFilterTaskClick()
        {
            if (FilterTaskClick != null)
            {
                FilterTaskClick(this, EventArgs.Empty);
            }
        }

        private void ChannelTasks_TransformerClick(object sender, System.EventArgs e)
        {
            OnTransformerTaskClick();
        }

        public void OnTransformerTaskClick()
        {
            if (TransformerTaskClick != null)
            {
                TransformerTaskClick(this, EventArgs.Empty);
            }
        }

        private void InitializeDisplay()
        {
            cboConnectorType.DataSource = ConnectorTypeUtil.GetSourceConnectorsKVPs();
        }

        private void RefreshVisibility()
        {
            // Visibility follows the source connector's ReadOnly flag, while ResetAllBindings uses
            // the channel-level ReadOnly flag.
            panConnectorType.Visible = Channel != null && !Channel.SourceConnector.ReadOnly;
        }

        #region Views methods --------------------------------------------------------
        private void ResetAllBindings()
        {
            if (Channel != null)
            {
                SetReadOnly(Channel.ReadOnly);
            }
        }

        private void SetReadOnly(bool readOnly)
        {
            cboConnectorType.ReadOnly = readOnly;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The combo handler is detached and the presenter is released from this view
                // before the designer components are disposed.
                cboConnectorType.SelectionChangeCommitted -= cboConnectorType_SelectionChangeCommitted;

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

        /// <summary>
        /// Docking is applied from the last added control to the first: panConnectorType takes the
        /// top, channelTasks takes the bottom, and panConnector fills what remains.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblConnectorType = new System.Windows.Forms.Label();
            this.cboConnectorType = new Almevan.Shared.UI.CxComboBox();
            this.panConnector = new System.Windows.Forms.GroupBox();
            this.panConnectorType = new System.Windows.Forms.Panel();
            this.channelTasks = new Almevan.Connectors.Mirth.UI.ChannelTasks();
            this.panConnectorType.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblConnectorType
            // 
            this.lblConnectorType.AccessibleName = "lblConnectorType";
            this.lblConnectorType.AutoSize = true;
            this.lblConnectorType.Location = new System.Drawing.Point(3, 10);
            this.lblConnectorType.Name = "lblConnectorType";
            this.lblConnectorType.Size = new System.Drawing.Size(86, 13);
            this.lblConnectorType.TabIndex = 0;
            this.lblConnectorType.Text = "Connector Type:";
            // 
            // cboConnectorType
            // 
            this.cboConnectorType.AccessibleName = "cboConnectorType";
            this.cboConnectorType.DisplayMember = "Key";
            this.cboConnectorType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboConnectorType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboConnectorType.FormattingEnabled = true;
            this.cboConnectorType.Location = new System.Drawing.Point(95, 6);
            this.cboConnectorType.Name = "cboConnectorType";
            this.cboConnectorType.Size = new System.Drawing.Size(137, 21);
            this.cboConnectorType.TabIndex = 1;
            this.cboConnectorType.ValueMember = "Value";
            this.cboConnectorType.SelectionChangeCommitted += new System.EventHandler(this.cboConnectorType_SelectionChangeCommitted);
            // 
            // panConnector
            // 
            this.panConnector.AccessibleName = "panConnector";
            this.panConnector.AutoSize = true;
            this.panConnector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panConnector.Location = new System.Drawing.Point(0, 36);
            this.panConnector.Name = "panConnector";
            this.panConnector.Size = new System.Drawing.Size(235, 70);
            this.panConnector.TabIndex = 2;
            this.panConnector.TabStop = false;
            // 
            // panConnectorType
            // 
            this.panConnectorType.AccessibleName = "panConnectorType";
            this.panConnectorType.Controls.Add(this.lblConnectorType);
            this.panConnectorType.Controls.Add(this.cboConnectorType);
            this.panConnectorType.Dock = System.Windows.Forms.DockStyle.Top;
            this.panConnectorType.Location = new System.Drawing.Point(0, 0);
            this.panConnectorType.Name = "panConnectorType";
            this.panConnectorType.Size = new System.Drawing.Size(235, 36);
            this.panConnectorType.TabIndex = 3;
            // 
            // channelTasks
            // 
            this.channelTasks.AutoSize = true;
            this.channelTasks.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.channelTasks.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.channelTasks.Location = new System.Drawing.Point(0, 106);
            this.channelTasks.Name = "channelTasks";
            this.channelTasks.Padding = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.channelTasks.Size = new System.Drawing.Size(235, 24);
            this.channelTasks.TabIndex = 0;
            this.channelTasks.FilterClick += new System.EventHandler(this.ChannelTasks_FilterClick);
            this.channelTasks.TransformerClick += new System.EventHandler(this.ChannelTasks_TransformerClick);
            // 
            // ChannelSourceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panConnector);
            this.Controls.Add(this.channelTasks);
            this.Controls.Add(this.panConnectorType);
            this.Name = "ChannelSourceControl";
            this.Size = new System.Drawing.Size(235, 130);
            this.Load += new System.EventHandler(this.ChannelSourceControl_Load);
            this.panConnectorType.ResumeLayout(false);
            this.panConnectorType.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

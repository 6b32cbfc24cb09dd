namespace Almevan.Shared.HL7.UI
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    
    using Almevan.Shared.HL7.UI.Presentation;
    using Almevan.Shared.UI;
    using Almevan.Shared.UI.Presentation;
    using Almevan.Shared.Util;

    using Telerik.WinControls.UI;

    partial class MessageStructureControl
    {
        #region Att [Private] - Prop [Protected]

        private MessageStructureControlPresenter _presenter;

        private MessageStructureModel       _messageStructure;

        private System.ComponentModel.IContainer            components;

        private CxTreeView                  trvStructure;

        private Panel                       panSpacer;

        private CxCheckedComboBox           cboUsageFilter;

        private TableLayoutPanel            tlpBottom;

        private Label                       lbFilter;

        #endregion

        #region Att [Protected] Event

        /// <summary>
        /// Declares the Element_SelectionChanged event. It is fired when this control gets 
        /// the Element_SelectionChanged event one of its children. This event can be
        /// listened by other objects placed on the view that needs to know about this
        /// event notification.
        /// </summary>
        public event System.EventHandler<CxTreeViewEventArgs> Element_SelectionChanged;

        /// <summary>
        /// Declares the Element_DoubleClicked event. It is fired when this control gets 
        /// the Element_DoubleClicked event one of its children. This event can be
        /// listened by other objects placed on the view that needs to know about this
        /// event notification.
        /// </summary>
        public event System.EventHandler<CxTreeViewEventArgs> Element_DoubleClicked;

        /// <summary>
        /// Declares the Actions_Needed event. It is fired when view gets Actions_Needed event 
        /// in this control or one of its children. This event can be listened by other 
        /// objects placed on the view that needs to know about this event notification.
        /// </summary>
        public event System.EventHandler<NodeSelectionActionsNeededEventArgs> Actions_Needed;

        /// <summary>
        /// Declares the MessageStructure_PropertyChanged event. It is fired when message 
        /// structure gets MessageStructure_PropertyChanged event or one of its children. 
        /// This event can be listened by other objects placed on the view that needs to know 
        /// about this event notification.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.PropertyChangedEventArgs> MessageStructure_PropertyChanged;

        /// <summary>
        /// Called when [element_ selection changed].
        /// </summary>
        /// <param name="e">The <see cref="Almevan.Shared.UI.Presentation.CxTreeViewEventArgs"/> instance containing the event data.</param>

        protected void OnElement_SelectionChanged(CxTreeViewEventArgs e)
        {
            // Fire the event
            if (Element_SelectionChanged != null)
            {
                Element_SelectionChanged(this, e);
            }
        }

        /// <summary>
        /// Called when [element_ double clicked].
        /// </summary>
        /// <param name="e">The <see cref="Almevan.Shared.UI.Presentation.CxTreeViewEventArgs"/> instance containing the event data.</param>

        protected void OnElement_DoubleClicked(CxTreeViewEventArgs e)
        {
            // Fire the event
            if (Element_DoubleClicked != null)
            {
                Element_DoubleClicked(this, e);
            }
        }

        /// <summary>
        /// Called when [actions_ needed].
        /// </summary>
        /// <param name="e">The <see cref="Almevan.Shared.UI.Presentation.NodeSelectionActionsNeededEventArgs"/> instance containing the event data.</param>

        protected void OnActions_Needed(NodeSelectionActionsNeededEventArgs e)
        {
            // Fire the event
            if (Actions_Needed != null)
            {
                Actions_Needed(this, e);
            }
        }

        /// <summary>
        /// Called when [message structure_ property changed].
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>

        protected void OnMessageStructure_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Fire the event
            if (MessageStructure_PropertyChanged != null)
            {
                MessageStructure_PropertyChanged(sender, e);
            }
        }

        #endregion

        #region Event Handler

        private void messageStructure_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnMessageStructure_PropertyChanged(sender, e);
        }

        #region Event Handler - CxTreeView Behavior

         /// <summary>
        /// Handles the Actions_Needed event of the trvStructure control.
         /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Almevan.Shared.UI.Presentation.NodeSelectionActionsNeededEventArgs"/> instance containing the event data.</param>
        private void trvStructure_Actions_Needed(object sender, Almevan.Shared.UI.Presentation.NodeSelectionActionsNeededEventArgs e)
        {
            OnActions_Needed(e);
        }

        /// <summary>
        /// Handles the NodeExpandedChanging event of the trvStructure control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Telerik.WinControls.UI.RadTreeViewCancelEventArgs"/> instance containing the event data.</param>
        private void trvStructure_NodeExpandedChanging(object sender, Telerik.WinControls.UI.RadTreeViewCancelEventArgs e)
        {
            try
            {
                CxTreeNode node = e.Node as CxTreeNode;
                if (node != null && node.BaseNode != null)
                {
                    // This step was added to allow navigation on all levels
                    // (If the parent node wasn't yet expanded before the child and are we expanding it now,
                    // the child node doesn't have any children yet)
                    foreach (BaseNode bn in node.BaseNode.Nodes)
                    {
                        MessageStructure.ProcessSubNodes(bn);
                    }
                }
            }
            catch (System.Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Handles the NodeFormatting event of the trvStructure control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Telerik.WinControls.UI.TreeNodeFormattingEventArgs"/> instance containing the event data.</param>
        private void trvStructure_NodeFormatting(object sender, Telerik.WinControls.UI.TreeNodeFormattingEventArgs e)
        {
            try
            {
                if (e.Node is CxTreeNode)
                {
                    CxTreeNode node = (CxTreeNode)e.Node;
                    BaseEditorNode baseEditorNode = node.BaseNode as BaseEditorNode;

                    // Check if still need children nodes
                    bool needFullSizeLabel = MessageStructure.HideContent || (node.Expanded && baseEditorNode.Nodes.OfType<BaseEditorNode>().Any(entry => !entry.IsEmpty));

                    e.Node.Text = baseEditorNode.GetHtmlFormatting(!needFullSizeLabel);
                }
            }
            catch (System.Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Handles the SelectedNodeChanged event of the trvStructure control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Telerik.WinControls.UI.RadTreeViewEventArgs"/> instance containing the event data.</param>
        private void trvStructure_SelectedNodeChanged(object sender, Telerik.WinControls.UI.RadTreeViewEventArgs e)
        {
            try
            {
                BaseNode baseNode = (e.Node is CxTreeNode) ? (e.Node as CxTreeNode).BaseNode : null;
                OnElement_SelectionChanged(new CxTreeViewEventArgs(baseNode));
            }
            catch (System.Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Handles the NodeMouseDoubleClick event of the trvStructure control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Telerik.WinControls.UI.RadTreeViewEventArgs"/> instance containing the event data.</param>
        private void trvStructure_NodeMouseDoubleClick(object sender, Telerik.WinControls.UI.RadTreeViewEventArgs e)
        {
            try
            {
                BaseNode baseNode = (e.Node is CxTreeNode) ? (e.Node as CxTreeNode).BaseNode : null;
                OnElement_DoubleClicked(new CxTreeViewEventArgs(baseNode));
            }
            catch (System.Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        #region Event Handler - Filter Behavior

        /// <summary>
        /// Handles the ItemCheckedChanged event of the cboUsageFilter control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Telerik.WinControls.UI.RadCheckedListDataItemEventArgs"/> instance containing the event data.</param>
        private void cboUsageFilter_ItemCheckedChanged(object sender, Telerik.WinControls.UI.RadCheckedListDataItemEventArgs e)
        {
            try
            {
                if (e.Item != null)
                {
                    MessageStructureFilterEntry filter = e.Item.DataBoundItem as MessageStructureFilterEntry;
                    if (filter != null)
                    {
                        switch (filter.MessageStructureFilterType)
                        {
                            case MessageStructureFilterType.ShowContent:
                                MessageStructure.HideContent = !filter.Enabled;
                                break;

                            case MessageStructureFilterType.ShowEmpty:
                                MessageStructure.HideMissingElements = !filter.Enabled;
                                break;

                            case MessageStructureFilterType.ShowOptional:
                                if (filter.Enabled)
                                {
                                    MessageStructure.UsageTypeToHide.Remove(Almevan.Shared.HL7.Specification.UsageType.O);
                                }
                                else
                                {
                                    MessageStructure.UsageTypeToHide.Add(Almevan.Shared.HL7.Specification.UsageType.O);
                                }
                                break;

                            case MessageStructureFilterType.ShowRequired:
                                if (filter.Enabled)
                                {
                                    MessageStructure.UsageTypeToHide.Remove(Almevan.Shared.HL7.Specification.UsageType.X);
                                    MessageStructure.UsageTypeToHide.Remove(Almevan.Shared.HL7.Specification.UsageType.W);
                                    MessageStructure.UsageTypeToHide.Remove(Almevan.Shared.HL7.Specification.UsageType.C);
                                    MessageStructure.UsageTypeToHide.Remove(Almevan.Shared.HL7.Specification.UsageType.B);
                                    MessageStructure.UsageTypeToHide.Remove(Almevan.Shared.HL7.Specification.UsageType.RE);
                                    MessageStructure.UsageTypeToHide.Remove(Almevan.Shared.HL7.Specification.UsageType.R);
                                }
                                else
                                {
                                    MessageStructure.UsageTypeToHide.Add(Almevan.Shared.HL7.Specification.UsageType.X);
                                    MessageStructure.UsageTypeToHide.Add(Almevan.Shared.HL7.Specification.UsageType.W);
                                    MessageStructure.UsageTypeToHide.Add(Almevan.Shared.HL7.Specification.UsageType.C);
                                    MessageStructure.UsageTypeToHide.Add(Almevan.Shared.HL7.Specification.UsageType.B);
                                    MessageStructure.UsageTypeToHide.Add(Almevan.Shared.HL7.Specification.UsageType.RE);
                                    MessageStructure.UsageTypeToHide.Add(Almevan.Shared.HL7.Specification.UsageType.R);
                                }
                                break;
                        }

                        RefreshMessageStructure(true);
                    }
                }
            }
            catch (System.Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        #endregion

        #region Prop [Public]

        /// <summary>
        /// Gets or sets the message structure.
        /// </summary>
        /// <value>The message structure.</value>
        public MessageStructureModel MessageStructure
        {
            get
            {
                return _messageStructure;
            }
            set
            {
                // If we have a message structure and was known that we were getting updated
                if (_messageStructure != null)
                {
                    // Unsubscribe so we don't get unwanted events
                    _messageStructure.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(messageStructure_PropertyChanged);
                }

                // Update the message structure
                _messageStructure = value;

                // Reset the bindings
                ResetMessageStructureBindings();

                // If has a message
                if (_messageStructure != null)
                {
                    // Subscribe or we will never get updates of its structure
                    _messageStructure.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(messageStructure_PropertyChanged);
                }
            }
        }

        /// <summary>
        /// Gets the root nodes.
        /// </summary>
        /// <value>The root nodes.</value>
        public System.Collections.Generic.List<BaseEditorNode> RootNodes
        {
            get
            {
                return trvStructure.RootNodes.OfType<BaseEditorNode>().ToList();
            }
        }

        #endregion
        #region Method

        /// <summary>
        /// Refreshes the message structure.
        /// </summary>
        public void RefreshMessageStructure(bool resetTree)
        {
            // Display or hide the filter
            this.panSpacer.Visible = (MessageStructure != null) && (MessageStructure.SpecificationDefinition != null);

            if (resetTree)
            {
                // Keep expanded nodes info before changing the roots
                var nodesToExpand = trvStructure.GetExpandedNodes();

                // Update the data
                trvStructure.RootNodes = MessageStructure?.GetMessagesRepresentation();

                // Reexpand nodes we expanded before
                trvStructure.ExpandNodes(nodesToExpand);

                //If there is only one message in the tree view, expand it 
                if (trvStructure.Nodes.Count == 1)
                {
                    trvStructure.Nodes[0].Expand();
                }
            }
            else
            {
                //Refresh only the tree
                trvStructure.TreeViewElement.Update(RadTreeViewElement.UpdateActions.StateChange);
            }
        }

        /// <summary>
        /// Refreshes the tree node of the given message.
        /// </summary>
        public void RefreshMessageNode(Almevan.Shared.HL7.Message.Message newMessage, int indexOfNewMessage)
        {
            if (newMessage != null)
            {
                using (trvStructure.DeferRefresh())
                {
                    //We need to update a existing node of the tree with the new message node
                    if (indexOfNewMessage >= 0 && indexOfNewMessage < trvStructure.Nodes.Count)
                    {
                        var node = trvStructure.Nodes[indexOfNewMessage];
                        System.Collections.Generic.List<Almevan.Shared.UI.CxTreeViewExpandedNode> nodesToExpand = trvStructure.GetExpandedNodes();
                        trvStructure.Nodes.RemoveAt(indexOfNewMessage);
                        CxTreeNode messageTreeNode = new CxTreeNode(MessageStructure.GetMessageRepresentation(newMessage));
                        trvStructure.Nodes.Insert(indexOfNewMessage, messageTreeNode);
                        trvStructure.ExpandNodes(nodesToExpand);
                    }
                    else
                    {
                        EditorMessageTreeNode messageNode = MessageStructure.GetMessageRepresentation(newMessage);
                        trvStructure.Nodes.Add(new CxTreeNode(messageNode));
                    }
                }
            }
        }

        #region Bindings

        /// <summary>
        /// Clears the message structure bindings.
        /// </summary>
        private void ClearMessageStructureBindings()
        {
        }

        /// <summary>
        /// Resets the message structure bindings.
        /// </summary>
        private void ResetMessageStructureBindings()
        {
            // First clear the bindings
            ClearMessageStructureBindings();

            if (MessageStructure != null)
            {
                // Set Usage filters 
                var msFilterList = new System.Collections.Generic.List<MessageStructureFilterEntry>()
                    {
                        new MessageStructureFilterEntry(!MessageStructure.HideContent, MessageStructureFilterType.ShowContent),
                        new MessageStructureFilterEntry(!MessageStructure.HideMissingElements, MessageStructureFilterType.ShowEmpty),
                        new MessageStructureFilterEntry(true, MessageStructureFilterType.ShowOptional),
                        new MessageStructureFilterEntry(true, MessageStructureFilterType.ShowRequired)
                    };
                
                //Set the binding
                cboUsageFilter.CheckedMember = "Enabled";

                cboUsageFilter.DisplayMember = "DisplayName";

                cboUsageFilter.ValueMember = "MessageStructureFilterType";

                cboUsageFilter.DataSource = new BindingSource() { DataSource = msFilterList }; 
            }
        }
        #endregion

    

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// This bool value must be true to release both managed and 
        /// unmanaged resources; false to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    //Clear binding
                    this.ClearMessageStructureBindings();

                    // Unsubscribe events
                    this.trvStructure.Actions_Needed -= new System.EventHandler<Almevan.Shared.UI.Presentation.NodeSelectionActionsNeededEventArgs>(this.trvStructure_Actions_Needed);
                    this.trvStructure.NodeExpandedChanging -= new Telerik.WinControls.UI.RadTreeView.RadTreeViewCancelEventHandler(this.trvStructure_NodeExpandedChanging);
                    this.trvStructure.NodeFormatting -= new Telerik.WinControls.UI.TreeNodeFormattingEventHandler(this.trvStructure_NodeFormatting);
                    this.trvStructure.SelectedNodeChanged -= new Telerik.WinControls.UI.RadTreeView.RadTreeViewEventHandler(this.trvStructure_SelectedNodeChanged);
                    this.trvStructure.NodeMouseDoubleClick -= new Telerik.WinControls.UI.RadTreeView.TreeViewEventHandler(this.trvStructure_NodeMouseDoubleClick);

                    this.cboUsageFilter.ItemCheckedChanged -= new Telerik.WinControls.UI.RadCheckedListDataItemEventHandler(this.cboUsageFilter_ItemCheckedChanged);

                    //Unsubscribe from the current message structure
                    if (_messageStructure != null)
                    {
                        _messageStructure.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.messageStructure_PropertyChanged);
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.trvStructure = new CxTreeView();
            this.panSpacer = new Panel();
            this.cboUsageFilter = new CxCheckedComboBox();
            this.tlpBottom = new TableLayoutPanel();
            this.lbFilter = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.trvStructure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboUsageFilter)).BeginInit();
            this.tlpBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // trvStructure
            // 
            this.trvStructure.AccessibleName = "trvStructure";
            this.trvStructure.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvStructure.Location = new System.Drawing.Point(0, 0);
            this.trvStructure.Name = "trvStructure";
            this.trvStructure.ShowNodeToolTips = true;
            this.trvStructure.Size = new System.Drawing.Size(426, 579);
            this.trvStructure.SpacingBetweenNodes = -1;
            this.trvStructure.TabIndex = 0;
            this.trvStructure.NodeMouseDoubleClick += new Telerik.WinControls.UI.RadTreeView.TreeViewEventHandler(this.trvStructure_NodeMouseDoubleClick);
            this.trvStructure.NodeFormatting += new Telerik.WinControls.UI.TreeNodeFormattingEventHandler(this.trvStructure_NodeFormatting);
            this.trvStructure.NodeExpandedChanging += new Telerik.WinControls.UI.RadTreeView.RadTreeViewCancelEventHandler(this.trvStructure_NodeExpandedChanging);
            this.trvStructure.Actions_Needed += new System.EventHandler<Almevan.Shared.UI.Presentation.NodeSelectionActionsNeededEventArgs>(this.trvStructure_Actions_Needed);
            this.trvStructure.SelectedNodeChanged += new Telerik.WinControls.UI.RadTreeView.RadTreeViewEventHandler(this.trvStructure_SelectedNodeChanged);
            ((RadTreeViewElement)this.trvStructure.GetChildAt(0)).NodeSpacing = -1;
            ((UIItemBase)(RadTreeViewElement)this.trvStructure.GetChildAt(0)).DrawBorder = false;
            // 
            // panSpacer
            // 
            this.panSpacer.AccessibleName = "panSpacer";
            this.panSpacer.BackColor = Color.DarkGray;
            this.panSpacer.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panSpacer.Location = new System.Drawing.Point(0, 579);
            this.panSpacer.Name = "panSpacer";
            this.panSpacer.Size = new System.Drawing.Size(426, 1);
            this.panSpacer.TabIndex = 2;
            // 
            // cboUsageFilter
            // 
            this.cboUsageFilter.AccessibleName = "cboUsageFilter";
            this.cboUsageFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.cboUsageFilter.Location = new System.Drawing.Point(46, 11);
            this.cboUsageFilter.Name = "cboUsageFilter";
            this.cboUsageFilter.Size = new System.Drawing.Size(377, 20);
            this.cboUsageFilter.TabIndex = 3;
            this.cboUsageFilter.ThemeName = "AlmevanTheme";
            this.cboUsageFilter.ItemCheckedChanged += new Telerik.WinControls.UI.RadCheckedListDataItemEventHandler(this.cboUsageFilter_ItemCheckedChanged);
            // 
            // tlpBottom
            // 
            this.tlpBottom.AccessibleName = "tlpBottom";
            this.tlpBottom.AutoSize = true;
            this.tlpBottom.ColumnCount = 2;
            this.tlpBottom.ColumnStyles.Add(new ColumnStyle());
            this.tlpBottom.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 100));
            this.tlpBottom.Controls.Add(this.cboUsageFilter, 1, 0);
            this.tlpBottom.Controls.Add(this.lbFilter, 0, 0);
            this.tlpBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tlpBottom.Location = new System.Drawing.Point(0, 580);
            this.tlpBottom.Name = "tlpBottom";
            this.tlpBottom.Padding = new Padding(0, 8, 0, 0);
            this.tlpBottom.RowCount = 1;
            this.tlpBottom.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 100));
            this.tlpBottom.Size = new System.Drawing.Size(426, 34);
            this.tlpBottom.TabIndex = 0;
            // 
            // lbFilter
            // 
            this.lbFilter.AccessibleName = "lbFilter";
            this.lbFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.lbFilter.AutoSize = true;
            this.lbFilter.Location = new System.Drawing.Point(3, 14);
            this.lbFilter.Name = "lbFilter";
            this.lbFilter.Size = new System.Drawing.Size(37, 13);
            this.lbFilter.TabIndex = 4;
            this.lbFilter.Text = "Show:";
            // 
            // MessageStructureControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.trvStructure);
            this.Controls.Add(this.panSpacer);
            this.Controls.Add(this.tlpBottom);
            this.Name = "MessageStructureControl";
            this.Size = new System.Drawing.Size(426, 614);
            ((System.ComponentModel.ISupportInitialize)(this.trvStructure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboUsageFilter)).EndInit();
            this.tlpBottom.ResumeLayout(false);
            this.tlpBottom.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

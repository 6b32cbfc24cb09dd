/*
 * Provides the editing screen for a scenario suite: a checkable tree of the suite's scenarios,
 * actions and tasks on the left, a set of detail tabs on the right, a menu bar, and an
 * active-environment selector. Almost every user gesture is turned into a public event that the
 * presenter handles. The presenter is given in the constructor and registered with the view. It
 * then pushes state back through properties such as ScenarioSuiteTree, Environments and the
 * Enabled flags, and through Show and Hide methods. The Action menu, the right-click menu and tree
 * keyboard shortcuts are built on demand by raising Actions_Needed for the selected node and
 * running the MenuEntry objects the handlers return. Checking a tree node spreads the check to its
 * descendants and ancestors and copies it into the Enabled flag of each affected node's Tag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.Json.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using Almevan.Shared.Xml.UI.Presentation;
using Almevan.Test.BusinessObject;
using Almevan.Test.Shared.Presentation;
using Almevan.Test.Shared.Resources;
using Almevan.Shared.Entity;

namespace Almevan.Test.Shared
{
    #region IMPLEMENTATION
    /// <summary>
    /// Implements IScenarioEditorControlView so the presenter can drive it; the designer fields at
    /// the bottom of the class hold the child controls built by InitializeComponent.
    /// </summary>
    public class ScenarioEditorControl : GenericDialogControl, IScenarioEditorControlView
    {
        #region Private Fields
        /// <summary>
        /// Received in the constructor, registered with this view there, and unregistered in
        /// Dispose.
        /// </summary>
        private ScenarioEditorControlPresenter _presenter;
        /// <summary>
        /// Backing field for ScenarioSuiteTree. ExpandSuite and FocusSuite read it directly, so the
        /// tree must have been assigned or read through the property before they are called.
        /// </summary>
        private TreeViewModel _scenarioSuiteTree;
        /// <summary>
        /// Backing list for Environments; a null value reads back as a new empty list rather than
        /// null.
        /// </summary>
        private List<DevelopmentEnvironment> _environments;
        /// <summary>
        /// Set to true by CloseTest just before CloseForm runs; the Quit menu path closes without
        /// setting it.
        /// </summary>
        private bool _handleClose;
        #endregion Private Fields

        #region Events
        /// <summary>
        /// Each event is raised only through its protected On dispatcher further down, and each
        /// dispatcher does nothing when no handler is attached.
        /// </summary>
        public event EventHandler<EventArgs> Menu_Activated;
        public event EventHandler<RecentFilesNeededEventArgs> RecentScenarioSuite_Needed;
        public event EventHandler<EventArgs> Open_Clicked;
        public event EventHandler<EventArgs> Save_Clicked;
        public event EventHandler<EventArgs> SaveAs_Clicked;
        public event EventHandler<EventArgs> SaveReport_Clicked;
        public event EventHandler<EventArgs> OpenOptions_Clicked;
        public event EventHandler<EventArgs> OpenConformance_Clicked;
        public event EventHandler<EventArgs> OpenHL7MessageMaker_Clicked;
        public event EventHandler<EventArgs> OpenOnlineHelp_Clicked;
        public event EventHandler<EventArgs> OpenSendFeedback_Clicked;
        public event EventHandler<EventArgs> CheckForUpdate_Clicked;
        public event EventHandler<EventArgs> OpenAboutBox_Clicked;
        public event EventHandler<EventArgs> NewScenarioSuite_Clicked;
        public event EventHandler<DrawTreeNodeEventArgs> SuiteSource_DrawNode;
        public event EventHandler<MouseEventArgs> SuiteSource_MouseDown;
        public event EventHandler<NodeLabelEditEventArgs> SuiteSource_AfterLabelEdit;
        public event EventHandler<ScenarioSuiteNodeDragEventArgs> SuiteSource_DragDrop;
        public event EventHandler<EventArgs> TabDetail_SelectedIndexChanged;
        public event EventHandler<ObjectEventArgs> OpenRecentFile_Clicked;
        /// <summary>
        /// Handlers fill the Actions list of the arguments for the node they carry and can set
        /// Cancel to keep the menu or shortcut from being used.
        /// </summary>
        public event EventHandler<ScenarioSuiteActionsNeededEventArgs> Actions_Needed;
        public event EventHandler<EventArgs> EditVariable_Clicked;
        public event EventHandler<EventArgs> EditEnvironments_Clicked;
        public event EventHandler<ObjectEventArgs> ActiveEnvironment_ValueChanged;
        #endregion Events

        #region Constructors
        /// <summary>
        /// InitializeComponent must run before InitializeDisplay, which sets properties on
        /// designer-created controls. RegisterView comes last, so the presenter receives a fully
        /// built view.
        /// </summary>
        public ScenarioEditorControl(ScenarioEditorControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();

            InitializeDisplay();
            _presenter.RegisterView(this, Resource.ResourceManager);
        }
        #endregion Constructors
        #region Event dispatchers

        /// <summary>
        /// A WM_COPYDATA message is read as a COPYDATASTRUCT from LParam. Its lpData goes through
        /// the same OpenRecentFile_Clicked path as a recent-file menu click, with a fresh object as
        /// sender. Every message, including this one, is still passed to the base WndProc.
        /// </summary>
        protected override void WndProc(ref Message message)
        {
            //WM_COPYDATA to pick up ProcessMessage
            if (message.Msg == (int)Almevan.Shared.Util.ProcessMessageUtil.Msg.WM_COPYDATA)
            {
                var copyDataStruct = (ProcessMessageUtil.COPYDATASTRUCT)message.GetLParam(typeof(ProcessMessageUtil.COPYDATASTRUCT));
                OnOpenRecentFile_Clicked(new object(), new ObjectEventArgs(copyDataStruct.lpData));
            }
            base.WndProc(ref message);
        }

        /// <summary>
        /// Focus moves to the suite tree before Menu_Activated handlers run.
        /// </summary>
        private void mnuMenu_MenuActivate(object sender, EventArgs e)
        {
            trvSuiteSource.Focus();
            OnMenu_Activated(sender, e);
        }
        /// <summary>
        /// The recent-file list is requested again each time the File menu opens. MenuUtil then
        /// rebuilds the entries, given the Save Report item, the separator and the click handler
        /// for each entry. Errors are logged rather than rethrown, so the drop-down still opens.
        /// </summary>
        private void mnuMenuFile_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                var recentFileNeeded = new RecentFilesNeededEventArgs();
                OnRecentScenarioSuite_Needed(recentFileNeeded);
                MenuUtil.UpdateRecentFiles(mnuMenuFile, recentFileNeeded.RecentFiles, mnuMenuFile_RecentFile_Clicked,
                    mnuMenuFileSaveReport, sprMenuFile1);
            }
            catch (Exception error)
            {
                ErrorUtil.LogError(error);
            }
        }

        private void mnuMenuFileOpen_Click(object sender, EventArgs e)
        {
            OnOpen_Clicked(sender, e);
        }

        private void mnuMenuFileNew_Click(object sender, EventArgs e)
        {
            OnNewScenarioSuite_Clicked(sender, e);
        }

        private void mnuMenuFileSave_Click(object sender, EventArgs e)
        {
            OnSave_Clicked(sender, e);
        }

        private void mnuMenuFileSaveAs_Click(object sender, EventArgs e)
        {
            OnSaveAs_Clicked(sender, e);
        }

        private void mnuMenuFileSaveReport_Click(object sender, EventArgs e)
        {
            OnSaveReport_Clicked(sender, e);
        }

        private void mnuMenuFileQuit_Click(object sender, EventArgs e)
        {
            // Closes without setting _handleClose, unlike CloseTest.
            this.CloseForm();
        }

        /// <summary>
        /// The Action drop-down has no designer items. On each opening its old entries are cleared,
        /// and the click handler is passed in with them. The actions for the selected node are then
        /// requested, and the list stays empty when a handler cancels. The same build runs for the
        /// right-click menu, but with true instead of false as the flag passed to
        /// AddToolStripItemsToCollection.
        /// </summary>
        private void mnuMenuEdit_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                MenuUtil.ClearToolStripItemCollection(mnuMenuAction.DropDownItems, ctxScenarioSuiteAction_Item_Clicked);
                var actionNeeded = new ScenarioSuiteActionsNeededEventArgs(SelectedSuiteSourceNode);

                if (this.OnActions_Needed(actionNeeded))
                    MenuUtil.AddToolStripItemsToCollection(mnuMenuAction.DropDownItems, actionNeeded.Actions, false, ctxScenarioSuiteAction_Item_Clicked);
            }
            catch (Exception error)
            {
                ErrorUtil.LogError(error);
            }
        }

        private void mnuMenuToolsOptions_Click(object sender, EventArgs e)
        {
            OnOpenOptions_Clicked(sender, e);
        }

        private void mnuMenuToolsConformance_Click(object sender, EventArgs e)
        {
           OnOpenConformance_Clicked(sender, e);
        }

        private void mnuMenuToolsHL7MessageMaker_Click(object sender, EventArgs e)
        {
            OnOpenHL7MessageMaker_Clicked(sender, e);
        }

        private void mnuMenuHelpOnlineHelp_Click(object sender, EventArgs e)
        {
            OnOpenOnlineHelp_Clicked(sender, e);
        }

        private void mnuMenuHelpSendFeedback_Click(object sender, EventArgs e)
        {
            OnOpenSendFeedback_Clicked(sender, e);
        }

        private void mnuMenuHelpCheckForUpdate_Click(object sender, EventArgs e)
        {
            OnCheckForUpdate_Clicked(sender, e);
        }

        private void mnuMenuHelpAbout_Click(object sender, EventArgs e)
        {
            OnOpenAboutBox_Clicked(sender, e);
        }

        /// <summary>
        /// The clicked item's Text is forwarded as the event payload; the WndProc path sends lpData
        /// the same way.
        /// </summary>
        private void mnuMenuFile_RecentFile_Clicked(object sender, EventArgs e)
        {
            OnOpenRecentFile_Clicked(sender, new ObjectEventArgs(((ToolStripMenuItem)sender).Text));
        }

        /// <summary>
        /// Shared by the Action drop-down and the right-click menu. It runs the MenuEntry stored in
        /// the item's Tag and ignores senders that are not menu items or carry no MenuEntry.
        /// </summary>
        private void ctxScenarioSuiteAction_Item_Clicked(object sender, EventArgs e)
        {
            try
            {
                var item = sender as ToolStripMenuItem;
                if (item != null  && item.Tag is MenuEntry)
                {
                    ((MenuEntry)item.Tag).PerformAction();
                }
            }
            catch (Exception error)
            {
                ErrorUtil.LogError(error);
            }
        }

        /// <summary>
        /// The handler is detached while listeners run, so a listener that changes the selected
        /// tab, for example through SelectedTabDetail, does not re-enter this method. It is
        /// re-attached afterwards.
        /// </summary>
        private void tabDetail_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                tabDetail.SelectedIndexChanged -= tabDetail_SelectedIndexChanged;
                OnTabDetail_SelectedIndexChanged(sender, e);
                tabDetail.SelectedIndexChanged += tabDetail_SelectedIndexChanged;
            }
            catch (Exception error)
            {
                ErrorUtil.LogError(error);
            }
        }

        private void btnEditVariable_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnEditVariable_Clicked(EventArgs.Empty);
        }

        private void btnEditEnvironments_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnEditEnvironments_Clicked(EventArgs.Empty);
        }

        /// <summary>
        /// Sends the selected DevelopmentEnvironment object itself, not the Id set as ValueMember.
        /// </summary>
        private void comboBoxActiveEnvironment_SelectedValueChanged(object sender, EventArgs e)
        {
            OnActiveEnvironment_ValueChanged(new ObjectEventArgs(comboBoxActiveEnvironment.SelectedItem));
        }

        /// <summary>
        /// Setting Checked on other nodes raises AfterCheck again. The handler is therefore
        /// detached for the whole cascade and re-attached in finally, even when a step throws. The
        /// order is: the node's own Tag, then all descendants, then the ancestors.
        /// </summary>
        private void trvSuiteSource_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                trvSuiteSource.AfterCheck -= trvSuiteSource_AfterCheck;
                SyncCheckStateWithTag(e.Node);
                ManageChildNodesCheckState(e.Node);
                ManageParentNodesCheckState(e.Node);
            }
            catch (Exception error)
            {
                ErrorUtil.LogError(error);
            }
            finally
            {
                trvSuiteSource.AfterCheck += trvSuiteSource_AfterCheck;
            }
        }

        /// <summary>
        /// Lets TreeViewUtil update the tree after a resize.
        /// </summary>
        private void trvSuiteSource_SizeChanged(object sender, EventArgs e)
        {
            TreeViewUtil.UpdateTreeView(trvSuiteSource);
        }

        /// <summary>
        /// Only the right button is handled. TopForm.Validate runs first, so the focused control is
        /// validated before the selection moves. The selection is reassigned only when it differs,
        /// which avoids an extra AfterSelect. A right-click on empty space keeps the current
        /// selection, and the menu is built for that node. The menu opens at the cursor's screen
        /// position only when Actions_Needed is not cancelled.
        /// </summary>
        private void trvSuiteSource_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // This only stops the menu from opening here.
                if (e != null && e.Button == MouseButtons.Right)
                {
                    TopForm.Validate();

                    var node = trvSuiteSource.GetNodeAt(e.Location);
                    if (node != null)
                    {
                        //If there is not tag means that the user right-clicked at the header node "Scenario Suite: ..."
                        if (node.Tag == null)
                        {
                            //Force the header node image to the selected one
                            node.SelectedImageIndex = (int)TestElementType.ScenarioSuite;
                        }

                        //Change the selected node
                        if (!ReferenceEquals(SelectedSuiteSourceNode, node))
                        {
                            SelectedSuiteSourceNode = node;
                        }
                    }

                    MenuUtil.ClearToolStripItemCollection(ctxScenarioSuiteAction.Items, ctxScenarioSuiteAction_Item_Clicked);
                    var actionNeeded = new ScenarioSuiteActionsNeededEventArgs(SelectedSuiteSourceNode);

                    if (this.OnActions_Needed(actionNeeded))
                    {
                        MenuUtil.AddToolStripItemsToCollection(ctxScenarioSuiteAction.Items, actionNeeded.Actions, true, ctxScenarioSuiteAction_Item_Clicked);
                        this.ctxScenarioSuiteAction.Show(Control.MousePosition);
                    }
                }
            }
            catch (Exception error)
            {
                ErrorUtil.LogError(error);
            }
        }

        /// <summary>
        /// Shortcuts apply only when a node is selected and its label is not being edited. The
        /// first action whose ShortcutKeys equals e.KeyData exactly runs, modifiers included. For
        /// example, an entry declaring Keys.Delete matches Delete but not Ctrl+Delete.
        /// </summary>
        private void trvSuiteSource_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                var node = SelectedSuiteSourceNode;
                if (node != null && !node.IsEditing)
                {
                    var actionNeeded = new ScenarioSuiteActionsNeededEventArgs(node);

                    if (this.OnActions_Needed(actionNeeded))
                    {
                        var action = actionNeeded.Actions.FirstOrDefault((entry) => entry.ShortcutKeys == e.KeyData);

                        if (action != null)
                        {
                            action.PerformAction();
                        }
                    }
                }
            }
            catch (Exception error)
            {
                ErrorUtil.LogError(error);
            }
        }

        /// <summary>
        /// Selection changes raise SuiteSource_MouseDown with null arguments, so its handlers must
        /// accept a null MouseEventArgs. The tree's own MouseDown handler never raises that event.
        /// </summary>
        private void trvSuiteSource_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (e != null  && e.Node != null)
                {
                    if (!ReferenceEquals(e.Node, SelectedSuiteSourceNode))
                    {
                        SelectedSuiteSourceNode = e.Node;
                    }
                    OnSuiteSource_MouseDown(sender, null);
                }
            }
            catch (Exception error)
            {
                ErrorUtil.LogError(error);
            }
        }

        /// <summary>
        /// Forwards the tree's owner-draw request unchanged; DrawNode below paints with the same
        /// argument type.
        /// </summary>
        private void trvSuiteSource_DrawNode_Needed(object sender, DrawTreeNodeEventArgs e)
        {
            this.OnSuiteSource_DrawNode(sender, e);
        }

        /// <summary>
        /// Label is null when the user cancels the edit, and listeners are not told in that case.
        /// </summary>
        private void trvSuiteSource_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (e.Label != null)
            {
                this.OnSuiteSource_AfterLabelEdit(sender, e);
            }
        }

        /// <summary>
        /// Only left-button drags start a drag; the TreeNode itself is the drag data and Move is
        /// the only allowed effect.
        /// </summary>
        private void trvSuiteSource_ItemDrag(object sender, ItemDragEventArgs e)
        {
            try
            {
                if (e.Item is TreeNode node)
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        // Cursor move when we start to Drag and Drop nodes
                        trvSuiteSource.DoDragDrop(node, DragDropEffects.Move);
                    }
                }
            }
            catch (Exception error)
            {
                ErrorUtil.LogError(error);
            }
        }

        /// <summary>
        /// DragOver selects the node under the pointer, so at drop time SelectedSuiteSourceNode is
        /// the target. Dropping a node onto itself is ignored. The raw drag arguments travel
        /// together with the DropBelowNode value from the last DragOver.
        /// </summary>
        private void trvSuiteSource_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                var draggingNode = (TreeNode)e.Data.GetData(typeof(TreeNode));

                if (draggingNode != null && !ReferenceEquals(draggingNode, SelectedSuiteSourceNode))
                {                   
                    OnSuiteSource_DragDrop(sender, new ScenarioSuiteNodeDragEventArgs(e, DropBelowNode));
                }
            }
            catch (Exception error)
            {
                ErrorUtil.LogError(error);
            }
        }

        /// <summary>
        /// The effect starts as None and becomes Move only for a node dragged from this same tree
        /// that is over a different node. e.X and e.Y are screen coordinates and are converted to
        /// client coordinates first. The target is selected while hovering. Example: bounds Top 40
        /// and Height 20 give a middle of 50, so pointer Y 55 means drop below and Y 50 means
        /// above, since the comparison is strict.
        /// </summary>
        private void trvSuiteSource_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                e.Effect = DragDropEffects.None;
                var draggingNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
                if (draggingNode != null && ReferenceEquals(draggingNode.TreeView, trvSuiteSource))
                {
                    var point = new Point(e.X, e.Y);
                    point = trvSuiteSource.PointToClient(point);

                    var trgNode = trvSuiteSource.GetNodeAt(point);

                    if (trgNode != null && !ReferenceEquals(trgNode, draggingNode))
                    {
                        e.Effect = DragDropEffects.Move;
                        SelectedSuiteSourceNode = trgNode;

                        var middleDropZone = trgNode.Bounds.Top + trgNode.Bounds.Height / 2;
                        DropBelowNode = point.Y > middleDropZone;
                    }
                }
            }
            catch (Exception error)
            {
                ErrorUtil.LogError(error);
            }
        }

        /// <summary>
        /// The first root node is the suite header and can never be collapsed; other nodes collapse
        /// normally.
        /// </summary>
        private void trvSuiteSource_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            // Prevent collapsing of main node
            if (ReferenceEquals(e.Node, trvSuiteSource.Nodes[0]))
                e.Cancel = true;
        }
        #endregion Event dispatchers

        #region Properties
        /// <summary>
        /// The getter builds a tree on first access. It clears every node, adds a header node with
        /// the suite icon, and wraps that node in a new TreeViewModel. The setter needs a non-null
        /// model. It puts the model's main node in place of root node 0 only when the two differ,
        /// leaves any other root nodes in place, and then expands the header.
        /// </summary>
        public TreeViewModel ScenarioSuiteTree
        {
            get
            {
                if (_scenarioSuiteTree == null)
                {
                    trvSuiteSource.Nodes.Clear();
                    var mainNode = new TreeNode
                    {
                        ImageIndex = (int)TestElementType.ScenarioSuite
                    };
                    trvSuiteSource.Nodes.Add(mainNode);
                    _scenarioSuiteTree = new TreeViewModel(trvSuiteSource.Nodes[0]);
                }

                return _scenarioSuiteTree;
            }
            set
            {
                _scenarioSuiteTree = value;

                if (trvSuiteSource.Nodes.Count > 0)
                {
                    if (trvSuiteSource.Nodes[0] != _scenarioSuiteTree.ScenarioSuiteMainNode)
                    {
                        trvSuiteSource.Nodes.RemoveAt(0);
                        trvSuiteSource.Nodes.Insert(0, _scenarioSuiteTree.ScenarioSuiteMainNode);
                    }
                }
                else
                {
                    trvSuiteSource.Nodes.Add(_scenarioSuiteTree.ScenarioSuiteMainNode);
                }

                ExpandSuite();
            }
        }

        /// <summary>
        /// Reads and writes the tree's selection directly. Setting a different node raises
        /// AfterSelect, which is why callers compare references before assigning.
        /// </summary>
        public TreeNode SelectedSuiteSourceNode
        {
            get
            {
                return trvSuiteSource.SelectedNode;
            }
            set
            {
                trvSuiteSource.SelectedNode = value;
            }
        }

        /// <summary>
        /// Written by DragOver from the pointer's position in the target node and read by DragDrop.
        /// </summary>
        public bool DropBelowNode { get; set; }

        /// <summary>
        /// Write-only; it enables or disables the Conformance menu item.
        /// </summary>
        public bool ConformanceEnabled
        {
            set
            {
                mnuMenuToolsConformance.Enabled = value;
            }
        }

        public bool SaveEnabled
        {
            get
            {
                return mnuMenuFileSave.Enabled;
            }
            set
            {
                mnuMenuFileSave.Enabled = value;
            }
        }

        public bool SaveAsEnabled
        {
            get
            {
                return mnuMenuFileSaveAs.Enabled;
            }
            set
            {
                mnuMenuFileSaveAs.Enabled = value;
            }
        }

        public bool ReportEnabled
        {
            get
            {
                return mnuMenuFileSaveReport.Enabled;
            }
            set
            {
                mnuMenuFileSaveReport.Enabled = value;
            }
        }

        /// <summary>
        /// Converts directly between the enum and the tab index. Each ScenarioEditorTabPage value
        /// must therefore equal its page's position, and the pages are added as Documentation,
        /// Configuration, FakeExecution, Validation, Execution. The setter writes only on a real
        /// change, because changing SelectedIndex raises TabDetail_SelectedIndexChanged.
        /// </summary>
        public ScenarioEditorTabPage SelectedTabDetail
        {
            get
            {
                return (ScenarioEditorTabPage)tabDetail.SelectedIndex;
            }
            set
            {
                var selectedIndex = (int)value;
                if (selectedIndex != tabDetail.SelectedIndex)
                {
                    tabDetail.SelectedIndex = selectedIndex;
                }
            }
        }

        /// <summary>
        /// Assigning a list rebuilds the combo box bindings and reselects the suite's active
        /// environment.
        /// </summary>
        public List<DevelopmentEnvironment> Environments
        {
            get
            {
                return _environments ?? new List<DevelopmentEnvironment>();
            }
            set
            {
                _environments = value;
                ResetDataBindings();
            }
        }

        #endregion Properties
        #region Public Methods
        /// <summary>
        /// Raises _handleClose before the base close runs.
        /// </summary>
        public void CloseTest()
        {
            _handleClose = true;
            this.CloseForm();
        }
        /// <summary>
        /// Expands only the header node, not its descendants, and does nothing if it is already
        /// expanded.
        /// </summary>
        public void ExpandSuite()
        {
            if (_scenarioSuiteTree.ScenarioSuiteMainNode != null)
            {
                if (!_scenarioSuiteTree.ScenarioSuiteMainNode.IsExpanded)
                {
                    _scenarioSuiteTree.ScenarioSuiteMainNode.Expand();
                }
            }
        }

        /// <summary>
        /// Selects the header node if needed, then gives the tree keyboard focus; errors are
        /// logged, not thrown.
        /// </summary>
        public void FocusSuite()
        {
            try
            {
                if (!ReferenceEquals(trvSuiteSource.SelectedNode, _scenarioSuiteTree.ScenarioSuiteMainNode))
                {
                    trvSuiteSource.SelectedNode = _scenarioSuiteTree.ScenarioSuiteMainNode;
                }

                if (trvSuiteSource != null)
                {
                    trvSuiteSource.Focus();
                }
            }
            catch (Exception error)
            {
                ErrorUtil.LogError(error);
            }
        }

        public void ExpandAllSuiteSourceNodes()
        {
            trvSuiteSource.ExpandAll();
        }

        /// <summary>
        /// Invalidate(true) also repaints child controls, which triggers owner drawing of every
        /// visible node again.
        /// </summary>
        public void RefreshSuiteSource()
        {
            trvSuiteSource.Invalidate(true);
        }

        /// <summary>
        /// Shows the options.
        /// </summary>
        /// <returns>The presenter of the options dialog.</returns>
        public OptionPresenter ShowOptions() 
        {
            return NavigationManager.Instance.ShowOptions(this.TopForm);
        }

        /// <summary>
        /// The Show methods pass either TopForm or this control to NavigationManager.
        /// Documentation, Configuration, FakeExecution, Validation and Execution receive this and
        /// have matching Hide methods that clear a tab here. ShowTaskTypeControl also receives this
        /// but has no Hide method.
        /// </summary>
        public DestinationSelectorPresenter ShowDestinationSelectorControl()
        {
            return NavigationManager.Instance.ShowDestinationSelectorControl(this.TopForm);
        }

        public HL7MessageMakerPresenter ShowMessageMakerDialog(HL7MessageMakerModel data)
        {
            // Uses the NavigationManager from the HL7 UI namespace, not the one used by the other
            // Show methods.
            return Almevan.Shared.HL7.UI.NavigationManager.Instance.ShowHL7MessageMaker(this.TopForm, data);

        }

        /// <summary>
        /// Reading ScenarioSuiteTree creates an empty header-only tree if none has been assigned
        /// yet.
        /// </summary>
        public void UpdateScenarioSuiteChangeStatus()
        {
            this.UpdateChangeStatus(this.ScenarioSuiteTree.IsScenarioSuiteChanged);
        }

        public DocumentationDetailControlPresenter ShowDocumentationDetailControl()
        {
            return NavigationManager.Instance.ShowDocumentationDetailControl(this);
        }

        public ConfigurationDetailControlPresenter ShowConfigurationDetailControl()
        {
            return NavigationManager.Instance.ShowConfigurationDetailControl(this);
        }

        public FakeExecutionDetailControlPresenter ShowFakeExecutionDetailControl()
        {
            return NavigationManager.Instance.ShowFakeExecutionDetailControl(this);
        }

        public TaskTypeControlPresenter ShowTaskTypeControl()
        {
            return NavigationManager.Instance.ShowTaskTypeControl(this);
        }

        public GeneratorsDetailPresenter ShowVariablesDetail(GeneratorsDetailModel data)
        {
            return NavigationManager.Instance.ShowGeneratorsDetail(TopForm, data, null, null);
        }

        public EnvironmentEditorControlPresenter ShowEnvironmentEditorControl()
        {
            return NavigationManager.Instance.ShowEnvironmentEditorControl(TopForm);
        }

        public ValidationDetailControlPresenter ShowValidationDetailControl()
        {
            return NavigationManager.Instance.ShowValidationDetailControl(this);
        }

        public ExecutionDetailControlPresenter ShowExecutionDetailControl()
        {
            return NavigationManager.Instance.ShowExecutionDetailControl(this);
        }

        /// <summary>
        /// Each Hide method disposes the content of its tab through HideControl and marks the tab
        /// as not displayed.
        /// </summary>
        public void HideDocumentationDetailControl()
        {
            this.HideControl(ScenarioEditorTabPage.Documentation);
        }

        public void HideConfigurationDetailControl()
        {
            this.HideControl(ScenarioEditorTabPage.Configuration);
        }

        public void HideFakeExecutionDetailControl()
        {
            this.HideControl(ScenarioEditorTabPage.FakeExecution);
        }

        public void HideValidationDetailControl()
        {
            this.HideControl(ScenarioEditorTabPage.Validation);
        }

        public void HideExecutionDetailControl()
        {
            this.HideControl(ScenarioEditorTabPage.Execution);
        }

        /// <summary>
        /// Nothing is drawn while the node's bounds are at Left -1 and Top 0. Running items get the
        /// 12-pixel icon and others the 8-pixel one. The icon is centered in a 20-pixel column that
        /// starts 40 pixels left of the node, using its width on both axes. Example: Left 60, Top
        /// 100, Height 18 and width 12 give x = 60 - 40 + 4 = 24 and y = 100 + 3 = 103. The tooltip
        /// is updated even when runningStatus is null.
        /// </summary>
        public void DrawNode(DrawTreeNodeEventArgs e, RunningStatus runningStatus, string toolTipText)
        {
            if (runningStatus != null)
            {
                if (!(e.Node.Bounds.Left == -1 && e.Node.Bounds.Top == 0))
                {
                    var icon = runningStatus.IsRunning ? ExecutionStatusUtil.GetIcon12(runningStatus.Status) : ExecutionStatusUtil.GetIcon8(runningStatus.Status);

                    if (icon != null)
                    {
                        var left = e.Node.Bounds.Left - 40 + (20 - icon.Width) / 2;
                        var top = e.Node.Bounds.Top + (e.Node.Bounds.Height - icon.Width) / 2;

                        ImageUtil.DrawUnstretchedImage(e.Graphics, icon, left, top);
                    }
                }
            }

            if (e.Node.ToolTipText != toolTipText)
            {
                e.Node.ToolTipText = toolTipText;
            }
        }
 
        public void ShowCheckListValidationDialog(ManualTaskExecution manualTaskExecution)
        {
            NavigationManager.Instance.ShowCheckListValidationDialog(this.TopForm, manualTaskExecution);
        }
        #endregion Public Methods

        #region Internal Methods
        /// <summary>
        /// Disposing a child removes it from its parent's Controls, so the children are copied with
        /// ToList before the loop to avoid changing the collection while it is enumerated. Layout
        /// is suspended so the page is redrawn once.
        /// </summary>
        internal void HideControl(ScenarioEditorTabPage scenarioEditorTab)
        {
            this.tabDetail.SuspendLayout();

            var tabPage = GetTabPage(scenarioEditorTab);
            foreach (var control in tabPage.Controls.OfType<Control>().ToList())
            {
                control.Dispose();
            }

            tabPage.Controls.Clear();
            tabPage.Displayed = false;

            this.tabDetail.Invalidate();
            this.tabDetail.ResumeLayout();
        }

        /// <summary>
        /// Disposes whatever the tab held before adding the new control. The tab is marked
        /// displayed even when newControl is null, and a non-null control fills the whole page.
        /// </summary>
        internal void AddControlInTab(Control newControl, ScenarioEditorTabPage scenarioEditorTab)
        {
            this.tabDetail.SuspendLayout();

            var tabPage = GetTabPage(scenarioEditorTab);
            foreach (var control in tabPage.Controls.OfType<Control>().ToList())
            {
                control.Dispose();
            }

            tabPage.Controls.Clear();
            tabPage.Displayed = true;

            if (newControl != null)
            {
                newControl.Dock = DockStyle.Fill;
                tabPage.Controls.Add(newControl);
            }

            this.tabDetail.Invalidate();
            this.tabDetail.ResumeLayout();
        }

        #endregion Internal Methods

        #region Public IBaseView Setter
        /// <summary>
        /// Uses Available, so hidden items also leave the menu layout; the Help entry and the
        /// Conformance item are the only ones affected.
        /// </summary>
        public void SetMenuVisibility(bool helpVisible, bool openConformanceVisible)
        {
            mnuMenu.SuspendLayout();
            mnuMenuHelp.Available = helpVisible;
            mnuMenuToolsConformance.Available = openConformanceVisible;
            mnuMenu.ResumeLayout();
        }


        #endregion Public IBaseView Setter

        #region On Event Dispatchers

        /// <summary>
        /// Most dispatchers forward the original sender. RecentScenarioSuite_Needed,
        /// Actions_Needed, EditVariable, EditEnvironments and ActiveEnvironment use this control as
        /// the sender instead.
        /// </summary>
        protected void OnMenu_Activated(object sender, EventArgs e)
        {
            if (Menu_Activated != null)
                Menu_Activated(sender, e);
        }

        protected void OnRecentScenarioSuite_Needed(RecentFilesNeededEventArgs e)
        {
            if (RecentScenarioSuite_Needed != null)
                RecentScenarioSuite_Needed(this, e);
        }

        protected void OnOpen_Clicked(object sender, EventArgs e)
        {
            if (Open_Clicked != null)
                Open_Clicked(sender, e);
        }

        protected void OnSave_Clicked(object sender, EventArgs e)
        {
            if (Save_Clicked != null)
                Save_Clicked(sender, e);
        }

        protected void OnSaveAs_Clicked(object sender, EventArgs e)
        {
            if (SaveAs_Clicked != null)
                SaveAs_Clicked(sender, e);
        }

        protected void OnSaveReport_Clicked(object sender, EventArgs e)
        {
            if (SaveReport_Clicked != null)
                SaveReport_Clicked(sender, e);
        }

        protected void OnOpenOptions_Clicked(object sender, EventArgs e)
        {
            if (OpenOptions_Clicked != null)
                OpenOptions_Clicked(sender, e);
        }

        protected void OnOpenConformance_Clicked(object sender, EventArgs e)
        {
            if (OpenConformance_Clicked != null)
                OpenConformance_Clicked(sender, e);
        }

        protected void OnOpenHL7MessageMaker_Clicked(object sender, EventArgs e)
        {
            if (OpenHL7MessageMaker_Clicked != null)
                OpenHL7MessageMaker_Clicked(sender, e);
        }

        protected void OnOpenOnlineHelp_Clicked(object sender, EventArgs e)
        {
            if (OpenOnlineHelp_Clicked != null)
                OpenOnlineHelp_Clicked(sender, e);
        }

        protected void OnOpenSendFeedback_Clicked(object sender, EventArgs e)
        {
            if (OpenSendFeedback_Clicked != null)
                OpenSendFeedback_Clicked(sender, e);
        }

        protected void OnCheckForUpdate_Clicked(object sender, EventArgs e)
        {
            if (CheckForUpdate_Clicked != null)
                CheckForUpdate_Clicked(sender, e);
        }

        protected void OnOpenAboutBox_Clicked(object sender, EventArgs e)
        {
            if (OpenAboutBox_Clicked != null)
                OpenAboutBox_Clicked(sender, e);
        }

        protected void OnNewScenarioSuite_Clicked(object sender, EventArgs e)
        {
            if (NewScenarioSuite_Clicked != null)
                NewScenarioSuite_Clicked(sender, e);
        }

        protected void OnSuiteSource_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            if (SuiteSource_DrawNode != null)
                SuiteSource_DrawNode(sender, e);
        }

        protected void OnSuiteSource_MouseDown(object sender, MouseEventArgs e)
        {
            if (SuiteSource_MouseDown != null)
                SuiteSource_MouseDown(sender, e);
        }

        protected void OnSuiteSource_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (SuiteSource_AfterLabelEdit != null)
                SuiteSource_AfterLabelEdit(sender, e);
        }

        protected void OnSuiteSource_DragDrop(object sender, ScenarioSuiteNodeDragEventArgs e)
        {
            if (SuiteSource_DragDrop != null)
                SuiteSource_DragDrop(sender, e);
        }

        protected void OnTabDetail_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (TabDetail_SelectedIndexChanged != null)
                TabDetail_SelectedIndexChanged(sender, e);
        }

        protected void OnOpenRecentFile_Clicked(object sender, ObjectEventArgs e)
        {
            if (OpenRecentFile_Clicked != null)
                OpenRecentFile_Clicked(sender, e);
        }

        /// <summary>
        /// Returns the negation of Cancel after every handler has run. With no handler attached,
        /// the result depends only on the starting value of Cancel.
        /// </summary>
        protected bool OnActions_Needed(ScenarioSuiteActionsNeededEventArgs e)
        {
            if (Actions_Needed != null)
                Actions_Needed(this, e);

            return !e.Cancel;
        }

        protected void OnEditVariable_Clicked(EventArgs e)
        {
            if (EditVariable_Clicked != null)
                EditVariable_Clicked(this, e);
        }

        protected void OnEditEnvironments_Clicked(EventArgs e)
        {
            if (EditEnvironments_Clicked != null)
                EditEnvironments_Clicked(this, e);
        }

        protected void OnActiveEnvironment_ValueChanged(ObjectEventArgs e)
        {
            ActiveEnvironment_ValueChanged?.Invoke(this, e);
        }
        #endregion On Event Dispatchers

        #region Private Methods

        /// <summary>
        /// The image list is indexed by TestElementType values, as the header node's ImageIndex
        /// shows. Outside the workgroup edition, the Quit text is replaced from resources;
        /// otherwise the designer text stays.
        /// </summary>
        private void InitializeDisplay()
        {
            trvSuiteSource.ImageList = TestElementTypeUtil.GetIcons();
            mnuMenu.Renderer = MenuRenderer.Instance;
            ctxScenarioSuiteAction.Renderer = MenuRenderer.Instance;

            if (!Almevan.Shared.ApplicationContext.Instance.IsWorkgroupEdition)
            {
                mnuMenuFileQuit.Text = ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioEditorControl_Quit");
            }
        }

        /// <summary>
        /// Reads attributes of the assembly that contains this control.
        /// </summary>
        private object[] GetAssemblyCustomAttributes(Type type, bool inherit)
        {
            var assembly = Assembly.GetExecutingAssembly();
            return assembly.GetCustomAttributes(type, inherit);
        }

        /// <summary>
        /// Documentation and any unlisted enum value both resolve to the documentation page.
        /// </summary>
        private Almevan.Shared.UI.TabPage GetTabPage(ScenarioEditorTabPage scenarioEditorTab)
        {
            switch (scenarioEditorTab)
            {
                case ScenarioEditorTabPage.Configuration:
                    return this.tabPageConfiguration;
                case ScenarioEditorTabPage.FakeExecution:
                    return this.tabPageFakeExecution;
                case ScenarioEditorTabPage.Validation:
                    return this.tabPageValidation;
                case ScenarioEditorTabPage.Execution:
                    return this.tabPageExecution;
                case ScenarioEditorTabPage.Documentation:
                default:
                    return this.tabPageDocumentation;
            }
        }
        
        /// <summary>
        /// Checks travel upward only. Checking a grandchild checks its parent and grandparent and
        /// enables their Tags, but unchecking a child leaves its ancestors checked. The recursion
        /// ends at a root node, whose Parent is null.
        /// </summary>
        private void ManageParentNodesCheckState(TreeNode node)
        {
            if (node.Parent != null && node.Checked)
            {
                // If Selected node is checked, then Parent should be Checked ...
                node.Parent.Checked = true;
                SyncCheckStateWithTag(node.Parent);
                ManageParentNodesCheckState(node.Parent);
            }

        }

        /// <summary>
        /// Descendants mirror the node's state in both directions, recursively through every level.
        /// </summary>
        private void ManageChildNodesCheckState(TreeNode node)
        {
            foreach (TreeNode treeChildNode in node.Nodes)
            {
                treeChildNode.Checked = node.Checked;
                SyncCheckStateWithTag(treeChildNode);
                ManageChildNodesCheckState(treeChildNode);
            }

        }

        /// <summary>
        /// Only the three listed Tag types are updated; the header node's null Tag and any other
        /// type are left untouched.
        /// </summary>
        private void SyncCheckStateWithTag(TreeNode node)
        {
            switch (node.Tag)
            {
                case ScenarioDefinition scenario:
                    scenario.Enabled = node.Checked;
                    break;
                case ActionDefinition action:
                    action.Enabled = node.Checked;
                    break;
                case BaseTaskDefinition task:
                    task.Enabled = node.Checked;
                    break;
            }     
        }

        /// <summary>
        /// Clears the bindings and the member names first, so the new data source is not bound with
        /// the old settings.
        /// </summary>
        private void ClearDataBindings()
        {
            comboBoxActiveEnvironment.DataBindings.Clear();
            comboBoxActiveEnvironment.DataSource = null;
            comboBoxActiveEnvironment.DisplayMember = null;
            comboBoxActiveEnvironment.ValueMember = null;
        }

        /// <summary>
        /// SelectedValueChanged is detached while DataSource and SelectedItem are reassigned, so no
        /// intermediate selection reaches ActiveEnvironment_ValueChanged. Visible follows the
        /// suite's ContainsEnvironment and never writes back. The Environments getter always
        /// supplies a non-null list to the BindingSource.
        /// </summary>
        private void ResetDataBindings()
        {
            comboBoxActiveEnvironment.SelectedValueChanged -= comboBoxActiveEnvironment_SelectedValueChanged;
            ClearDataBindings();
            comboBoxActiveEnvironment.DataBindings.Add("Visible", ScenarioSuiteTree.ScenarioSuite, "ContainsEnvironment", false, DataSourceUpdateMode.Never);

            comboBoxActiveEnvironment.DataSource = new BindingSource() { DataSource = Environments };
            comboBoxActiveEnvironment.DisplayMember = nameof(DevelopmentEnvironment.Name);
            comboBoxActiveEnvironment.ValueMember = nameof(DevelopmentEnvironment.Id);
            comboBoxActiveEnvironment.SelectedItem = ScenarioSuiteTree.ScenarioSuite?.ActiveEnvironment;
            comboBoxActiveEnvironment.SelectedValueChanged += comboBoxActiveEnvironment_SelectedValueChanged;
        }

        #endregion Private Methods

        #region IDisposable Members
        /// <summary>
        /// Handler removal and presenter unregistration are wrapped in a try whose failures are
        /// swallowed, so components and the base class are still disposed. The recent-file and
        /// action entries are cleared before the designer handlers are detached.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    MenuUtil.UnbindEvent(mnuMenuFile, mnuMenuFile_RecentFile_Clicked);
                    MenuUtil.ClearToolStripItemCollection(mnuMenuAction.DropDownItems, ctxScenarioSuiteAction_Item_Clicked);
                    MenuUtil.ClearToolStripItemCollection(ctxScenarioSuiteAction.Items, ctxScenarioSuiteAction_Item_Clicked);

                    mnuMenu.MenuActivate -= mnuMenu_MenuActivate;
                    mnuMenuFile.DropDownOpening -= mnuMenuFile_DropDownOpening;
                    mnuMenuFileOpen.Click -= mnuMenuFileOpen_Click;
                    mnuMenuFileNew.Click -= mnuMenuFileNew_Click;
                    mnuMenuFileSave.Click -= mnuMenuFileSave_Click;
                    mnuMenuFileSaveAs.Click -= mnuMenuFileSaveAs_Click;
                    mnuMenuFileSaveReport.Click -= mnuMenuFileSaveReport_Click;
                    mnuMenuFileQuit.Click -= mnuMenuFileQuit_Click;
                    mnuMenuAction.DropDownOpening -= mnuMenuEdit_DropDownOpening;
                    mnuMenuToolsOptions.Click -= mnuMenuToolsOptions_Click;
                    mnuMenuToolsConformance.Click -= mnuMenuToolsConformance_Click;
                    mnuMenuToolsHL7MessageMaker.Click -= mnuMenuToolsHL7MessageMaker_Click;
                    mnuMenuHelpOnlineHelp.Click -= mnuMenuHelpOnlineHelp_Click;
                    mnuMenuHelpSendFeedback.Click -= mnuMenuHelpSendFeedback_Click;
                    mnuMenuHelpCheckForUpdate.Click -= mnuMenuHelpCheckForUpdate_Click;
                    mnuMenuHelpAbout.Click -= mnuMenuHelpAbout_Click;

                    trvSuiteSource.SizeChanged -= trvSuiteSource_SizeChanged;
                    trvSuiteSource.MouseDown -= trvSuiteSource_MouseDown;
                    trvSuiteSource.AfterSelect -= this.trvSuiteSource_AfterSelect;
                    this.trvSuiteSource.DrawNode_Needed -= this.trvSuiteSource_DrawNode_Needed;
                    trvSuiteSource.AfterLabelEdit -= this.trvSuiteSource_AfterLabelEdit;
                    trvSuiteSource.ItemDrag -= this.trvSuiteSource_ItemDrag;
                    trvSuiteSource.DragDrop -= this.trvSuiteSource_DragDrop;
                    trvSuiteSource.DragOver -= this.trvSuiteSource_DragOver;
                    trvSuiteSource.BeforeCollapse -= this.trvSuiteSource_BeforeCollapse;
                    
                    tabDetail.SelectedIndexChanged -= new System.EventHandler(this.tabDetail_SelectedIndexChanged);
                    
                    btnEditVariable.LinkClicked -= new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnEditVariable_LinkClicked);
                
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
        #endregion IDisposable Members

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ctxScenarioSuiteAction = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tabDetail = new Almevan.Shared.UI.TabControl();
            this.tabPageDocumentation = new Almevan.Shared.UI.TabPage();
            this.tabPageConfiguration = new Almevan.Shared.UI.TabPage();
            this.tabPageFakeExecution = new Almevan.Shared.UI.TabPage();
            this.tabPageValidation = new Almevan.Shared.UI.TabPage();
            this.tabPageExecution = new Almevan.Shared.UI.TabPage();
            this.trvSuiteSource = new Almevan.Shared.UI.CtxTreeView();
            this.sptMain = new System.Windows.Forms.SplitContainer();
            this.comboBoxActiveEnvironment = new Almevan.Shared.UI.CxComboBox();
            this.tabSuite = new Almevan.Shared.UI.TabControl();
            this.tabSuiteTrvContainer = new Almevan.Shared.UI.TabPage();
            this.btnEditEnvironments = new Almevan.Shared.UI.LinkLabel();
            this.btnEditVariable = new Almevan.Shared.UI.LinkLabel();
            this.mnuMenu = new System.Windows.Forms.MenuStrip();
            this.mnuMenuFile = new Almevan.Shared.UI.ImageToolStripMenuItem();
            this.mnuMenuFileNew = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMenuFileSaveReport = new System.Windows.Forms.ToolStripMenuItem();
            this.sprMenuFile1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMenuFileQuit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuAction = new Almevan.Shared.UI.ImageToolStripMenuItem();
            this.mnuMenuTools = new Almevan.Shared.UI.ImageToolStripMenuItem();
            this.mnuMenuToolsConformance = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuToolsHL7MessageMaker = new System.Windows.Forms.ToolStripMenuItem();
            this.sprMenuTool1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMenuToolsOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuHelp = new Almevan.Shared.UI.ImageToolStripMenuItem();
            this.mnuMenuHelpOnlineHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuHelpSendFeedback = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuHelpCheckForUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.panSeparator = new System.Windows.Forms.Panel();
            this.tabDetail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sptMain)).BeginInit();
            this.sptMain.Panel1.SuspendLayout();
            this.sptMain.Panel2.SuspendLayout();
            this.sptMain.SuspendLayout();
            this.tabSuite.SuspendLayout();
            this.tabSuiteTrvContainer.SuspendLayout();
            this.mnuMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // ctxScenarioSuiteAction
            // 
            this.ctxScenarioSuiteAction.AccessibleName = "ctxScenarioSuiteAction";
            this.ctxScenarioSuiteAction.Name = "ctxSuiteSourceContext";
            this.ctxScenarioSuiteAction.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.ctxScenarioSuiteAction.Size = new System.Drawing.Size(61, 4);
            // 
            // tabDetail
            // 
            this.tabDetail.AccessibleName = "tabDetail";
            this.tabDetail.Controls.Add(this.tabPageDocumentation);
            this.tabDetail.Controls.Add(this.tabPageConfiguration);
            this.tabDetail.Controls.Add(this.tabPageFakeExecution);
            this.tabDetail.Controls.Add(this.tabPageValidation);
            this.tabDetail.Controls.Add(this.tabPageExecution);
            this.tabDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabDetail.Location = new System.Drawing.Point(0, 0);
            this.tabDetail.Margin = new System.Windows.Forms.Padding(0);
            this.tabDetail.Name = "tabDetail";
            this.tabDetail.SelectedIndex = 2;
            this.tabDetail.SelectedTab = this.tabPageFakeExecution;
            this.tabDetail.Size = new System.Drawing.Size(725, 680);
            this.tabDetail.TabIndex = 4;
            this.tabDetail.SelectedIndexChanged += new System.EventHandler(this.tabDetail_SelectedIndexChanged);
            // 
            // tabPageDocumentation
            // 
            this.tabPageDocumentation.AccessibleName = "tabPageDocumentation";
            this.tabPageDocumentation.BackColor = System.Drawing.Color.White;
            this.tabPageDocumentation.Displayed = true;
            this.tabPageDocumentation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageDocumentation.ImageIndex = -1;
            this.tabPageDocumentation.IsHighlighted = false;
            this.tabPageDocumentation.Location = new System.Drawing.Point(4, 30);
            this.tabPageDocumentation.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageDocumentation.Name = "tabPageDocumentation";
            this.tabPageDocumentation.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tabPageDocumentation.Size = new System.Drawing.Size(717, 645);
            this.tabPageDocumentation.TabIndex = 0;
            this.tabPageDocumentation.Text = "Documentation";
            // 
            // tabPageConfiguration
            // 
            this.tabPageConfiguration.AccessibleName = "tabPageConfiguration";
            this.tabPageConfiguration.BackColor = System.Drawing.Color.White;
            this.tabPageConfiguration.Displayed = true;
            this.tabPageConfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageConfiguration.ImageIndex = -1;
            this.tabPageConfiguration.IsHighlighted = false;
            this.tabPageConfiguration.Location = new System.Drawing.Point(4, 30);
            this.tabPageConfiguration.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageConfiguration.Name = "tabPageConfiguration";
            this.tabPageConfiguration.Size = new System.Drawing.Size(717, 646);
            this.tabPageConfiguration.TabIndex = 1;
            this.tabPageConfiguration.Text = "Configuration";
            // 
            // tabPageFakeExecution
            // 
            this.tabPageFakeExecution.BackColor = System.Drawing.Color.White;
            this.tabPageFakeExecution.Displayed = true;
            this.tabPageFakeExecution.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageFakeExecution.ImageIndex = -1;
            this.tabPageFakeExecution.IsHighlighted = false;
            this.tabPageFakeExecution.Location = new System.Drawing.Point(4, 30);
            this.tabPageFakeExecution.Name = "tabPageFakeExecution";
            this.tabPageFakeExecution.Size = new System.Drawing.Size(717, 645);
            this.tabPageFakeExecution.TabIndex = 5;
            this.tabPageFakeExecution.Text = "Fake Execution";
            // 
            // tabPageValidation
            // 
            this.tabPageValidation.AccessibleName = "tabPageValidation";
            this.tabPageValidation.BackColor = System.Drawing.Color.White;
            this.tabPageValidation.Displayed = true;
            this.tabPageValidation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageValidation.ImageIndex = -1;
            this.tabPageValidation.IsHighlighted = false;
            this.tabPageValidation.Location = new System.Drawing.Point(4, 30);
            this.tabPageValidation.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageValidation.Name = "tabPageValidation";
            this.tabPageValidation.Size = new System.Drawing.Size(717, 646);
            this.tabPageValidation.TabIndex = 3;
            this.tabPageValidation.Text = "Validation";
            // 
            // tabPageExecution
            // 
            this.tabPageExecution.AccessibleName = "tabPageExecution";
            this.tabPageExecution.BackColor = System.Drawing.Color.White;
            this.tabPageExecution.Displayed = true;
            this.tabPageExecution.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageExecution.ImageIndex = -1;
            this.tabPageExecution.IsHighlighted = false;
            this.tabPageExecution.Location = new System.Drawing.Point(4, 30);
            this.tabPageExecution.Name = "tabPageExecution";
            this.tabPageExecution.Size = new System.Drawing.Size(717, 646);
            this.tabPageExecution.TabIndex = 4;
            this.tabPageExecution.Text = "Results";
            // 
            // trvSuiteSource
            // 
            this.trvSuiteSource.AccessibleName = "trvSuiteSource";
            this.trvSuiteSource.AllowDrop = true;
            this.trvSuiteSource.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.trvSuiteSource.CheckBoxes = true;
            this.trvSuiteSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvSuiteSource.DrawDefault = true;
            this.trvSuiteSource.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.trvSuiteSource.EnabledMultiSelection = false;
            this.trvSuiteSource.HideSelection = false;
            this.trvSuiteSource.Indent = 25;
            this.trvSuiteSource.LabelEdit = true;
            this.trvSuiteSource.Location = new System.Drawing.Point(0, 0);
            this.trvSuiteSource.Margin = new System.Windows.Forms.Padding(0);
            this.trvSuiteSource.Name = "trvSuiteSource";
            this.trvSuiteSource.ShowNodeToolTips = true;
            this.trvSuiteSource.ShowRootLines = false;
            this.trvSuiteSource.Size = new System.Drawing.Size(271, 645);
            this.trvSuiteSource.TabIndex = 1;
            this.trvSuiteSource.DrawNode_Needed += new System.EventHandler<System.Windows.Forms.DrawTreeNodeEventArgs>(this.trvSuiteSource_DrawNode_Needed);
            this.trvSuiteSource.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.trvSuiteSource_AfterLabelEdit);
            this.trvSuiteSource.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.trvSuiteSource_AfterCheck);
            this.trvSuiteSource.BeforeCollapse += trvSuiteSource_BeforeCollapse;
            this.trvSuiteSource.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.trvSuiteSource_ItemDrag);
            this.trvSuiteSource.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvSuiteSource_AfterSelect);
            this.trvSuiteSource.SizeChanged += new System.EventHandler(this.trvSuiteSource_SizeChanged);
            this.trvSuiteSource.DragDrop += new System.Windows.Forms.DragEventHandler(this.trvSuiteSource_DragDrop);
            this.trvSuiteSource.DragOver += new System.Windows.Forms.DragEventHandler(this.trvSuiteSource_DragOver);
            this.trvSuiteSource.KeyDown += new System.Windows.Forms.KeyEventHandler(this.trvSuiteSource_KeyDown);
            this.trvSuiteSource.MouseDown += new System.Windows.Forms.MouseEventHandler(this.trvSuiteSource_MouseDown);
            // 
            // sptMain
            // 
            this.sptMain.AccessibleName = "sptMain";
            this.sptMain.BackColor = System.Drawing.Color.White;
            this.sptMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sptMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.sptMain.Location = new System.Drawing.Point(0, 30);
            this.sptMain.Name = "sptMain";
            // 
            // sptMain.Panel1
            // 
            this.sptMain.Panel1.Controls.Add(this.comboBoxActiveEnvironment);
            this.sptMain.Panel1.Controls.Add(this.tabSuite);
            this.sptMain.Panel1MinSize = 200;
            // 
            // sptMain.Panel2
            // 
            this.sptMain.Panel2.Controls.Add(this.btnEditEnvironments);
            this.sptMain.Panel2.Controls.Add(this.btnEditVariable);
            this.sptMain.Panel2.Controls.Add(this.tabDetail);
            this.sptMain.Size = new System.Drawing.Size(1008, 680);
            this.sptMain.SplitterDistance = 279;
            this.sptMain.TabIndex = 5;
            // 
            // comboBoxActiveEnvironment
            // 
            this.comboBoxActiveEnvironment.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxActiveEnvironment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxActiveEnvironment.FormattingEnabled = true;
            this.comboBoxActiveEnvironment.Location = new System.Drawing.Point(154, 3);
            this.comboBoxActiveEnvironment.Name = "comboBoxActiveEnvironment";
            this.comboBoxActiveEnvironment.Size = new System.Drawing.Size(121, 21);
            this.comboBoxActiveEnvironment.TabIndex = 2;
            this.comboBoxActiveEnvironment.SelectedValueChanged += new System.EventHandler(this.comboBoxActiveEnvironment_SelectedValueChanged);
            // 
            // tabSuite
            // 
            this.tabSuite.Controls.Add(this.tabSuiteTrvContainer);
            this.tabSuite.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabSuite.Location = new System.Drawing.Point(0, 0);
            this.tabSuite.Margin = new System.Windows.Forms.Padding(0);
            this.tabSuite.Name = "tabSuite";
            this.tabSuite.SelectedIndex = 0;
            this.tabSuite.SelectedTab = this.tabSuiteTrvContainer;
            this.tabSuite.Size = new System.Drawing.Size(279, 680);
            this.tabSuite.TabIndex = 1;
            // 
            // tabSuiteTrvContainer
            // 
            this.tabSuiteTrvContainer.BackColor = System.Drawing.Color.White;
            this.tabSuiteTrvContainer.Controls.Add(this.trvSuiteSource);
            this.tabSuiteTrvContainer.Displayed = true;
            this.tabSuiteTrvContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabSuiteTrvContainer.ImageIndex = -1;
            this.tabSuiteTrvContainer.IsHighlighted = false;
            this.tabSuiteTrvContainer.Location = new System.Drawing.Point(4, 30);
            this.tabSuiteTrvContainer.Margin = new System.Windows.Forms.Padding(0);
            this.tabSuiteTrvContainer.Name = "tabSuiteTrvContainer";
            this.tabSuiteTrvContainer.Size = new System.Drawing.Size(271, 645);
            this.tabSuiteTrvContainer.TabIndex = 0;
            this.tabSuiteTrvContainer.Text = "Scenario Explorer";
            // 
            // btnEditEnvironments
            // 
            this.btnEditEnvironments.AccessibleName = "btnEditVariable";
            this.btnEditEnvironments.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnEditEnvironments.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEditEnvironments.AutoSize = true;
            this.btnEditEnvironments.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnEditEnvironments.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnEditEnvironments.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnEditEnvironments.Location = new System.Drawing.Point(550, 9);
            this.btnEditEnvironments.Name = "btnEditEnvironments";
            this.btnEditEnvironments.Size = new System.Drawing.Size(92, 13);
            this.btnEditEnvironments.TabIndex = 5;
            this.btnEditEnvironments.TabStop = true;
            this.btnEditEnvironments.Text = "Edit Environments";
            this.btnEditEnvironments.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnEditEnvironments.LinkClicked += btnEditEnvironments_LinkClicked;
            // 
            // btnEditVariable
            // 
            this.btnEditVariable.AccessibleName = "btnEditVariable";
            this.btnEditVariable.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnEditVariable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEditVariable.AutoSize = true;
            this.btnEditVariable.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnEditVariable.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnEditVariable.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnEditVariable.Location = new System.Drawing.Point(648, 9);
            this.btnEditVariable.Name = "btnEditVariable";
            this.btnEditVariable.Size = new System.Drawing.Size(71, 13);
            this.btnEditVariable.TabIndex = 0;
            this.btnEditVariable.TabStop = true;
            this.btnEditVariable.Text = "Edit Variables";
            this.btnEditVariable.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnEditVariable.LinkClicked += btnEditVariable_LinkClicked;
            // 
            // mnuMenu
            // 
            this.mnuMenu.AccessibleName = "mnuMenu";
            this.mnuMenu.AutoSize = false;
            this.mnuMenu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.mnuMenu.GripMargin = new System.Windows.Forms.Padding(0);
            this.mnuMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuFile,
            this.mnuMenuAction,
            this.mnuMenuTools,
            this.mnuMenuHelp});
            this.mnuMenu.Location = new System.Drawing.Point(0, 0);
            this.mnuMenu.Name = "mnuMenu";
            this.mnuMenu.Padding = new System.Windows.Forms.Padding(0);
            this.mnuMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.mnuMenu.Size = new System.Drawing.Size(1008, 20);
            this.mnuMenu.TabIndex = 8;
            this.mnuMenu.Text = "mnuMenu";
            this.mnuMenu.MenuActivate += new System.EventHandler(this.mnuMenu_MenuActivate);
            // 
            // mnuMenuFile
            // 
            this.mnuMenuFile.AccessibleName = "mnuMenuFile";
            this.mnuMenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuFileNew,
            this.mnuMenuFileOpen,
            this.mnuMenuFileSave,
            this.mnuMenuFileSaveAs,
            this.toolStripSeparator1,
            this.mnuMenuFileSaveReport,
            this.sprMenuFile1,
            this.mnuMenuFileQuit});
            this.mnuMenuFile.Name = "mnuMenuFile";
            this.mnuMenuFile.Size = new System.Drawing.Size(56, 20);
            this.mnuMenuFile.Text = "FILE";
            this.mnuMenuFile.DropDownOpening += new System.EventHandler(this.mnuMenuFile_DropDownOpening);
            // 
            // mnuMenuFileNew
            // 
            this.mnuMenuFileNew.AccessibleName = "mnuMenuFileNew";
            this.mnuMenuFileNew.Name = "mnuMenuFileNew";
            this.mnuMenuFileNew.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.mnuMenuFileNew.ShowShortcutKeys = false;
            this.mnuMenuFileNew.Size = new System.Drawing.Size(191, 22);
            this.mnuMenuFileNew.Text = "New";
            this.mnuMenuFileNew.Click += new System.EventHandler(this.mnuMenuFileNew_Click);
            // 
            // mnuMenuFileOpen
            // 
            this.mnuMenuFileOpen.AccessibleName = "mnuMenuFileOpen";
            this.mnuMenuFileOpen.Name = "mnuMenuFileOpen";
            this.mnuMenuFileOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.mnuMenuFileOpen.ShowShortcutKeys = false;
            this.mnuMenuFileOpen.Size = new System.Drawing.Size(191, 22);
            this.mnuMenuFileOpen.Text = "Open...";
            this.mnuMenuFileOpen.Click += new System.EventHandler(this.mnuMenuFileOpen_Click);
            // 
            // mnuMenuFileSave
            // 
            this.mnuMenuFileSave.AccessibleName = "mnuMenuFileSave";
            this.mnuMenuFileSave.Enabled = false;
            this.mnuMenuFileSave.Name = "mnuMenuFileSave";
            this.mnuMenuFileSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.mnuMenuFileSave.ShowShortcutKeys = false;
            this.mnuMenuFileSave.Size = new System.Drawing.Size(191, 22);
            this.mnuMenuFileSave.Text = "Save";
            this.mnuMenuFileSave.Click += new System.EventHandler(this.mnuMenuFileSave_Click);
            // 
            // mnuMenuFileSaveAs
            // 
            this.mnuMenuFileSaveAs.AccessibleName = "mnuMenuFileSaveAs";
            this.mnuMenuFileSaveAs.Enabled = false;
            this.mnuMenuFileSaveAs.Name = "mnuMenuFileSaveAs";
            this.mnuMenuFileSaveAs.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) 
            | System.Windows.Forms.Keys.S)));
            this.mnuMenuFileSaveAs.ShowShortcutKeys = false;
            this.mnuMenuFileSaveAs.Size = new System.Drawing.Size(191, 22);
            this.mnuMenuFileSaveAs.Text = "Save As...";
            this.mnuMenuFileSaveAs.Click += new System.EventHandler(this.mnuMenuFileSaveAs_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(188, 6);
            // 
            // mnuMenuFileSaveReport
            // 
            this.mnuMenuFileSaveReport.Enabled = false;
            this.mnuMenuFileSaveReport.Name = "mnuMenuFileSaveReport";
            this.mnuMenuFileSaveReport.Size = new System.Drawing.Size(191, 22);
            this.mnuMenuFileSaveReport.Text = "Save Execution Report";
            this.mnuMenuFileSaveReport.Click += new System.EventHandler(this.mnuMenuFileSaveReport_Click);
            // 
            // sprMenuFile1
            // 
            this.sprMenuFile1.AccessibleName = "sprMenuFile1";
            this.sprMenuFile1.Name = "sprMenuFile1";
            this.sprMenuFile1.Size = new System.Drawing.Size(188, 6);
            // 
            // mnuMenuFileQuit
            // 
            this.mnuMenuFileQuit.AccessibleName = "mnuMenuFileQuit";
            this.mnuMenuFileQuit.Name = "mnuMenuFileQuit";
            this.mnuMenuFileQuit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4)));
            this.mnuMenuFileQuit.ShowShortcutKeys = false;
            this.mnuMenuFileQuit.Size = new System.Drawing.Size(191, 22);
            this.mnuMenuFileQuit.Text = "Close";
            this.mnuMenuFileQuit.Click += new System.EventHandler(this.mnuMenuFileQuit_Click);
            // 
            // mnuMenuAction
            // 
            this.mnuMenuAction.AccessibleName = "mnuMenuAction";
            this.mnuMenuAction.Name = "mnuMenuAction";
            this.mnuMenuAction.Size = new System.Drawing.Size(78, 20);
            this.mnuMenuAction.Text = "ACTION";
            this.mnuMenuAction.DropDownOpening += new System.EventHandler(this.mnuMenuEdit_DropDownOpening);
            // 
            // mnuMenuTools
            // 
            this.mnuMenuTools.AccessibleName = "mnuMenuTools";
            this.mnuMenuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuToolsConformance,
            this.mnuMenuToolsHL7MessageMaker,
            this.sprMenuTool1,
            this.mnuMenuToolsOptions});
            this.mnuMenuTools.Name = "mnuMenuTools";
            this.mnuMenuTools.Size = new System.Drawing.Size(70, 20);
            this.mnuMenuTools.Text = "TOOLS";
            // 
            // mnuMenuToolsConformance
            // 
            this.mnuMenuToolsConformance.AccessibleName = "mnuMenuToolsConformance";
            this.mnuMenuToolsConformance.Name = "mnuMenuToolsConformance";
            this.mnuMenuToolsConformance.Size = new System.Drawing.Size(198, 22);
            this.mnuMenuToolsConformance.Text = "Almevan Conformance...";
            this.mnuMenuToolsConformance.Click += new System.EventHandler(this.mnuMenuToolsConformance_Click);
            // 
            // mnuMenuToolsHL7MessageMaker
            // 
            this.mnuMenuToolsHL7MessageMaker.AccessibleName = "mnuMenuToolsHL7MessageMaker";
            this.mnuMenuToolsHL7MessageMaker.Name = "mnuMenuToolsHL7MessageMaker";
            this.mnuMenuToolsHL7MessageMaker.Size = new System.Drawing.Size(198, 22);
            this.mnuMenuToolsHL7MessageMaker.Text = "Message Maker...";
            this.mnuMenuToolsHL7MessageMaker.Click += new System.EventHandler(this.mnuMenuToolsHL7MessageMaker_Click);
            // 
            // sprMenuTool1
            // 
            this.sprMenuTool1.AccessibleName = "sprMenuTool1";
            this.sprMenuTool1.Name = "sprMenuTool1";
            this.sprMenuTool1.Size = new System.Drawing.Size(195, 6);
            // 
            // mnuMenuToolsOptions
            // 
            this.mnuMenuToolsOptions.AccessibleName = "mnuMenuToolsOptions";
            this.mnuMenuToolsOptions.Name = "mnuMenuToolsOptions";
            this.mnuMenuToolsOptions.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.mnuMenuToolsOptions.ShowShortcutKeys = false;
            this.mnuMenuToolsOptions.Size = new System.Drawing.Size(198, 22);
            this.mnuMenuToolsOptions.Text = "Options...";
            this.mnuMenuToolsOptions.Click += new System.EventHandler(this.mnuMenuToolsOptions_Click);
            // 
            // mnuMenuHelp
            // 
            this.mnuMenuHelp.AccessibleName = "mnuMenuHelp";
            this.mnuMenuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuHelpOnlineHelp,
            this.mnuMenuHelpSendFeedback,
            this.mnuMenuHelpCheckForUpdate,
            this.mnuMenuHelpAbout});
            this.mnuMenuHelp.Name = "mnuMenuHelp";
            this.mnuMenuHelp.Size = new System.Drawing.Size(63, 20);
            this.mnuMenuHelp.Text = "HELP";
            // 
            // mnuMenuHelpOnlineHelp
            // 
            this.mnuMenuHelpOnlineHelp.AccessibleName = "mnuMenuHelpOnlineHelp";
            this.mnuMenuHelpOnlineHelp.Name = "mnuMenuHelpOnlineHelp";
            this.mnuMenuHelpOnlineHelp.Size = new System.Drawing.Size(172, 22);
            this.mnuMenuHelpOnlineHelp.Text = "Online Help...";
            this.mnuMenuHelpOnlineHelp.Click += new System.EventHandler(this.mnuMenuHelpOnlineHelp_Click);
            // 
            // mnuMenuHelpSendFeedback
            // 
            this.mnuMenuHelpSendFeedback.AccessibleName = "mnuMenuHelpSendFeedback";
            this.mnuMenuHelpSendFeedback.Name = "mnuMenuHelpSendFeedback";
            this.mnuMenuHelpSendFeedback.Size = new System.Drawing.Size(172, 22);
            this.mnuMenuHelpSendFeedback.Text = "Send Feedback...";
            this.mnuMenuHelpSendFeedback.Click += new System.EventHandler(this.mnuMenuHelpSendFeedback_Click);
            // 
            // mnuMenuHelpCheckForUpdate
            // 
            this.mnuMenuHelpCheckForUpdate.AccessibleName = "mnuMenuHelpCheckForUpdate";
            this.mnuMenuHelpCheckForUpdate.Name = "mnuMenuHelpCheckForUpdate";
            this.mnuMenuHelpCheckForUpdate.Size = new System.Drawing.Size(172, 22);
            this.mnuMenuHelpCheckForUpdate.Text = "Check for Updates";
            this.mnuMenuHelpCheckForUpdate.Click += new System.EventHandler(this.mnuMenuHelpCheckForUpdate_Click);
            // 
            // mnuMenuHelpAbout
            // 
            this.mnuMenuHelpAbout.AccessibleName = "mnuMenuHelpAbout";
            this.mnuMenuHelpAbout.Name = "mnuMenuHelpAbout";
            this.mnuMenuHelpAbout.Size = new System.Drawing.Size(172, 22);
            this.mnuMenuHelpAbout.Text = "About Almevan Test";
            this.mnuMenuHelpAbout.Click += new System.EventHandler(this.mnuMenuHelpAbout_Click);
            // 
            // panSeparator
            // 
            this.panSeparator.AccessibleName = "panSeparator";
            this.panSeparator.Dock = System.Windows.Forms.DockStyle.Top;
            this.panSeparator.Location = new System.Drawing.Point(0, 20);
            this.panSeparator.Name = "panSeparator";
            this.panSeparator.Size = new System.Drawing.Size(1008, 10);
            this.panSeparator.TabIndex = 9;
            // 
            // ScenarioEditorControl
            // 
            this.AccessibleName = "Main";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.sptMain);
            this.Controls.Add(this.panSeparator);
            this.Controls.Add(this.mnuMenu);
            this.Name = "ScenarioEditorControl";
            this.Size = new System.Drawing.Size(1008, 710);
            this.tabDetail.ResumeLayout(false);
            this.sptMain.Panel1.ResumeLayout(false);
            this.sptMain.Panel2.ResumeLayout(false);
            this.sptMain.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sptMain)).EndInit();
            this.sptMain.ResumeLayout(false);
            this.tabSuite.ResumeLayout(false);
            this.tabSuiteTrvContainer.ResumeLayout(false);
            this.mnuMenu.ResumeLayout(false);
            this.mnuMenu.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion Component Designer generated code

        /// <summary>
        /// Owns the components created with it, such as the context menu; it is disposed in
        /// Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Its items are rebuilt on every right-click in the tree.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip ctxScenarioSuiteAction;
        /// <summary>
        /// Holds the five detail pages in the order that SelectedTabDetail's cast depends on.
        /// </summary>
        private Almevan.Shared.UI.TabControl tabDetail;
        private Almevan.Shared.UI.TabPage tabPageDocumentation;
        private Almevan.Shared.UI.TabPage tabPageConfiguration;
        /// <summary>
        /// Shows checkboxes, allows label editing and drops, and draws node text through
        /// DrawNode_Needed.
        /// </summary>
        private Almevan.Shared.UI.CtxTreeView trvSuiteSource;
        /// <summary>
        /// Panel1, holding the tree and the environment combo box, keeps its width when the control
        /// is resized.
        /// </summary>
        private System.Windows.Forms.SplitContainer sptMain;
        private Almevan.Shared.UI.TabPage tabPageValidation;
        private Almevan.Shared.UI.TabControl tabSuite;
        private Almevan.Shared.UI.TabPage tabSuiteTrvContainer;
        private System.Windows.Forms.MenuStrip mnuMenu;
        private Almevan.Shared.UI.ImageToolStripMenuItem mnuMenuFile;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileOpen;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileNew;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileSave;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileSaveAs;
        private System.Windows.Forms.ToolStripSeparator sprMenuFile1;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileQuit;
        /// <summary>
        /// Has no designer items; mnuMenuEdit_DropDownOpening fills it each time it opens.
        /// </summary>
        private Almevan.Shared.UI.ImageToolStripMenuItem mnuMenuAction;
        private Almevan.Shared.UI.ImageToolStripMenuItem mnuMenuTools;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuToolsConformance;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuToolsHL7MessageMaker;
        private System.Windows.Forms.ToolStripSeparator sprMenuTool1;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuToolsOptions;
        private Almevan.Shared.UI.ImageToolStripMenuItem mnuMenuHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuHelpOnlineHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuHelpSendFeedback;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuHelpCheckForUpdate;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuHelpAbout;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileSaveReport;
        private System.Windows.Forms.Panel panSeparator;
        private Almevan.Shared.UI.TabPage tabPageExecution;
        private Almevan.Shared.UI.LinkLabel btnEditVariable;
        private Almevan.Shared.UI.TabPage tabPageFakeExecution;
        private Almevan.Shared.UI.LinkLabel btnEditEnvironments;
        /// <summary>
        /// Bound in ResetDataBindings; its visibility follows the suite rather than being set
        /// directly.
        /// </summary>
        private Almevan.Shared.UI.CxComboBox comboBoxActiveEnvironment;
    }
    #endregion IMPLEMENTATION
}

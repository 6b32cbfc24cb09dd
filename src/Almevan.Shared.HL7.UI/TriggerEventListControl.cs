/*
 * Hosts a tree view that fills the control, with a TriggerEventTreeModel behind it. A double-click
 * on a node becomes the view's TriggerEvent_DoubleClicked event, and the presenter then reads
 * SelectedTriggerEventNode. Setting TriggerEventTree rebuilds the visible tree from clones of the
 * model's nodes. The constructor first wraps the tree view's own node collection in a model, then
 * registers with the presenter.
 */
using System;
using System.Windows.Forms;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI
{
    /// <summary>
    /// Tree of the trigger events of a specification, grouped by message type.
    /// </summary>
    public class TriggerEventListControl : BaseControl, ITriggerEventListControlView
    {
        #region Members

        private readonly TriggerEventListControlPresenter _presenter;
        private readonly TreeView _trvTriggerEvents;
        /// <summary>
        /// Starts as a model over the tree view's own Nodes; after the setter it is whatever was
        /// assigned, possibly null.
        /// </summary>
        private TriggerEventTreeModel _triggerEventTree;

        #endregion

        #region Events

        public event EventHandler<EventArgs> TriggerEvent_DoubleClicked;

        #endregion

        #region Constructors

        public TriggerEventListControl(TriggerEventListControlPresenter presenter)
        {
            _presenter = presenter;
            // HideSelection false keeps the selected node highlighted when focus leaves the tree.
            _trvTriggerEvents = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
            // The event carries no node; handlers read it through SelectedTriggerEventNode.
            _trvTriggerEvents.NodeMouseDoubleClick += (sender, e) => TriggerEvent_DoubleClicked?.Invoke(this, EventArgs.Empty);
            Controls.Add(_trvTriggerEvents);
            _triggerEventTree = new TriggerEventTreeModel(_trvTriggerEvents.Nodes);

            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Properties

        public TriggerEventTreeModel TriggerEventTree
        {
            get { return _triggerEventTree; }
            set
            {
                _triggerEventTree = value;
                // BeginUpdate and EndUpdate hold off repainting while all nodes are replaced.
                _trvTriggerEvents.BeginUpdate();
                _trvTriggerEvents.Nodes.Clear();
                if (_triggerEventTree != null && _triggerEventTree.TriggerEventNodes != null)
                {
                    foreach (TreeNode node in _triggerEventTree.TriggerEventNodes)
                    {
                        // Clone copies each node with its children, so the model's nodes stay out
                        // of the view, since a TreeNode can belong to only one collection.
                        _trvTriggerEvents.Nodes.Add((TreeNode)node.Clone());
                    }
                }
                _trvTriggerEvents.EndUpdate();
            }
        }

        public TreeNode SelectedTriggerEventNode
        {
            // Returns the displayed clone, not the node held by the model.
            get { return _trvTriggerEvents.SelectedNode; }
            set { _trvTriggerEvents.SelectedNode = value; }
        }

        public bool IsReadOnly
        {
            // Read-only disables the whole tree, so neither selection nor double-click reaches the
            // presenter.
            set { _trvTriggerEvents.Enabled = !value; }
        }

        #endregion
    }
}

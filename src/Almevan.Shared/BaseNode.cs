using System;
using System.Collections;
using System.Collections.Generic;

namespace Almevan.Shared
{
    /// <summary>
    /// A node of the trees the presentation shows (message structures, filter designers …):
    /// its text, the object it stands for (Tag), its parent and children, and its selection.
    /// </summary>
    public class BaseNode
    {
        #region Fields

        private List<BaseNode> _nodes;

        #endregion

        #region Properties

        public string Text { get; set; }

        public object Tag { get; set; }

        public BaseNode Parent { get; set; }

        public SelectionType SelectionType { get; set; }

        /// <summary>
        /// The child nodes.
        /// </summary>
        public virtual IList Nodes
        {
            get
            {
                if (_nodes == null)
                {
                    _nodes = new List<BaseNode>();
                }
                return _nodes;
            }
        }

        public virtual bool ContainsNode
        {
            get { return NodesCount > 0; }
        }

        public virtual int NodesCount
        {
            get { return _nodes == null ? 0 : _nodes.Count; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised when the node is to be selected in the views showing it.
        /// </summary>
        public event EventHandler SelectRequested;

        #endregion

        #region Methods

        /// <summary>
        /// Selects the node in the views showing it.
        /// </summary>
        public void Select()
        {
            if (SelectRequested != null)
            {
                SelectRequested(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Adds a child node.
        /// </summary>
        public void AddChild(BaseNode node)
        {
            if (node != null)
            {
                node.Parent = this;
                Nodes.Add(node);
            }
        }

        /// <summary>
        /// Sets the selection of the node only.
        /// </summary>
        protected void SetSelectionTypeCore(SelectionType selectionType)
        {
            SelectionType = selectionType;
        }

        /// <summary>
        /// Copies the text of the node to the clipboard.
        /// </summary>
        public virtual void CopyToClipboard()
        {
            if (!string.IsNullOrEmpty(Text))
            {
                System.Windows.Forms.Clipboard.SetText(Text);
            }
        }

        public override string ToString()
        {
            return Text;
        }

        #endregion
    }
}

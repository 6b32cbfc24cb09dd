using System.Collections.Generic;
using System.Windows.Forms;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// A view that can be used to display and manage a <see cref="DocumentSelectionTreeModel"/>
    /// </summary>
    public interface IBaseDocumentSelectionControlView : IBaseView
    {
        #region Accessors
        /// <summary>
        /// The <see cref="DocumentSelectionTreeModel"/> to be displayed. This can be null. 
        /// When this is null, create a new <see cref="DocumentSelectionTreeModel"/> and place it in here, and display it.
        /// </summary>
        DocumentSelectionTreeModel DocumentSelectionTree { get; }

        /// <summary>
        /// Retrieve the list of selected <see cref="TreeNode"/>s
        /// </summary>
        List<TreeNode> SelectedNodes { get; }

        /// <summary>
        /// Retrieve or select the current <see cref="TreeNode"/>
        /// </summary>
        TreeNode SelectedNode { get; set; }
        #endregion
    }
}

/*
 * Configuration control for a reference specification. The presenter holds the configuration
 * model, handles property changes, local-library browsing and tree selection, and can set or read
 * the selected specification node.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Almevan.Shared.UI.Presentation
{
    public interface IReferenceSpecificationConfigurationControlView : IBaseView
    {
        event EventHandler<PropertyChangedEventArgs> ReferenceSpecificationConfiguration_PropertyChanged;
        event EventHandler<EventArgs> BrowseLocalLibrary_Clicked;
        event EventHandler<TreeViewEventArgs> DocumentSelectionTree_SelectionChanged;
        BaseReferenceSpecificationConfigurationModel ReferenceSpecificationConfiguration { get; set; }
        /// <summary>
        /// Get-only: the view supplies this tree model rather than receiving it.
        /// </summary>
        DocumentSelectionTreeModel DocumentSelectionTree { get; }
        /// <summary>
        /// A raw WinForms TreeNode, so both sides share the view's own node objects.
        /// </summary>
        TreeNode SelectedSpecificationNode { get; set; }

    }
}

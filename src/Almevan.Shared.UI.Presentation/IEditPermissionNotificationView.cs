/*
 * Edits permissions and notifications. OK, cancel and node-selection events go out, the document
 * selection tree is exposed read-only, and the permission and notification models can be read and
 * set.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public interface IEditPermissionNotificationView : IBaseView
    {
        event EventHandler<EventArgs> Ok_Clicked;
        event EventHandler<EventArgs> Cancel_Clicked;
        event EventHandler<ObjectEventArgs> SelectedNode_Changed;

        DocumentSelectionTreeModel DocumentSelectionTree { get; }
        EditPermissionModel EditPermissionModel { get; set; }
        EditNotificationModel EditNotificationModel { get; set; }

        void Close();
    }
}

/*
 * Open/save dialog over a library tree, built on the document selection contract. The view reports
 * drag and drop, label edits, node selection and owner-drawn nodes, context menus, keys, filter
 * and folder browsing. The presenter fills the model, file name, OK state and breadcrumb, can
 * abort the dialog, and loads resources through InitializeLibraryResources.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Almevan.Shared.UI.Presentation
{
    public interface IOpenSaveLibraryItemView : IBaseDocumentSelectionControlView, IBaseView
    {
        event EventHandler<DataObjectEventArgs> Item_Drag;
        event EventHandler<DataObjectEventArgs> Drag_Over;
        event EventHandler<DragEventArgs> Drag_Drop;
        event EventHandler<NodeLabelEditEventArgs> Node_AfterLabelEdit;
        event EventHandler<TreeViewEventArgs> Library_SelectedNodeChanged;
        event EventHandler<DrawTreeNodeEventArgs> Library_DrawNode;
        event EventHandler<EventArgs> BrowseLocal_Clicked;
        event EventHandler<ActionsNeededEventArgs> ContextMenu_Needed;
        event EventHandler<MenuEntryEventArgs> ContextMenu_ItemClicked;
        /// <summary>
        /// OK carries CancelEventArgs, so a handler can veto the confirmation by setting Cancel.
        /// </summary>
        event EventHandler<CancelEventArgs> Ok_Clicked;
        event EventHandler<ObjectEventArgs> Folder_Browse;
        event EventHandler<ObjectEventArgs> SelectedFilter_Changed;
        event EventHandler<KeyEventArgs> Library_KeyDown;

        OpenSaveLibraryItemModel OpenSaveLibraryItemModel { get; set; }

        /// <summary>
        /// Set-only: the presenter pushes the name, and the view gives no way to read it back here.
        /// </summary>
        string FileName { set; }

        bool OkEnabled { set; }

        /// <summary>
        /// Each step of the path is a string key with an object value. A list keeps the steps in
        /// order, and a set-only property replaces the whole path at once.
        /// </summary>
        List<KeyValuePair<string, object>> BreadcrumbPath { set; }

        void InitializeLibraryResources();

        void AbortOpenSaveLibraryItem();
    }
}

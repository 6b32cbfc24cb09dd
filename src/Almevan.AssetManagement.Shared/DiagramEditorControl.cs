/*
 * Hosts the diagram editor: a menu strip over a content panel that shows a stack of controls, with
 * the newest on top. Menu clicks become events for the presenter, which registers with this view
 * in the constructor. The Recent, Actions and Convert Interface Engine drop-downs are rebuilt each
 * time they open, from lists that event handlers fill in. The dialog methods hand over to
 * `NavigationManager` and return the new dialog's presenter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Almevan.AssetManagement.Shared.Presentation;
using Almevan.AssetManagement.Shared.Resources;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;

namespace Almevan.AssetManagement.Shared
{
    /// <summary>
    /// The diagram editor window's content: the Diagram, Actions and Tools menus over the stacked controls (the diagram control).
    /// </summary>
    public class DiagramEditorControl : GenericDialogControl, IDiagramEditorControlView
    {
        #region Fields

        private readonly DiagramEditorControlPresenter _presenter;
        /// <summary>
        /// Controls shown in the content panel; only the top one is in front.
        /// </summary>
        private readonly Stack<Control> _stackedControls = new Stack<Control>();
        private MenuStrip mnuMain;
        private ToolStripMenuItem mnuDiagram;
        private ToolStripMenuItem mnuNew;
        private ToolStripMenuItem mnuOpen;
        private ToolStripMenuItem mnuRecent;
        private ToolStripMenuItem mnuSave;
        private ToolStripMenuItem mnuSaveAs;
        private ToolStripMenuItem mnuImportDiagram;
        private ToolStripMenuItem mnuActions;
        private ToolStripMenuItem mnuTools;
        private ToolStripMenuItem mnuConvertInterfaceEngine;
        private Panel panContent;

        #endregion

        #region Constructors

        public DiagramEditorControl(DiagramEditorControlPresenter presenter)
        {
            _presenter = presenter;
            // The menus are built before the view is registered with the presenter.
            InitializeComponent();
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Events

        public event EventHandler<RecentFilesNeededEventArgs> RecentDiagrams_Needed;
        public event EventHandler<ObjectEventArgs> RecentDiagram_Clicked;
        public event EventHandler<EventArgs> StartNew_Clicked;
        public event EventHandler<EventArgs> Open_Clicked;
        public event EventHandler<EventArgs> Save_Clicked;
        public event EventHandler<EventArgs> SaveAs_Clicked;
        public event EventHandler<ActionsNeededEventArgs> Actions_Needed;
        public event EventHandler<ActionsNeededEventArgs> ToolsConvertInterfaceEngine_Needed;
        public event EventHandler<EventArgs> ImportDiagram_Clicked;
        public event EventHandler<EventArgs> LoadingCancel_Clicked;

        #endregion

        #region Load

        /// <summary>
        /// The editor opens on a new diagram (a diagram to open is loaded over it by the caller).
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The editor starts on a new diagram by raising the same event as the New menu item.
            StartNew_Clicked?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Stacked controls

        /// <summary>
        /// Shows a control over the current one.
        /// </summary>
        internal void StackControl(Control control)
        {
            // Each control fills the content panel, and `BringToFront` puts it over the ones
            // stacked earlier.
            control.Dock = DockStyle.Fill;
            panContent.Controls.Add(control);
            control.BringToFront();
            _stackedControls.Push(control);
        }

        /// <summary>
        /// Removes the control on top.
        /// </summary>
        public void UnstackControl()
        {
            // Does nothing when the stack is empty; a removed control is disposed and cannot be
            // stacked again.
            if (_stackedControls.Count > 0)
            {
                var control = _stackedControls.Pop();
                panContent.Controls.Remove(control);
                control.Dispose();
            }
        }

        #endregion

        #region Dialogs

        public DiagramControlPresenter ShowDiagramControl()
        {
            // The diagram control is shown inside this editor, while the other dialogs are opened
            // over `TopForm`.
            return NavigationManager.Instance.ShowDiagramControl(this);
        }

        public ImportInterfaceEngineSelectorPresenter ShowImportDataflowSelector()
        {
            return NavigationManager.Instance.ShowImportDataflowSelector(TopForm);
        }

        public ImportDiagramSelectorPresenter ShowImportDiagramSelector(InterfaceEngineSelectionType selectionType, TableViewModel tableView)
        {
            return NavigationManager.Instance.ShowImportDiagramSelector(TopForm, selectionType, tableView);
        }

        public InterfaceEngineConnectionSelectorPresenter ShowInterfaceEngineConnectionSelector(InterfaceEngineConnectionSelectorModel data)
        {
            return NavigationManager.Instance.ShowInterfaceEngineConnectionSelector(TopForm, data);
        }

        #endregion

        #region Menu handlers

        private void mnuRecent_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                // Handlers of the old items are detached before the items are cleared, and the
                // list is rebuilt from the files the handlers supply.
                foreach (ToolStripItem item in mnuRecent.DropDownItems)
                {
                    item.Click -= mnuRecentFile_Click;
                }
                mnuRecent.DropDownItems.Clear();
                var args = new RecentFilesNeededEventArgs();
                RecentDiagrams_Needed?.Invoke(this, args);
                foreach (var file in args.RecentFiles)
                {
                    // The file is kept in `Tag` for `mnuRecentFile_Click` to pass on.
                    var item = new ToolStripMenuItem(file) { Tag = file };
                    item.Click += mnuRecentFile_Click;
                    mnuRecent.DropDownItems.Add(item);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void mnuRecentFile_Click(object sender, EventArgs e)
        {
            RecentDiagram_Clicked?.Invoke(this, new ObjectEventArgs((sender as ToolStripItem).Tag));
        }

        private void mnuActions_DropDownOpening(object sender, EventArgs e)
        {
            FillMenu(mnuActions, Actions_Needed);
        }

        private void mnuConvertInterfaceEngine_DropDownOpening(object sender, EventArgs e)
        {
            FillMenu(mnuConvertInterfaceEngine, ToolsConvertInterfaceEngine_Needed);
        }

        private void menuEntry_Click(object sender, EventArgs e)
        {
            try
            {
                // Items without a `MenuEntry` tag are ignored; errors from the action are logged,
                // not thrown.
                var entry = (sender as ToolStripItem)?.Tag as MenuEntry;
                entry?.PerformAction();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void FillMenu(ToolStripMenuItem menu, EventHandler<ActionsNeededEventArgs> actionsNeeded)
        {
            try
            {
                // Clears the old items together with their click handler, then adds the actions
                // collected through the event, each calling `menuEntry_Click`.
                MenuUtil.ClearToolStripItemCollection(menu.DropDownItems, menuEntry_Click);
                var args = new ActionsNeededEventArgs();
                actionsNeeded?.Invoke(this, args);
                MenuUtil.AddToolStripItemsToCollection(menu.DropDownItems, args.Actions, false, menuEntry_Click);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        #region Initialization

        private void InitializeComponent()
        {
            mnuNew = new ToolStripMenuItem("New") { Name = "mnuNew" };
            mnuOpen = new ToolStripMenuItem("Open...") { Name = "mnuOpen" };
            mnuRecent = new ToolStripMenuItem("Recent") { Name = "mnuRecent" };
            mnuSave = new ToolStripMenuItem("Save") { Name = "mnuSave", ShortcutKeys = Keys.Control | Keys.S };
            mnuSaveAs = new ToolStripMenuItem("Save As...") { Name = "mnuSaveAs" };
            mnuImportDiagram = new ToolStripMenuItem("Import Diagram...") { Name = "mnuImportDiagram" };
            mnuDiagram = new ToolStripMenuItem("Diagram") { Name = "mnuDiagram" };
            mnuActions = new ToolStripMenuItem("Actions") { Name = "mnuActions" };
            mnuConvertInterfaceEngine = new ToolStripMenuItem("Convert Interface Engine") { Name = "mnuConvertInterfaceEngine" };
            mnuTools = new ToolStripMenuItem("Tools") { Name = "mnuTools" };
            mnuMain = new MenuStrip { Name = "mnuMain", Dock = DockStyle.Top };
            panContent = new Panel { Name = "panContent", Dock = DockStyle.Fill };

            mnuRecent.DropDownItems.Add(new ToolStripMenuItem());
            mnuActions.DropDownItems.Add(new ToolStripMenuItem());
            mnuConvertInterfaceEngine.DropDownItems.Add(new ToolStripMenuItem());
            mnuDiagram.DropDownItems.AddRange(new ToolStripItem[] { mnuNew, mnuOpen, mnuRecent, new ToolStripSeparator(), mnuSave, mnuSaveAs, new ToolStripSeparator(), mnuImportDiagram });
            mnuTools.DropDownItems.Add(mnuConvertInterfaceEngine);
            mnuMain.Items.AddRange(new ToolStripItem[] { mnuDiagram, mnuActions, mnuTools });

            mnuNew.Click += (sender, e) => StartNew_Clicked?.Invoke(this, e);
            mnuOpen.Click += (sender, e) => Open_Clicked?.Invoke(this, e);
            mnuSave.Click += (sender, e) => Save_Clicked?.Invoke(this, e);
            mnuSaveAs.Click += (sender, e) => SaveAs_Clicked?.Invoke(this, e);
            mnuImportDiagram.Click += (sender, e) => ImportDiagram_Clicked?.Invoke(this, e);
            mnuRecent.DropDownOpening += mnuRecent_DropDownOpening;
            mnuActions.DropDownOpening += mnuActions_DropDownOpening;
            mnuConvertInterfaceEngine.DropDownOpening += mnuConvertInterfaceEngine_DropDownOpening;

            Controls.Add(panContent);
            Controls.Add(mnuMain);
            Name = "DiagramEditorControl";
            Size = new System.Drawing.Size(1000, 700);
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches the drop-down handlers attached in `InitializeComponent` and
                // unregisters this view from the presenter.
                mnuRecent.DropDownOpening -= mnuRecent_DropDownOpening;
                mnuActions.DropDownOpening -= mnuActions_DropDownOpening;
                mnuConvertInterfaceEngine.DropDownOpening -= mnuConvertInterfaceEngine_DropDownOpening;
                _presenter?.UnregisterView();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}

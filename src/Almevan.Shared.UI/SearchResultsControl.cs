/*
 * Shows search result entries as a two-column list with an optional icon each, plus a message line
 * above it, and turns mouse actions on the rows into events carrying the row's entry. Each list
 * item keeps its entry in Tag, which the selection property and the mouse handlers read back. A
 * right click only asks for a context menu. The listener answers through
 * SetSearchResultContextMenu, which shows the menu and remembers the entry, so a menu click can
 * report both the entry and the chosen MenuEntry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;
using Almevan.Shared.UI.Util;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// List of search results (icon, first and second attribute), with a message above it (nothing found,
    /// too many results); a right click asks the context menu of the result, a click or double click reports it.
    /// </summary>
    public class SearchResultsControl : BaseControl, ISearchResultsControlView
    {
        #region Member Variables
        /// <summary>
        /// Given in the constructor, registered with after the controls exist, and unregistered
        /// from in Dispose.
        /// </summary>
        private readonly SearchResultsControlPresenter _presenter;
        /// <summary>
        /// The last model passed to DisplayData, which may be null.
        /// </summary>
        private SearchResultsModel _searchResultsModel;
        private Label lblMessage;
        private ListView lstResults;
        private ImageList imlIcons;
        private ContextMenuStrip ctxResult;
        #endregion

        #region Events

        public event EventHandler<ObjectEventArgs> SearchResult_ContextMenu_Needed;
        public event EventHandler<SearchResultContextMenuClickedEventArgs> SearchResult_ContextMenu_Clicked;
        public event EventHandler<ObjectEventArgs> SearchResult_DoubleClicked;
        public event EventHandler<ObjectEventArgs> SearchResult_Clicked;

        #endregion

        #region Constructor

        public SearchResultsControl(SearchResultsControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeControls();
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Properties

        public SearchResultsModel SearchResultsModel
        {
            get { return _searchResultsModel; }
        }

        /// <summary>
        /// The result selected (null when none).
        /// </summary>
        public SearchResultEntry SelectedResultEntry
        {
            // MultiSelect is off, so at most one item is selected; a Tag that isn't an entry also
            // gives null.
            get { return lstResults.SelectedItems.Count > 0 ? lstResults.SelectedItems[0].Tag as SearchResultEntry : null; }
        }

        /// <summary>
        /// The message shown above the results (hidden when empty).
        /// </summary>
        public string Message
        {
            set
            {
                lblMessage.Text = value ?? string.Empty;
                // Tests the value rather than the label text, so null and empty both hide the
                // label.
                lblMessage.Visible = !string.IsNullOrEmpty(value);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Show the results.
        /// </summary>
        public void DisplayData(SearchResultsModel data)
        {
            _searchResultsModel = data;
            // BeginUpdate and EndUpdate hold repainting while the list is rebuilt. Items and icons
            // are cleared together so that image indexes start again at 0.
            lstResults.BeginUpdate();
            lstResults.Items.Clear();
            imlIcons.Images.Clear();

            // Null data or a null entry list leaves the list empty.
            if (data != null && data.SearchResultEntries != null)
            {
                foreach (SearchResultEntry entry in data.SearchResultEntries)
                {
                    ListViewItem item = new ListViewItem(entry.Attribute1 ?? string.Empty) { Tag = entry };
                    item.SubItems.Add(entry.Attribute2 ?? string.Empty);

                    // Only entries whose provider returns an image get one; each such image is
                    // appended and the item points at the last slot. Example: entries A with an
                    // icon, B without and C with an icon give A index 0, B no image and C index 1.
                    Image icon = entry.SearchResultIconProvider != null ? entry.SearchResultIconProvider.GetIconForSearchResultEntry(entry) : null;
                    if (icon != null)
                    {
                        imlIcons.Images.Add(icon);
                        item.ImageIndex = imlIcons.Images.Count - 1;
                    }
                    lstResults.Items.Add(item);
                }
            }
            lstResults.EndUpdate();
        }

        /// <summary>
        /// Show the context menu of a result.
        /// </summary>
        public void SetSearchResultContextMenu(SearchResultEntry searchResultEntry, List<MenuEntry> contextMenuEntries)
        {
            // The previous items are cleared first, given the same handler used when adding them.
            // With no entries the menu stays empty and isn't shown.
            MenuUtil.ClearToolStripItemCollection(ctxResult.Items, ctxResult_Item_Clicked);
            if (contextMenuEntries == null || contextMenuEntries.Count == 0)
            {
                return;
            }

            MenuUtil.AddToolStripItemsToCollection(ctxResult.Items, contextMenuEntries, true, ctxResult_Item_Clicked);
            // Remembered so ctxResult_Item_Clicked can report which result the menu was opened
            // for. MousePosition is in screen coordinates, as Show(Point) expects.
            ctxResult.Tag = searchResultEntry;
            ctxResult.Show(MousePosition);
        }

        private void InitializeControls()
        {
            lblMessage = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 20, Visible = false, Padding = new Padding(3), Name = "lblMessage" };
            imlIcons = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };
            lstResults = new ListView
            {
                Dock = DockStyle.Fill,
                View = View.Details,
                FullRowSelect = true,
                MultiSelect = false,
                HideSelection = false,
                HeaderStyle = ColumnHeaderStyle.None,
                SmallImageList = imlIcons,
                BorderStyle = BorderStyle.None,
                Name = "lstResults"
            };
            // The header is hidden, so the column names are never shown; the widths are fixed in
            // pixels.
            lstResults.Columns.Add("Attribute1", 200);
            lstResults.Columns.Add("Attribute2", 300);
            lstResults.MouseUp += lstResults_MouseUp;
            lstResults.MouseDoubleClick += lstResults_MouseDoubleClick;
            ctxResult = new ContextMenuStrip();

            BackColor = Color.White;
            // The add order matters for docking, because the control added last docks first:
            // lblMessage takes the top strip and lstResults fills what is left.
            Controls.Add(lstResults);
            Controls.Add(lblMessage);
            Name = "SearchResultsControl";
        }

        #endregion

        #region Event Handlers

        private void lstResults_MouseUp(object sender, MouseEventArgs e)
        {
            // A click on empty space hits no item and raises nothing.
            ListViewItem item = lstResults.GetItemAt(e.X, e.Y);
            if (item == null)
            {
                return;
            }

            // The item is selected before the event so SelectedResultEntry matches the row
            // clicked; other mouse buttons only select.
            item.Selected = true;
            if (e.Button == MouseButtons.Right)
            {
                SearchResult_ContextMenu_Needed?.Invoke(this, new ObjectEventArgs(item.Tag));
            }
            else if (e.Button == MouseButtons.Left)
            {
                SearchResult_Clicked?.Invoke(this, new ObjectEventArgs(item.Tag));
            }
        }

        private void lstResults_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ListViewItem item = lstResults.GetItemAt(e.X, e.Y);
            if (item != null)
            {
                SearchResult_DoubleClicked?.Invoke(this, new ObjectEventArgs(item.Tag));
            }
        }

        private void ctxResult_Item_Clicked(object sender, EventArgs e)
        {
            ToolStripItem item = sender as ToolStripItem;
            // Items without a MenuEntry in Tag are ignored; the result comes from the menu's Tag,
            // set in SetSearchResultContextMenu.
            MenuEntry entry = item != null ? item.Tag as MenuEntry : null;
            if (entry != null)
            {
                SearchResult_ContextMenu_Clicked?.Invoke(this, new SearchResultContextMenuClickedEventArgs(ctxResult.Tag as SearchResultEntry, entry));
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // The menu and the image list aren't in Controls, so base.Dispose wouldn't
                    // reach them; they are released here.
                    MenuUtil.ClearToolStripItemCollection(ctxResult.Items, ctxResult_Item_Clicked);
                    ctxResult.Dispose();
                    imlIcons.Dispose();
                    _presenter?.UnregisterView();
                }
                base.Dispose(disposing);
            }
            catch { }
        }
    }
}

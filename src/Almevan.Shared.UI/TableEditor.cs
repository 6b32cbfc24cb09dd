/*
 * Runs a Windows Forms table-library window as a passive view. It shows a tree of tables on the
 * left, a detail tab on the right, and OK/Cancel buttons, and forwards the user's commands as
 * events to the presenter given to the constructor. The presenter is registered on Load and
 * unregistered on Dispose. In between it drives the view back through the ITableEditorView
 * members, which toggle menu items, swap the tree's four root nodes and place controls in the
 * Configuration tab. Tree selection reaches the presenter through Table_NodeMouseClicked, raised
 * at once for mouse selections and after a 150 ms timer otherwise.
 */
namespace Almevan.Shared.UI {
   using System;
   using System.Windows.Forms;
   using System.Drawing;
   using System.Resources;

   using Almevan.Shared.Util;
   using Almevan.Shared.Table;
   using Almevan.Shared.UI.Presentation;
   using Almevan.Shared.UI.Resources;
   using Almevan.Shared.UI.Util;


   /// <summary>
   /// The form keeps no table logic of its own: handlers either raise one of the events below or
   /// adjust controls on the presenter's request.
   /// </summary>
   public class TableEditor : BaseForm, ITableEditorView
   {
      /// <summary>
      /// Raised from selection handling, always with null event args, so subscribers must read
      /// SelectedTableNode rather than the args.
      /// </summary>
      public event EventHandler<TreeNodeMouseClickEventArgs> Table_NodeMouseClicked;
      public event EventHandler<DragEventArgs> Drag_Drop;
      public event EventHandler<EventArgs> Table_AddTableHL7_Clicked;
      public event EventHandler<EventArgs> Table_AddTableUser_Clicked;
      public event EventHandler<EventArgs> Table_AddTableLocal_Clicked;
      public event EventHandler<EventArgs> Table_AddTablePreLoaded_Clicked;
      public event EventHandler<EventArgs> Table_Copy_Clicked;
      public event EventHandler<EventArgs> Table_Paste_Clicked;
      public event EventHandler<EventArgs> Table_Rename_Clicked;
      public event EventHandler<EventArgs> Table_Delete_Clicked;
      public event EventHandler<EventArgs> HideEmptyTable_Changed;
      public event EventHandler<EventArgs> ReloadValuesFromSource;
      public event EventHandler<NodeLabelEditEventArgs> Table_AfterLabelEdit;
      public event EventHandler<EventArgs> Ok_Clicked;
      public event EventHandler<EventArgs> Cancel_Clicked;
      public event EventHandler<EventArgs> Form_Closed;
      public event EventHandler<EventArgs> SearchTables_Closed;
      public event EventHandler<SearchStringEventArgs> SearchTables_Clicked;

      private TableEditorPresenter _presenter;
      private TableEditorModel _tableEditorData;
      /// <summary>
      /// Set through TableTree or built lazily there; the drag handlers read this field directly
      /// rather than the property.
      /// </summary>
      private TableTreeModel _tableTree;
      /// <summary>
      /// Delays the selection event for selections not started by a mouse press, so moving through
      /// the tree with the arrow keys raises one event once the selection settles.
      /// </summary>
      private Timer _timer;
      /// <summary>
      /// Set by every mouse press on the tree and cleared by the next AfterSelect that consumes it,
      /// so that selection is reported without the timer delay.
      /// </summary>
      private Boolean _bypassTimer;
      /// <summary>
      /// The rename and delete setters are write-only, so these keep the last value of each to
      /// decide whether the separator above them is needed.
      /// </summary>
      private Boolean _renameEnabled;
      private Boolean _deleteEnabled;

      private System.ComponentModel.IContainer components;
      private Button btnOk;
      private Button btnCancel;
      private ContextMenuStrip ctxTableContext;
      private ToolStripMenuItem ctxTableAddTable;
      private ToolStripMenuItem ctxTableAddTableHL7;
      private ToolStripMenuItem ctxTableAddTableUser;
      private ToolStripMenuItem ctxTableDelete;
      private ToolStripSeparator sprTableContext1;
      private ToolStripMenuItem ctxTableRename;
      private TabControl tabDetail;
      private TabPage tabDetailConfiguration;
      private TabControl tabTable;
      private TabPage tabLibraryDataType;
      private CtxTreeView trvTable;
      private SplitContainer sptMain;
      private ToolStripMenuItem ctxTableAddTableLocal;
      private ToolStripMenuItem ctxTableAddTablePreLoaded;
      private Panel panelSearchTables;
      private SearchBox cxTextBoxSearchTables;
      private Panel panelSearchTablesResults;
      private ToolStripMenuItem ctxTableCopy;
      private ToolStripMenuItem ctxTablePaste;
      private ToolStripSeparator sprTableContext2;
      private ToolStripMenuItem ctxTableHideEmptyTable;
      private ToolStripMenuItem ctxTableReloadValuesFromSource;
      
      
      public TableEditor(TableEditorPresenter presenter) {
         _presenter = presenter;
         InitializeComponent();

         // AddControlInTab and HideDetailControl both read Controls[0] of this tab page as a
         // FillerLayoutPanel, so this panel must stay the first control on the page.
         this.tabDetailConfiguration.Controls.Add(new FillerLayoutPanel());

         _timer = new Timer();
         _timer.Interval = 150;
         _timer.Tick += new EventHandler(timer_Tick);

         this.Load += new EventHandler(View_Load);
         this.FormClosed += new FormClosedEventHandler(View_FormClosed);
      }

      private void View_Load(object sender, EventArgs e) {
         this.sptMain.Panel2MinSize = 576;
         this.ctxTableContext.RenderMode = ToolStripRenderMode.Professional;
         this.ctxTableContext.Renderer = MenuRenderer.Instance;

         // Registration waits for Load so the presenter can populate the tree and menus once the
         // controls exist.
         _presenter.RegisterView(this, Resource.ResourceManager);
      }

      private void View_FormClosed(object sender, FormClosedEventArgs e) {
         this.OnForm_Closed(sender, e);
      }

      private void trvTable_SizeChanged(object sender, EventArgs e) {
         TreeViewUtil.UpdateTreeView(this.trvTable);
      }

      /// <summary>
      /// A mouse press sets _bypassTimer first, so a click (including a right-click that moves the
      /// selection) raises the event immediately. Any other selection restarts the timer, and only
      /// the last of several quick changes raises it when the timer ticks.
      /// </summary>
      private void trvTable_AfterSelect(object sender, TreeViewEventArgs e) {
         try {
            if (e != null && e.Node != null) {
               SelectedTableNode = e.Node;
            }
            if (_bypassTimer) {
               _bypassTimer = false;
               this.OnTable_NodeMouseClicked(sender, null);
            }
            else {
               _timer.Stop();
               _timer.Start();
            }
         }
         catch (Exception error) {
            ErrorUtil.LogError(error);
         }
      }

      /// <summary>
      /// The flag is set even when the press does not change the selection; it then stays set until
      /// the next AfterSelect.
      /// </summary>
      private void trvTable_MouseDown(object sender, MouseEventArgs e) {
         _bypassTimer = true;
         if (e != null && e.Button == MouseButtons.Right) {
            TreeNode node = trvTable.GetNodeAt(e.Location);
            // Right-clicking moves the selection to the node under the cursor, so the context menu
            // acts on that node; the resulting AfterSelect fires without delay because the flag is
            // already set.
            if (node != null && node != this.SelectedTableNode) {
               this.SelectedTableNode = node;
            }
         }
      }

      /// <summary>
      /// The edit is cancelled after subscribers run, so the tree never commits the typed text
      /// itself; a subscriber that accepts the rename must set the node's text from e.Label.
      /// </summary>
      private void trvTable_AfterLabelEdit(object sender, NodeLabelEditEventArgs e) {
         this.OnTable_AfterLabelEdit(sender, e);
         e.CancelEdit = true;
      }

      private void trvTable_ItemDrag(object sender, ItemDragEventArgs e) {
         try {
            TreeNode node = e.Item as TreeNode;
            // Only nodes the tree model recognises as tables, dragged with the left button, start
            // a move drag; root nodes and other buttons do nothing.
            if (node != null && TableTreeModel.IsTableNode(node) && e.Button == MouseButtons.Left) {
               this.trvTable.DoDragDrop(node, DragDropEffects.Move);
            }
         }
         catch (Exception error) {
            ErrorUtil.LogError(error);
         }
      }

      /// <summary>
      /// DragOver has already selected the type node under the cursor. The drop is forwarded only
      /// when the dragged node's type node differs from that selection, so dropping a table onto
      /// its own type group raises nothing.
      /// </summary>
      private void trvTable_DragDrop(object sender, DragEventArgs e) {
         TreeNode node = (TreeNode)e.Data.GetData(typeof(TreeNode));
         TreeNode parentNode = _tableTree.GetTableTypeNode(node);
         if (parentNode != null && parentNode != this.SelectedTableNode) {
            this.OnDrag_Drop(sender, e);
         }
      }

      /// <summary>
      /// Effect starts as None and becomes Move only when the source and the destination both map
      /// to type nodes of this tree and those differ. Selecting the destination gives visual
      /// feedback and leaves it as SelectedTableNode for the drop handler.
      /// </summary>
      private void trvTable_DragOver(object sender, DragEventArgs e) {
         try {
            CtxTreeView treeView = sender as CtxTreeView;
            e.Effect = DragDropEffects.None;

            TreeNode sourceNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
            sourceNode = _tableTree.GetTableTypeNode(sourceNode);

            if (sourceNode != null && sourceNode.TreeView == treeView) {
               Point mousePosition = new Point(e.X, e.Y);
               mousePosition = treeView.PointToClient(mousePosition);
               TreeNode destinationNode = treeView.GetNodeAt(mousePosition);
               destinationNode = _tableTree.GetTableTypeNode(destinationNode);

               if (destinationNode != null && destinationNode != sourceNode) {
                  e.Effect = DragDropEffects.Move;
                  this.SelectedTableNode = destinationNode;
               }
            }
         }
         catch (Exception error) {
            ErrorUtil.LogError(error);
         }
      }

      private void ctxTableAddTableHL7_Click(object sender, EventArgs e) {
         this.OnTable_AddTableHL7_Clicked(sender, e);
      }

      private void ctxTableAddTableUser_Click(object sender, EventArgs e) {
         this.OnTable_AddTableUser_Clicked(sender, e);
      }

      private void ctxTableAddTableLocal_Click(object sender, EventArgs e) {
         this.OnTable_AddTableLocal_Clicked(sender, e);
      }

      private void ctxTableAddTablePreLoaded_Click(object sender, EventArgs e) {
         this.OnTable_AddTablePreLoaded_Clicked(sender, e);
      }

      private void ctxTableCopy_Click(object sender, EventArgs e) {
         this.OnTable_Copy_Clicked(sender, e);
      }

      private void ctxTablePaste_Click(object sender, EventArgs e) {
         this.OnTable_Paste_Clicked(sender, e);
      }

      private void ctxTableRename_Click(object sender, EventArgs e) {
         this.OnTable_Rename_Clicked(sender, e);
      }

      private void ctxTableDelete_Click(object sender, EventArgs e) {
         this.OnTable_Delete_Clicked(sender, e);
      }

      private void ctxTableHideEmptyTable_Click(object sender, EventArgs e) {
         this.OnHideEmptyTable_Changed(sender, e);
      }

      /// <summary>
      /// Unlike the other menu items, this one raises its event directly rather than through a
      /// protected On method.
      /// </summary>
      private void ctxTableReloadValuesFromSource_Click(object sender, EventArgs e) {
         this.ReloadValuesFromSource?.Invoke(sender, e);
      }
        
      private void btnOk_Click(object sender, EventArgs e) {
         this.OnOk_Clicked(sender, e);
      }

      private void btnCancel_Click(object sender, EventArgs e) {
         this.OnCancel_Clicked(sender, e);
      }

      private void cxTextBoxSearchTables_Search_Clicked( object sender, SearchStringEventArgs e ) {
         OnSearchTables_Clicked( e );
      }

      private void cxTextBoxSearchTables_Clear_Clicked( object sender, EventArgs e ) {
         OnSearchTables_Cleared( );
      }

      /// <summary>
      /// Stopping first makes each timer start produce one event; the sender passed on is the
      /// timer, not the tree.
      /// </summary>
      private void timer_Tick(object sender, EventArgs e) {
         _timer.Stop();
         this.OnTable_NodeMouseClicked(sender, null);
      }

      #region ITableEditorView Members

      public Boolean AddEnabled {
         set { this.ctxTableAddTable.Enabled = value; }
      }

      public Boolean AddHL7TableEnabled {
         set { this.ctxTableAddTableHL7.Enabled = value; }
      }

      public Boolean AddUserTableEnabled {
         set { this.ctxTableAddTableUser.Enabled = value; }
      }

      public Boolean AddLocalTableEnabled {
         set { this.ctxTableAddTableLocal.Enabled = value; }
      }

      public Boolean AddPreLoadedTableEnabled {
         set { this.ctxTableAddTablePreLoaded.Enabled = value; }
      }

      public Boolean CopyEnabled {
         set { this.ctxTableCopy.Enabled= value; }
      }

      public Boolean PasteEnabled {
         set { this.ctxTablePaste.Enabled = value; }
      }

      /// <summary>
      /// Hides the menu item and also turns off in-place label editing, so F2 and slow clicks
      /// cannot start a rename either.
      /// </summary>
      public Boolean RenameEnabled {
         set {
            this.ctxTableRename.Visible = value;
            this.trvTable.LabelEdit = value;

            _renameEnabled = value;
            // The separator shows while either of its items shows: for example, rename false and
            // delete true keep it visible, and both false hide it.
            this.sprTableContext2.Visible = _renameEnabled || _deleteEnabled;
         }
      }

      public Boolean DeleteEnabled {
         set {
            this.ctxTableDelete.Visible = value;

            _deleteEnabled = value;
            this.sprTableContext2.Visible = _renameEnabled || _deleteEnabled;
         }
      }

      public Boolean HideEmptyTable {
         get { return this.ctxTableHideEmptyTable.Checked; }
         set { this.ctxTableHideEmptyTable.Checked = value; }
      }

      public TableEditorModel TableEditorData {
         get { return _tableEditorData; }
         set { _tableEditorData = value; }
      }

      public TabDetail SelectedTabDetail {
         get {
            return TabDetail.Configuration;
         }
         set {
            // The enum value is used directly as the tab index, so its ordinal must match the tab
            // order in tabDetail.
            this.tabDetail.SelectedIndex = (Int32)value;
         }
      }

      /// <summary>
      /// The lazy getter reads the four root properties in argument order (HL7, User, Local,
      /// PreLoaded), which creates any missing roots in that order on an empty tree.
      /// </summary>
      public TableTreeModel TableTree {
         get {
            if (_tableTree == null) {
               _tableTree = new TableTreeModel(this.HL7TableMainNode, this.UserTableMainNode, this.LocalTableMainNode, this.PreLoadedTableMainNode);
            }
            return _tableTree;
         }
         // Assigning null only clears the field, and the next get rebuilds a model around the
         // current root nodes; a non-null model has its roots placed at indices 0 to 3.
         set {
            _tableTree = value;
            if (value != null) {
               this.HL7TableMainNode = value.HL7TableMainNode;
               this.UserTableMainNode = value.UserTableMainNode;
               this.LocalTableMainNode = value.LocalTableMainNode;
               this.PreLoadedTableMainNode = value.PreLoadedTableMainNode;
            }
         }
      }

      public TreeNode SelectedTableNode {
         get { return this.trvTable.SelectedNode; }
         set { this.trvTable.SelectedNode = value; }
      }

      public Boolean ShowSearchTablesResults {
         set { this.panelSearchTablesResults.Visible = value; }
      }

      /// <summary>
      /// Returns a shared instance rather than one per form.
      /// </summary>
      public ISearchResultIconProvider IconProviderInstance {
         get { return SearchTableResultIconProvider.Instance; }
      }


      public void CloseTableEditor() {
         this.Close();
      }

      public void HideConfigurationTabDetail() {
         this.HideTabDetail(TabDetail.Configuration);
      }

      public void ShowConfigurationTabDetail() {
         NavigationManager.Instance.ShowConfigurationTab( this );
      }

      public void HideTableDetailControl() {
         this.HideDetailControl(typeof(TableDetailControl), TabDetail.Configuration);
      }

      public void HideTableEntryControl() {
         this.HideDetailControl(typeof(TableEntryControl), TabDetail.Configuration);
      }

      public void HideTableImportControl() {
         this.HideDetailControl(typeof(TableImport), TabDetail.Configuration);
      }

      public TableDetailControlPresenter ShowTableDetailControl(Int32 position) {
         return NavigationManager.Instance.ShowTableDetailControl( this, position );
      }

      public TableEntryControlPresenter ShowTableEntryControl( Int32 position ) {
         return NavigationManager.Instance.ShowTableEntryControl( this, position );
      }

      public SearchResultsControlPresenter ShowSearchTables( ) {
         return NavigationManager.Instance.ShowSearchTables( this );
      }

      /// <summary>
      /// Setting SelectedNode raises AfterSelect, which starts the timer when the bypass flag is
      /// clear. Stopping the timer here cancels that pending selection event, so the presenter can
      /// move the selection without being notified.
      /// </summary>
      public void SelectNodeWithoutEvent(TreeNode node) {
         this.SelectedTableNode = node;
         _timer.Stop();
      }

      /// <summary>
      /// The results panel is hidden before the control is docked in, and stays hidden until the
      /// presenter sets ShowSearchTablesResults.
      /// </summary>
      public void SearchTablesControl( Control control ) {
         this.ShowSearchTablesResults = false;

         control.Dock = DockStyle.Fill;
         this.panelSearchTablesResults.Controls.Add( control );
      }

      public void ResetSearchTablesState( ) {
         this.cxTextBoxSearchTables.Clear( );
      }

      public CustomTemplateEditorPresenter ShowCustomTemplateEditor(CustomTemplateModel data) {
         return NavigationManager.Instance.ShowCustomTemplateEditor(this.TopForm, data);
      }

      #endregion

      #region ITableEditorView Helper

      /// <summary>
      /// Each root getter appends its node to the end of the tree's root collection and then reads
      /// a fixed index, so roots land at the right index only when created in the order HL7, User,
      /// Local, PreLoaded. The setter replaces the root at index 0 only when that index exists and
      /// holds a different node; on an empty tree it does nothing.
      /// </summary>
      private TreeNode HL7TableMainNode {
         get {
            if (this.trvTable.Nodes.Count < 1) {
               TreeNode HL7TableMainNode = new TreeNode(Almevan.Shared.Table.TableTypeUtil.GetDisplayName(TableType.HL7));
               HL7TableMainNode.ToolTipText = Almevan.Shared.Table.TableTypeUtil.GetToolTip(TableType.HL7);
               this.trvTable.Nodes.Add(HL7TableMainNode);
            }
            return this.trvTable.Nodes[0];
         }
         set {
            if (this.trvTable.Nodes.Count > 0 && this.trvTable.Nodes[0] != value) {
               this.trvTable.Nodes.RemoveAt(0);
               this.trvTable.Nodes.Insert(0, value);
            }
         }
      }

      private TreeNode UserTableMainNode {
         get {
            // Reading HL7TableMainNode first ensures index 0 exists before a second root is
            // appended.
            if (this.HL7TableMainNode != null && this.trvTable.Nodes.Count < 2) {
               TreeNode UserTableMainNode = new TreeNode(Almevan.Shared.Table.TableTypeUtil.GetDisplayName(TableType.User));
               UserTableMainNode.ToolTipText = Almevan.Shared.Table.TableTypeUtil.GetToolTip(TableType.User);
               this.trvTable.Nodes.Add(UserTableMainNode);
            }
            return this.trvTable.Nodes[1];
         }
         set {
            if (this.trvTable.Nodes.Count > 1 && this.trvTable.Nodes[1] != value) {
               this.trvTable.Nodes.RemoveAt(1);
               this.trvTable.Nodes.Insert(1, value);
            }
         }
      }

      private TreeNode LocalTableMainNode {
         get {
            if (this.HL7TableMainNode != null && this.trvTable.Nodes.Count < 3) {
               TreeNode LocalTableMainNode = new TreeNode(Almevan.Shared.Table.TableTypeUtil.GetDisplayName(TableType.Local));
               LocalTableMainNode.ToolTipText = Almevan.Shared.Table.TableTypeUtil.GetToolTip(TableType.Local);
               this.trvTable.Nodes.Add(LocalTableMainNode);
            }
            return this.trvTable.Nodes[2];
         }
         set {
            if (this.trvTable.Nodes.Count > 2 && this.trvTable.Nodes[2] != value) {
               this.trvTable.Nodes.RemoveAt(2);
               this.trvTable.Nodes.Insert(2, value);
            }
         }
      }

      private TreeNode PreLoadedTableMainNode {
         get {
            // Reading LocalTableMainNode first makes sure the earlier roots exist before the
            // fourth is appended.
            if (this.LocalTableMainNode != null && this.trvTable.Nodes.Count < 4) {
               TreeNode PreLoadedTableMainNode = new TreeNode(Almevan.Shared.Table.TableTypeUtil.GetDisplayName(TableType.PreLoaded));
               PreLoadedTableMainNode.ToolTipText = Almevan.Shared.Table.TableTypeUtil.GetToolTip(TableType.PreLoaded);
               this.trvTable.Nodes.Add(PreLoadedTableMainNode);
            }
            return this.trvTable.Nodes[3];
         }
         set {
            if (this.trvTable.Nodes.Count > 3 && this.trvTable.Nodes[3] != value) {
               this.trvTable.Nodes.RemoveAt(3);
               this.trvTable.Nodes.Insert(3, value);
            }
         }
      }

      /// <summary>
      /// Removing the page from the controls collection hides the tab; ShowTabDetail puts it back.
      /// </summary>
      private void HideTabDetail(TabDetail tab) {
         TabPage tabPage = null;
         if (tab == TabDetail.Configuration) {
            tabPage = tabDetailConfiguration;
         }
         if (tabDetail.TabPages.Contains(tabPage)) {
            this.tabDetail.Controls.Remove(tabPage);
         }
      }
      private void HideDetailControl(Type controlType, TabDetail tab) {
         TabPage tabPage = null;
         if (tab == TabDetail.Configuration) {
            tabPage = tabDetailConfiguration;
         }

         // Removes a control of the given type from the filler panel that the constructor placed
         // first on the Configuration page.
         TabUtil.RemoveChildControl(tabPage.Controls[0] as FillerLayoutPanel, controlType);
      }

      #region IBaseView Members

      /// <summary>
      /// Explicit implementation so that calls through the base view interface open the form
      /// modelessly via Form.Show.
      /// </summary>
      void IBaseView.Show() {
         base.Show();
      }

      #endregion

      public void AddControlInTab(Control control, TabDetail tab, Int32 position, Boolean fillHeight) {
         TabPage tabPage;

         if (tab == TabDetail.Configuration) {
            tabPage = tabDetailConfiguration;

            // fillHeight picks AddFillerControl over a plain Controls.Add; either way the control
            // is then moved to the requested child index.
            FillerLayoutPanel panel = tabDetailConfiguration.Controls[0] as FillerLayoutPanel;
            if (fillHeight) {
               panel.AddFillerControl(control);
            }
            else {
               panel.Controls.Add(control);
            }
            if (panel.Controls.GetChildIndex(control) != position) {
               panel.Controls.SetChildIndex(control, position);
            }
            control.Anchor = AnchorStyles.Left | AnchorStyles.Top;
         }
         else {
            // For any other tab the control goes onto a new TabPage sized against that page's
            // width minus 8.
            tabPage = new TabPage();
            control.Width = tabPage.Width - 8;
            control.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            TabUtil.AddChildControl(tabPage, control, position, fillHeight);
         }
      }
      public void ShowTabDetail(TabDetail tab) {
         TabPage tabPage = new TabPage();
         if (tab == TabDetail.Configuration) {
            tabPage = tabDetailConfiguration;
         }
         if (!tabDetail.TabPages.Contains(tabPage)) {
            // The enum value is the desired index, clamped to the current page count so Insert
            // stays in range: for example, a value of 3 with one page present inserts at index 1.
            tab = tabDetail.TabPages.Count <= (Int32)tab ? (TabDetail)tabDetail.TabPages.Count : tab;
            tabDetail.TabPages.Insert((Int32)tab, tabPage);
         }
      }

      #endregion

      #region Event Handling

      /// <summary>
      /// The protected raisers below each check for subscribers first, so raising an event with no
      /// handlers attached does nothing.
      /// </summary>
      protected void OnTable_NodeMouseClicked(Object sender, TreeNodeMouseClickEventArgs e) {
         if (Table_NodeMouseClicked != null) {
            Table_NodeMouseClicked(sender, e);
         }
      }

      protected void OnDrag_Drop(Object sender, DragEventArgs e) {
         if (Drag_Drop != null) {
            Drag_Drop(sender, e);
         }
      }

      protected void OnTable_AddTableHL7_Clicked(object sender, EventArgs e) {
         if (Table_AddTableHL7_Clicked != null) {
            Table_AddTableHL7_Clicked(sender, e);
         }
      }

      protected void OnTable_AddTableUser_Clicked(object sender, EventArgs e) {
         if (Table_AddTableUser_Clicked != null) {
            Table_AddTableUser_Clicked(sender, e);
         }
      }

      protected void OnTable_AddTableLocal_Clicked(object sender, EventArgs e) {
         if (Table_AddTableLocal_Clicked != null) {
            Table_AddTableLocal_Clicked(sender, e);
         }
      }

      protected void OnTable_AddTablePreLoaded_Clicked(object sender, EventArgs e) {
         if (Table_AddTablePreLoaded_Clicked != null) {
            Table_AddTablePreLoaded_Clicked(sender, e);
         }
      }


      protected void OnTable_Copy_Clicked(object sender, EventArgs e) {
         if (Table_Copy_Clicked != null) {
            Table_Copy_Clicked(sender, e);
         }
      }

      protected void OnTable_Paste_Clicked(object sender, EventArgs e) {
         if (Table_Paste_Clicked != null) {
            Table_Paste_Clicked(sender, e);
         }
      }

      protected void OnTable_Rename_Clicked(object sender, EventArgs e) {
         if (Table_Rename_Clicked != null) {
            Table_Rename_Clicked(sender, e);
         }
      }

      protected void OnTable_Delete_Clicked(object sender, EventArgs e) {
         if (Table_Delete_Clicked != null) {
            Table_Delete_Clicked(sender, e);
         }
      }

      protected void OnHideEmptyTable_Changed(object sender, EventArgs e) {
         if (HideEmptyTable_Changed != null) {
            HideEmptyTable_Changed(sender, e);
         }
      }

      protected void OnTable_AfterLabelEdit(Object sender, NodeLabelEditEventArgs e) {
         if (Table_AfterLabelEdit != null) {
            Table_AfterLabelEdit(sender, e);
         }
      }

      protected void OnOk_Clicked(Object sender, EventArgs e) {
         if (Ok_Clicked != null) {
            Ok_Clicked(sender, e);
         }
      }

      protected void OnCancel_Clicked(Object sender, EventArgs e) {
         if (Cancel_Clicked != null) {
            Cancel_Clicked(sender, e);
         }
      }

      protected void OnForm_Closed(Object sender, EventArgs e) {
         if (Form_Closed != null) {
            Form_Closed(sender, e);
         }
      }

      /// <summary>
      /// Raised with this form as sender and fresh empty args, not the search box's own sender and
      /// args.
      /// </summary>
      protected void OnSearchTables_Cleared( ) {
         if (SearchTables_Closed != null) {
            this.SearchTables_Closed( this, new EventArgs( ) );
         }
      }

      /// <summary>
      /// Passes the search box's arguments through but substitutes this form as sender.
      /// </summary>
      protected void OnSearchTables_Clicked( SearchStringEventArgs e ) {
         if (SearchTables_Clicked != null) {
            this.SearchTables_Clicked( this, e );
         }
      }
      #endregion

      #region Windows Form Designer generated code

      /// <summary>
      /// Detaches every handler wired in the constructor and InitializeComponent and unregisters
      /// from the presenter. The inner try swallows failures there so components are still
      /// disposed. The outer try also swallows failures from base disposal.
      /// </summary>
      protected override void Dispose(bool disposing) {
         try {
            if (disposing) {
               try {
                  this.Load -= new EventHandler(View_Load);
                  this.FormClosed -= new FormClosedEventHandler(View_FormClosed);
                  this.btnOk.Click -= new EventHandler(btnOk_Click);
                  this.btnCancel.Click -= new EventHandler(btnCancel_Click);
                  this.ctxTableAddTableHL7.Click -= new EventHandler(ctxTableAddTableHL7_Click);
                  this.ctxTableAddTableUser.Click -= new EventHandler(ctxTableAddTableUser_Click);
                  this.ctxTableAddTableLocal.Click -= new EventHandler(ctxTableAddTableLocal_Click);
                  this.ctxTableAddTablePreLoaded.Click -= new EventHandler(ctxTableAddTablePreLoaded_Click);
                  this.ctxTableCopy.Click -= new EventHandler(ctxTableCopy_Click);
                  this.ctxTablePaste.Click -= new EventHandler(ctxTablePaste_Click);
                  this.ctxTableRename.Click -= new EventHandler(ctxTableRename_Click);
                  this.ctxTableDelete.Click -= new EventHandler(ctxTableDelete_Click);
                  this.ctxTableHideEmptyTable.Click -= new EventHandler(ctxTableHideEmptyTable_Click);
                  this.ctxTableReloadValuesFromSource.Click -= new EventHandler(ctxTableReloadValuesFromSource_Click);
                  this.trvTable.SizeChanged -= new EventHandler(trvTable_SizeChanged);
                  this.trvTable.AfterLabelEdit -= new NodeLabelEditEventHandler(trvTable_AfterLabelEdit);
                  this.trvTable.DragDrop -= new DragEventHandler(trvTable_DragDrop);
                  this.trvTable.AfterSelect -= new TreeViewEventHandler(trvTable_AfterSelect);
                  this.trvTable.MouseDown -= new MouseEventHandler(trvTable_MouseDown);
                  this.trvTable.ItemDrag -= new ItemDragEventHandler(trvTable_ItemDrag);
                  this.trvTable.DragOver -= new DragEventHandler(trvTable_DragOver);
                  this.cxTextBoxSearchTables.Search_Clicked -= new EventHandler<SearchStringEventArgs>(cxTextBoxSearchTables_Search_Clicked);
                  this.cxTextBoxSearchTables.Clear_Clicked -= new EventHandler<EventArgs>(cxTextBoxSearchTables_Clear_Clicked);
                  if (_presenter != null) {
                     _presenter.UnregisterView();
                  }
               }
               catch {
               }
               if (components != null) {
                  components.Dispose();
               }
            }
            base.Dispose(disposing);
         }
         catch {
         }
      }

      /// <summary>
      /// Builds the split layout: the table tab with a top-docked search box over a tree and a
      /// results panel that both fill the rest, and the detail tab on the right, fixed in size when
      /// the form resizes. It also builds the tree's context menu and the OK and Cancel buttons,
      /// and wires the control events to the handlers above. The results panel is added before the
      /// tree, so it sits in front whenever it is visible.
      /// </summary>
      private void InitializeComponent() {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableEditor));
         this.btnOk = new Button();
         this.btnCancel = new Button();
         this.ctxTableContext = new ContextMenuStrip(this.components);
         this.ctxTableAddTable = new ToolStripMenuItem();
         this.ctxTableAddTableHL7 = new ToolStripMenuItem();
         this.ctxTableAddTableUser = new ToolStripMenuItem();
         this.ctxTableAddTableLocal = new ToolStripMenuItem();
         this.ctxTableAddTablePreLoaded = new ToolStripMenuItem();
         this.sprTableContext1 = new ToolStripSeparator();
         this.ctxTableCopy = new ToolStripMenuItem();
         this.ctxTablePaste = new ToolStripMenuItem();
         this.sprTableContext2 = new ToolStripSeparator();
         this.ctxTableRename = new ToolStripMenuItem();
         this.ctxTableDelete = new ToolStripMenuItem();
         this.ctxTableHideEmptyTable = new ToolStripMenuItem();
         this.ctxTableReloadValuesFromSource = new ToolStripMenuItem();
         this.tabDetail = new TabControl();
         this.tabDetailConfiguration = new TabPage();
         this.tabTable = new TabControl();
         this.tabLibraryDataType = new TabPage();
         this.panelSearchTablesResults = new Panel();
         this.trvTable = new CtxTreeView();
         this.panelSearchTables = new Panel();
         this.cxTextBoxSearchTables = new SearchBox();
         this.sptMain = new SplitContainer();
         this.ctxTableContext.SuspendLayout();
         this.tabDetail.SuspendLayout();
         this.tabTable.SuspendLayout();
         this.tabLibraryDataType.SuspendLayout();
         this.panelSearchTables.SuspendLayout();
         this.sptMain.Panel1.SuspendLayout();
         this.sptMain.Panel2.SuspendLayout();
         this.sptMain.SuspendLayout();
         this.SuspendLayout();
         // 
         // btnOk
         // 
         this.btnOk.AccessibleName = "btnOk";
         this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
         this.btnOk.BackColor = Color.FromArgb(109, 105, 98);
         this.btnOk.BackgroundImageLayout = ImageLayout.Stretch;
         this.btnOk.ButtonStyle = ButtonStyle.Highlight;
         this.btnOk.FlatAppearance.BorderColor = Color.Black;
         this.btnOk.FlatAppearance.BorderSize = 0;
         this.btnOk.FlatAppearance.MouseOverBackColor = Color.FromArgb(144, 179, 0);
         this.btnOk.FlatStyle = FlatStyle.Flat;
         this.btnOk.Font = new Font("Arial", 8.25F);
         this.btnOk.ForeColor = Color.White;
         this.btnOk.Location = new Point(925, 700);
         this.btnOk.Margin = new Padding(3, 8, 0, 8);
         this.btnOk.Name = "btnOk";
         this.btnOk.Size = new Size(74, 24);
         this.btnOk.TabIndex = 6;
         this.btnOk.Text = "OK";
         this.btnOk.UseVisualStyleBackColor = true;
         this.btnOk.Click += new EventHandler(this.btnOk_Click);
         // 
         // btnCancel
         // 
         this.btnCancel.AccessibleName = "btnCancel";
         this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
         this.btnCancel.BackColor = Color.FromArgb(109, 105, 98);
         this.btnCancel.BackgroundImageLayout = ImageLayout.Stretch;
         this.btnCancel.DialogResult = DialogResult.Cancel;
         this.btnCancel.FlatAppearance.BorderColor = Color.Black;
         this.btnCancel.FlatAppearance.BorderSize = 0;
         this.btnCancel.FlatAppearance.MouseOverBackColor = Color.FromArgb(144, 179, 0);
         this.btnCancel.FlatStyle = FlatStyle.Flat;
         this.btnCancel.Font = new Font("Arial", 8.25F);
         this.btnCancel.ForeColor = Color.White;
         this.btnCancel.Location = new Point(845, 700);
         this.btnCancel.Margin = new Padding(3, 8, 3, 8);
         this.btnCancel.Name = "btnCancel";
         this.btnCancel.Size = new Size(74, 24);
         this.btnCancel.TabIndex = 5;
         this.btnCancel.Text = "Cancel";
         this.btnCancel.UseVisualStyleBackColor = true;
         this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
         // 
         // ctxTableContext
         // 
         this.ctxTableContext.AccessibleName = "ctxTableContext";
         this.ctxTableContext.Items.AddRange(new ToolStripItem[] {
            this.ctxTableAddTable,
            this.sprTableContext1,
            this.ctxTableCopy,
            this.ctxTablePaste,
            this.sprTableContext2,
            this.ctxTableRename,
            this.ctxTableDelete,
            this.ctxTableHideEmptyTable,
            this.ctxTableReloadValuesFromSource});
         this.ctxTableContext.Name = "ctxTableContext";
         this.ctxTableContext.Size = new Size(214, 170);
         // 
         // ctxTableAddTable
         // 
         this.ctxTableAddTable.AccessibleName = "ctxTableAddTable";
         this.ctxTableAddTable.DropDownItems.AddRange(new ToolStripItem[] {
            this.ctxTableAddTableHL7,
            this.ctxTableAddTableUser,
            this.ctxTableAddTableLocal,
            this.ctxTableAddTablePreLoaded});
         this.ctxTableAddTable.Name = "ctxTableAddTable";
         this.ctxTableAddTable.Size = new Size(213, 22);
         this.ctxTableAddTable.Text = "Add New Table";
         // 
         // ctxTableAddTableHL7
         // 
         this.ctxTableAddTableHL7.AccessibleName = "ctxTableAddTableHL7";
         this.ctxTableAddTableHL7.Name = "ctxTableAddTableHL7";
         this.ctxTableAddTableHL7.Size = new Size(181, 22);
         this.ctxTableAddTableHL7.Text = "HL7 Standard Tables";
         this.ctxTableAddTableHL7.Click += new EventHandler(this.ctxTableAddTableHL7_Click);
         // 
         // ctxTableAddTableUser
         // 
         this.ctxTableAddTableUser.AccessibleName = "ctxTableAddTableUser";
         this.ctxTableAddTableUser.Name = "ctxTableAddTableUser";
         this.ctxTableAddTableUser.Size = new Size(181, 22);
         this.ctxTableAddTableUser.Text = "User Defined Tables";
         this.ctxTableAddTableUser.Click += new EventHandler(this.ctxTableAddTableUser_Click);
         // 
         // ctxTableAddTableLocal
         // 
         this.ctxTableAddTableLocal.AccessibleName = "ctxTableAddTableLocal";
         this.ctxTableAddTableLocal.Name = "ctxTableAddTableLocal";
         this.ctxTableAddTableLocal.Size = new Size(181, 22);
         this.ctxTableAddTableLocal.Text = "Local Content";
         this.ctxTableAddTableLocal.Click += new EventHandler(this.ctxTableAddTableLocal_Click);
         // 
         // ctxTableAddTablePreLoaded
         // 
         this.ctxTableAddTablePreLoaded.AccessibleName = "ctxTableAddTablePreLoaded";
         this.ctxTableAddTablePreLoaded.Name = "ctxTableAddTablePreLoaded";
         this.ctxTableAddTablePreLoaded.Size = new Size(181, 22);
         this.ctxTableAddTablePreLoaded.Text = "Pre-Loaded Content";
         this.ctxTableAddTablePreLoaded.Click += new EventHandler(this.ctxTableAddTablePreLoaded_Click);
         // 
         // sprTableContext1
         // 
         this.sprTableContext1.AccessibleName = "sprTableContext1";
         this.sprTableContext1.Name = "sprTableContext1";
         this.sprTableContext1.Size = new Size(210, 6);
         // 
         // ctxTableCopy
         // 
         this.ctxTableCopy.AccessibleName = "ctxTableCopy";
         this.ctxTableCopy.Enabled = false;
         this.ctxTableCopy.Name = "ctxTableCopy";
         this.ctxTableCopy.ShortcutKeys = Keys.Control | Keys.C;
         this.ctxTableCopy.Size = new Size(213, 22);
         this.ctxTableCopy.Text = "Copy";
         this.ctxTableCopy.Click += new EventHandler(this.ctxTableCopy_Click);
         // 
         // ctxTablePaste
         // 
         this.ctxTablePaste.AccessibleName = "ctxTablePaste";
         this.ctxTablePaste.Enabled = false;
         this.ctxTablePaste.Name = "ctxTablePaste";
         this.ctxTablePaste.ShortcutKeys = Keys.Control | Keys.V;
         this.ctxTablePaste.Size = new Size(213, 22);
         this.ctxTablePaste.Text = "Paste";
         this.ctxTablePaste.Click += new EventHandler(this.ctxTablePaste_Click);
         // 
         // sprTableContext2
         // 
         this.sprTableContext2.AccessibleName = "sprTableContext2";
         this.sprTableContext2.Name = "sprTableContext2";
         this.sprTableContext2.Size = new Size(210, 6);
         // 
         // ctxTableRename
         // 
         this.ctxTableRename.AccessibleName = "ctxTableRename";
         this.ctxTableRename.Name = "ctxTableRename";
         this.ctxTableRename.ShortcutKeys = Keys.F2;
         this.ctxTableRename.Size = new Size(213, 22);
         this.ctxTableRename.Text = "Rename";
         this.ctxTableRename.Click += new EventHandler(this.ctxTableRename_Click);
         // 
         // ctxTableDelete
         // 
         this.ctxTableDelete.AccessibleName = "ctxTableDelete";
         this.ctxTableDelete.Name = "ctxTableDelete";
         this.ctxTableDelete.ShortcutKeys = Keys.Delete;
         this.ctxTableDelete.Size = new Size(213, 22);
         this.ctxTableDelete.Text = "Delete";
         this.ctxTableDelete.Click += new EventHandler(this.ctxTableDelete_Click);
         // 
         // ctxTableHideEmptyTable
         // 
         this.ctxTableHideEmptyTable.AccessibleName = "ctxTableHideEmptyTable";
         this.ctxTableHideEmptyTable.CheckOnClick = true;
         this.ctxTableHideEmptyTable.Name = "ctxTableHideEmptyTable";
         this.ctxTableHideEmptyTable.Size = new Size(213, 22);
         this.ctxTableHideEmptyTable.Text = "Hide empty tables";
         this.ctxTableHideEmptyTable.Click += new EventHandler(this.ctxTableHideEmptyTable_Click);
         // 
         // ctxTableReloadValuesFromSource
         // 
         this.ctxTableReloadValuesFromSource.Name = "ctxTableReloadValuesFromSource";
         this.ctxTableReloadValuesFromSource.Size = new Size(213, 22);
         this.ctxTableReloadValuesFromSource.Text = "Reload values from source";
         this.ctxTableReloadValuesFromSource.Click += new EventHandler(this.ctxTableReloadValuesFromSource_Click);
         // 
         // tabDetail
         // 
         this.tabDetail.AccessibleName = "tabDetail";
         this.tabDetail.Controls.Add(this.tabDetailConfiguration);
         this.tabDetail.Dock = DockStyle.Fill;
         this.tabDetail.Location = new Point(0, 0);
         this.tabDetail.Margin = new Padding(0);
         this.tabDetail.MinimumSize = new Size(378, 200);
         this.tabDetail.Name = "tabDetail";
         this.tabDetail.SelectedIndex = 0;
         this.tabDetail.SelectedTab = this.tabDetailConfiguration;
         this.tabDetail.Size = new Size(540, 672);
         this.tabDetail.TabIndex = 2;
         // 
         // tabDetailConfiguration
         // 
         this.tabDetailConfiguration.AccessibleName = "tabDetailConfiguration";
         this.tabDetailConfiguration.BackColor = Color.White;
         this.tabDetailConfiguration.Displayed = true;
         this.tabDetailConfiguration.Dock = DockStyle.Fill;
         this.tabDetailConfiguration.ImageIndex = -1;
         this.tabDetailConfiguration.IsHighlighted = false;
         this.tabDetailConfiguration.Location = new Point(4, 30);
         this.tabDetailConfiguration.Margin = new Padding(0);
         this.tabDetailConfiguration.Name = "tabDetailConfiguration";
         this.tabDetailConfiguration.Padding = new Padding(6, 6, 0, 0);
         this.tabDetailConfiguration.Size = new Size(532, 637);
         this.tabDetailConfiguration.TabIndex = 0;
         this.tabDetailConfiguration.Text = "Configuration";
         // 
         // tabTable
         // 
         this.tabTable.AccessibleName = "tabTable";
         this.tabTable.Controls.Add(this.tabLibraryDataType);
         this.tabTable.Dock = DockStyle.Fill;
         this.tabTable.Location = new Point(0, 0);
         this.tabTable.Margin = new Padding(0);
         this.tabTable.MinimumSize = new Size(100, 200);
         this.tabTable.Name = "tabTable";
         this.tabTable.SelectedIndex = 0;
         this.tabTable.SelectedTab = this.tabLibraryDataType;
         this.tabTable.Size = new Size(464, 672);
         this.tabTable.TabIndex = 1;
         // 
         // tabLibraryDataType
         // 
         this.tabLibraryDataType.AccessibleName = "tabTableDefinition";
         this.tabLibraryDataType.BackColor = Color.White;
         this.tabLibraryDataType.Controls.Add(this.panelSearchTablesResults);
         this.tabLibraryDataType.Controls.Add(this.trvTable);
         this.tabLibraryDataType.Controls.Add(this.panelSearchTables);
         this.tabLibraryDataType.Displayed = true;
         this.tabLibraryDataType.Dock = DockStyle.Fill;
         this.tabLibraryDataType.ImageIndex = -1;
         this.tabLibraryDataType.IsHighlighted = false;
         this.tabLibraryDataType.Location = new Point(4, 30);
         this.tabLibraryDataType.Margin = new Padding(0);
         this.tabLibraryDataType.Name = "tabLibraryDataType";
         this.tabLibraryDataType.Size = new Size(456, 637);
         this.tabLibraryDataType.TabIndex = 1;
         this.tabLibraryDataType.Text = "Tables";
         // 
         // panelSearchTablesResults
         // 
         this.panelSearchTablesResults.Dock = DockStyle.Fill;
         this.panelSearchTablesResults.Location = new Point(0, 40);
         this.panelSearchTablesResults.Name = "panelSearchTablesResults";
         this.panelSearchTablesResults.Size = new Size(456, 597);
         this.panelSearchTablesResults.TabIndex = 4;
         // 
         // trvTable
         // 
         this.trvTable.AccessibleName = "trvTable";
         this.trvTable.AllowDrop = true;
         this.trvTable.BorderStyle = BorderStyle.None;
         this.trvTable.ContextMenuStrip = this.ctxTableContext;
         this.trvTable.Dock = DockStyle.Fill;
         this.trvTable.DrawDefault = true;
         this.trvTable.DrawMode = TreeViewDrawMode.OwnerDrawText;
         this.trvTable.EnabledMultiSelection = false;
         this.trvTable.HideSelection = false;
         this.trvTable.Indent = 15;
         this.trvTable.LabelEdit = true;
         this.trvTable.Location = new Point(0, 40);
         this.trvTable.Margin = new Padding(0);
         this.trvTable.Name = "trvTable";
         this.trvTable.ShowNodeToolTips = true;
         this.trvTable.Size = new Size(456, 597);
         this.trvTable.TabIndex = 1;
         this.trvTable.AfterLabelEdit += new NodeLabelEditEventHandler(this.trvTable_AfterLabelEdit);
         this.trvTable.ItemDrag += new ItemDragEventHandler(this.trvTable_ItemDrag);
         this.trvTable.AfterSelect += new TreeViewEventHandler(this.trvTable_AfterSelect);
         this.trvTable.SizeChanged += new EventHandler(this.trvTable_SizeChanged);
         this.trvTable.DragDrop += new DragEventHandler(this.trvTable_DragDrop);
         this.trvTable.DragOver += new DragEventHandler(this.trvTable_DragOver);
         this.trvTable.MouseDown += new MouseEventHandler(this.trvTable_MouseDown);
         // 
         // panelSearchTables
         // 
         this.panelSearchTables.Controls.Add(this.cxTextBoxSearchTables);
         this.panelSearchTables.Dock = DockStyle.Top;
         this.panelSearchTables.Location = new Point(0, 0);
         this.panelSearchTables.Name = "panelSearchTables";
         this.panelSearchTables.Size = new Size(456, 40);
         this.panelSearchTables.TabIndex = 3;
         // 
         // cxTextBoxSearchTables
         // 
         this.cxTextBoxSearchTables.AccessibleName = "cxTextBoxSearchTables";
         this.cxTextBoxSearchTables.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         this.cxTextBoxSearchTables.AutoCompleteSource = AutoCompleteSource.CustomSource;
         this.cxTextBoxSearchTables.BackColor = Color.White;
         this.cxTextBoxSearchTables.BorderStyle = BorderStyle.FixedSingle;
         this.cxTextBoxSearchTables.ClearButtonEnabled = true;
         this.cxTextBoxSearchTables.Location = new Point(8, 8);
         this.cxTextBoxSearchTables.Margin = new Padding(8);
         this.cxTextBoxSearchTables.Name = "cxTextBoxSearchTables";
         this.cxTextBoxSearchTables.NullText = "Search";
         this.cxTextBoxSearchTables.Padding = new Padding(3);
         this.cxTextBoxSearchTables.SearchButtonEnabled = true;
         this.cxTextBoxSearchTables.Size = new Size(440, 21);
         this.cxTextBoxSearchTables.TabIndex = 0;
         this.cxTextBoxSearchTables.Search_Clicked += new EventHandler<SearchStringEventArgs>(this.cxTextBoxSearchTables_Search_Clicked);
         this.cxTextBoxSearchTables.Clear_Clicked += new EventHandler<EventArgs>(this.cxTextBoxSearchTables_Clear_Clicked);
         // 
         // sptMain
         // 
         this.sptMain.AccessibleName = "sptMain";
         this.sptMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
         this.sptMain.FixedPanel = FixedPanel.Panel2;
         this.sptMain.Location = new Point(0, 20);
         this.sptMain.Margin = new Padding(0);
         this.sptMain.Name = "sptMain";
         this.sptMain.Panel1.Controls.Add(this.tabTable);
         this.sptMain.Panel1MinSize = 200;
         this.sptMain.Panel2.Controls.Add(this.tabDetail);
         this.sptMain.Size = new Size(1008, 672);
         this.sptMain.SplitterDistance = 464;
         this.sptMain.TabIndex = 7;
         // 
         // TableEditor
         // 
         this.AccessibleName = "TableEditor";
         this.AutoScaleDimensions = new SizeF(6F, 13F);
         this.AutoScaleMode = AutoScaleMode.Font;
         this.BackColor = Color.White;
         this.ClientSize = new Size(1008, 732);
         this.Controls.Add(this.sptMain);
         this.Controls.Add(this.btnCancel);
         this.Controls.Add(this.btnOk);
         this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
         this.MinimumSize = new Size(800, 600);
         this.Name = "TableEditor";
         this.Text = "Table Library";
         this.UseAutoSizeSetting = true;
         this.ctxTableContext.ResumeLayout(false);
         this.tabDetail.ResumeLayout(false);
         this.tabTable.ResumeLayout(false);
         this.tabLibraryDataType.ResumeLayout(false);
         this.panelSearchTables.ResumeLayout(false);
         this.sptMain.Panel1.ResumeLayout(false);
         this.sptMain.Panel2.ResumeLayout(false);
         this.sptMain.ResumeLayout(false);
         this.ResumeLayout(false);
      }

      #endregion
   }
}

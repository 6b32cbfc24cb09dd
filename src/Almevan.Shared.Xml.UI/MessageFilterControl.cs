/*
 * Lets the user choose which loaded files take part in a search and filter, edit the data filters
 * and report fields, and view the matching messages and the report. The list box shows every entry
 * of the model's Files, while the model's UncheckedFiles holds the files the user has unticked.
 * RefreshFileChecks turns that set into ticks, and lstFiles_ItemCheck turns ticks back into it.
 * The All files box follows whether the set is empty. Child editors and result views are placed
 * into their tab pages by the Add methods, and user actions reach the presenter as events.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Presentation.Util;
using Almevan.Shared.Xml.UI.Presentation;

namespace Almevan.Shared.Xml.UI
{
    /// <summary>
    /// The XML search and filter: the files, the data filters and report fields, and the filtered messages and report.
    /// </summary>
    public class MessageFilterControl : BaseControl, IMessageFilterControlView
    {
        #region Private Variables

        private readonly MessageFilterControlPresenter _presenter;
        private MessageFilterModel _messageFilter;
        private SplitContainer sptMain;
        private Panel panFiles;
        private CheckBox chkAllFiles;
        private CheckedListBox lstFiles;
        private System.Windows.Forms.TabControl tabFilter;
        private System.Windows.Forms.TabPage tabPageDataFilter;
        private System.Windows.Forms.TabPage tabPageReportField;
        private System.Windows.Forms.TabControl tabResult;
        private System.Windows.Forms.TabPage tabPageMessageList;
        private System.Windows.Forms.TabPage tabPageReport;
        private FlowLayoutPanel flpActions;
        private System.Windows.Forms.Button btnDeleteFile;
        private System.Windows.Forms.Button btnRefresh;
        private CheckBox chkAdvancedMode;
        private Label lblDisplayedMessageCount;

        #endregion

        #region Constructors

        public MessageFilterControl(MessageFilterControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Events

        public event EventHandler<EventArgs> Files_Changed;
        public event EventHandler<EventArgs> AddFile_Clicked;
        public event EventHandler<ObjectEventArgs> CheckAllFiles_Clicked;
        public event EventHandler<ObjectEventArgs> DeleteFile_Clicked;
        public event EventHandler<EventArgs> DeleteAllFiles_Clicked;
        public event EventHandler<LibraryDragDropEventArgs> Files_DragDrop;
        public event EventHandler<EventArgs> DataFilterModeBasic_Clicked;
        public event EventHandler<EventArgs> DataFilterModeAdvanced_Clicked;
        public event EventHandler<EventArgs> OpenSearchAndFilterRules_Clicked;
        public event EventHandler<EventArgs> SaveSearchAndFilterRules_Clicked;
        public event EventHandler<EventArgs> Refresh_Clicked;

        #endregion

        #region Public Properties

        public MessageFilterTab SelectedMessageFilterTab
        {
            // Any selected page other than the report-field page reads as DataFilter, and any
            // value other than ReportField selects the data-filter page.
            get { return tabFilter.SelectedTab == tabPageReportField ? MessageFilterTab.ReportField : MessageFilterTab.DataFilter; }
            set { tabFilter.SelectedTab = value == MessageFilterTab.ReportField ? tabPageReportField : tabPageDataFilter; }
        }

        public MessageFilterResultTab SelectedMessageFilterResultTab
        {
            // Likewise, any page but the report page reads as MessageList, and any value but
            // Report selects the message page.
            get { return tabResult.SelectedTab == tabPageReport ? MessageFilterResultTab.Report : MessageFilterResultTab.MessageList; }
            set { tabResult.SelectedTab = value == MessageFilterResultTab.Report ? tabPageReport : tabPageMessageList; }
        }

        public MessageFilterModel MessageFilter
        {
            get { return _messageFilter; }
            set
            {
                // The old Files list is unhooked so its changes stop refreshing this view once it
                // is replaced.
                if (_messageFilter != null)
                {
                    _messageFilter.Files.ListChanged -= Files_ListChanged;
                }

                _messageFilter = value;
                lstFiles.DataSource = value != null ? new BindingSource { DataSource = value.Files } : null;
                // Entries are shown by their DisplayFullName.
                lstFiles.DisplayMember = nameof(OpenSaveEntry.DisplayFullName);

                if (_messageFilter != null)
                {
                    _messageFilter.Files.ListChanged += Files_ListChanged;
                    // Ticks are applied here and on each ListChanged of Files, since the list box
                    // does not take its ticks from the model by itself.
                    RefreshFileChecks();
                }
            }
        }

        public string DisplayedMessageCount
        {
            set { lblDisplayedMessageCount.Text = value; }
        }

        public bool AdvancedDataFilteringMode
        {
            get { return chkAdvancedMode.Checked; }
            set { chkAdvancedMode.Checked = value; }
        }

        public bool AutoApplyChanges { get; set; }

        public bool RefreshEnabled
        {
            set { btnRefresh.Enabled = value; }
        }

        public DataFilterControlPresenter ShowDataFilter()
        {
            return NavigationManager.Instance.ShowDataFilter(this);
        }

        public ReportFieldControlPresenter ShowReportField()
        {
            return NavigationManager.Instance.ShowReportField(this);
        }

        public MessageListControlPresenter ShowMessageList()
        {
            return NavigationManager.Instance.ShowMessageList(this);
        }

        public ReportControlPresenter ShowReport()
        {
            return NavigationManager.Instance.ShowReport(this);
        }

        public MessageEditorControlPresenter ShowMessageEditor()
        {
            return NavigationManager.Instance.ShowMessageEditor(TopForm, false, false);
        }

        #endregion

        #region Internal Methods

        internal void AddDataFilterControl(DataFilterControl control)
        {
            AddControl(tabPageDataFilter, control);
        }

        internal void AddReportFieldControl(ReportFieldControl control)
        {
            AddControl(tabPageReportField, control);
        }

        internal void AddMessageListControl(MessageListControl control)
        {
            AddControl(tabPageMessageList, control);
        }

        internal void AddReportControl(ReportControl control)
        {
            AddControl(tabPageReport, control);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The host is cleared first, so a later call replaces the earlier control.
        /// </summary>
        private static void AddControl(Control host, Control control)
        {
            host.Controls.Clear();
            control.Dock = DockStyle.Fill;
            host.Controls.Add(control);
        }

        private void btnDeleteFile_Click(object sender, EventArgs e)
        {
            // Nothing is raised with no selection; otherwise the selected OpenSaveEntry is sent.
            if (lstFiles.SelectedItem != null)
            {
                DeleteFile_Clicked?.Invoke(this, new ObjectEventArgs(lstFiles.SelectedItem));
            }
        }

        /// <summary>
        /// Ticks the files of the list that are not ticked off in the model.
        /// </summary>
        private void RefreshFileChecks()
        {
            // Example: with Files a, b and c and UncheckedFiles holding only b, a and c are
            // ticked, b is not, and All files is unticked because the count is 1.
            for (int index = 0; index < lstFiles.Items.Count; index++)
            {
                // SetItemChecked raises ItemCheck when a tick changes, so lstFiles_ItemCheck also
                // runs here; it writes the same state back into UncheckedFiles and raises
                // Files_Changed.
                lstFiles.SetItemChecked(index, !_messageFilter.UncheckedFiles.Contains((OpenSaveEntry)lstFiles.Items[index]));
            }
            // Setting Checked in code does not raise the box's Click, so chkAllFiles_Click and
            // CheckAllFiles_Clicked stay quiet here.
            chkAllFiles.Checked = _messageFilter.UncheckedFiles.Count == 0;
        }

        private void Files_ListChanged(object sender, ListChangedEventArgs e)
        {
            RefreshFileChecks();
        }

        private void lstFiles_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the tick changes, so the new state is read from e.NewValue
            // rather than from the list box.
            OpenSaveEntry file = (OpenSaveEntry)lstFiles.Items[e.Index];
            // Checked removes the file from UncheckedFiles; unchecked or indeterminate adds it.
            if (e.NewValue == CheckState.Checked)
            {
                _messageFilter.UncheckedFiles.Remove(file);
            }
            else
            {
                _messageFilter.UncheckedFiles.Add(file);
            }
            chkAllFiles.Checked = _messageFilter.UncheckedFiles.Count == 0;
            // Raised only after the model and the All files box are updated, so listeners see the
            // new set.
            Files_Changed?.Invoke(this, EventArgs.Empty);
        }

        private void chkAllFiles_Click(object sender, EventArgs e)
        {
            // A CheckBox toggles before raising Click, so the state sent is the new one. Using
            // Click rather than CheckedChanged keeps the assignments in RefreshFileChecks from
            // raising this event.
            CheckAllFiles_Clicked?.Invoke(this, new ObjectEventArgs(chkAllFiles.Checked));
        }

        private void lstFiles_DragEnter(object sender, DragEventArgs e)
        {
            LibraryDragDropUtil.ManageDragEnter(e);
        }

        private void lstFiles_DragDrop(object sender, DragEventArgs e)
        {
            // Only a drop that the utility turns into arguments is passed on; a null result is
            // ignored.
            LibraryDragDropEventArgs args = LibraryDragDropUtil.ManageDragDrop(e);
            if (args != null)
            {
                Files_DragDrop?.Invoke(this, args);
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            Refresh_Clicked?.Invoke(this, e);
        }

        private void chkAdvancedMode_Click(object sender, EventArgs e)
        {
            // Checked already holds the new state here, so ticking raises the advanced event and
            // unticking raises the basic one. Setting AdvancedDataFilteringMode in code raises
            // neither.
            if (chkAdvancedMode.Checked)
            {
                DataFilterModeAdvanced_Clicked?.Invoke(this, e);
            }
            else
            {
                DataFilterModeBasic_Clicked?.Invoke(this, e);
            }
        }

        /// <summary>
        /// Docking follows z-order, with the control added last docking first. So flpActions takes
        /// the top of this control and sptMain fills the rest. In panFiles and Panel1 the Fill
        /// control is added before its edge-docked sibling, so it gets only the remaining space.
        /// CheckOnClick makes a single click toggle a file, and AllowDrop lets lstFiles receive the
        /// drag events.
        /// </summary>
        private void InitializeComponent()
        {
            sptMain = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, Name = "sptMain" };
            lstFiles = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, AllowDrop = true, Name = "lstFiles" };
            chkAllFiles = new CheckBox { Dock = DockStyle.Top, Checked = true, Name = "chkAllFiles", Text = "All files" };
            panFiles = new Panel { Dock = DockStyle.Left, Width = 250, Name = "panFiles" };
            panFiles.Controls.Add(lstFiles);
            panFiles.Controls.Add(chkAllFiles);
            tabPageDataFilter = new System.Windows.Forms.TabPage { Text = "Data filters", Name = "tabPageDataFilter" };
            tabPageReportField = new System.Windows.Forms.TabPage { Text = "Report fields", Name = "tabPageReportField" };
            tabFilter = new System.Windows.Forms.TabControl { Dock = DockStyle.Fill, Name = "tabFilter" };
            tabFilter.TabPages.AddRange(new[] { tabPageDataFilter, tabPageReportField });
            tabPageMessageList = new System.Windows.Forms.TabPage { Text = "Messages", Name = "tabPageMessageList" };
            tabPageReport = new System.Windows.Forms.TabPage { Text = "Report", Name = "tabPageReport" };
            tabResult = new System.Windows.Forms.TabControl { Dock = DockStyle.Fill, Name = "tabResult" };
            tabResult.TabPages.AddRange(new[] { tabPageMessageList, tabPageReport });
            btnDeleteFile = new System.Windows.Forms.Button { AutoSize = true, Name = "btnDeleteFile", Text = "Remove file" };
            btnRefresh = new System.Windows.Forms.Button { AutoSize = true, Name = "btnRefresh", Text = "Refresh" };
            chkAdvancedMode = new CheckBox { AutoSize = true, Name = "chkAdvancedMode", Text = "Advanced" };
            lblDisplayedMessageCount = new Label { AutoSize = true, Name = "lblDisplayedMessageCount" };
            flpActions = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, Name = "flpActions" };
            flpActions.Controls.AddRange(new Control[] { btnDeleteFile, chkAdvancedMode, btnRefresh, lblDisplayedMessageCount });
            sptMain.Panel1.Controls.Add(tabFilter);
            sptMain.Panel1.Controls.Add(panFiles);
            sptMain.Panel2.Controls.Add(tabResult);
            btnDeleteFile.Click += btnDeleteFile_Click;
            btnRefresh.Click += btnRefresh_Click;
            chkAdvancedMode.Click += chkAdvancedMode_Click;
            lstFiles.ItemCheck += lstFiles_ItemCheck;
            lstFiles.DragEnter += lstFiles_DragEnter;
            lstFiles.DragDrop += lstFiles_DragDrop;
            chkAllFiles.Click += chkAllFiles_Click;
            Controls.Add(sptMain);
            Controls.Add(flpActions);
            Name = "MessageFilterControl";
        }

        #endregion

        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches each handler wired in InitializeComponent before the base disposes the
                // controls.
                btnDeleteFile.Click -= btnDeleteFile_Click;
                btnRefresh.Click -= btnRefresh_Click;
                chkAdvancedMode.Click -= chkAdvancedMode_Click;
                lstFiles.ItemCheck -= lstFiles_ItemCheck;
                lstFiles.DragEnter -= lstFiles_DragEnter;
                lstFiles.DragDrop -= lstFiles_DragDrop;
                chkAllFiles.Click -= chkAllFiles_Click;
                _presenter?.UnregisterView();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}

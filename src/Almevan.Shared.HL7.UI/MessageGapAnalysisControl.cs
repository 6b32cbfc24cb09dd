/*
 * Lays out a screen for comparing the message logs of two sides and acts as a passive view for
 * MessageGapAnalysisControlPresenter. User actions are relayed as events of the view, with the
 * view as sender, except the create-report button, which only opens its menu. The presenter
 * answers by setting the properties and calling the methods below. The constructor builds and
 * wires every child before calling RegisterView. Compared pairs are MessageComparisonControl
 * children of one scrolling panel, stored last entry first so that docking shows them in list
 * order. The entry list, the selection index and the single selection all rely on that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.Entity;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using Button = Almevan.Shared.UI.Button;
using LinkLabel = System.Windows.Forms.LinkLabel;

namespace Almevan.Shared.HL7.UI
{
    /// <summary>
    /// Message gap analysis: the log files of each side, the compare button, the compared pairs of messages
    /// (a page at a time) and the counts of changed, unmatched and identical messages.
    /// </summary>
    public class MessageGapAnalysisControl : BaseControl, IMessageGapAnalysisControlView
    {
        #region Members

        private readonly MessageGapAnalysisControlPresenter _presenter;
        private readonly Panel _panFileSelector1;
        private readonly Panel _panFileSelector2;
        private readonly Panel _panComparisons;
        private readonly PageControl _pagPages;
        private readonly Label _lblCounts;
        private readonly Label _lblLeftHeader;
        private readonly Label _lblRightHeader;
        private readonly LinkLabel _lnkWarning;
        private readonly FlowLayoutPanel _flpLinks1;
        private readonly FlowLayoutPanel _flpLinks2;
        private readonly Button _btnCompare;
        private readonly Button _btnOptions;
        private readonly Button _btnRefresh;
        private readonly Button _btnCreateReport;
        private readonly ToolStripMenuItem _mnuFile;
        private readonly ToolStripSeparator _mnuFileSeparator;
        private readonly Button _btnFilter;
        private readonly CheckBox _chkHideChanged;
        private readonly CheckBox _chkHideUnmatched;
        private readonly CheckBox _chkHideIdentical;
        private readonly ContextMenuStrip _mnuCreateReport;
        private readonly ToolTip _toolTip;
        /// <summary>
        /// Last values the presenter set for the four counts, kept so that setting any one of them
        /// can rewrite the whole counts line.
        /// </summary>
        private int _changedCount;
        private int _unmatchedCount;
        private int _identicalCount;
        private int _displayedCount;
        /// <summary>
        /// Position, in list order, of the pair last turned selected, written only by
        /// MessageComparisonControl_SelectedChanged; the SelectionIndex setter does not write it.
        /// </summary>
        private int _selectionIndex;

        #endregion

        #region Events

        public event EventHandler<EventArgs> MenuFile_DropDownOpening;
        public event EventHandler<EventArgs> LoadConfiguration_Clicked;
        public event EventHandler<EventArgs> SaveConfiguration_Clicked;
        public event EventHandler<ObjectEventArgs> RecentFile_Clicked;
        public event EventHandler<ObjectEventArgs> CreateReport_Clicked;
        public event EventHandler<EventArgs> Options_Clicked;
        public event EventHandler<EventArgs> Page_SelectionChanged;
        public event EventHandler<EventArgs> Compare_Clicked;
        public event EventHandler<EventArgs> Messages_SelectionChanged;
        public event EventHandler<EventArgs> Filter_Clicked;
        public event EventHandler<MessageComparisonActionsNeededEventArgs> MessageComparison_Actions_Needed;
        public event EventHandler<EventArgs> Refresh_Clicked;
        public event EventHandler<MessageComparedTypeActionEventArgs> MessageComparedTypeAction_Clicked;
        public event EventHandler<EventArgs> MessageComparisonWarning_LinkClicked;
        public event EventHandler<MessageComparisonToolTipNeededEventArgs> MessageComparison_ToolTip_Needed;
        public event EventHandler<MessageComparisonEventArgs> MessageComparison_Paste_Pressed;
        public event EventHandler<LibraryDragDropEventArgs> MessageComparison_LeftDrag_Drop;
        public event EventHandler<LibraryDragDropEventArgs> MessageComparison_RightDrag_Drop;

        #endregion

        #region Constructors

        public MessageGapAnalysisControl(MessageGapAnalysisControlPresenter presenter)
        {
            _presenter = presenter;
            _toolTip = new ToolTip();

            // Two equal columns, one per side. Row 0 holds the header labels, row 1 the file
            // selectors filling what is left of the 120 pixels, and row 2 the link panels, hidden
            // until ShowLinks gives them links.
            var tlpFiles = new TableLayoutPanel { Dock = DockStyle.Top, Height = 120, ColumnCount = 2, RowCount = 3 };
            tlpFiles.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            tlpFiles.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            tlpFiles.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tlpFiles.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            tlpFiles.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            _lblLeftHeader = new Label { Dock = DockStyle.Fill, AutoSize = true };
            _lblRightHeader = new Label { Dock = DockStyle.Fill, AutoSize = true };
            _panFileSelector1 = new Panel { Dock = DockStyle.Fill };
            _panFileSelector2 = new Panel { Dock = DockStyle.Fill };
            tlpFiles.Controls.Add(_lblLeftHeader, 0, 0);
            tlpFiles.Controls.Add(_lblRightHeader, 1, 0);
            tlpFiles.Controls.Add(_panFileSelector1, 0, 1);
            tlpFiles.Controls.Add(_panFileSelector2, 1, 1);
            _flpLinks1 = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, Visible = false };
            _flpLinks2 = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, Visible = false };
            tlpFiles.Controls.Add(_flpLinks1, 0, 2);
            tlpFiles.Controls.Add(_flpLinks2, 1, 2);

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            _btnCompare = new Button { Text = "Compare" };
            _btnOptions = new Button { Text = "Options..." };
            // Refresh and Create report start disabled; only the RefreshNeeded and
            // CreateReportEnabled setters turn them on.
            _btnRefresh = new Button { Text = "Refresh", Enabled = false };
            _btnCreateReport = new Button { Text = "Create report", Name = "btnCreateReport", Enabled = false, AutoSize = true };
            _mnuCreateReport = new ContextMenuStrip();
            // Each report entry raises CreateReport_Clicked with the package type, PDF or
            // Spreadsheet, as the event's object.
            _mnuCreateReport.Items.Add(new ToolStripMenuItem("PDF report...", null, (sender, e) => CreateReport_Clicked?.Invoke(this, new ObjectEventArgs(DocumentPackageType.PDF))) { Name = "mnuCreateReportPdf" });
            _mnuCreateReport.Items.Add(new ToolStripMenuItem("Excel report...", null, (sender, e) => CreateReport_Clicked?.Invoke(this, new ObjectEventArgs(DocumentPackageType.Spreadsheet))) { Name = "mnuCreateReportExcel" });
            _btnFilter = new Button { Text = "Filter...", Name = "btnFilter" };
            _chkHideChanged = new CheckBox { Text = "Hide changed", AutoSize = true };
            _chkHideUnmatched = new CheckBox { Text = "Hide unmatched", AutoSize = true };
            _chkHideIdentical = new CheckBox { Text = "Hide identical", AutoSize = true };
            buttons.Controls.AddRange(new Control[] { _btnCompare, _btnRefresh, _btnOptions, _btnFilter, _btnCreateReport, _chkHideChanged, _chkHideUnmatched, _chkHideIdentical });

            _lnkWarning = new LinkLabel { Dock = DockStyle.Top, Visible = false };
            _lblCounts = new Label { Dock = DockStyle.Bottom, AutoSize = false, Height = 20 };
            _pagPages = new PageControl { Dock = DockStyle.Bottom, Visible = false };
            _panComparisons = new Panel { Dock = DockStyle.Fill, AutoScroll = true };

            // WinForms docks children in reverse order of adding. The Fill panel added first gets
            // only the space left over, and among the Top controls the one added last sits
            // highest. From the top down this gives menu, file table, buttons and warning; at the
            // bottom the counts label lies below the pager.
            Controls.Add(_panComparisons);
            Controls.Add(_pagPages);
            Controls.Add(_lblCounts);
            Controls.Add(_lnkWarning);
            Controls.Add(buttons);
            Controls.Add(tlpFiles);

            // File: the configuration loaded or saved, then the configurations used lately.
            var mnuMain = new MenuStrip { Dock = DockStyle.Top };
            _mnuFile = new ToolStripMenuItem("File") { Name = "mnuFile" };
            _mnuFileSeparator = new ToolStripSeparator { Visible = false };
            _mnuFile.DropDownItems.Add(new ToolStripMenuItem("Load configuration...", null, (sender, e) => LoadConfiguration_Clicked?.Invoke(this, EventArgs.Empty)) { Name = "mnuFileLoadConfiguration" });
            _mnuFile.DropDownItems.Add(new ToolStripMenuItem("Save configuration...", null, (sender, e) => SaveConfiguration_Clicked?.Invoke(this, EventArgs.Empty)) { Name = "mnuFileSaveConfiguration" });
            _mnuFile.DropDownItems.Add(_mnuFileSeparator);
            // DropDownOpening is raised before the drop-down shows, so a handler can still change
            // the menu's items in time.
            _mnuFile.DropDownOpening += (sender, e) => MenuFile_DropDownOpening?.Invoke(this, EventArgs.Empty);
            mnuMain.Items.Add(_mnuFile);
            Controls.Add(mnuMain);

            _btnCompare.Click += (sender, e) => Compare_Clicked?.Invoke(this, EventArgs.Empty);
            _btnOptions.Click += (sender, e) => Options_Clicked?.Invoke(this, EventArgs.Empty);
            _btnRefresh.Click += (sender, e) => Refresh_Clicked?.Invoke(this, EventArgs.Empty);
            // Create report raises no event itself; it opens the PDF/Excel menu at the button's
            // left edge, one button height down, just under it.
            _btnCreateReport.Click += (sender, e) => _mnuCreateReport.Show(_btnCreateReport, new System.Drawing.Point(0, _btnCreateReport.Height));
            _btnFilter.Click += (sender, e) => Filter_Clicked?.Invoke(this, EventArgs.Empty);
            // CheckedChanged also fires when Checked is set in code. The HideXxxMessages setters
            // therefore send a Hide or Show action back through MessageComparedTypeAction_Clicked,
            // but only when the value actually changes.
            _chkHideChanged.CheckedChanged += (sender, e) => OnHideChanged(MessageComparedType.Changed, _chkHideChanged);
            _chkHideUnmatched.CheckedChanged += (sender, e) => OnHideChanged(MessageComparedType.Unmatched, _chkHideUnmatched);
            _chkHideIdentical.CheckedChanged += (sender, e) => OnHideChanged(MessageComparedType.Identical, _chkHideIdentical);
            // A right click on a hide box offers next/previous navigation for that same kind of
            // pair.
            _chkHideChanged.ContextMenuStrip = CreateShowNextMenu(MessageComparedType.Changed);
            _chkHideUnmatched.ContextMenuStrip = CreateShowNextMenu(MessageComparedType.Unmatched);
            _chkHideIdentical.ContextMenuStrip = CreateShowNextMenu(MessageComparedType.Identical);
            _lnkWarning.LinkClicked += (sender, e) => MessageComparisonWarning_LinkClicked?.Invoke(this, EventArgs.Empty);
            _pagPages.Page_SelectionChanged += (sender, e) => Page_SelectionChanged?.Invoke(this, EventArgs.Empty);

            // Registration comes last so that every child control and event hook already exists
            // when the presenter starts using the view.
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Properties

        public bool CreateReportEnabled
        {
            set { _btnCreateReport.Enabled = value; }
        }

        public List<string> RecentFiles
        {
            // Clicks on the recent entries are routed to MnuFileRecentFile_Click, which passes the
            // clicked item's Tag on.
            set { MenuUtil.UpdateRecentFiles(_mnuFile, value, MnuFileRecentFile_Click, _mnuFileSeparator, _mnuFileSeparator); }
        }

        public LogReferenceSelectionModel LogReferenceSelection1 { get; set; }

        public LogReferenceSelectionModel LogReferenceSelection2 { get; set; }

        public List<HL7MessageComparisonEntry> MessageComparisonEntries
        {
            // Children are stored last entry first (see AddMessageComparisons), so Reverse gives
            // the entries back in the order the presenter passed them.
            get { return _panComparisons.Controls.OfType<MessageComparisonControl>().Reverse().Select(entry => entry.MessageComparisonEntry).ToList(); }
        }

        public HL7MessageComparisonEntry SelectedMessageComparisonEntry
        {
            get
            {
                // At most one child is selected, since selecting one deselects the rest; the
                // result is null when none is selected or the page is empty.
                MessageComparisonControl selected = _panComparisons.Controls.OfType<MessageComparisonControl>().FirstOrDefault(entry => entry.Selected);
                return selected != null ? selected.MessageComparisonEntry : null;
            }
        }

        /// <summary>
        /// Gets or sets the position, on the page, of the selected pair; setting it selects and shows that pair.
        /// </summary>
        public int SelectionIndex
        {
            get { return _selectionIndex; }
            set
            {
                // The value is a position in list order, hence Reverse. A value outside
                // 0..Count-1, as on an empty page, does nothing at all. The backing field is left
                // to the selection handler.
                List<MessageComparisonControl> controls = _panComparisons.Controls.OfType<MessageComparisonControl>().Reverse().ToList();
                if (value >= 0 && value < controls.Count)
                {
                    controls[value].Selected = true;
                    _panComparisons.ScrollControlIntoView(controls[value]);
                }
            }
        }

        public bool PageVisible
        {
            set { _pagPages.Visible = value; }
        }

        public int TotalPage
        {
            get { return _pagPages.TotalPage; }
            set { _pagPages.TotalPage = value; }
        }

        public int CurrentPage
        {
            get { return _pagPages.CurrentPage; }
            set { _pagPages.CurrentPage = value; }
        }

        public int DisplayedMessagesCount
        {
            // Each count setter rewrites the whole line from the four stored values. For example
            // 50, 12, 3 and 35 give "50 compared: 12 changed, 3 unmatched, 35 identical".
            set { _displayedCount = value; UpdateCounts(); }
        }

        public int ChangedMessagesCount
        {
            set { _changedCount = value; UpdateCounts(); }
        }

        public int UnmatchedMessagesCount
        {
            set { _unmatchedCount = value; UpdateCounts(); }
        }

        public int IdenticalMessagesCount
        {
            set { _identicalCount = value; UpdateCounts(); }
        }

        public bool HideChangedMessages
        {
            // Setting this from code raises the hide action again through CheckedChanged when the
            // value differs.
            set { _chkHideChanged.Checked = value; }
        }

        public bool HideUnmatchedMessages
        {
            set { _chkHideUnmatched.Checked = value; }
        }

        public bool HideIdenticalMessages
        {
            set { _chkHideIdentical.Checked = value; }
        }

        public bool Filtered { get; set; }

        public bool RefreshNeeded
        {
            set { _btnRefresh.Enabled = value; }
        }

        public string LeftHeaderText
        {
            set { _lblLeftHeader.Text = value; }
        }

        public string RightHeaderText
        {
            set { _lblRightHeader.Text = value; }
        }

        public int LeftMessageQuantity { get; set; }

        public int RightMessageQuantity { get; set; }

        public bool CompareEnabled
        {
            get { return _btnCompare.Enabled; }
            set { _btnCompare.Enabled = value; }
        }

        #endregion

        #region Methods

        public MessageGapAnalysisTransformationPresenter ShowMessageGapAnalysisTransformation(HL7MessageComparisonEntry data)
        {
            // The owner is the form hosting this control; FindForm returns null while the control
            // sits in no form.
            return NavigationManager.Instance.ShowMessageGapAnalysisTransformation(FindForm(), data);
        }

        public MessageGapAnalysisOptionPresenter ShowMessageGapAnalysisOption(MessageGapAnalysisConfigModel data, MessageComparisonOptionsSection section)
        {
            return NavigationManager.Instance.ShowMessageGapAnalysisOption(FindForm(), data, section);
        }

        public FileSelectorControlPresenter ShowFileSelectorControl1(string hintLabel)
        {
            // The side value tells NavigationManager which selector to build, and this control is
            // passed as its host.
            return NavigationManager.Instance.ShowFileSelectorControl(this, HL7MessageDifferenceSide.Message1, hintLabel);
        }

        public FileSelectorControlPresenter ShowFileSelectorControl2(string hintLabel)
        {
            return NavigationManager.Instance.ShowFileSelectorControl(this, HL7MessageDifferenceSide.Message2, hintLabel);
        }

        /// <summary>
        /// Shows the file selector of one side.
        /// </summary>
        public void AddFileSelectorControl(Control control, HL7MessageDifferenceSide side)
        {
            // Any side other than Message1 goes to the right panel. The previous selector is taken
            // off the panel so the new one alone fills it.
            Panel panel = side == HL7MessageDifferenceSide.Message1 ? _panFileSelector1 : _panFileSelector2;
            control.Dock = DockStyle.Fill;
            panel.Controls.Clear();
            panel.Controls.Add(control);
        }

        public void AddMessageComparisons(List<HL7MessageComparisonEntry> comparisonEntries)
        {
            // Layout is suspended while the whole page is rebuilt, so docking runs once, at
            // ResumeLayout.
            _panComparisons.SuspendLayout();
            // ToList copies the children first, because removing from the live collection while
            // enumerating it would throw. Every old pair is removed and disposed.
            foreach (Control control in _panComparisons.Controls.OfType<MessageComparisonControl>().ToList())
            {
                _panComparisons.Controls.Remove(control);
                control.Dispose();
            }
            // A null list just leaves the page empty after the old pairs are gone.
            if (comparisonEntries != null)
            {
                // Entries are added from last to first because, with Dock Top, the last added
                // control docks highest. For example, entries A, B, C are added as C, B, A; A ends
                // at the top and child index 0 is C.
                for (int index = comparisonEntries.Count - 1; index >= 0; index--)
                {
                    HL7MessageComparisonEntry entry = comparisonEntries[index];
                    var control = new MessageComparisonControl { Dock = DockStyle.Top, Height = 120, MessageComparisonEntry = entry, DifferenceCount = entry.DifferenceCount, LeftReadOnly = true, RightReadOnly = true };
                    // String parts are built only once per entry and stored on it, so a page shown
                    // again reuses them. If either list is missing, both are rebuilt together from
                    // the two messages and their differences.
                    if (entry.MessageParts1 == null || entry.MessageParts2 == null)
                    {
                        entry.MessageParts1 = new List<StringPart>();
                        entry.MessageParts2 = new List<StringPart>();
                        HL7MessageComparatorWriter.WriteMessages(entry.Message1, entry.Message2, entry.Differences, entry.MessageParts1, entry.MessageParts2);
                    }
                    control.WriteStringParts1(entry.MessageParts1);
                    control.WriteStringParts2(entry.MessageParts2);
                    // The selection goes through MessageComparisonControl_SelectedChanged; the
                    // other child events are relayed as the view's own, with the view as sender.
                    control.SelectedChanged += MessageComparisonControl_SelectedChanged;
                    control.ToolTip_Needed += (sender, e) => MessageComparison_ToolTip_Needed?.Invoke(this, e);
                    control.Actions_Needed += (sender, e) => MessageComparison_Actions_Needed?.Invoke(this, e);
                    control.LeftDrag_Drop += (sender, e) => MessageComparison_LeftDrag_Drop?.Invoke(this, e);
                    control.RightDrag_Drop += (sender, e) => MessageComparison_RightDrag_Drop?.Invoke(this, e);
                    _panComparisons.Controls.Add(control);
                }
            }
            _panComparisons.ResumeLayout();
        }

        public void ShowMessageComparisonWarning(string text, LinkArea linkArea)
        {
            // Only the characters inside linkArea are clickable, and a click there raises
            // MessageComparisonWarning_LinkClicked.
            _lnkWarning.Text = text;
            _lnkWarning.LinkArea = linkArea;
            _lnkWarning.Visible = true;
        }

        public void HideMessageComparisonWarning()
        {
            _lnkWarning.Visible = false;
        }

        public void ShowTip(string message, MessageComparisonSide side)
        {
            // The tip appears over the file selector panel of the given side and disappears after
            // 3000 ms.
            _toolTip.Show(message, side == MessageComparisonSide.Left ? _panFileSelector1 : _panFileSelector2, 3000);
        }

        /// <summary>
        /// Shows the links under the files of a side, one after the other, each entry's link area a link; none hides them.
        /// </summary>
        public void ShowLinks(IEnumerable<LinkMenuEntry> links, MessageComparisonSide side)
        {
            // Any side other than Left uses the right panel. Its old labels are removed and
            // disposed before the new ones are built.
            FlowLayoutPanel panel = side == MessageComparisonSide.Left ? _flpLinks1 : _flpLinks2;
            foreach (Control control in panel.Controls.Cast<Control>().ToList())
            {
                panel.Controls.Remove(control);
                control.Dispose();
            }
            foreach (LinkMenuEntry link in links ?? Enumerable.Empty<LinkMenuEntry>())
            {
                LinkMenuEntry entry = link;
                // LinkArea is a start and a length within DisplayName. For example, text "Open
                // file" with start 5 and length 4 makes only "file" a link.
                var label = new LinkLabel { Text = entry.DisplayName, LinkArea = new LinkArea(entry.LinkAreaStart, entry.LinkAreaLength), AutoSize = true };
                // The action runs once the click is over: it may change the links, this one among them.
                label.LinkClicked += (sender, e) => BeginInvoke((Action)(() => entry.PerformAction()));
                panel.Controls.Add(label);
            }
            // The panel shows only with at least one link, so a null or empty list hides the row.
            panel.Visible = panel.Controls.Count > 0;
        }

        #endregion

        #region Private methods

        private void MessageComparisonControl_SelectedChanged(object sender, MessageComparisonEventArgs e)
        {
            var selected = sender as MessageComparisonControl;
            // Only a control turning selected acts here. Deselections, including those made by the
            // loop below, raise nothing, which keeps the selection single.
            if (selected != null && selected.Selected)
            {
                foreach (MessageComparisonControl other in _panComparisons.Controls.OfType<MessageComparisonControl>().Where(entry => entry != selected))
                {
                    other.Selected = false;
                }
                // Child index counts from the last entry, so it is turned into list order. With 3
                // pairs the first entry has child index 2 and gets 3 - 1 - 2 = 0. Count covers
                // every child of the panel, and only comparison controls are added to it.
                _selectionIndex = _panComparisons.Controls.Count - 1 - _panComparisons.Controls.GetChildIndex(selected);
                Messages_SelectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void MnuFileRecentFile_Click(object sender, EventArgs e)
        {
            // The recent item's Tag is passed on as the event's object; sender is cast to
            // ToolStripItem and must be one.
            RecentFile_Clicked?.Invoke(this, new ObjectEventArgs(((ToolStripItem)sender).Tag));
        }

        private void OnHideChanged(MessageComparedType type, CheckBox checkBox)
        {
            // Checked maps to Hide and unchecked to Show, for the kind of pair the box stands for.
            MessageComparedTypeAction_Clicked?.Invoke(this, new MessageComparedTypeActionEventArgs(type, checkBox.Checked ? MessageComparedTypeAction.Hide : MessageComparedTypeAction.Show));
        }

        /// <summary>
        /// Creates the menu of a kind of pair (right click on its hide switch): show the next or the previous pair of that kind.
        /// </summary>
        private ContextMenuStrip CreateShowNextMenu(MessageComparedType type)
        {
            var menu = new ContextMenuStrip();
            // Each lambda captures its own type, so the three menus act on the changed, unmatched
            // and identical kinds respectively.
            menu.Items.Add("Show next", null, (sender, e) => MessageComparedTypeAction_Clicked?.Invoke(this, new MessageComparedTypeActionEventArgs(type, MessageComparedTypeAction.Next)));
            menu.Items.Add("Show previous", null, (sender, e) => MessageComparedTypeAction_Clicked?.Invoke(this, new MessageComparedTypeActionEventArgs(type, MessageComparedTypeAction.Previous)));
            return menu;
        }

        private void UpdateCounts()
        {
            // Arguments are in the order displayed, changed, unmatched, identical; a count never
            // set shows as 0.
            _lblCounts.Text = string.Format("{0} compared: {1} changed, {2} unmatched, {3} identical", _displayedCount, _changedCount, _unmatchedCount, _identicalCount);
        }

        #endregion
    }
}

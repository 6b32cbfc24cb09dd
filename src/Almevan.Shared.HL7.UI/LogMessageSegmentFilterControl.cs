/*
 * Shows three columns: a list of log files, a checked list of message-type keys and a checked list
 * of segment-name keys. Clicks, drops and check changes become events for the presenter the
 * control registers with. When the presenter sets a filter model, its pointer dictionaries fill
 * the two checked lists if present, and its message and segment dictionaries do otherwise; every
 * key starts checked. The Selected getters map the checked keys back to the stored dictionaries. A
 * shared _updating flag stops the control's own item and check changes from raising selection
 * events, and user check changes are posted so handlers see the new state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Button = Almevan.Shared.UI.Button;

namespace Almevan.Shared.HL7.UI
{
    /// <summary>
    /// Segment filter of the search and filter: the log files, the message types and the segment names found in
    /// them; the checked message types and segment names are the selected ones.
    /// </summary>
    public class LogMessageSegmentFilterControl : BaseControl, ILogMessageSegmentFilterControlView
    {
        #region Members

        private readonly LogMessageSegmentFilterControlPresenter _presenter;
        private readonly ListBox _lstFiles;
        private readonly CheckedListBox _clbMessages;
        private readonly CheckedListBox _clbSegments;
        private readonly CheckBox _chkLowMemoryUsageMode;
        private readonly Panel _panLog;
        private FilesModel _files;
        private LogMessageSegmentFilterModel _logMessageSegmentFilter;
        /// <summary>
        /// Each checked list is fed by two dictionaries, one of messages and one of pointers;
        /// whichever was set last decides the list's items, while the other keeps its former value.
        /// </summary>
        private Dictionary<string, List<Message.Message>> _messages;
        private Dictionary<string, List<MessageSegmentPair>> _segments;
        private Dictionary<string, List<MessagePointer>> _messagePointers;
        private Dictionary<string, List<MessageSegmentPointerPair>> _segmentPointers;
        /// <summary>
        /// True while FillKeys, SetChecked or SetAllChecked change items. The ItemCheck events
        /// those calls fire synchronously are then dropped by RaiseAfterCheck.
        /// </summary>
        private bool _updating;

        #endregion

        #region Events

        /// <summary>
        /// Each event is raised with this control as sender, mostly with empty arguments; only the
        /// drop event carries the dragged data object.
        /// </summary>
        public event EventHandler<EventArgs> Log_AddFileClicked;
        public event EventHandler<DataObjectEventArgs> Log_AddFileDrop;
        public event EventHandler<EventArgs> Log_DataChanged;
        public event EventHandler<EventArgs> Log_SelectAllClicked;
        public event EventHandler<EventArgs> Log_UnselectAllClicked;
        public event EventHandler<EventArgs> Log_DeleteAllClicked;
        public event EventHandler<EventArgs> Log_LowMemoryUsageModeChanged;
        public event EventHandler<EventArgs> Message_SelectionChanged;
        public event EventHandler<EventArgs> Segment_SelectionChanged;
        public event EventHandler<EventArgs> Message_SelectAllClicked;
        public event EventHandler<EventArgs> Message_UnselectAllClicked;
        public event EventHandler<EventArgs> Segment_SelectAllClicked;
        public event EventHandler<EventArgs> Segment_UnselectAllClicked;
        public event EventHandler<EventArgs> Refresh_Clicked;

        #endregion

        #region Constructors

        public LogMessageSegmentFilterControl(LogMessageSegmentFilterControlPresenter presenter)
        {
            _presenter = presenter;

            // AllowDrop lets the files list accept drags from outside, which are handled by the
            // handlers attached further down.
            _lstFiles = new ListBox { Dock = DockStyle.Fill, AllowDrop = true };
            _clbMessages = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            _clbSegments = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            _chkLowMemoryUsageMode = new CheckBox { Dock = DockStyle.Bottom, Height = 34, Text = "Low memory usage mode" };

            // Each tuple is a caption and its click handler; CreateButtons lays them out left to
            // right in a top-docked row.
            var logButtons = CreateButtons(("Add...", (s, e) => Log_AddFileClicked?.Invoke(this, EventArgs.Empty)), ("Select all", (s, e) => Log_SelectAllClicked?.Invoke(this, EventArgs.Empty)),
                ("Unselect all", (s, e) => Log_UnselectAllClicked?.Invoke(this, EventArgs.Empty)), ("Remove all", (s, e) => Log_DeleteAllClicked?.Invoke(this, EventArgs.Empty)), ("Refresh", (s, e) => Refresh_Clicked?.Invoke(this, EventArgs.Empty)));
            var messageButtons = CreateButtons(("Select all", (s, e) => Message_SelectAllClicked?.Invoke(this, EventArgs.Empty)), ("Unselect all", (s, e) => Message_UnselectAllClicked?.Invoke(this, EventArgs.Empty)));
            var segmentButtons = CreateButtons(("Select all", (s, e) => Segment_SelectAllClicked?.Invoke(this, EventArgs.Empty)), ("Unselect all", (s, e) => Segment_UnselectAllClicked?.Invoke(this, EventArgs.Empty)));

            _panLog = new Panel { Dock = DockStyle.Fill };
            // WinForms docks controls from the last added to the first, so the fill list added
            // first is docked last and takes the space left by the bottom check box and the top
            // button row.
            _panLog.Controls.Add(_lstFiles);
            _panLog.Controls.Add(_chkLowMemoryUsageMode);
            _panLog.Controls.Add(logButtons);
            var panMessages = new Panel { Dock = DockStyle.Fill };
            panMessages.Controls.Add(_clbMessages);
            panMessages.Controls.Add(messageButtons);
            var panSegments = new Panel { Dock = DockStyle.Fill };
            panSegments.Controls.Add(_clbSegments);
            panSegments.Controls.Add(segmentButtons);

            // Three equal columns of 33.3 percent: files, message types, segment names.
            var tlpMain = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 1 };
            for (int i = 0; i < 3; i++)
            {
                tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.3F));
            }
            tlpMain.Controls.Add(_panLog, 0, 0);
            tlpMain.Controls.Add(panMessages, 1, 0);
            tlpMain.Controls.Add(panSegments, 2, 0);
            Controls.Add(tlpMain);

            // Any dragged data is accepted as a copy; the presenter receives the raw data object
            // on drop and decides what it holds.
            _lstFiles.DragEnter += (sender, e) => e.Effect = DragDropEffects.Copy;
            _lstFiles.DragDrop += (sender, e) => Log_AddFileDrop?.Invoke(this, new DataObjectEventArgs(e.Data));
            _chkLowMemoryUsageMode.CheckedChanged += (sender, e) => Log_LowMemoryUsageModeChanged?.Invoke(this, EventArgs.Empty);
            // ItemCheck fires before the item's check state changes, so the selection events are
            // posted to run after it, when SelectedMessages and SelectedSegments already reflect
            // the click.
            _clbMessages.ItemCheck += (sender, e) => RaiseAfterCheck(() => Message_SelectionChanged?.Invoke(this, EventArgs.Empty));
            _clbSegments.ItemCheck += (sender, e) => RaiseAfterCheck(() => Segment_SelectionChanged?.Invoke(this, EventArgs.Empty));
            // Starts with an empty model, so the files list is cleared and DataChanged is
            // subscribed before any presenter sets its own model.
            Files = new FilesModel();

            // Registration runs last, so a presenter that sets properties while registering finds
            // every control built and a Files model in place.
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Properties

        public LogFilterSelectionModel LogFilterSelection { get; set; }

        /// <summary>
        /// Gets or sets the filter; setting it lists its message types and segment names.
        /// </summary>
        public LogMessageSegmentFilterModel LogMessageSegmentFilter
        {
            get { return _logMessageSegmentFilter; }
            set
            {
                _logMessageSegmentFilter = value;
                // When MessagePointers is non-null, the pointer dictionaries fill the lists and
                // the plain dictionaries are left untouched. A null filter is stored, but both
                // lists and all four dictionaries keep their previous contents.
                if (value != null && value.MessagePointers != null)
                {
                    MessagePointers = value.MessagePointers;
                    SegmentPointers = value.SegmentPointers;
                }
                else if (value != null)
                {
                    Messages = value.Messages;
                    Segments = value.Segments;
                }
            }
        }

        public bool LogEnabled
        {
            // Disables the whole files column, including its buttons and the low memory check box.
            set { _panLog.Enabled = value; }
        }

        public FilesModel Files
        {
            get { return _files; }
            set
            {
                // Unsubscribing from the old model first means changes to a replaced model no
                // longer refresh this list or raise Log_DataChanged.
                if (_files != null)
                {
                    _files.DataChanged -= Files_DataChanged;
                }
                _files = value;
                if (_files != null)
                {
                    _files.DataChanged += Files_DataChanged;
                }
                // Runs even for a null model, which leaves the list empty.
                DisplayFiles();
            }
        }

        public Dictionary<string, List<Message.Message>> Messages
        {
            get { return _messages; }
            // Refills the list with the keys, all checked and without raising
            // Message_SelectionChanged; a null value empties the list.
            set { _messages = value; FillKeys(_clbMessages, value != null ? value.Keys : null); }
        }

        public Dictionary<string, List<Message.Message>> SelectedMessages
        {
            // Returns a new dictionary holding only the checked keys; for example, with A and C
            // checked out of A, B and C, it holds A and C with the same List objects as Messages.
            // The setter uses only the keys: listed keys are checked, all others unchecked, and
            // keys not in the list are ignored.
            get { return GetChecked(_clbMessages, _messages); }
            set { SetChecked(_clbMessages, value != null ? value.Keys : null); }
        }

        public Dictionary<string, List<MessageSegmentPair>> Segments
        {
            get { return _segments; }
            set { _segments = value; FillKeys(_clbSegments, value != null ? value.Keys : null); }
        }

        public Dictionary<string, List<MessageSegmentPair>> SelectedSegments
        {
            get { return GetChecked(_clbSegments, _segments); }
            set { SetChecked(_clbSegments, value != null ? value.Keys : null); }
        }

        public Dictionary<string, List<MessagePointer>> MessagePointers
        {
            get { return _messagePointers; }
            // Fills the same checked list as Messages, so pointers and messages are never listed
            // at once.
            set { _messagePointers = value; FillKeys(_clbMessages, value != null ? value.Keys : null); }
        }

        public Dictionary<string, List<MessagePointer>> SelectedMessagePointers
        {
            get { return GetChecked(_clbMessages, _messagePointers); }
            set { SetChecked(_clbMessages, value != null ? value.Keys : null); }
        }

        public Dictionary<string, List<MessageSegmentPointerPair>> SegmentPointers
        {
            get { return _segmentPointers; }
            set { _segmentPointers = value; FillKeys(_clbSegments, value != null ? value.Keys : null); }
        }

        public Dictionary<string, List<MessageSegmentPointerPair>> SelectedSegmentPointers
        {
            get { return GetChecked(_clbSegments, _segmentPointers); }
            set { SetChecked(_clbSegments, value != null ? value.Keys : null); }
        }

        public bool LowMemoryUsageModeEnabled
        {
            get { return _chkLowMemoryUsageMode.Checked; }
            set { _chkLowMemoryUsageMode.Checked = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Raises no Message_SelectionChanged, because _updating is set while the items are
        /// checked.
        /// </summary>
        public void SelectAllMessages()
        {
            SetAllChecked(_clbMessages, true);
        }

        public void UnselectAllMessages()
        {
            SetAllChecked(_clbMessages, false);
        }

        public void SelectAllSegments()
        {
            SetAllChecked(_clbSegments, true);
        }

        public void UnselectAllSegments()
        {
            SetAllChecked(_clbSegments, false);
        }

        #endregion

        #region Private methods

        private static FlowLayoutPanel CreateButtons(params (string Text, EventHandler Click)[] buttons)
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            foreach (var entry in buttons)
            {
                var button = new Button { Text = entry.Text };
                button.Click += entry.Click;
                panel.Controls.Add(button);
            }
            return panel;
        }

        /// <summary>
        /// Drops the event when the control itself is changing checks. It also drops it before the
        /// window handle exists, since BeginInvoke needs a handle.
        /// </summary>
        private void RaiseAfterCheck(Action raise)
        {
            if (!_updating && IsHandleCreated)
            {
                BeginInvoke(raise);
            }
        }

        private void FillKeys(CheckedListBox list, IEnumerable<string> keys)
        {
            // The flag is set before Items.Add, because adding a checked item raises ItemCheck.
            // The finally block restores the flag and the list's drawing even if adding fails.
            _updating = true;
            list.BeginUpdate();
            try
            {
                list.Items.Clear();
                foreach (string key in keys ?? Enumerable.Empty<string>())
                {
                    // Every key is added checked, so a newly filled list selects everything.
                    list.Items.Add(key, true);
                }
            }
            finally
            {
                list.EndUpdate();
                _updating = false;
            }
        }

        /// <summary>
        /// Never returns null: a null dictionary or no checked items gives an empty dictionary, and
        /// checked keys missing from the dictionary are skipped. The values are the dictionary's
        /// own lists, not copies.
        /// </summary>
        private static Dictionary<string, List<T>> GetChecked<T>(CheckedListBox list, Dictionary<string, List<T>> all)
        {
            var result = new Dictionary<string, List<T>>();
            if (all != null)
            {
                foreach (string key in list.CheckedItems.Cast<string>())
                {
                    List<T> values;
                    if (all.TryGetValue(key, out values))
                    {
                        result[key] = values;
                    }
                }
            }
            return result;
        }

        private void SetChecked(CheckedListBox list, IEnumerable<string> keys)
        {
            // A null key set unchecks every item. The items are cast back to string, which holds
            // because FillKeys adds only string keys.
            var selected = new HashSet<string>(keys ?? Enumerable.Empty<string>());
            _updating = true;
            try
            {
                for (int i = 0; i < list.Items.Count; i++)
                {
                    list.SetItemChecked(i, selected.Contains((string)list.Items[i]));
                }
            }
            finally
            {
                _updating = false;
            }
        }

        /// <summary>
        /// Checks or unchecks every item; SetItemChecked raises ItemCheck for each change, which
        /// _updating suppresses.
        /// </summary>
        private void SetAllChecked(CheckedListBox list, bool isChecked)
        {
            _updating = true;
            try
            {
                for (int i = 0; i < list.Items.Count; i++)
                {
                    list.SetItemChecked(i, isChecked);
                }
            }
            finally
            {
                _updating = false;
            }
        }

        private void DisplayFiles()
        {
            _lstFiles.Items.Clear();
            if (_files != null && _files.Files != null)
            {
                foreach (FileModel file in _files.Files)
                {
                    // Each file is shown by its DisplayFullName, in the model's order.
                    _lstFiles.Items.Add(file.DisplayFullName);
                }
            }
        }

        private void Files_DataChanged(object sender, EventArgs e)
        {
            // The list is refreshed before the event is raised, so handlers see it current.
            DisplayFiles();
            Log_DataChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}

/*
 * Plays and records message files and displays the state of the player model. The play list is
 * bound to the model's Files, and while the timer runs, UpdateView reads the model every half
 * second to refresh the progress bar and the "file (n/total)" label. Each of the four button modes
 * is stored and then applied at once by SetButton, so the presenter sets modes rather than
 * enabling buttons itself. Clicks are raised as events, and only the Remove button acts on the
 * model here, before raising Row_Removed.
 */
using System;
using System.Windows.Forms;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Button = Almevan.Shared.UI.Button;

namespace Almevan.Shared.HL7.UI
{
    /// <summary>
    /// HL7 message player: the play list of message files, the record/play/stop/options buttons, the progress
    /// of the file played and the current connection.
    /// </summary>
    public class HL7MessagePlayerControl : GenericDialogControl, IHL7MessagePlayerControlView
    {
        #region Members

        private readonly HL7MessagePlayerControlPresenter _presenter;
        private readonly ListBox _lstFiles;
        private readonly ProgressBar _prgPlaying;
        private readonly ProgressBar _prgRecording;
        private readonly Label _lblPlaying;
        private readonly Label _lblConnection;
        private readonly Button _btnRecord;
        private readonly Button _btnPlay;
        private readonly Button _btnStop;
        private readonly Button _btnOption;
        private readonly Button _btnAdd;
        private readonly Button _btnRemove;
        private readonly Button _btnDeleteAll;
        /// <summary>
        /// A Windows Forms timer, so UpdateView runs on the UI thread and may touch the controls
        /// directly.
        /// </summary>
        private readonly Timer _timer;
        private readonly ToolTip _toolTip = new ToolTip();
        private HL7MessagePlayerModel _messagePlayer;
        /// <summary>
        /// Modes are kept apart from the buttons' Enabled state, since the Stop button depends on
        /// the play and record modes as well as on its own.
        /// </summary>
        private HL7MessagePlayerButtonMode _playButtonMode;
        private HL7MessagePlayerButtonMode _recordButtonMode;
        private HL7MessagePlayerButtonMode _optionButtonMode;
        private HL7MessagePlayerButtonMode _stopButtonMode;

        #endregion

        #region Events

        public event EventHandler<EventArgs> Record_Clicked;
        public event EventHandler<EventArgs> Play_Clicked;
        public event EventHandler<EventArgs> Stop_Clicked;
        public event EventHandler<EventArgs> Option_Clicked;
        public event EventHandler<EventArgs> Add_Clicked;
        public event EventHandler<EventArgs> Row_Removed;
        public event EventHandler<EventArgs> DeleteAllFiles_Clicked;
        public event EventHandler<EventArgs> OpenSearchAndFilter_Clicked;

        #endregion

        #region Constructors

        public HL7MessagePlayerControl(HL7MessagePlayerControlPresenter presenter)
        {
            _presenter = presenter;

            // The list shows each file's DisplayFullName.
            _lstFiles = new ListBox { Dock = DockStyle.Fill, DisplayMember = "DisplayFullName" };
            _prgPlaying = new ProgressBar { Dock = DockStyle.Bottom, Visible = false };
            // The recording bar uses the Marquee style because the length of a recording is not
            // known.
            _prgRecording = new ProgressBar { Dock = DockStyle.Bottom, Style = ProgressBarStyle.Marquee, Visible = false };
            _lblPlaying = new Label { Dock = DockStyle.Bottom, AutoSize = false, Height = 20 };
            _lblConnection = new Label { Dock = DockStyle.Bottom, AutoSize = false, Height = 20 };
            // Refresh period of 500 ms while the timer runs.
            _timer = new Timer { Interval = 500 };

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            _btnRecord = new Button { Text = "Record" };
            _btnPlay = new Button { Text = "Play" };
            _btnStop = new Button { Text = "Stop" };
            _btnOption = new Button { Text = "Options..." };
            _btnAdd = new Button { Text = "Add files..." };
            _btnRemove = new Button { Text = "Remove" };
            _btnDeleteAll = new Button { Text = "Remove all" };
            var btnSearchAndFilter = new Button { Text = "Search and filter...", AutoSize = true };
            buttons.Controls.AddRange(new Control[] { _btnRecord, _btnPlay, _btnStop, _btnOption, _btnAdd, _btnRemove, _btnDeleteAll, btnSearchAndFilter });

            Controls.Add(_lstFiles);
            Controls.Add(_lblPlaying);
            Controls.Add(_prgPlaying);
            Controls.Add(_prgRecording);
            Controls.Add(_lblConnection);
            Controls.Add(buttons);

            _btnRecord.Click += (sender, e) => Record_Clicked?.Invoke(this, EventArgs.Empty);
            _btnPlay.Click += (sender, e) => Play_Clicked?.Invoke(this, EventArgs.Empty);
            _btnStop.Click += (sender, e) => Stop_Clicked?.Invoke(this, EventArgs.Empty);
            _btnOption.Click += (sender, e) => Option_Clicked?.Invoke(this, EventArgs.Empty);
            _btnAdd.Click += (sender, e) => Add_Clicked?.Invoke(this, EventArgs.Empty);
            _btnDeleteAll.Click += (sender, e) => DeleteAllFiles_Clicked?.Invoke(this, EventArgs.Empty);
            btnSearchAndFilter.Click += (sender, e) => OpenSearchAndFilter_Clicked?.Invoke(this, EventArgs.Empty);
            _btnRemove.Click += btnRemove_Click;
            _timer.Tick += (sender, e) => UpdateView();
            // Sets the starting button state before the presenter is registered, so the presenter
            // begins with Stop disabled.
            InitButton();

            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Properties

        public int PlayingProgressMaximum
        {
            get { return _prgPlaying.Maximum; }
            // A negative maximum becomes 0.
            set { _prgPlaying.Maximum = Math.Max(0, value); }
        }

        public int PlayingProgressValue
        {
            get { return _prgPlaying.Value; }
            // ProgressBar rejects values outside its range, so the value is clamped: with maximum
            // 50, setting 60 gives 50 and setting -5 gives the minimum.
            set { _prgPlaying.Value = Math.Max(_prgPlaying.Minimum, Math.Min(_prgPlaying.Maximum, value)); }
        }

        /// <summary>
        /// Count text built by UpdateView, such as "(3/12)", or set directly by the presenter.
        /// </summary>
        public string PlayingFileMessageQtePlayed { get; set; }

        public string PlayerFilename { get; set; }

        public bool IsPlayingProgressBarVisible
        {
            set { _prgPlaying.Visible = value; }
        }

        public bool IsRecordingProgressBarVisible
        {
            set { _prgRecording.Visible = value; }
        }

        public HL7MessagePlayerButtonMode PlayButtonMode
        {
            get { return _playButtonMode; }
            set { _playButtonMode = value; SetButton(); }
        }

        public HL7MessagePlayerButtonMode RecordButtonMode
        {
            get { return _recordButtonMode; }
            set { _recordButtonMode = value; SetButton(); }
        }

        public HL7MessagePlayerButtonMode OptionButtonMode
        {
            get { return _optionButtonMode; }
            set { _optionButtonMode = value; SetButton(); }
        }

        public HL7MessagePlayerButtonMode StopButtonMode
        {
            get { return _stopButtonMode; }
            set { _stopButtonMode = value; SetButton(); }
        }

        public HL7MessagePlayerModel MessagePlayer
        {
            get { return _messagePlayer; }
            // Setting the model rebinds the list and refreshes the label and progress at once.
            set { _messagePlayer = value; InitView(); }
        }

        public FileModel SelectedFile
        {
            get { return _lstFiles.SelectedItem as FileModel; }
            set { _lstFiles.SelectedItem = value; }
        }

        public bool CurrentConnectionEnabled
        {
            set { _lblConnection.Enabled = value; }
        }

        public int CurrentConnectionNumber
        {
            // The label shows only the number; its tooltip is set separately.
            set { _lblConnection.Text = value.ToString(); }
        }

        public string CurrentConnectionToolTip
        {
            set { _toolTip.SetToolTip(_lblConnection, value); }
        }

        #endregion

        #region Methods

        public HL7MessagePlayerOptionPresenter ShowHL7MessagePlayerOption(HL7MessagePlayerOptionModel data)
        {
            // The option dialog is owned by the form hosting this control, which is null if the
            // control is not on a form.
            return NavigationManager.Instance.ShowHL7MessagePlayerOption(FindForm(), data);
        }

        public void SetPlaylistReadOnly(bool _readonly)
        {
            // Only the buttons that change the list are locked; the search and filter button stays
            // usable.
            _btnAdd.Enabled = !_readonly;
            _btnRemove.Enabled = !_readonly;
            _btnDeleteAll.Enabled = !_readonly;
        }

        public void IncrementProgression(int value)
        {
            // Goes through PlayingProgressValue so the sum is clamped to the bar's maximum.
            PlayingProgressValue = _prgPlaying.Value + value;
        }

        public void ResetProgression()
        {
            _prgPlaying.Value = _prgPlaying.Minimum;
        }

        public void CloseMessagePlayer()
        {
            // Closes the hosting form, since this is a control; when it is not hosted, nothing
            // happens.
            Form form = FindForm();
            if (form != null)
            {
                form.Close();
            }
        }

        public void ResetAllBindings()
        {
            InitView();
        }

        public void InitView()
        {
            // The binding is dropped first so that replacing or reloading the Files list takes
            // effect.
            _lstFiles.DataSource = null;
            if (_messagePlayer != null)
            {
                _lstFiles.DataSource = _messagePlayer.Files;
                // Setting DataSource to null resets DisplayMember, so it is set again after
                // rebinding.
                _lstFiles.DisplayMember = "DisplayFullName";
            }
            UpdateView();
        }

        public void UpdateView()
        {
            // The presenter writes what the player does on the player model.
            if (_messagePlayer != null)
            {
                PlayerFilename = _messagePlayer.PlayerFilename;
                // No messages gives empty text; recording shows the file count, such as "(7)";
                // playing shows progress over total, such as 3 of 12 as "(3/12)".
                PlayingFileMessageQtePlayed = _messagePlayer.FileMessageCount <= 0 ? string.Empty
                    : _messagePlayer.Type == HL7MessagePlayerType.Recording ? string.Format("({0})", _messagePlayer.FileMessageCount)
                    : string.Format("({0}/{1})", _messagePlayer.PlayerProgressionValue, _messagePlayer.TotalMessagesCount);
                // The maximum is set before the value so the value is clamped against the new
                // range: with an old maximum of 10, a new maximum of 100 and a value of 40, the
                // reverse order would clamp it to 10.
                PlayingProgressMaximum = _messagePlayer.PlayerProgressionMaximum;
                PlayingProgressValue = _messagePlayer.PlayerProgressionValue;
            }
            // Without a model, the label still uses whatever the presenter last stored in these
            // two properties.
            _lblPlaying.Text = string.IsNullOrEmpty(PlayerFilename) ? PlayingFileMessageQtePlayed : PlayerFilename + " " + PlayingFileMessageQtePlayed;
        }

        public void InitButton()
        {
            // Play, record and options start usable and Stop starts disabled.
            _playButtonMode = HL7MessagePlayerButtonMode.Waiting;
            _recordButtonMode = HL7MessagePlayerButtonMode.Waiting;
            _optionButtonMode = HL7MessagePlayerButtonMode.Waiting;
            _stopButtonMode = HL7MessagePlayerButtonMode.Disabled;
            SetButton();
        }

        public void SetButton()
        {
            _btnPlay.Enabled = _playButtonMode != HL7MessagePlayerButtonMode.Disabled;
            _btnRecord.Enabled = _recordButtonMode != HL7MessagePlayerButtonMode.Disabled;
            _btnOption.Enabled = _optionButtonMode != HL7MessagePlayerButtonMode.Disabled;
            // Stop is enabled if its own mode allows it or if either play or record is Activated,
            // so a running session can always be stopped.
            _btnStop.Enabled = _stopButtonMode != HL7MessagePlayerButtonMode.Disabled || _playButtonMode == HL7MessagePlayerButtonMode.Activated || _recordButtonMode == HL7MessagePlayerButtonMode.Activated;
        }

        public void StartTimer()
        {
            _timer.Start();
        }

        public void StopTimer()
        {
            _timer.Stop();
        }

        #endregion

        #region Private methods

        private void btnRemove_Click(object sender, EventArgs e)
        {
            FileModel file = SelectedFile;
            // Needs a selected file and a model with a list; the event is raised after the removal
            // so the presenter sees the shortened list.
            if (file != null && _messagePlayer != null && _messagePlayer.Files != null)
            {
                _messagePlayer.Files.Remove(file);
                Row_Removed?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}

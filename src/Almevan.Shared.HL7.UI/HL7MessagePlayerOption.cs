/*
 * Builds an options window with a Play tab and a Record tab of label and text box pairs bound to
 * the option model, plus OK and Cancel buttons. The constructor builds the fixed controls and then
 * registers the window with its presenter. The bound fields are only created when a model is
 * assigned through MessagePlayerOptionModel, which rebuilds both tabs. Each text box writes its
 * text into the model when it validates and then raises Option_Changed with that same model.
 * Button clicks are forwarded as events, and the selected tab is read and set through
 * HL7MessagePlayerOptionType.
 */
using System;
using System.Windows.Forms;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Button = Almevan.Shared.UI.Button;
using TabControl = System.Windows.Forms.TabControl;
using TabPage = System.Windows.Forms.TabPage;

namespace Almevan.Shared.HL7.UI
{
    /// <summary>
    /// Options dialog of the HL7 message player: where the messages are played to, where they are recorded from,
    /// and how the recorded files are split. A value refused by the presenter keeps its previous value.
    /// </summary>
    public class HL7MessagePlayerOption : BaseForm, IHL7MessagePlayerOptionView
    {
        #region Members

        private readonly HL7MessagePlayerOptionPresenter _presenter;
        private readonly TabControl _tabOptions;
        private readonly TabPage _tabPlay;
        private readonly TabPage _tabRecord;
        /// <summary>
        /// Data source of every text box binding. It is replaced only through
        /// MessagePlayerOptionModel, which rebuilds the fields so no box stays bound to an older
        /// model.
        /// </summary>
        private HL7MessagePlayerOptionModel _messagePlayerOptionModel;

        #endregion

        #region Events

        public event EventHandler<EventArgs> Ok_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;
        public event EventHandler<EventArgs> Browse_Clicked;
        /// <summary>
        /// Raised from each text box's Validated event, after the binding has written the text into
        /// the model, so handlers read the new value from the arguments.
        /// </summary>
        public event EventHandler<HL7MessagePlayerOptionEventArgs> Option_Changed;

        #endregion

        #region Constructors

        public HL7MessagePlayerOption(HL7MessagePlayerOptionPresenter presenter)
        {
            _presenter = presenter;
            Size = new System.Drawing.Size(420, 320);
            _tabOptions = new TabControl { Dock = DockStyle.Fill };
            _tabPlay = new TabPage("Play");
            _tabRecord = new TabPage("Record");
            _tabOptions.TabPages.Add(_tabPlay);
            _tabOptions.TabPages.Add(_tabRecord);
            // With RightToLeft flow the first control added sits at the right edge, so adding
            // Cancel before OK shows OK on the left and Cancel on the right.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var btnOk = new Button { Text = "OK", AutoSize = true };
            var btnCancel = new Button { Text = "Cancel", AutoSize = true };
            buttons.Controls.AddRange(new Control[] { btnCancel, btnOk });
            Controls.Add(_tabOptions);
            // The button panel is added last, so it is docked first and takes its strip at the
            // bottom; the filling tab control then gets only the space left and does not run under
            // the buttons.
            Controls.Add(buttons);
            btnOk.Click += (sender, e) => Ok_Clicked?.Invoke(this, EventArgs.Empty);
            btnCancel.Click += (sender, e) => Cancel_Clicked?.Invoke(this, EventArgs.Empty);

            // Comes after every control is built, so anything the presenter sets while
            // registering, such as the model or the selected tab, finds the tab pages in place.
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Properties

        public HL7MessagePlayerOptionModel MessagePlayerOptionModel
        {
            get { return _messagePlayerOptionModel; }
            set
            {
                _messagePlayerOptionModel = value;
                // Assigning a model rebuilds every field bound to it; assigning null leaves both
                // tabs empty.
                ResetAllBindings();
            }
        }

        public HL7MessagePlayerOptionType HL7MessagePlayerOptionType
        {
            // Any tab but Record, including no selection, reads as Play; the setter maps Record to
            // the Record tab and every other value to the Play tab.
            get { return _tabOptions.SelectedTab == _tabRecord ? HL7MessagePlayerOptionType.Record : HL7MessagePlayerOptionType.Play; }
            set { _tabOptions.SelectedTab = value == HL7MessagePlayerOptionType.Record ? _tabRecord : _tabPlay; }
        }

        #endregion

        #region Methods

        public void CloseHL7MessagePlayerOptionDialog()
        {
            Close();
        }

        /// <summary>
        /// Shows the options of the message replayer only, or those of the player and recorder.
        /// </summary>
        /// <param name="isMessageReplayer">True for the message replayer.</param>
        public void SetControlsVisibility(bool isMessageReplayer)
        {
            // The Record tab is only ever removed, never added back, so a later call with false
            // does not restore it; the Contains check makes repeated calls harmless.
            if (isMessageReplayer && _tabOptions.TabPages.Contains(_tabRecord))
            {
                _tabOptions.TabPages.Remove(_tabRecord);
            }
        }

        public void ResetAllBindings()
        {
            // Clearing first discards the old text boxes together with their bindings; on a null
            // model the method stops here with both tabs empty.
            _tabPlay.Controls.Clear();
            _tabRecord.Controls.Clear();
            if (_messagePlayerOptionModel == null)
            {
                return;
            }
            // The second argument is the row within the tab; rows are 30 pixels apart and numbered
            // from 0 on each tab.
            AddField(_tabPlay, 0, "Destination address", nameof(HL7MessagePlayerOptionModel.DestinationAddress));
            AddField(_tabPlay, 1, "Destination port", nameof(HL7MessagePlayerOptionModel.DestinationPort));
            AddField(_tabRecord, 0, "Listening address", nameof(HL7MessagePlayerOptionModel.ListeningAddress));
            AddField(_tabRecord, 1, "Listening port", nameof(HL7MessagePlayerOptionModel.ListeningPort));
            AddField(_tabRecord, 2, "Messages per file", nameof(HL7MessagePlayerOptionModel.SplitFileCount));
            AddField(_tabRecord, 3, "File size (MB)", nameof(HL7MessagePlayerOptionModel.SplitFileSize));
        }

        private void AddField(TabPage page, int row, string label, string propertyName)
        {
            // Row 2, for example, puts the label at top 75 and the text box at 72; the box starts
            // three pixels higher so its text lines up with the label.
            var lbl = new Label { Text = label, Left = 10, Top = 15 + row * 30, Width = 130 };
            var txt = new TextBox { Left = 150, Top = 12 + row * 30, Width = 220 };
            // Binds Text to the named model property with formatting off; OnValidation writes the
            // text back only when the box loses focus and validates, not on each keystroke.
            txt.DataBindings.Add("Text", _messagePlayerOptionModel, propertyName, false, DataSourceUpdateMode.OnValidation);
            // Validated follows the Validating step in which the binding writes back, so the model
            // sent here already holds the edit; it is raised on each validation, even when the
            // text did not change.
            txt.Validated += (sender, e) => Option_Changed?.Invoke(this, new HL7MessagePlayerOptionEventArgs(_messagePlayerOptionModel));
            page.Controls.Add(lbl);
            page.Controls.Add(txt);
        }

        #endregion
    }
}

/*
 * Builds a one-line text prompt from a SimpleTextEntryArgs: a label, a text box pre-filled with
 * the default text, and up to three buttons in a bottom flow panel. Each button carries its
 * DialogResult, so clicking it closes the dialog with that result, and GetUserText reads the text
 * afterwards. Buttons flagged as text-mandatory are enabled or disabled again on every text
 * change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Dialog asking one text (a name …): title, label and default text, and up to three buttons, each closing
    /// the dialog with its dialog result; a button whose text is mandatory is enabled only while the text is not empty.
    /// </summary>
    public class SimpleTextEntry : BaseForm
    {
        #region Member Variables
        private readonly SimpleTextEntryArgs _args;
        /// <summary>
        /// Pairs each button with whether it needs non-blank text to be enabled.
        /// </summary>
        private readonly List<KeyValuePair<System.Windows.Forms.Button, bool>> _buttons = new List<KeyValuePair<System.Windows.Forms.Button, bool>>();
        private Label lblText;
        private TextBox txtText;
        private FlowLayoutPanel flpButtons;
        #endregion

        #region Constructor

        public SimpleTextEntry(SimpleTextEntryArgs args)
        {
            // A null args falls back to a default instance, so later code reads _args without null
            // checks.
            _args = args ?? new SimpleTextEntryArgs();
            InitializeControls();
            // This explicit call is needed because the default text is set before the TextChanged
            // handler is attached. Without it, the mandatory rule would not apply until the first
            // edit.
            UpdateButtons();
        }

        #endregion

        #region Methods

        /// <summary>
        /// The text entered.
        /// </summary>
        public string GetUserText()
        {
            return txtText.Text;
        }

        private void AddButton(string text, DialogResult dialogResult, bool textMandatory)
        {
            // A slot with no result and no text adds nothing. A slot with text but
            // DialogResult.None still gets a button, and that button does not close the dialog.
            if (dialogResult == DialogResult.None && string.IsNullOrEmpty(text))
            {
                return;
            }

            // With no text, the result's name is shown, e.g. DialogResult.OK gives "OK". Only the
            // first button added is highlighted, which is slot 3 when that slot is used.
            Button button = new Button
            {
                Text = string.IsNullOrEmpty(text) ? dialogResult.ToString() : text,
                DialogResult = dialogResult,
                Size = new Size(75, 23),
                ButtonStyle = _buttons.Count == 0 ? ButtonStyle.Highlight : ButtonStyle.Normal
            };
            _buttons.Add(new KeyValuePair<System.Windows.Forms.Button, bool>(button, textMandatory));
            flpButtons.Controls.Add(button);

            // The first OK button added answers Enter and the first Cancel button answers Escape.
            // Slots are added from 3 down to 1, so the higher slot wins when two share a result.
            if (dialogResult == DialogResult.OK && AcceptButton == null)
            {
                AcceptButton = button;
            }
            if (dialogResult == DialogResult.Cancel && CancelButton == null)
            {
                CancelButton = button;
            }
        }

        private void UpdateButtons()
        {
            foreach (KeyValuePair<System.Windows.Forms.Button, bool> button in _buttons)
            {
                // Whitespace counts as blank. With the text "  ", a mandatory button is disabled
                // and a non-mandatory one stays enabled.
                button.Key.Enabled = !button.Value || !string.IsNullOrWhiteSpace(txtText.Text);
            }
        }

        private void InitializeControls()
        {
            lblText = new Label { AutoSize = true, Location = new Point(10, 12), Name = "lblText", Text = _args.Label ?? string.Empty };
            txtText = new TextBox
            {
                Location = new Point(10, 32),
                Size = new Size(360, 20),
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                Name = "txtText",
                Text = _args.DefaultText ?? string.Empty
            };
            txtText.TextChanged += txtText_TextChanged;
            flpButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36, Name = "flpButtons", Padding = new Padding(4) };

            Controls.Add(lblText);
            Controls.Add(txtText);
            Controls.Add(flpButtons);

            // Right to left: the last button is added first
            AddButton(_args.Button3Text, _args.Button3DialogResult, _args.Button3TextMandatory);
            AddButton(_args.Button2Text, _args.Button2DialogResult, _args.Button2TextMandatory);
            AddButton(_args.Button1Text, _args.Button1DialogResult, _args.Button1TextMandatory);
            // Restores the list to slot order 1, 2, 3. The right-to-left panel still shows slot 1
            // leftmost.
            _buttons.Reverse();

            BackColor = Color.White;
            ClientSize = new Size(380, 100);
            FormBorderStyle = _args.Resizable ? FormBorderStyle.Sizable : FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SimpleTextEntry";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = _args.Title ?? string.Empty;
        }

        #endregion

        #region Event Handlers

        private void txtText_TextChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Bar of push buttons, one per text, of which one is selected; an add button ends the bar, a right click
    /// on a button removes it and a button dragged onto another moves to its place.
    /// </summary>
    public class ActionPushButtonBar : UserControl
    {
        #region Member Variables
        private readonly FlowLayoutPanel _flpButtons;
        private readonly System.Windows.Forms.Button _btnAdd;
        private StringCollection _buttonTexts;
        private int _selectionIndex = -1;
        private Color _borderColor = Color.DarkGray;
        private List<string> _buttonDescriptions;
        private readonly ToolTip _toolTip = new ToolTip();
        #endregion

        #region Events

        /// <summary>
        /// Raised when the selected button changed.
        /// </summary>
        public event EventHandler SelectedIndexChanged;

        /// <summary>
        /// Raised when the add button is clicked.
        /// </summary>
        public event EventHandler AddClicked;

        /// <summary>
        /// Raised when the removal of a button is asked, with its index.
        /// </summary>
        public event EventHandler<IndexEventArgs> RemoveClicked;

        /// <summary>
        /// Raised when a button was dragged to another place, with its old and new index.
        /// </summary>
        public event EventHandler<IndexChangedEventArgs> ButtonIndexChanged;

        #endregion

        #region Constructor

        /// <summary>
        /// Create an empty bar.
        /// </summary>
        public ActionPushButtonBar()
        {
            _flpButtons = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = true, Margin = new Padding(0) };
            _btnAdd = new System.Windows.Forms.Button { Text = "+", Width = 24, Height = 23, FlatStyle = FlatStyle.Flat, Margin = new Padding(1) };
            _btnAdd.Click += BtnAdd_Click;
            Controls.Add(_flpButtons);
            UpdateButtons();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets the texts of the buttons.
        /// </summary>
        public StringCollection ButtonTexts
        {
            get
            {
                return _buttonTexts;
            }
            set
            {
                _buttonTexts = value;
                if (_selectionIndex >= (value?.Count ?? 0))
                {
                    _selectionIndex = (value?.Count ?? 0) - 1;
                }
                if (_selectionIndex < 0 && (value?.Count ?? 0) > 0)
                {
                    // A bar of buttons has one selected: the first, until another is chosen.
                    _selectionIndex = 0;
                }
                UpdateButtons();
            }
        }

        /// <summary>
        /// Gets/sets the index of the selected button (-1: none).
        /// </summary>
        public int SelectionIndex
        {
            get
            {
                return _selectionIndex;
            }
            set
            {
                if (_selectionIndex == value)
                {
                    return;
                }
                _selectionIndex = value;
                UpdateSelection();
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets/sets the border color of the buttons.
        /// </summary>
        public Color BorderColor
        {
            get
            {
                return _borderColor;
            }
            set
            {
                _borderColor = value;
                UpdateButtons();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Add a button at the end of the bar.
        /// </summary>
        public void Add(string text)
        {
            if (_buttonTexts == null)
            {
                _buttonTexts = new StringCollection();
            }
            _buttonTexts.Add(text);
            UpdateButtons();
        }

        /// <summary>
        /// Change the text of a button.
        /// </summary>
        public void SetButtonText(int index, string text)
        {
            if (_buttonTexts != null && index >= 0 && index < _buttonTexts.Count)
            {
                _buttonTexts[index] = text;
                UpdateButtons();
            }
        }

        /// <summary>
        /// Give the buttons their descriptions, shown as their tool tips (in button order).
        /// </summary>
        public void SetButtonDescriptions(List<string> descriptions)
        {
            _buttonDescriptions = descriptions;
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            _flpButtons.SuspendLayout();
            _flpButtons.Controls.Remove(_btnAdd);
            while (_flpButtons.Controls.Count > 0)
            {
                _flpButtons.Controls[0].Dispose();
            }

            for (int i = 0; i < (_buttonTexts?.Count ?? 0); i++)
            {
                CheckBox button = new CheckBox
                {
                    Appearance = Appearance.Button,
                    AutoSize = true,
                    Text = _buttonTexts[i],
                    Tag = i,
                    FlatStyle = FlatStyle.Flat,
                    AllowDrop = true,
                    AutoCheck = false,
                    Margin = new Padding(1)
                };
                button.FlatAppearance.BorderColor = _borderColor;
                if (_buttonDescriptions != null && i < _buttonDescriptions.Count)
                {
                    _toolTip.SetToolTip(button, _buttonDescriptions[i]);
                }
                button.MouseDown += Button_MouseDown;
                button.DragEnter += Button_DragEnter;
                button.DragDrop += Button_DragDrop;
                _flpButtons.Controls.Add(button);
            }
            _btnAdd.FlatAppearance.BorderColor = _borderColor;
            _flpButtons.Controls.Add(_btnAdd);
            _flpButtons.ResumeLayout(true);
            UpdateSelection();
        }

        private void UpdateSelection()
        {
            foreach (Control control in _flpButtons.Controls)
            {
                CheckBox button = control as CheckBox;
                if (button != null)
                {
                    button.Checked = (int)button.Tag == _selectionIndex;
                }
            }
        }

        #endregion

        #region Event Handling

        private void BtnAdd_Click(object sender, EventArgs e)
        {
            AddClicked?.Invoke(this, EventArgs.Empty);
        }

        private void Button_MouseDown(object sender, MouseEventArgs e)
        {
            int index = (int)((Control)sender).Tag;
            if (e.Button == MouseButtons.Right)
            {
                RemoveClicked?.Invoke(this, new IndexEventArgs(index));
                return;
            }

            SelectionIndex = index;
            if (e.Button == MouseButtons.Left)
            {
                ((Control)sender).DoDragDrop(index, DragDropEffects.Move);
            }
        }

        private void Button_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(typeof(int)) ? DragDropEffects.Move : DragDropEffects.None;
        }

        private void Button_DragDrop(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(typeof(int)))
            {
                return;
            }

            int oldIndex = (int)e.Data.GetData(typeof(int));
            int newIndex = (int)((Control)sender).Tag;
            if (oldIndex != newIndex)
            {
                ButtonIndexChanged?.Invoke(this, new IndexChangedEventArgs(oldIndex, newIndex));
            }
        }

        #endregion
    }
}

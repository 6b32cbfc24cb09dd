// Stand-in for AutocompleteMenuNS.AutocompleteMenu (AutocompleteMenu library, not served by a package registry):
// a component that, while the user types in its target control, shows a drop-down list of the items
// starting with the word before the caret and inserts the one chosen (Enter, Tab or double click).
namespace AutocompleteMenuNS
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Autocomplete drop-down list for a text control.
    /// </summary>
    public class AutocompleteMenu : Component
    {
        #region Constants

        /// <summary>The fewest characters typed before the list appears.</summary>
        private const int MinFragmentLength = 2;

        /// <summary>The most items shown without scrolling.</summary>
        private const int MaxVisibleItems = 10;

        #endregion Constants

        #region Fields

        private readonly ListBox _list = new ListBox();
        private readonly ToolStripDropDown _dropDown = new ToolStripDropDown();
        private readonly Timer _timer = new Timer();
        private List<AutocompleteItem> _sourceItems = new List<AutocompleteItem>();
        private ITextBoxWrapper _targetControlWrapper;
        private Colors _colors = new Colors();
        private Font _font = SystemFonts.DefaultFont;
        private int _fragmentStart;
        private int _fragmentLength;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AutocompleteMenu"/> class.
        /// </summary>
        public AutocompleteMenu()
        {
            this._list.BorderStyle = BorderStyle.None;
            this._list.DrawMode = DrawMode.OwnerDrawFixed;
            this._list.IntegralHeight = false;
            this._list.DrawItem += this.List_DrawItem;
            this._list.DoubleClick += (sender, e) => this.InsertSelected();

            ToolStripControlHost host = new ToolStripControlHost(this._list) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false };
            this._dropDown.AutoClose = false;
            this._dropDown.AutoSize = false;
            this._dropDown.DropShadowEnabled = false;
            this._dropDown.Padding = Padding.Empty;
            this._dropDown.Items.Add(host);

            this.AppearInterval = 500;
            this._timer.Tick += this.Timer_Tick;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the delay, in milliseconds, between a key typed and the list appearing.
        /// </summary>
        public int AppearInterval
        {
            get { return this._timer.Interval; }
            set { this._timer.Interval = Math.Max(1, value); }
        }

        /// <summary>
        /// Gets or sets the colours of the list; null keeps the system colours.
        /// </summary>
        public Colors Colors
        {
            get { return this._colors; }
            set { this._colors = value ?? new Colors(); }
        }

        /// <summary>
        /// Gets or sets the font of the list.
        /// </summary>
        public Font Font
        {
            get { return this._font; }
            set { this._font = value ?? SystemFonts.DefaultFont; }
        }

        /// <summary>
        /// Gets or sets the images of the items (by <see cref="AutocompleteItem.ImageIndex"/>).
        /// </summary>
        public ImageList ImageList { get; set; }

        /// <summary>
        /// Gets or sets the items as plain strings.
        /// </summary>
        public string[] Items
        {
            get { return this._sourceItems.Select(item => item.Text).ToArray(); }
            set { this.SetAutocompleteItems((value ?? new string[0]).Select(text => new SnippetAutocompleteItem(text)).ToList<AutocompleteItem>()); }
        }

        /// <summary>
        /// Gets or sets the control completed; null detaches the menu.
        /// </summary>
        public ITextBoxWrapper TargetControlWrapper
        {
            get
            {
                return this._targetControlWrapper;
            }

            set
            {
                if (this._targetControlWrapper != null)
                {
                    this._targetControlWrapper.TargetControl.KeyDown -= this.Target_KeyDown;
                    this._targetControlWrapper.TargetControl.KeyPress -= this.Target_KeyPress;
                    this._targetControlWrapper.TargetControl.LostFocus -= this.Target_LostFocus;
                }

                this.Close();
                this._targetControlWrapper = value;

                if (this._targetControlWrapper != null)
                {
                    this._targetControlWrapper.TargetControl.KeyDown += this.Target_KeyDown;
                    this._targetControlWrapper.TargetControl.KeyPress += this.Target_KeyPress;
                    this._targetControlWrapper.TargetControl.LostFocus += this.Target_LostFocus;
                }
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Sets the items proposed.
        /// </summary>
        /// <param name="items">The items.</param>
        public void SetAutocompleteItems(IEnumerable<AutocompleteItem> items)
        {
            this._sourceItems = items == null ? new List<AutocompleteItem>() : items.ToList();
        }

        /// <summary>
        /// Closes the list.
        /// </summary>
        public void Close()
        {
            this._timer.Stop();
            if (this._dropDown.Visible)
            {
                this._dropDown.Close();
            }
        }

        /// <summary>
        /// Releases the list and the timer.
        /// </summary>
        /// <param name="disposing">True to release managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.TargetControlWrapper = null;
                this._timer.Dispose();
                this._dropDown.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion Methods

        #region Private methods

        /// <summary>
        /// Shows the items matching the word before the caret, or closes the list when none does.
        /// </summary>
        private void ShowMatches()
        {
            ITextBoxWrapper target = this._targetControlWrapper;
            if (target == null || !target.TargetControl.Focused)
            {
                this.Close();
                return;
            }

            string text = target.Text;
            int caret = Math.Min(target.SelectionStart, text.Length);
            int start = caret;
            while (start > 0 && (char.IsLetterOrDigit(text[start - 1]) || text[start - 1] == '_' || text[start - 1] == '$'))
            {
                start--;
            }

            string fragment = text.Substring(start, caret - start);
            List<AutocompleteItem> matches = fragment.Length < MinFragmentLength
                ? new List<AutocompleteItem>()
                : this._sourceItems.Where(item => item.Matches(fragment)).ToList();

            if (matches.Count == 0)
            {
                this.Close();
                return;
            }

            this._fragmentStart = start;
            this._fragmentLength = caret - start;

            this._list.BeginUpdate();
            this._list.Items.Clear();
            this._list.Items.AddRange(matches.ToArray<object>());
            this._list.SelectedIndex = 0;
            this._list.EndUpdate();

            this._list.Font = this.Font;
            this._list.BackColor = this.Colors.BackColor;
            this._list.ItemHeight = Math.Max(this.Font.Height, this.ImageList != null ? this.ImageList.ImageSize.Height : 0) + 2;
            Size size = new Size(200, this._list.ItemHeight * Math.Min(matches.Count, MaxVisibleItems) + 2);
            this._list.Size = size;
            this._dropDown.Items[0].Size = size;
            this._dropDown.Size = size;

            Point location = target.GetPositionFromCharIndex(start);
            location.Offset(0, this.Font.Height + 2);
            this._dropDown.Show(target.TargetControl, location);
        }

        /// <summary>
        /// Replaces the typed fragment by the selected item.
        /// </summary>
        private void InsertSelected()
        {
            AutocompleteItem item = this._list.SelectedItem as AutocompleteItem;
            ITextBoxWrapper target = this._targetControlWrapper;
            this.Close();
            if (item == null || target == null)
            {
                return;
            }

            target.SelectionStart = this._fragmentStart;
            target.SelectionLength = this._fragmentLength;
            target.SelectedText = item.GetTextForReplace();
            target.SelectionStart = this._fragmentStart + item.GetCaretOffset();
            target.SelectionLength = 0;
        }

        /// <summary>
        /// Moves the selection of the list by the given number of items.
        /// </summary>
        /// <param name="delta">The move.</param>
        private void MoveSelection(int delta)
        {
            int index = this._list.SelectedIndex + delta;
            this._list.SelectedIndex = Math.Max(0, Math.Min(this._list.Items.Count - 1, index));
        }

        #endregion Private methods

        #region Event handlers

        /// <summary>
        /// Handles the navigation keys while the list is shown.
        /// </summary>
        /// <param name="sender">The target control.</param>
        /// <param name="e">The key.</param>
        private void Target_KeyDown(object sender, KeyEventArgs e)
        {
            if (!this._dropDown.Visible)
            {
                return;
            }

            switch (e.KeyCode)
            {
                case Keys.Down:
                    this.MoveSelection(1);
                    break;
                case Keys.Up:
                    this.MoveSelection(-1);
                    break;
                case Keys.PageDown:
                    this.MoveSelection(MaxVisibleItems);
                    break;
                case Keys.PageUp:
                    this.MoveSelection(-MaxVisibleItems);
                    break;
                case Keys.Enter:
                case Keys.Tab:
                    this.InsertSelected();
                    break;
                case Keys.Escape:
                    this.Close();
                    break;
                default:
                    return;
            }

            e.Handled = true;
            e.SuppressKeyPress = true;
        }

        /// <summary>
        /// Waits <see cref="AppearInterval"/> after a typed character before looking for matches.
        /// </summary>
        /// <param name="sender">The target control.</param>
        /// <param name="e">The key.</param>
        private void Target_KeyPress(object sender, KeyPressEventArgs e)
        {
            this._timer.Stop();
            this._timer.Start();
        }

        /// <summary>
        /// Closes the list when the target control loses the focus.
        /// </summary>
        /// <param name="sender">The target control.</param>
        /// <param name="e">The event arguments.</param>
        private void Target_LostFocus(object sender, EventArgs e)
        {
            if (!this._list.Focused)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Looks for matches once the user paused typing.
        /// </summary>
        /// <param name="sender">The timer.</param>
        /// <param name="e">The event arguments.</param>
        private void Timer_Tick(object sender, EventArgs e)
        {
            this._timer.Stop();
            this.ShowMatches();
        }

        /// <summary>
        /// Draws an item with its image and the menu colours.
        /// </summary>
        /// <param name="sender">The list.</param>
        /// <param name="e">The drawing arguments.</param>
        private void List_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0)
            {
                return;
            }

            AutocompleteItem item = (AutocompleteItem)this._list.Items[e.Index];
            bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
            using (Brush back = new SolidBrush(selected ? this.Colors.SelectedBackColor : this.Colors.BackColor))
            {
                e.Graphics.FillRectangle(back, e.Bounds);
            }

            int textLeft = e.Bounds.Left + 2;
            if (this.ImageList != null)
            {
                if (item.ImageIndex >= 0 && item.ImageIndex < this.ImageList.Images.Count)
                {
                    e.Graphics.DrawImage(this.ImageList.Images[item.ImageIndex], e.Bounds.Left + 1, e.Bounds.Top + 1);
                }

                textLeft += this.ImageList.ImageSize.Width + 2;
            }

            TextRenderer.DrawText(e.Graphics, item.MenuText, this.Font, new Point(textLeft, e.Bounds.Top + 1), selected ? this.Colors.SelectedForeColor : this.Colors.ForeColor);
        }

        #endregion Event handlers
    }
}

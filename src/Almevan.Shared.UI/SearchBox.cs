/*
 * A single-line search input built from a borderless text box, a grey placeholder label, and
 * search, clear and context-menu image buttons. The _searchMode flag drives the buttons: it is
 * false while the user edits and true after a search or a menu pick. While it is true the search
 * button is hidden and the clear button may show; while it is false the reverse applies. A search
 * is raised by the search button, the Return key, or a debounce timer that fires TextChangedDelay
 * milliseconds after the last edit. The Manage*Visibility methods recompute each element from the
 * current flags, and ManageVisibility runs all four.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.UI.Properties;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;

namespace Almevan.Shared.UI
{
    public partial class SearchBox : UserControl
    {
        #region Events

        public event EventHandler<SearchStringEventArgs> Search_Clicked;
        public event EventHandler<EventArgs> Clear_Clicked;
        public event EventHandler<TextBoxContextMenuItemClickedEventArgs> ContextMenuItem_Clicked;

        #endregion

        #region Ctors

        public SearchBox()
        {
            InitializeComponent();
            InitializeDisplay();
        }

        #endregion

        #region Method Overrides

        /// <summary>
        /// The visibility of every element is recomputed once the designer-set properties are in
        /// place.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            
            ManageVisibility();
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);

            lblNullText.Visible = false;
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);

            ManageNullTextVisibility();
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Return searches only while the search button is enabled and no search is active, so
        /// pressing Return again after a search does nothing until the text changes.
        /// </summary>
        private void textBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (SearchButtonEnabled && !_searchMode && e.KeyCode == Keys.Return)
            {
                OnSearch_Clicked();
            }
        }

        /// <summary>
        /// The label sits over the text box, so a click on it would otherwise never reach the text
        /// box; focusing it lets the user type straight away.
        /// </summary>
        private void lblNullText_Click(object sender, EventArgs e)
        {
            lblNullText.Visible = false;
            textBox.Focus();
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            OnSearch_Clicked();
        }

        /// <summary>
        /// Button Location is relative to this control, so it is converted to screen coordinates
        /// and moved down by the button height. For example, with the control's origin at screen
        /// (100,200), the button at (269,3) and a height of 15, the menu opens at (369,218).
        /// </summary>
        private void btnContextMenu_Click(object sender, EventArgs e)
        {
            if (ContextMenuStrip != null)
            {
                Point pointOnScreen = this.PointToScreen(btnContextMenu.Location);
                ContextMenuStrip.Show(new Point(pointOnScreen.X, pointOnScreen.Y + btnContextMenu.Height));
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            OnClear_Clicked();
        }

        /// <summary>
        /// Reports the current search text together with the Tag that the ContextMenuItems setter
        /// copied from the dictionary value.
        /// </summary>
        private void toolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            if (menuItem != null)
            {
                OnContextMenuItem_Clicked(this.Text, menuItem.Tag);
            }
        }

        /// <summary>
        /// Editing after a search leaves search mode. The check on btnSearch being hidden stands in
        /// for "a search is active", and when it holds the search button comes back.
        /// </summary>
        private void textBox_TextChanged(object sender, EventArgs e)
        {
            if (SearchButtonEnabled && !btnSearch.Visible)
            {
                _searchMode = false;
                ManageSearchButtonVisibility();
            }

            // The timer is created on first use with the delay current at that moment. Stop then
            // Start restarts the countdown. For example, with a 500 ms delay and a keystroke every
            // 200 ms, Tick comes only 500 ms after the last key.
            if (TextChangedDelay > 0)
            {
                if (_textChangedTimer == null)
                {
                    _textChangedTimer = new Timer()
                    {
                        Interval = TextChangedDelay
                    };

                    _textChangedTimer.Tick += textChangedTimer_Tick;
                }

                _textChangedTimer.Stop();
                _textChangedTimer.Start();
            }
        }

        /// <summary>
        /// BeginInvoke defers the check until the focus change has finished, so textBox.Focused
        /// reflects the new state when the placeholder is decided.
        /// </summary>
        private void textBox_Enter(object sender, EventArgs e)
        {
            this.BeginInvoke(new MethodInvoker(() =>
            {
                ManageNullTextVisibility();
            }));
        }

        private void textBox_Leave(object sender, EventArgs e)
        {
            this.BeginInvoke(new MethodInvoker(() =>
            {
               ManageNullTextVisibility(); 
            }));
        }

        /// <summary>
        /// This uses the same condition as the Return key, so a delayed search never fires while
        /// the search button is off or a search is already active.
        /// </summary>
        private void textChangedTimer_Tick(object sender, EventArgs e)
        {
            if (SearchButtonEnabled && !_searchMode)
            {
                OnSearch_Clicked();
            }
        }

        #endregion

        #region Properties

        [Category("Behavior")]
        [DefaultValue(AutoCompleteSource.None)]
        public AutoCompleteSource AutoCompleteSource
        {
            get
            {
                return this.textBox.AutoCompleteSource;
            }
            set
            {
                textBox.AutoCompleteSource = value;
            }
        }

        /// <summary>
        /// Even when enabled, the clear button shows only in search mode.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool ClearButtonEnabled
        {
            get
            {
                return _clearButtonEnabled;
            }
            set
            {
                _clearButtonEnabled = value;
                ManageClearButtonVisibility();
            }
        }

        /// <summary>
        /// When true, OnClear_Clicked follows the clear with a search on the now empty text.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool AutoSearchOnClearButton
        {
            get
            {
                return _autoSearchOnClearButton;
            }
            set
            {
                _autoSearchOnClearButton = value;
            }
        }

        /// <summary>
        /// This setter is write-only. The first assignment creates the menu strip; each later one
        /// detaches and removes the old items through MenuUtil. Each key becomes an item's text and
        /// each value becomes its Tag. Null or an empty dictionary leaves an empty menu, which
        /// hides the menu button.
        /// </summary>
        [DefaultValue(null)]
        public Dictionary<string, object> ContextMenuItems
        {
            set
            {
                if (ContextMenuStrip == null)
                {
                    ContextMenuStrip = new ContextMenuStrip();
                    ContextMenuStrip.RenderMode = ToolStripRenderMode.Professional;
                    ContextMenuStrip.Renderer = MenuRenderer.Instance;
                }
                else
                {
                    MenuUtil.ClearToolStripItemCollection(ContextMenuStrip.Items, toolStripMenuItem_Click);
                }                

                if (value != null)
                {
                    foreach (KeyValuePair<string, object> kvp in value)
                    {
                        ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem()
                        {
                            Text = kvp.Key,
                            Tag = kvp.Value
                        };

                        toolStripMenuItem.Click += toolStripMenuItem_Click;

                        ContextMenuStrip.Items.Add(toolStripMenuItem);
                    }
                }

                ManageContextMenuButtonVisibility();
            }
        }

        /// <summary>
        /// The placeholder text is kept in the label itself; setting it rechecks whether the label
        /// should show.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(null)]
        public string NullText
        {
            get
            {
                return lblNullText.Text;
            }
            set
            {
                lblNullText.Text = value;
                ManageNullTextVisibility();
            }
        }

        [Category("Behavior")]
        [DefaultValue(false)]
        public bool SearchButtonEnabled
        {
            get
            {
                return _searchButtonEnabled;
            }
            set
            {
                _searchButtonEnabled = value;
                ManageSearchButtonVisibility();
            }
        }

        /// <summary>
        /// Text is the inner text box's text, so assigning it raises textBox_TextChanged and may
        /// start the debounce timer.
        /// </summary>
        [Bindable(true)]
        [Category("Appearance")]
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text
        {
            get
            {
                return textBox.Text;
            }
            set
            {
                textBox.Text = value;
            }
        }

        /// <summary>
        /// Zero or a negative value turns off searching on typing; a positive value is read only
        /// when the timer is first created.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(0)]
        public int TextChangedDelay { get; set; }

        /// <summary>
        /// Any menu assignment, including the one made inside ContextMenuItems, updates the menu
        /// button.
        /// </summary>
        public override ContextMenuStrip ContextMenuStrip
        {
            get
            {
                return base.ContextMenuStrip;
            }
            set
            {
                base.ContextMenuStrip = value;
                ManageContextMenuButtonVisibility();
            }
        }

        #endregion

        #region Methods

        #region Event Raising

        /// <summary>
        /// The timer is stopped first so that a pending delayed search cannot fire again for the
        /// same text. With a custom autocomplete source, the searched text is added at the front of
        /// the suggestions unless it is already there. Search mode is set before listeners run, and
        /// the event carries the raw text even when it is empty.
        /// </summary>
        protected void OnSearch_Clicked()
        {
            if (_textChangedTimer != null)
            {
                _textChangedTimer.Stop();
            }

            if (AutoCompleteSource == AutoCompleteSource.CustomSource)
            {
                if (!textBox.AutoCompleteCustomSource.Contains(Text))
                {
                    textBox.AutoCompleteCustomSource.Insert(0, Text);
                }
            }

            _searchMode = true;

            ManageVisibility();            

            if (Search_Clicked != null)
            {
                Search_Clicked(this, new SearchStringEventArgs(textBox.Text));
            }
        }

        /// <summary>
        /// The order is fixed: the text is emptied, Clear_Clicked is raised, then the optional
        /// search runs on the empty string.
        /// </summary>
        protected void OnClear_Clicked()
        {
            Clear();

            if (Clear_Clicked != null)
            {
                Clear_Clicked(this, EventArgs.Empty);
            }

            if (AutoSearchOnClearButton)
            {
                OnSearch_Clicked();
            }
        }

        /// <summary>
        /// A menu pick counts as a search, so it switches the buttons the same way before listeners
        /// are notified.
        /// </summary>
        protected void OnContextMenuItem_Clicked(string text, object tag)
        {
            _searchMode = true;

            ManageVisibility();    
            
            if (ContextMenuItem_Clicked != null)
            {
                ContextMenuItem_Clicked(this, new TextBoxContextMenuItemClickedEventArgs(text, tag));
            }
        }

        #endregion

        private void InitializeDisplay()
        {
            btnSearch.InitialImage = Properties.Resources.CxTextBox_Search_Enabled;
            btnSearch.ImageHovered = Properties.Resources.CxTextBox_Search_Enabled;
            
            btnClear.InitialImage = Properties.Resources.CxTextBox_Close_Enabled;
            btnClear.ImageHovered = Properties.Resources.CxTextBox_Close_Enabled;
            
            btnContextMenu.InitialImage = Properties.Resources.CxTextBox_ContextMenu_Enabled;
            btnContextMenu.ImageHovered = Properties.Resources.CxTextBox_ContextMenu_Enabled;
        }

        /// <summary>
        /// A strip with no items counts as disabled, so the menu button stays hidden.
        /// </summary>
        private bool IsContextMenuButtonEnabled()
        {
            if (ContextMenuStrip == null)
            {
                return false;
            }
            else
            {
                return ContextMenuStrip.Items.Count > 0;
            }
        }

        private void ManageClearButtonVisibility()
        {
            btnClear.Visible = ClearButtonEnabled && _searchMode;
        }

        private void ManageSearchButtonVisibility()
        {
            btnSearch.Visible = SearchButtonEnabled && !_searchMode;
        }

        private void ManageContextMenuButtonVisibility()
        {
            btnContextMenu.Visible = IsContextMenuButtonEnabled();
        }

        /// <summary>
        /// The placeholder shows only when NullText is non-empty, the text is empty and the text
        /// box does not have focus.
        /// </summary>
        private void ManageNullTextVisibility()
        {
            lblNullText.Visible = !string.IsNullOrEmpty(NullText) && string.IsNullOrEmpty(textBox.Text) && !textBox.Focused;
        }

        private void ManageVisibility()
        {
            ManageClearButtonVisibility();
            ManageSearchButtonVisibility();
            ManageContextMenuButtonVisibility();
            ManageNullTextVisibility();
        }

        /// <summary>
        /// Assigning Text raises TextChanged first, so with a positive TextChangedDelay clearing
        /// also restarts the debounce timer. The context-menu and placeholder states are left
        /// unchanged here.
        /// </summary>
        public void Clear()
        {
            Text = string.Empty;
            _searchMode = false;

            ManageClearButtonVisibility();
            ManageSearchButtonVisibility();
        }

        #endregion

        #region Dispose

        /// <summary>
        /// The whole body, base.Dispose included, sits inside the try, so any failure during
        /// teardown is swallowed. The timer is stopped and its Tick detached so that it cannot
        /// raise a search on a disposed control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    textBox.KeyUp -= textBox_KeyUp;
                    lblNullText.Click -= lblNullText_Click;
                    btnSearch.Click -= btnSearch_Click;
                    btnContextMenu.Click -= btnContextMenu_Click;
                    btnClear.Click -= btnClear_Click;
                    textBox.TextChanged -= textBox_TextChanged;
                    textBox.Enter -= textBox_Enter;
                    textBox.Leave -= textBox_Leave;

                    if (_textChangedTimer != null)
                    {
                        _textChangedTimer.Tick -= textChangedTimer_Tick;
                        _textChangedTimer.Stop();
                    }

                    if (ContextMenuStrip != null)
                    {
                        MenuUtil.ClearToolStripItemCollection(ContextMenuStrip.Items, toolStripMenuItem_Click);
                    }

                    if (components != null)
                    {
                        components.Dispose();
                    }
                }

                base.Dispose(disposing);
            }
            catch
            {
            }            
        }

        #endregion

        #region Fields

        private bool _clearButtonEnabled;
        private bool _autoSearchOnClearButton;
        private bool _searchButtonEnabled;
        /// <summary>
        /// This flag is set by OnSearch_Clicked and OnContextMenuItem_Clicked. It is reset by Clear
        /// and by the first edit after a search.
        /// </summary>
        private bool _searchMode;
        private System.Windows.Forms.Timer _textChangedTimer;

        #endregion
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Tab control of the suite: a strip of owner drawn tabs above the selected <see cref="TabPage"/>.
    /// Its controls are its pages; a page that is not <see cref="TabPage.Displayed"/> gets no tab.
    /// </summary>
    [Designer(typeof(TabControlDesigner))]
    public class TabControl : Control
    {
        #region Member Variables
        private int _selectedIndex = -1;
        private int _hotIndex = -1;
        private int _imageIndex = -1;
        private int _tabMargin = 3;
        private Font _tabFont;
        private ImageList _imageList;
        private Color _activeColor = Color.White;
        private Color _inactiveColor = SystemColors.Window;
        private Color _borderColor = Color.FromArgb(169, 169, 169);
        private Color _highlightedColor = Color.White;
        private Color _selectedColor = Color.White;
        private Color _unselectedColor = Color.Black;
        private readonly TabPageCollection _tabPages;
        private TabPage _selectedPage;
        #endregion

        #region Events

        /// <summary>
        /// Raised before the selected tab changes, while the previous tab is still selected; may be cancelled.
        /// </summary>
        public event EventHandler<SelectedIndexChangingEventArgs> SelectedIndexChanging;

        /// <summary>
        /// Raised after the selected tab changed.
        /// </summary>
        public event EventHandler SelectedIndexChanged;

        #endregion

        #region Constructor

        /// <summary>
        /// Create an empty tab control.
        /// </summary>
        public TabControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            _tabPages = new TabPageCollection(this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The pages of the control, in tab order.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TabPageCollection TabPages
        {
            get { return _tabPages; }
        }

        /// <summary>
        /// Gets/sets the index of the selected page (-1: none).
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return _selectedIndex;
            }
            set
            {
                if (value < -1 || value >= _tabPages.Count || value == _selectedIndex)
                {
                    return;
                }

                SelectedIndexChangingEventArgs args = new SelectedIndexChangingEventArgs(_selectedIndex, value);
                SelectedIndexChanging?.Invoke(this, args);
                if (args.Cancel)
                {
                    return;
                }

                _selectedIndex = value;
                UpdatePageVisibility();
                Invalidate();
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets/sets the selected page.
        /// </summary>
        [Browsable(false)]
        public TabPage SelectedTab
        {
            get
            {
                return _selectedIndex >= 0 && _selectedIndex < _tabPages.Count ? _tabPages[_selectedIndex] : null;
            }
            set
            {
                int index = _tabPages.IndexOf(value);
                if (index >= 0)
                {
                    SelectedIndex = index;
                }
            }
        }

        /// <summary>
        /// Images of the tabs, picked by <see cref="TabPage.ImageIndex"/>.
        /// </summary>
        public ImageList ImageList
        {
            get { return _imageList; }
            set { _imageList = value; Invalidate(); }
        }

        /// <summary>
        /// Image of the control itself (kept for the designer; tabs take their page's image).
        /// </summary>
        public int ImageIndex
        {
            get { return _imageIndex; }
            set { _imageIndex = value; }
        }

        /// <summary>
        /// Font of the tab texts.
        /// </summary>
        public Font TabFont
        {
            get { return _tabFont ?? Font; }
            set { _tabFont = value; PerformLayout(); Invalidate(); }
        }

        /// <summary>
        /// Space between a tab's border and its text.
        /// </summary>
        public int TabMargin
        {
            get { return _tabMargin; }
            set { _tabMargin = value; PerformLayout(); Invalidate(); }
        }

        /// <summary>
        /// Back color of the tab under the mouse.
        /// </summary>
        public Color ActiveColor
        {
            get { return _activeColor; }
            set { _activeColor = value; Invalidate(); }
        }

        /// <summary>
        /// Back color of the tabs that are not selected.
        /// </summary>
        public Color InactiveColor
        {
            get { return _inactiveColor; }
            set { _inactiveColor = value; Invalidate(); }
        }

        /// <summary>
        /// Color of the tab and page borders.
        /// </summary>
        public Color BorderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; Invalidate(); }
        }

        /// <summary>
        /// Back color of a tab whose page is highlighted.
        /// </summary>
        public Color HighlightedColor
        {
            get { return _highlightedColor; }
            set { _highlightedColor = value; Invalidate(); }
        }

        /// <summary>
        /// Back color of the selected tab.
        /// </summary>
        public Color SelectedColor
        {
            get { return _selectedColor; }
            set { _selectedColor = value; Invalidate(); }
        }

        /// <summary>
        /// Text color of the tabs that are not selected.
        /// </summary>
        public Color UnselectedColor
        {
            get { return _unselectedColor; }
            set { _unselectedColor = value; Invalidate(); }
        }

        /// <summary>
        /// Height of a row of tabs.
        /// </summary>
        private int TabHeight
        {
            get { return Math.Max(26, TabFont.Height + 2 * _tabMargin + 6); }
        }

        /// <summary>
        /// Height of the tab strip: its rows of tabs.
        /// </summary>
        private int StripHeight
        {
            get { return Math.Max(TabHeight, GetTabRects().Select(rect => rect.Bottom - 2).DefaultIfEmpty(0).Max()); }
        }

        /// <summary>
        /// The pages fill the control below the tab strip.
        /// </summary>
        public override Rectangle DisplayRectangle
        {
            get
            {
                int top = StripHeight + 4;
                return new Rectangle(4, top, Math.Max(0, Width - 8), Math.Max(0, Height - top - 4));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Bounds of the tab of the page at the given index (empty when the page is not displayed).
        /// </summary>
        public Rectangle GetTabRect(int index)
        {
            return index >= 0 && index < _tabPages.Count ? GetTabRects()[index] : Rectangle.Empty;
        }

        /// <summary>
        /// Bounds of the tabs of the pages (empty for a page not displayed): each tab as wide as its text, a tab that would
        /// pass the right edge of the strip starting a new row, so that every tab shows its whole text.
        /// </summary>
        private Rectangle[] GetTabRects()
        {
            var rects = new Rectangle[_tabPages.Count];
            int x = 2;
            int y = 2;
            for (int i = 0; i < rects.Length; i++)
            {
                if (!_tabPages[i].Displayed)
                {
                    continue;
                }

                int width = GetTabWidth(_tabPages[i]);
                if (x > 2 && x + width > Width - 2)
                {
                    x = 2;
                    y += TabHeight;
                }
                rects[i] = new Rectangle(x, y, width, TabHeight);
                x += width;
            }

            // The row of the selected tab is the one next to the pages: it changes places with the last row.
            int selectedY = _selectedIndex >= 0 && _selectedIndex < rects.Length && !rects[_selectedIndex].IsEmpty ? rects[_selectedIndex].Y : y;
            for (int i = 0; i < rects.Length && selectedY != y; i++)
            {
                if (!rects[i].IsEmpty && (rects[i].Y == selectedY || rects[i].Y == y))
                {
                    rects[i].Y = rects[i].Y == y ? selectedY : y;
                }
            }
            return rects;
        }

        private int GetTabWidth(TabPage page)
        {
            int width = TextRenderer.MeasureText(page.Text ?? string.Empty, TabFont).Width + 2 * _tabMargin + 12;
            if (GetTabImage(page) != null)
            {
                width += _imageList.ImageSize.Width + _tabMargin;
            }
            return width;
        }

        private Image GetTabImage(TabPage page)
        {
            if (_imageList != null && page.ImageIndex >= 0 && page.ImageIndex < _imageList.Images.Count)
            {
                return _imageList.Images[page.ImageIndex];
            }
            return null;
        }

        private int GetTabIndexAt(Point location)
        {
            for (int i = 0; i < _tabPages.Count; i++)
            {
                if (GetTabRect(i).Contains(location))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Show the selected page only.
        /// </summary>
        private void UpdatePageVisibility()
        {
            _selectedPage = SelectedTab;
            for (int i = 0; i < _tabPages.Count; i++)
            {
                _tabPages[i].Visible = i == _selectedIndex;
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Lay the pages out once the control exists: a size given while its layout was suspended (as the designer code
        /// does) leaves the pages unsized under Mono, which lays out a plain control only when its size changes again.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            PerformLayout();
        }

        /// <summary>
        /// A new page is hidden unless it is the first one, which becomes the selected page.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // A page's new text (e.g. "Message 2 of 3") is drawn on its tab.
            e.Control.TextChanged += Page_TextChanged;
            if (_selectedIndex < 0 && e.Control is TabPage)
            {
                SelectedIndex = 0;
            }
            UpdatePageVisibility();
            Invalidate();
        }

        /// <summary>
        /// Keep a valid selection when a page is removed.
        /// </summary>
        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            e.Control.TextChanged -= Page_TextChanged;
            int shiftedIndex = _selectedPage != null ? _tabPages.IndexOf(_selectedPage) : -1;
            if (e.Control != _selectedPage && shiftedIndex >= 0 && shiftedIndex < _selectedIndex)
            {
                _selectedIndex = shiftedIndex;
                UpdatePageVisibility();
            }
            else if (_selectedIndex >= _tabPages.Count)
            {
                _selectedIndex = _tabPages.Count - 1;
                UpdatePageVisibility();
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                UpdatePageVisibility();
            }
            Invalidate();
        }

        private void Page_TextChanged(object sender, EventArgs e)
        {
            PerformLayout();
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                int index = GetTabIndexAt(e.Location);
                if (index >= 0)
                {
                    SelectedIndex = index;
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int index = GetTabIndexAt(e.Location);
            if (index != _hotIndex)
            {
                _hotIndex = index;
                Invalidate(new Rectangle(0, 0, Width, StripHeight + 4));
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (_hotIndex >= 0)
            {
                _hotIndex = -1;
                Invalidate(new Rectangle(0, 0, Width, StripHeight + 4));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics graphics = e.Graphics;
            using (Brush background = new SolidBrush(BackColor))
            {
                graphics.FillRectangle(background, ClientRectangle);
            }

            Rectangle page = DisplayRectangle;
            using (Pen border = new Pen(_borderColor))
            {
                graphics.DrawRectangle(border, page.X - 1, page.Y - 1, page.Width + 1, page.Height + 1);

                Rectangle[] rects = GetTabRects();
                for (int i = 0; i < rects.Length; i++)
                {
                    Rectangle rect = rects[i];
                    if (rect.IsEmpty)
                    {
                        continue;
                    }

                    TabPage tabPage = _tabPages[i];
                    bool selected = i == _selectedIndex;
                    Color back = selected ? _selectedColor : tabPage.IsHighlighted ? _highlightedColor : i == _hotIndex ? _activeColor : _inactiveColor;
                    if (selected)
                    {
                        rect.Height += 2;
                    }

                    using (Brush brush = new SolidBrush(back))
                    {
                        graphics.FillRectangle(brush, rect);
                    }
                    graphics.DrawLine(border, rect.Left, rect.Bottom, rect.Left, rect.Top);
                    graphics.DrawLine(border, rect.Left, rect.Top, rect.Right, rect.Top);
                    graphics.DrawLine(border, rect.Right, rect.Top, rect.Right, rect.Bottom);

                    int textLeft = rect.Left + _tabMargin + 6;
                    Image image = GetTabImage(tabPage);
                    if (image != null)
                    {
                        graphics.DrawImage(image, textLeft, rect.Top + (rect.Height - _imageList.ImageSize.Height) / 2, _imageList.ImageSize.Width, _imageList.ImageSize.Height);
                        textLeft += _imageList.ImageSize.Width + _tabMargin;
                    }

                    Rectangle textRect = new Rectangle(textLeft, rect.Top, rect.Right - textLeft, rect.Height);
                    TextRenderer.DrawText(graphics, tabPage.Text, TabFont, textRect, selected ? ForeColor : _unselectedColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
                }
            }
        }

        #endregion

        /// <summary>
        /// The pages of a <see cref="TabControl"/>: a view on its controls that are tab pages.
        /// </summary>
        public class TabPageCollection : IList<TabPage>
        {
            private readonly TabControl _owner;

            internal TabPageCollection(TabControl owner)
            {
                _owner = owner;
            }

            private List<TabPage> Pages
            {
                get { return _owner.Controls.OfType<TabPage>().ToList(); }
            }

            public int Count
            {
                get { return Pages.Count; }
            }

            public bool IsReadOnly
            {
                get { return false; }
            }

            public TabPage this[int index]
            {
                get
                {
                    return Pages[index];
                }
                set
                {
                    RemoveAt(index);
                    Insert(index, value);
                }
            }

            public void Add(TabPage item)
            {
                _owner.Controls.Add(item);
            }

            public void Insert(int index, TabPage item)
            {
                _owner.Controls.Add(item);
                _owner.Controls.SetChildIndex(item, index);
                _owner.UpdatePageVisibility();
                _owner.Invalidate();
            }

            public bool Remove(TabPage item)
            {
                if (!Contains(item))
                {
                    return false;
                }
                _owner.Controls.Remove(item);
                return true;
            }

            public void RemoveAt(int index)
            {
                _owner.Controls.Remove(Pages[index]);
            }

            public void Clear()
            {
                foreach (TabPage page in Pages)
                {
                    _owner.Controls.Remove(page);
                }
            }

            public bool Contains(TabPage item)
            {
                return item != null && item.Parent == _owner;
            }

            public int IndexOf(TabPage item)
            {
                return Pages.IndexOf(item);
            }

            public void CopyTo(TabPage[] array, int arrayIndex)
            {
                Pages.CopyTo(array, arrayIndex);
            }

            public IEnumerator<TabPage> GetEnumerator()
            {
                return Pages.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}

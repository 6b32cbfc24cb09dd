// Stands in for Telerik WinControls (no registry serves it): RadPageView and its pages, shown with a Windows Forms TabControl.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// How a page view shows its pages.
    /// </summary>
    public enum PageViewMode
    {
        Strip,
        Stack
    }

    /// <summary>
    /// How the page items are sized.
    /// </summary>
    public enum PageViewItemSizeMode
    {
        Individual,
        EqualWidth,
        EqualHeight,
        EqualSize
    }

    /// <summary>
    /// Where the stack of items is.
    /// </summary>
    public enum StackViewPosition
    {
        Top,
        Bottom,
        Left,
        Right
    }

    /// <summary>
    /// Where the content of the selected stack item shows.
    /// </summary>
    public enum StackViewItemSelectionMode
    {
        Standard,
        ContentAfterSelected
    }

    /// <summary>
    /// The buttons of a strip.
    /// </summary>
    [Flags]
    public enum StripViewButtons
    {
        None = 0,
        LeftScroll = 1,
        RightScroll = 2,
        Scroll = 3,
        Close = 4,
        ItemList = 8,
        Auto = 16,
        All = 15
    }

    /// <summary>
    /// A page: a panel with a title, shown as a tab of the page view.
    /// </summary>
    [ToolboxItem(false)]
    public class RadPageViewPage : Panel
    {
        private string _title;

        public RadPageViewPage()
        {
            Dock = DockStyle.Fill;
        }

        public RadPageViewPage(string text)
            : this()
        {
            Text = text;
        }

        /// <summary>The tab page that shows the page.</summary>
        internal TabPage TabPage { get; set; }

        /// <summary>The page view that holds the page.</summary>
        public RadPageView Owner { get; internal set; }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                if (TabPage != null)
                {
                    TabPage.Text = value;
                }
            }
        }

        /// <summary>The title shown above the content (the text when not set).</summary>
        public string Title
        {
            // Title is never drawn in this stub and the Header element stays empty, whereas in
            // Telerik the page title appears in the view's header area.
            get { return _title ?? Text; }
            set { _title = value; }
        }

        /// <summary>The size of the page's item (tab).</summary>
        public SizeF ItemSize { get; set; }
    }

    /// <summary>
    /// The pages of a page view.
    /// </summary>
    public class RadPageViewPageCollection : Collection<RadPageViewPage>
    {
        private readonly RadPageView _owner;

        internal RadPageViewPageCollection(RadPageView owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, RadPageViewPage item)
        {
            base.InsertItem(index, item);
            _owner.OnPageAdded(index, item);
        }

        protected override void RemoveItem(int index)
        {
            RadPageViewPage item = this[index];
            base.RemoveItem(index);
            _owner.OnPageRemoved(item);
        }

        protected override void SetItem(int index, RadPageViewPage item)
        {
            RemoveItem(index);
            InsertItem(index, item);
        }

        protected override void ClearItems()
        {
            RadPageViewPage[] pages = this.ToArray();
            base.ClearItems();
            foreach (RadPageViewPage page in pages)
            {
                _owner.OnPageRemoved(page);
            }
        }
    }

    /// <summary>
    /// Pages shown one at a time: in Strip mode as tabs on top, in Stack mode as tabs on the left
    /// (the stack position), each holding a page's controls.
    /// </summary>
    public class RadPageView : RadControl
    {
        #region Fields

        private readonly TabControl _tabControl;
        private readonly RadPageViewPageCollection _pages;
        private PageViewMode _viewMode;
        private RadPageViewElement _viewElement;
        private bool _syncing;

        #endregion

        #region Constructor

        public RadPageView()
        {
            _tabControl = new TabControl { Dock = DockStyle.Fill };
            _tabControl.SelectedIndexChanged += TabControl_SelectedIndexChanged;
            Controls.Add(_tabControl);
            _pages = new RadPageViewPageCollection(this);
            _viewElement = CreateViewElement(_viewMode);
        }

        #endregion

        #region Controls

        /// <summary>Pages added to Controls (as the designer does) become pages of the view.</summary>
        protected override Control.ControlCollection CreateControlsInstance()
        {
            return new PageViewControlCollection(this);
        }

        private sealed class PageViewControlCollection : Control.ControlCollection
        {
            private readonly RadPageView _owner;

            public PageViewControlCollection(RadPageView owner)
                : base(owner)
            {
                _owner = owner;
            }

            public override void Add(Control value)
            {
                RadPageViewPage page = value as RadPageViewPage;
                if (page != null && _owner._pages != null)
                {
                    if (!_owner._pages.Contains(page))
                    {
                        _owner._pages.Add(page);
                    }
                    return;
                }
                base.Add(value);
            }

            public override void Remove(Control value)
            {
                RadPageViewPage page = value as RadPageViewPage;
                if (page != null && _owner._pages != null && _owner._pages.Contains(page))
                {
                    _owner._pages.Remove(page);
                    return;
                }
                base.Remove(value);
            }
        }

        #endregion

        #region Events

        public event EventHandler SelectedPageChanged;

        #endregion

        #region Properties

        [Browsable(false)]
        public RadPageViewPageCollection Pages
        {
            get { return _pages; }
        }

        /// <summary>The page shown.</summary>
        [Browsable(false)]
        public RadPageViewPage SelectedPage
        {
            get
            {
                TabPage tab = _tabControl.SelectedTab;
                return tab != null ? _pages.FirstOrDefault(entry => entry.TabPage == tab) : null;
            }
            set
            {
                if (value != null && value.TabPage != null)
                {
                    _tabControl.SelectedTab = value.TabPage;
                }
            }
        }

        /// <summary>The page shown first.</summary>
        public RadPageViewPage DefaultPage { get; set; }

        /// <summary>How the pages are shown.</summary>
        public PageViewMode ViewMode
        {
            get { return _viewMode; }
            set
            {
                _viewMode = value;
                _viewElement = CreateViewElement(value);
                ApplyViewElement();
            }
        }

        public PageViewItemSizeMode ItemSizeMode
        {
            get { return _viewElement.ItemSizeMode; }
            set
            {
                _viewElement.ItemSizeMode = value;
                ApplyViewElement();
            }
        }

        /// <summary>The element of the current view mode (RadPageViewStripElement or RadPageViewStackElement).</summary>
        [Browsable(false)]
        public RadPageViewElement ViewElement
        {
            get { return _viewElement; }
        }

        public override Font Font
        {
            get { return base.Font; }
            set
            {
                base.Font = value;
                if (_tabControl != null)
                {
                    _tabControl.Font = value;
                }
            }
        }

        #endregion

        #region Pages

        internal void OnPageAdded(int index, RadPageViewPage page)
        {
            page.Owner = this;
            TabPage tab = new TabPage(page.Text) { Name = page.Name, UseVisualStyleBackColor = true };
            page.TabPage = tab;
            page.Dock = DockStyle.Fill;
            tab.Controls.Add(page);
            _syncing = true;
            try
            {
                _tabControl.TabPages.Insert(Math.Min(index, _tabControl.TabPages.Count), tab);
            }
            finally
            {
                _syncing = false;
            }
            ApplyViewElement();
            if (_tabControl.TabPages.Count == 1)
            {
                SelectedPageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal void OnPageRemoved(RadPageViewPage page)
        {
            TabPage tab = page.TabPage;
            page.Owner = null;
            page.TabPage = null;
            if (tab != null)
            {
                tab.Controls.Remove(page);
                _tabControl.TabPages.Remove(tab);
                tab.Dispose();
            }
        }

        private void TabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_syncing)
            {
                SelectedPageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnLoad(Size desiredSize)
        {
            base.OnLoad(desiredSize);
            if (DefaultPage != null && DefaultPage.TabPage != null && SelectedPage == null)
            {
                SelectedPage = DefaultPage;
            }
        }

        #endregion

        #region View elements

        private RadPageViewElement CreateViewElement(PageViewMode mode)
        {
            RadPageViewElement element = mode == PageViewMode.Stack ? (RadPageViewElement)new RadPageViewStackElement(this) : new RadPageViewStripElement(this);
            element.ElementTree = ElementTree;
            return element;
        }

        /// <summary>Shows the tabs as the view element says (stack position, item sizes, header).</summary>
        internal void ApplyViewElement()
        {
            if (_tabControl == null)
            {
                return;
            }
            RadPageViewStackElement stack = _viewElement as RadPageViewStackElement;
            if (stack != null)
            {
                // Stack mode here shows ordinary tabs on the side named by StackPosition.
                // Telerik's Stack mode instead draws its items as a stack of full-width buttons
                // beside the content.
                _tabControl.Alignment = stack.StackPosition == StackViewPosition.Left ? TabAlignment.Left
                    : stack.StackPosition == StackViewPosition.Right ? TabAlignment.Right
                    : stack.StackPosition == StackViewPosition.Bottom ? TabAlignment.Bottom : TabAlignment.Top;
                _tabControl.Multiline = true;
            }
            else
            {
                _tabControl.Alignment = TabAlignment.Top;
                _tabControl.Multiline = false;
            }
            // Only EqualSize and EqualWidth fix the tab size, to the widest page ItemSize.
            // EqualHeight acts like Individual here, unlike Telerik, where it gives every item one
            // height.
            bool equal = _viewElement.ItemSizeMode == PageViewItemSizeMode.EqualSize || _viewElement.ItemSizeMode == PageViewItemSizeMode.EqualWidth;
            SizeF largest = _pages.Select(entry => entry.ItemSize).OrderByDescending(entry => entry.Width).FirstOrDefault();
            if (equal && !largest.IsEmpty)
            {
                _tabControl.SizeMode = TabSizeMode.Fixed;
                _tabControl.ItemSize = Size.Ceiling(stack != null ? new SizeF(largest.Height, largest.Width) : largest);
            }
            else
            {
                _tabControl.SizeMode = TabSizeMode.Normal;
            }
        }

        #endregion
    }

    /// <summary>
    /// The element of a page view's mode.
    /// </summary>
    public abstract class RadPageViewElement : LightVisualElement
    {
        private readonly RadPageView _owner;
        private PageViewItemSizeMode _itemSizeMode;

        protected RadPageViewElement(RadPageView owner)
        {
            _owner = owner;
            Header = new LightVisualElement();
            Children.Add(Header);
        }

        /// <summary>The header above the content.</summary>
        public LightVisualElement Header { get; private set; }

        public PageViewItemSizeMode ItemSizeMode
        {
            get { return _itemSizeMode; }
            set
            {
                _itemSizeMode = value;
                Apply();
            }
        }

        /// <summary>
        /// Stored but never read by this stub; in Telerik it sets the gap between the items.
        /// </summary>
        public int ItemSpacing { get; set; }

        protected void Apply()
        {
            if (_owner != null)
            {
                _owner.ApplyViewElement();
            }
        }
    }

    /// <summary>
    /// The element of Strip mode: tabs on top with scroll and list buttons.
    /// </summary>
    public class RadPageViewStripElement : RadPageViewElement
    {
        public RadPageViewStripElement(RadPageView owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Stored but never read by this stub, so no scroll, close or item-list buttons appear; in
        /// Telerik these flags choose the buttons the strip shows.
        /// </summary>
        public StripViewButtons StripButtons { get; set; } = StripViewButtons.Auto;
    }

    /// <summary>
    /// The element of Stack mode: a stack of items beside the content.
    /// </summary>
    public class RadPageViewStackElement : RadPageViewElement
    {
        private StackViewPosition _stackPosition = StackViewPosition.Bottom;

        public RadPageViewStackElement(RadPageView owner)
            : base(owner)
        {
        }

        public StackViewPosition StackPosition
        {
            get { return _stackPosition; }
            set
            {
                _stackPosition = value;
                Apply();
            }
        }

        /// <summary>
        /// Ignored by this stub: content always shows in the TabControl's page area, not right
        /// after the selected item as Telerik's ContentAfterSelected places it.
        /// </summary>
        public StackViewItemSelectionMode ItemSelectionMode { get; set; }
    }
}

/*
 * Shows feed entries as stacked pairs of a clickable title link and a short italic description
 * inside a scrolling item panel, and forwards title and refresh clicks to subscribers through two
 * events. The presenter passed to the constructor registers this control as its view and is
 * unregistered on dispose. A typical cycle is ShowWaitIcon, which empties the panel, then one
 * AddItem per entry, each placed under the lowest existing control, then HideWaitIcon. Assigning a
 * model rebinds the refresh icon's visibility to that model's RefreshEnabled value.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Almevan.Shared.UI.Resources;
using Almevan.Shared.UI.Util;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;


namespace Almevan.Shared.UI
{
    #region Presenter

    public partial class RSSFeedControl : BaseControl, IRSSFeedControlView, IBaseView
    {
        #region Fields

        private Font _linkFont;
        private Color _linkColor;
        private Font _descriptionFont;
        private Color _descriptionColor;
        private RSSFeedControlPresenter _presenter;
        private RSSFeedModel _rssFeed;

        #endregion

        #region Constructors

        public RSSFeedControl(RSSFeedControlPresenter presenter)
        {
            // Registration with the presenter comes last, after the default fonts and colors are
            // set, so any items added during registration already use those styles.
            _presenter = presenter;
            InitializeComponent();
            _linkFont = new Font("Arial", 9);
            _linkColor = BrandedColor.RSSFeed_LinkColor;
            _descriptionFont = new Font("Arial", 8, FontStyle.Italic);
            _descriptionColor = BrandedColor.RSSFeed_DescriptionColor;
            _presenter.RegisterView(this, Resource.ResourceManager);
        }
        #endregion

        #region Properties

       public event EventHandler<RSSFeedItemEventArgs> Item_Clicked;

       public event EventHandler<EventArgs> Refresh_Clicked;

        public RSSFeedModel RSSFeed
        {
            get
            {
                return _rssFeed;
            }
            set
            {
                // The old binding must be cleared first, because adding a second binding for the
                // same Visible property would throw.
                _rssFeed = value;
                ClearAllBinding();
                AddAllBinding();
            }
        }

        public string Title
        {
            get
            {
                return tabRSSFeedPage.Text;
            }
            set
            {
                tabRSSFeedPage.Text = value;
            }
        }

        /// <summary>
        /// The font and color properties are read only when AddItem builds a row, so changing them
        /// affects later items, not ones already shown.
        /// </summary>
        public Font LinkFont
        {
            get
            {
                return _linkFont;
            }
            set
            {
                _linkFont = value;
            }
        }

        public Color LinkColor
        {
            get
            {
                return _linkColor;
            }
            set
            {
                _linkColor = value;
            }
        }

        public Font DescriptionFont
        {
            get
            {
                return _descriptionFont;
            }
            set
            {
                _descriptionFont = value;
            }
        }

        public Color DescriptionColor
        {
            get
            {
                return _descriptionColor;
            }
            set
            {
                _descriptionColor = value;
            }
        }

        #endregion

        #region Functions

        public void ShowWaitIcon(string message)
        {
            // Clearing the panel also resets the layout, so the next AddItem starts again at the
            // top.
            panItems.Controls.Clear();
            picWaitIcon.BringToFront();
            picWaitIcon.Visible = true;
        }

        public void HideWaitIcon()
        {
            picWaitIcon.Visible = false;
        }

        public void AddItem(string title, string url, string description)
        {
            // Top is the largest Y of any existing control, which is normally the last description
            // label; it is 0 for an empty panel.
            int Top = panItems.Controls.GetEnumerator().GetListFromEnumerator<Control>().OrderByDescending(c => c.Location.Y).Select(c => c.Location.Y).FirstOrDefault();
            if (Top == 0)
            {
                // A maximum of 0 is treated the same as an empty panel. The offset -20 places the
                // first link near the top, because the next line adds the new label's default
                // height plus 3.
                Top = -20;
            }
            LinkLabel link = new LinkLabel();
            Label descriptionLabel = new Label();
            link.Height = link.Font.Height + 1;
            // The description label's height has not been set yet, so its default height is used
            // as the gap below the previous row.
            link.Location = new Point(2, Top + descriptionLabel.Height + 3);
            link.LinkClicked += link_LinkClicked;
            link.Width = Width - 2;
            link.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            link.Font = _linkFont;
            link.ForeColor = _linkColor;
            // Titles are shortened against the control's width at the moment they are added, and
            // are not recomputed on resize. Titles reserve 25 pixels of padding and descriptions
            // reserve 30.
            link.Text = GetCorrectTextLength(title, link.Font, 25);
            // The link covers the whole visible text and carries the url as its LinkData, which
            // the click handler reads back.
            link.Links.Add(0, link.Text.Length, url);
            panItems.Controls.Add(link);
            descriptionLabel.Height = descriptionLabel.Font.Height;
            descriptionLabel.Location = new Point(6, link.Location.Y + link.Height + 1);
            descriptionLabel.Width = Width;
            descriptionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            descriptionLabel.Font = _descriptionFont;
            descriptionLabel.ForeColor = _descriptionColor;
            descriptionLabel.Text = GetCorrectTextLength(description, descriptionLabel.Font, 30);
            panItems.Controls.Add(descriptionLabel);
        }

        protected void OnItem_Clicked(object sender, RSSFeedItemEventArgs e)
        {
            if (Item_Clicked != null)
            {
                Item_Clicked.Invoke(sender, e);
            }
        }

        protected void OnRefresh_Clicked(object sender, EventArgs e)
        {
            if (Refresh_Clicked != null)
            {
                Refresh_Clicked.Invoke(sender, e);
            }
        }

        private string GetCorrectTextLength(string text, Font font, int padding)
        {
            // Each pass drops four characters and appends "...", so the text shrinks by one
            // character net. For example, "Headline" becomes "Head..." and then "Hea...". The loop
            // continues until the text fits or is only three characters long, so at worst the
            // result is just "...". Text of three characters or fewer is returned unchanged.
            Size size = TextRenderer.MeasureText(text, font);
            if ((size.Width + padding) > Width && text.Length > 3)
            {
                string szNewText = text.Substring(0, text.Length - 4) + "...";
                while (TextRenderer.MeasureText(szNewText, font).Width + padding > Width && szNewText.Length > 3)
                {
                    szNewText = szNewText.Substring(0, szNewText.Length - 4) + "...";
                }
                return szNewText;
            }
            return text;
        }
        #endregion

        #region Bindings

        private void ClearAllBinding()
        {
            picRefresh.DataBindings.Clear();
        }

        private void AddAllBinding()
        {
            // Formatting is off, and the binding updates when the model raises a property change.
            picRefresh.DataBindings.Add("Visible", _rssFeed, "RefreshEnabled", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        #endregion

        #region Event Handlers

        private void link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The event is raised with this control as sender and the url string stored when the
            // link was created.
            if (e != null && e.Link != null && e.Link.LinkData != null)
            {
                OnItem_Clicked(this, new RSSFeedItemEventArgs(e.Link.LinkData.ToString()));
            }
        }

        private void picRefresh_Click(object sender, EventArgs e)
        {
            OnRefresh_Clicked(sender, e);
        }

        #endregion
        
        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // Any exception thrown while unregistering or disposing is caught and discarded,
            // including one from base.Dispose.
            try
            {
                if (disposing)
                {
                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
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
    }

    #endregion
}

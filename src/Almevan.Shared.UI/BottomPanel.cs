/*
 * A Telerik visual element that stacks a separator and two link items vertically and re-raises
 * each link's Click as its own AddClick or ImportClick event. CreateChildElements builds the
 * children and wires the handlers. The public properties read and write the children directly, so
 * using them before CreateChildElements has run would dereference null fields. The separator
 * starts collapsed and both links start visible. PerformDispose unhooks the handlers and disposes
 * the children before the base disposal runs.
 */
using System;
using Almevan.Shared.UI.Resources;
using Almevan.Shared.UI.Util;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Panel with two clickable link
    /// </summary>
    public class BottomPanel : LightVisualElement
    {
        #region Fields

        /// <summary>
        /// Created in CreateChildElements and removed in PerformDispose; the three Show properties
        /// and BottomPanelVisible read their Visibility.
        /// </summary>
        private SeparatorElement _separator;
        private LinkItem _linkAdd;
        private LinkItem _linkImport;

        /// <summary>
        /// Static, so the bitmaps are loaded once for the type and shared by every panel instance
        /// rather than loaded per panel.
        /// </summary>
        private static Bitmap ADD_ICON = ResourceBranding.DataGridCell_Add;
        private static Bitmap IMPORT_ICON = ResourceBranding.DataGridCell_Import;

        #endregion

        #region Events

        /// <summary>
        /// AddClick event
        /// </summary>
        public event EventHandler<EventArgs> AddClick;

        /// <summary>
        /// ImportClick event
        /// </summary>
        public event EventHandler<EventArgs> ImportClick;

        #endregion

        #region Event user method

        /// <summary>
        /// Forwards the link's Click unchanged, so AddClick subscribers receive the LinkItem as
        /// sender, not this panel.
        /// </summary>
        private void AddPanel_Click(object sender, EventArgs e)
        {
            OnAddClick(sender, e);
        }

        /// <summary>
        /// Same forwarding as AddPanel_Click; ImportClick subscribers also get the LinkItem as
        /// sender.
        /// </summary>
        private void ImportPanel_Click(object sender, EventArgs e)
        {
            OnImportClick(sender, e);
        }
        #endregion

        #region Properties

        /// <summary>
        /// AddLink Label
        /// </summary>
        public string AddLinkLabel
        {
            get
            {
                // Backed directly by the child's Text, so the value defaults to the text set in
                // CreateChildElements.
                return _linkAdd.Text;
            }
            set
            {
                _linkAdd.Text = value;
            }
        }

        /// <summary>
        /// ImportLink Label
        /// </summary>
        public string ImportLinkLabel
        {
            get
            {
                return _linkImport.Text;
            }
            set
            {
                _linkImport.Text = value;
            }
        }

        /// <summary>
        /// Add link visibility flag
        /// </summary>
        public bool ShowAddLink
        {
            get
            {
                // Only Visible counts as shown; a link set to Hidden by other code through AddLink
                // would also read as false.
                return _linkAdd.Visibility == ElementVisibility.Visible;
            }
            set
            {
                // Hiding uses Collapsed rather than Hidden so the link gives up its space in the
                // vertical stack; each branch skips the assignment when the state already matches.
                if (value == true)
                {
                    if (_linkAdd.Visibility != ElementVisibility.Visible)
                    {
                        _linkAdd.Visibility = ElementVisibility.Visible;
                    }
                }
                else
                {
                    if (ElementVisibility.Collapsed != _linkAdd.Visibility)
                    {
                        _linkAdd.Visibility = ElementVisibility.Collapsed;
                    }
                }
            }
        }

        /// <summary>
        /// Import link visibility flag
        /// </summary>
        public bool ShowImportLink
        {
            get
            {
                // Same rule as ShowAddLink: anything other than Visible reads as false.
                return _linkImport.Visibility == ElementVisibility.Visible;
            }
            set
            {
                if (value == true)
                {
                    if (_linkImport.Visibility != ElementVisibility.Visible)
                    {
                        _linkImport.Visibility = ElementVisibility.Visible;
                    }
                }
                else
                {
                    if (ElementVisibility.Collapsed != _linkImport.Visibility)
                    {
                        _linkImport.Visibility = ElementVisibility.Collapsed;
                    }
                }
            }
        }

        /// <summary>
        /// Separator visibility flag
        /// </summary>
        public bool ShowSeparator
        {
            get
            {
                // Returns false right after creation, since the separator is created collapsed.
                return _separator.Visibility == ElementVisibility.Visible;
            }
            set
            {
                if (value == true)
                {
                    if (_separator.Visibility != ElementVisibility.Visible)
                    {
                        _separator.Visibility = ElementVisibility.Visible;
                    }
                }
                else
                {
                    if (ElementVisibility.Collapsed != _separator.Visibility)
                    {
                        _separator.Visibility = ElementVisibility.Collapsed;
                    }
                }
            }
        }

        /// <summary>
        /// AddLink
        /// </summary>
        public LinkItem AddLink
        {
            // Exposes the element itself so callers can change properties this class does not
            // wrap, such as Image or Margin.
            get { return _linkAdd; }
        }

        /// <summary>
        /// ImportLink
        /// </summary>
        public LinkItem ImportLink
        {
            get { return _linkImport; }
        }

        /// <summary>
        /// Flag indicating if the UDT lookup bottom panel is visible
        /// </summary>
        public bool BottomPanelVisible
        {
            get
            {
                // True if any one of the three is visible. After creation the links are visible,
                // so this is true; hiding both links while the separator stays collapsed makes it
                // false.
                return ShowAddLink || ShowImportLink || ShowSeparator;
            }
        }

        #endregion
        
        #region Protected Methods

        /// <summary>
        /// OnAddClick
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        protected void OnAddClick(object sender, EventArgs e)
        {
            // With no subscribers the event field is null, and invoking it without this check
            // would throw.
            if (AddClick != null)
            {
                AddClick(sender, e);
            }
        }

        /// <summary>
        /// OnImportClick
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        protected void OnImportClick(object sender, EventArgs e)
        {
            if (ImportClick != null)
            {
                ImportClick(sender, e);
            }
        }

        #endregion
        
        #region Protected Methods

        protected override void InitializeFields()
        {
            // Base defaults are set first so the values below override them.
            base.InitializeFields();

            // Solid white fill with no border.
            this.DrawFill = true;
            this.BackColor = Color.White;
            this.GradientStyle = GradientStyles.Solid;

            this.DrawBorder = false;
            this.BorderGradientStyle = GradientStyles.Solid;

            // Stretching in both directions makes the panel fill the space its parent gives it.
            this.StretchHorizontally = true;
            this.StretchVertically = true;
        }

        protected override void CreateChildElements()
        {
            // The order children are added below sets the top-to-bottom order: separator, then
            // Add, then Import.
            StackLayoutElement layoutElement = new StackLayoutElement() {
                Orientation = Orientation.Vertical,
                StretchHorizontally = true
            };
            Children.Add(layoutElement);

            // One pixel of margin above and below; the separator stays collapsed until
            // ShowSeparator is set to true.
            _separator = new SeparatorElement()
            {
                Margin = new Padding(0, 1, 0, 1),
                Visibility = ElementVisibility.Collapsed
            };
            // The two line colors are set separately, giving a gray line over a white one.
            _separator.Line1.BackColor = BrandedColor.Gray;
            _separator.Line2.BackColor = Color.White;
            layoutElement.Children.Add(_separator);

            // The five-pixel left margin indents the link; its default text can be replaced
            // through AddLinkLabel.
            _linkAdd = new LinkItem()
            {
                AccessibleName = "Add",
                AccessibleDescription = "Add Button",
                Text = "Add...",
                Image = ADD_ICON,
                Margin = new Padding(5, 0, 0, 0)
            };
            // This subscription is matched by the removal in PerformDispose.
            _linkAdd.Click += AddPanel_Click;
            layoutElement.Children.Add(_linkAdd);

            _linkImport = new LinkItem()
            {
                AccessibleName = "Import",
                AccessibleDescription = "Import Button",
                Text = "Import Data...",
                Image = IMPORT_ICON,
                Margin = new Padding(5, 0, 0, 0)
            };
            _linkImport.Click += ImportPanel_Click;
            layoutElement.Children.Add(_linkImport);
        }

        protected override void PerformDispose(bool disposing)
        {
            // The null checks let disposal run safely when CreateChildElements never created the
            // children.
            if (_linkAdd != null)
            {
                _linkAdd.Click -= AddPanel_Click;
                _linkAdd.Dispose();
            }
            if (_linkImport != null)
            {
                _linkImport.Click -= ImportPanel_Click;
                _linkImport.Dispose();
            }
            if (_separator != null)
            {
                _separator.Dispose();
            }

            // Base disposal runs last, after this class has released its own children.
            base.PerformDispose(disposing);
        }

        #endregion
    }
}

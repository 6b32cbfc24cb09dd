/*
 * A pager strip made of first, previous, next and last links, a drop-down of page numbers, a total
 * label, and an optional "show all" link and displayed-count message. Every page change, whether
 * from a link or the drop-down, goes through the CurrentPage setter. That setter bounds the value
 * by 1 and TotalPage, syncs the drop-down, enables or disables the links, and raises
 * Page_SelectionChanged only when the page actually changes. TotalPage has no field of its own: it
 * lives in the total label's text, and setting it rebuilds the drop-down list. Set TotalPage
 * before CurrentPage, because the bounds and link states read it. The flow panel lays out right to
 * left, so the order in which it adds controls is the reverse of their order on screen.
 */
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Almevan.Shared.UI
{
    public class PageControl : BaseControl
    {
        // Events

        #region Page_SelectionChanged
        public event EventHandler<PageSelectionChangedEventArgs> Page_SelectionChanged;
        #endregion
        #region ShowAll_Clicked
        /// <summary>
        /// Raised with EventArgs.Empty and leaves the current page untouched; what "show all" does
        /// is up to the subscriber.
        /// </summary>
        public event EventHandler<EventArgs> ShowAll_Clicked;
        #endregion

        // Fields

        #region const FIRST_PAGE

        private const int FIRST_PAGE = 1;
        #endregion
        #region Int32 _currentPosition

        /// <summary>
        /// Holds the last accepted page and starts at 0. The first assignment that lands on page 1
        /// or higher therefore raises Page_SelectionChanged with an old page of 0.
        /// </summary>
        private int _currentPosition;
        #endregion
        #region IContainer components

        private System.ComponentModel.IContainer components;
        #endregion
        #region CxComboBox cbxPagePosition

        private CxComboBox cbxPagePosition;
        #endregion
        #region Label lblTotal

        private System.Windows.Forms.Label lblTotal;
        #endregion
        #region Label lblOf

        private System.Windows.Forms.Label lblOf;
        #endregion
        #region Label lblPage

        private System.Windows.Forms.Label lblPage;
        #endregion
        #region LinkLabel btnFirstPage

        private LinkLabel btnFirstPage;
        #endregion
        #region LinkLabel btnPreviousPage

        private LinkLabel btnPreviousPage;
        #endregion
        #region LinkLabel btnNextPage

        private LinkLabel btnNextPage;
        #endregion
        #region LinkLabel btnLastPage

        private LinkLabel btnLastPage;
        #endregion
        #region Label lblDisplayedMessage

        private System.Windows.Forms.Label lblDisplayedMessage;
        #endregion
        #region LinkLabel btnShowAll

        private LinkLabel btnShowAll;
        #endregion
        #region FlowLayoutPanel flpMain

        private System.Windows.Forms.FlowLayoutPanel flpMain;
        #endregion

        // Construct

        #region PageControl

        public PageControl()
        {
            InitializeComponent();
        }
        #endregion

        // Event Handlers

        #region btnFirstPage_LinkClicked

        private void btnFirstPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Assigning through CurrentPage rather than the field applies the bounds, link
                // states and event.
                CurrentPage = FIRST_PAGE;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
        #endregion
        #region btnPreviousPage_LinkClicked

        private void btnPreviousPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The setter disables this link on page 1, and the result still goes through the
                // setter's bounds handling.
                CurrentPage -= 1;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
        #endregion
        #region cbxPagePosition_SelectionChangeCommitted

        private void cbxPagePosition_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                // With ValueMember set to "Value", SelectedValue is the int page. CurrentPage is
                // passed as the fallback for an unreadable selection. SelectionChangeCommitted
                // fires only on user changes, so the setter's own SelectedValue assignment does
                // not loop back here.
                CurrentPage = FormatUtil.TryParseInt(cbxPagePosition.SelectedValue, CurrentPage);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
        #endregion
        #region btnNextPage_LinkClicked

        private void btnNextPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                CurrentPage += 1;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
        #endregion
        #region btnLastPage_LinkClicked

        private void btnLastPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The target page comes from TotalPage, which is parsed from the total label.
                CurrentPage = TotalPage;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
        #endregion
        #region btnShowAll_LinkClicked

        private void btnShowAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnShowAll_Clicked(EventArgs.Empty);
        }
        #endregion

        // Properties

        #region DisplayedElements
        public int DisplayedElements
        {
            // Write-only. The first assignment makes the message visible, and the value fills the
            // resource string's format placeholder.
            set
            {
                lblDisplayedMessage.Visible = true;
                lblDisplayedMessage.Text = string.Format(Almevan.Shared.Util.ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblPageControl_DisplayedElements"), value);
            }
        }
        #endregion
        #region CurrentPage

        public int CurrentPage
        {
            get { return _currentPosition; }
            set
            {
                value = MathUtil.GetValueBetween(value, FIRST_PAGE, TotalPage);

                // The drop-down is synced on every set, even when the page is unchanged.
                cbxPagePosition.SelectedValue = value;

                // For example, with TotalPage 5, page 1 disables first and previous and enables
                // next and last, and page 5 does the reverse. With TotalPage 1, all four links are
                // disabled.
                btnFirstPage.Enabled = (value > FIRST_PAGE);
                btnPreviousPage.Enabled = (value > FIRST_PAGE);
                btnNextPage.Enabled = (value < TotalPage);
                btnLastPage.Enabled = (value < TotalPage);

                // The args are built before the field is updated, so they carry both pages, for
                // example 3 then 4.
                if (value != _currentPosition)
                {
                    PageSelectionChangedEventArgs args = new PageSelectionChangedEventArgs(_currentPosition, value);
                    // The field is updated before the event is raised, so handlers that read
                    // CurrentPage see the new page.
                    _currentPosition = value;

                    OnPage_SelectionChanged(args);
                }
            }
        }
        #endregion
        #region TotalPage

        public int TotalPage
        {
            get
            {
                // The value is read back from the label text each time rather than from a field.
                return FormatUtil.TryParseInt(lblTotal.Text);
            }
            set
            {
                var datasource = cbxPagePosition.DataSource as List<KeyValuePair<string, int>>;
                // When no list is bound the count is taken as -1, so the first set always builds a
                // list, even for a total of 0.
                int currentListSize = datasource != null ? datasource.Count : -1;
                // If the list already holds that many pages, nothing is rebuilt and the label is
                // left as it is.
                if (value != currentListSize)
                {
                    lblTotal.Text = value.ToString();

                    var status = new List<KeyValuePair<string, int>>();
                    // Pages run from 1 to value, shown as text with the int as the value. A value
                    // of 0 or less gives an empty list.
                    for (var i = FIRST_PAGE; i <= value; i++)
                    {
                        status.Add(new KeyValuePair<string, int>(i.ToString(), i));
                    }

                    // DisplayMember and ValueMember are set before DataSource so the binding uses
                    // them as soon as the list is attached.
                    cbxPagePosition.DisplayMember = "Key";
                    cbxPagePosition.ValueMember = "Value";
                    // CurrentPage is not re-applied here, so callers set CurrentPage afterwards to
                    // bring the selection and link states back in line.
                    cbxPagePosition.DataSource = status;
                }
            }
        }
        #endregion
        #region ShowAllVisible

        public bool ShowAllVisible
        {
            set
            {
                // Write-only; the link starts hidden.
                btnShowAll.Visible = value;
            }
        }
        #endregion
        #region PageLabel

        public string PageLabel
        {
            get
            {
                return lblPage.Text;
            }
            set
            {
                lblPage.Text = value;
            }
        }
        #endregion
        // Raise Events

        #region OnPage_SelectionChanged

        protected void OnPage_SelectionChanged(PageSelectionChangedEventArgs e)
        {
            // Raising with no subscribers does nothing.
            if (Page_SelectionChanged != null)
            {
                Page_SelectionChanged(this, e);
            }
        }
        #endregion
        #region OnShowAll_Clicked

        protected void OnShowAll_Clicked(EventArgs e)
        {
            if (ShowAll_Clicked != null)
            {
                ShowAll_Clicked(this, e);
            }
        }
        #endregion

        // Override Methods/Properties

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // This inner try lets a failure while unhooking still fall through to
                    // disposing the components and the base.
                    try
                    {
                        btnFirstPage.LinkClicked -= btnFirstPage_LinkClicked;
                        btnPreviousPage.LinkClicked -= btnPreviousPage_LinkClicked;
                        cbxPagePosition.SelectionChangeCommitted -= cbxPagePosition_SelectionChangeCommitted;
                        btnNextPage.LinkClicked -= btnNextPage_LinkClicked;
                        btnLastPage.LinkClicked -= btnLastPage_LinkClicked;
                        btnShowAll.LinkClicked -= btnShowAll_LinkClicked;
                    }
                    catch { }
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                // Exceptions from base disposal are swallowed by the outer catch.
                base.Dispose(disposing);
            }
            catch
            {
                // do nothing
            }
        }
        #endregion
        #region InitializeComponent

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbxPagePosition = new Almevan.Shared.UI.CxComboBox();
            this.lblTotal = new System.Windows.Forms.Label();
            this.lblOf = new System.Windows.Forms.Label();
            this.lblPage = new System.Windows.Forms.Label();
            this.btnFirstPage = new Almevan.Shared.UI.LinkLabel();
            this.btnPreviousPage = new Almevan.Shared.UI.LinkLabel();
            this.btnNextPage = new Almevan.Shared.UI.LinkLabel();
            this.btnLastPage = new Almevan.Shared.UI.LinkLabel();
            this.lblDisplayedMessage = new System.Windows.Forms.Label();
            this.btnShowAll = new Almevan.Shared.UI.LinkLabel();
            this.flpMain = new System.Windows.Forms.FlowLayoutPanel();
            this.flpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbxPagePosition
            // 
            this.cbxPagePosition.AccessibleName = "cbxPagePosition";
            this.cbxPagePosition.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.cbxPagePosition.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxPagePosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxPagePosition.FormattingEnabled = true;
            this.cbxPagePosition.Items.AddRange(new object[] {
            "1234"});
            this.cbxPagePosition.Location = new System.Drawing.Point(377, 0);
            this.cbxPagePosition.Margin = new System.Windows.Forms.Padding(0);
            this.cbxPagePosition.Name = "cbxPagePosition";
            this.cbxPagePosition.Size = new System.Drawing.Size(51, 21);
            this.cbxPagePosition.TabIndex = 2;
            this.cbxPagePosition.SelectionChangeCommitted += new System.EventHandler(this.cbxPagePosition_SelectionChangeCommitted);
            // 
            // lblTotal
            // 
            this.lblTotal.AccessibleName = "lblTotal";
            this.lblTotal.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblTotal.AutoSize = true;
            this.lblTotal.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTotal.Location = new System.Drawing.Point(444, 4);
            this.lblTotal.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(31, 13);
            this.lblTotal.TabIndex = 30;
            this.lblTotal.Text = "1234";
            // 
            // lblOf
            // 
            this.lblOf.AccessibleName = "lblOf";
            this.lblOf.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblOf.AutoSize = true;
            this.lblOf.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblOf.Location = new System.Drawing.Point(428, 4);
            this.lblOf.Margin = new System.Windows.Forms.Padding(0);
            this.lblOf.Name = "lblOf";
            this.lblOf.Size = new System.Drawing.Size(16, 13);
            this.lblOf.TabIndex = 29;
            this.lblOf.Text = "of";
            // 
            // lblPage
            // 
            this.lblPage.AccessibleName = "lblPage";
            this.lblPage.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblPage.AutoSize = true;
            this.lblPage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPage.Location = new System.Drawing.Point(345, 4);
            this.lblPage.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lblPage.Name = "lblPage";
            this.lblPage.Size = new System.Drawing.Size(32, 13);
            this.lblPage.TabIndex = 28;
            this.lblPage.Text = "Page";
            // 
            // btnFirstPage
            // 
            this.btnFirstPage.AccessibleName = "btnFirstPage";
            this.btnFirstPage.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnFirstPage.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnFirstPage.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnFirstPage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnFirstPage.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnFirstPage.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnFirstPage.Location = new System.Drawing.Point(307, 0);
            this.btnFirstPage.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.btnFirstPage.Name = "btnFirstPage";
            this.btnFirstPage.Size = new System.Drawing.Size(19, 21);
            this.btnFirstPage.TabIndex = 0;
            this.btnFirstPage.TabStop = true;
            this.btnFirstPage.Text = "<<";
            this.btnFirstPage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnFirstPage.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnFirstPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnFirstPage_LinkClicked);
            // 
            // btnPreviousPage
            // 
            this.btnPreviousPage.AccessibleName = "btnPreviousPage";
            this.btnPreviousPage.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnPreviousPage.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnPreviousPage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnPreviousPage.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnPreviousPage.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnPreviousPage.Location = new System.Drawing.Point(326, 0);
            this.btnPreviousPage.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.btnPreviousPage.Name = "btnPreviousPage";
            this.btnPreviousPage.Size = new System.Drawing.Size(13, 21);
            this.btnPreviousPage.TabIndex = 1;
            this.btnPreviousPage.TabStop = true;
            this.btnPreviousPage.Text = "<";
            this.btnPreviousPage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnPreviousPage.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnPreviousPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnPreviousPage_LinkClicked);
            // 
            // btnNextPage
            // 
            this.btnNextPage.AccessibleName = "btnNextPage";
            this.btnNextPage.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnNextPage.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnNextPage.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnNextPage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnNextPage.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnNextPage.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnNextPage.Location = new System.Drawing.Point(481, 0);
            this.btnNextPage.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.btnNextPage.Name = "btnNextPage";
            this.btnNextPage.Size = new System.Drawing.Size(13, 21);
            this.btnNextPage.TabIndex = 3;
            this.btnNextPage.TabStop = true;
            this.btnNextPage.Text = ">";
            this.btnNextPage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnNextPage.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnNextPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnNextPage_LinkClicked);
            // 
            // btnLastPage
            // 
            this.btnLastPage.AccessibleName = "btnLastPage";
            this.btnLastPage.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnLastPage.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnLastPage.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnLastPage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnLastPage.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnLastPage.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnLastPage.Location = new System.Drawing.Point(494, 0);
            this.btnLastPage.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.btnLastPage.Name = "btnLastPage";
            this.btnLastPage.Size = new System.Drawing.Size(19, 21);
            this.btnLastPage.TabIndex = 4;
            this.btnLastPage.TabStop = true;
            this.btnLastPage.Text = ">>";
            this.btnLastPage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnLastPage.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnLastPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnLastPage_LinkClicked);
            // 
            // lblDisplayedMessage
            // 
            this.lblDisplayedMessage.AccessibleName = "lblDisplayedMessage";
            this.lblDisplayedMessage.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblDisplayedMessage.AutoSize = true;
            this.lblDisplayedMessage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDisplayedMessage.Location = new System.Drawing.Point(241, 4);
            this.lblDisplayedMessage.Name = "lblDisplayedMessage";
            this.lblDisplayedMessage.Size = new System.Drawing.Size(60, 13);
            this.lblDisplayedMessage.TabIndex = 23;
            this.lblDisplayedMessage.Text = "( displayed)";
            this.lblDisplayedMessage.Visible = false;
            // 
            // btnShowAll
            // 
            this.btnShowAll.AccessibleName = "btnShowAll";
            this.btnShowAll.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnShowAll.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnShowAll.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnShowAll.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnShowAll.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnShowAll.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnShowAll.Location = new System.Drawing.Point(519, 0);
            this.btnShowAll.Name = "btnShowAll";
            this.btnShowAll.Size = new System.Drawing.Size(48, 21);
            this.btnShowAll.TabIndex = 32;
            this.btnShowAll.TabStop = true;
            this.btnShowAll.Text = "Show All";
            this.btnShowAll.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnShowAll.Visible = false;
            this.btnShowAll.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnShowAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnShowAll_LinkClicked);
            // 
            // flpMain
            // 
            this.flpMain.AccessibleName = "flpMain";
            this.flpMain.Controls.Add(this.btnShowAll);
            this.flpMain.Controls.Add(this.btnLastPage);
            this.flpMain.Controls.Add(this.btnNextPage);
            this.flpMain.Controls.Add(this.lblTotal);
            this.flpMain.Controls.Add(this.lblOf);
            this.flpMain.Controls.Add(this.cbxPagePosition);
            this.flpMain.Controls.Add(this.lblPage);
            this.flpMain.Controls.Add(this.btnPreviousPage);
            this.flpMain.Controls.Add(this.btnFirstPage);
            this.flpMain.Controls.Add(this.lblDisplayedMessage);
            this.flpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpMain.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flpMain.Location = new System.Drawing.Point(0, 0);
            this.flpMain.Name = "flpMain";
            this.flpMain.Size = new System.Drawing.Size(570, 21);
            this.flpMain.TabIndex = 0;
            // 
            // PageControl
            // 
            this.AccessibleName = "PageControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.flpMain);
            this.Name = "PageControl";
            this.Size = new System.Drawing.Size(570, 21);
            this.flpMain.ResumeLayout(false);
            this.flpMain.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}

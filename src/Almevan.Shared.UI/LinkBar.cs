/*
 * Shows an optional caption followed by a row of clickable links, with delimiter labels between
 * them and the selected link disabled. Setting Links or LinkDelimiter rebuilds every child control
 * through UpdateControl. SelectionIndex re-enables the previously selected link and disables the
 * new one. A click first moves the selection to the clicked link and then raises LinkClicked with
 * that link's index. Link indexes count only LinkLabel children in Controls, so the caption and
 * the delimiter labels never shift them.
 */
using Almevan.Shared.UI.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Almevan.Shared.UI
{
    public class LinkBar : FlowLayoutPanel
    {
        // Events

        #region LinkClicked

        [Category("Action")]
        public event LinkBarClickedEventHandler LinkClicked;

        #endregion

        // Fields

        #region Text

        private int _currentSelectionIndex = -1;
        private const string DEFAULT_DELIMITER = "|";
        private string _linkDelimiter = DEFAULT_DELIMITER;
        /// <summary>
        /// Source texts for the links; null means no links. UpdateControl rebuilds the children
        /// from this list.
        /// </summary>
        private List<string> _links;
        /// <summary>
        /// Caption label, created once in the constructor and re-added first after every
        /// Controls.Clear, so it always leads the row.
        /// </summary>
        private Label _labelText;

        #endregion

        // Properties

        #region Text

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance")]
        public override string Text
        { 
            get { return base.Text; }
            set
            {
                base.Text = value;
                // The caption is hidden when the text is null or empty, so it takes no room in the
                // flow.
                _labelText.Text = value;
                _labelText.Visible = !string.IsNullOrEmpty(value);
            }
        }

        #endregion
        #region Links

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance")]
        public string[] Links
        {
            // Returns a copy, so editing the returned array changes nothing until it is assigned
            // back.
            get { return _links == null ? null : _links.ToArray(); }
            set
            {
                // Copies the input; assigning null removes all links, and either way the children
                // are rebuilt.
                _links = (value == null) ? null : value.ToList();
                UpdateControl();
            }
        }
        #endregion
        #region SelectionIndex

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance")]
        public int SelectionIndex
        {
            get { return _currentSelectionIndex; }
            set
            {
                // The old link is restored before the index moves. Values outside the link range
                // are still stored, but GetLinkByIndex returns null for them, so no link changes
                // state.
                if (_currentSelectionIndex >= 0)
                    EnableLink(_currentSelectionIndex, true);

                // There is no bounds check: with three links, setting 2 disables the third link,
                // and setting 5 disables none.
                _currentSelectionIndex = value;

                if (_currentSelectionIndex >= 0)
                    EnableLink(_currentSelectionIndex, false);
            }
        }
        #endregion
        #region LinkDelimiter

        [Category("Appearance")]
        public string LinkDelimiter
        {
            get { return _linkDelimiter; }
            set
            {
                _linkDelimiter = value;
                UpdateControl();
            }
        }
        #endregion

        // Construct

        #region LinkBar

        public LinkBar()
        {
            Controls.Add(_labelText = ControlUtil.CreateLabel(string.Empty, Font, ForeColor));

            AutoSize = true;
            // GrowAndShrink lets the panel size itself to its flowed children.
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }

        #endregion

        // Methods

        #region AddLink

        private LinkLabel AddLink(string text)
        {
            LinkLabel link = ControlUtil.CreateLinkLabel(text, Font);
            link.Margin = new Padding(0);
            // Every link sends its clicks to one shared handler, which works out the link's
            // position.
            link.LinkClicked += linkLabel_LinkClicked;
            Controls.Add(link);

            return link;
        }

        #endregion
        #region AddLinkDelimiter

        private void AddLinkDelimiter()
        {
            Label linkLabel = ControlUtil.CreateLabel(_linkDelimiter, Font, ForeColor);
            // Zero margin keeps delimiters flush against the neighbouring links.
            linkLabel.Margin = new Padding(0);
            Controls.Add(linkLabel);
        }

        #endregion
        #region EnableLink

        private void EnableLink(int index, bool enabled)
        {
            LinkLabel link = GetLinkByIndex(index);

            if (link != null)
                link.Enabled = enabled;
        }

        #endregion
        #region GetLinkIndex

        private int GetLinkIndex(LinkLabel link)
        {
            // Counts LinkLabel children until the match. With links A, B and C the children are
            // caption, A, |, B, |, C, and clicking B gives 0 at A and 1 at B, so 1 is returned.
            int linkIndex = -1;

            foreach (Control control in Controls)
            {
                if (control is LinkLabel)
                {
                    linkIndex++;

                    if (control.Equals(link))
                        break;
                }
            }

            return linkIndex;
        }

        #endregion
        #region GetLinkByIndex

        private LinkLabel GetLinkByIndex(int index)
        {
            // A negative index skips the scan and returns null.
            if (index >= 0)
            {
                int linkIndex = -1;

                foreach (Control control in Controls)
                {
                    if (control is LinkLabel)
                    {
                        linkIndex++;

                        if (index == linkIndex)
                            return control as LinkLabel;
                    }
                }
            }

            return null;
        }

        #endregion
        #region UpdateControl

        private void UpdateControl()
        {
            // Removes the caption, links and delimiters; re-adding the caption keeps it in front
            // of the links.
            Controls.Clear();
            Controls.Add(_labelText);

            if (_links != null)
            {
                int linkIndex = 0;

                foreach (string link in _links)
                {
                    LinkLabel linkLabel = AddLink(link);

                    // A delimiter follows every link except the last, so three links get two
                    // delimiters.
                    if (linkIndex < _links.Count - 1)
                        AddLinkDelimiter();

                    // Re-applies the stored selection, so it survives a change of Links or
                    // LinkDelimiter.
                    if (linkIndex == _currentSelectionIndex)
                        linkLabel.Enabled = false;

                    linkIndex++;
                }
            }
        }

        #endregion

        // Event Handlers

        #region linkLabel_LinkClicked

        private void linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The selection is updated before the event is raised, so handlers already see the new
            // SelectionIndex and the clicked link is disabled.
            SelectionIndex = GetLinkIndex(sender as LinkLabel);
            OnLinkClicked(e, sender as LinkLabel);
        }

        #endregion
        #region OnLinkClicked

        private void OnLinkClicked(LinkLabelLinkClickedEventArgs e, LinkLabel linkClicked)
        {
            if (LinkClicked != null)
            {
                // The index is computed again from the clicked control.
                LinkClicked(this, e, GetLinkIndex(linkClicked));
            }
        }

        #endregion

        // Override Methods/Properties

        #region Initialize

        private void Initialize()
        {
            SuspendLayout();

            ForeColor = Color.FromArgb(109, 104, 98);

            // Passing false resumes layout logic without forcing an immediate layout pass.
            ResumeLayout(false);
        }

        #endregion
    }
}

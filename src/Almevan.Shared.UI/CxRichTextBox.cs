/*
 * A rich text box that shows styled text parts, can act as a non-selectable label, and hands mouse
 * and keyboard input to consumer events for tooltips, context-menu actions and paste handling.
 * Mouse moves ask ToolTip_Needed for text about the character under the cursor and show it in a
 * tooltip created on first use. A right mouse press moves the caret unless it lands inside the
 * selection. The mouse-up then rebuilds the context menu from Actions_Needed. Key presses check
 * the same actions for a matching shortcut before paste and the base handling. Exceptions in most
 * handlers are logged rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;

using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI
{
    public class CxRichTextBox : RichTextBox
    {
        /// <summary>
        /// Backing field for DisplayAsLabel; the setter compares against it so that repeated
        /// assignments of the same value do nothing.
        /// </summary>
        private bool _displayAsLabel;
        /// <summary>
        /// Stays null until ToolTipControl is first read, which is why OnMouseLeave and Dispose
        /// test the field instead of the property.
        /// </summary>
        private ToolTip _toolTipControl;
        /// <summary>
        /// Last mouse position OnMouseMove handled. Repeated move events at the same point are
        /// skipped. It starts at (0,0).
        /// </summary>
        private Point _toolTipLastLocation;
        /// <summary>
        /// Last character index a tooltip was requested for. It starts at 0, so character 0 counts
        /// as already handled until some other index has been seen.
        /// </summary>
        private int _toolTipLastCharIndex;

        #region Events

        /// <summary>
        /// Gives the opportunity to the consumer to provide tooltip text on the custom rich text box.
        /// </summary>
        /// <remarks>
        /// This event is always raised on mouse move.
        /// The 0 based character index under the mouse cursor is provided in the event.
        /// </remarks>
        public event EventHandler<ToolTipNeededEventArgs> ToolTip_Needed;

        /// <summary>
        /// Permits a consumer to associate a list of actions to a text selection for instance.
        /// </summary>
        /// <remarks>
        /// This event is raised every time the right mouse button is pressed.
        /// </remarks>
        public event EventHandler<TextSelectionActionsNeededEventArgs> Actions_Needed;

        /// <summary>
        /// Happens when the user presses ctrl + v.
        /// Normally, this is handled internally by the RichTextBox base class.
        /// This event gives the chance to the consumer to handle the pasted text or not.
        /// If Handled is set to true, the base class will not perform its default implementation.
        /// </summary>
        public event EventHandler<PasteContentOnSelectionEventArgs> Content_Pasted;

        #endregion

        public CxRichTextBox()
                : base()
        {
        }

        #region Event Handlers
        /// <summary>
        /// In label mode this keeps the caret pinned at the end of the text, so any selection
        /// collapses at once. The reassignment raises SelectionChanged again, but the check then
        /// fails and the recursion stops.
        /// </summary>
        void rtbInfo_DisplayAsLabel_SelectionChanged(object sender, EventArgs e)
        {
            if (SelectionStart != TextLength)
            {
                SelectionStart = TextLength;
            }
        }
        /// <summary>
        /// Moves focus to the parent so the box never holds focus in label mode; a box with no
        /// parent throws here.
        /// </summary>
        void rtbInfo_DisplayAsLabel_GotFocus(object sender, EventArgs e)
        {
            Parent.Focus(); //Place the focus on the parent Panel instead.
        }
        /// <summary>
        /// The clicked item's Tag is expected to hold a MenuEntry. Any other sender or tag is
        /// ignored through the null-conditionals. Exceptions from the action are logged, not thrown
        /// into the menu.
        /// </summary>
        private void ctxMenu_Item_Clicked(object sender, EventArgs e)
        {
            try
            {
                MenuEntry menuEntry = (sender as ToolStripItem)?.Tag as MenuEntry;
                menuEntry?.PerformAction();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Turning it on makes the text read-only and protected, removes the Selectable style and
        /// attaches both label handlers. Turning it off reverses each step. Handlers are detached
        /// first so they are never attached twice.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(false)]
        public bool DisplayAsLabel
        {
            get { return _displayAsLabel; }
            set
            {
                if (_displayAsLabel != value)
                {
                    _displayAsLabel = value;

                    SelectionProtected = _displayAsLabel;
                    ReadOnly = _displayAsLabel;
                    SetStyle(ControlStyles.Selectable, !_displayAsLabel);

                    //Always remove just in case we've already added the handlers in the past when the mode was set back to false.
                    SelectionChanged -= rtbInfo_DisplayAsLabel_SelectionChanged;
                    GotFocus -= rtbInfo_DisplayAsLabel_GotFocus;

                    if (_displayAsLabel)
                    {
                        SelectionChanged += rtbInfo_DisplayAsLabel_SelectionChanged;

                        //Set the focus on another control instead.
                        GotFocus += rtbInfo_DisplayAsLabel_GotFocus;
                    }
                }
            }
        }

        /// <summary>
        /// The getter creates a professionally rendered menu on first read, so callers get a
        /// non-null menu. After null is assigned, the next read creates a new one.
        /// </summary>
        public override ContextMenuStrip ContextMenuStrip
        {
            get
            {
                if (base.ContextMenuStrip == null)
                {
                    base.ContextMenuStrip = new ContextMenuStrip
                    {
                        RenderMode = ToolStripRenderMode.Professional,
                        Renderer = MenuRenderer.Instance
                    };
                }
                return base.ContextMenuStrip;
            }

            set
            {
                base.ContextMenuStrip = value;
            }
        }
        #endregion

        #region Display Methods
        /// <summary>
        /// Replaces the whole content with the parts in list order. Formatting is set on the empty
        /// selection before each part is inserted, so it applies only to that part. Types Special1
        /// to Special3 use a regular-style copy of the control font with their own branded colour.
        /// Any other type uses the control's Font and the normal colour. A null list just clears
        /// the box. For example, [normal "Id: ", Special1 "42"] gives "Id: 42" with "42" in the
        /// Special1 colour. Errors are logged.
        /// </summary>
        public void WriteStringParts(List<StringPart> stringParts)
        {
            try
            {
                Font normalFont = this.Font;
                Color normalForeColor = BrandedColor.Text_Not_Special_ForeColor;

                // These copies are always FontStyle.Regular, so special parts lose bold or italic
                // even if the control's own Font has it.
                Font nonBoldfont1 = new Font(Font.FontFamily, Font.Size, FontStyle.Regular);
                Color nonBoldforeColor1 = BrandedColor.Text_Special1_ForeColor;

                Font nonBoldfont2 = new Font(Font.FontFamily, Font.Size, FontStyle.Regular);
                Color nonBoldforeColor2 = BrandedColor.Text_Special2_ForeColor;

                Font nonBoldfont3 = new Font(Font.FontFamily, Font.Size, FontStyle.Regular);
                Color nonBoldforeColor3 = BrandedColor.Text_Special3_ForeColor;

                // After clearing, the caret is at 0. Each SelectedText assignment replaces the
                // empty selection at the caret and leaves the caret after it, so the parts append
                // one after another.
                Clear();

                if (stringParts != null)
                {
                    foreach (StringPart stringPart in stringParts)
                    {
                        switch (stringPart.PartType)
                        {
                            case StringPartType.Special1:
                                {
                                    SelectionColor = nonBoldforeColor1;
                                    SelectionFont = nonBoldfont1;
                                    break;
                                }
                            case StringPartType.Special2:
                                {
                                    SelectionColor = nonBoldforeColor2;
                                    SelectionFont = nonBoldfont2;
                                    break;
                                }
                            case StringPartType.Special3:
                                {
                                    SelectionColor = nonBoldforeColor3;
                                    SelectionFont = nonBoldfont3;
                                    break;
                                }
                            default:
                                {
                                    SelectionColor = normalForeColor;
                                    SelectionFont = normalFont;
                                    break;
                                }
                        }
                        SelectedText = stringPart.Text;
                    }
                }
                // Resizes the control to fit the new content.
                this.Size = PreferredSize;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
        #endregion

        #region Overrides
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            try
            {
                //This is to make the .Net framework aware of the WordDelimiters.
                this.AutoWordSelection = this.AutoWordSelection;
            }
            catch
            {
                //Ignore... caused by threading conflict.
            }
        }

        /// <summary>
        /// Reads base.ContextMenuStrip so the overridden getter does not create a menu only to
        /// clear it. Errors during cleanup are ignored so that base.Dispose always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (base.ContextMenuStrip != null)
                {
                    MenuUtil.ClearToolStripItemCollection(ContextMenuStrip.Items, ctxMenu_Item_Clicked);
                }
                SelectionChanged -= rtbInfo_DisplayAsLabel_SelectionChanged;
                GotFocus -= rtbInfo_DisplayAsLabel_GotFocus;

                Clear();
                ClearUndo();
                if (_toolTipControl != null) { _toolTipControl.Dispose(); }
            }
            catch { } //Ignore.

            base.Dispose(disposing);
        }

        /// <summary>
        /// Does nothing without a ToolTip_Needed subscriber. GetCharIndexFromPosition returns the
        /// nearest character even over blank space. For that reason, a cursor farther than 25 by
        /// MathUtil's distance from that character's position hides the tooltip instead.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            try
            {
                if (ToolTip_Needed != null && _toolTipLastLocation != e.Location)
                {
                    //Ignore subsequent position.
                    _toolTipLastLocation = e.Location;

                    int charIndex = GetCharIndexFromPosition(e.Location);
                    Point charPosition = GetPositionFromCharIndex(charIndex);
                    if (MathUtil.GetDistanceBetweenPoints(e.Location, charPosition) > 25)
                    {
                        ToolTipControl.Hide(this);
                        return;
                    }

                    //Ignore subsequent character index
                    if (charIndex != _toolTipLastCharIndex)
                    {
                        _toolTipLastCharIndex = charIndex;

                        // The event is raised for every new character index. Nothing is shown or
                        // hidden when the consumer sets Cancel or returns the text the tooltip
                        // already holds.
                        ToolTipNeededEventArgs ea = new ToolTipNeededEventArgs(charIndex);

                        //We need to call the event every time to provide the consumer the opportunity to invalidate the tooltip.
                        string currentToolTipText = _toolTipControl != null ? _toolTipControl.GetToolTip(this) : string.Empty;
                        if (OnToolTip_Needed(ea) && ea.ToolTipText != currentToolTipText)
                        {
                            // A null or empty text hides the tooltip; it is how a consumer clears
                            // it.
                            if (string.IsNullOrEmpty(ea.ToolTipText))
                            {
                                ToolTipControl.Hide(this);
                            }
                            else
                            {
                                // Long text is cut. For example, a 200-character text shows its
                                // first 150 characters plus "...". The tooltip sits 13 px left of
                                // the cursor and 12 px below it, and stays for 10000 ms.
                                string text = ea.ToolTipText.Length > 150 ? $"{ea.ToolTipText.Substring(0, 150)}..." : ea.ToolTipText;
                                int verticalOffset = 12;
                                int horizontalOffset = -13;
                                ToolTipControl.Show(text, this, new Point(e.Location.X + horizontalOffset, e.Location.Y + verticalOffset), 10000);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            try
            {
                // Only hides a tooltip that already exists, so leaving the control never creates
                // one.
                if (_toolTipControl != null)
                {
                    ToolTipControl.Hide(this);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// A right press outside the selection, or with nothing selected, moves the caret to the
        /// clicked character so that the menu actions apply there. For example, with SelectionStart
        /// 5 and length 5, a press at index 7 or 10 keeps the selection, while a press at 12 moves
        /// the caret to 12.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    int charIndex = GetCharIndexFromPosition(e.Location);
                    if (SelectionLength == 0 || charIndex < SelectionStart || charIndex > SelectionStart + SelectionLength)
                    {
                        SelectionLength = 0;
                        SelectionStart = charIndex;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// The menu items are cleared and rebuilt from Actions_Needed on each right-button release.
        /// The range passed is SelectionStart to SelectionStart plus SelectionLength. The menu
        /// opens at the screen cursor only if the consumer did not cancel.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            try
            {
                if (Actions_Needed != null && e.Button == MouseButtons.Right)
                {
                    MenuUtil.ClearToolStripItemCollection(ContextMenuStrip.Items, ctxMenu_Item_Clicked);

                    TextSelectionActionsNeededEventArgs ea = new TextSelectionActionsNeededEventArgs(SelectionStart, SelectionStart + SelectionLength, SelectedText);
                    if (OnActions_Needed(ea))
                    {
                        MenuUtil.AddToolStripItemsToCollection(ContextMenuStrip.Items, ea.Actions, true, ctxMenu_Item_Clicked);
                        ContextMenuStrip.Show(Control.MousePosition);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Actions_Needed is raised on every key press. The first enabled action whose ShortcutKeys
        /// equals the full KeyData, key plus modifiers, runs, and its result becomes Handled. Any
        /// unhandled press with Control held and V as the key, including Ctrl+Shift+V, then offers
        /// the clipboard text and selection range to Content_Pasted. Handled presses skip the base
        /// handling and KeyDown subscribers, even after a logged exception.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            try
            {
                TextSelectionActionsNeededEventArgs ea = new TextSelectionActionsNeededEventArgs(SelectionStart, SelectionStart + SelectionLength, SelectedText);
                if (OnActions_Needed(ea) && ea.ContainsAction)
                {
                    MenuEntry action = ea.Actions.FirstOrDefault(entry => entry.Enabled && entry.ShortcutKeys == e.KeyData);
                    if (action != null)
                    {
                        e.Handled = action.PerformAction();
                    }
                }

                if (!e.Handled && e.Control && e.KeyCode == Keys.V)
                {
                    e.Handled = OnContent_Pasted(new PasteContentOnSelectionEventArgs(Clipboard.GetText(), SelectionStart, SelectionStart + SelectionLength));
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }

            if (!e.Handled)
            {
                base.OnKeyDown(e);
            }
        }

        /// <summary>
        /// Returns true unless a handler set Cancel, so it also returns true when nobody
        /// subscribed.
        /// </summary>
        protected bool OnToolTip_Needed(ToolTipNeededEventArgs e)
        {
            ToolTip_Needed?.Invoke(this, e);
            return !e.Cancel;
        }
        protected bool OnActions_Needed(TextSelectionActionsNeededEventArgs e)
        {
            Actions_Needed?.Invoke(this, e);
            return !e.Cancel;
        }
        /// <summary>
        /// Returns false when nobody subscribed, which leaves the paste to the base class.
        /// </summary>
        protected bool OnContent_Pasted(PasteContentOnSelectionEventArgs e)
        {
            Content_Pasted?.Invoke(this, e);
            return e.Handled;
        }

        #endregion

        #region Private Properties
        /// <summary>
        /// Tooltip created on first use with 100 ms delays and no animation or fading. OnMouseMove
        /// passes its own 10000 ms duration to Show.
        /// </summary>
        private ToolTip ToolTipControl
        {
            get
            {
                if (_toolTipControl == null)
                {
                    _toolTipControl = new ToolTip
                    {
                        AutoPopDelay = 5000,
                        InitialDelay = 100,
                        ReshowDelay = 100,
                        UseAnimation = false,
                        UseFading = false
                    };
                }

                return _toolTipControl;
            }
        }
        #endregion
    }
}

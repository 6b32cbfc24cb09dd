/*
 * Replaces the stock button drawing with a flat, self-painted one: OnPaint fills the whole control
 * with a background brush and draws the text in 9pt Arial, choosing both colors from ButtonStyle,
 * Enabled and a hover flag. Mouse and focus overrides set or clear that flag. Any change to the
 * flag, the style or the enabled state invalidates the control, so the next paint picks up the new
 * colors.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Button that support 3 colors
    /// </summary>
    public class Button : System.Windows.Forms.Button
    {
        /// <summary>
        /// Hover state; it is written only through the MouseOver setter so that every change
        /// triggers a repaint.
        /// </summary>
        private bool _mouseOver;

        private ButtonStyle _buttonStyle;

        #region Properties

        protected bool MouseOver
        {
            get
            {
                return _mouseOver;
            }
            set
            {
                // Invalidates only on an actual change, so the stream of MouseMove events does not
                // queue a repaint each time.
                if (_mouseOver != value)
                {
                    _mouseOver = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Get or set the button style
        /// </summary>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue(ButtonStyle.Normal)]
        public ButtonStyle ButtonStyle
        {
            get
            {
                return _buttonStyle;
            }
            set
            {
                if (_buttonStyle != value)
                {
                    _buttonStyle = value;
                    Invalidate();
                }
            }
        }
        
        #endregion

        protected override void OnLostFocus(System.EventArgs e)
        {
            // Losing focus is handled like the pointer leaving, which clears the hover colors and
            // also raises MouseLeave to subscribers.
            OnMouseLeave(e);
            base.OnLostFocus(e);
        }

        protected override void OnEnabledChanged(System.EventArgs e)
        {
            // Enabled picks both the background and text colors, so the control must repaint when
            // it changes.
            Invalidate();
            base.OnEnabledChanged(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (Enabled)
            {
                // A disabled button never enters the hover state, although OnMouseLeave still
                // clears it.
                MouseOver = true;
            }
            base.OnMouseMove(e);
        }        
        
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (Enabled)
            {
                // Sets hover again after a click while the pointer is still over the button.
                MouseOver = true;
            }
            base.OnMouseUp(e);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            MouseOver = false;
            base.OnMouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Brushes and font are created on each paint and disposed by the using blocks;
            // base.OnPaint is not called, so the text is always drawn at offset (8, 5) whatever
            // TextAlign or Font say.
            using (var backColor = GetBackColor())
            using (var textColor = GetTextColor())
            using (var font = new Font("Arial", 9, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))))
            {
                e.Graphics.FillRectangle(backColor, 0, 0, Width, Height);
                e.Graphics.DrawString(this.Text, font, textColor, 8, 5);
            }
        }

        private SolidBrush GetBackColor()
        {
            // Highlight has its own enabled palette, hover and normal; every other style shares
            // the second palette, and the disabled background is the same in both.
            if (ButtonStyle == ButtonStyle.Highlight)
            {
                // Highlight button uses a blue background color
                if (Enabled == true)
                {
                    if (MouseOver == true)
                    {
                        return new SolidBrush(Color.FromArgb(125, 188, 216));
                    }
                    else
                    {
                        return new SolidBrush(Color.FromArgb(21, 101, 157));
                    }
                }
                else
                {
                    return new SolidBrush(Color.FromArgb(246, 246, 247));
                }
            }
            else
            {
                if (Enabled == true)
                {
                    if (MouseOver == true)
                    {
                        return new SolidBrush(Color.FromArgb(234, 235, 235));
                    }
                    else
                    {
                        return new SolidBrush(Color.FromArgb(184, 180, 176));
                    }
                }
                else
                {
                    return new SolidBrush(Color.FromArgb(246, 246, 247));
                }
            }
        }

        private SolidBrush GetTextColor()
        {
            // Only Highlight uses white text; the disabled text gray is the same for every style.
            if (ButtonStyle == ButtonStyle.Highlight)
            {
                // Highlight button should have a white text color
                if (Enabled == true)
                {
                    return new SolidBrush(Color.White);
                }
                else
                {
                    return new SolidBrush(Color.FromArgb(172, 168, 164));
                }
            }
            else
            {
                if (Enabled == true)
                {
                    return new SolidBrush(Color.Black);
                }
                else
                {
                    return new SolidBrush(Color.FromArgb(172, 168, 164));
                }
            }
        }
    } 
}

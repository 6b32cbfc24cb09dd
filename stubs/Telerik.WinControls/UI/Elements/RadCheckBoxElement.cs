// Stands in for Telerik WinControls (no registry serves it): the check box element and its toggle events.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A toggle state about to change; the handler may cancel.
    /// </summary>
    public class StateChangingEventArgs : CancelEventArgs
    {
        public StateChangingEventArgs(ToggleState oldValue, ToggleState newValue, bool cancel)
            : base(cancel)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public ToggleState OldValue { get; private set; }
        public ToggleState NewValue { get; private set; }
    }

    public delegate void StateChangingEventHandler(object sender, StateChangingEventArgs args);

    /// <summary>
    /// A toggle state changed.
    /// </summary>
    public class StateChangedEventArgs : EventArgs
    {
        public StateChangedEventArgs(ToggleState state)
        {
            ToggleState = state;
        }

        public ToggleState ToggleState { get; private set; }
    }

    public delegate void StateChangedEventHandler(object sender, StateChangedEventArgs args);

    /// <summary>
    /// The check mark of a check box element.
    /// </summary>
    public class RadCheckmark : LightVisualElement
    {
    }

    /// <summary>
    /// A check box: a toggle state that changes on click (handlers may cancel) and is drawn as a check box.
    /// </summary>
    public class RadCheckBoxElement : LightVisualElement
    {
        private ToggleState _toggleState;

        public RadCheckBoxElement()
        {
            Size = new Size(13, 13);
        }

        public event StateChangingEventHandler ToggleStateChanging;
        public event StateChangedEventHandler ToggleStateChanged;

        /// <summary>The state; setting it raises ToggleStateChanging and, unless cancelled, ToggleStateChanged.</summary>
        public ToggleState ToggleState
        {
            get { return _toggleState; }
            set
            {
                if (_toggleState == value)
                {
                    return;
                }
                StateChangingEventArgs changing = new StateChangingEventArgs(_toggleState, value, false);
                ToggleStateChanging?.Invoke(this, changing);
                if (changing.Cancel)
                {
                    return;
                }
                _toggleState = value;
                ToggleStateChanged?.Invoke(this, new StateChangedEventArgs(value));
                Invalidate();
            }
        }

        public bool Checked
        {
            get { return _toggleState == ToggleState.On; }
            set { ToggleState = value ? ToggleState.On : ToggleState.Off; }
        }

        protected override SizeF MeasureOverride(SizeF availableSize)
        {
            return new SizeF(Math.Min(13, availableSize.Width), Math.Min(13, availableSize.Height));
        }

        /// <summary>A click toggles the state.</summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ToggleState = _toggleState == ToggleState.On ? ToggleState.Off : ToggleState.On;
        }

        /// <summary>Draws the check box in its bounds.</summary>
        internal void Paint(Graphics graphics, Rectangle bounds)
        {
            Size glyph = CheckBoxRenderer.GetGlyphSize(graphics, CheckBoxState.UncheckedNormal);
            Point location = new Point(bounds.Left + (bounds.Width - glyph.Width) / 2, bounds.Top + (bounds.Height - glyph.Height) / 2);
            CheckBoxState state = _toggleState == ToggleState.On ? CheckBoxState.CheckedNormal
                : _toggleState == ToggleState.Indeterminate ? CheckBoxState.MixedNormal : CheckBoxState.UncheckedNormal;
            CheckBoxRenderer.DrawCheckBox(graphics, location, state);
            Bounds = new Rectangle(location, glyph);
        }
    }
}

/*
 * A RadTextBox whose text is mirrored into a string Value property that data binding can target,
 * with an optional delegate that checks each edit. Typing runs the delegate, switches border and
 * tooltip styling, and copies the text into Value. Setting Value writes Text with the text handler
 * detached, then raises the property-changed notification and ValueChanged. Handlers are attached
 * when the control is created and detached on dispose. Adding a binding to Value reloads the text
 * from Value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Telerik.WinControls.UI;

namespace Almevan.Shared.UI
{
    public class CxValidationTextBox: RadTextBox
    {
        #region Constructor & dispose

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Both handlers are detached before the base dispose; any error while doing so is
                // ignored.
                DataBindings.CollectionChanged -= DataBindings_CollectionChanged;
                TextChanged -= CxTextBox_TextChanged;
            }
            catch
            {
            }

            base.Dispose(disposing);
        }

        #endregion

        #region On Action

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            
            try
            {
                ThemeName = ControlResource.ThemeName;
                // Removing before adding leaves exactly one subscription of each handler, however
                // many times this runs.
                DataBindings.CollectionChanged -= DataBindings_CollectionChanged;
                DataBindings.CollectionChanged += DataBindings_CollectionChanged;
                TextChanged -= CxTextBox_TextChanged;
                TextChanged += CxTextBox_TextChanged;
                
            }
            catch
            {
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            try
            {
                if (e.KeyCode == Keys.Escape)
                {
                    // Assigning Text raises TextChanged, so the restored text goes through the
                    // constraint again.
                    Text = Value;
                }
            }
            catch
            {
            }
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            try
            {
                var tooltip = default(string);
                // With no constraint, Cancel is false and tooltip stays null, which clears the
                // tooltip. A constraint returning false with "Required" cancels the focus change
                // and shows "Required".
                e.Cancel = ValidationConstraint != null &&
                           !ValidationConstraint(Text, out tooltip);
                TextBoxElement.ToolTipText = tooltip;
            }
            catch
            {
            }
            base.OnValidating(e);
        }

        protected override void OnToolTipTextNeeded(object sender, Telerik.WinControls.ToolTipTextNeededEventArgs e)
        {
            base.OnToolTipTextNeeded(sender, e);
            // The hover tooltip is whatever validation or the text handler last stored on the
            // element.
            e.ToolTipText = TextBoxElement.ToolTipText;
        }

        /// <summary>
        /// Fixed to prevent the text from being cleared almost all the time.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataBindings_CollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            try
            {
                //Prevents cancels the change event
                TextChanged -= CxTextBox_TextChanged;
                // The handler is detached so the cleared text is not pushed into Value and out to
                // the binding source.
                Text = string.Empty;
                TextChanged += CxTextBox_TextChanged;

                // Only a newly added binding whose property is Value reloads the text. That
                // assignment re-enters the text handler, but Value already holds the same string,
                // so its setter does nothing.
                if (e.Action == CollectionChangeAction.Add)
                {
                    var binding = e.Element as Binding;
                    if (binding != null &&
                        binding.PropertyName == PROPERTY_VALUE)
                    {
                        Text = Value;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fixed to raise the text changed event using the "Text" property.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CxTextBox_TextChanged(object sender, EventArgs e)
        {
            try
            {
                var toolTipMessage = default(string);
                // A missing constraint counts as a pass, and toolTipMessage stays null, so the
                // tooltip is cleared further down.
                if (ValidationConstraint == null ||
                    ValidationConstraint(Text, out toolTipMessage))
                {
                    Value = Text;
                    TextBoxElement.Border.BoxStyle = Telerik.WinControls.BorderBoxStyle.FourBorders;
                    // An accepted text shows its tooltip after 500 ms. A refused one uses 50 ms so
                    // the error appears almost at once.
                    ElementTree.ComponentTreeHandler.Behavior.ToolTip.InitialDelay = 500;
                }
                else
                {
                    TextBoxElement.Border.BoxStyle = Telerik.WinControls.BorderBoxStyle.SingleBorder;
                    TextBoxElement.Border.ForeColor = Color.Red;
                    ElementTree.ComponentTreeHandler.Behavior.ToolTip.InitialDelay = 50;
                    // The tool tip first: a text the bound property cannot take ('abc' for a number) makes the value's binding throw.
                    TextBoxElement.ToolTipText = toolTipMessage;
                    // The value follows the text shown, refused or not, so that the form's own checks see it (an empty file name).
                    Value = Text;
                }
                TextBoxElement.ToolTipText = toolTipMessage;
            }
            catch
            {
            }
        }
        #endregion

        #region Attributes

        /// <summary>
        /// Return true to accept the text; the out string is shown as the control's tooltip.
        /// </summary>
        public delegate bool ValidationConstraintDelegate(string text, out string tooltip);

        /// <summary>
        /// This name is matched against Binding.PropertyName and passed with the property-changed
        /// notification.
        /// </summary>
        public static string PROPERTY_VALUE = "Value";

        /// <summary>
        /// Occurs when the value changes: Mono's data binding updates the bound property on the control's
        /// "<see cref="PROPERTY_VALUE"/>Changed" event (it does not listen to PropertyChanged).
        /// </summary>
        public event EventHandler ValueChanged;

        private string _value;

        #endregion

        #region Properties

        [DefaultValue(null)]
        public string Value
        {
            get { return _value; }
            set
            {
                // The string comparison is by content, so setting Value to the text it already
                // mirrors raises no events and causes no loop.
                if (value != _value)
                {
                    _value = value;
                    // Prevents cancels the change event
                    TextChanged -= CxTextBox_TextChanged;
                    Text = _value;
                    TextChanged += CxTextBox_TextChanged;
                    OnNotifyPropertyChanged(PROPERTY_VALUE);
                    ValueChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        [DefaultValue(null)]
        public ValidationConstraintDelegate ValidationConstraint { get; set; }

        /// <summary>
        /// The getter always reports the base RadTextBox class name, so themes written for
        /// RadTextBox style this subclass.
        /// </summary>
        public override string ThemeClassName
        {
            get
            {
                return "Telerik.WinControls.UI.RadTextBox";
            }
            set
            {
                base.ThemeClassName = value;
            }
        }

        #endregion
    }
}

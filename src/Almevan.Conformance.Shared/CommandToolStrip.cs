using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Almevan.Conformance.Shared
{
    /// <summary>
    /// Tool strip of a view's commands: one button per view event, enabled or greyed out by the event's name.
    /// </summary>
    public class CommandToolStrip : ToolStrip
    {
        #region Members

        private readonly Dictionary<string, ToolStripButton> _buttons = new Dictionary<string, ToolStripButton>();

        #endregion

        #region Constructors

        public CommandToolStrip()
        {
            // All the commands in sight, on as many rows as they need: Mono draws the ones that overflow over the others.
            LayoutStyle = ToolStripLayoutStyle.Flow;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds the button of a view event, showing the given text.
        /// </summary>
        public void AddButton(string eventName, string text, Action onClick)
        {
            var button = new ToolStripButton(text);
            button.Click += (sender, e) => onClick();
            _buttons[eventName] = button;
            Items.Add(button);
        }

        /// <summary>
        /// Enables or greys out the button of a view event, if the view has one.
        /// </summary>
        public void SetEnabled(string eventName, bool enabled)
        {
            ToolStripButton button;
            if (_buttons.TryGetValue(eventName, out button))
            {
                button.Enabled = enabled;
            }
        }

        #endregion
    }
}

/*
 * Event arguments that a handler can cancel while it adds menu entries to Actions. The list is
 * created on first read, so ContainsAction can report false without creating it.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Almevan.Shared
{
    public class ActionsNeededEventArgs : CancelEventArgs
    {
        private List<MenuEntry> _actions;

        public ActionsNeededEventArgs()
        { }

        public List<MenuEntry> Actions
        {
            get
            {
                if (_actions == null)
                {
                    _actions = new List<MenuEntry>();
                }
                return _actions;
            }
        }

        public bool ContainsAction
        {
            get { return _actions != null && _actions.Count > 0; }
        }
    }

}

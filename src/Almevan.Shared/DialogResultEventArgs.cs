/*
 * Event data holding a WinForms DialogResult that handlers can read or set.
 */
using System;
using System.Windows.Forms;

namespace Almevan.Shared {

    public class DialogResultEventArgs : EventArgs {

        public DialogResult DialogResult { get; set; }
    }
}

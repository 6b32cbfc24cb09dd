/*
 * Defines a handler signature carrying the sender, a link-click event's arguments and an extra
 * integer index.
 */
using System.Windows.Forms;

namespace Almevan.Shared.UI
{
    public delegate void LinkBarClickedEventHandler(object sender, LinkLabelLinkClickedEventArgs e, int index);
}

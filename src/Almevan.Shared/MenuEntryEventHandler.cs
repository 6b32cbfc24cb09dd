/*
 * Delegate for menu entry events that takes only MenuEntryEventArgs, with no sender.
 */
namespace Almevan.Shared
{
    public delegate void MenuEntryEventHandler(MenuEntryEventArgs e);
}

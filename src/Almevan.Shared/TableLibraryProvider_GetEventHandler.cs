/*
 * Delegate for table library get events that receives only the event arguments.
 */
using System.Windows.Forms;

namespace Almevan.Shared
{
  public delegate void TableLibraryProvider_GetEventHandler(TableLibraryProvider_GetEventArgs e);
}

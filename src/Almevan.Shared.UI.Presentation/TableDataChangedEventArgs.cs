/*
 * Event data carrying a TableModel that is passed to the constructor or set later through the
 * public setter; it is null after the parameterless constructor.
 */
using System.Diagnostics.CodeAnalysis;

namespace Almevan.Shared.UI.Presentation
{
    //to let resharper supress a warning
#pragma warning disable 1591
    [SuppressMessage("ReSharper", "InheritdocConsiderUsage")]
    public class TableDataChangedEventArgs : System.EventArgs
    {
        public TableDataChangedEventArgs()
        {
        }

        public TableDataChangedEventArgs(TableModel table)
        {
            this.Table = table;
        }

        public TableModel Table { get; set; }
    }
#pragma warning restore 1591
}

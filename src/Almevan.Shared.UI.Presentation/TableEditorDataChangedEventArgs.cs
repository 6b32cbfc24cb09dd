/*
 * Event data carrying a TableEditorModel, exposed as TableEditorData. It is passed to the
 * constructor or set later through the public setter, and stays null after the parameterless
 * constructor.
 */
using System.Diagnostics.CodeAnalysis;

namespace Almevan.Shared.UI.Presentation
{
    //to let resharper supress a warning
#pragma warning disable 1591
    [SuppressMessage("ReSharper", "InheritdocConsiderUsage")]
    public class TableEditorDataChangedEventArgs : System.EventArgs
    {
        public TableEditorDataChangedEventArgs()
        {
        }

        public TableEditorDataChangedEventArgs(TableEditorModel tableEditorData)
        {
            TableEditorData = tableEditorData;
        }

        public TableEditorModel TableEditorData { get; set; }
    }
#pragma warning restore 1591
}

/*
 * Pairs a text string with a selected option object, and both are fixed at construction.
 * SelectedOption is untyped, so handlers must cast it to whatever type the code raising the event
 * supplied.
 */
using System.Diagnostics.CodeAnalysis;

namespace Almevan.Shared.UI.Presentation
{
    //to let resharper supress a warning
#pragma warning disable 1591           
    [SuppressMessage("ReSharper", "InheritdocConsiderUsage")]
    public class TextBoxContextMenuItemClickedEventArgs : System.EventArgs
    {

        public TextBoxContextMenuItemClickedEventArgs(string text, object selectedOption)
            : base()
        {
            Text = text;
            SelectedOption = selectedOption;
        }


        public string Text { get; private set; }
        public object SelectedOption { get; private set; }

    }
#pragma warning restore 1591
}

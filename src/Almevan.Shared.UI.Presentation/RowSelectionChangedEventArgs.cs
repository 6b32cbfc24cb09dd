/*
 * Event data carrying the selected item as an untyped object, so handlers must cast it; it is null
 * when the parameterless constructor is used.
 */
namespace Almevan.Shared.UI.Presentation
{
    public class RowSelectionChangedEventArgs : System.EventArgs
    {

        public RowSelectionChangedEventArgs()
        {

        }

        public RowSelectionChangedEventArgs(object selectedItem)
        {
            SelectedItem = selectedItem;
        }


        public object SelectedItem { get; set; }
    }
}

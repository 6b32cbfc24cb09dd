/*
 * Event data carrying an OpenSaveLibraryItemModel, given at construction or set later; the
 * parameterless constructor leaves it null.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public class OpenSaveLibraryItemEventArgs : EventArgs
    {
        public OpenSaveLibraryItemEventArgs()
        {
        }

        public OpenSaveLibraryItemEventArgs(OpenSaveLibraryItemModel openSaveLibraryItem)
        {
            OpenSaveLibraryItem = openSaveLibraryItem;
        }

        public OpenSaveLibraryItemModel OpenSaveLibraryItem { get; set; }
    }
}

/*
 * Event arguments for the library editor. One reports that the editor's data changed and carries
 * its model; the other names an untyped element and whether it should be selected.
 */
using System;

namespace Almevan.Conformance.Shared.Presentation
{
    public class LibraryEditorDataChangedEventArgs : EventArgs
    {
        public LibraryEditorDataChangedEventArgs() { }

        public LibraryEditorDataChangedEventArgs(LibraryEditorModel libraryEditor)
        {
            LibraryEditor = libraryEditor;
        }

        public LibraryEditorModel LibraryEditor { get; set; }
    }

    public class LibraryElementSelectedEventArgs : EventArgs
    {
        public LibraryElementSelectedEventArgs() { }

        public LibraryElementSelectedEventArgs(object element, bool selectElement)
        {
            Element = element;
            SelectElement = selectElement;
        }

        public object Element { get; set; }

        public bool SelectElement { get; set; }
    }
}

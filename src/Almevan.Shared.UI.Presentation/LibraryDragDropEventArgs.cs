using System.Collections.Generic;
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    public class LibraryDragDropEventArgs : CancelEventArgs
    {
        #region Members
        private List<OpenSaveEntry> _openEntries;
        #endregion

        #region Constructors
        public LibraryDragDropEventArgs(OpenSaveEntry openEntry)
        {
            if (openEntry != null)
            {
                OpenEntries.Add(openEntry);
            }
        }

        public LibraryDragDropEventArgs(IEnumerable<string> files)
        {
            if (files != null)
            {
                _openEntries = OpenSaveEntry.GetList(files);
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets whether to ignore the event
        /// If true, event will not be handled and no error message will be shown for a wrong file extension
        /// </summary>
        public bool Handled { get; set; }

        public List<OpenSaveEntry> OpenEntries
        {
            get
            {
                if (_openEntries == null)
                {
                    _openEntries = new List<OpenSaveEntry>();
                }
                return _openEntries;
            }
        }

        public bool ContainsOpenEntry
        {
            get { return _openEntries != null && _openEntries.Count > 0; }
        }
        #endregion
    }
}

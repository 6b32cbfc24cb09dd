using System.Collections.Generic;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the library open/save dialog: what is opened or saved (filters, file name, type of dialog)
    /// and the files selected.
    /// </summary>
    public class OpenSaveLibraryItemModel
    {
        #region Variables

        private List<OpenSaveEntry> _selectedFiles;

        #endregion

        #region Properties

        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the types of document offered.
        /// </summary>
        public HashSet<DocumentPackageType> Filters { get; set; }

        /// <summary>
        /// Sets a single type of document offered.
        /// </summary>
        public DocumentPackageType Filter
        {
            set { Filters = new HashSet<DocumentPackageType> { value }; }
        }

        public string FileName { get; set; }

        public OpenDialogType OpenType { get; set; }

        public OpenSaveLibraryItemType Type { get; set; }

        public bool CheckForWriteAccess { get; set; }

        /// <summary>
        /// Gets or sets the document not shown in the library tree (the one being saved elsewhere, for example).
        /// </summary>
        public LibraryDocument DocumentToHide { get; set; }

        public bool ShowFileOverwritePrompt { get; set; }

        public bool BrowseLocalVisible { get; set; }

        public CustomProperty CustomProperty1 { get; set; }

        /// <summary>
        /// Gets or sets the library folder selected when the dialog opens.
        /// </summary>
        public LibraryFolder SelectedLibraryFolder { get; set; }

        /// <summary>
        /// Gets or sets the library document selected when the dialog opens.
        /// </summary>
        public LibraryDocument SelectedLibraryDocument { get; set; }

        /// <summary>
        /// Gets the files selected in the dialog.
        /// </summary>
        public List<OpenSaveEntry> SelectedFiles
        {
            get { return _selectedFiles ?? (_selectedFiles = new List<OpenSaveEntry>()); }
        }

        #endregion
    }
}

using System;
using System.ComponentModel;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// The file list of a log; a change of a file raises DataChanged with the name of the changed property as sender.
    /// </summary>
    public class FilesModel
    {
        #region Members

        private BindingList<FileModel> _files;

        #endregion

        #region Events

        public event EventHandler<EventArgs> DataChanged;

        #endregion

        #region Constructors

        public FilesModel()
        {
            Files = new BindingList<FileModel>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the files; a change of the list or of a file raises DataChanged.
        /// </summary>
        public BindingList<FileModel> Files
        {
            get { return _files; }
            set
            {
                if (_files != null)
                {
                    _files.ListChanged -= Files_ListChanged;
                }
                _files = value ?? new BindingList<FileModel>();
                _files.ListChanged += Files_ListChanged;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Uses every file.
        /// </summary>
        public void SelectAll()
        {
            SetEnabled(true);
        }

        /// <summary>
        /// Uses no file.
        /// </summary>
        public void UnselectAll()
        {
            SetEnabled(false);
        }

        private void SetEnabled(bool enabled)
        {
            Files.RaiseListChangedEvents = false;
            foreach (var file in Files)
            {
                file.Enabled = enabled;
            }
            Files.RaiseListChangedEvents = true;
            DataChanged?.Invoke(FileModel.PROPERTY_ENABLED, EventArgs.Empty);
        }

        private void Files_ListChanged(object sender, ListChangedEventArgs e)
        {
            string propertyName = e.PropertyDescriptor != null ? e.PropertyDescriptor.Name : null;
            DataChanged?.Invoke(propertyName, EventArgs.Empty);
        }

        #endregion
    }
}

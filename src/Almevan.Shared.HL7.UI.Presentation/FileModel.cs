using System;
using System.ComponentModel;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// One file of a log in the file lists: the file, whether it is used, and its message count.
    /// </summary>
    public class FileModel : INotifyPropertyChanged
    {
        #region Constants

        public const string PROPERTY_ENABLED = "Enabled";

        #endregion

        #region Members

        private bool _enabled = true;

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructors

        public FileModel()
        {
        }

        public FileModel(OpenSaveEntry file)
        {
            File = file;
        }

        #endregion

        #region Properties

        public OpenSaveEntry File { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the messages of the file are used.
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(PROPERTY_ENABLED));
                }
            }
        }

        public string DisplayFullName
        {
            get { return File != null ? File.DisplayFullName : string.Empty; }
        }

        public string LocalFullName
        {
            get { return File != null ? File.LocalFullName : string.Empty; }
        }

        public string UsableFullName
        {
            get { return File != null ? File.UsableFullName : string.Empty; }
        }

        /// <summary>
        /// Gets or sets the number of messages in the file.
        /// </summary>
        public int TotalMessageQuantityInFiles { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Two file models are equal when they name the same file.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as FileModel;
            return other != null && string.Equals(DisplayFullName, other.DisplayFullName, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return DisplayFullName.ToUpperInvariant().GetHashCode();
        }

        #endregion
    }
}

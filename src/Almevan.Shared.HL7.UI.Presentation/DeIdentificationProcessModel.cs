using System;
using System.ComponentModel;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Model of the de-identification dialog of the message editor: the de-identification settings file to apply
    /// and whether the de-identification is running.
    /// </summary>
    public class DeIdentificationProcessModel : INotifyPropertyChanged
    {
        #region Members

        private OpenSaveEntry _deIdentificationSettingsFile;
        private bool _isProcessing;

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the de-identification settings file.
        /// </summary>
        public OpenSaveEntry DeIdentificationSettingsFile
        {
            get { return _deIdentificationSettingsFile; }
            set
            {
                _deIdentificationSettingsFile = value;
                OnPropertyChanged(nameof(DeIdentificationSettingsFile));
                OnPropertyChanged(nameof(DeIdentificationSettingsName));
                OnPropertyChanged(nameof(OkEnabled));
            }
        }

        /// <summary>
        /// Gets the name of the de-identification settings file shown to the user.
        /// </summary>
        public string DeIdentificationSettingsName
        {
            get { return _deIdentificationSettingsFile != null ? _deIdentificationSettingsFile.DisplayFullName : string.Empty; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the de-identification is running.
        /// </summary>
        public bool IsProcessing
        {
            get { return _isProcessing; }
            set
            {
                _isProcessing = value;
                OnPropertyChanged(nameof(IsProcessing));
                OnPropertyChanged(nameof(OkEnabled));
            }
        }

        /// <summary>
        /// Gets a value indicating whether the de-identification can start.
        /// </summary>
        public bool OkEnabled
        {
            get { return !_isProcessing && _deIdentificationSettingsFile != null && !string.IsNullOrEmpty(_deIdentificationSettingsFile.UsableFullName); }
        }

        #endregion

        #region Methods

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}

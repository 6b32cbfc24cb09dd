using System;
using System.ComponentModel;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Model of the options dialog of the HL7 tools: a copy of the application settings, edited by the option
    /// panels and kept only when the user accepts it.
    /// </summary>
    public class MessageEditorOptionModel : INotifyPropertyChanged
    {
        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Members

        private readonly AppSettings _appSettings;
        private bool _isDirty;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the model of a copy of the application settings.
        /// </summary>
        /// <param name="appSettings">Copy of the application settings edited by the dialog.</param>
        public MessageEditorOptionModel(AppSettings appSettings)
        {
            _appSettings = appSettings;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether an option was changed in the dialog.
        /// </summary>
        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                _isDirty = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsDirty)));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the edited settings, to become the application settings.
        /// </summary>
        /// <returns>Application settings.</returns>
        public AppSettings GetObjectFromModel()
        {
            return _appSettings;
        }

        #endregion
    }
}

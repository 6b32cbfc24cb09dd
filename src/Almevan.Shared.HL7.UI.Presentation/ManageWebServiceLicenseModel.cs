using System;
using System.ComponentModel;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Model of the licence dialog of the HL7 web service: the licence of the server and the new key typed by the user.
    /// </summary>
    public class ManageWebServiceLicenseModel : INotifyPropertyChanged
    {
        #region Members

        private readonly ServerLicense _serverLicense;
        private string _newKey;

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised when a key is typed: Mono's bindings of a plain object follow a property's own Changed event only.
        /// </summary>
        public event EventHandler IsValidateEnabledChanged;

        #endregion

        #region Constructors

        public ManageWebServiceLicenseModel(ServerLicense serverLicense)
        {
            _serverLicense = serverLicense ?? new ServerLicense();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the key of the present licence.
        /// </summary>
        public string Key
        {
            get { return _serverLicense.Key; }
        }

        /// <summary>
        /// Gets the identifier of the server the licence is bound to.
        /// </summary>
        public string ServerId
        {
            get { return _serverLicense.GetServerId(); }
        }

        /// <summary>
        /// Gets the end of the licence.
        /// </summary>
        public DateTime LimitDate
        {
            get { return _serverLicense.LimitDate; }
        }

        /// <summary>
        /// Gets the end of the licence as shown to the user.
        /// </summary>
        public string LimitDateDisplayValue
        {
            get { return _serverLicense.LimitDateTicks > 0 ? new DateTime(_serverLicense.LimitDateTicks).ToShortDateString() : string.Empty; }
        }

        /// <summary>
        /// Gets or sets the new key typed by the user.
        /// </summary>
        public string NewKey
        {
            get { return _newKey; }
            set
            {
                _newKey = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(NewKey)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsValidateEnabled)));
                IsValidateEnabledChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets a value indicating whether a new key was typed and can be sent to the server.
        /// </summary>
        public bool IsValidateEnabled
        {
            get { return !string.IsNullOrWhiteSpace(_newKey); }
        }

        #endregion
    }
}

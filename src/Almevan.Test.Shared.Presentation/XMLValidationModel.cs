using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;
using XmlMessage = Almevan.Shared.Xml.Message;
using XmlMessageReader = Almevan.Shared.Xml.XmlMessageReader;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of XMLValidation
    /// </summary>
    public class XMLValidationModel : INotifyPropertyChanged
    {
        #region Members

        private XmlMessage _message;
        private string _messageString;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="XMLValidationModel"/> class.
        /// </summary>
        public XMLValidationModel()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// The XML message validated.
        /// </summary>
        public XmlMessage Message
        {
            get { return _message; }
            set
            {
                _message = value;
                OnPropertyChanged(nameof(Message));
            }
        }

        /// <summary>
        /// The text of the XML message validated; setting it reads the message.
        /// </summary>
        public string MessageString
        {
            get { return _messageString; }
            set
            {
                _messageString = value;
                Message = string.IsNullOrEmpty(value) ? null : XmlMessageReader.ReadMessageFromString(value, true);
                OnPropertyChanged(nameof(MessageString));
            }
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Notifies the listeners that a property changed.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}

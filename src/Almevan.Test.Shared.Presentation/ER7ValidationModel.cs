using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;
using Message = Almevan.Shared.HL7.Message.Message;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of ER7Validation
    /// </summary>
    public class ER7ValidationModel : INotifyPropertyChanged
    {
        #region Members

        private string _messageString;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ER7ValidationModel"/> class.
        /// </summary>
        public ER7ValidationModel()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// The HL7 v2 messages validated.
        /// </summary>
        public List<Message> Messages { get; private set; } = new List<Message>();

        /// <summary>
        /// The text of the messages validated (a result of the task); setting it reads the messages.
        /// </summary>
        public string MessageString
        {
            get { return _messageString; }
            set
            {
                _messageString = value;
                Messages = Message.CreateMessagesFromString(value ?? string.Empty);
                OnPropertyChanged(nameof(MessageString));
                OnPropertyChanged(nameof(Messages));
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

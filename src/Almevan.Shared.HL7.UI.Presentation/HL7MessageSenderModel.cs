using System;
using System.ComponentModel;
using System.Collections.Generic;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Model of the HL7 message sender: the messages to send, the connection and how to send them.
    /// </summary>
    public class HL7MessageSenderModel : INotifyPropertyChanged
    {
        private string _selectedConnection;
        private int _connectionAttempts;
        private bool _waitForResponse;
        private LibraryDocument _specificationDocument;
        private SpecificationDefinition _specificationDefinition;

        public event PropertyChangedEventHandler PropertyChanged;

        public HL7MessageSenderModel()
        {
            MessageSenderEntries = new List<HL7MessageSenderEntry>();
            ConnectionAttempts = 1;
        }

        /// <summary>
        /// Gets the messages to send.
        /// </summary>
        public List<HL7MessageSenderEntry> MessageSenderEntries { get; private set; }

        public int MessageSenderEntryCount
        {
            get { return MessageSenderEntries.Count; }
        }

        /// <summary>
        /// Gets or sets the identifier of the network connection the messages are sent to.
        /// </summary>
        public string SelectedConnection
        {
            get { return _selectedConnection; }
            set
            {
                _selectedConnection = value;
                OnPropertyChanged(nameof(SelectedConnection));
            }
        }

        /// <summary>
        /// Gets or sets the number of attempts to connect.
        /// </summary>
        public int ConnectionAttempts
        {
            get { return _connectionAttempts; }
            set
            {
                _connectionAttempts = value;
                OnPropertyChanged(nameof(ConnectionAttempts));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a response is awaited after each message.
        /// </summary>
        public bool WaitForResponse
        {
            get { return _waitForResponse; }
            set
            {
                _waitForResponse = value;
                OnPropertyChanged(nameof(WaitForResponse));
            }
        }

        public LibraryDocument SpecificationDocument
        {
            get { return _specificationDocument; }
            set
            {
                _specificationDocument = value;
                OnPropertyChanged(nameof(SpecificationDocument));
            }
        }

        public SpecificationDefinition SpecificationDefinition
        {
            get { return _specificationDefinition; }
            set
            {
                _specificationDefinition = value;
                OnPropertyChanged(nameof(SpecificationDefinition));
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;
using Almevan.Shared;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of the outbound HL7 file task detail.
    /// </summary>
    public class OutboundHL7FileTaskDetailModel : BaseLoggingTaskDetailModel<OutboundMessageTaskDefinition>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="OutboundHL7FileTaskDetailModel"/> class.
        /// </summary>
        public OutboundHL7FileTaskDetailModel(OutboundMessageTaskDefinition task, bool isReadOnly, ScenarioSuiteDefinition scenarioSuite)
            : base(task, isReadOnly, scenarioSuite)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// The outbound message task (the task itself).
        /// </summary>
        public OutboundMessageTaskDefinition OutboundHL7 => Task;

        /// <summary>
        /// The local file sent.
        /// </summary>
        public string FilePath
        {
            get { return Task.FilePath; }
            set
            {
                if (IsReadOnly || Equals(value, FilePath))
                {
                    return;
                }

                Task.FilePath = value;
                OnPropertyChanged(nameof(FilePath));
                OnPropertyChanged(nameof(DisplayFilePath));
            }
        }

        /// <summary>
        /// The library file sent.
        /// </summary>
        public string LibraryFilePath
        {
            get { return Task.LibraryFilePath; }
            set
            {
                if (IsReadOnly || Equals(value, LibraryFilePath))
                {
                    return;
                }

                Task.LibraryFilePath = value;
                OnPropertyChanged(nameof(LibraryFilePath));
                OnPropertyChanged(nameof(DisplayFilePath));
            }
        }

        /// <summary>
        /// The network connection used when not the default one.
        /// </summary>
        public string SelectedConnection
        {
            get { return Task.NetworkConnectionId; }
            set
            {
                if (IsReadOnly || Equals(value, SelectedConnection))
                {
                    return;
                }

                Task.NetworkConnectionId = value;
                OnPropertyChanged(nameof(SelectedConnection));
            }
        }

        /// <summary>
        /// Gets or sets the UseDefaultConnection.
        /// </summary>
        public bool UseDefaultConnection
        {
            get { return Task.UseDefaultConnection; }
            set
            {
                if (IsReadOnly || Equals(value, UseDefaultConnection))
                {
                    return;
                }

                Task.UseDefaultConnection = value;
                OnPropertyChanged(nameof(UseDefaultConnection));
                OnPropertyChanged(nameof(CustomConnectionEnabled));
            }
        }

        /// <summary>
        /// Gets or sets the UseXmlFormat.
        /// </summary>
        public bool UseXmlFormat
        {
            get { return Task.UseXmlFormat; }
            set
            {
                if (IsReadOnly || Equals(value, UseXmlFormat))
                {
                    return;
                }

                Task.UseXmlFormat = value;
                OnPropertyChanged(nameof(UseXmlFormat));
                OnPropertyChanged(nameof(UseER7Format));
            }
        }

        /// <summary>
        /// The number of connection attempts.
        /// </summary>
        public int ConnectionAttempts
        {
            get { return Task.ConnectionAttempts; }
            set
            {
                if (IsReadOnly || Equals(value, ConnectionAttempts))
                {
                    return;
                }

                Task.ConnectionAttempts = value;
                OnPropertyChanged(nameof(ConnectionAttempts));
            }
        }

        /// <summary>
        /// Whether the task waits for the response (acknowledgment).
        /// </summary>
        public bool WaitForResponse
        {
            get { return Task.WaitForResponse; }
            set
            {
                if (IsReadOnly || Equals(value, WaitForResponse))
                {
                    return;
                }

                Task.WaitForResponse = value;
                OnPropertyChanged(nameof(WaitForResponse));
            }
        }

        /// <summary>
        /// The delimiter written between segments.
        /// </summary>
        public EndOfLineDelimiterType SegmentDelimiter
        {
            get { return Task.SegmentDelimiter; }
            set
            {
                if (IsReadOnly || Equals(value, SegmentDelimiter))
                {
                    return;
                }

                Task.SegmentDelimiter = value;
                OnPropertyChanged(nameof(SegmentDelimiter));
            }
        }

        /// <summary>
        /// Whether a connection other than the default one is used.
        /// </summary>
        public bool CustomConnectionEnabled => !Task.UseDefaultConnection;

        /// <summary>
        /// Whether the file is ER7 (the opposite of XML).
        /// </summary>
        public bool UseER7Format
        {
            get { return !Task.UseXmlFormat; }
            set
            {
                if (IsReadOnly || Equals(value, UseER7Format))
                {
                    return;
                }

                Task.UseXmlFormat = !value;
                OnPropertyChanged(nameof(UseER7Format));
                OnPropertyChanged(nameof(UseXmlFormat));
            }
        }

        /// <summary>
        /// The file sent, as shown: the library file, else the local file; a path typed there is a local file.
        /// </summary>
        public string DisplayFilePath
        {
            get { return string.IsNullOrEmpty(Task.LibraryFilePath) ? Task.FilePath : Task.LibraryFilePath; }
            set
            {
                if (IsReadOnly || Equals(value, DisplayFilePath))
                {
                    return;
                }

                SetFilePath(value, null);
            }
        }

        #endregion

                #region Methods

        /// <summary>
        /// Sets the file sent: a library file or else a local file.
        /// </summary>
        public void SetFilePath(string localFullName, string libraryFullName)
        {
            if (IsReadOnly)
            {
                return;
            }

            Task.LibraryFilePath = libraryFullName;
            Task.FilePath = string.IsNullOrEmpty(libraryFullName) ? localFullName : null;
            OnPropertyChanged(nameof(FilePath));
            OnPropertyChanged(nameof(LibraryFilePath));
            OnPropertyChanged(nameof(DisplayFilePath));
        }

        #endregion
    }
}

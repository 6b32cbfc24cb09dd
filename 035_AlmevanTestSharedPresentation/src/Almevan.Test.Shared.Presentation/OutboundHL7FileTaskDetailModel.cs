using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of the outbound HL7 file task detail.
    /// </summary>
    public class OutboundHL7FileTaskDetailModel : INotifyPropertyChanged
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="OutboundHL7FileTaskDetailModel"/> class.
        /// </summary>
        public OutboundHL7FileTaskDetailModel(OutboundMessageTaskDefinition task, bool isReadOnly, ScenarioSuiteDefinition scenarioSuite)
        {
            Task = task;
            IsReadOnly = isReadOnly;
            ScenarioSuite = scenarioSuite;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The task edited through this model.
        /// </summary>
        public OutboundMessageTaskDefinition Task { get; private set; }

        /// <summary>
        /// The scenario suite the task belongs to.
        /// </summary>
        public ScenarioSuiteDefinition ScenarioSuite { get; private set; }

        /// <summary>
        /// Whether the task may be changed.
        /// </summary>
        public bool IsReadOnly { get; set; }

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
            }
        }

        /// <summary>
        /// Gets or sets the LogsFilePath.
        /// </summary>
        public string LogsFilePath
        {
            get { return Task.LogsFilePath; }
            set
            {
                if (IsReadOnly || Equals(value, LogsFilePath))
                {
                    return;
                }

                Task.LogsFilePath = value;
                OnPropertyChanged(nameof(LogsFilePath));
            }
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Returns the task holding the edited values.
        /// </summary>
        public OutboundMessageTaskDefinition GetObjectFromModel()
        {
            return Task;
        }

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
        }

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

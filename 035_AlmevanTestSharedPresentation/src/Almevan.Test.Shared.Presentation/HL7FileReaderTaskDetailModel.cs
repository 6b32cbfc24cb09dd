using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of the HL7 file reader task detail.
    /// </summary>
    public class HL7FileReaderTaskDetailModel : INotifyPropertyChanged
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HL7FileReaderTaskDetailModel"/> class.
        /// </summary>
        public HL7FileReaderTaskDetailModel(FileReaderTaskDefinition task, bool isReadOnly, ScenarioSuiteDefinition scenarioSuite)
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
        public FileReaderTaskDefinition Task { get; private set; }

        /// <summary>
        /// The scenario suite the task belongs to.
        /// </summary>
        public ScenarioSuiteDefinition ScenarioSuite { get; private set; }

        /// <summary>
        /// Whether the task may be changed.
        /// </summary>
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Gets or sets the UseLibrary.
        /// </summary>
        public bool UseLibrary
        {
            get { return Task.UseLibrary; }
            set
            {
                if (IsReadOnly || Equals(value, UseLibrary))
                {
                    return;
                }

                Task.UseLibrary = value;
                OnPropertyChanged(nameof(UseLibrary));
            }
        }

        /// <summary>
        /// Gets or sets the Filename.
        /// </summary>
        public string Filename
        {
            get { return Task.Filename; }
            set
            {
                if (IsReadOnly || Equals(value, Filename))
                {
                    return;
                }

                Task.Filename = value;
                OnPropertyChanged(nameof(Filename));
            }
        }

        /// <summary>
        /// Gets or sets the DirectoryPath.
        /// </summary>
        public string DirectoryPath
        {
            get { return Task.DirectoryPath; }
            set
            {
                if (IsReadOnly || Equals(value, DirectoryPath))
                {
                    return;
                }

                Task.DirectoryPath = value;
                OnPropertyChanged(nameof(DirectoryPath));
            }
        }

        /// <summary>
        /// The encoding of the messages of the task.
        /// </summary>
        public string Encoding
        {
            get { return Task.Encoding; }
            set
            {
                if (IsReadOnly || Equals(value, Encoding))
                {
                    return;
                }

                Task.Encoding = value;
                OnPropertyChanged(nameof(Encoding));
            }
        }

        /// <summary>
        /// The minimum wait (ms) before the task starts.
        /// </summary>
        public int MinWaitBeforeStart
        {
            get { return Task.MinWaitBeforeStart; }
            set
            {
                if (IsReadOnly || Equals(value, MinWaitBeforeStart))
                {
                    return;
                }

                Task.MinWaitBeforeStart = value;
                OnPropertyChanged(nameof(MinWaitBeforeStart));
            }
        }

        /// <summary>
        /// The maximum wait (ms) before the task starts.
        /// </summary>
        public int MaxWaitBeforeStart
        {
            get { return Task.MaxWaitBeforeStart; }
            set
            {
                if (IsReadOnly || Equals(value, MaxWaitBeforeStart))
                {
                    return;
                }

                Task.MaxWaitBeforeStart = value;
                OnPropertyChanged(nameof(MaxWaitBeforeStart));
            }
        }

        /// <summary>
        /// The minimum wait (ms) after the task ends.
        /// </summary>
        public int MinWaitAfterEnd
        {
            get { return Task.MinWaitAfterEnd; }
            set
            {
                if (IsReadOnly || Equals(value, MinWaitAfterEnd))
                {
                    return;
                }

                Task.MinWaitAfterEnd = value;
                OnPropertyChanged(nameof(MinWaitAfterEnd));
            }
        }

        /// <summary>
        /// The maximum wait (ms) after the task ends.
        /// </summary>
        public int MaxWaitAfterEnd
        {
            get { return Task.MaxWaitAfterEnd; }
            set
            {
                if (IsReadOnly || Equals(value, MaxWaitAfterEnd))
                {
                    return;
                }

                Task.MaxWaitAfterEnd = value;
                OnPropertyChanged(nameof(MaxWaitAfterEnd));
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
        public FileReaderTaskDefinition GetObjectFromModel()
        {
            return Task;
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

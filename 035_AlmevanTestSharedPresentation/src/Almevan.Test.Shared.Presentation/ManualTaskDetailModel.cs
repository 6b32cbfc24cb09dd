using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of the manual task detail.
    /// </summary>
    public class ManualTaskDetailModel : INotifyPropertyChanged
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ManualTaskDetailModel"/> class.
        /// </summary>
        public ManualTaskDetailModel(ManualTaskDefinition task, bool isReadOnly, ScenarioSuiteDefinition scenarioSuite)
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
        public ManualTaskDefinition Task { get; private set; }

        /// <summary>
        /// The scenario suite the task belongs to.
        /// </summary>
        public ScenarioSuiteDefinition ScenarioSuite { get; private set; }

        /// <summary>
        /// Whether the task may be changed.
        /// </summary>
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Gets or sets the Instruction.
        /// </summary>
        public string Instruction
        {
            get { return Task.Instruction; }
            set
            {
                if (IsReadOnly || Equals(value, Instruction))
                {
                    return;
                }

                Task.Instruction = value;
                OnPropertyChanged(nameof(Instruction));
            }
        }

        /// <summary>
        /// Gets or sets the SpecificationId.
        /// </summary>
        public string SpecificationId
        {
            get { return Task.SpecificationId; }
            set
            {
                if (IsReadOnly || Equals(value, SpecificationId))
                {
                    return;
                }

                Task.SpecificationId = value;
                OnPropertyChanged(nameof(SpecificationId));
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
        public ManualTaskDefinition GetObjectFromModel()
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

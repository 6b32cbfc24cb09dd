using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of CheckListValidationEntry
    /// </summary>
    public class CheckListValidationEntryModel : INotifyPropertyChanged
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckListValidationEntryModel"/> class.
        /// </summary>
        public CheckListValidationEntryModel(CheckListValidation checkListValidation)
        {
            CheckListValidation = checkListValidation;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The statuses the user can give to a check list entry.
        /// </summary>
        public static List<ExecutionStatus> AvailableStatus
        {
            get { return new List<ExecutionStatus> { ExecutionStatus.Succeeded, ExecutionStatus.ValidationFailed, ExecutionStatus.Skipped }; }
        }

        /// <summary>
        /// The status given to the entry; null while not checked.
        /// </summary>
        /// <summary>
        /// The check of the task (or of its execution) shown in the row.
        /// </summary>
        public CheckListValidation CheckListValidation { get; private set; }

        /// <summary>
        /// Whether the check is made.
        /// </summary>
        public bool Enabled
        {
            get { return CheckListValidation.Enabled; }
            set
            {
                CheckListValidation.Enabled = value;
                OnPropertyChanged(nameof(Enabled));
            }
        }

        /// <summary>
        /// What the user checks.
        /// </summary>
        public string Validation
        {
            get { return CheckListValidation.Validation; }
            set
            {
                CheckListValidation.Validation = value;
                OnPropertyChanged(nameof(Validation));
            }
        }

        /// <summary>
        /// The document attached to the check.
        /// </summary>
        public ScenarioSuiteDocument Document
        {
            get { return CheckListValidation.Document; }
            set
            {
                CheckListValidation.Document = value;
                OnPropertyChanged(nameof(DocumentName));
            }
        }

        /// <summary>
        /// The name of the document attached to the check.
        /// </summary>
        public string DocumentName => CheckListValidation.Document?.Name;

        /// <summary>
        /// The status the user gives (none before the check).
        /// </summary>
        public ExecutionStatus? Status
        {
            get { return CheckListValidation.Status == ExecutionStatus.NotStarted ? (ExecutionStatus?)null : CheckListValidation.Status; }
            set
            {
                CheckListValidation.Status = value ?? ExecutionStatus.NotStarted;
                OnPropertyChanged(nameof(Status));
            }
        }

        /// <summary>
        /// What the user notes.
        /// </summary>
        public string Result
        {
            get { return CheckListValidation.Result; }
            set
            {
                CheckListValidation.Result = value;
                OnPropertyChanged(nameof(Result));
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

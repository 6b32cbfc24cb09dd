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
        public CheckListValidationEntryModel()
        {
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
        public ExecutionStatus? Status { get; set; }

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

using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// The basic validations of a task, as shown in the basic validation grid.
    /// </summary>
    public class BasicValidationModel : INotifyPropertyChanged
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BasicValidationModel"/> class.
        /// </summary>
        public BasicValidationModel(List<BasicValidation> validations, string result)
        {
            Entries = new BindingList<BasicValidation>(validations ?? new List<BasicValidation>());
            Result = result;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The basic validations (edited in place).
        /// </summary>
        public BindingList<BasicValidation> Entries { get; private set; }

        /// <summary>
        /// The result of the last execution of the validations.
        /// </summary>
        public string Result { get; private set; }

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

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
        #region Private Fields

        private string _result;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BasicValidationModel"/> class.
        /// </summary>
        public BasicValidationModel(List<BasicValidation> validations, string result)
        {
            Entries = new BindingList<BasicValidation>(validations ?? new List<BasicValidation>());
            _result = result;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The basic validations (edited in place).
        /// </summary>
        public BindingList<BasicValidation> Entries { get; private set; }

        /// <summary>
        /// The result the validations are tried on: the last execution's, or another execution's chosen in the pages.
        /// </summary>
        public string Result
        {
            get { return _result; }
            set
            {
                _result = value;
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

using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// The data set validations of a task, as shown in the data set validation grid.
    /// </summary>
    public class DataSetValidationModel : INotifyPropertyChanged
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSetValidationModel"/> class.
        /// </summary>
        public DataSetValidationModel(List<DataSetValidation> validations)
        {
            Validations = new BindingList<DataSetValidation>(validations ?? new List<DataSetValidation>());
        }

        #endregion

        #region Properties

        /// <summary>
        /// The data set validations (edited in place).
        /// </summary>
        public BindingList<DataSetValidation> Validations { get; private set; }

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

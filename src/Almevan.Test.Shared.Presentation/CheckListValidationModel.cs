using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of CheckListValidation
    /// </summary>
    public class CheckListValidationModel : INotifyPropertyChanged
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckListValidationModel"/> class.
        /// </summary>
        public CheckListValidationModel(List<CheckListValidation> validations)
        {
            foreach (CheckListValidation validation in validations ?? new List<CheckListValidation>())
            {
                Entries.Add(new CheckListValidationEntryModel(validation));
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The entries of the check list.
        /// </summary>
        public System.ComponentModel.BindingList<CheckListValidationEntryModel> Entries { get; } = new System.ComponentModel.BindingList<CheckListValidationEntryModel>();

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

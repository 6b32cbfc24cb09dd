using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of the configuration of a scenario suite element.
    /// </summary>
    public class ConfigurationDetailModel : INotifyPropertyChanged
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationDetailModel"/> class.
        /// </summary>
        public ConfigurationDetailModel(IConfigurationDetail configurationDetail, bool isReadOnly)
        {
            ConfigurationDetail = configurationDetail;
            IsReadOnly = isReadOnly;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The element whose configuration is edited.
        /// </summary>
        public IConfigurationDetail ConfigurationDetail { get; private set; }

        /// <summary>
        /// Whether the data may be changed.
        /// </summary>
        public bool IsReadOnly { get; set; }


        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Returns the element holding the edited configuration, as the type asked (null when of another type).
        /// </summary>
        public T GetObjectFromModel<T>() where T : class
        {
            return ConfigurationDetail as T;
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

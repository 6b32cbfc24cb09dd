using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;
using Almevan.Shared;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// An HTTP header of a web service task, as edited in the headers grid.
    /// </summary>
    public class WebServiceHeaderEntryModel : INotifyPropertyChanged
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WebServiceHeaderEntryModel"/> class.
        /// </summary>
        public WebServiceHeaderEntryModel()
            : this(new WebServiceHeader())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WebServiceHeaderEntryModel"/> class on a header of the task.
        /// </summary>
        public WebServiceHeaderEntryModel(WebServiceHeader header)
        {
            Header = header;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The header edited.
        /// </summary>
        public WebServiceHeader Header { get; private set; }

        /// <summary>
        /// Whether the model may be changed (never read-only: the grid of the task decides).
        /// </summary>
        private bool IsReadOnly => false;

        /// <summary>
        /// Whether the header is sent.
        /// </summary>
        public bool Enabled
        {
            get { return Header.Enabled; }
            set
            {
                if (IsReadOnly || Equals(value, Enabled))
                {
                    return;
                }

                Header.Enabled = value;
                OnPropertyChanged(nameof(Enabled));
            }
        }

        /// <summary>
        /// The header name.
        /// </summary>
        public string Name
        {
            get { return Header.Name; }
            set
            {
                if (IsReadOnly || Equals(value, Name))
                {
                    return;
                }

                Header.Name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        /// <summary>
        /// The header value.
        /// </summary>
        public string Value
        {
            get { return Header.Value; }
            set
            {
                if (IsReadOnly || Equals(value, Value))
                {
                    return;
                }

                Header.Value = value;
                OnPropertyChanged(nameof(Value));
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

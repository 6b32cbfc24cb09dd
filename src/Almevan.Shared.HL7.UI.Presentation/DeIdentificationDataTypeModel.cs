using System;
using System.Collections.Generic;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// One row of the data types to de-identify: every element of a data type (or one of its components) and the generator of its new value.
    /// </summary>
    public class DeIdentificationDataTypeModel
    {
        #region Members

        private bool _enabled;
        private string _dataType;
        private string _component;
        private Generator _generator;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when a value of the row changes.
        /// </summary>
        public event EventHandler<DataChangedEventArgs> Data_Changed;

        #endregion

        #region Constructors

        public DeIdentificationDataTypeModel()
        {
            _enabled = true;
            _generator = Almevan.Shared.Generator.CreateNew();
        }

        /// <summary>
        /// Creates the row of a saved rule.
        /// </summary>
        public DeIdentificationDataTypeModel(DeIdentificationDataType entity)
            : this()
        {
            if (entity != null)
            {
                _enabled = entity.Enabled;
                _dataType = entity.DataType;
                _component = FromPosition(entity.Component);
                _generator = entity.Generator;
                CreationHandled = true;
            }
        }

        #endregion

        #region Properties

        public bool Enabled
        {
            get { return _enabled; }
            set { SetValue(ref _enabled, value, nameof(Enabled)); }
        }

        public string DataType
        {
            get { return _dataType; }
            set { SetValue(ref _dataType, value, nameof(DataType)); }
        }

        public string Component
        {
            get { return _component; }
            set { SetValue(ref _component, value, nameof(Component)); }
        }

        public Generator Generator
        {
            get { return _generator; }
            set { SetValue(ref _generator, value, nameof(Generator)); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the new row was already handled by the presenter.
        /// </summary>
        public bool CreationHandled { get; set; }

        /// <summary>
        /// Gets the component position, or -1 when none is set.
        /// </summary>
        public int ComponentValue
        {
            get { return ToPosition(Component); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the rule this row stands for.
        /// </summary>
        public DeIdentificationDataType GetObjectFromModel()
        {
            return new DeIdentificationDataType
            {
                Enabled = Enabled,
                DataType = DataType,
                Component = Math.Max(0, ComponentValue),
                Generator = Generator
            };
        }

        private static int ToPosition(string value)
        {
            int position;
            return int.TryParse(value, out position) ? position : -1;
        }

        private static string FromPosition(int position)
        {
            return position > 0 ? position.ToString() : string.Empty;
        }

        private void SetValue<T>(ref T field, T value, string propertyName)
        {
            if (!Equals(field, value))
            {
                T oldValue = field;
                field = value;
                Data_Changed?.Invoke(this, new DataChangedEventArgs(this, propertyName, oldValue, value));
            }
        }

        #endregion
    }
}

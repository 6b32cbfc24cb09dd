using System;
using System.Collections.Generic;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// One row of the data elements to de-identify: an HL7 element (segment, field, component, sub-component) and the generator of its new value.
    /// </summary>
    public class DeIdentificationFieldModel
    {
        #region Members

        private bool _enabled;
        private string _name;
        private bool _isId;
        private string _segment;
        private string _field;
        private string _component;
        private string _subComponent;
        private Generator _generator;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when a value of the row changes.
        /// </summary>
        public event EventHandler<DataChangedEventArgs> Data_Changed;

        #endregion

        #region Constructors

        public DeIdentificationFieldModel()
        {
            _enabled = true;
            _generator = Almevan.Shared.Generator.CreateNew();
        }

        /// <summary>
        /// Creates the row of a saved rule.
        /// </summary>
        public DeIdentificationFieldModel(DeIdentificationField entity)
            : this()
        {
            if (entity != null)
            {
                _enabled = entity.Enabled;
                _name = entity.Name;
                _isId = entity.IsId;
                _segment = entity.Segment;
                _field = FromPosition(entity.Field);
                _component = FromPosition(entity.Component);
                _subComponent = FromPosition(entity.SubComponent);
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

        public string Name
        {
            get { return _name; }
            set { SetValue(ref _name, value, nameof(Name)); }
        }

        public bool IsId
        {
            get { return _isId; }
            set { SetValue(ref _isId, value, nameof(IsId)); }
        }

        public string Segment
        {
            get { return _segment; }
            set { SetValue(ref _segment, value, nameof(Segment)); }
        }

        public string Field
        {
            get { return _field; }
            set { SetValue(ref _field, value, nameof(Field)); }
        }

        public string Component
        {
            get { return _component; }
            set { SetValue(ref _component, value, nameof(Component)); }
        }

        public string SubComponent
        {
            get { return _subComponent; }
            set { SetValue(ref _subComponent, value, nameof(SubComponent)); }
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

        public string SegmentValue
        {
            get { return Segment; }
        }

        /// <summary>
        /// Gets the field position, or -1 when none is set.
        /// </summary>
        public int FieldValue
        {
            get { return ToPosition(Field); }
        }

        /// <summary>
        /// Gets the component position, or -1 when none is set.
        /// </summary>
        public int ComponentValue
        {
            get { return ToPosition(Component); }
        }

        /// <summary>
        /// Gets the sub-component position, or -1 when none is set.
        /// </summary>
        public int SubComponentValue
        {
            get { return ToPosition(SubComponent); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the rule this row stands for.
        /// </summary>
        public DeIdentificationField GetObjectFromModel()
        {
            return new DeIdentificationField
            {
                Enabled = Enabled,
                Name = Name,
                IsId = IsId,
                Segment = Segment,
                Field = Math.Max(0, FieldValue),
                Component = Math.Max(0, ComponentValue),
                SubComponent = Math.Max(0, SubComponentValue),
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

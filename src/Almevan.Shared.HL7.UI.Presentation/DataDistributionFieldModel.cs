using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// One HL7 element whose values are counted by the data distribution; a change of the element is told to the
    /// list holding it (the field list counts again).
    /// </summary>
    public class DataDistributionFieldModel : INotifyPropertyChanged
    {
        #region Members

        private bool _enabled;
        private string _segment;
        private int _field;
        private int _component;
        private int _subComponent;

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructors

        public DataDistributionFieldModel()
        {
            Enabled = true;
            Field = -1;
            Component = -1;
            SubComponent = -1;
        }

        #endregion

        #region Properties

        public bool Enabled
        {
            get { return _enabled; }
            set { Set(ref _enabled, value); }
        }

        public string Segment
        {
            get { return _segment; }
            set { Set(ref _segment, value); }
        }

        /// <summary>
        /// Gets or sets the field position (-1 when none is chosen).
        /// </summary>
        public int Field
        {
            get { return _field; }
            set { Set(ref _field, value); }
        }

        /// <summary>
        /// Gets or sets the component position (-1 for the whole field).
        /// </summary>
        public int Component
        {
            get { return _component; }
            set { Set(ref _component, value); }
        }

        /// <summary>
        /// Gets or sets the sub-component position (-1 for the whole component).
        /// </summary>
        public int SubComponent
        {
            get { return _subComponent; }
            set { Set(ref _subComponent, value); }
        }

        public int FieldValue
        {
            get { return Field; }
        }

        public int ComponentValue
        {
            get { return Component; }
        }

        public int SubComponentValue
        {
            get { return SubComponent; }
        }

        /// <summary>
        /// Gets or sets the specification the names of the element are read from.
        /// </summary>
        public SpecificationDefinition SpecificationDefinition { get; set; }

        public string FieldName
        {
            get { return SpecificationDefinition != null ? SpecificationDefinition.GetFieldName(Segment, FieldValue) : string.Empty; }
        }

        public string ComponentName
        {
            get { return SpecificationDefinition != null ? SpecificationDefinition.GetComponentName(Segment, FieldValue, ComponentValue) : string.Empty; }
        }

        public string SubComponentName
        {
            get { return SpecificationDefinition != null ? SpecificationDefinition.GetSubComponentName(Segment, FieldValue, ComponentValue, SubComponentValue) : string.Empty; }
        }

        #endregion

        #region Private methods

        private void Set<T>(ref T member, T value, [CallerMemberName] string propertyName = null)
        {
            if (!Equals(member, value))
            {
                member = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}

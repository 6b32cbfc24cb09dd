using System;

namespace Almevan.Shared.HL7.Message
{
    /// <summary>
    /// A sub-component of a HL7 message (ER7: the parts of a component split by the sub-component delimiter).
    /// Its name gives its position: "PID.3.4.1" is the first sub-component of the fourth component of PID-3.
    /// </summary>
    public class SubComponent
    {
        #region Constructors

        public SubComponent()
        {
        }

        public SubComponent(string name) : this(name, null)
        {
        }

        public SubComponent(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public SubComponent(SubComponent copy)
        {
            if (copy != null)
            {
                Name = copy.Name;
                Value = copy.Value;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the name of the sub-component (segment.field.component.subComponent).
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the value of the sub-component.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Gets whether the sub-component holds no value.
        /// </summary>
        public bool IsEmpty
        {
            get { return string.IsNullOrEmpty(Value); }
        }

        /// <summary>
        /// Gets whether the sub-component holds no value or the HL7 null value ("").
        /// </summary>
        public bool IsEmptyOrContainsNullValue
        {
            get { return IsEmpty || Value == Field.HL7NullValue; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the position of the sub-component from its name.
        /// </summary>
        public void GetPosition(out string segmentName, out int fieldPosition, out int componentPosition, out int subComponentPosition)
        {
            string[] parts = (Name ?? string.Empty).Split('.');
            segmentName = parts.Length > 0 ? parts[0] : string.Empty;
            fieldPosition = parts.Length > 1 && int.TryParse(parts[1], out int f) ? f : -1;
            componentPosition = parts.Length > 2 && int.TryParse(parts[2], out int c) ? c : -1;
            subComponentPosition = parts.Length > 3 && int.TryParse(parts[3], out int s) ? s : -1;
        }

        #endregion
    }
}

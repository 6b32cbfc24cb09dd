using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.HL7.Message
{
    /// <summary>
    /// A component of a HL7 field (ER7: the parts of a field split by the component delimiter).
    /// Either it holds a value, or its sub-components hold the values.
    /// Its name gives its position: "PID.3.4" is the fourth component of PID-3.
    /// </summary>
    public class Component
    {
        #region Constructors

        public Component()
        {
        }

        public Component(string name) : this(name, null)
        {
        }

        public Component(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public Component(Component copy)
        {
            if (copy != null)
            {
                Name = copy.Name;
                Value = copy.Value;
                if (copy.SubComponents != null)
                    SubComponents = copy.SubComponents.Select(s => new SubComponent(s)).ToList();
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the name of the component (segment.field.component).
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the value of the component when it has no sub-components.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the sub-components of the component.
        /// </summary>
        public List<SubComponent> SubComponents { get; set; }

        /// <summary>
        /// Gets whether the component has sub-components.
        /// </summary>
        public bool HasChildren
        {
            get { return SubComponents != null && SubComponents.Count > 0; }
        }

        /// <summary>
        /// Gets whether the component holds no value, neither itself nor in its sub-components.
        /// </summary>
        public bool IsEmpty
        {
            get { return HasChildren ? SubComponents.All(s => s == null || s.IsEmpty) : string.IsNullOrEmpty(Value); }
        }

        /// <summary>
        /// Gets whether the component holds no value or only the HL7 null value ("").
        /// </summary>
        public bool IsEmptyOrContainsNullValue
        {
            get { return HasChildren ? SubComponents.All(s => s == null || s.IsEmptyOrContainsNullValue) : string.IsNullOrEmpty(Value) || Value == Field.HL7NullValue; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds a sub-component at the end of the component.
        /// </summary>
        public void AddSubComponent(SubComponent subComponent)
        {
            if (SubComponents == null)
                SubComponents = new List<SubComponent>();
            SubComponents.Add(subComponent);
        }

        /// <summary>
        /// Gets the sub-component at the given position (1-based), null when the component has no such sub-component.
        /// </summary>
        public SubComponent GetSubComponent(int position)
        {
            if (HasChildren && position > 0 && position <= SubComponents.Count)
                return SubComponents[position - 1];
            return null;
        }

        /// <summary>
        /// Whether the component has a sub-component at the given position (1-based).
        /// </summary>
        public bool ContainsSubComponent(int position)
        {
            return GetSubComponent(position) != null;
        }

        /// <summary>
        /// Gets the position (1-based) of the given sub-component in this component, null when it is not one of its sub-components.
        /// </summary>
        public int? GetSubComponentPosition(SubComponent subComponent)
        {
            int index = SubComponents != null ? SubComponents.IndexOf(subComponent) : -1;
            return index >= 0 ? index + 1 : (int?)null;
        }

        /// <summary>
        /// Gets the sub-component at the given position (1-based). When the component holds a plain value and the
        /// first sub-component is asked for, the value is moved into a first sub-component if <paramref name="addFirstElementIfMissing"/>.
        /// </summary>
        public SubComponent GetSubComponentFromPosition(int position, bool addFirstElementIfMissing)
        {
            if (!HasChildren && position == 1 && addFirstElementIfMissing)
            {
                SubComponents = new List<SubComponent> { new SubComponent(string.Format("{0}.1", Name), Value) };
                Value = null;
            }
            return GetSubComponent(position);
        }

        /// <summary>
        /// Replaces the content of the component by the given ER7 value, split into sub-components with the given delimiters.
        /// </summary>
        public void ResetComponentWithValue(string value, string subComponentDelimiter, string escapeDelimiter)
        {
            SubComponents = null;
            Value = null;
            HL7MessageReader.ProcessComponent(this, value, subComponentDelimiter, escapeDelimiter);
        }

        /// <summary>
        /// Gets the ER7 content of the component with its sub-components.
        /// </summary>
        public string GetChildrenValues(string characterEncoding)
        {
            return HL7MessageWriter.WriteComponent(this, characterEncoding);
        }

        /// <summary>
        /// Gets the position of the component from its name.
        /// </summary>
        public void GetPosition(out string segmentName, out int fieldPosition, out int componentPosition)
        {
            string[] parts = (Name ?? string.Empty).Split('.');
            segmentName = parts.Length > 0 ? parts[0] : string.Empty;
            fieldPosition = parts.Length > 1 && int.TryParse(parts[1], out int f) ? f : -1;
            componentPosition = parts.Length > 2 && int.TryParse(parts[2], out int c) ? c : -1;
        }

        #endregion
    }
}

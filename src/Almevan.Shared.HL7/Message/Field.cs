using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.HL7.Message
{
    /// <summary>
    /// A field of a HL7 segment (ER7: the parts of a segment split by the field delimiter; each repetition is a field of its own
    /// with the same name). Either it holds a value, or its components hold the values.
    /// Its name gives its position: "PID.3" is the third field of PID.
    /// </summary>
    public class Field
    {
        #region Constants

        /// <summary>
        /// The HL7 null value: a field sent as "" is to be deleted by the receiver.
        /// </summary>
        internal const string HL7NullValue = "\"\"";

        #endregion

        #region Constructors

        public Field()
        {
        }

        public Field(string name) : this(name, null)
        {
        }

        public Field(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public Field(Field copy)
        {
            if (copy != null)
            {
                Name = copy.Name;
                Value = copy.Value;
                if (copy.Components != null)
                    Components = copy.Components.Select(c => new Component(c)).ToList();
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the name of the field (segment.field).
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the value of the field when it has no components.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the components of the field.
        /// </summary>
        public List<Component> Components { get; set; }

        /// <summary>
        /// Gets the position (1-based) of the field in its segment, from its name; -1 when the name holds none.
        /// </summary>
        public int Position
        {
            get
            {
                string[] parts = (Name ?? string.Empty).Split('.');
                return parts.Length > 1 && int.TryParse(parts[1], out int position) ? position : -1;
            }
        }

        /// <summary>
        /// Gets whether the field has components.
        /// </summary>
        public bool HasChildren
        {
            get { return Components != null && Components.Count > 0; }
        }

        /// <summary>
        /// Gets whether the field holds no value, neither itself nor in its components.
        /// </summary>
        public bool IsEmpty
        {
            get { return HasChildren ? Components.All(c => c == null || c.IsEmpty) : string.IsNullOrEmpty(Value); }
        }

        /// <summary>
        /// Gets whether the field holds no value or only the HL7 null value ("").
        /// </summary>
        public bool IsEmptyOrContainsNullValue
        {
            get { return HasChildren ? Components.All(c => c == null || c.IsEmptyOrContainsNullValue) : string.IsNullOrEmpty(Value) || Value == HL7NullValue; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the component at the given position (1-based), null when the field has no such component.
        /// </summary>
        public Component GetComponent(int position)
        {
            if (HasChildren && position > 0 && position <= Components.Count)
                return Components[position - 1];
            return null;
        }

        /// <summary>
        /// Whether the field has a component at the given position (1-based).
        /// </summary>
        public bool ContainsComponent(int position)
        {
            return GetComponent(position) != null;
        }

        /// <summary>
        /// Adds a component at the end of the field.
        /// </summary>
        public void AddComponent(Component component)
        {
            if (Components == null)
                Components = new List<Component>();
            Components.Add(component);
        }

        /// <summary>
        /// Gets the position (1-based) of the given component in this field, null when it is not one of its components.
        /// </summary>
        public int? GetComponentPosition(Component component)
        {
            int index = Components != null ? Components.IndexOf(component) : -1;
            return index >= 0 ? index + 1 : (int?)null;
        }

        /// <summary>
        /// Gets the component at the given position (1-based). When the field holds a plain value and the first
        /// component is asked for, the value is moved into a first component if <paramref name="addFirstElementIfMissing"/>.
        /// </summary>
        public Component GetComponentFromPosition(int position, bool addFirstElementIfMissing)
        {
            if (!HasChildren && position == 1 && addFirstElementIfMissing)
            {
                Components = new List<Component> { new Component(string.Format("{0}.1", Name), Value) };
                Value = null;
            }
            return GetComponent(position);
        }

        /// <summary>
        /// Gets the sub-component at the given component and sub-component positions (1-based).
        /// </summary>
        public SubComponent GetSubComponentFromPosition(int componentPosition, int subComponentPosition, bool addFirstElementIfMissing)
        {
            Component component = GetComponentFromPosition(componentPosition, addFirstElementIfMissing);
            return component != null ? component.GetSubComponentFromPosition(subComponentPosition, addFirstElementIfMissing) : null;
        }

        /// <summary>
        /// Replaces the content of the field by the given ER7 value, split into components and sub-components with the given delimiters.
        /// </summary>
        public void ResetFieldWithValue(string value, string componentDelimiter, string subComponentDelimiter, string escapeDelimiter)
        {
            Components = null;
            Value = null;
            HL7MessageReader.ProcessField(this, value, componentDelimiter, subComponentDelimiter, escapeDelimiter);
        }

        /// <summary>
        /// Gets the length of the ER7 content of the field (values and the delimiters between its components).
        /// </summary>
        public int GetTotalLength()
        {
            if (!HasChildren)
                return Value != null ? Value.Length : 0;

            int length = Components.Count - 1;
            foreach (Component component in Components)
            {
                if (component == null)
                    continue;
                if (component.HasChildren)
                    length += component.SubComponents.Count - 1 + component.SubComponents.Sum(s => s != null && s.Value != null ? s.Value.Length : 0);
                else
                    length += component.Value != null ? component.Value.Length : 0;
            }
            return length;
        }

        /// <summary>
        /// Gets the ER7 content of the field with its components.
        /// </summary>
        public string GetChildrenValues(string fieldDelimiter, string characterEncoding)
        {
            return HL7MessageWriter.WriteField(this, fieldDelimiter, characterEncoding);
        }

        /// <summary>
        /// Gets the position of the field from its name.
        /// </summary>
        public void GetPosition(out string segmentName, out int fieldPosition)
        {
            string[] parts = (Name ?? string.Empty).Split('.');
            segmentName = parts.Length > 0 ? parts[0] : string.Empty;
            fieldPosition = Position;
        }

        #endregion
    }
}

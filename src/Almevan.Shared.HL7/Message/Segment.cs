using System;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.HL7.Message
{
    /// <summary>
    /// A segment of a HL7 message (ER7: one line, its name then its fields split by the field delimiter).
    /// The repetitions of a field are fields of their own with the same name, one after the other in <see cref="Fields"/>.
    /// In MSH, the field separator and the encoding characters are the fields MSH.1 and MSH.2.
    /// </summary>
    public class Segment : IDisposable
    {
        #region Constants

        private const int SegmentNameLength = 3;

        #endregion

        #region Constructors

        public Segment()
        {
            Fields = new List<Field>();
        }

        public Segment(string name) : this()
        {
            Name = name;
        }

        public Segment(Segment copy) : this()
        {
            if (copy != null)
            {
                Name = copy.Name;
                Value = copy.Value;
                Fields = copy.Fields != null ? copy.Fields.Select(f => new Field(f)).ToList() : null;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the name of the segment (MSH, PID…).
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the raw content of a segment that is not split into fields; null once its fields are read.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the fields of the segment, repetitions included.
        /// </summary>
        public List<Field> Fields { get; set; }

        /// <summary>
        /// Gets whether the segment has fields.
        /// </summary>
        public bool ContainsField
        {
            get { return Fields != null && Fields.Count > 0; }
        }

        /// <summary>
        /// Gets whether the segment holds no value in any of its fields.
        /// </summary>
        public bool IsEmpty
        {
            get { return string.IsNullOrEmpty(Value) && (Fields == null || Fields.All(f => f == null || f.IsEmpty)); }
        }

        #endregion

        #region Static methods

        /// <summary>
        /// Gets the name of a segment from its content: its first three letters.
        /// </summary>
        public static string GetSegmentFirstThreeLetters(string content)
        {
            if (string.IsNullOrEmpty(content))
                return string.Empty;
            return content.Length > SegmentNameLength ? content.Substring(0, SegmentNameLength) : content;
        }

        /// <summary>
        /// Whether a line is long enough to hold a segment name.
        /// </summary>
        public static bool IsMinimumSegmentLength(string content)
        {
            return content != null && content.Length >= SegmentNameLength;
        }

        #endregion

        #region Fields

        /// <summary>
        /// Adds a field at the end of the segment.
        /// </summary>
        public void AddField(Field field)
        {
            if (Fields == null)
                Fields = new List<Field>();
            Fields.Add(field);
        }

        /// <summary>
        /// Gets the fields (all repetitions) at the given position (1-based).
        /// </summary>
        public List<Field> GetFieldById(int id)
        {
            if (Fields == null)
                return new List<Field>();
            return Fields.Where(f => f != null && f.Position == id).ToList();
        }

        /// <summary>
        /// Gets the given repetition (1-based) of the field at the given position (1-based); null when there is none.
        /// </summary>
        public Field GetFieldById(int id, int repetition)
        {
            return repetition > 0 ? GetFieldById(id).ElementAtOrDefault(repetition - 1) : null;
        }

        /// <summary>
        /// Gets the first repetition of the field at the given position (1-based).
        /// </summary>
        public Field GetFirstFieldById(int id)
        {
            return Fields != null ? Fields.FirstOrDefault(f => f != null && f.Position == id) : null;
        }

        /// <summary>
        /// Whether the segment has a field at the given position (1-based).
        /// </summary>
        public bool ContainsFieldById(int id)
        {
            return GetFirstFieldById(id) != null;
        }

        /// <summary>
        /// Gets the fields (all repetitions) of the given name.
        /// </summary>
        public List<Field> GetField(string fieldName)
        {
            if (Fields == null)
                return new List<Field>();
            return Fields.Where(f => f != null && f.Name == fieldName).ToList();
        }

        /// <summary>
        /// Gets the highest field position of the segment.
        /// </summary>
        public int GetMaxFieldId()
        {
            return Fields != null && Fields.Count > 0 ? Fields.Max(f => f != null ? f.Position : 0) : 0;
        }

        /// <summary>
        /// Gets the repetition (1-based) of the given field among the fields of its position; null when it is not in the segment.
        /// </summary>
        public int? GetFieldRepetition(Field field)
        {
            if (field == null)
                return null;
            int index = GetFieldById(field.Position).IndexOf(field);
            return index >= 0 ? index + 1 : (int?)null;
        }

        /// <summary>
        /// Gets the fields at the given position, all repetitions or only the given repetition (1-based).
        /// </summary>
        public List<Field> GetFieldsFromPosition(int fieldPosition, int? fieldRepetition)
        {
            List<Field> fields = GetFieldById(fieldPosition);
            if (fieldRepetition.HasValue)
            {
                Field field = fields.ElementAtOrDefault(fieldRepetition.Value - 1);
                return field != null ? new List<Field> { field } : new List<Field>();
            }
            return fields;
        }

        /// <summary>
        /// Gets the components at the given position in the fields at the given position.
        /// </summary>
        public List<Component> GetComponentsFromPosition(int fieldPosition, int? fieldRepetition, int componentPosition, bool addFirstElementIfMissing)
        {
            var components = new List<Component>();
            foreach (Field field in GetFieldsFromPosition(fieldPosition, fieldRepetition))
            {
                Component component = field.GetComponentFromPosition(componentPosition, addFirstElementIfMissing);
                if (component != null)
                    components.Add(component);
            }
            return components;
        }

        /// <summary>
        /// Gets the sub-components at the given position in the components at the given position.
        /// </summary>
        public List<SubComponent> GetSubComponentsFromPosition(int fieldPosition, int? fieldRepetition, int componentPosition, int subComponentPosition, bool addFirstElementIfMissing)
        {
            var subComponents = new List<SubComponent>();
            foreach (Field field in GetFieldsFromPosition(fieldPosition, fieldRepetition))
            {
                SubComponent subComponent = field.GetSubComponentFromPosition(componentPosition, subComponentPosition, addFirstElementIfMissing);
                if (subComponent != null)
                    subComponents.Add(subComponent);
            }
            return subComponents;
        }

        #endregion

        #region Values

        /// <summary>
        /// Gets the ER7 content of the element at the given position (first repetition of the field; component and sub-component 0 for the whole field or component).
        /// </summary>
        public string GetElementValue(int field, int component, int subComponent, string fieldDelimiter, string characterEncoding)
        {
            Field tField = GetFirstFieldById(field);
            if (tField == null)
                return string.Empty;
            if (component <= 0)
                return HL7MessageWriter.WriteField(tField, fieldDelimiter, characterEncoding);

            Component tComponent = tField.GetComponent(component);
            if (tComponent == null)
                return component == 1 && !tField.HasChildren ? tField.Value ?? string.Empty : string.Empty;
            if (subComponent <= 0)
                return HL7MessageWriter.WriteComponent(tComponent, characterEncoding);

            SubComponent tSubComponent = tComponent.GetSubComponent(subComponent);
            if (tSubComponent == null)
                return subComponent == 1 && !tComponent.HasChildren ? tComponent.Value ?? string.Empty : string.Empty;
            return tSubComponent.Value ?? string.Empty;
        }

        /// <summary>
        /// Sets the value of the element at the given position: the given repetition (1-based, 0 for the first) of the field,
        /// and the component and sub-component (1-based, 0 or less for the whole field or component). Missing components and
        /// sub-components are added empty up to the position.
        /// </summary>
        public void ChangeElementValue(int field, int fieldRepetition, int component, int subComponent, string newValue)
        {
            Field tField = GetFieldById(field, fieldRepetition > 0 ? fieldRepetition : 1);
            if (tField == null)
                return;

            if (component <= 0)
            {
                tField.Components = null;
                tField.Value = newValue;
                return;
            }

            tField.GetComponentFromPosition(1, true);
            while (tField.Components.Count < component)
                tField.AddComponent(new Component(string.Format("{0}.{1}", tField.Name, tField.Components.Count + 1)));
            Component tComponent = tField.Components[component - 1];

            if (subComponent <= 0)
            {
                tComponent.SubComponents = null;
                tComponent.Value = newValue;
                return;
            }

            tComponent.GetSubComponentFromPosition(1, true);
            while (tComponent.SubComponents.Count < subComponent)
                tComponent.SubComponents.Add(new SubComponent(string.Format("{0}.{1}", tComponent.Name, tComponent.SubComponents.Count + 1)));
            tComponent.SubComponents[subComponent - 1].Value = newValue;
        }

        /// <summary>
        /// Gets the ER7 content of the segment with its fields.
        /// </summary>
        public string GetChildrenValues(string fieldDelimiter, string characterEncoding)
        {
            return HL7MessageWriter.WriteSegment(this, fieldDelimiter, characterEncoding);
        }

        /// <summary>
        /// Gets the length of the ER7 content of the segment (name, fields and the delimiters between them).
        /// </summary>
        public int GetTotalLength()
        {
            if (Value != null)
                return Value.Length;

            int length = Name != null ? Name.Length : 0;
            if (Fields != null)
            {
                foreach (Field field in Fields)
                {
                    if (field == null)
                        continue;
                    if (field.Name != HL7MessageWriter.FIRST_SEGMENT_FIRST_FIELD_NAME && field.Name != HL7MessageWriter.FIRST_SEGMENT_SECOND_FIELD_NAME)
                        length++;
                    length += field.GetTotalLength();
                }
            }
            return length;
        }

        /// <summary>
        /// Whether the other segment has the same name and the same content.
        /// </summary>
        public bool Compare(Segment otherSegment)
        {
            if (otherSegment == null || Name != otherSegment.Name)
                return false;
            return HL7MessageWriter.WriteSegment(this, null, null) == HL7MessageWriter.WriteSegment(otherSegment, null, null);
        }

        #endregion

        #region Search

        /// <summary>
        /// Whether the element is this segment or one of its fields, components or sub-components;
        /// <paramref name="index"/> is the index of the field that holds it (0 for the segment itself).
        /// </summary>
        public bool FindElement(object element, out int index)
        {
            bool found = FindElementParent(element, out Field field, out int fieldIndex, out Component component, out int? componentIndex, out SubComponent subComponent, out int? subComponentIndex);
            index = found ? Math.Max(fieldIndex, 0) : -1;
            return found;
        }

        /// <summary>
        /// Whether the element is this segment or one of its fields, components or sub-components; gives the field, component
        /// and sub-component that hold it (null above the element) and their indexes (0-based) in their parent.
        /// </summary>
        public bool FindElementParent(object element, out Field field, out int fieldIndex, out Component component, out int? componentIndex, out SubComponent subComponent, out int? subComponentIndex)
        {
            field = null;
            fieldIndex = -1;
            component = null;
            componentIndex = null;
            subComponent = null;
            subComponentIndex = null;

            if (element == null)
                return false;
            if (ReferenceEquals(element, this))
                return true;
            if (Fields == null)
                return false;

            for (int i = 0; i < Fields.Count; i++)
            {
                Field tField = Fields[i];
                if (tField == null)
                    continue;
                if (ReferenceEquals(element, tField))
                {
                    field = tField;
                    fieldIndex = i;
                    return true;
                }
                if (tField.Components == null)
                    continue;

                for (int j = 0; j < tField.Components.Count; j++)
                {
                    Component tComponent = tField.Components[j];
                    if (tComponent == null)
                        continue;
                    if (ReferenceEquals(element, tComponent))
                    {
                        field = tField;
                        fieldIndex = i;
                        component = tComponent;
                        componentIndex = j;
                        return true;
                    }
                    if (tComponent.SubComponents == null)
                        continue;

                    int k = tComponent.SubComponents.FindIndex(s => ReferenceEquals(element, s));
                    if (k >= 0)
                    {
                        field = tField;
                        fieldIndex = i;
                        component = tComponent;
                        componentIndex = j;
                        subComponent = tComponent.SubComponents[k];
                        subComponentIndex = k;
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            if (Fields != null)
                Fields.Clear();
        }

        #endregion
    }
}

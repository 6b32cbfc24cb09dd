/*
 * Describes a position in an HL7 message as a segment name plus optional one-based segment
 * repetition, field, field repetition, component and subcomponent numbers. The property setters
 * normalise input so that any missing or non-positive number is stored as null. The constructors
 * and factory methods fill in as many levels as they are given. A shared comparer orders positions
 * level by level, from segment down to subcomponent.
 */
using System.Collections.Generic;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
    public class HL7Field
    {
        #region Fields

        private string _segment;
        private int? _segmentRepetition;
        private int? _field;
        private int? _fieldRepetition;
        private int? _component;
        private int? _subComponent;

        private const string XML_ATTRIBUTE_SEGMENT = "Segment";
        private const string XML_ATTRIBUTE_FIELD = "Field";
        private const string XML_ATTRIBUTE_FIELD_REPETITION = "FieldRepetition";
        private const string XML_ATTRIBUTE_COMPONENT = "Component";
        private const string XML_ATTRIBUTE_SUBCOMPONENT = "SubComponent";

        #endregion Fields

        #region Properties

        public string Segment
        {
            get => _segment;
            // Stores a null name as empty, so comparisons and consumers never see a null segment.
            set => _segment = value ?? System.String.Empty;
        }

        public int? SegmentRepetition
        {
            get => _segmentRepetition;
            // A lifted comparison with null is false, so both null and values of zero or below
            // clear the level; for example, 0 becomes null.
            set => _segmentRepetition = value > 0 ? value : null;
        }

        public int? Field
        {
            get => _field;
            set => _field = value > 0 ? value : null;
        }

        public int? FieldRepetition
        {
            get => _fieldRepetition;
            set => _fieldRepetition = value > 0 ? value : null;
        }

        public int? Component
        {
            get => _component;
            set => _component = value > 0 ? value : null;
        }

        public int? SubComponent
        {
            get => _subComponent;
            set => _subComponent = value > 0 ? value : null;
        }

        /// <summary>
        /// A single shared instance; the comparer holds no state.
        /// </summary>
        public static IComparer<HL7Field> RelationalComparerInstance { get; } = new RelationalComparer();

        public HL7Type HL7Type
        {
            // Reports the deepest level among field, component and subcomponent; repetition
            // numbers play no part. The checks run deepest first, so a subcomponent set without a
            // component still reports SubComponent.
            get
            {
                if (SubComponent.HasValue)
                    return HL7Type.SubComponent;
                else if (Component.HasValue)
                    return HL7Type.Component;
                else if (Field.HasValue)
                    return HL7Type.Field;

                return HL7Type.Segment;
            }
        }

        #endregion Properties

        #region Constructors

        public HL7Field()
        {
            // Assigning through the property gives a value-less position that addresses only the
            // empty segment.
            Segment = string.Empty;
        }

        public HL7Field(string segment, int field)
        {
            Segment = segment;
            // The setter turns a field number of zero or below into null, so such a position
            // reports HL7Type.Segment.
            Field = field;
        }

        public HL7Field(string segment, int field, int component) : this(segment, field)
        {
            Component = component;
        }

        public HL7Field(string segment, int field, int component, int subComponent) : this(segment, field, component)
        {
            SubComponent = subComponent;
        }

        public HL7Field(string segment, int? segmentRepetition, int? field, int? fieldRepetition, int? component, int? subComponent)
        {
            Segment = segment;
            SegmentRepetition = segmentRepetition;
            Field = field;
            FieldRepetition = fieldRepetition;
            Component = component;
            SubComponent = subComponent;
        }

        public static HL7Field CreateFieldFromPosition(string position)
        {
            return HL7Util.GetHL7FieldFromPosition(position);
        }

        /// <summary>
        /// Addresses one level deeper than the parent, keeping the parent's repetitions. A parent
        /// of PID field 3 with position 1 gives PID-3.1. A parent that already has a component has
        /// its subcomponent set to the given position instead, so a subcomponent parent yields a
        /// sibling subcomponent.
        /// </summary>
        public static HL7Field CreateSubField(HL7Field parentField, int fieldPosition)
        {
            if (parentField.Field == null)
                return new HL7Field(parentField.Segment, parentField.SegmentRepetition, fieldPosition, null, null, null);

            if (parentField.Component == null)
                return new HL7Field(parentField.Segment, parentField.SegmentRepetition, parentField.Field.Value, parentField.FieldRepetition, fieldPosition, null);

            return new HL7Field(parentField.Segment, parentField.SegmentRepetition, parentField.Field.Value, parentField.FieldRepetition, parentField.Component.Value, fieldPosition);
        }
        #endregion Constructors

        #region Nested Classes

        private sealed class RelationalComparer : IComparer<HL7Field>
        {
            /// <summary>
            /// A null position sorts before any non-null one.
            /// </summary>
            public int Compare(HL7Field x, HL7Field y)
            {
                if (ReferenceEquals(x, y))
                    return 0;
                if (ReferenceEquals(null, y))
                    return 1;
                if (ReferenceEquals(null, x))
                    return -1;

                // Segment names match regardless of case, so "pid" and "PID" fall through to the
                // numeric levels.
                var segmentComparison = (string.Compare(x.Segment, y.Segment, System.StringComparison.InvariantCultureIgnoreCase));
                if (segmentComparison != 0)
                    return segmentComparison;

                // Nullable.Compare puts null before any value, so a segment-level position sorts
                // ahead of its fields, and a field sorts ahead of its components.
                var segmentRepetitionComparison = System.Nullable.Compare(x.SegmentRepetition, y.SegmentRepetition);
                if (segmentRepetitionComparison != 0)
                    return segmentRepetitionComparison;

                var fieldComparison = System.Nullable.Compare(x.Field, y.Field);
                if (fieldComparison != 0)
                    return fieldComparison;

                var fieldRepetitionComparison = System.Nullable.Compare(x.FieldRepetition, y.FieldRepetition);
                if (fieldRepetitionComparison != 0)
                    return fieldRepetitionComparison;

                var componentComparison = System.Nullable.Compare(x.Component, y.Component);
                if (componentComparison != 0)
                    return componentComparison;

                // Ties at every level return 0; for example, PID-3.1 and pid-3.1 compare as equal.
                return System.Nullable.Compare(x.SubComponent, y.SubComponent);
            }
        }

        #endregion Nested Classes
    }
}

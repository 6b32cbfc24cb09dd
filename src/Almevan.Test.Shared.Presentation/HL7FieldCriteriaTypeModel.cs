/*
 * Holds the editable position of a value inside a task's HL7 message or acknowledgment, and builds
 * the pick lists a view offers for it. The position is made of task path, message index, segment,
 * field, component, sub-component and repetitions. Each setter ignores writes while IsReadOnly is
 * true or when the value is unchanged, and otherwise raises PropertyChanged. The Available* lists
 * read the reference specification from the library on every get and walk down it in turn. They go
 * from the segment named by Segment, to the link at position Field, to the definition of that
 * link's data type, and then the same step again for Component, so each list depends on the
 * selections above it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;
using System.Linq;
using Almevan.Shared;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of the HL7 field criteria type (a segment, field, component read in a task's message).
    /// </summary>
    public class HL7FieldCriteriaTypeModel : INotifyPropertyChanged
    {
        #region Constants

        /// <summary>
        /// These strings equal what nameof yields for the matching properties, so a listener
        /// comparing PropertyName with a constant matches whether a setter passes the constant or
        /// nameof.
        /// </summary>
        public const string PROPERTY_REFERENCE_SPECIFICATION_ID = "ReferenceSpecificationId";
        public const string PROPERTY_TASK_PATH = "TaskPath";
        public const string PROPERTY_USE_ACK = "UseAck";
        public const string PROPERTY_SEGMENT = "Segment";
        public const string PROPERTY_FIELD = "Field";
        public const string PROPERTY_COMPONENT = "Component";

        /// <summary>
        /// The text shown for a position not specified (value -1).
        /// </summary>
        public const string DISPLAYVALUE_NOT_SPECIFIED = "";

        #endregion

        #region Members

        private string _taskPath;
        private bool _useAck;
        private int _messageIndex;
        private string _referenceSpecificationId;
        private string _segment;
        /// <summary>
        /// The repetition and message index values are stored and notified like the others, but no
        /// Available* list reads them; only Segment, Field and Component drive the lists.
        /// </summary>
        private int _segmentRepetition;
        private int _field;
        private int _fieldRepetition;
        private int _component;
        private int _subComponent;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HL7FieldCriteriaTypeModel"/> class.
        /// </summary>
        public HL7FieldCriteriaTypeModel(bool isReadOnly, ScenarioSuiteDefinition scenarioSuite, string referenceSpecificationId)
        {
            IsReadOnly = isReadOnly;
            ScenarioSuite = scenarioSuite;
            // IsReadOnly is set first and the id is written to the field directly, so the id is
            // kept even for a read-only model and no event fires during construction; the property
            // setter would drop it when isReadOnly is true.
            _referenceSpecificationId = referenceSpecificationId;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Whether the criteria may be changed.
        /// </summary>
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// The scenario suite of the criteria.
        /// </summary>
        public ScenarioSuiteDefinition ScenarioSuite { get; private set; }

        /// <summary>
        /// The path (scenario, action, task) of the task the criteria reads.
        /// </summary>
        public string TaskPath
        {
            get { return _taskPath; }
            set
            {
                // A write is dropped silently while read-only, and an equal value (string equality
                // through object.Equals) raises no event, which stops two-way bindings from
                // echoing. Every other setter here follows the same pattern.
                if (IsReadOnly || Equals(value, _taskPath))
                {
                    return;
                }

                _taskPath = value;
                OnPropertyChanged(nameof(TaskPath));
            }
        }

        /// <summary>
        /// Whether the acknowledgment of the task is read instead of its message.
        /// </summary>
        public bool UseAck
        {
            get { return _useAck; }
            set
            {
                if (IsReadOnly || Equals(value, _useAck))
                {
                    return;
                }

                _useAck = value;
                OnPropertyChanged(nameof(UseAck));
            }
        }

        /// <summary>
        /// The index of the message read.
        /// </summary>
        public int MessageIndex
        {
            get { return _messageIndex; }
            set
            {
                if (IsReadOnly || Equals(value, _messageIndex))
                {
                    return;
                }

                _messageIndex = value;
                OnPropertyChanged(nameof(MessageIndex));
            }
        }

        /// <summary>
        /// The reference specification giving the available segments, fields and components.
        /// </summary>
        public string ReferenceSpecificationId
        {
            get { return _referenceSpecificationId; }
            set
            {
                if (IsReadOnly || Equals(value, _referenceSpecificationId))
                {
                    return;
                }

                _referenceSpecificationId = value;
                // Only this property is announced. Segment, Field and Component keep their values,
                // so if the new specification lacks the selected segment, AvailableFields and the
                // lists below it come back empty on their next read.
                OnPropertyChanged(PROPERTY_REFERENCE_SPECIFICATION_ID);
            }
        }

        /// <summary>
        /// The segment read.
        /// </summary>
        public string Segment
        {
            get { return _segment; }
            set
            {
                if (IsReadOnly || Equals(value, _segment))
                {
                    return;
                }

                _segment = value;
                OnPropertyChanged(PROPERTY_SEGMENT);
            }
        }

        /// <summary>
        /// The repetition of the segment.
        /// </summary>
        public int SegmentRepetition
        {
            get { return _segmentRepetition; }
            set
            {
                if (IsReadOnly || Equals(value, _segmentRepetition))
                {
                    return;
                }

                _segmentRepetition = value;
                OnPropertyChanged(nameof(SegmentRepetition));
            }
        }

        /// <summary>
        /// The field position (1-based).
        /// </summary>
        public int Field
        {
            // Field is 1-based. A value of 0, or one above the segment's field count, selects no
            // field link, which empties AvailableComponents and AvailableSubComponents.
            get { return _field; }
            set
            {
                if (IsReadOnly || Equals(value, _field))
                {
                    return;
                }

                _field = value;
                OnPropertyChanged(PROPERTY_FIELD);
            }
        }

        /// <summary>
        /// The repetition of the field.
        /// </summary>
        public int FieldRepetition
        {
            get { return _fieldRepetition; }
            set
            {
                if (IsReadOnly || Equals(value, _fieldRepetition))
                {
                    return;
                }

                _fieldRepetition = value;
                OnPropertyChanged(nameof(FieldRepetition));
            }
        }

        /// <summary>
        /// The component position (1-based).
        /// </summary>
        public int Component
        {
            // A Component outside 1 to the field's component count empties AvailableSubComponents;
            // AvailableComponents does not depend on it.
            get { return _component; }
            set
            {
                if (IsReadOnly || Equals(value, _component))
                {
                    return;
                }

                _component = value;
                OnPropertyChanged(PROPERTY_COMPONENT);
            }
        }

        /// <summary>
        /// The sub-component position (1-based).
        /// </summary>
        public int SubComponent
        {
            get { return _subComponent; }
            set
            {
                if (IsReadOnly || Equals(value, _subComponent))
                {
                    return;
                }

                _subComponent = value;
                OnPropertyChanged(nameof(SubComponent));
            }
        }

        /// <summary>
        /// The segments of the reference specification.
        /// </summary>
        public List<KeyValuePair<string, SegmentDefinition>> AvailableSegments
        {
            get
            {
                SpecificationDefinition specification = GetReferenceSpecification();
                // A missing specification or segment table gives an empty list instead of null, so
                // a bound view always receives a list.
                if (specification == null || specification.Segments == null)
                {
                    return new List<KeyValuePair<string, SegmentDefinition>>();
                }

                // The list is sorted by key with the default string comparison, so keys ZPI, MSH,
                // PID come back as MSH, PID, ZPI. A new list is built on every read.
                return specification.Segments.OrderBy(entry => entry.Key).ToList();
            }
        }

        /// <summary>
        /// The fields of the selected segment (display name and position).
        /// </summary>
        public List<KeyValuePair<string, int>> AvailableFields
        {
            get
            {
                SpecificationDefinition specification = GetReferenceSpecification();
                SegmentDefinition segment = specification == null || string.IsNullOrEmpty(Segment) ? null : specification.GetSegment(Segment);
                // Segment is the label prefix, so a segment PID with links named A and B gives
                // PID-1 A (1) and PID-2 B (2). With no segment or specification, the null link
                // list yields an empty result.
                return GetPositions(Segment, segment == null ? null : segment.FieldReferences);
            }
        }

        /// <summary>
        /// The components of the selected field (display name and position).
        /// </summary>
        public List<KeyValuePair<string, int>> AvailableComponents
        {
            get
            {
                // Components come from the definition of the selected field's data type, found
                // through the link's DataType, not from the link itself.
                FieldDefinition field = GetFieldDefinition(GetSelectedFieldLink(), GetReferenceSpecification());
                // With Segment PID and Field 3 the labels read PID-3-1 …, PID-3-2 …; the prefix is
                // formatted even when the list ends up empty.
                return GetPositions(string.Format("{0}-{1}", Segment, Field), field == null ? null : field.FieldReferences);
            }
        }

        /// <summary>
        /// The sub-components of the selected component (display name and position).
        /// </summary>
        public List<KeyValuePair<string, int>> AvailableSubComponents
        {
            get
            {
                SpecificationDefinition specification = GetReferenceSpecification();
                FieldDefinition field = GetFieldDefinition(GetSelectedFieldLink(), specification);
                // Component is 1-based: with 4 component links, Component 2 picks index 1, while 0
                // or 5 gives null and so an empty list.
                FieldLink componentLink = field == null || field.FieldReferences == null || Component < 1 || Component > field.FieldReferences.Count ? null : field.FieldReferences[Component - 1];
                FieldDefinition component = GetFieldDefinition(componentLink, specification);
                // The prefix adds the component after a dot, so PID, 3 and 1 give labels such as
                // PID-3.1-1 ….
                return GetPositions(string.Format("{0}-{1}.{2}", Segment, Field, Component), component == null ? null : component.FieldReferences);
            }
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        /// <summary>
        /// The out document is discarded and nothing is cached. Each call fetches the specification
        /// again, so AvailableComponents and AvailableSubComponents each fetch it twice per read.
        /// </summary>
        private SpecificationDefinition GetReferenceSpecification()
        {
            LibraryDocument document;
            return SpecificationLibraryUtil.GetSpecificationDefinition(ReferenceSpecificationId, out document);
        }

        /// <summary>
        /// Field 3 reads FieldReferences[2]. The result is null when there is no specification, no
        /// segment, no link list, or Field is outside 1 to Count.
        /// </summary>
        private FieldLink GetSelectedFieldLink()
        {
            SpecificationDefinition specification = GetReferenceSpecification();
            SegmentDefinition segment = specification == null || string.IsNullOrEmpty(Segment) ? null : specification.GetSegment(Segment);
            if (segment == null || segment.FieldReferences == null || Field < 1 || Field > segment.FieldReferences.Count)
            {
                return null;
            }

            return segment.FieldReferences[Field - 1];
        }

        private static FieldDefinition GetFieldDefinition(FieldLink fieldLink, SpecificationDefinition specification)
        {
            // A link without a data type has no definition to expand, so it yields null and the
            // caller shows no children.
            if (fieldLink == null || specification == null || string.IsNullOrEmpty(fieldLink.DataType))
            {
                return null;
            }

            return specification.GetField(fieldLink.DataType);
        }

        /// <summary>
        /// Builds label and position pairs in link order, where the position is the index plus one.
        /// A prefix PID-3 and a second link named B give PID-3-2 B with 2; a null list gives an
        /// empty list.
        /// </summary>
        private static List<KeyValuePair<string, int>> GetPositions(string prefix, List<FieldLink> fieldLinks)
        {
            List<KeyValuePair<string, int>> positions = new List<KeyValuePair<string, int>>();
            if (fieldLinks == null)
            {
                return positions;
            }

            for (int i = 0; i < fieldLinks.Count; i++)
            {
                positions.Add(new KeyValuePair<string, int>(string.Format("{0}-{1} {2}", prefix, i + 1, fieldLinks[i].Name), i + 1));
            }

            return positions;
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

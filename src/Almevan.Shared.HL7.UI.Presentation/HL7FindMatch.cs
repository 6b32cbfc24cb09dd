/*
 * Records one search hit in an HL7 message, down to the segment, field, component or subcomponent
 * that holds it, along with the hit's offset and length inside that element's text. The hit's
 * start and end in the rendered text are computed lazily on first read by re-serializing with
 * HL7MessageWriter everything before it, and then cached; OffsetIndex shifts the cached pair.
 * SetReplaceText splices the replacement into the element's text and writes the result back into
 * the message model.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class HL7FindMatch : FindMatch
    {
        /// <summary>
        /// Offset of the hit inside the deepest element's Value text.
        /// </summary>
        private int _initialIndexStartInElement;
        /// <summary>
        /// Length of the matched text, which SetReplaceText removes before inserting the
        /// replacement.
        /// </summary>
        private int _initialLength;
        /// <summary>
        /// -1 marks "not yet computed"; IndexStart and IndexEnd run CalculateStartEnd while their
        /// field is negative.
        /// </summary>
        private int _indexStart = -1;
        private int _indexEnd = -1;

        #region - Constructor -
        public HL7FindMatch()
        {
        }

        /// <summary>
        /// Indexes are not computed here; they stay -1 until IndexStart or IndexEnd is first read.
        /// </summary>
        public HL7FindMatch(int pageIndex, int messageIndexStart, HashSet<string> segmentNames, Message.Message message, int messageIndex, Segment segment, int segmentIndex, Field field, int fieldIndex, Component component, SubComponent subComponent, int initialIndexStartInElement, int initialLength, Dictionary<string, string> groupValues)
        {
            PageIndex = pageIndex;
            MessageIndexStart = messageIndexStart;
            SegmentNames = segmentNames;
            Message = message;
            MessageIndex = messageIndex;
            Segment = segment;
            SegmentIndex = segmentIndex;
            Field = field;
            FieldIndex = fieldIndex;
            Component = component;
            SubComponent = subComponent;
            _initialIndexStartInElement = initialIndexStartInElement;
            _initialLength = initialLength;
            _groupValues = groupValues;
        }
        #endregion

        public int MessageIndexStart { get; set; }

        public HashSet<string> SegmentNames { get; set; }

        public Message.Message Message { get; set; }

        public int MessageIndex { get; set; }

        public Segment Segment { get; set; }

        public int SegmentIndex { get; set; }

        public Field Field { get; set; }

        public int FieldIndex { get; set; }

        public Component Component { get; set; }

        public SubComponent SubComponent { get; set; }

        /// <summary>
        /// The deepest non-null level wins; with no field, component or subcomponent set, the
        /// segment itself is the element.
        /// </summary>
        public object Element
        {
            get
            {
                if (SubComponent != null)
                {
                    return SubComponent;
                }

                if (Component != null)
                {
                    return Component;
                }

                if (Field != null)
                {
                    return Field;
                }

                return Segment;
            }
        }

        /// <summary>
        /// Components and fields with children are re-serialized with the message's delimiters, so
        /// offsets taken from this text line up with the rendered message; null values read as
        /// empty.
        /// </summary>
        public string Value
        {
            get
            {
                if (SubComponent != null)
                {
                    return SubComponent.Value == null ? (string.Empty) : (SubComponent.Value);
                }

                if (Component != null)
                {
                    if (Component.HasChildren)
                    {
                        return HL7MessageWriter.WriteComponent(Component, Message.CharacterEncoding);
                    }

                    return Component.Value == null ? (string.Empty) : (Component.Value);
                }

                if (Field == null)
                {
                    return string.Empty;
                }

                if (Field.HasChildren)
                {
                    return HL7MessageWriter.WriteField(Field, Message.FieldDelimiter, Message.CharacterEncoding);
                }

                return Field.Value == null ? (string.Empty) : (Field.Value);
            }
        }

        #region - Override -
        public override int IndexStart
        {
            get
            {
                if (_indexStart < 0)
                {
                    CalculateStartEnd();
                }

                return _indexStart;
            }
        }

        public override int IndexEnd
        {
            get
            {
                if (_indexEnd < 0)
                {
                    CalculateStartEnd();
                }

                return _indexEnd;
            }
        }

        /// <summary>
        /// IndexStart is read before the element is rewritten, so the start is computed against the
        /// original text.
        /// </summary>
        public override void SetReplaceText(string replaceBy)
        {
            ReplacedBy = replaceBy;
            HasBeenReplaced = true;

            // For example, with a start of 40 and a replacement of "Smith", the end becomes 45; a
            // null or empty replacement makes the end equal to the start.
            _indexEnd = IndexStart + (!string.IsNullOrEmpty(replaceBy) ? replaceBy.Length : 0);

            string text = Value;

            // The splice happens only when the original range still fits the current text;
            // otherwise the text is written back unchanged. Example: "Doe^John" with offset 4 and
            // length 4, replaced by "Jane", gives "Doe^Jane".
            if (text != null && _initialIndexStartInElement >= 0 && _initialIndexStartInElement + _initialLength <= text.Length)
            {
                if (!string.IsNullOrEmpty(text))
                {
                    text = text.Remove(_initialIndexStartInElement, _initialLength);
                }

                text = text.Insert(_initialIndexStartInElement, replaceBy);
            }

            // Component and field resets take the delimiters so they can split the new text into
            // children again; when only a segment is set, nothing is written.
            if (SubComponent != null)
            {
                SubComponent.Value = text;
            }
            else if (Component != null)
            {
                Component.ResetComponentWithValue(text, Message.SubComponentDelimiter, Message.EscapeDelimiter);
            }
            else if (Field != null)
            {
                Field.ResetFieldWithValue(text, Message.ComponentDelimiter, Message.SubComponentDelimiter, Message.EscapeDelimiter);
            }
        }

        /// <summary>
        /// Moves the cached span by a fixed amount, for example +2 when text before the hit grew by
        /// two characters.
        /// </summary>
        public override void OffsetIndex(int offset)
        {
            _indexStart += offset;
            _indexEnd += offset;
        }
        #endregion

        #region - Methods -
        /// <summary>
        /// Sums the rendered lengths of everything before the hit, starting from MessageIndexStart.
        /// Segments whose names are outside SegmentNames are skipped when SegmentNames is set. The
        /// walk stops at the hit's segment, field and component, so later parts are never
        /// serialized.
        /// </summary>
        private void CalculateStartEnd()
        {
            if (Message != null && Message.Segments != null && Segment != null)
            {
                if (Field != null || Component != null || SubComponent != null)
                {
                    _indexStart = MessageIndexStart;

                    foreach (var loopSegment in Message.Segments)
                    {
                        if (loopSegment != Segment)
                        {
                            if (SegmentNames == null || SegmentNames.Contains(loopSegment.Name))
                            {
                                string loopSegmentText = HL7MessageWriter.WriteSegment(loopSegment, Message.FieldDelimiter, Message.CharacterEncoding);
                                // Each earlier segment adds its written length plus the
                                // line-ending length; for example, a 7-character segment with a
                                // two-character end-of-line delimiter adds 9. HL7Delimiter.Segment
                                // is used when the message has no end-of-line delimiter.
                                _indexStart += loopSegmentText.Length + (!string.IsNullOrEmpty(Message.EndOfLineDelimiter) ? Message.EndOfLineDelimiter.Length : HL7Delimiter.Segment.Length);
                            }
                        }
                        else
                        {
                            // Within the hit's segment, the segment name is counted first, then
                            // each field in turn.
                            _indexStart += loopSegment.Name.Length;

                            if (loopSegment.Fields != null)
                            {
                                foreach (var loopField in loopSegment.Fields)
                                {
                                    // Every field adds one character for its separator, except the
                                    // two fields whose names match HL7MessageWriter's
                                    // FIRST_SEGMENT constants.
                                    if (HL7MessageWriter.FIRST_SEGMENT_FIRST_FIELD_NAME != loopField.Name && HL7MessageWriter.FIRST_SEGMENT_SECOND_FIELD_NAME != loopField.Name)
                                    {
                                        _indexStart += 1;
                                    }

                                    if (loopField != Field)
                                    {
                                        string loopFieldText = HL7MessageWriter.WriteField(loopField, Message.FieldDelimiter, Message.CharacterEncoding);
                                        _indexStart += loopFieldText.Length;
                                    }
                                    else
                                    {
                                        if (Component != null && loopField.HasChildren)
                                        {
                                            for (int loopComponentIndex = 0; loopComponentIndex < loopField.Components.Count; loopComponentIndex++)
                                            {
                                                var loopComponent = loopField.Components[loopComponentIndex];

                                                // Each component except the first adds one character
                                                // for its separator.
                                                _indexStart += (loopComponentIndex > 0 ? 1 : 0);

                                                if (loopComponent != Component)
                                                {
                                                    string loopComponentText = HL7MessageWriter.WriteComponent(loopComponent, Message.CharacterEncoding);
                                                    _indexStart += loopComponentText.Length;
                                                }
                                                else
                                                {
                                                    if (SubComponent != null && loopComponent.HasChildren)
                                                    {
                                                        for (int loopSubComponentIndex = 0; loopSubComponentIndex < loopComponent.SubComponents.Count; loopSubComponentIndex++)
                                                        {
                                                            var loopSubComponent = loopComponent.SubComponents[loopSubComponentIndex];

                                                            _indexStart += (loopSubComponentIndex > 0 ? 1 : 0);

                                                            if (loopSubComponent == SubComponent)
                                                            {
                                                                break;
                                                            }

                                                            // Subcomponents before the hit add their raw value
                                                            // length, and empty or null ones add nothing; unlike
                                                            // fields and components, they are not re-serialized.
                                                            _indexStart += !loopSubComponent.IsEmptyOrContainsNullValue ? loopSubComponent.Value.Length : 0;
                                                        }
                                                    }

                                                    break;
                                                }
                                            }
                                        }

                                        break;
                                    }
                                }
                            }

                            break;
                        }
                    }
                }
            }

            // The hit's offset inside its element is added last, and the end is that position plus
            // the original match length.
            _indexStart += _initialIndexStartInElement;

            _indexEnd = _indexStart + _initialLength;
        }
        #endregion
    }
}

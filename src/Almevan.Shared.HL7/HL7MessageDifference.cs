/*
 * Records one difference found between two HL7 messages, at segment, field, component or
 * subcomponent level, and answers questions over lists of such differences. Each constructor fixes
 * the Type and fills the position and element for one or both sides. Presence constructors fill
 * only the side that holds the element and leave the other position null, and the display
 * properties and static helpers test that null to tell the sides apart. Display properties such as
 * Position, Line, Value1 and Description build text from those positions, elements and localized
 * resource strings. The static helpers match a given segment, field, component or subcomponent by
 * reference, so callers must pass the same object instances the differences were built from.
 */
namespace Almevan.Shared.HL7
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Almevan.Shared.HL7.Message;
    using Almevan.Shared.HL7.Resources;
    using Almevan.Shared.Util;

    /// <summary>
    /// HL7 message difference.
    /// </summary>
    public class HL7MessageDifference
    {
        /// <summary>
        /// Description property name.
        /// </summary>
        public static String PROPERTY_DESCRIPTION = "Description";

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HL7MessageDifference"/> class.
        /// </summary>
        /// <param name="message1">First message.</param>
        /// <param name="message2">Second message.</param>
        /// <param name="segment">Segment.</param>
        /// <param name="indexSegment">Segment index.</param>
        /// <param name="side">Message side of the segment.</param>
        public HL7MessageDifference(Message.Message message1, Message.Message message2, Segment segment, Int32 indexSegment, HL7MessageDifferenceSide side)
        {
            // Segment presence: the segment exists in only one message, so only that side gets a
            // position, and the other position stays null.
            this.Type = HL7MessageDifferenceType.SegmentPresence;
            // Any side value other than Message1 falls to the else branch and is treated as the
            // second message.
            if (side == HL7MessageDifferenceSide.Message1)
            {
                // The index is the segment's index within the message that contains it; the other
                // side gets no index because nothing matches there.
                this.MessagePosition1 = new HL7MessageDifferencePosition(segment.Name, indexSegment);
                this.MessageElement1 = new HL7MessageDifferenceElement(message1, segment);
                // The other side's element is built from its message alone, with no segment, so
                // presence checks such as GetDifferenceDescription can tell which side holds the
                // segment.
                this.MessageElement2 = new HL7MessageDifferenceElement(message2);               
            }
            else
            {
                // Mirror of the Message1 branch: the position and the segment-bearing element go
                // to the second message, while MessagePosition1 stays null.
                this.MessagePosition2 = new HL7MessageDifferencePosition(segment.Name, indexSegment);
                this.MessageElement1 = new HL7MessageDifferenceElement(message1);
                this.MessageElement2 = new HL7MessageDifferenceElement(message2, segment);         
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HL7MessageDifference"/> class.
        /// </summary>
        /// <param name="message1">First message.</param>
        /// <param name="message2">Second message.</param>
        /// <param name="segment1">Segment.</param>
        /// <param name="segment2">Other segment.</param>
        /// <param name="indexSegment1">Segment index.</param>
        /// <param name="indexSegment2">Other segment index.</param>
        public HL7MessageDifference(Message.Message message1, Message.Message message2, Segment segment1, Segment segment2, Int32 indexSegment1, Int32 indexSegment2)
        {
            // Segment position: the same segment name appears in both messages at different
            // indexes, so both sides get a position and a segment-bearing element.
            this.Type = HL7MessageDifferenceType.SegmentPosition;
            // The two indexes usually differ, so Line formats them with the "both" resource
            // instead of printing a single line number.
            this.MessagePosition1 = new HL7MessageDifferencePosition(segment1.Name, indexSegment1);
            this.MessagePosition2 = new HL7MessageDifferencePosition(segment2.Name, indexSegment2);
            this.MessageElement1 = new HL7MessageDifferenceElement(message1, segment1);
            this.MessageElement2 = new HL7MessageDifferenceElement(message2, segment2);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HL7MessageDifference"/> class.
        /// </summary>
        /// <param name="element1">First element.</param>
        /// <param name="element2">Second element.</param>
        /// <param name="field">Field.</param>
        /// <param name="indexSegment">Segment index.</param>
        /// <param name="indexField">Field index.</param>
        /// <param name="indexFieldRepetition">Field repetition.</param>
        /// <param name="fieldAbsoluteIndex">Field absolute index.</param>
        /// <param name="side">Side of the field.</param>
        public HL7MessageDifference(HL7MessageDifferenceElement element1, HL7MessageDifferenceElement element2, Field field, Int32 indexSegment, Int32 indexField, Int32 indexFieldRepetition, Int32 fieldAbsoluteIndex, HL7MessageDifferenceSide side)
        {
            // Field presence: element1 and element2 carry the segment context from the enclosing
            // segment comparison, and this constructor narrows one side down to the field.
            this.Type = HL7MessageDifferenceType.FieldPresence;
            if (side == HL7MessageDifferenceSide.Message1)
            {
                // The position takes the segment name from element1 because the field lives on
                // side 1; the absolute index is stored next to the field index and repetition, so
                // the field can be located within the segment.
                this.MessagePosition1 = new HL7MessageDifferencePosition(element1.Segment.Name, indexSegment, indexField, indexFieldRepetition, fieldAbsoluteIndex);
                this.MessageElement1 = new HL7MessageDifferenceElement(element1.Message, element1.Segment, field);
                // Side 2 keeps only its message and segment, so its element has no field, and that
                // difference is what GetDifferenceDescription and GetDifferenceLog test.
                this.MessageElement2 = new HL7MessageDifferenceElement(element2.Message, element2.Segment);
            }
            else
            {
                // The segment name comes from element2 here, because the field lives on side 2 and
                // its segment name is the one that applies.
                this.MessagePosition2 = new HL7MessageDifferencePosition(element2.Segment.Name, indexSegment, indexField, indexFieldRepetition, fieldAbsoluteIndex);
                this.MessageElement1 = new HL7MessageDifferenceElement(element1.Message, element1.Segment);
                this.MessageElement2 = new HL7MessageDifferenceElement(element2.Message, element2.Segment, field);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HL7MessageDifference"/> class.
        /// </summary>
        /// <param name="element1">First element.</param>
        /// <param name="element2">Second element.</param>
        /// <param name="field1">First field.</param>
        /// <param name="field2">Second field.</param>
        /// <param name="indexSegment1">Segment index.</param>
        /// <param name="indexSegment2">Segment index.</param>
        /// <param name="indexField">Field index.</param>
        /// <param name="indexFieldRepetition">Field repetition.</param>
        /// <param name="fieldAbsoluteIndex1">Field absolute index.</param>
        /// <param name="fieldAbsoluteIndex2">Field absolute index.</param>
        public HL7MessageDifference(HL7MessageDifferenceElement element1, HL7MessageDifferenceElement element2, Field field1, Field field2, Int32 indexSegment1, Int32 indexSegment2, Int32 indexField, Int32 indexFieldRepetition, Int32 fieldAbsoluteIndex1, Int32 fieldAbsoluteIndex2)
        {
            // Field value: both messages have the field at the same field index and repetition but
            // with different content, so both sides are filled.
            this.Type = HL7MessageDifferenceType.FieldValue;
            // Only the segment index and the absolute field index are per side; indexField and
            // indexFieldRepetition are shared by both positions, because the field was matched at
            // the same field index and repetition.
            this.MessagePosition1 = new HL7MessageDifferencePosition(element1.Segment.Name, indexSegment1, indexField, indexFieldRepetition, fieldAbsoluteIndex1);
            this.MessagePosition2 = new HL7MessageDifferencePosition(element2.Segment.Name, indexSegment2, indexField, indexFieldRepetition, fieldAbsoluteIndex2);
            this.MessageElement1 = new HL7MessageDifferenceElement(element1.Message, element1.Segment, field1);
            this.MessageElement2 = new HL7MessageDifferenceElement(element2.Message, element2.Segment, field2);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HL7MessageDifference"/> class.
        /// </summary>
        /// <param name="element1">First element.</param>
        /// <param name="element2">Second element.</param>
        /// <param name="component">Component.</param>
        /// <param name="indexSegment">Segment index.</param>
        /// <param name="indexField">Field index.</param>
        /// <param name="indexFieldRepetition">Field repetition.</param>
        /// <param name="fieldAbsoluteIndex">Field absolute index.</param>
        /// <param name="indexComponent">Component index.</param>
        /// <param name="side">Side of the component.</param>
        public HL7MessageDifference(HL7MessageDifferenceElement element1, HL7MessageDifferenceElement element2, Component component, Int32 indexSegment, Int32 indexField, Int32 indexFieldRepetition, Int32 fieldAbsoluteIndex, Int32 indexComponent, HL7MessageDifferenceSide side)
        {
            // Component presence: the elements passed in carry the segment and field context from
            // the field-level comparison, and one side is narrowed to the component.
            this.Type = HL7MessageDifferenceType.ComponentPresence;
            if (side == HL7MessageDifferenceSide.Message1)
            {
                // The position adds the component index to the field coordinates; IsFieldDifferent
                // and IsComponentDifferent later read it back through the Component property.
                this.MessagePosition1 = new HL7MessageDifferencePosition(element1.Segment.Name, indexSegment, indexField, indexFieldRepetition, fieldAbsoluteIndex, indexComponent);
                // element1.Field is copied so the new element keeps its parent field, while the
                // side without the component ends at field level.
                this.MessageElement1 = new HL7MessageDifferenceElement(element1.Message, element1.Segment, element1.Field, component);
                this.MessageElement2 = new HL7MessageDifferenceElement(element2.Message, element2.Segment, element2.Field);
            }
            else
            {
                // Mirror for the second message: the position uses element2's segment name and the
                // component goes on the side-2 element.
                this.MessagePosition2 = new HL7MessageDifferencePosition(element2.Segment.Name, indexSegment, indexField, indexFieldRepetition, fieldAbsoluteIndex, indexComponent);
                this.MessageElement1 = new HL7MessageDifferenceElement(element1.Message, element1.Segment, element1.Field);
                this.MessageElement2 = new HL7MessageDifferenceElement(element2.Message, element2.Segment, element2.Field, component);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HL7MessageDifference"/> class.
        /// </summary>
        /// <param name="element1">First element.</param>
        /// <param name="element2">Second element.</param>
        /// <param name="component1">First component.</param>
        /// <param name="component2">Second component.</param>
        /// <param name="indexSegment1">Segment index.</param>
        /// <param name="indexSegment2">Segment index.</param>
        /// <param name="indexField">Field index.</param>
        /// <param name="indexFieldRepetition">Field repetition.</param>
        /// <param name="fieldAbsoluteIndex1">Field absolute index.</param>
        /// <param name="fieldAbsoluteIndex2">Field absolute index.</param>
        /// <param name="indexComponent">Component index.</param>
        public HL7MessageDifference(HL7MessageDifferenceElement element1, HL7MessageDifferenceElement element2, Component component1, Component component2, Int32 indexSegment1, Int32 indexSegment2, Int32 indexField, Int32 indexFieldRepetition, Int32 fieldAbsoluteIndex1, Int32 fieldAbsoluteIndex2, Int32 indexComponent)
        {
            // Component value: the component exists on both sides with differing content, at the
            // same field, repetition and component index.
            this.Type = HL7MessageDifferenceType.ComponentValue;
            // As at field level, only the segment index and the absolute field index vary per
            // side, and the component index is shared.
            this.MessagePosition1 = new HL7MessageDifferencePosition(element1.Segment.Name, indexSegment1, indexField, indexFieldRepetition, fieldAbsoluteIndex1, indexComponent);
            this.MessagePosition2 = new HL7MessageDifferencePosition(element2.Segment.Name, indexSegment2, indexField, indexFieldRepetition, fieldAbsoluteIndex2, indexComponent);
            this.MessageElement1 = new HL7MessageDifferenceElement(element1.Message, element1.Segment, element1.Field, component1);
            this.MessageElement2 = new HL7MessageDifferenceElement(element2.Message, element2.Segment, element2.Field, component2);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HL7MessageDifference"/> class.
        /// </summary>
        /// <param name="element1">First element.</param>
        /// <param name="element2">Second element.</param>
        /// <param name="subComponent">Sub component.</param>
        /// <param name="indexSegment">Segment index.</param>
        /// <param name="indexField">Field index.</param>
        /// <param name="indexFieldRepetition">Field repetition.</param>
        /// <param name="fieldAbsoluteIndex">Field absolute index.</param>
        /// <param name="indexComponent">Component index.</param>
        /// <param name="indexSubComponent">Sub component index.</param>
        /// <param name="side">Side of the sub component.</param>
        public HL7MessageDifference(HL7MessageDifferenceElement element1, HL7MessageDifferenceElement element2, SubComponent subComponent, Int32 indexSegment, Int32 indexField, Int32 indexFieldRepetition, Int32 fieldAbsoluteIndex, Int32 indexComponent, Int32 indexSubComponent, HL7MessageDifferenceSide side)
        {
            // Subcomponent presence: the elements carry context down to the component, and one
            // side is narrowed further to the subcomponent.
            this.Type = HL7MessageDifferenceType.SubComponentPresence;
            if (side == HL7MessageDifferenceSide.Message1)
            {
                // The position holds the full path down to the subcomponent index, which
                // IsFieldDifferent and IsComponentDifferent read through Component and
                // SubComponent.
                this.MessagePosition1 = new HL7MessageDifferencePosition(element1.Segment.Name, indexSegment, indexField, indexFieldRepetition, fieldAbsoluteIndex, indexComponent, indexSubComponent);
                this.MessageElement1 = new HL7MessageDifferenceElement(element1.Message, element1.Segment, element1.Field, element1.Component, subComponent);
                this.MessageElement2 = new HL7MessageDifferenceElement(element2.Message, element2.Segment, element2.Field, element2.Component);
            }
            else
            {
                // Mirror for the second message; MessagePosition1 stays null, so Position and Line
                // report side 2 only.
                this.MessagePosition2 = new HL7MessageDifferencePosition(element2.Segment.Name, indexSegment, indexField, indexFieldRepetition, fieldAbsoluteIndex, indexComponent, indexSubComponent);
                this.MessageElement1 = new HL7MessageDifferenceElement(element1.Message, element1.Segment, element1.Field, element1.Component);
                this.MessageElement2 = new HL7MessageDifferenceElement(element2.Message, element2.Segment, element2.Field, element2.Component, subComponent);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HL7MessageDifference"/> class.
        /// </summary>
        /// <param name="element1">First element.</param>
        /// <param name="element2">Second element.</param>
        /// <param name="subComponent1">First subcomponent.</param>
        /// <param name="subComponent2">Second subcomponent.</param>
        /// <param name="indexSegment1">Segment index.</param>
        /// <param name="indexSegment2">Segment index.</param>
        /// <param name="indexField">Field index.</param>
        /// <param name="indexFieldRepetition">Field repetition.</param>
        /// <param name="fieldAbsoluteIndex1">Field absolute index.</param>
        /// <param name="fieldAbsoluteIndex2">Field absolute index.</param>
        /// <param name="indexComponent">Component index.</param>
        /// <param name="indexSubComponent">Subcomponent index.</param>
        public HL7MessageDifference(HL7MessageDifferenceElement element1, HL7MessageDifferenceElement element2, SubComponent subComponent1, SubComponent subComponent2, Int32 indexSegment1, Int32 indexSegment2, Int32 indexField, Int32 indexFieldRepetition, Int32 fieldAbsoluteIndex1, Int32 fieldAbsoluteIndex2, Int32 indexComponent, Int32 indexSubComponent)
        {
            // Subcomponent value: both sides have the subcomponent at the same component and
            // subcomponent index but with different content.
            this.Type = HL7MessageDifferenceType.SubComponentValue;
            // Both positions share every index except the segment index and the absolute field
            // index, matching the other value constructors.
            this.MessagePosition1 = new HL7MessageDifferencePosition(element1.Segment.Name, indexSegment1, indexField, indexFieldRepetition, fieldAbsoluteIndex1, indexComponent, indexSubComponent);
            this.MessagePosition2 = new HL7MessageDifferencePosition(element2.Segment.Name, indexSegment2, indexField, indexFieldRepetition, fieldAbsoluteIndex2, indexComponent, indexSubComponent);
            this.MessageElement1 = new HL7MessageDifferenceElement(element1.Message, element1.Segment, element1.Field, element1.Component, subComponent1);
            this.MessageElement2 = new HL7MessageDifferenceElement(element2.Message, element2.Segment, element2.Field, element2.Component, subComponent2);
        }
        #endregion

        #region properties

        /// <summary>
        /// Gets or sets difference type.
        /// </summary>
        public HL7MessageDifferenceType Type { get; set; }

        /// <summary>
        /// Gets or sets message position 1.
        /// </summary>
        public HL7MessageDifferencePosition MessagePosition1 { get; set; }

        /// <summary>
        /// Gets or sets message position 2.
        /// </summary>
        public HL7MessageDifferencePosition MessagePosition2 { get; set; }

        /// <summary>
        /// Gets or sets message element 1.
        /// </summary>
        public HL7MessageDifferenceElement MessageElement1 { get; set; }

        /// <summary>
        /// Gets or sets message element 2.
        /// </summary>
        public HL7MessageDifferenceElement MessageElement2 { get; set; }


        /// <summary>
        /// Backing list for SimilarElements1, created on first read of the property so callers can
        /// add to it without a null check.
        /// </summary>
        private List<HL7MessageDifferencePositionAndElement> _similarElements1;
        public List<HL7MessageDifferencePositionAndElement> SimilarElements1
        {
            get
            {
                // Lazy creation means a difference never read through this getter keeps a null
                // field; OtherPosition reads the getter, so it also creates the list.
                if (this._similarElements1 == null) this._similarElements1 = new List<HL7MessageDifferencePositionAndElement>();
                return this._similarElements1;
            }
        }

        /// <summary>
        /// Backing list for the second message's similar elements, created lazily in the same way
        /// as the first.
        /// </summary>
        private List<HL7MessageDifferencePositionAndElement> _similarElements2;
        public List<HL7MessageDifferencePositionAndElement> SimilarElements2
        {
            get
            {
                // After the first read, the getter always returns the same list instance, so
                // additions made by callers persist on this difference.
                if (this._similarElements2 == null) this._similarElements2 = new List<HL7MessageDifferencePositionAndElement>();
                return this._similarElements2;
            }
        }

        /// <summary>
        /// Gets difference position.
        /// </summary>
        public String Position
        {
            get
            {
                // The side-1 position takes priority, so for value and segment position
                // differences the displayed position is the first message's.
                if (this.MessagePosition1 != null)
                {
                    return this.MessagePosition1.PositionWithFieldIndex;
                }
                if (this.MessagePosition2 != null)
                {
                    // Reached for presence differences recorded on the second message, where
                    // MessagePosition1 is null.
                    return this.MessagePosition2.PositionWithFieldIndex;
                }
                // Only reached when neither position was set, which no constructor here leaves; it
                // can happen only through the public setters.
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets positions of the similar elements.
        /// </summary>
        public String OtherPosition
        {
            get
            {
                // Joins the Position text of every similar element, side 1 first and then side 2,
                // into one comma-separated string.
                var otherPositionBuilder = new StringBuilder();
                foreach (var item in this.SimilarElements1)
                {
                    // The separator is added before every item except the first; for example,
                    // items A, B on side 1 and C on side 2 give "A, B, C".
                    if (otherPositionBuilder.Length > 0)
                    {
                        otherPositionBuilder.Append(", ");
                    }
                    otherPositionBuilder.Append(item.Position.Position);

                }
                // Side-2 items continue the same builder, so a separator also appears between the
                // last side-1 item and the first side-2 item.
                foreach (var item in this.SimilarElements2)
                {
                    if (otherPositionBuilder.Length > 0)
                    {
                        otherPositionBuilder.Append(", ");
                    }
                    otherPositionBuilder.Append(item.Position.Position);
                
                }
                // With both lists empty the result is an empty string; GetDifferenceLog puts this
                // text into the "position" variants of the log messages.
                return otherPositionBuilder.ToString();
            }
        }

        /// <summary>
        /// Gets difference description.
        /// </summary>
        public String Description
        {
            get
            {
                // The text is rebuilt from resources on each read, so it follows the resource
                // culture in effect when it is read.
                return this.GetDifferenceDescription();
            }
        }

        /// <summary>
        /// Gets message index of segment 1.
        /// </summary>
        public String SegmentIndex1
        {
            get
            {
                // Empty for presence differences on the second message, where side 1 has no
                // position.
                if (this.MessagePosition1 == null)
                {
                    return String.Empty;
                }
                // One is added to the stored index for display; for example, a stored SegmentIndex
                // of 0 is shown as "1".
                return (this.MessagePosition1.SegmentIndex + 1).ToString();
            }
        }

        /// <summary>
        /// Gets message index of segment 2.
        /// </summary>
        public String SegmentIndex2
        {
            get
            {
                // Empty when the second message has no position, as with side-1 presence
                // differences.
                if (this.MessagePosition2 == null)
                {
                    return String.Empty;
                }
                // The same plus-one display conversion as SegmentIndex1.
                return (this.MessagePosition2.SegmentIndex + 1).ToString();
            }
        }

        /// <summary>
        /// Gets element value 1.
        /// </summary>
        public String Value1
        {
            get 
            {
                // Guards against a MessageElement1 set to null through the public setter; every
                // constructor here assigns both elements.
                if (this.MessageElement1 == null)
                {
                    return String.Empty;
                }
                // The position passed in is MessagePosition2 when set, otherwise MessagePosition1,
                // so for a presence difference the single recorded position is used to read both
                // values.
                return this.MessageElement1.GetElementValue(this.MessagePosition2 != null ? this.MessagePosition2 : this.MessagePosition1);
            }
        }

        /// <summary>
        /// Gets element value 2.
        /// </summary>
        public String Value2
        {
            get 
            {
                // The same guard as Value1, for the second element.
                if (this.MessageElement2 == null)
                {
                    return String.Empty;
                }
                // The lookup is MessagePosition1 first, falling back to MessagePosition2, the
                // reverse of the order used in Value1.
                return this.MessageElement2.GetElementValue(this.MessagePosition1 != null ? this.MessagePosition1 : this.MessagePosition2);
            }
        }

        /// <summary>
        /// Gets line description.
        /// </summary>
        public String Line
        {
            get
            {
                // Both positions exist only for the segment position and value differences; the
                // presence differences take one of the single-side branches below.
                if (this.MessagePosition1 != null && this.MessagePosition2 != null)
                {
                    // When both segments sit at the same index, a single line number is shown, for
                    // example "5" for stored index 4 on both sides.
                    if (this.MessagePosition1.SegmentIndex == this.MessagePosition2.SegmentIndex)
                    {
                        return (this.MessagePosition1.SegmentIndex + 1).ToString();
                    }
                    // Different indexes use the "both" resource format, which gets the two display
                    // indexes, for example 3 and 7 for stored 2 and 6.
                    return String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifference_LineBoth"), this.MessagePosition1.SegmentIndex + 1, this.MessagePosition2.SegmentIndex + 1);
                }
                if (this.MessagePosition1 != null)
                {
                    // Only side 1 has a position, as with presence differences on the first
                    // message, so the "left" format is used.
                    return String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifference_LineLeft"), this.MessagePosition1.SegmentIndex + 1);
                }
                if (this.MessagePosition2 != null)
                {
                    // Only side 2 has a position, so the "right" format is used.
                    return String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifference_LineRight"), this.MessagePosition2.SegmentIndex + 1);
                }
                // Only reached when both positions are null, which requires clearing them through
                // the setters.
                return String.Empty;
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// Check if a given object is element of difference.
        /// </summary>
        /// <param name="element">Element to check.</param>
        /// <param name="side">Side.</param>
        /// <returns>If element is part of the difference.</returns>
        public Boolean IsElement(Object element, HL7MessageDifferenceSide side)
        {
            // Side is tested for Message1 and Message2 explicitly, so any other side value always
            // gives false.
            if (side == HL7MessageDifferenceSide.Message1)
            {
                // The parameter is typed Object, so == compares references: a structurally equal
                // but separate segment, field or subcomponent object does not match.
                if (this.MessageElement1 != null && this.MessageElement1.Element == element)
                {
                    return true;
                }
            }
            else if (side == HL7MessageDifferenceSide.Message2)
            {
                // The same reference test against the second message's element.
                if (this.MessageElement2 != null && this.MessageElement2.Element == element)
                {
                    return true;
                }
            }
            // Also reached when the matching side's element is null.
            return false;
        }

        /// <summary>
        /// Get a list of elements from a list of differences.
        /// </summary>
        /// <param name="differences">Differences.</param>
        /// <param name="side">Side.</param>
        /// <returns>List of elements.</returns>
        public static List<Object> GetElementFromMessage(List<HL7MessageDifference> differences, HL7MessageDifferenceSide side)
        {
            // Collects, in list order, the elements of every difference that has a position on the
            // requested side; the differences list must not be null, because foreach would throw
            // on it.
            var result = new List<Object>();
            foreach (var difference in differences)
            {
                // For presence differences, the position is set only on the side that holds the
                // element, so each difference contributes only from that side; the element itself
                // is not null-checked here.
                if (side == HL7MessageDifferenceSide.Message1 && difference.MessagePosition1 != null)
                {
                    result.Add(difference.MessageElement1.Element);
                }
                else if (side == HL7MessageDifferenceSide.Message2 && difference.MessagePosition2 != null)
                {
                    // Reads the second element only for differences that have a position on side
                    // 2.
                    result.Add(difference.MessageElement2.Element);
                }
            }
            return result;
        }

        /// <summary>
        /// Get differences for a given segment.
        /// </summary>
        /// <param name="differences">Message differences.</param>
        /// <param name="segment">Segment to check.</param>
        /// <param name="side">Side.</param>
        /// <returns>List of differences.</returns>
        public static List<HL7MessageDifference> GetDifferenceForSegment(List<HL7MessageDifference> differences, Segment segment, HL7MessageDifferenceSide side)
        {
            // Unlike IsSegmentDifferent, this matches on the element's Segment property, so it
            // also returns field, component and subcomponent differences that lie within that
            // segment.
            var result = new List<HL7MessageDifference>();
            foreach (var difference in differences)
            {
                // The test is reference equality on Segment; a null MessageElement1 is skipped
                // rather than dereferenced.
                if (side == HL7MessageDifferenceSide.Message1 && difference.MessageElement1 != null && difference.MessageElement1.Segment == segment)
                {
                    result.Add(difference);
                }
                else if (side == HL7MessageDifferenceSide.Message2 && difference.MessageElement2 != null && difference.MessageElement2.Segment == segment)
                {
                    result.Add(difference);
                }
            }
            return result;
        }

        /// <summary>
        /// Check if a given segment is different from another segment.
        /// </summary>
        /// <param name="differences">Message differences.</param>
        /// <param name="segment">Segment.</param>
        /// <param name="side">Side.</param>
        /// <returns>True if the segment is different.</returns>
        public static Boolean IsSegmentDifferent(List<HL7MessageDifference> differences, Segment segment, HL7MessageDifferenceSide side)
        {
            // A null list or null segment gives false instead of an exception, unlike
            // GetDifferenceForSegment.
            if (differences != null && segment != null)
            {
                foreach (var difference in differences)
                {
                    // IsElement compares the segment against the difference's Element, so only
                    // differences whose element is the segment itself can match here.
                    if (difference.IsElement(segment, side))
                    {
                        // Only the segment-level types count; any difference of another type whose
                        // element happens to be the segment is ignored.
                        if (difference.Type == HL7MessageDifferenceType.SegmentPresence ||
                            difference.Type == HL7MessageDifferenceType.SegmentPosition)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Check if a given field is different from another field.
        /// </summary>
        /// <param name="differences">Segment differences.</param>
        /// <param name="field">Field.</param>
        /// <param name="side">Side.</param>
        /// <returns>True if the field is different.</returns>
        public static Boolean IsFieldDifferent(List<HL7MessageDifference> differences, Field field, HL7MessageDifferenceSide side)
        {
            // Null list or null field gives false.
            if (differences != null && field != null)
            {
                foreach (var difference in differences)
                {
                    // The position is taken before the element test; constructors always set at
                    // least one side, so it is non-null unless both were cleared through the
                    // setters.
                    var position = difference.MessagePosition1 != null ? difference.MessagePosition1 : difference.MessagePosition2;
                    // The reference match on the field comes first, and the type and index tests
                    // below only run for differences whose element is this very field.
                    if (difference.IsElement(field, side))
                    {
                        // Field types always count; component types count only when the recorded
                        // component index is 0, and subcomponent types only when both component
                        // and subcomponent indexes are 0.
                        if (difference.Type == HL7MessageDifferenceType.FieldPresence ||
                            difference.Type == HL7MessageDifferenceType.FieldValue ||
                            ((position.Component == 0) && (difference.Type == HL7MessageDifferenceType.ComponentPresence || difference.Type == HL7MessageDifferenceType.ComponentValue)) ||
                            ((position.SubComponent == 0 ) && (position.Component == 0) && (difference.Type == HL7MessageDifferenceType.SubComponentPresence || difference.Type == HL7MessageDifferenceType.SubComponentValue)))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Check if a given component is different from another component.
        /// </summary>
        /// <param name="differences">Segment differences.</param>
        /// <param name="component">Component.</param>
        /// <param name="side">Side.</param>
        /// <returns>True if the component is different.</returns>
        public static Boolean IsComponentDifferent(List<HL7MessageDifference> differences, Almevan.Shared.HL7.Message.Component component, HL7MessageDifferenceSide side)
        {
            // The component type is written with its full namespace name, and a null list or
            // component gives false.
            if (differences != null && component != null)
            {
                foreach (var difference in differences)
                {
                    // The same choice as in IsFieldDifferent: the side-1 position, falling back to
                    // side 2.
                    var position = difference.MessagePosition1 != null ? difference.MessagePosition1 : difference.MessagePosition2;
                    // As in the other checks, the difference's element must be this exact
                    // component instance.
                    if (difference.IsElement(component, side))
                    {
                        // Component types always count; subcomponent types count only when the
                        // recorded subcomponent index is 0.
                        if (difference.Type == HL7MessageDifferenceType.ComponentPresence ||
                            difference.Type == HL7MessageDifferenceType.ComponentValue ||
                            ((position.SubComponent == 0) && (difference.Type == HL7MessageDifferenceType.SubComponentPresence || difference.Type == HL7MessageDifferenceType.SubComponentValue)))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Check if a given subcomponent is different from another subcomponent.
        /// </summary>
        /// <param name="differences">Segment differences.</param>
        /// <param name="subComponent">Subcomponent.</param>
        /// <param name="side">Side.</param>
        /// <returns>True if the subcomponent is different.</returns>
        public static Boolean IsSubComponentDifferent(List<HL7MessageDifference> differences, SubComponent subComponent, HL7MessageDifferenceSide side)
        {
            // Null list or null subcomponent gives false.
            if (differences != null && subComponent != null)
            {
                foreach (var difference in differences)
                {
                    // A reference match on the subcomponent instance, for the requested side.
                    if (difference.IsElement(subComponent, side))
                    {
                        // Subcomponent level has no index exception; only the two subcomponent
                        // types count.
                        if (difference.Type == HL7MessageDifferenceType.SubComponentPresence ||
                            difference.Type == HL7MessageDifferenceType.SubComponentValue)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Get difference based on the given element.
        /// </summary>
        /// <param name="differences">Differences.</param>
        /// <param name="element">Element.</param>
        /// <param name="differenceTypesToExclude">Difference types to exclude.</param>
        /// <param name="side">Side.</param>
        /// <returns>Difference (can be null).</returns>
        public static HL7MessageDifference GetDifference(List<HL7MessageDifference> differences, Object element, HashSet<HL7MessageDifferenceType> differenceTypesToExclude, HL7MessageDifferenceSide side)
        {
            // A null element returns null at once; differences is not null-checked and must be a
            // list.
            if (element != null)
            {
                foreach (var difference in differences)
                {
                    // The first difference in list order whose element matches by reference is the
                    // candidate, so earlier entries win when several differences share one
                    // element.
                    if (difference.IsElement(element, side))
                    {
                        // A null exclusion set excludes nothing; an excluded match is skipped and
                        // the search continues with later differences.
                        if (differenceTypesToExclude == null || !differenceTypesToExclude.Contains(difference.Type))
                        {
                            return difference;
                        }
                    }
                }
            }
            // Null means no matching, non-excluded difference exists for that element on that
            // side.
            return null;
        }

        /// <summary>
        /// Get difference description.
        /// </summary>
        /// <returns>Description of the difference.</returns>
        private String GetDifferenceDescription()
        {
            // Maps each difference type to a localized resource text; types not listed fall
            // through to an empty string.
            switch (this.Type)
            {
                case HL7MessageDifferenceType.SegmentPresence:
                    {
                        // The resource keys end in Left and Right, and the test below picks
                        // between them.
                        String missingMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifference_SegmentPresence_Left");
                        String presentMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifference_SegmentPresence_Right");

                        // The Right text is chosen when the side-1 element holds a segment,
                        // otherwise the Left text; this relies on the presence constructors giving
                        // the segment only to the side that has it.
                        return this.MessageElement1.Segment != null ? presentMessage : missingMessage;
                    }
                case HL7MessageDifferenceType.SegmentPosition:
                    {
                        // Value and position differences have fixed texts with no side choice.
                        return ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifference_SegmentPosition");
                    }
                case HL7MessageDifferenceType.FieldPresence:
                    {
                        String missingMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifference_FieldPresence_Left");
                        String presentMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifference_FieldPresence_Right");

                        // The same Left and Right choice one level down, decided by whether the
                        // side-1 element holds the field.
                        return this.MessageElement1.Field != null ? presentMessage : missingMessage;
                    }
                case HL7MessageDifferenceType.FieldValue:
                    {
                        // Fixed text for field value differences.
                        return ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifference_FieldValue");
                    }
                case HL7MessageDifferenceType.ComponentPresence:
                    {
                        String missingMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifference_ComponentPresence_Left");
                        String presentMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifference_ComponentPresence_Right");

                        // Decided by whether the side-1 element holds the component.
                        return this.MessageElement1.Component != null ? presentMessage : missingMessage;
                    }
                case HL7MessageDifferenceType.ComponentValue:
                    {
                        // Fixed text for component value differences.
                        return ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifference_ComponentValue");
                    }
                case HL7MessageDifferenceType.SubComponentPresence:
                    {
                        String missingMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifference_SubComponentPresence_Left");
                        String presentMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifference_SubComponentPresence_Right");

                        // Decided by whether the side-1 element holds the subcomponent.
                        return this.MessageElement1.SubComponent != null ? presentMessage : missingMessage;
                    }
                case HL7MessageDifferenceType.SubComponentValue:
                    {
                        // Fixed text for subcomponent value differences.
                        return ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifference_SubComponentValue");
                    }
                // The format and position types below are never set by the constructors here, so
                // they appear only when Type is assigned through its setter.
                case HL7MessageDifferenceType.FieldValueFormat:
                    {
                        return ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifference_FieldValueFormat");
                    }
                case HL7MessageDifferenceType.FieldValuePosition:
                    {
                        return ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifference_FieldValuePosition");
                    }
                case HL7MessageDifferenceType.ComponentValueFormat:
                    {
                        return ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifference_ComponentValueFormat");
                    }
                case HL7MessageDifferenceType.ComponentValuePosition:
                    {
                        return ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifference_ComponentValuePosition");
                    }
                case HL7MessageDifferenceType.SubComponentValueFormat:
                    {
                        return ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifference_SubComponentValueFormat");
                    }
                case HL7MessageDifferenceType.SubComponentValuePosition:
                    {
                        return ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifference_SubComponentValuePosition");
                    }
            }
            // Fallback for any enum value not handled above.
            return String.Empty;
        }

        /// <summary>
        /// Get difference log.
        /// </summary>
        /// <returns>Difference as log message.</returns>
        public String GetDifferenceLog()
        {
            // Builds a formatted log line per type; unlike Line and SegmentIndex1, the segment
            // indexes passed here are the stored values without the plus-one conversion.
            switch (this.Type)
            {
                case HL7MessageDifferenceType.SegmentPresence:
                    {
                        // The log resources use a separate Logs key family with format
                        // placeholders, filled by String.Format below.
                        String missingMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifferenceLogs_SegmentPresence_Left");
                        String presentMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifferenceLogs_SegmentPresence_Right");
                        // The index is read from whichever side holds the segment, matching the
                        // side whose position the constructor set.
                        var segmentIndex = this.MessageElement1.Segment != null ? this.MessagePosition1.SegmentIndex : this.MessagePosition2.SegmentIndex;

                        // The template gets Position and the raw segment index; the Left template
                        // is chosen when side 1 has no segment.
                        return String.Format(this.MessageElement1.Segment == null ? missingMessage : presentMessage, this.Position, segmentIndex);
                    }
                case HL7MessageDifferenceType.SegmentPosition:
                    {
                        // Both stored indexes are passed; this type always has both positions, so
                        // neither is null here unless a setter cleared one.
                        return String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifferenceLogs_SegmentPosition"), this.Position, this.MessagePosition1.SegmentIndex, this.MessagePosition2.SegmentIndex);
                    }
                case HL7MessageDifferenceType.FieldPresence:
                    {
                        // Field presence log texts, chosen by whether the side-1 element holds the
                        // field.
                        String missingMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifferenceLogs_FieldPresence_Left");
                        String presentMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifferenceLogs_FieldPresence_Right");
                        // Only Position is passed; the template does not receive the field value.
                        return String.Format(this.MessageElement1.Field == null ? missingMessage : presentMessage, this.Position);
                    }
                case HL7MessageDifferenceType.FieldValue:
                    {
                        // Value differences pass Position and both element values; the elements'
                        // Value property is read directly, unlike Value1 and Value2, which go
                        // through GetElementValue.
                        return String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifferenceLogs_FieldValue"), this.Position, this.MessageElement1.Value, this.MessageElement2.Value);
                    }
                case HL7MessageDifferenceType.ComponentPresence:
                    {
                        // Component presence log texts.
                        String missingMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifferenceLogs_ComponentPresence_Left");
                        String presentMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifferenceLogs_ComponentPresence_Right");
                        // Chosen by whether the side-1 element holds the component, with Position
                        // as the only argument.
                        return String.Format(this.MessageElement1.Component == null ? missingMessage : presentMessage, this.Position);
                    }
                case HL7MessageDifferenceType.ComponentValue:
                    {
                        // Passes Position and both component values.
                        return String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifferenceLogs_ComponentValue"), this.Position, this.MessageElement1.Value, this.MessageElement2.Value);
                    }
                case HL7MessageDifferenceType.SubComponentPresence:
                    {
                        // Subcomponent presence log texts.
                        String missingMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifferenceLogs_SubComponentPresence_Left");
                        String presentMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifferenceLogs_SubComponentPresence_Right");

                        // Chosen by whether the side-1 element holds the subcomponent.
                        return String.Format(this.MessageElement1.SubComponent == null ? missingMessage : presentMessage, this.Position);
                    }
                case HL7MessageDifferenceType.SubComponentValue:
                    {
                        // Passes Position and both subcomponent values.
                        return String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifferenceLogs_SubComponentValue"), this.Position, this.MessageElement1.Value, this.MessageElement2.Value);
                    }
                case HL7MessageDifferenceType.FieldValueFormat:
                    {
                        // Format differences pass only Position.
                        return String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifferenceLogs_FieldValueFormat"), this.Position);
                    }
                case HL7MessageDifferenceType.FieldValuePosition:
                    {
                        // Position differences also pass OtherPosition, the comma-joined positions
                        // of the similar elements; with no similar elements that argument is an
                        // empty string.
                        return String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifferenceLogs_FieldValuePosition"), this.Position,this.OtherPosition);
                    }
                case HL7MessageDifferenceType.ComponentValueFormat:
                    {
                        // Same shape as the field format log, one level down.
                        return String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifferenceLogs_ComponentValueFormat"), this.Position);
                    }
                case HL7MessageDifferenceType.ComponentValuePosition:
                    {
                        // Adds OtherPosition as the second argument, as for field value position.
                        return String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifferenceLogs_ComponentValuePosition"), this.Position, this.OtherPosition);
                    }
                case HL7MessageDifferenceType.SubComponentValueFormat:
                    {
                        // Subcomponent format log with Position only.
                        return String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifferenceLogs_SubComponentValueFormat"), this.Position);
                    }
                case HL7MessageDifferenceType.SubComponentValuePosition:
                    {
                        // Subcomponent position log, again with OtherPosition.
                        return String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifferenceLogs_SubComponentValuePosition"), this.Position, this.OtherPosition);
                    }
            }
            // Fallback for any type with no log template.
            return String.Empty;
        }
        #endregion
    }
}

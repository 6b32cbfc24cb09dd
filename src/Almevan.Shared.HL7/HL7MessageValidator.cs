/*
 * Checks parsed HL7 messages against a specification definition and gathers every problem found as
 * an error entry. ValidateMessages calls ValidateMessage for each message. ValidateMessage runs
 * message scripts, finds the message definition, checks segment structure and then walks each
 * segment. It hands the fields of each segment to ValidateFields, which goes down through
 * components and subcomponents and checks type, table, length, rule and presence. Every finding
 * goes through AddErrorEvent, which adds it to the caller's list or, when that list is null,
 * raises the static ValidationErrorOccurred event. A static volatile stop flag lets another thread
 * cut a run short; it is set by RequestStop and cleared at the start of each ValidateMessage call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Almevan.Shared.HL7.Entity;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.Table;
using Almevan.Shared.Util;


namespace Almevan.Shared.HL7
{
    //*******************************************************************
    // * DESCRIPTION: This class is used to validate HL7 messages
    //*******************************************************************
    public class HL7MessageValidator
    {
        #region Constants

        #region Constants

        /// <summary>
        /// Error cap that ValidateMessages uses when showAll is false. The count is checked only
        /// after a whole message is validated, so one message can push the list past 100 entries.
        /// Entries beyond the cap are kept, not trimmed.
        /// </summary>
        protected const int _MAXIMUM_ERROR_NUMBER_TO_DISPLAY = 100;

        #endregion

        #endregion

        #region Events
        /// <summary>
        /// Event OnValidationErrorOccurred
        /// </summary>
        public static event EventHandler<HL7MessageValidationErrorEventArgs> ValidationErrorOccurred;

        #endregion

        #region Variables

        #region Variables

        /// <summary>
        /// Shared stop flag for all callers, since it is static. It is volatile so that a write
        /// from RequestStop on one thread is seen by the loops that check it on another thread.
        /// ValidateMessage resets it to false on entry, so it only affects a validation already
        /// running.
        /// </summary>
        private static volatile bool _stopLoading;

        #endregion

        #endregion

        #region Methods

        #region Methods

        #region Public Methods

        #region Methods

        /// <summary>
        /// Asks the running validation to stop. The segment loop in ValidateMessage checks the flag
        /// before each segment, and ValidateMessages checks it after each message. Work therefore
        /// ends at the next such check, not at once, and the entries gathered so far are still
        /// returned.
        /// </summary>
        public static void RequestStop()
        {
            _stopLoading = true;
        }

        /// <summary>
        /// Overload that validates with HL7MessageValidatorOptions.None, so neither the
        /// empty-components nor the extra-delimiter option is applied.
        /// </summary>
        public static List<HL7MessageValidationError> ValidateMessages<T>(List<T> messages, SpecificationDefinition specificationDefinition, List<string> variables, bool showAll) where T : IMessage
        {
            return ValidateMessages(messages, specificationDefinition, variables, HL7MessageValidatorOptions.None, showAll);
        }

        /// <summary>
        /// Validates each message in list order into one shared list of error events, then numbers
        /// them. A null messages list gives an empty result. The loop ends early if a stop was
        /// requested while the last message was being validated. Unless showAll is true, it also
        /// ends once the collected count reaches the display cap.
        /// </summary>
        public static List<HL7MessageValidationError> ValidateMessages<T>(List<T> messages, SpecificationDefinition specificationDefinition, List<string> variables, HL7MessageValidatorOptions options, bool showAll) where T : IMessage
        {
            // A non-null list makes AddErrorEvent collect entries here, so ValidationErrorOccurred
            // is never raised during this overload.
            List<HL7MessageValidationErrorEventArgs> errorEvents = new List<HL7MessageValidationErrorEventArgs>();

            if (messages != null)
            {
                foreach (T message in messages)
                {
                    // GetMessageObject gives the Message.Message instance that the validator walks
                    // and may change in place.
                    ValidateMessage(message.GetMessageObject(), specificationDefinition, variables, options, errorEvents);

                    // ValidateMessage clears the flag when it starts, so true here means
                    // RequestStop was called during this message. The outer loop then ends as
                    // well.
                    if (_stopLoading)
                        break;

                    if (!showAll)
                    {
                        // Example: with 98 entries collected, a next message that adds 5 brings
                        // the count to 103. The loop then ends and all 103 entries are returned.
                        if (errorEvents.Count >= _MAXIMUM_ERROR_NUMBER_TO_DISPLAY)
                            break;
                    }
                }
            }

            // Counter for the numbering below; ids start at 1.
            int id = 1;
            // ToList enumerates the Select once, so id++ runs once per entry in collection order.
            // Three entries get ids 1, 2 and 3.
            return errorEvents.Select(entry => new HL7MessageValidationError(id++, entry)).ToList();
        }

        /// <summary>
        /// Overload with no options; see the full overload for how entries are produced.
        /// </summary>
        public static Message.Message ValidateMessage(Message.Message message, SpecificationDefinition specificationDefinition, List<string> variables, List<HL7MessageValidationErrorEventArgs> errorEvents)
        {
            return ValidateMessage(message, specificationDefinition, variables, HL7MessageValidatorOptions.None, errorEvents);
        }

        /// <summary>
        /// Validates one message and returns the same instance. Its fields may be changed in place:
        /// ValidateFields moves plain values of composite fields and components into new component
        /// or subcomponent lists and sets their names. A null message or specification adds
        /// nothing. When errorEvents is null, each finding is raised through
        /// ValidationErrorOccurred as soon as it is found.
        /// </summary>
        public static Message.Message ValidateMessage(Message.Message message, SpecificationDefinition specificationDefinition, List<string> variables, HL7MessageValidatorOptions options, List<HL7MessageValidationErrorEventArgs> errorEvents)
        {
            // Resetting here discards a RequestStop made before this call. Only a request made
            // while this message is being walked stops it.
            _stopLoading = false;

            if (message != null && specificationDefinition != null)
            {
                // Validate message Js Scripts before the definition to enable users globally validation rules without depending on message validation
                // In the case of the message definition is missing the script is not exected when it is embedded in the Js Script collection
                ValidateJsScriptsForMessage(specificationDefinition.JsScripts, errorEvents, specificationDefinition, message);

                // When no message type is present, the definition lookup is skipped and control
                // falls to the header-not-found branch. GetMessageDefinition may itself add an
                // entry when it falls back to the structure name.
                MessageDefinition messageDefinition = message.IsMessageTypePresent ? GetMessageDefinition(message, specificationDefinition, errorEvents) : null;
                if (messageDefinition != null)
                {
                    try
                    {
                        // Validate message Js Scripts
                        ValidateJsScriptsForMessage(messageDefinition.JsScripts, errorEvents, specificationDefinition, message);

                        // Segment pointers built from the message are the keys that structural
                        // errors and matched links are looked up by in the loop below.
                        MessagePointer messagePointer = new MessagePointer(message);

                        // validate message structure
                        List<SegmentValidationPair> segmentValidationPairList;
                        // Checks segment order and counts against the message definition. It
                        // returns the structural errors, and through the out list it gives the
                        // segment link each pointer was matched to.
                        List<MessageSegmentValidationError> messageSegmentErrorList = messageDefinition.ValidateSegments(messagePointer.SegmentPointers, specificationDefinition, out segmentValidationPairList);

                        // Used to validate Max error on segment group
                        SegmentLink lastSegmentLink = null;

                        // indexSegment is zero-based. It is reused for error locations, for
                        // missing-segment positions and for script contexts.
                        for (int indexSegment = 0; indexSegment < message.Segments.Count; indexSegment++)
                        {
                            if (_stopLoading)
                                break;

                            Almevan.Shared.HL7.Message.Segment segment = message.Segments[indexSegment];
                            // Guards against a pointer list shorter than the segment list. A null
                            // pointer then matches no link and no structural error, and the
                            // segment falls to the unmatched branch.
                            SegmentPointer segmentPointer = messagePointer.SegmentPointers.Count > indexSegment ? messagePointer.SegmentPointers[indexSegment] : null;
                            string segmentName = segment.Name;
                            Specification.SegmentLink segmentLink = SegmentValidationPair.GetSegmentLinkBySegment(segmentValidationPairList, segmentPointer);

                            // Find the first SegmentLink that has an error
                            MessageSegmentValidationError segmentError = MessageSegmentValidationError.GetErrorBySegment(messageSegmentErrorList, segmentPointer);
                            // A segment that matched no link but appears in a structural error
                            // takes that error's link. This lets a misplaced or surplus segment
                            // still be checked against its own definition.
                            segmentLink = (segmentLink == null && segmentError != null) ? segmentError.SegmentLink : segmentLink;

                            // Content is validated only when there is a link and the specification
                            // also has a segment definition for that link's name. Otherwise the
                            // else branch classifies the segment.
                            SegmentDefinition segmentDefinition = (segmentLink != null) ? specificationDefinition.GetSegment(segmentLink.Name) : null;
                            if (segmentLink != null && segmentDefinition != null)
                            {
                                // Validate segment Js Scripts
                                ValidateJsScriptsForSegment(segmentDefinition.JsScripts, errorEvents, specificationDefinition, message, segment, indexSegment);

                                // Validate Max Errors
                                ValidateSegmentError(segmentError, segmentLink, lastSegmentLink, message, segmentPointer, indexSegment, errorEvents);

                                // Saved after the max check so that a run of segments sharing one
                                // link reports a repetition overflow only on the first of them.
                                lastSegmentLink = segmentLink;

                                // Validate Missing segment - in sequence
                                ValidateMissingSegment(messageSegmentErrorList, false, indexSegment, specificationDefinition, message, errorEvents);

                                // Segments with fields get the full field walk. That walk ends by
                                // reporting the first missing required field after the last field
                                // present.
                                if (segment.Fields != null && segment.Fields.Count > 0)
                                {
                                    // options is passed through so that field walking can apply
                                    // the empty-components and extra-delimiter options.
                                    ValidateFields(segmentDefinition, segmentLink, specificationDefinition, message, segment, indexSegment, variables, options, errorEvents);
                                }
                                else if (segmentDefinition.FieldReferences != null && segmentDefinition.FieldReferences.Count > 0)
                                {
                                    // Validate Missing fields inside segments
                                    FieldLink fieldLink = segmentDefinition.FieldReferences[0];
                                    // A segment with no fields gets at most one entry. It is added
                                    // only when its first field reference is not ignored and
                                    // passes IsUsageROrRE. Later required fields are not reported
                                    // in this case.
                                    if (!fieldLink.Ignored && fieldLink.IsUsageROrRE())
                                    {
                                        // Validate Required missing field
                                        string summaryFieldRequiredNotPresent = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblHL7MessageValidationFieldRequiredNotPresent");
                                        // Resource texts are fetched through ResourceUtil at each
                                        // use, so entries carry the texts of the resource culture
                                        // in effect.
                                        string messageFieldRequiredNotPresent = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "msgHL7MessageValidationFieldRequiredNotPresent");

                                        // Create location for the message entry
                                        HL7MessageValidationErrorLocation locationError = new HL7MessageValidationErrorLocation(segment.Name, indexSegment, 0, 0);
                                        // The location points at field 0, repetition 0 of the
                                        // empty segment. The element is the segment itself.
                                        HL7MessageValidationErrorEventArgs errorEntry = new HL7MessageValidationErrorEventArgs(ValidationErrorType.MinField, summaryFieldRequiredNotPresent, messageFieldRequiredNotPresent, message, typeof(Almevan.Shared.HL7.Message.Segment), segment, locationError);
                                        // AddErrorEvent either stores the entry or raises it
                                        // through the event, depending on whether the caller
                                        // passed a list.
                                        AddErrorEvent(errorEvents, errorEntry);
                                    }
                                }
                            }
                            else
                            {
                                // The three values below are set by exactly one of the following
                                // branches before the entry is built.
                                ValidationErrorType validationErrorType;
                                string summary;
                                string error;

                                // An unmatched segment falls into one of three cases. If its name
                                // is in the message definition, it is misplaced. If it is only in
                                // the specification, it is not expected in this message type. If
                                // it is in neither, it has no definition.
                                if (messageDefinition.ContainsSegment(segmentName))
                                {
                                    validationErrorType = ValidationErrorType.PositionSegment;
                                    summary = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblHL7MessageValidationSegmentMisplaced"), segmentName);
                                    // indexSegment + 1 puts a one-based segment number in the
                                    // text, while the location below keeps the zero-based index.
                                    error = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "msgHL7MessageValidationSegmentMisplaced"), segmentName, indexSegment + 1);
                                }
                                else if (specificationDefinition.ContainsSegment(segmentName))
                                {
                                    validationErrorType = ValidationErrorType.UnsupportedSegment;
                                    summary = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblHL7MessageValidationSegmentNotExpectedInMessage"), segmentName);
                                    // The text names the message structure id, so the reader sees
                                    // which structure rejected the segment.
                                    error = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "msgHL7MessageValidationSegmentNotExpectedInMessage"), segmentName, messageDefinition.MsgStructID);
                                }
                                else
                                {
                                    validationErrorType = ValidationErrorType.UnsupportedSegment;
                                    summary = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblHL7MessageValidationSegmentDefinitionNotFound"), segmentName);
                                    error = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "msgHL7MessageValidationSegmentDefinitionNotFound"), segmentName);
                                }

                                // Create location for the message entry
                                HL7MessageValidationErrorLocation locationError = new HL7MessageValidationErrorLocation(segment.Name, indexSegment);
                                // All three cases use the same element type and location shape;
                                // only the error type and texts differ.
                                HL7MessageValidationErrorEventArgs errorEntry = new HL7MessageValidationErrorEventArgs(validationErrorType, summary, error, message, typeof(Almevan.Shared.HL7.Message.Segment), segment, locationError);
                                AddErrorEvent(errorEvents, errorEntry);
                            }
                        }

                        // After the loop, required segments expected at or after the segment count
                        // are reported. This step is skipped when a stop was requested, so a
                        // partial walk adds no trailing missing-segment entries.
                        if (!_stopLoading)
                        {
                            // Validate Missing segment - at the end
                            ValidateMissingSegment(messageSegmentErrorList, true, message.Segments.Count, specificationDefinition, message, errorEvents);
                        }
                    }
                    catch (OutOfMemoryException e)
                    {
                        // Out-of-memory is logged first, then rethrown as a reader exception that
                        // carries the message, so the caller gets the failing message with the
                        // error.
                        ErrorUtil.LogError(e);
                        // The original exception is kept as the inner exception of the reader
                        // exception.
                        throw new HL7MessageReaderException(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblHL7MessageReaderOutOfMemoryError"), e, message);
                    }
                }
                else if (!message.IsMessageTypePresent || string.IsNullOrEmpty(message.MsgStructID))
                {
                    // MSH.9 message type is empty or missing
                    string summary = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblHL7MessageValidationMessageHeaderNotFound");
                    string error = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "msgHL7MessageValidationMessageHeaderNotFound");

                    // Reached when the type is absent or the structure id is empty. The entry is
                    // at message level and has a null location.
                    HL7MessageValidationErrorEventArgs errorEntry = new HL7MessageValidationErrorEventArgs(ValidationErrorType.UnsupportedMessage, summary, error, message, typeof(Almevan.Shared.HL7.Message.Message), message, null);
                    AddErrorEvent(errorEvents, errorEntry);
                }
                else
                {
                    // MSH.9 message type value is not empty, but is is not found in the specification definition
                    string summary = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblHL7MessageValidationMessageDefinitionNotFound"), message.Name);
                    // Reached when a type is present but neither the name, nor the ACK fallback,
                    // nor the structure fallback found a definition.
                    string error = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "msgHL7MessageValidationMessageDefinitionNotFound"), message.Name);

                    HL7MessageValidationErrorEventArgs errorEntry = new HL7MessageValidationErrorEventArgs(ValidationErrorType.UnsupportedMessage, summary, error, message, typeof(Almevan.Shared.HL7.Message.Message), message, null);
                    // This entry is the only one for such a message, apart from any added by the
                    // global scripts that ran earlier.
                    AddErrorEvent(errorEvents, errorEntry);
                }
            }

            // Returns the same instance that was passed in, possibly with values regrouped into
            // components or subcomponents.
            return message;
        }

        #endregion

        #endregion

        #region Protected Methods

        #region Protected Methods

        /// <summary>
        /// Raises the static event only when a handler is attached. AddErrorEvent calls this with a
        /// null sender whenever no list was supplied.
        /// </summary>
        protected static void OnValidationErrorOccurred(object sender, HL7MessageValidationErrorEventArgs e)
        {
            if (ValidationErrorOccurred != null)
                ValidationErrorOccurred(sender, e);
        }

        #endregion

        #endregion

        #region Private Methods

        #region Methods

        /// <summary>
        /// Turns one structural error on the current segment into at most one entry. MaxSegment
        /// becomes a repetition overflow and PositionSegment becomes a position error. Ignored
        /// links report nothing, and any other error type adds nothing here; MinSegment is handled
        /// by ValidateMissingSegment.
        /// </summary>
        private static void ValidateSegmentError(MessageSegmentValidationError segmentError, SegmentLink segmentLink, SegmentLink lastSegmentLink, Message.Message message, SegmentPointer segmentPointer, int indexSegment, List<HL7MessageValidationErrorEventArgs> errorEvents)
        {
            if (segmentError != null)
            {
                // Validate Max Error
                if (segmentError.ValidationErrorType == ValidationErrorType.MaxSegment)
                {
                    // The overflow is reported only when the previous matched link differs. Later
                    // segments of the same run skip it because lastSegmentLink equals segmentLink.
                    if (!segmentLink.Ignored && lastSegmentLink != segmentLink)
                    {
                        // When the error holds more than one pointer, the second one is reported
                        // as the element, since it is the first surplus occurrence. Otherwise the
                        // current segment's pointer is used.
                        SegmentPointer segmentPointer2 = (segmentError.SegmentPointers != null && segmentError.SegmentPointers.Count > 1) ? segmentError.SegmentPointers[1] : segmentPointer;

                        // Create location for the message entry
                        HL7MessageValidationErrorLocation locationError = new HL7MessageValidationErrorLocation(segmentPointer2.Name, indexSegment + 1);

                        // Repeatable links get the exceeded-maximum text with segmentLink.Max.
                        // Non-repeatable links get the no-repetition text.
                        string summarySegmentRepetitionNotAllowed = (IsRepeatableUtil.IsRepeatable(segmentLink)) ?
                            string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblHL7MessageValidationSegmentAllowedRepetitionExceeded"), segmentLink.Name, segmentLink.Max) :
                            string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblHL7MessageValidationSegmentRepetitionNotAllowed"), segmentLink.Name);

                        // MaxInMessage is the count found in the message. With Max 2 and three
                        // occurrences, the text shows 2 against 3.
                        string messageSegmentRepetitionNotAllowed = (IsRepeatableUtil.IsRepeatable(segmentLink)) ?
                            string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "msgHL7MessageValidationSegmentAllowedRepetitionExceeded"), segmentLink.Name, segmentLink.Max, segmentError.MaxInMessage) :
                            string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "msgHL7MessageValidationSegmentRepetitionNotAllowed"), segmentLink.Name, segmentError.MaxInMessage);
                        HL7MessageValidationErrorEventArgs errorEntry = new HL7MessageValidationErrorEventArgs(ValidationErrorType.MaxSegment, summarySegmentRepetitionNotAllowed, messageSegmentRepetitionNotAllowed, message, typeof(Almevan.Shared.HL7.Message.Segment), segmentPointer2, locationError);
                        AddErrorEvent(errorEvents, errorEntry);
                    }
                }
                // Validate Position Error
                else if (!segmentLink.Ignored && (segmentError.ValidationErrorType == ValidationErrorType.PositionSegment))
                {
                    // Create location for the message entry
                    string summaryValidationSegmentInvalidPosition = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblHL7MessageValidationSegmentInvalidPosition");
                    // The message text carries the actual position and the expected position taken
                    // from the structural check.
                    string messageValidationSegmentInvalidPosition = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "msgHL7MessageValidationSegmentInvalidPosition"), segmentError.PositionInMessage, segmentError.ExpectedPosition);
                    HL7MessageValidationErrorLocation locationError = new HL7MessageValidationErrorLocation(segmentPointer.Name, indexSegment);
                    HL7MessageValidationErrorEventArgs errorEntry = new HL7MessageValidationErrorEventArgs(ValidationErrorType.PositionSegment, summaryValidationSegmentInvalidPosition, messageValidationSegmentInvalidPosition, message, typeof(Almevan.Shared.HL7.Message.Segment), segmentPointer, locationError);
                    // The location uses the zero-based index here, while the max entry above uses
                    // indexSegment + 1.
                    AddErrorEvent(errorEvents, errorEntry);
                }
            }
        }

        /// <summary>
        /// Reports required segments or groups that have no segment at all. With end false it picks
        /// the MinSegment errors expected exactly at indexSegment. With end true it picks every one
        /// at or after it; with 5 segments the end call takes ExpectedPosition 5, 6 and beyond.
        /// Errors that do hold segment pointers are not reported here.
        /// </summary>
        private static void ValidateMissingSegment(List<MessageSegmentValidationError> messageSegmentErrorList, bool end, int indexSegment, SpecificationDefinition specificationDefinition, Message.Message message, List<HL7MessageValidationErrorEventArgs> errorEvents)
        {
            if (messageSegmentErrorList != null)
            {
                // Select MinSegment Errors, that does not have any segment and is in the specified position
                var errors = messageSegmentErrorList.Where(s => (end ? s.ExpectedPosition >= indexSegment : s.ExpectedPosition == indexSegment) &&
                                                                s.ValidationErrorType == ValidationErrorType.MinSegment &&
                                                                (s.SegmentPointers == null || s.SegmentPointers.Count == 0));

                // We can have more than one error at the same position
                foreach (MessageSegmentValidationError segmentError in errors)
                {
                    // Empty texts mean no entry. An error whose link and group are both absent or
                    // ignored is dropped by the check further down.
                    string summary = string.Empty;
                    string message2 = string.Empty;
                    string segmentName = string.Empty;
                    if (segmentError.SegmentLink != null && !segmentError.SegmentLink.Ignored)
                    {
                        segmentName = segmentError.SegmentLink.Name;
                        summary = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblHL7MessageValidationSegmentRequiredNotPresent"), segmentName);
                        message2 = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "msgHL7MessageValidationSegmentRequiredNotPresent"), segmentName);
                    }
                    else if (segmentError.SegmentGroupLink != null && !segmentError.SegmentGroupLink.Ignored)
                    {
                        // Get segments link
                        List<SegmentLink> segmentLinkList = segmentError.SegmentGroupLink.GetAllSegmentLink();
                        // For a group, the member names are joined with a comma and a space.
                        // Members PID and PV1 give "PID, PV1", and segmentName becomes PID.
                        string segments = string.Join(", ", segmentLinkList.Select(x => x.Name).ToArray());
                        // An empty group falls back to the group's own name for the location.
                        segmentName = (segmentLinkList.Count > 0) ? segmentLinkList[0].Name : segmentError.SegmentGroupLink.Name;
                        summary = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblHL7MessageValidationSegmentGroupRequiredNotPresent"), segmentError.SegmentGroupLink.Name);
                        message2 = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "msgHL7MessageValidationSegmentGroupRequiredNotPresent"), segmentError.SegmentGroupLink.Name, segments);
                    }

                    // Only errors that produced a text become entries.
                    if (!string.IsNullOrEmpty(message2))
                    {
                        // Create location for the message entry
                        HL7MessageValidationErrorLocation locationError = new HL7MessageValidationErrorLocation(segmentName, indexSegment);
                        // Reported against the whole message, since no segment exists to point at.
                        // The location still records the name and the index where the segment was
                        // expected.
                        HL7MessageValidationErrorEventArgs errorEntry = new HL7MessageValidationErrorEventArgs(ValidationErrorType.MinSegment, summary, message2, message, typeof(Almevan.Shared.HL7.Message.Message), message, locationError);
                        AddErrorEvent(errorEvents, errorEntry);
                    }
                }
            }
        }

        /// <summary>
        /// Walks the fields of one matched segment. For each field it finds the link and data type,
        /// runs the data-type scripts and checks repetitions. It then either splits a composite
        /// value into components (and those into subcomponents) and checks each part, or checks the
        /// plain value. It finishes by reporting the first missing required field after the last
        /// field present. Message objects may be changed during the walk.
        /// </summary>
        private static void ValidateFields(SegmentDefinition segmentDefinition, SegmentLink segmentLink, SpecificationDefinition specificationDefinition, Message.Message message, Almevan.Shared.HL7.Message.Segment segment, int indexSegment, List<string> variables, HL7MessageValidatorOptions options, List<HL7MessageValidationErrorEventArgs> errorEvents)
        {
            // Create locationError for the message entry
            HL7MessageValidationErrorLocation locationError = null;

            // Validate fields inside of segment
            string lastFieldName = string.Empty;
            // Counts consecutive fields with the same name; the first occurrence is 0.
            int repetition = 0;
            for (int indexField = 0; indexField < segment.Fields.Count; indexField++)
            {
                Almevan.Shared.HL7.Message.Field field = segment.Fields[indexField];
                int fieldIndexInFieldLinkFieldReferences;
                // Links are found by the field's name. A null link means the segment definition
                // has no such field.
                FieldLink fieldLink = segmentDefinition.GetFieldLink(field.Name, out fieldIndexInFieldLinkFieldReferences);
                FieldDefinition fieldDefinition = null;
                if (fieldLink != null)
                    fieldDefinition = specificationDefinition.GetField(fieldLink.DataType);

                // Example: three fields named PID.3 in a row get repetitions 0, 1 and 2. A field
                // with a different name resets the count to 0.
                repetition = (field.Name == lastFieldName) ? repetition + 1 : 0;

                // Field definition was not found is not classified as UnsupportedField when there is no way to associate the Field with the Segment or the datatype doesn't exist
                if (fieldLink != null && fieldDefinition != null)
                {
                    // Data-type scripts run for every field with a link and a definition,
                    // including ignored fields, and before any built-in check.
                    ValidateJsScriptsForDataType(fieldDefinition.JsScripts, errorEvents, specificationDefinition, message, segment, indexSegment, field, repetition);

                    // Validate Max Field
                    if (field.Name == lastFieldName && !fieldLink.Ignored && (fieldLink.Max != "*") && (repetition >= fieldLink.Max.TryParseInt()))
                    {
                        // Validate Field Max
                        string summaryFieldRepetitionNotAllowed = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblHL7MessageValidationFieldRepetitionNotAllowed");
                        // A Max of "*" means unlimited. With Max 2, the field at repetition 2 and
                        // every later one each add a MaxField entry.
                        string messageFieldRepetitionNotAllowed = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "msgHL7MessageValidationFieldRepetitionNotAllowed");

                        // Create location for the message entry
                        locationError = new HL7MessageValidationErrorLocation(segment.Name, indexSegment, field.Position - 1, repetition);
                        HL7MessageValidationErrorEventArgs errorEntry = new HL7MessageValidationErrorEventArgs(ValidationErrorType.MaxField, summaryFieldRepetitionNotAllowed, messageFieldRepetitionNotAllowed, message, typeof(Almevan.Shared.HL7.Message.Field), field, locationError);
                        AddErrorEvent(errorEvents, errorEntry);
                    }

                    // Set after the max check so that the comparison above sees the name of the
                    // previous field.
                    lastFieldName = field.Name;

                    // Validate field
                    if (!fieldLink.Ignored)
                    {
                        // With this option on, an empty or null-valued field that still has
                        // children is checked as a single value. A required field then yields one
                        // required-but-empty entry instead of a check for each component.
                        if (field.IsEmptyOrContainsNullValue && field.HasChildren && HL7MessageValidatorOptionsUtil.ConsiderFieldWithEmptyComponentsAsEmptyEnabled(options))
                        {
                            // Create location for the message entry
                            locationError = new HL7MessageValidationErrorLocation(segment.Name, indexSegment, field.Position - 1, repetition);
                            // No parent or grandparent link is passed, so only the field's own
                            // table applies.
                            ValidateElementValue(field, field.Value, null, null, fieldLink, fieldDefinition, message, specificationDefinition, locationError, variables, errorEvents);
                        }
                        else
                        {
                            // Composite data types, those with field references, are walked
                            // component by component whenever the field has a value or children.
                            if ((!field.IsEmptyOrContainsNullValue || field.HasChildren) && fieldDefinition.ContainsFieldReference)
                            {
                                // Break value in components
                                if (!string.IsNullOrEmpty(field.Value))
                                {
                                    // A composite that arrives as one plain value is rewrapped as
                                    // its first component and the field value is cleared. The loop
                                    // below can then treat it like any split field. This changes
                                    // the message object.
                                    field.Components = new List<Almevan.Shared.HL7.Message.Component>();
                                    field.Components.Add(new Almevan.Shared.HL7.Message.Component { Value = field.Value });
                                    field.Value = string.Empty;
                                }

                                // The loop follows the definition's component references, not the
                                // message's components. Components beyond the definition are
                                // reported after the loop.
                                for (int indexComponent = 0; indexComponent < fieldDefinition.FieldReferences.Count; indexComponent++)
                                {
                                    FieldLink componentLink = fieldDefinition.FieldReferences[indexComponent];
                                    FieldDefinition componentDefinition = specificationDefinition.GetField(componentLink.DataType);
                                    // A missing component is a new object that is not added to the
                                    // field. The naming below then works, and the missing check
                                    // that follows ends the loop.
                                    Almevan.Shared.HL7.Message.Component component = (field.Components != null && field.Components.Count > indexComponent) ? field.Components[indexComponent] : new Almevan.Shared.HL7.Message.Component();
                                    // Names use the data type and a one-based position, so the
                                    // second component of a CX field becomes "CX.2".
                                    component.Name = string.Format("{0}.{1}", fieldLink.DataType, indexComponent + 1);

                                    // When the field has fewer components than the definition has
                                    // references, the walk stops at the first missing position.
                                    if (field.Components == null || field.Components.Count <= indexComponent)
                                    {
                                        // Create location for the message entry
                                        locationError = new HL7MessageValidationErrorLocation(segment.Name, indexSegment, field.Position - 1, repetition, indexComponent);
                                        // ValidateMissingComponent reports at most one required
                                        // component at or after this position.
                                        ValidateMissingComponent(fieldDefinition, fieldLink, message, segment, field, locationError, errorEvents);
                                        break;
                                    }

                                    if (componentDefinition != null)
                                    {
                                        // Component scripts run for every component that has a
                                        // definition, even when its link is ignored.
                                        ValidateJsScriptsForDataType(componentDefinition.JsScripts, errorEvents, specificationDefinition, message, segment, indexSegment, field, repetition, component, indexComponent);

                                        // Always validate the component, validation against specification is done
                                        // Validate component entry
                                        if (!componentLink.Ignored)
                                        {
                                            if (component.IsEmptyOrContainsNullValue && component.HasChildren && HL7MessageValidatorOptionsUtil.ConsiderFieldWithEmptyComponentsAsEmptyEnabled(options))
                                            {
                                                // Create location for the message entry
                                                locationError = new HL7MessageValidationErrorLocation(segment.Name, indexSegment, field.Position - 1, repetition, indexComponent);
                                                // For the first component, the field link is passed
                                                // as the parent, so the field's table can accept the
                                                // value. Other components get no parent.
                                                ValidateElementValue(component, component.Value, null, indexComponent == 0 ? fieldLink : null, componentLink, componentDefinition, message, specificationDefinition, locationError, variables, errorEvents);
                                            }
                                            else
                                            {
                                                // Same splitting as at field level, one level down,
                                                // for components whose type has its own references.
                                                if ((!component.IsEmptyOrContainsNullValue || component.HasChildren) && componentDefinition.ContainsFieldReference)
                                                {
                                                    // Break value in subComponents
                                                    if (!string.IsNullOrEmpty(component.Value))
                                                    {
                                                        // A plain component value is rewrapped as its first
                                                        // subcomponent and cleared. This changes the message
                                                        // object.
                                                        component.SubComponents = new List<Almevan.Shared.HL7.Message.SubComponent>();
                                                        component.SubComponents.Add(new Almevan.Shared.HL7.Message.SubComponent { Value = component.Value });
                                                        component.Value = string.Empty;
                                                    }

                                                    // The loop follows the component definition's
                                                    // references. Subcomponents beyond them are reported
                                                    // after the loop.
                                                    for (int indexSubComponent = 0; indexSubComponent < componentDefinition.FieldReferences.Count; indexSubComponent++)
                                                    {
                                                        FieldLink subComponentLink = componentDefinition.FieldReferences[indexSubComponent];
                                                        // A missing subcomponent is a new, unattached
                                                        // object, named below and then caught by the missing
                                                        // check.
                                                        Almevan.Shared.HL7.Message.SubComponent subComponent = (component.SubComponents != null && component.SubComponents.Count > indexSubComponent) ? component.SubComponents[indexSubComponent] : new Almevan.Shared.HL7.Message.SubComponent();
                                                        FieldDefinition subComponentDefinition = specificationDefinition.GetField(subComponentLink.DataType);
                                                        // Names follow the component's data type, so the
                                                        // first subcomponent of an HD component becomes
                                                        // "HD.1".
                                                        subComponent.Name = string.Format("{0}.{1}", componentLink.DataType, indexSubComponent + 1);

                                                        // The walk stops at the first missing subcomponent
                                                        // position.
                                                        if (component.SubComponents == null || component.SubComponents.Count <= indexSubComponent)
                                                        {
                                                            // Create location for the message entry
                                                            locationError = new HL7MessageValidationErrorLocation(segment.Name, indexSegment, field.Position - 1, repetition, indexComponent, indexSubComponent);
                                                            // ValidateMissingSubComponent reports at most one
                                                            // required subcomponent from this position onward.
                                                            ValidateMissingSubComponent(componentDefinition, componentLink, message, segment, field, component, locationError, errorEvents);
                                                            break;
                                                        }

                                                        if (subComponentDefinition != null)
                                                            ValidateJsScriptsForDataType(subComponentDefinition.JsScripts, errorEvents, specificationDefinition, message, segment, indexSegment, field, repetition, component, indexComponent, subComponent, indexSubComponent);

                                                        // Always validate the subComponent, validation against specification is done
                                                        // Create location for the message entry
                                                        locationError = new HL7MessageValidationErrorLocation(segment.Name, indexSegment, field.Position - 1, repetition, indexComponent, indexSubComponent);
                                                        // For the first subcomponent, the component link is
                                                        // the parent. If it is also in the first component,
                                                        // the field link is the grandparent. This gives
                                                        // ValidateTableEntry its chain of tables to try.
                                                        ValidateElementValue(subComponent, subComponent.Value, indexComponent == 0 ? fieldLink : null, indexSubComponent == 0 ? componentLink : null, subComponentLink, subComponentDefinition, message, specificationDefinition, locationError, variables, errorEvents);

                                                        // Validate subcomponent validation rules
                                                        if (!subComponentLink.Ignored && subComponentLink.ContainsValidationRule)
                                                        {
                                                            // The entry is a template. ValidateValidationRules
                                                            // copies it for each failed rule and fills in the
                                                            // rule's text.
                                                            HL7MessageValidationErrorEventArgs errorEntry = new HL7MessageValidationErrorEventArgs(ValidationErrorType.ValidationRule, null, null, message,
                                                                typeof(Almevan.Shared.HL7.Message.SubComponent), subComponent, locationError);
                                                            // The rules are checked against the subcomponent's
                                                            // raw value, with no variable or script-placeholder
                                                            // skipping.
                                                            ValidateValidationRules(subComponentLink.ValidationRules, subComponent.Value, specificationDefinition, errorEntry, errorEvents);
                                                        }
                                                    }

                                                    // Subcomponents beyond the definition's references
                                                    // are each reported as UnsupportedSubComponent.
                                                    if (component.SubComponents.Count > componentDefinition.FieldReferences.Count)
                                                    {
                                                        for (int indexSubComponent = componentDefinition.FieldReferences.Count; indexSubComponent < component.SubComponents.Count; indexSubComponent++)
                                                        {
                                                            Almevan.Shared.HL7.Message.SubComponent subComponent = component.SubComponents[indexSubComponent];
                                                            string summaryFieldSubComponentNotAllowed = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblHL7MessageValidationSubComponentNotExpectedInComponent"), subComponent.Name, component.Name, componentDefinition.DataTypeAndName);
                                                            string messageFieldSubComponentNotAllowed = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "msgHL7MessageValidationSubComponentNotExpectedInComponent"), subComponent.Name, component.Name, componentDefinition.DataTypeAndName);

                                                            // Create location for the message entry
                                                            locationError = new HL7MessageValidationErrorLocation(segment.Name, indexSegment, field.Position - 1, repetition, indexComponent, indexSubComponent);
                                                            // The location adds the subcomponent index to the
                                                            // component location, so each extra part is pointed
                                                            // at on its own.
                                                            HL7MessageValidationErrorEventArgs errorEntry = new HL7MessageValidationErrorEventArgs(ValidationErrorType.UnsupportedSubComponent, summaryFieldSubComponentNotAllowed, messageFieldSubComponentNotAllowed, message, typeof(Almevan.Shared.HL7.Message.SubComponent), subComponent, locationError);
                                                            AddErrorEvent(errorEvents, errorEntry);
                                                        }
                                                    }
                                                }
                                                else if (component.HasChildren)
                                                {
                                                    // VARIES types are excused from the no-subcomponents
                                                    // check. Any other component type without references
                                                    // that has subcomponents gets one UnsupportedField
                                                    // entry.
                                                    if (!componentLink.Ignored && componentDefinition.DataType != "VARIES")
                                                    {
                                                        string summarySubComponentsNotAllowed = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblHL7MessageValidationComponentShouldNotContainSubComponent");
                                                        string messageSubComponentsNotAllowed = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "msgHL7MessageValidationComponentShouldNotContainSubComponent");

                                                        // Create location for the message entry
                                                        locationError = new HL7MessageValidationErrorLocation(segment.Name, indexSegment, field.Position - 1, repetition, indexComponent);
                                                        // The element is the component, not its
                                                        // subcomponents, so one entry stands for all of
                                                        // them.
                                                        HL7MessageValidationErrorEventArgs errorEntry = new HL7MessageValidationErrorEventArgs(ValidationErrorType.UnsupportedField, summarySubComponentsNotAllowed, messageSubComponentsNotAllowed, message, typeof(Almevan.Shared.HL7.Message.Component), component, locationError);
                                                        AddErrorEvent(errorEvents, errorEntry);
                                                    }
                                                }
                                                else
                                                {
                                                    // Create location for the message entry
                                                    locationError = new HL7MessageValidationErrorLocation(segment.Name, indexSegment, field.Position - 1, repetition, indexComponent);
                                                    // A simple component is checked as one value, with
                                                    // the field link as parent only for the first
                                                    // component.
                                                    ValidateElementValue(component, component.Value, null, indexComponent == 0 ? fieldLink : null, componentLink, componentDefinition, message, specificationDefinition, locationError, variables, errorEvents);

                                                    // Validate component validation rules
                                                    if (!componentLink.Ignored && componentLink.ContainsValidationRule)
                                                    {
                                                        HL7MessageValidationErrorEventArgs errorEntry = new HL7MessageValidationErrorEventArgs(ValidationErrorType.ValidationRule, null, null, message,
                                                            typeof(Almevan.Shared.HL7.Message.Component), component, locationError);
                                                        // Rule results add entries only when the rule tree
                                                        // as a whole fails.
                                                        ValidateValidationRules(componentLink.ValidationRules, component.Value, specificationDefinition, errorEntry, errorEvents);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else if (!fieldLink.Ignored)
                                    {
                                        // A component whose data type has no definition is
                                        // reported only when the field link is not ignored. Its
                                        // value is then not checked further.
                                        string summaryFieldSpecificationNotFound = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblHL7MessageValidationComponentDefinitionNotFound");
                                        string messageFieldSpecificationNotFound = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "msgHL7MessageValidationComponentDefinitionNotFound");

                                        // Create location for the message entry
                                        locationError = new HL7MessageValidationErrorLocation(segment.Name, indexSegment, field.Position - 1, repetition, indexComponent);
                                        HL7MessageValidationErrorEventArgs errorEntry = new HL7MessageValidationErrorEventArgs(ValidationErrorType.UnsupportedField, summaryFieldSpecificationNotFound, messageFieldSpecificationNotFound, message, typeof(Almevan.Shared.HL7.Message.Component), component, locationError);
                                        AddErrorEvent(errorEvents, errorEntry);
                                    }

                                    // Create location for the message entry
                                    locationError = new HL7MessageValidationErrorLocation(segment.Name, indexSegment, field.Position - 1, repetition, indexComponent);
                                    // Total length is checked for every component reference
                                    // reached. ValidateTotalElementLength counts subcomponents and
                                    // separators, so a component with no subcomponents counts as
                                    // 0.
                                    ValidateTotalElementLength(component, componentLink, componentDefinition, message, locationError, variables, errorEvents);
                                }

                                // Validate component not expected
                                if (field.Components.Count > fieldDefinition.FieldReferences.Count)
                                {
                                    // Components beyond the field definition's references are each
                                    // reported as UnsupportedComponent.
                                    for (int indexComponent = fieldDefinition.FieldReferences.Count; indexComponent < field.Components.Count; indexComponent++)
                                    {
                                        Almevan.Shared.HL7.Message.Component component = field.Components[indexComponent];
                                        string summaryFieldComponentNotAllowed = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblHL7MessageValidationComponentNotExpectedInField"), component.Name, field.Name, fieldDefinition.DataTypeAndName);
                                        string messageFieldComponentNotAllowed = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "msgHL7MessageValidationComponentNotExpectedInField"), component.Name, field.Name, fieldDefinition.DataTypeAndName);

                                        // Create location for the message entry
                                        locationError = new HL7MessageValidationErrorLocation(segment.Name, indexSegment, field.Position - 1, repetition, indexComponent);
                                        // Each extra component gets its own location, with the
                                        // component index as its position.
                                        HL7MessageValidationErrorEventArgs errorEntry = new HL7MessageValidationErrorEventArgs(ValidationErrorType.UnsupportedComponent, summaryFieldComponentNotAllowed, messageFieldComponentNotAllowed, message, typeof(Almevan.Shared.HL7.Message.Component), component, locationError);
                                        AddErrorEvent(errorEvents, errorEntry);
                                    }
                                }
                            }
                            else if (field.HasChildren)
                            {
                                // Validate if is a composite field and should not contains a componentFields
                                if (!fieldLink.Ignored && fieldDefinition.DataType != "VARIES")
                                {
                                    // A non-composite field that has components is reported once,
                                    // unless its type is VARIES or its link is ignored.
                                    string summarySubComponentsNotAllowed = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblHL7MessageValidationFieldShouldNotContainComponent");
                                    string messageSubComponentsNotAllowed = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "msgHL7MessageValidationFieldShouldNotContainComponent");

                                    // Create location for the message entry
                                    locationError = new HL7MessageValidationErrorLocation(segment.Name, indexSegment, field.Position - 1, repetition);
                                    HL7MessageValidationErrorEventArgs errorEntry = new HL7MessageValidationErrorEventArgs(ValidationErrorType.UnsupportedField, summarySubComponentsNotAllowed, messageSubComponentsNotAllowed, message, typeof(Almevan.Shared.HL7.Message.Field), field, locationError);
                                    AddErrorEvent(errorEvents, errorEntry);
                                }
                            }
                            else if (!string.IsNullOrEmpty(field.Value) || fieldLink.Min.TryParseInt() > 0)
                            {
                                // Create location for the message entry
                                locationError = new HL7MessageValidationErrorLocation(segment.Name, indexSegment, field.Position - 1, repetition);
                                // Plain fields are checked only when they have a value or their
                                // Min parses above zero, so optional empty fields are skipped.
                                ValidateElementValue(field, field.Value, null, null, fieldLink, fieldDefinition, message, specificationDefinition, locationError, variables, errorEvents);

                                // Validate field validation rules
                                if (!fieldLink.Ignored && fieldLink.ContainsValidationRule)
                                {
                                    HL7MessageValidationErrorEventArgs errorEntry = new HL7MessageValidationErrorEventArgs(ValidationErrorType.ValidationRule, null, null, message,
                                        typeof(Almevan.Shared.HL7.Message.Field), field, locationError);
                                    // The rule tree runs on the field's raw value after the
                                    // built-in checks above.
                                    ValidateValidationRules(fieldLink.ValidationRules, field.Value, specificationDefinition, errorEntry, errorEvents);
                                }
                            }
                        }

                        // Create location for the message entry
                        locationError = new HL7MessageValidationErrorLocation(segment.Name, indexSegment, field.Position - 1, repetition);
                        // The total length of the whole field, counted from its parts and
                        // separators, is checked for every field that is not ignored and has a
                        // definition.
                        ValidateTotalElementLength(field, fieldLink, fieldDefinition, message, locationError, variables, errorEvents);
                    }
                }
                else if (!segmentLink.Ignored)
                {
                    // Field defintion for can't be found, but is classified as Unsupported when the last parameter is empty and it is one position beyond the last field (default third party behavior)
                    // Or when the 'Default Field Seperator Handling' is defined
                    if (!(HL7MessageValidatorOptionsUtil.IgnoreExtraFieldDelimiterEnabled(options) && field.IsEmptyOrContainsNullValue && segment.Fields.Last() == field))
                    {
                        string summaryFieldSpecificationNotFound = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblHL7MessageValidationFieldDefinitionNotFound"), segmentDefinition.Name, field.Name);
                        string messageFieldSpecificationNotFound = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "msgHL7MessageValidationFieldDefinitionNotFound"), segmentDefinition.Name, field.Name);

                        // Create location for the message entry
                        locationError = new HL7MessageValidationErrorLocation(segment.Name, indexSegment, field.Position - 1, repetition);
                        // An unknown field in a segment whose link is ignored is not reported at
                        // all.
                        HL7MessageValidationErrorEventArgs errorEntry = new HL7MessageValidationErrorEventArgs(ValidationErrorType.UnsupportedField, summaryFieldSpecificationNotFound, messageFieldSpecificationNotFound, message, typeof(Almevan.Shared.HL7.Message.Field),
                            field, locationError);
                        AddErrorEvent(errorEvents, errorEntry);
                    }
                }
            }

            // Validate Missing field
            locationError = new HL7MessageValidationErrorLocation(segment.Name, indexSegment, segment.Fields.Count, 0);
            // The field position is segment.Fields.Count, the first index after the last field
            // present. ValidateMissingField scans the references from there.
            ValidateMissingField(segmentDefinition, segmentLink, message, segment, locationError, errorEvents);
        }

        /// <summary>
        /// Reports the first required, non-ignored field reference at or after
        /// location.FieldPosition, and adds no more than one entry. At position 0 it runs only when
        /// the first reference and the segment link are both required. ValidateFields calls it only
        /// for segments with fields, so its position there is above zero.
        /// </summary>
        private static void ValidateMissingField(SegmentDefinition segmentDefinition, SegmentLink segmentLink, Message.Message message, Almevan.Shared.HL7.Message.Segment segment, HL7MessageValidationErrorLocation location, List<HL7MessageValidationErrorEventArgs> errorEvents)
        {
            if (location != null)
            {
                // Example: with 10 references and 7 fields present, the scan starts at reference
                // 7, the eighth field. If references 7 and 9 are required, only 7 is reported.
                if ((location.FieldPosition > 0) || (segmentDefinition.FieldReferences[location.FieldPosition].Usage == UsageType.R && segmentLink.Usage == UsageType.R))
                {
                    for (int i = location.FieldPosition; i < segmentDefinition.FieldReferences.Count; i++)
                    {
                        FieldLink fieldLink = segmentDefinition.FieldReferences[i];
                        if (!fieldLink.Ignored && fieldLink.Usage == UsageType.R)
                        {
                            string summaryFieldRequiredNotPresent = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblHL7MessageValidationFieldRequiredNotPresent");
                            string messageFieldRequiredNotPresent = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "msgHL7MessageValidationFieldRequiredNotPresent");

                            // Create location for the message entry
                            HL7MessageValidationErrorLocation locationError = new HL7MessageValidationErrorLocation(location) { FieldPosition = i };
                            // The location is a copy of the given one with only FieldPosition set
                            // to the reference index.
                            HL7MessageValidationErrorEventArgs errorEntry = new HL7MessageValidationErrorEventArgs(ValidationErrorType.MinField, summaryFieldRequiredNotPresent, messageFieldRequiredNotPresent, message, typeof(Almevan.Shared.HL7.Message.Segment), segment, locationError);
                            AddErrorEvent(errorEvents, errorEntry);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports the first required, non-ignored component reference at or after
        /// location.ComponentPosition, adding one entry at most. The position is the index of the
        /// first component absent from the field.
        /// </summary>
        private static void ValidateMissingComponent(FieldDefinition fieldDefinition, FieldLink fieldLink, Message.Message message, Almevan.Shared.HL7.Message.Segment segment, Almevan.Shared.HL7.Message.Field field, HL7MessageValidationErrorLocation location, List<HL7MessageValidationErrorEventArgs> errorEvents)
        {
            if (location != null)
            {
                // Position 0 means the field has no components at all. An entry is added then only
                // if both the first component reference and the field link have usage R.
                if ((location.ComponentPosition > 0) || (fieldDefinition.FieldReferences[location.ComponentPosition].Usage == UsageType.R && fieldLink.Usage == UsageType.R))
                {
                    for (int indexComponent = location.ComponentPosition; indexComponent < fieldDefinition.FieldReferences.Count; indexComponent++)
                    {
                        FieldLink componentLink = fieldDefinition.FieldReferences[indexComponent];
                        if (!componentLink.Ignored && componentLink.Usage == UsageType.R)
                        {
                            string summaryComponentRequiredNotPresent = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblHL7MessageValidationComponentRequiredNotPresent");
                            string messageComponentRequiredNotPresent = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "msgHL7MessageValidationComponentRequiredNotPresent");

                            // Create location for the message entry
                            HL7MessageValidationErrorLocation locationError = new HL7MessageValidationErrorLocation(location) { ComponentPosition = indexComponent };

                            // The element is the field that lacks the component, since the
                            // component itself does not exist.
                            HL7MessageValidationErrorEventArgs errorEntry = new HL7MessageValidationErrorEventArgs(ValidationErrorType.MinField, summaryComponentRequiredNotPresent, messageComponentRequiredNotPresent, message, typeof(Almevan.Shared.HL7.Message.Field), field, locationError);
                            AddErrorEvent(errorEvents, errorEntry);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Subcomponent version of the missing check. It reports the first required, non-ignored
        /// subcomponent reference at or after location.SubComponentPosition, adding one entry at
        /// most.
        /// </summary>
        private static void ValidateMissingSubComponent(FieldDefinition componentDefinition, FieldLink componentLink, Message.Message message, Almevan.Shared.HL7.Message.Segment segment, Almevan.Shared.HL7.Message.Field field, Almevan.Shared.HL7.Message.Component component, HL7MessageValidationErrorLocation location, List<HL7MessageValidationErrorEventArgs> errorEvents)
        {
            if (location != null)
            {
                // Position 0 means the component has no subcomponents. It is then reported only
                // when both the first reference and the component link are required.
                if ((location.SubComponentPosition > 0) || (componentDefinition.FieldReferences[location.SubComponentPosition].Usage == UsageType.R && componentLink.Usage == UsageType.R))
                {
                    for (int indexSubComponent = location.SubComponentPosition; indexSubComponent < componentDefinition.FieldReferences.Count; indexSubComponent++)
                    {
                        FieldLink subComponentLink = componentDefinition.FieldReferences[indexSubComponent];
                        if (!subComponentLink.Ignored && subComponentLink.Usage == UsageType.R)
                        {
                            string summarySubComponentRequiredNotPresent = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblHL7MessageValidationSubComponentRequiredNotPresent");
                            string messageSubComponentRequiredNotPresent = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "msgHL7MessageValidationSubComponentRequiredNotPresent");

                            // Create location for the message entry
                            HL7MessageValidationErrorLocation locationError = new HL7MessageValidationErrorLocation(location) { SubComponentPosition = indexSubComponent };

                            // The element is the component that lacks the subcomponent.
                            HL7MessageValidationErrorEventArgs errorEntry = new HL7MessageValidationErrorEventArgs(ValidationErrorType.MinField, summarySubComponentRequiredNotPresent, messageSubComponentRequiredNotPresent, message, typeof(Almevan.Shared.HL7.Message.Component), component, locationError);
                            AddErrorEvent(errorEvents, errorEntry);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks the format of a non-empty value against the definition's basic type. Types other
        /// than date, datetime, time and the two numeric kinds are not checked, and a null
        /// definition skips the check.
        /// </summary>
        private static void ValidateElementType(object element, string value, FieldLink fieldLink, FieldDefinition fieldDefinition, Message.Message message, HL7MessageValidationErrorLocation location, List<HL7MessageValidationErrorEventArgs> errorEvents)
        {
            string summary = string.Empty;
            string error = string.Empty;

            if (!string.IsNullOrEmpty(value) && fieldDefinition != null)
            {
                double result;
                switch (fieldDefinition.BasicType)
                {
                    case BasicDataType.Date:
                        if (!HL7DateTimeUtil.IsValidDate(value))
                        {
                            summary = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblHL7MessageValidationFieldInvalidDateFormat");
                            error = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "msgHL7MessageValidationFieldInvalidDateFormat"), value);
                        }
                        break;
                    case BasicDataType.DateTime:
                        if (!HL7DateTimeUtil.IsValidDateTime(value))
                        {
                            summary = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblHL7MessageValidationFieldInvalidDateTimeFormat");
                            error = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "msgHL7MessageValidationFieldInvalidDateTimeFormat"), value);
                        }
                        break;
                    case BasicDataType.Time:
                        if (!HL7DateTimeUtil.IsValidTime(value))
                        {
                            summary = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblHL7MessageValidationFieldInvalidTimeFormat");
                            error = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "msgHL7MessageValidationFieldInvalidTimeFormat"), value);
                        }
                        break;
                    case BasicDataType.Numeric:
                        // Parsed with the invariant culture and NumberStyles.Any, so "1,000.5" and
                        // "-3" both pass while "12a" fails.
                        if (!double.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out result))
                        {
                            summary = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblHL7MessageValidationFieldInvalidNumericFormat");
                            error = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "msgHL7MessageValidationFieldInvalidNumericFormat"), value);
                        }
                        break;
                    case BasicDataType.NumericNonNegative:
                        {
                            double result2;
                            // A value that parses but is below zero, such as "-0.5", fails this
                            // type.
                            if (!double.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out result2) || result2 < 0)
                            {
                                summary = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblHL7MessageValidationFieldInvalidNumericNonNegativeFormat");
                                error = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "msgHL7MessageValidationFieldInvalidNumericNonNegativeFormat"), value);
                            }
                        }
                        break;
                }
            }

            // At most one DataType entry per call. An empty error means the value passed or its
            // type is not checked.
            if (!string.IsNullOrEmpty(error))
            {
                HL7MessageValidationErrorEventArgs errorEntry = new HL7MessageValidationErrorEventArgs(ValidationErrorType.DataType, summary, error, message, (element != null ? element.GetType() : null), element, location);
                AddErrorEvent(errorEvents, errorEntry);
            }
        }

        /// <summary>
        /// Computes the serialized length of a Field or a Component from its parts. It adds one per
        /// separator between components or subcomponents, plus each value's length. Empty,
        /// null-valued or variable values are skipped. Other element types, or a link Length of 0,
        /// give length 0 and no entry.
        /// </summary>
        private static void ValidateTotalElementLength(object element, FieldLink fieldLink, FieldDefinition fieldDefinition, Message.Message message, HL7MessageValidationErrorLocation location, List<string> variableList, List<HL7MessageValidationErrorEventArgs> errorEvents)
        {
            try
            {
                int length = 0;
                // A field whose value was never split into components counts as 0 here. Its plain
                // value is checked by ValidateElementValue instead.
                if (element != null && fieldLink.Length > 0)
                {
                    if (element is Almevan.Shared.HL7.Message.Field)
                    {
                        Almevan.Shared.HL7.Message.Field field = element as Almevan.Shared.HL7.Message.Field;

                        if (field.Components != null)
                        {
                            for (int indexComponent = 0; indexComponent < field.Components.Count; indexComponent++)
                            {
                                // Add delimiter "^"
                                Almevan.Shared.HL7.Message.Component component = field.Components[indexComponent];
                                // Adds one for the separator before every component after the
                                // first.
                                if (indexComponent > 0)
                                    length++;

                                if (component.SubComponents != null)
                                {
                                    for (int indexSubComponent = 0; indexSubComponent < component.SubComponents.Count; indexSubComponent++)
                                    {
                                        // Add delimiter "&"
                                        Almevan.Shared.HL7.Message.SubComponent subComponent = component.SubComponents[indexSubComponent];
                                        if (indexSubComponent > 0)
                                            length++;

                                        // Listed variables are not counted, so their placeholders
                                        // do not count toward the limit.
                                        if (!subComponent.IsEmptyOrContainsNullValue && !IsVariable(subComponent.Value, variableList))
                                            length += subComponent.Value != null ? subComponent.Value.Length : 0;
                                    }
                                }
                                else
                                {
                                    if (!component.IsEmptyOrContainsNullValue && !IsVariable(component.Value, variableList))
                                        length += component.Value != null ? component.Value.Length : 0;
                                }
                            }
                        }
                    }
                    else if (element is Almevan.Shared.HL7.Message.Component)
                    {
                        Almevan.Shared.HL7.Message.Component component = element as Almevan.Shared.HL7.Message.Component;

                        if (component.SubComponents != null)
                        {
                            for (int indexSubComponent = 0; indexSubComponent < component.SubComponents.Count; indexSubComponent++)
                            {
                                // Add delimiter "&"
                                Almevan.Shared.HL7.Message.SubComponent subComponent = component.SubComponents[indexSubComponent];
                                if (indexSubComponent > 0)
                                    length++;

                                if (!subComponent.IsEmptyOrContainsNullValue && !IsVariable(subComponent.Value, variableList))
                                    length += subComponent.Value != null ? subComponent.Value.Length : 0;
                            }
                        }
                    }
                }

                // Example: components "AB" and "C" give 2 + 1 + 1 = 4, which exceeds a Length of 3
                // and adds one entry showing 4 against 3.
                if (length > fieldLink.Length)
                {
                    // Validate length
                    string summaryFieldExceedTotalLengthLimit = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager,
                                                                              "lblHL7MessageValidationFieldExceedTotalLengthLimit"), fieldLink.Length);
                    string messageFieldExceedTotalLengthLimit = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager,
                                                                              "msgHL7MessageValidationFieldExceedTotalLengthLimit"), length, fieldLink.Length);


                    HL7MessageValidationErrorEventArgs errorEntry = new HL7MessageValidationErrorEventArgs(ValidationErrorType.Length, summaryFieldExceedTotalLengthLimit, messageFieldExceedTotalLengthLimit, message, (element != null ? element.GetType() : null), element, location);
                    AddErrorEvent(errorEvents, errorEntry);
                }
            }
            catch (OutOfMemoryException e)
            {
                ErrorUtil.LogError(e);
                throw new HL7MessageReaderException(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblHL7MessageReaderOutOfMemoryError"), e, message);
            }
        }

        /// <summary>
        /// Checks one value of a field, component or subcomponent. Ignored links, listed variables
        /// and values wrapped as ${...} are skipped. Empty values raise a required-but-empty entry
        /// only when usage is R. Other values get type, table and length checks. grantParentLink
        /// and parentLink feed the table fallback.
        /// </summary>
        private static void ValidateElementValue(object element, string value, FieldLink grantParentLink, FieldLink parentLink, FieldLink fieldLink, FieldDefinition fieldDefinition, Message.Message message, SpecificationDefinition specificationDefinition, HL7MessageValidationErrorLocation location, List<string> variableList, List<HL7MessageValidationErrorEventArgs> errorEvents)
        {
            try
            {
                if (fieldLink.Ignored)
                    return;

                if (value != null)
                {
                    // Variable found
                    if (IsVariable(value, variableList))
                        return;

                    // Escape Js variables
                    if (value.StartsWith("${") && value.EndsWith("}"))
                        return;
                }

                // A literal pair of double quotes counts as empty for the required check. With
                // usage R it gives a MinField entry.
                if (string.IsNullOrEmpty(value) || value == "\"\"")
                {
                    if (fieldLink.Usage == UsageType.R)
                    {
                        string summaryValueRequired = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblHL7MessageValidationFieldRequiredButEmpty");
                        string messageValueRequired = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "msgHL7MessageValidationFieldRequiredButEmpty");
                        HL7MessageValidationErrorEventArgs errorEntry = new HL7MessageValidationErrorEventArgs(ValidationErrorType.MinField, summaryValueRequired, messageValueRequired, message, (element != null ? element.GetType() : null), element, location);
                        AddErrorEvent(errorEvents, errorEntry);
                    }
                }
                else
                {
                    // Type, table and length checks each add their own entry, so one value can
                    // produce up to three.
                    ValidateElementType(element, value, fieldLink, fieldDefinition, message, location, errorEvents);

                    // Validate table entry value
                    ValidateTableEntry(element, value, grantParentLink, parentLink, fieldLink, message, specificationDefinition, location, errorEvents);

                    // Validate maximum length of element
                    // Escape Quotes
                    if (!StringUtil.IsNullOrEmptyOrQuote(value) && fieldLink.Length > 0 && value.Length > fieldLink.Length)
                    {
                        // Validate length
                        string summaryFieldExceedLengthLimit = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblHL7MessageValidationFieldExceedLengthLimit"), fieldLink.Length);
                        // This compares the raw value's own length. Example: "ABCDEF" against a
                        // Length of 5 reports 6 against 5.
                        string messageFieldExceedLengthLimit = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "msgHL7MessageValidationFieldExceedLengthLimit"), value, value.Length, fieldLink.Length);

                        HL7MessageValidationErrorEventArgs errorEntry = new HL7MessageValidationErrorEventArgs(ValidationErrorType.Length, summaryFieldExceedLengthLimit, messageFieldExceedLengthLimit, message,
                            (element != null ? element.GetType() : null), element, location);
                        AddErrorEvent(errorEvents, errorEntry);
                    }
                }
            }
            catch (OutOfMemoryException e)
            {
                ErrorUtil.LogError(e);
                throw new HL7MessageReaderException(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblHL7MessageReaderOutOfMemoryError"), e, message);
            }
        }

        /// <summary>
        /// Tries the element's own table first, then the parent's, then the grandparent's, stopping
        /// at the first table that accepts the value. Table ids already tried are skipped. The
        /// grandparent is used only when a parent link is given. If no table accepts the value and
        /// at least one was tried, one RestrictedValue entry lists all the tables tried.
        /// </summary>
        private static void ValidateTableEntry(object element, string value, FieldLink grandParentLink, FieldLink parentLink, FieldLink fieldLink, Message.Message message, SpecificationDefinition specificationDefinition, HL7MessageValidationErrorLocation location, List<HL7MessageValidationErrorEventArgs> errorEvents)
        {
            bool tableFound = false;

            List<string> tableIds = new List<string>();

            // Validate the Table of the link
            if (!string.IsNullOrEmpty(fieldLink.Table))
            {
                tableIds.Add(fieldLink.Table);
                // TableEntryExists returns true for tables it cannot check, such as external,
                // missing or empty ones. Such a table ends the search as a match.
                tableFound = TableEntryExists(value, fieldLink, message, specificationDefinition);
            }

            // Validate the Table of the parent link
            if (!tableFound)
            {
                if (parentLink != null && !string.IsNullOrEmpty(parentLink.Table) && !(tableIds.Contains(parentLink.Table)))
                {
                    tableIds.Add(parentLink.Table);
                    tableFound = TableEntryExists(value, parentLink, message, specificationDefinition);
                }
            }

            // Validate the Table of the grantParent link
            if (!tableFound)
            {
                // The grandparent is considered only together with a parent, matching how callers
                // pass links for first components and subcomponents.
                if (grandParentLink != null && parentLink != null && !string.IsNullOrEmpty(grandParentLink.Table) && !(tableIds.Contains(grandParentLink.Table)))
                {
                    tableIds.Add(grandParentLink.Table);
                    tableFound = TableEntryExists(value, grandParentLink, message, specificationDefinition);
                }
            }

            // Create error of RestrictedValue if table entry is not found
            if (!tableFound)
            {
                // When no link has a table, there is nothing to restrict the value to.
                if (tableIds.Count > 0)
                {
                    // Display table name with validated value
                    string validatedTables = string.Join(", ",
                        tableIds.Select(x => string.Format("'{0}'", (specificationDefinition.GetTableMetadataById(x)).LongName))
                            .ToArray());

                    // The table list shows each tried table's long name in single quotes, joined
                    // with a comma and a space.
                    string summary = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblHL7MessageValidationFieldInvalidTableEntryValue"), validatedTables);
                    string error = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "msgHL7MessageValidationFieldInvalidTableEntryValue"), value, validatedTables);
                    HL7MessageValidationErrorEventArgs errorEntry = new HL7MessageValidationErrorEventArgs(ValidationErrorType.RestrictedValue, summary, error, message,
                        (element != null ? element.GetType() : null), element, location);
                    AddErrorEvent(errorEvents, errorEntry);
                }
            }
        }

        /// <summary>
        /// Groups the flat rule list into a tree of and/or groupings. If the root has no entries,
        /// every value passes and nothing is added.
        /// </summary>
        private static bool ValidateValidationRules(List<HL7FieldValidationRule> validationRules, string value, SpecificationDefinition specificationDefinition, HL7MessageValidationErrorEventArgs errorEntry, List<HL7MessageValidationErrorEventArgs> errorEvents)
        {
            HL7FieldValidationRuleGrouping rootHL7FieldValidationRuleGrouping = HL7FieldValidationRuleGrouping.GetHL7FieldValidationRuleGrouping(validationRules);
            return (rootHL7FieldValidationRuleGrouping.ContainsEntry) ? ValidateValidationRules(value, rootHL7FieldValidationRuleGrouping, specificationDefinition, errorEntry, errorEvents) : true;
        }

        /// <summary>
        /// Evaluates one grouping from left to right. Failed rules are gathered in a local list and
        /// copied into errorEvents only if the whole grouping fails. An Or group where any rule
        /// passes therefore reports nothing, and a failing And group reports every rule that
        /// failed.
        /// </summary>
        private static bool ValidateValidationRules(string value, HL7FieldValidationRuleGrouping hl7FieldValidationRuleGrouping, SpecificationDefinition specificationDefinition, HL7MessageValidationErrorEventArgs errorEntry, List<HL7MessageValidationErrorEventArgs> errorEvents)
        {
            bool valid = false;

            List<HL7MessageValidationErrorEventArgs> validationRuleErrorEntries = new List<HL7MessageValidationErrorEventArgs>();

            if (hl7FieldValidationRuleGrouping != null)
            {
                // None is treated as And. The assignment writes this back onto the grouping object
                // itself.
                hl7FieldValidationRuleGrouping.OperatorType = (hl7FieldValidationRuleGrouping.OperatorType == OperatorType.None) ? OperatorType.And : hl7FieldValidationRuleGrouping.OperatorType;

                for (int index = 0; index < hl7FieldValidationRuleGrouping.Entries.Count; index++)
                {
                    HL7FieldValidationRuleGroupingEntry groupingEntry = hl7FieldValidationRuleGrouping.Entries[index];

                    if (groupingEntry.Entry != null)
                    {
                        bool result = ValidateValidationRule(value, groupingEntry.Entry, specificationDefinition, errorEvents);
                        if (!result)
                        {
                            HL7MessageValidationErrorEventArgs validationErrorEntry = new HL7MessageValidationErrorEventArgs(errorEntry);
                            // Summary and error both show the rule's display text.
                            validationErrorEntry.Summary = validationErrorEntry.Error = groupingEntry.Entry.GetDisplayValue();
                            AddErrorEvent(validationRuleErrorEntries, validationErrorEntry);
                        }

                        // And example with results true, false, true: valid becomes true, then
                        // false, then false. Or example: it becomes true at the first passing rule
                        // and stays true. The index == 0 test seeds And from the first result.
                        valid = (hl7FieldValidationRuleGrouping.OperatorType == OperatorType.Or) ? (valid || result) : ((index == 0 || valid) && result);
                    }
                    else if (groupingEntry.Grouping != null)
                    {
                        // Failures from a nested grouping go into this level's local list. They
                        // are kept only if this level also fails.
                        bool result = ValidateValidationRules(value, groupingEntry.Grouping, specificationDefinition, errorEntry, validationRuleErrorEntries);
                        valid = (hl7FieldValidationRuleGrouping.OperatorType == OperatorType.Or) ? (valid || result) : ((index == 0 || valid) && result);
                    }
                }
            }

            // Add validation rule errors when the filter does not validate
            if (!valid)
                validationRuleErrorEntries.ForEach(entry => AddErrorEvent(errorEvents, entry));

            // The result lets a nested call feed its parent's and/or combination.
            return valid;
        }

        /// <summary>
        /// Evaluates one rule. Is keeps the test, and any other IsType negates it. Any case that
        /// does not return true ends as false, including operations not listed. The ordering
        /// comparisons first try both sides as invariant-culture numbers; if either side fails to
        /// parse, they compare as strings using String.CompareTo with the current culture.
        /// </summary>
        private static bool ValidateValidationRule(string value, HL7FieldValidationRule validationRule, SpecificationDefinition specificationDefinition, List<HL7MessageValidationErrorEventArgs> errorEvents)
        {
            string criteria = validationRule.Criteria;

            switch (validationRule.OperationType)
            {
                case FilterOperationType.Equals:
                    // Equals compares exactly and is case-sensitive; a null value equals only a
                    // null criteria.
                    if (validationRule.IsType == FilterIsType.Is)
                    {
                        if (value == criteria)
                            return true;
                    }
                    else
                    {
                        if (value != criteria)
                            return true;
                    }
                    break;
                case FilterOperationType.GreaterThan:
                    {
                        double valueResult;
                        double criteriaResult;
                        // Numbers first, because as strings "10" sorts before "9" while as numbers
                        // 10 is greater. The allowed styles accept signs, decimals, thousands
                        // separators and exponents such as "1e3".
                        if (double.TryParse(value, System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite | System.Globalization.NumberStyles.AllowLeadingSign |
                        System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands | System.Globalization.NumberStyles.AllowExponent, System.Globalization.CultureInfo.InvariantCulture, out valueResult) &&
                            double.TryParse(criteria, System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite | System.Globalization.NumberStyles.AllowLeadingSign |
                        System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands | System.Globalization.NumberStyles.AllowExponent, System.Globalization.CultureInfo.InvariantCulture, out criteriaResult))
                        {
                            if (validationRule.IsType == FilterIsType.Is)
                            {
                                if (valueResult > criteriaResult)
                                    return true;
                            }
                            else
                            {
                                if (!(valueResult > criteriaResult))
                                    return true;
                            }
                        }
                        else
                        {
                            // Value and criteria can be a string
                            if (validationRule.IsType == FilterIsType.Is)
                            {
                                // The string fallback covers values such as codes or dates that do
                                // not parse as numbers.
                                if (value.CompareTo(criteria) > 0)
                                    return true;
                            }
                            else
                            {
                                if (value.CompareTo(criteria) <= 0)
                                    return true;
                            }
                        }
                    }
                    break;
                case FilterOperationType.GreaterThanOrEquals:
                    {
                        double valueResult;
                        double criteriaResult;
                        if (double.TryParse(value, System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite | System.Globalization.NumberStyles.AllowLeadingSign |
                        System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands | System.Globalization.NumberStyles.AllowExponent, System.Globalization.CultureInfo.InvariantCulture, out valueResult) &&
                            double.TryParse(criteria, System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite | System.Globalization.NumberStyles.AllowLeadingSign |
                        System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands | System.Globalization.NumberStyles.AllowExponent, System.Globalization.CultureInfo.InvariantCulture, out criteriaResult))
                        {
                            if (validationRule.IsType == FilterIsType.Is)
                            {
                                if (valueResult >= criteriaResult)
                                    return true;
                            }
                            else
                            {
                                if (!(valueResult >= criteriaResult))
                                    return true;
                            }
                        }
                        else
                        {
                            // Value and criteria can be a string
                            if (validationRule.IsType == FilterIsType.Is)
                            {
                                if (value.CompareTo(criteria) >= 0)
                                    return true;
                            }
                            else
                            {
                                if (value.CompareTo(criteria) < 0)
                                    return true;
                            }
                        }
                    }
                    break;
                case FilterOperationType.LessThan:
                    {
                        double valueResult;
                        double criteriaResult;
                        if (double.TryParse(value, System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite | System.Globalization.NumberStyles.AllowLeadingSign |
                        System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands | System.Globalization.NumberStyles.AllowExponent, System.Globalization.CultureInfo.InvariantCulture, out valueResult) &&
                            double.TryParse(criteria, System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite | System.Globalization.NumberStyles.AllowLeadingSign |
                        System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands | System.Globalization.NumberStyles.AllowExponent, System.Globalization.CultureInfo.InvariantCulture, out criteriaResult))
                        {
                            if (validationRule.IsType == FilterIsType.Is)
                            {
                                if (valueResult < criteriaResult)
                                    return true;
                            }
                            else
                            {
                                if (!(valueResult < criteriaResult))
                                    return true;
                            }
                        }
                        else
                        {
                            // Value and criteria can be a string
                            if (validationRule.IsType == FilterIsType.Is)
                            {
                                if (value.CompareTo(criteria) < 0)
                                    return true;
                            }
                            else
                            {
                                if (value.CompareTo(criteria) >= 0)
                                    return true;
                            }
                        }
                    }
                    break;
                case FilterOperationType.LessThanOrEquals:
                    {
                        double valueResult;
                        double criteriaResult;
                        if (double.TryParse(value, System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite | System.Globalization.NumberStyles.AllowLeadingSign |
                        System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands | System.Globalization.NumberStyles.AllowExponent, System.Globalization.CultureInfo.InvariantCulture, out valueResult) &&
                            double.TryParse(criteria, System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite | System.Globalization.NumberStyles.AllowLeadingSign |
                        System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands | System.Globalization.NumberStyles.AllowExponent, System.Globalization.CultureInfo.InvariantCulture, out criteriaResult))
                        {
                            if (validationRule.IsType == FilterIsType.Is)
                            {
                                if (valueResult <= criteriaResult)
                                    return true;
                            }
                            else
                            {
                                if (!(valueResult <= criteriaResult))
                                    return true;
                            }
                        }
                        else
                        {
                            // Value and criteria can be a string
                            if (validationRule.IsType == FilterIsType.Is)
                            {
                                if (value.CompareTo(criteria) <= 0)
                                    return true;
                            }
                            else
                            {
                                if (value.CompareTo(criteria) > 0)
                                    return true;
                            }
                        }
                    }
                    break;
                case FilterOperationType.Like:
                    if (validationRule.IsType == FilterIsType.Is)
                    {
                        // Like is a plain substring test, not a wildcard pattern. "ABC123" is like
                        // "C12".
                        if (value.Contains(criteria))
                            return true;
                    }
                    else
                    {
                        if (!value.Contains(criteria))
                            return true;
                    }
                    break;
                case FilterOperationType.Exists:
                    // Exists with Is always passes. With any other IsType it always fails,
                    // whatever the value.
                    if (validationRule.IsType == FilterIsType.Is)
                    {
                        return true;
                    }
                    break;
                case FilterOperationType.Empty:
                    if (validationRule.IsType == FilterIsType.Is)
                    {
                        // Null and empty count the same for this test.
                        if (string.IsNullOrEmpty(value))
                            return true;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(value))
                            return true;
                    }
                    break;
                case FilterOperationType.Regex:
                    // Nulls become empty strings so Regex.Match gets non-null input. The pattern
                    // is not anchored, so "A1" matches "[0-9]".
                    value = value ?? String.Empty;
                    criteria = criteria ?? String.Empty;

                    if (validationRule.IsType == FilterIsType.Is)
                    {
                        if (Regex.Match(value, criteria).Success)
                            return true;
                    }
                    else
                    {
                        if (!Regex.Match(value, criteria).Success)
                            return true;
                    }
                    break;
                case FilterOperationType.In:
                    // The criteria is split on commas without trimming, so "A, B" gives "A" and "
                    // B", and the value "B" is not in the list.
                    string[] valueList = criteria.Split(',');

                    if (validationRule.IsType == FilterIsType.Is)
                    {
                        if (valueList.Contains(value))
                            return true;
                    }
                    else
                    {
                        if (!valueList.Contains(value))
                            return true;
                    }
                    break;
                case FilterOperationType.InTable:
                    // Get the table for validation
                    TableMetadata tableMetadata = (specificationDefinition != null && !string.IsNullOrEmpty(criteria)) ? specificationDefinition.GetTableMetadataById(criteria) : null;
                    // An unknown or empty table id makes the rule fail in both the Is and the
                    // negated form.
                    Almevan.Shared.Table.Table table = (tableMetadata != null) ? tableMetadata.Table : null;

                    // Validate table entry value
                    if (table != null)
                    {
                        if (validationRule.IsType == FilterIsType.Is)
                        {
                            if (table.EntryExists(value, true))
                                return true;
                        }
                        else
                        {
                            if (!table.EntryExists(value, true))
                                return true;
                        }
                    }
                    break;
            }

            return false;
        }

        /// <summary>
        /// An exact, case-sensitive match against the caller's variable list. A null value or a
        /// null list means the value is not a variable.
        /// </summary>
        private static bool IsVariable(string value, List<string> variableList)
        {
            if (value == null || variableList == null)
                return false;

            return variableList.Contains(value);
        }

        /// <summary>
        /// The single sink for all entries. It adds the entry to the list when one is given, and
        /// otherwise raises it at once through the static event with a null sender.
        /// </summary>
        private static void AddErrorEvent(List<HL7MessageValidationErrorEventArgs> errorEvents, HL7MessageValidationErrorEventArgs errorEvent)
        {
            if (errorEvents != null)
            {
                errorEvents.Add(errorEvent);
            }
            else
            {
                OnValidationErrorOccurred(null, errorEvent);
            }
        }

        /// <summary>
        /// Looks up the definition by message name. If that fails, names starting with ACK fall
        /// back to the ACK definition. Otherwise a non-empty MessageStructure is tried; if it
        /// matches, an UnsupportedMessage entry about the custom trigger event is added and that
        /// definition is still returned for validation. Returns null when nothing matches.
        /// </summary>
        private static MessageDefinition GetMessageDefinition(Message.Message message, SpecificationDefinition specificationDefinition, List<HL7MessageValidationErrorEventArgs> errorEvents)
        {
            MessageDefinition messageDefinition = specificationDefinition.GetMessage(message.Name);

            if (messageDefinition == null)
            {
                // Validate acknowledge messages
                if (!string.IsNullOrEmpty(message.Name) && message.Name.StartsWith("ACK"))
                {
                    messageDefinition = specificationDefinition.GetMessage("ACK");
                }
                // special message types which are specified by the MSH.9.3
                else if (!string.IsNullOrEmpty(message.MessageStructure))
                {
                    // Matching by structure lets a trigger event missing from the specification be
                    // checked against the layout that its structure names.
                    messageDefinition = specificationDefinition.GetMessage(message.MessageStructure);

                    if (messageDefinition != null)
                    {
                        // Validate custom trigger event
                        string summaryFieldSpecificationNotFound = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblHL7MessageValidationCustomTriggerEventNotFound"), message.Name, message.MessageStructure);
                        string messageFieldSpecificationNotFound = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "msgHL7MessageValidationCustomTriggerEventNotFound"), message.Name, message.MessageStructure);
                        HL7MessageValidationErrorEventArgs errorEntry = new HL7MessageValidationErrorEventArgs(ValidationErrorType.UnsupportedMessage, summaryFieldSpecificationNotFound, messageFieldSpecificationNotFound, message, typeof(Almevan.Shared.HL7.Message.Message), message, null);
                        AddErrorEvent(errorEvents, errorEntry);
                    }
                }
            }

            return messageDefinition;
        }

        /// <summary>
        /// Picks the first table id found on the element link, the parent link or the grandparent
        /// link, using the grandparent only when a parent is given. It pads the id to four
        /// characters, so "76" becomes "0076". Returns empty when no link has a table.
        /// </summary>
        private static string GetTableForValidation(FieldLink fieldLink, FieldLink parentLink, FieldLink grandParentLink)
        {
            string idTable = string.Empty;

            // Validate the Table of the link
            if (!string.IsNullOrEmpty(fieldLink.Table))
            {
                idTable = fieldLink.Table;
            }
            // Validate the Table of the parent link
            else if (parentLink != null && !string.IsNullOrEmpty(parentLink.Table))
            {
                idTable = parentLink.Table;
            }
            // Validate the Table of the grantParent link
            else if (parentLink != null && grandParentLink != null && !string.IsNullOrEmpty(grandParentLink.Table))
            {
                idTable = grandParentLink.Table;
            }

            if (!string.IsNullOrEmpty(idTable))
            {
                return idTable.PadLeft(4, '0');
            }

            return string.Empty;
        }

        /// <summary>
        /// Pads the link's table id to four characters, so "1" becomes "0001", before the lookup.
        /// Only tables that exist, are not external, have entries and are not a single empty entry
        /// are checked; all others accept any value. A value matches on an exact entry value, or on
        /// the value with escape characters removed.
        /// </summary>
        private static bool TableEntryExists(string value, FieldLink link, Message.Message message, SpecificationDefinition specificationDefinition)
        {
            bool result = false;

            // Create table Id
            string idTable = link.Table.PadLeft(4, '0');
            // Get table id from the specification definition
            TableMetadata tableMetadata = specificationDefinition.GetTableMetadataById(idTable);
            Almevan.Shared.Table.Table table = (tableMetadata != null) ? tableMetadata.Table : null;

            // Validate only with object tables, ignore external, undefined and empty tables
            if (table != null && table.Type != TableType.External && table.ContainsEntry && !(table.Entries.Count == 1 && string.IsNullOrEmpty(table.Entries[0].Value)))
            {
                // Validate table entry value
                if (table.Entries.Any(x => x.Value == value))
                {
                    // An exact, case-sensitive match against an entry value.
                    result = true;
                }
                else
                {
                    // Validate escaped table entry value
                    string escapedValue = StringUtil.RemoveEscapeCharacter(value, message.EscapeDelimiter[0], message.NonEscapeCharacters);
                    // The escape delimiter and non-escape characters come from the message, so the
                    // same raw text can match differently in messages with other delimiters.
                    if (table.Entries.Any(x => x.Value == escapedValue))
                    {
                        result = true;
                    }
                }

                // Validate HL7-based coding system
                // In the case of Table 0396 when HL7 based coding system is an HL7 table or is not defined in an external coding system
                if (!result && (table.Id == "0396"))
                {
                    // Table 0396 gets one more chance through its coding-system patterns before
                    // the value is rejected.
                    result = Validate0396CodingSystemEntry(specificationDefinition, table, value);
                }
            }
            else
            {
                // Ignore external table
                result = true;
            }

            return result;
        }

        /// <summary>
        /// A value starting with HL7 passes when the rest, after every "HL7" is removed, is a known
        /// table id; "HL70001" looks up "0001". Otherwise, entries ending in nnnn act as prefixes.
        /// An entry "99nnnn" gives the prefix "99", and the value passes if it contains "99"
        /// followed by digits anywhere.
        /// </summary>
        private static bool Validate0396CodingSystemEntry(SpecificationDefinition specificationDefinition, Almevan.Shared.Table.Table table, string value)
        {
            if (value.StartsWith("HL7"))
            {
                string id = value.Replace("HL7", string.Empty);
                TableMetadata tableMetadata = specificationDefinition.GetTableMetadataById(id);
                return (tableMetadata != null);
            }
            else
            {
                var startWithEntries = table.Entries.Where(x => x.Value.EndsWith("nnnn")).Select(x => x.Value.Replace("nnnn", string.Empty));
                return (startWithEntries.Any(x => Regex.IsMatch(value, string.Format(@"{0}[0-9]+", x))));
            }
        }

        private static void ValidateJsScriptsForMessage(List<JsScript> scripts, List<HL7MessageValidationErrorEventArgs> errorEvents, SpecificationDefinition specificationDefinition, Message.Message message)
        {
            // Each error a script reports becomes a message-level ValidationRule entry with no
            // location.
            Action<string> callback = (errorMessage) => AddErrorEvent(errorEvents, CreateValidationRuleErrorForMessage(errorMessage, message));
            var context = new Entity.JavascriptEngine.HL7MessageJavascriptEngineContext(specificationDefinition, message);
            // The context gives the scripts the specification and the whole message.
            ValidateJsScripts(scripts, context, callback);
        }

        private static void ValidateJsScriptsForSegment(List<JsScript> scripts, List<HL7MessageValidationErrorEventArgs> errorEvents, SpecificationDefinition specificationDefinition, Message.Message message, Almevan.Shared.HL7.Message.Segment segment, int segmentIndex)
        {
            // Segment scripts also get the segment in their context. Their entries are placed on
            // that segment.
            Action<string> callback = (errorMessage) => AddErrorEvent(errorEvents, CreateValidationRuleErrorForSegment(errorMessage, message, segment, segmentIndex));
            var context = new Entity.JavascriptEngine.HL7MessageJavascriptEngineContext(specificationDefinition, message, segment);
            ValidateJsScripts(scripts, context, callback);
        }

        private static void ValidateJsScriptsForDataType(List<JsScript> scripts, List<HL7MessageValidationErrorEventArgs> errorEvents, SpecificationDefinition specificationDefinition, Message.Message message, Almevan.Shared.HL7.Message.Segment segment, int segmentIndex, Almevan.Shared.HL7.Message.Field field, int fieldRepetition)
        {
            // Field-level data-type scripts get the field, wrapped as a FieldDataTypeInstance, in
            // their context.
            Action<string> callback = (errorMessage) => AddErrorEvent(errorEvents, CreateValidationRuleErrorForDataType(errorMessage, message, segment, segmentIndex, field, fieldRepetition));
            var context = new Entity.JavascriptEngine.HL7MessageJavascriptEngineContext(specificationDefinition, message, segment, field, new FieldDataTypeInstance(field));
            ValidateJsScripts(scripts, context, callback);
        }

        private static void ValidateJsScriptsForDataType(List<JsScript> scripts, List<HL7MessageValidationErrorEventArgs> errorEvents, SpecificationDefinition specificationDefinition, Message.Message message, Almevan.Shared.HL7.Message.Segment segment, int segmentIndex, Almevan.Shared.HL7.Message.Field field, int fieldRepetition, Almevan.Shared.HL7.Message.Component component, int componentIndex)
        {
            // Component-level scripts get the field and the component, wrapped as a
            // ComponentDataTypeInstance.
            Action<string> callback = (errorMessage) => AddErrorEvent(errorEvents, CreateValidationRuleErrorForDataType(errorMessage, message, segment, segmentIndex, field, fieldRepetition, component, componentIndex));
            var context = new Entity.JavascriptEngine.HL7MessageJavascriptEngineContext(specificationDefinition, message, segment, field, component, new ComponentDataTypeInstance(component));
            ValidateJsScripts(scripts, context, callback);
        }

        private static void ValidateJsScriptsForDataType(List<JsScript> scripts, List<HL7MessageValidationErrorEventArgs> errorEvents, SpecificationDefinition specificationDefinition, Message.Message message, Almevan.Shared.HL7.Message.Segment segment, int segmentIndex, Almevan.Shared.HL7.Message.Field field, int fieldRepetition, Almevan.Shared.HL7.Message.Component component, int componentIndex, Almevan.Shared.HL7.Message.SubComponent subComponent, int subComponentIndex)
        {
            // Subcomponent-level scripts get the whole chain down to the subcomponent, wrapped as
            // a SubComponentDataTypeInstance.
            Action<string> callback = (errorMessage) => AddErrorEvent(errorEvents, CreateValidationRuleErrorForDataType(errorMessage, message, segment, segmentIndex, field, fieldRepetition, component, componentIndex, subComponent, subComponentIndex));
            var context = new Entity.JavascriptEngine.HL7MessageJavascriptEngineContext(specificationDefinition, message, segment, field, component, subComponent, new SubComponentDataTypeInstance(subComponent));
            ValidateJsScripts(scripts, context, callback);
        }

        /// <summary>
        /// Runs each enabled script in list order, with a new engine for each script. Errors a
        /// script reports go through the callback, and the engine is also given ErrorUtil.LogError.
        /// Any exception is wrapped in JsScriptValidationException, which ends the whole
        /// validation.
        /// </summary>
        private static void ValidateJsScripts(List<JsScript> scripts, Entity.JavascriptEngine.HL7MessageJavascriptEngineContext context, Action<string> callback)
        {
            var enabledScripts = scripts.Where(x => x.Enabled);

            for (int i = 0; i < enabledScripts.Count(); i++)
            {
                JsScript script = enabledScripts.ElementAt(i);
                // The position in the full list, disabled scripts included. The message text uses
                // i, the position among enabled scripts, so the two differ when a disabled script
                // comes earlier.
                int scriptIndex = scripts.IndexOf(script);

                try
                {
                    // A new engine per script means no engine state carries over from one script
                    // to the next.
                    var engine = new Almevan.Shared.Service.JavascriptEngine.JurassicJavascriptEngineService();
                    engine.Execute(script.Script, context, callback, ErrorUtil.LogError);
                }
                catch (Exception e)
                {
                    throw new JsScriptValidationException($"An error has occurred while execution the JsScript at index {i}. {e.Message}", e, script, scriptIndex);
                }
            }
        }

        /// <summary>
        /// No location is given, since the error concerns the whole message.
        /// </summary>
        private static HL7MessageValidationErrorEventArgs CreateValidationRuleErrorForMessage(string errorMessage, Message.Message message)
        {
            var error = ExtractErrorFromMessage(errorMessage, "JS Validation Error - Message");
            return new HL7MessageValidationErrorEventArgs(ValidationErrorType.ValidationRule, error.Summary, error.Description, message, typeof(Almevan.Shared.HL7.Message.Message), message, null);
        }

        private static HL7MessageValidationErrorEventArgs CreateValidationRuleErrorForSegment(string errorMessage, Message.Message message, Almevan.Shared.HL7.Message.Segment segment, int segmentIndex)
        {
            // Unlike most built-in segment entries, which use the zero-based index, script entries
            // add one to the segment index.
            var locationError = new HL7MessageValidationErrorLocation(segment.Name, segmentIndex + 1);
            var error = ExtractErrorFromMessage(errorMessage, "JS Validation Error - Segment");
            return new HL7MessageValidationErrorEventArgs(ValidationErrorType.ValidationRule, error.Summary, error.Description, message, typeof(Almevan.Shared.HL7.Message.Segment), segment, locationError);
        }

        private static HL7MessageValidationErrorEventArgs CreateValidationRuleErrorForDataType(string errorMessage, Message.Message message, Almevan.Shared.HL7.Message.Segment segment, int segmentIndex, Almevan.Shared.HL7.Message.Field field, int fieldRepetition)
        {
            // The field index uses Position - 1, the same as the built-in field entries, while the
            // segment index is one-based.
            var locationError = new HL7MessageValidationErrorLocation(segment.Name, segmentIndex + 1, field.Position - 1, fieldRepetition);
            var error = ExtractErrorFromMessage(errorMessage, "JS Validation Error - Data-Type");
            return new HL7MessageValidationErrorEventArgs(ValidationErrorType.ValidationRule, error.Summary, error.Description, message, typeof(Almevan.Shared.HL7.Message.Field), field, locationError);
        }

        private static HL7MessageValidationErrorEventArgs CreateValidationRuleErrorForDataType(string errorMessage, Message.Message message, Almevan.Shared.HL7.Message.Segment segment, int segmentIndex, Almevan.Shared.HL7.Message.Field field, int fieldRepetition, Almevan.Shared.HL7.Message.Component component, int componentIndex)
        {
            // The component index is passed as is, zero-based.
            var locationError = new HL7MessageValidationErrorLocation(segment.Name, segmentIndex + 1, field.Position - 1, fieldRepetition, componentIndex);
            var error = ExtractErrorFromMessage(errorMessage, "JS Validation Error - Data-Type");
            return new HL7MessageValidationErrorEventArgs(ValidationErrorType.ValidationRule, error.Summary, error.Description, message, typeof(Almevan.Shared.HL7.Message.Component), component, locationError);
        }

        private static HL7MessageValidationErrorEventArgs CreateValidationRuleErrorForDataType(string errorMessage, Message.Message message, Almevan.Shared.HL7.Message.Segment segment, int segmentIndex, Almevan.Shared.HL7.Message.Field field, int fieldRepetition, Almevan.Shared.HL7.Message.Component component, int componentIndex, Almevan.Shared.HL7.Message.SubComponent subComponent, int subComponentIndex)
        {
            // The subcomponent index is passed as is, zero-based.
            var locationError = new HL7MessageValidationErrorLocation(segment.Name, segmentIndex + 1, field.Position - 1, fieldRepetition, componentIndex, subComponentIndex);
            var error = ExtractErrorFromMessage(errorMessage, "JS Validation Error - Data-Type");
            return new HL7MessageValidationErrorEventArgs(ValidationErrorType.ValidationRule, error.Summary, error.Description, message, typeof(Almevan.Shared.HL7.Message.SubComponent), subComponent, locationError);
        }

        /// <summary>
        /// A callback can throw exceptions that are not serializable. Exceptions will be used later for creating the 
        /// grid's data context, so making them serializable is a good thing. Serizalization is not required in our
        /// solution (it is used by .Net Remoting), therefore internal validation rules and integrated modules should 
        /// use a standardized callback signature. Internal validation rules and integrated module may throw exceptions at any time,
        /// this is not a HL7 Validation Agent responsibility to catch them.
        /// </summary>
        private static Entity.JavascriptEngine.ValidationError ExtractErrorFromMessage(string errorMessage, string defaultSummary)
        {
            try
            {
                // JSON that deserializes to a ValidationError is used as is, and a JSON null gives
                // the default. Text that is not valid JSON raises JsonException and falls back to
                // the default, so plain text "bad code" becomes summary defaultSummary with
                // description "bad code".
                return Newtonsoft.Json.JsonConvert.DeserializeObject<Entity.JavascriptEngine.ValidationError>(errorMessage) ?? new Entity.JavascriptEngine.ValidationError
                {
                    Summary = defaultSummary,
                    Description = errorMessage,
                };
            }
            catch (Newtonsoft.Json.JsonException)
            {
                return new Entity.JavascriptEngine.ValidationError
                {
                    Summary = defaultSummary,
                    Description = errorMessage,
                };
            }
        }

        #endregion

        #endregion

        #endregion

        #endregion
    }
}

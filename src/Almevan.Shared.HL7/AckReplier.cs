/*
 * Builds an HL7 acknowledgement reply for a raw inbound message. CreateReplyForMessage parses the
 * text and validates it against SpecificationDefinition when one is set. Each validation error
 * that maps to an HL7 error code becomes an ERR segment, and the result is wrapped in an ACK that
 * CreateResponseMessage builds from an MSH and an MSA segment. The reply code is AE when at least
 * one ERR segment was produced and AA otherwise. Text that cannot be parsed gets an AE reply whose
 * header fields are defaults or empty. SegmentDelimiter is read on every call to pick the line
 * ending stored on the reply before it is written.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared.HL7.Message;

namespace Almevan.Shared.HL7
{
    public class AckReplier : IReplier
    {
        /// <summary>
        /// Optional. When null, no validation runs, no ERR segments are produced, and every message
        /// that parses is answered with AA.
        /// </summary>
        public Specification.SpecificationDefinition SpecificationDefinition { get; set; }

        /// <summary>
        /// Converted through EndOfLineDelimiterTypeUtil.GetValue and stored on each reply message
        /// just before it is serialized.
        /// </summary>
        public EndOfLineDelimiterType SegmentDelimiter { get; set; }

        public string CreateReplyForMessage(string message)
        {
            
            // A null result means the text could not be parsed, and control falls through to the
            // AE reply built without a source message at the end of the method.
            Message.Message msg = Message.Message.CreateMessageFromString(message);
            if (msg != null)
            {
                List<string> unsupportedMessageList = new List<string>();
                // Filled by the validator. Its entries are the only source of ERR segments below.
                List<HL7MessageValidationErrorEventArgs> validationErrorList = new List<HL7MessageValidationErrorEventArgs>();

                if (SpecificationDefinition != null)
                {
                    // The validator's return value replaces msg, so the header fields echoed into
                    // the reply come from the validated message rather than the freshly parsed
                    // one.
                    msg = HL7MessageValidator.ValidateMessage(msg, SpecificationDefinition, unsupportedMessageList, validationErrorList);
                }

                // Runs even without a specification; the list is then empty and yields no
                // segments.
                List<Message.Segment> err = CreateERRSegments(validationErrorList);
                
                Message.Message responseMessage = null;
                // Only errors that map to an HL7 code create ERR segments, so a message whose only
                // errors are Length errors is still answered with AA.
                if (err.Count > 0)
                {
                    responseMessage = CreateResponseMessage(msg, AcknowledgementCodeType.AE);
                    // ERR segments are appended after MSH and MSA, which CreateResponseMessage has
                    // already added in that order.
                    responseMessage.Segments.AddRange(err);
                }
                else
                {
                    responseMessage = CreateResponseMessage(msg, AcknowledgementCodeType.AA);
                }

                responseMessage.EndOfLineDelimiter = EndOfLineDelimiterTypeUtil.GetValue(SegmentDelimiter);
                return HL7MessageWriter.WriteHL7Message(responseMessage);
            }

            // With a null message, CreateResponseMessage fills MSH.1 and MSH.2 from the reader
            // defaults and sets the version to 2.6. It leaves the routing fields empty, so MSH.10
            // is just "ACK-" and MSA.2 is empty.
            Message.Message responseMessageAck = CreateResponseMessage(null, AcknowledgementCodeType.AE);
            responseMessageAck.EndOfLineDelimiter = EndOfLineDelimiterTypeUtil.GetValue(SegmentDelimiter);

            return HL7MessageWriter.WriteHL7Message(responseMessageAck);
        }

        /// <summary>
        /// Builds ERR segments in the order of the error list; a null or empty list yields an empty
        /// result. Each segment is put into the result inside the switch, once ERR.1 to ERR.3
        /// exist. ERR.4 to ERR.7 are appended after that point and still appear, because the result
        /// holds a reference to the same segment object.
        /// </summary>
        private List<Message.Segment> CreateERRSegments(List<HL7MessageValidationErrorEventArgs> validationErrorList)
        {
            List<Message.Segment> errorSegments = new List<Message.Segment>();
            if (validationErrorList != null)
            {
                foreach (var error in validationErrorList)
                {
                    string nameErr = "ERR";

                    Message.Segment errSegment = new Message.Segment();
                    errSegment.Name = nameErr;
                    errSegment.Fields = new List<Message.Field>();
                    errSegment.Fields.Add(new Message.Field(nameErr + ".1", string.Empty)); // Error code and location, obsolete as of HL7 2.5
                    Message.Field field2 = new Message.Field(nameErr + ".2"); // Error location
                    errSegment.Fields.Add(field2);
                    HL7MessageValidationErrorLocation loc = error.Location;
                    // Without a location, ERR.2 stays a field with no components.
                    if (loc != null)
                    {
                        field2.Components = new List<Message.Component>();
                        field2.Components.Add(new Message.Component(nameErr + ".2.1", loc.SegmentId));
                        field2.Components.Add(new Message.Component(nameErr + ".2.2", loc.SegmentSequence.ToString()));
                        // Each deeper level is added only when its position is zero or more.
                        // Example: SegmentId PID, SegmentSequence 1, FieldPosition 3,
                        // ComponentPosition -1 gives components PID, 1, 3, 3 and nothing for 2.5
                        // or 2.6.
                        if (loc.FieldPosition >= 0)
                        {
                            field2.Components.Add(new Message.Component(nameErr + ".2.3", loc.FieldPosition.ToString()));
                            field2.Components.Add(new Message.Component(nameErr + ".2.4", loc.FieldPosition.ToString()));
                            if (loc.ComponentPosition >= 0)
                            {
                                field2.Components.Add(new Message.Component(nameErr + ".2.5", loc.ComponentPosition.ToString()));
                                if (loc.SubComponentPosition >= 0)
                                {
                                    field2.Components.Add(new Message.Component(nameErr + ".2.6", loc.SubComponentPosition.ToString()));
                                }
                            }
                        }
                    }


                    // field2 is reused for ERR.3. The ERR.2 field is already in the segment's
                    // field list, so dropping this reference does not lose it.
                    field2 = new Message.Field(nameErr + ".3"); // HL7 Error code
                    errSegment.Fields.Add(field2);
                    // Maps the validator's error type to an HL7 error code; PositionSegment and
                    // MinSegment both map to 100. Length, and any type not listed, leaves ERR.3
                    // without a value, and the segment is never added to the result, so that error
                    // is absent from the reply.
                    switch (error.Type)
                    {
                        case ValidationErrorType.PositionSegment:
                            field2.Value = "100"; // Segment sequence error
                            errorSegments.Add(errSegment);
                            break;
                        case ValidationErrorType.MinField:
                            field2.Value = "101"; // Required field missing
                            errorSegments.Add(errSegment);
                            break;
                        case ValidationErrorType.UnsupportedMessage:
                            field2.Value = "200"; // Unsupported message type
                            errorSegments.Add(errSegment);
                            break;
                        case ValidationErrorType.DataType:
                            field2.Value = "102"; // Data type error
                            errorSegments.Add(errSegment);
                            break;
                        case ValidationErrorType.RestrictedValue:
                            field2.Value = "103"; // Table value not found
                            errorSegments.Add(errSegment);
                            break;
                        case ValidationErrorType.MinSegment:
                            field2.Value = "100"; // Segment sequence error
                            errorSegments.Add(errSegment);
                            break;
                        case ValidationErrorType.Length:
                            break;
                    }

                    errSegment.Fields.Add(new Message.Field(nameErr + ".4", "E")); // Severity (E is for error)
                    errSegment.Fields.Add(new Message.Field(nameErr + ".5", string.Empty)); // For consistency only, Application Error Code is avail only for HL7 v2.6+
                    errSegment.Fields.Add(new Message.Field(nameErr + ".6", string.Empty)); // For consistency only, Application Error Code is avail only for HL7 v2.6+
                    errSegment.Fields.Add(new Message.Field(nameErr + ".7", error.Error)); // Diagononstic Information
                }
            }


            return errorSegments;
        }

        /// <summary>
        /// Builds a two-segment ACK, MSH then MSA, that echoes header fields from message. message
        /// may be null, and then defaults or empty strings are used throughout. The inbound
        /// receiving application and facility go into MSH.3 and MSH.4, the positions HL7 uses for
        /// the sender, and the inbound sending pair goes into MSH.5 and MSH.6. This reverses the
        /// routing of the inbound message.
        /// </summary>
        private Message.Message CreateResponseMessage(Message.Message message, AcknowledgementCodeType acknowledgementCode)
        {
            Message.Message msg = new Message.Message();
            var m = DateTime.Now;
            // Local time as 14 digits from year down to second, used for MSH.7.
            string currentTime = m.ToString("yyyyMMddHHmmss");

            msg.Segments = new List<Message.Segment>();


            // Create MSH (Message Header)
            string nameMessageHeader = Message.Message.NameFirstSegment;
            Message.Segment messageHeaderSegment = new Message.Segment();
            messageHeaderSegment.Name = nameMessageHeader;
            messageHeaderSegment.Fields = new List<Message.Field>();
            messageHeaderSegment.Fields.Add(new Message.Field(nameMessageHeader + ".1", message != null ? message.FieldDelimiter : HL7MessageReader.DefaultFieldDelimiter));         // field separator |	
            messageHeaderSegment.Fields.Add(new Message.Field(nameMessageHeader + ".2", message != null ? message.CharacterEncoding : HL7MessageReader.DefaultEncodingCharacter));       // encorging character
            messageHeaderSegment.Fields.Add(new Message.Field(nameMessageHeader + ".3", message != null ? message.ReceivingApplication : string.Empty));      // receiving application	
            messageHeaderSegment.Fields.Add(new Message.Field(nameMessageHeader + ".4", message != null ? message.ReceivingFacility : string.Empty));         // receiving facility
            messageHeaderSegment.Fields.Add(new Message.Field(nameMessageHeader + ".5", message != null ? message.SendingApplication : string.Empty));      // sending application
            messageHeaderSegment.Fields.Add(new Message.Field(nameMessageHeader + ".6", message != null ? message.SendingFacility : string.Empty));         //sending facility
            messageHeaderSegment.Fields.Add(new Message.Field(nameMessageHeader + ".7", currentTime));         // Date/time of the message
            messageHeaderSegment.Fields.Add(new Message.Field(nameMessageHeader + ".8", string.Empty));                         // Security
            Message.Field field9 = new Message.Field(nameMessageHeader + ".9");                          // Message Type
            field9.Components = new List<Message.Component>();
            field9.Components.Add(new Message.Component(nameMessageHeader + ".9.1", "ACK"));  // Acknowledgement message
            field9.Components.Add(new Message.Component(nameMessageHeader + ".9.2", message != null ? message.EventType : string.Empty)); // Event code
            // MSH.9.3 is added for a null message, a missing version, or any version that
            // Version.Compare ranks above 2.3. For 2.3 and below, the type stays ACK plus the
            // event code.
            if (message == null || string.IsNullOrEmpty(message.Version) || Version.Compare(message.Version, "2.3") > 0) // v2.3 does not suppport this component
            {
                field9.Components.Add(new Message.Component(nameMessageHeader + ".9.3", "ACK"));  // message structure
            }
            messageHeaderSegment.Fields.Add(field9);

            // Example: an inbound control ID of 12345 gives ACK-12345 here, while MSA.2 repeats
            // 12345 unchanged. With no message the value is just ACK-.
            messageHeaderSegment.Fields.Add(new Message.Field(nameMessageHeader + ".10", string.Format("ACK-{0}", message != null ? message.MessageControlID : string.Empty)));     // message control id
            messageHeaderSegment.Fields.Add(new Message.Field(nameMessageHeader + ".11", message != null ? message.ProcessingID : string.Empty));  // Processing ID
            // The reply reuses the inbound version; 2.6 is used only when there is no message.
            messageHeaderSegment.Fields.Add(new Message.Field(nameMessageHeader + ".12", message != null ? message.Version : "2.6"));             // version ID
            msg.Segments.Add(messageHeaderSegment);


            //    MSA|AA|110465-4

            // Create MSA (Message Acknowledgement )
            string nameMessageAck = "MSA";
            Message.Segment messageAckSegment = new Message.Segment();
            messageAckSegment.Name = nameMessageAck;
            messageAckSegment.Fields = new List<Message.Field>();
            // The enum member's name becomes the code text, AA or AE as called from
            // CreateReplyForMessage.
            messageAckSegment.Fields.Add(new Message.Field(nameMessageAck + ".1", acknowledgementCode.ToString()));          // acknowledgement code
            messageAckSegment.Fields.Add(new Message.Field(nameMessageAck + ".2", message != null ? message.MessageControlID : string.Empty));                 // Message control ID
            msg.Segments.Add(messageAckSegment);

            return msg;
        }
    }
}

/*
 * Defines a test task that listens for inbound HL7 messages, holding connection, listening and
 * custom-response settings on top of BaseTaskDefinition. Each run is created by
 * CreateTaskExecution, which copies these settings into a new InboundMessageTaskExecution and
 * appends it to TaskExecutions. LastExecutionReturnedMessage later reads the newest of those
 * executions. CreateNewFromExecution goes the other way and rebuilds a definition from an
 * execution. WriteXml stores the settings as XML attributes plus one template element, and
 * CopyProperties is the path shared by the copy constructor and ReadXml.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.Json;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject.Util;

namespace Almevan.Test.BusinessObject
{
    public class InboundMessageTaskDefinition : BaseTaskDefinition
    {
        /// <summary>
        /// These are the attribute and element names WriteXml emits, so renaming one changes the
        /// XML it produces.
        /// </summary>
        public const String XML_ATTRIBUTE_USE_DEFAULT_CONNECTION = "UseDefaultConnection";
        public const String XML_ATTRIBUTE_NETWORK_CONNECTION_ID = "NetworkConnectionId";
        public const String XML_ATTRIBUTE_PURGE_PENDING_MESSAGES = "PurgePendingMessages";
        public const String XML_ATTRIBUTE_LISTEN_TO_MESSAGE_COUNT = "ListenToMessageCount";
        public const String XML_ATTRIBUTE_LISTEN_UNTIL_TIMEOUT = "ListenUntilTimeout";
        public const String XML_ATTRIBUTE_RECEIVER_TYPE = "ReceiverType";
        public const String XML_ATTRIBUTE_USE_CUSTOM_RESPONSE = "UseCustomResponse";
        public const String XML_ATTRIBUTE_USE_XML_FORMAT = "UseXmlFormat";
        public const String XML_ATTRIBUTE_CUSTOM_RESPONSE_SPECIFICATION_ID = "CustomResponseSpecificationId";
        public const String XML_ATTRIBUTE_CUSTOM_RESPONSE_SEGMENT_DELIMITER = "CustomResponseSegmentDelimiter";
        public const String XML_ELEMENT_CUSTOM_RESPONSE_TEMPLATE = "CustomResponseTemplate";


        /// <summary>
        /// By default the task listens for one message with the MLLPr2 receiver, and
        /// CreateNewFromExecution also keeps these values when it is given a non-inbound execution.
        /// </summary>
        public InboundMessageTaskDefinition()
        {
            ListenToMessageCount = 1;
            ReceiverType = ReceiverType.MLLPr2;
        }

        /// <summary>
        /// The parameterless constructor runs first, so with a null copy the inbound-specific
        /// fields keep their defaults.
        /// </summary>
        public InboundMessageTaskDefinition(InboundMessageTaskDefinition copy)
            : this()
        {
            CopyProperties(copy);
        }


        public override TestElementType Type
        {
            get { return TestElementType.InboundHL7Task; }
        }

        public Boolean UseDefaultConnection { get; set; }

        /// <summary>
        /// Written to XML only when UseDefaultConnection is false.
        /// </summary>
        public String NetworkConnectionId { get; set; }

        public Boolean PurgePendingMessages { get; set; }

        /// <summary>
        /// Written to XML only when it is greater than zero.
        /// </summary>
        public Int32 ListenToMessageCount { get; set; }

        public Boolean ListenUntilTimeout { get; set; }

        public ReceiverType ReceiverType { get; set; }

        /// <summary>
        /// UseXmlFormat and the three CustomResponse fields are written to XML only when this is
        /// true.
        /// </summary>
        public Boolean UseCustomResponse { get; set; }

        public Boolean UseXmlFormat { get; set; }

        public String CustomResponseSpecificationId { get; set; }

        public String CustomResponseTemplate { get; set; }

        public EndOfLineDelimiterType CustomResponseSegmentDelimiter { get; set; }


        /// <summary>
        /// Only the newest entry in TaskExecutions is read. The result is an empty string when
        /// there are no executions or when the last one is not an InboundMessageTaskExecution.
        /// </summary>
        public String LastExecutionReturnedMessage
        {
            get
            {
                if (ContainsTaskExecution)
                {
                    if (TaskExecutions.LastOrDefault() is InboundMessageTaskExecution inboundMessageTaskExecution)
                    {
                        return inboundMessageTaskExecution.ReturnedMessage;
                    }
                }
                return String.Empty;
            }
        }


        public override BaseTaskDefinition Copy()
        {
            return new InboundMessageTaskDefinition(this);
        }

        /// <summary>
        /// Each setting, including base ones such as ValidationType, SpecificationId and the
        /// encoding and log-file options, is assigned to the execution when it is created.
        /// Reassigning a property here afterwards does not change an execution that already exists.
        /// </summary>
        public override BaseTaskExecution CreateTaskExecution(String actionExecutionId)
        {
            var inboundMessageTaskExecution =
                new InboundMessageTaskExecution(actionExecutionId)
                {
                    ValidationType = ValidationType,
                    SpecificationId = SpecificationId,
                    ExpectedMessageCount = ExpectedMessageCount,
                    UseDefaultConnection = UseDefaultConnection,
                    NetworkConnectionId = NetworkConnectionId,
                    PurgePendingMessages = PurgePendingMessages,
                    ListenToMessageCount = ListenToMessageCount,
                    ListenUntilTimeout = ListenUntilTimeout,
                    ReceiverType = ReceiverType,
                    Encoding = Encoding,
                    LogsFilePath = LogsFilePath,
                    LogsFileAppend = LogsFileAppend,
                    LogsFileEncoding = LogsFileEncoding,
                    UseCustomResponse = UseCustomResponse,
                    UseXmlFormat = UseXmlFormat,
                    CustomResponseSpecificationId = CustomResponseSpecificationId,
                    CustomResponseTemplate = CustomResponseTemplate,
                    CustomResponseSegmentDelimiter = CustomResponseSegmentDelimiter
                };

            if (ContainsValidation)
            {
                // Each validation of the definition goes through
                // CreateInstantiatedValidation<Validation>(), and the results are appended to the
                // execution's own Validations list.
                inboundMessageTaskExecution.Validations.AddRange(Validations.Select(e => e.CreateInstantiatedValidation<Validation>()));
            }

            // Adding the execution here is what makes it visible to LastExecutionReturnedMessage.
            TaskExecutions.Add(inboundMessageTaskExecution);

            return inboundMessageTaskExecution;
        }

        /// <summary>
        /// Builds a fresh definition without touching this instance or its TaskExecutions, and
        /// base-level fields come from CopyTaskExecutionProperties.
        /// </summary>
        public override BaseTaskDefinition CreateNewFromExecution(BaseTaskExecution taskExecution)
        {
            var inboundMessageTaskDefinition = new InboundMessageTaskDefinition();

            CopyTaskExecutionProperties(inboundMessageTaskDefinition, taskExecution);

            // For any other execution type the inbound fields stay at their constructor defaults,
            // for example ListenToMessageCount 1 and ReceiverType MLLPr2.
            if (taskExecution is InboundMessageTaskExecution inboundMessageTaskExecution)
            {
                inboundMessageTaskDefinition.UseDefaultConnection = inboundMessageTaskExecution.UseDefaultConnection;
                inboundMessageTaskDefinition.NetworkConnectionId = inboundMessageTaskExecution.NetworkConnectionId;
                inboundMessageTaskDefinition.PurgePendingMessages = inboundMessageTaskExecution.PurgePendingMessages;
                inboundMessageTaskDefinition.ListenToMessageCount = inboundMessageTaskExecution.ListenToMessageCount;
                inboundMessageTaskDefinition.ListenUntilTimeout = inboundMessageTaskExecution.ListenUntilTimeout;
                inboundMessageTaskDefinition.ReceiverType = inboundMessageTaskExecution.ReceiverType;

                inboundMessageTaskDefinition.UseCustomResponse = inboundMessageTaskExecution.UseCustomResponse;
                inboundMessageTaskDefinition.UseXmlFormat = inboundMessageTaskExecution.UseXmlFormat;
                inboundMessageTaskDefinition.CustomResponseSpecificationId = inboundMessageTaskExecution.CustomResponseSpecificationId;
                inboundMessageTaskDefinition.CustomResponseTemplate = inboundMessageTaskExecution.CustomResponseTemplate;
                inboundMessageTaskDefinition.CustomResponseSegmentDelimiter = inboundMessageTaskExecution.CustomResponseSegmentDelimiter;
            }

            return inboundMessageTaskDefinition;
        }

        /// <summary>
        /// Adds no inbound-specific properties to the search, so every match comes from the base
        /// implementation.
        /// </summary>
        public override List<ObjectPropertyMatchPatternArgs> GetMatchesArgs(String pattern, Boolean useRegex)
        {
            List<ObjectPropertyMatchPatternArgs> objectPropertyMatchPatternArgs = new List<ObjectPropertyMatchPatternArgs>();

            objectPropertyMatchPatternArgs.AddRange(base.GetMatchesArgs(pattern, useRegex));

            return objectPropertyMatchPatternArgs;
        }

        /// <summary>
        /// Parses the task into a temporary instance and copies it onto this one. False is passed
        /// as copySubElements to the base copy, while the inbound fields are copied either way.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            InboundMessageTaskDefinition inboundMessageTaskDefinition = ScenarioSuiteReaderUtil.ReadTask<InboundMessageTaskDefinition>(reader);
            CopyProperties(inboundMessageTaskDefinition, false);
        }

        /// <summary>
        /// All attributes, both from WriteXmlAttributes and the ones below, must be written before
        /// the template element and WriteXmlElements, because XmlWriter rejects an attribute once
        /// element content has started. Booleans are written as True or False through ToString.
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            WriteXmlAttributes(writer);

            writer.WriteAttributeString(XML_ATTRIBUTE_USE_DEFAULT_CONNECTION, UseDefaultConnection.ToString());
            if (UseDefaultConnection == false)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_NETWORK_CONNECTION_ID, NetworkConnectionId);
            }
            if (ListenToMessageCount > 0)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_LISTEN_TO_MESSAGE_COUNT, ListenToMessageCount.ToString());
            }
            writer.WriteAttributeString(XML_ATTRIBUTE_LISTEN_UNTIL_TIMEOUT, ListenUntilTimeout.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_RECEIVER_TYPE, ReceiverType.ToString());
            // A false value is left out of the output.
            if (PurgePendingMessages == true)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_PURGE_PENDING_MESSAGES, PurgePendingMessages.ToString());
            }
            if (UseCustomResponse == true)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_USE_CUSTOM_RESPONSE, UseCustomResponse.ToString());
                writer.WriteAttributeString(XML_ATTRIBUTE_USE_XML_FORMAT, UseXmlFormat.ToString());
                writer.WriteAttributeString(XML_ATTRIBUTE_CUSTOM_RESPONSE_SPECIFICATION_ID, CustomResponseSpecificationId);
                writer.WriteAttributeString(XML_ATTRIBUTE_CUSTOM_RESPONSE_SEGMENT_DELIMITER, CustomResponseSegmentDelimiter.ToString());
                // The template is written as a child element rather than an attribute, and it
                // passes through XmlUtil.SanitizeXmlString first.
                writer.WriteElementString(XML_ELEMENT_CUSTOM_RESPONSE_TEMPLATE, XmlUtil.SanitizeXmlString(CustomResponseTemplate));
            }

            WriteXmlElements(writer);
        }

        /// <summary>
        /// The default fake execution is disabled. Its script passes a sample multi-segment HL7
        /// message (MSH, EVN, PID, NK1, PV1) to callback.
        /// </summary>
        protected override JsScript CreateDefaultFakeExecution()
        {
            return new JsScript
            {
                Enabled = false,
                Script =
@"callback(`MSH|^~\&|ADT1|GOOD HEALTH HOSPITAL|GHH LAB, INC.|GOOD HEALTH HOSPITAL|198808181126|SECURITY|ADT^A01^ADT_A01|MSG00001|T|2.5.1
EVN||200708181123||
PID|1||PATID1234^5^M11^ADT1^MR^GOOD HEALTH HOSPITAL~123456789^^^USSSA^SS||EVERYMAN^ADAM^A^III||19610615|M||2106-3|2222 HOME STREET^^GREENSBORO^NC^27401-1020
NK1|1|JONES^BARBARA^K|SPO^Spouse^HL70063||||NK^NEXT OF KIN
PV1|1|I|2000^2012^01||||004777^ATTEND^AARON^A|||SUR||||7|A0|
`);"
            };
        }

        /// <summary>
        /// The copy constructor calls this with copySubElements true and ReadXml calls it with
        /// false, and the flag only reaches base.CopyProperties.
        /// </summary>
        private void CopyProperties(InboundMessageTaskDefinition copy, Boolean copySubElements = true)
        {
            base.CopyProperties(copy, copySubElements);

            // A null copy leaves every inbound-specific field unchanged.
            if (copy != null)
            {
                UseDefaultConnection = copy.UseDefaultConnection;
                NetworkConnectionId = copy.NetworkConnectionId;
                PurgePendingMessages = copy.PurgePendingMessages;
                ListenToMessageCount = copy.ListenToMessageCount;
                ListenUntilTimeout = copy.ListenUntilTimeout;
                ReceiverType = copy.ReceiverType;

                UseCustomResponse = copy.UseCustomResponse;
                UseXmlFormat = copy.UseXmlFormat;
                CustomResponseSpecificationId = copy.CustomResponseSpecificationId;
                CustomResponseTemplate = copy.CustomResponseTemplate;
                CustomResponseSegmentDelimiter = copy.CustomResponseSegmentDelimiter;
            }
        }
    }
}

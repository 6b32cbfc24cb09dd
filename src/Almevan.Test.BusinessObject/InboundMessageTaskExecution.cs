/*
 * Task-execution record for receiving inbound HL7 messages, whose Type reports InboundHL7Task. It
 * sets how the connection is chosen, whether pending messages are purged, how long or how many
 * messages to listen for, and the receiver type. It can also define a custom response from a
 * specification id, a template and a segment delimiter. ReturnedMessage is carried along by copies
 * but is never written to XML, so it does not survive a write and read cycle. Reading parses a
 * temporary instance and copies its fields across.
 */
using System;
using System.Xml;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject.Util;

namespace Almevan.Test.BusinessObject {
  public class InboundMessageTaskExecution : BaseTaskExecution {
    #region Constants

    public const string XML_ATTRIBUTE_USE_DEFAULT_CONNECTION = "UseDefaultConnection";
    public const string XML_ATTRIBUTE_NETWORK_CONNECTION_ID = "NetworkConnectionId";
    public const string XML_ATTRIBUTE_PURGE_PENDING_MESSAGES = "PurgePendingMessages";
    public const string XML_ATTRIBUTE_LISTEN_TO_MESSAGE_COUNT = "ListenToMessageCount";
    public const string XML_ATTRIBUTE_LISTEN_UNTIL_TIMEOUT = "ListenUntilTimeout";
    public const string XML_ATTRIBUTE_RECEIVER_TYPE = "ReceiverType";
    public const string XML_ATTRIBUTE_USE_CUSTOM_RESPONSE = "UseCustomResponse";
    public const string XML_ATTRIBUTE_USE_XML_FORMAT = "UseXmlFormat";
    public const string XML_ATTRIBUTE_CUSTOM_RESPONSE_SPECIFICATION_ID = "CustomResponseSpecificationId";
    public const string XML_ATTRIBUTE_CUSTOM_RESPONSE_SEGMENT_DELIMITER = "CustomResponseSegmentDelimiter";
    public const string XML_ELEMENT_CUSTOM_RESPONSE_TEMPLATE = "CustomResponseTemplate";

    #endregion

    public InboundMessageTaskExecution() { }
    public InboundMessageTaskExecution(string parentId) : base(parentId) { }
    public InboundMessageTaskExecution(InboundMessageTaskExecution copy) {
      CopyProperties(copy, true);
    }

    public override TestElementType Type => TestElementType.InboundHL7Task;
    public bool UseDefaultConnection { get; set; }
    public string NetworkConnectionId { get; set; }
    public bool PurgePendingMessages { get; set; }
    public int ListenToMessageCount { get; set; }
    public bool ListenUntilTimeout { get; set; }
    public ReceiverType ReceiverType { get; set; }
    public bool UseCustomResponse { get; set; }
    public bool UseXmlFormat { get; set; }
    public string CustomResponseSpecificationId { get; set; }
    public string CustomResponseTemplate { get; set; }
    public EndOfLineDelimiterType CustomResponseSegmentDelimiter { get; set; }
    /// <summary>
    /// Copied by CopyProperties but left out of WriteXml.
    /// </summary>
    public string ReturnedMessage { get; set; }

    public override BaseTaskExecution Copy() {
      return new InboundMessageTaskExecution(this);
    }

    public override void ReadXml(XmlReader reader) {
      var taskExecution = ScenarioSuiteReaderUtil.ReadTaskExecution<InboundMessageTaskExecution>(reader);
      CopyProperties(taskExecution, false);
    }

    /// <summary>
    /// Attributes must all be written before the template element and the base elements, since
    /// XmlWriter rejects attributes after child content.
    /// </summary>
    public override void WriteXml(XmlWriter writer) {
      WriteXmlAttributes(writer);
      writer.WriteAttributeString(XML_ATTRIBUTE_USE_DEFAULT_CONNECTION, UseDefaultConnection.ToString());
      writer.WriteAttributeString(XML_ATTRIBUTE_NETWORK_CONNECTION_ID, NetworkConnectionId);
      writer.WriteAttributeString(XML_ATTRIBUTE_PURGE_PENDING_MESSAGES, PurgePendingMessages.ToString());
      writer.WriteAttributeString(XML_ATTRIBUTE_LISTEN_TO_MESSAGE_COUNT, ListenToMessageCount.ToString());
      writer.WriteAttributeString(XML_ATTRIBUTE_LISTEN_UNTIL_TIMEOUT, ListenUntilTimeout.ToString());
      writer.WriteAttributeString(XML_ATTRIBUTE_RECEIVER_TYPE, ReceiverType.ToString());
      // The four custom-response attributes and the template element are written only when
      // UseCustomResponse is true. When it is false, none of them appears in the output, even if
      // values are set.
      if (UseCustomResponse) {
        writer.WriteAttributeString(XML_ATTRIBUTE_USE_CUSTOM_RESPONSE, UseCustomResponse.ToString());
        writer.WriteAttributeString(XML_ATTRIBUTE_USE_XML_FORMAT, UseXmlFormat.ToString());
        writer.WriteAttributeString(XML_ATTRIBUTE_CUSTOM_RESPONSE_SPECIFICATION_ID, CustomResponseSpecificationId);
        writer.WriteAttributeString(XML_ATTRIBUTE_CUSTOM_RESPONSE_SEGMENT_DELIMITER, CustomResponseSegmentDelimiter.ToString());
        // The template is written as a child element rather than an attribute, after passing
        // through XmlUtil.SanitizeXmlString.
        writer.WriteElementString(XML_ELEMENT_CUSTOM_RESPONSE_TEMPLATE, XmlUtil.SanitizeXmlString(CustomResponseTemplate));
      }
      WriteXmlElements(writer);
    }

    private void CopyProperties(InboundMessageTaskExecution copy, bool copySubElements) {
      base.CopyProperties(copy, copySubElements);
      if (copy != null) {
        UseDefaultConnection = copy.UseDefaultConnection;
        NetworkConnectionId = copy.NetworkConnectionId;
        PurgePendingMessages = copy.PurgePendingMessages;
        ListenToMessageCount = copy.ListenToMessageCount;
        ListenUntilTimeout = copy.ListenUntilTimeout;
        ReceiverType = copy.ReceiverType;
        // ReturnedMessage is copied here, so it is kept by Copy, though WriteXml never emits it.
        ReturnedMessage = copy.ReturnedMessage;
        UseCustomResponse = copy.UseCustomResponse;
        UseXmlFormat = copy.UseXmlFormat;
        CustomResponseSpecificationId = copy.CustomResponseSpecificationId;
        CustomResponseTemplate = copy.CustomResponseTemplate;
        CustomResponseSegmentDelimiter = copy.CustomResponseSegmentDelimiter;
      }
    }
  }
}

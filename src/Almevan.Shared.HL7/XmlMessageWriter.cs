/*
 * Turns parsed HL7 message objects into XmlDocument trees in two forms: a generic form that names
 * elements after the message's own segment, field, component and subcomponent names, and a custom
 * form that renames them from a SpecificationDefinition. The public overloads turn their input
 * into a list of messages, plus a set of allowed segment names in the generic form. A chain of
 * builders then creates elements level by level: message, segment, field, component, subcomponent.
 * A level whose object is null or whose name is empty yields a null node, and the caller leaves it
 * out. Builder failures are logged and rethrown as XmlMessageWriterException with the partly built
 * document attached, while TransferER7ToHL7Xml parses raw ER7 text and returns an empty document
 * on any failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Resources;
using Almevan.Shared.HL7.Specification;

using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// Has only static members and keeps no state; the one XmlDocument created per call is passed
    /// down the builder chain, so every node ends up owned by that document.
    /// </summary>
    public class XmlMessageWriter
    {
        /// <summary>
        /// Wraps the single message in a one-element list, so the file gets the message element
        /// itself as its root, with no multi-message wrapper around it.
        /// </summary>
        public static void WriteXmlMessage(Message.Message message, string pathDestination)
        {
            List<Message.Message> messageList = new List<Message.Message>();
            messageList.Add(message);

            WriteXmlMessage(messageList, pathDestination);
        }

        /// <summary>
        /// Builds the document through the overload that allows every segment name found in the
        /// list, then writes it to disk as indented UTF-8, creating or replacing the file at
        /// pathDestination.
        /// </summary>
        public static void WriteXmlMessage<T>(List<T> messageList, string pathDestination) where T : IMessage
        {
            XmlDocument xmlDoc = WriteXmlMessage<T>(messageList);

            // Save document to XML file
            using (XmlTextWriter xmlEditor = new XmlTextWriter(pathDestination, Encoding.UTF8))
            {
                xmlEditor.Formatting = Formatting.Indented;
                xmlDoc.Save(xmlEditor);

                xmlEditor.Close();
            }
        }

        /// <summary>
        /// Uses the message's own segment names as the allowed set, so none of its segments are
        /// filtered out; a null message gets an empty set instead of a null one.
        /// </summary>
        public static XmlDocument WriteXmlMessage(Message.Message message)
        {
            HashSet<string> specialSegments = message != null ? message.GetSegmentNames() : new HashSet<string>();

            return WriteXmlMessage(message, specialSegments);
        }

        /// <summary>
        /// specialSegment works as a whitelist: BuildMessageNode writes only segments whose Name is
        /// in this set.
        /// </summary>
        public static XmlDocument WriteXmlMessage(Message.Message message, HashSet<string> specialSegment)
        {
            List<Message.Message> messageList = new List<Message.Message>();
            messageList.Add(message);

            return WriteXmlMessage(messageList, specialSegment);
        }

        /// <summary>
        /// Takes the union of segment names across all messages, so a segment name found in any
        /// message is allowed in every message. A null list gives an empty set, and the next
        /// overload then returns an empty document.
        /// </summary>
        public static XmlDocument WriteXmlMessage<T>(List<T> messageList) where T : IMessage
        {
            HashSet<string> specialSegments = new HashSet<string>();

            if (messageList != null)
            {
                foreach (T message in messageList)
                {
                    foreach (string segmentName in message.GetSegmentNames())
                    {
                        // Repeated names across messages collapse into one entry, so the set holds
                        // each name once.
                        if (!specialSegments.Contains(segmentName))
                        {
                            specialSegments.Add(segmentName);
                        }
                    }
                }
            }

            return WriteXmlMessage<T>(messageList, specialSegments);
        }

        /// <summary>
        /// Main generic writer; a null list returns a new, empty XmlDocument without throwing.
        /// </summary>
        public static XmlDocument WriteXmlMessage<T>(List<T> messageList, HashSet<string> specialSegment)  where T : IMessage
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode messagesTitleNode = null;

            if (messageList != null)
            {
                try
                {
                    // A wrapper element is made only for two or more messages. An XmlDocument may
                    // hold one root element, so one message is placed directly at the root, and an
                    // empty list leaves the document empty.
                    if (messageList.Count > 1)
                    {
                        // The wrapper's element name comes from the resource file rather than a
                        // literal, so changing that resource entry renames the wrapper in the
                        // output.
                        string title = ResourceUtil.GetResource(Resource.ResourceManager, "lblMultipleMessageTitle");
                        messagesTitleNode = xmlDoc.CreateElement(title);
                    }

                    foreach (T destinationMessage in messageList)
                    {
                        // GetMessageObject turns each IMessage into the concrete Message that the
                        // builders walk.
                        Message.Message message = destinationMessage.GetMessageObject();

                        XmlNode messageNode = BuildMessageNode(xmlDoc, message, specialSegment);

                        if (messageNode != null)
                        {
                            if (messagesTitleNode != null)
                            {
                                messagesTitleNode.AppendChild(messageNode);
                            }
                            else
                            {
                                xmlDoc.AppendChild(messageNode);
                            }
                        }
                    }

                    // The wrapper is attached only after every message has been added under it. If
                    // every message node came back null, it is still attached, as an empty
                    // element.
                    if (messagesTitleNode != null)
                    {
                        xmlDoc.AppendChild(messagesTitleNode);
                    }
                }
                catch (Exception e)
                {
                    ErrorUtil.LogError(e);

                    // The rethrown exception carries the partly built document, the input list and
                    // its type, plus the wrapper, or the document itself when there is no wrapper,
                    // as the node where building stopped.
                    throw new XmlMessageWriterException(e.Message, e, xmlDoc, typeof(List<T>), messageList, (messagesTitleNode != null ? messagesTitleNode : xmlDoc));
                }
            }
            
            return xmlDoc;
        }

        /// <summary>
        /// Parses pipe-delimited ER7 text into messages and writes them as generic XML. Null or
        /// empty text, text that yields no messages, or any exception (which is logged, not
        /// rethrown) all give back a new, empty XmlDocument.
        /// </summary>
        public static XmlDocument TransferER7ToHL7Xml(string er7)
        {
            if(!string.IsNullOrEmpty(er7))
            {
                try
                {
                    List<Almevan.Shared.HL7.Message.Message> messages = Almevan.Shared.HL7.Message.Message.CreateMessagesFromString(er7);

                    if (messages != null && messages.Count > 0)
                    {
                        // When there is only one message, return the message node without the 'Messages' node
                        if (messages.Count == 1)
                        {
                            // Goes through the single-message overload, so all of this message's
                            // segments are allowed and its element becomes the document root.
                            XmlDocument document = WriteXmlMessage(messages[0]);

                            if (document != null)
                            {
                                return document;
                            }
                        }

                        // The multi-message wrapper is built as text with the literal name
                        // Messages, unlike the resource-named wrapper in the list overloads. The
                        // text is then parsed back with LoadXml, so the result is a fresh document
                        // and not the per-message documents.
                        StringBuilder sb = new StringBuilder();
                        sb.AppendLine("<Messages>");

                        for (int j = 0; j < messages.Count; j++)
                        {
                            // Each message gets its own document and allowed-segment set, so a
                            // segment kept in one message does not make that name allowed in
                            // another.
                            XmlDocument messageDoc = WriteXmlMessage(messages[j]);

                            if (messageDoc != null)
                            {
                                // If a message produced no element, for example because it has an
                                // empty Name, DocumentElement is null. The exception that follows
                                // is caught below, and the whole call then returns an empty
                                // document.
                                sb.AppendLine(messageDoc.DocumentElement.OuterXml);
                            }
                        }

                        sb.AppendLine("</Messages>");

                        XmlDocument doc = new XmlDocument();
                        doc.LoadXml(sb.ToString());

                        return doc;
                    }
                }
                catch(Exception e)
                {
                    ErrorUtil.LogError(e);
                }
            }
            
            return new XmlDocument();
        }

        /// <summary>
        /// Custom writer using the same wrapper rule as the generic list overload. A message with
        /// no SpecificationId is skipped entirely. An id missing from the dictionary gives a null
        /// specification, and the builders then fall back to the message's own names.
        /// specifications must be non-null whenever any message has a SpecificationId, since it is
        /// read without a null check.
        /// </summary>
        public static XmlDocument WriteXmlMessageCustom(List<Message.Message> messageList, Dictionary<string, SpecificationDefinition> specifications)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode messagesTitleNode = null;

            if (messageList != null)
            {
                try
                {
                    if (messageList.Count > 1)
                    {
                        string title = ResourceUtil.GetResource(Resource.ResourceManager, "lblMultipleMessageTitle");
                        messagesTitleNode = xmlDoc.CreateElement(title);
                    }

                    foreach (Message.Message message  in messageList)
                    {
                        if(!string.IsNullOrEmpty(message.SpecificationId))
                        {
                            SpecificationDefinition specification = specifications.ContainsKey(message.SpecificationId) ? specifications[message.SpecificationId] : null;	

                            XmlNode messageNode = BuildMessageNodeCustom(xmlDoc, message, specification);

                            if (messageNode != null)
                            {
                                if (messagesTitleNode != null)
                                {
                                    messagesTitleNode.AppendChild(messageNode);
                                }
                                else
                                {
                                    xmlDoc.AppendChild(messageNode);
                                }
                            }
                        }
                        
                    }

                    if(messagesTitleNode != null)
                    {
                        xmlDoc.AppendChild(messagesTitleNode);
                    }   
                }
                catch (Exception e)
                {
                    ErrorUtil.LogError(e);
                    throw new XmlMessageWriterException(e.Message, e, xmlDoc, typeof(List<Message.Message>), messageList, (messagesTitleNode != null ? messagesTitleNode : xmlDoc));
                }
            }
            
            return xmlDoc;
        }

        /// <summary>
        /// Returns null for a null message or an empty Name. The element name keeps only ASCII
        /// letters, digits and underscores, and other characters are removed rather than replaced:
        /// "ADT^A01" becomes "ADTA01".
        /// </summary>
        private static XmlNode BuildMessageNode(XmlDocument xmlDoc, Message.Message message, HashSet<string> specialSegment)
        {
            XmlNode messageNode = null;

            if (message != null && !string.IsNullOrEmpty(message.Name))
            {
                try
                {
                    string messageName = Regex.Replace(message.Name, "[^a-zA-Z0-9_]", string.Empty);
                    messageNode = xmlDoc.CreateElement(messageName);

                    if (message.Segments != null)
                    {
                        foreach (Segment segment in message.Segments)
                        {
                            // Segments whose name is not in the allowed set are left out with no
                            // error; specialSegment is read without a null check.
                            if (specialSegment.Contains(segment.Name))
                            {
                                XmlNode segmentNode = BuildSegmentNode(xmlDoc, message, segment);

                                if (segmentNode != null)
                                {
                                    messageNode.AppendChild(segmentNode);
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    ErrorUtil.LogError(e);
                    throw new XmlMessageWriterException(e.Message, e, xmlDoc, typeof(Message.Message), message, messageNode);
                }
            }

            return messageNode;
        }

        /// <summary>
        /// Writes a segment only if its first three characters match the regex stored in the
        /// resource regSegmentNameFormat. A name shorter than three characters, or one that fails
        /// the match, returns null, and the caller then drops the segment.
        /// </summary>
        private static XmlNode BuildSegmentNode(XmlDocument xmlDoc, Message.Message message, Segment segment)
        {
            XmlNode segmentNode = null;

            if (segment != null && !string.IsNullOrEmpty(segment.Name))
            {
                try
                {
                    string titleFormat = ResourceUtil.GetResource(Resource.ResourceManager, "regSegmentNameFormat");

                    if (segment.Name.Length >= 3 && Regex.Match(segment.Name.Substring(0, 3), titleFormat).Success)
                    {
                        // The element is named after the whole trimmed segment name, passed
                        // through XmlUtil.SanitizeXmlString, not just the three characters that
                        // were matched.
                        segmentNode = xmlDoc.CreateElement(XmlUtil.SanitizeXmlString(segment.Name.Trim()));

                        // Create the fields
                        if (!string.IsNullOrEmpty(segment.Value))
                        {
                            // When the segment carries raw text, its fields are parsed again from
                            // that text using the owning message's delimiters, so the written
                            // fields come from Value. Parsing happens on a new Segment built from
                            // the original, not on the object held in message.Segments.
                            segment = new Segment(segment);
                            HL7MessageReader.ProcessSegment(segment, segment.Value, message.FieldDelimiter, message.ComponentDelimiter,
                            message.RepeatDelimiter, message.SubComponentDelimiter, message.EscapeDelimiter);
                        }

                        // With no fields, the segment is still written as an empty element.
                        if (segment.ContainsField)
                        {
                            foreach (Field field in segment.Fields)
                            {
                                XmlNode fieldNode = BuildFieldNode(xmlDoc, field);

                                if (fieldNode != null)
                                {
                                    segmentNode.AppendChild(fieldNode);
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    ErrorUtil.LogError(e);
                    throw new XmlMessageWriterException(e.Message, e, xmlDoc, typeof(Segment), segment, segmentNode);
                }
            }

            return segmentNode;
        }

        /// <summary>
        /// Field element named by its sanitized Name. If the field has children, only its
        /// components are written and the field's own Value is ignored; otherwise Value becomes the
        /// text. A null or empty Value leaves an empty element.
        /// </summary>
        private static XmlNode BuildFieldNode(XmlDocument xmlDoc, Field field)
        {
            XmlNode fieldNode = null;

            if(field != null  && !string.IsNullOrEmpty(field.Name))
            {
                try
                {
                    fieldNode = xmlDoc.CreateElement(XmlUtil.SanitizeXmlString(field.Name));

                    // check whether the value is present as a sub-element
                    if (field.HasChildren)
                    {
                        foreach (Component component in field.Components)
                        {
                            XmlNode componentNode = BuildComponentNode(xmlDoc, component);

                            if (componentNode != null)
                            {
                                fieldNode.AppendChild(componentNode);
                            }
                        }
                    }
                    else if (!string.IsNullOrEmpty(field.Value))
                    {
                        fieldNode.InnerText = XmlUtil.SanitizeXmlString(field.Value);
                    }
                }
                catch (Exception e)
                {
                    ErrorUtil.LogError(e);
                    throw new XmlMessageWriterException(e.Message, e, xmlDoc, typeof(Field), field, fieldNode);
                }
            }

            return fieldNode;
        }

        /// <summary>
        /// Same rule one level down: subcomponents replace the component's own Value when present,
        /// and a component with an empty Name is dropped.
        /// </summary>
        private static XmlNode BuildComponentNode(XmlDocument xmlDoc, Component component)
        {
            XmlNode componentNode = null;

            if(component != null  && !string.IsNullOrEmpty(component.Name))
            {
                try
                {
                    componentNode = xmlDoc.CreateElement(XmlUtil.SanitizeXmlString(component.Name));

                    if (component.HasChildren)
                    {
                        foreach (SubComponent subComponent in component.SubComponents)
                        {
                            XmlNode subComponentNode = BuildSubComponentNode(xmlDoc, subComponent);

                            if (subComponentNode != null)
                            {
                                componentNode.AppendChild(subComponentNode);
                            }
                        }
                    }
                    else if (!string.IsNullOrEmpty(component.Value))
                    {
                        componentNode.InnerText = XmlUtil.SanitizeXmlString(component.Value);
                    }
                }
                catch (Exception e)
                {
                    ErrorUtil.LogError(e);
                    throw new XmlMessageWriterException(e.Message, e, xmlDoc, typeof(Component), component, componentNode);
                }
            }

            return componentNode;
        }

        /// <summary>
        /// Leaf level: writes only sanitized text, and a subcomponent with an empty Name returns
        /// null and is dropped by BuildComponentNode.
        /// </summary>
        private static XmlNode BuildSubComponentNode(XmlDocument xmlDoc, SubComponent subComponent)
        {
            XmlNode subComponentNode = null;

            if(subComponent != null  && !string.IsNullOrEmpty(subComponent.Name))
            {
                try
                {
                    subComponentNode = xmlDoc.CreateElement(XmlUtil.SanitizeXmlString(subComponent.Name));

                    if (!string.IsNullOrEmpty(subComponent.Value))
                    {
                        subComponentNode.InnerText = XmlUtil.SanitizeXmlString(subComponent.Value);
                    }
                }
                catch (Exception e)
                {
                    ErrorUtil.LogError(e);
                    throw new XmlMessageWriterException(e.Message, e, xmlDoc, typeof(SubComponent), subComponent, subComponentNode);
                }
            }

            return subComponentNode;
        }

        /// <summary>
        /// Names the message element from the definition's EventDesc when one exists, otherwise
        /// from message.Name. Characters outside ASCII letters, digits and underscore are replaced
        /// by "_", so "ADT^A01" becomes "ADT_A01". Unlike the generic builder, it takes no segment
        /// whitelist and passes every segment down.
        /// </summary>
        private static XmlNode BuildMessageNodeCustom(XmlDocument xmlDoc, Message.Message message, SpecificationDefinition specificationDefinition)
        {
            XmlNode messageNode = null;

            if(message != null  && !string.IsNullOrEmpty(message.Name))
            {
                try
                {
                    MessageDefinition messageDefinition = specificationDefinition != null ? specificationDefinition.GetMessage(message.Name) : null;
                    string messageDesc = messageDefinition != null && !string.IsNullOrEmpty(messageDefinition.EventDesc) ? messageDefinition.EventDesc : message.Name;
                    
                    messageDesc = Regex.Replace(messageDesc, "[^a-zA-Z0-9_]", "_");
                    messageNode = xmlDoc.CreateElement(messageDesc);

                    XmlAttribute attMsgStructID = xmlDoc.CreateAttribute("MsgStructID");
                    // MsgStructID records the definition's structure id, or the raw message name
                    // when the message has no definition in this specification.
                    attMsgStructID.Value = messageDefinition != null ? messageDefinition.MsgStructID : message.Name;
                    messageNode.Attributes.Append(attMsgStructID);

                    if (message.Segments != null)
                    {
                        foreach (Segment segment in message.Segments)
                        {
                            XmlNode segmentNode = BuildSegmentNodeCustom(xmlDoc, segment, specificationDefinition);

                            if (segmentNode != null)
                            {
                                messageNode.AppendChild(segmentNode);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    ErrorUtil.LogError(e);
                    throw new XmlMessageWriterException(e.Message, e, xmlDoc, typeof(Message.Message), message, messageNode);
                }
            }

            return messageNode;
        }

        /// <summary>
        /// Uses the same three-character regex gate as BuildSegmentNode but does not parse Value
        /// again; it writes segment.Fields as they already are. The name comes from the
        /// definition's LongName if set, otherwise segment.Name, and dots are kept as well as
        /// letters, digits and underscores.
        /// </summary>
        private static XmlNode BuildSegmentNodeCustom(XmlDocument xmlDoc, Segment segment, SpecificationDefinition specificationDefinition)
        {
            XmlNode segmentNode = null;

            if(segment != null  && !string.IsNullOrEmpty(segment.Name))
            {
                try
                {
                    // Regular expression that describes the segment name
                    string titleFormat = ResourceUtil.GetResource(Resource.ResourceManager, "regSegmentNameFormat");

                    if (segment.Name.Length >= 3 && Regex.Match(segment.Name.Substring(0, 3), titleFormat).Success)
                    {
                        SegmentDefinition segmentDefinition = specificationDefinition != null ? specificationDefinition.GetSegment(segment.Name) : null;

                        string segmentName = segmentDefinition != null && !string.IsNullOrEmpty(segmentDefinition.LongName) ? segmentDefinition.LongName : segment.Name;
                        segmentName = Regex.Replace(segmentName, "[^a-zA-Z0-9_.]", "_");
                        segmentNode = xmlDoc.CreateElement(segmentName.Trim());                        

                        // segment id
                        XmlAttribute attSegmentId = xmlDoc.CreateAttribute("SegmentId");
                        // SegmentId falls back in order: the definition's SegmentId, then the
                        // definition's Name, and segment.Name only when no definition was found.
                        attSegmentId.Value = segmentDefinition != null ? (string.IsNullOrEmpty(segmentDefinition.SegmentId) ? segmentDefinition.Name : segmentDefinition.SegmentId) : segment.Name;
                        segmentNode.Attributes.Append(attSegmentId);

                        if (segment.Fields != null)
                        {
                            int fieldPosition = 0;

                            foreach (Field field in segment.Fields)
                            {
                                // Fields are matched to definitions by their 1-based Position, not
                                // by order in the list: Position 3 with five references reads
                                // FieldReferences[2], while Position 7 with five references finds
                                // no link and falls back to field.Name with an empty data type.
                                // Only the upper bound is checked, so Position must be at least 1
                                // whenever the definition has FieldReferences.
                                fieldPosition = field.Position;

                                FieldLink fieldLink = segmentDefinition != null && segmentDefinition.FieldReferences != null && segmentDefinition.FieldReferences.Count > fieldPosition - 1 ? segmentDefinition.FieldReferences[fieldPosition - 1] : null;
                                // The field's data type is the key BuildFieldNodeCustom uses to
                                // look up the FieldDefinition that names its components.
                                string fieldLinkDataType = fieldLink != null ? fieldLink.DataType : string.Empty;
                                string fieldLinkName = fieldLink != null ? fieldLink.Name : field.Name;

                                XmlNode fieldNode = BuildFieldNodeCustom(xmlDoc, field, fieldLinkDataType, fieldLinkName, specificationDefinition);

                                if (fieldNode != null)
                                {
                                    segmentNode.AppendChild(fieldNode);
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    ErrorUtil.LogError(e);
                    throw new XmlMessageWriterException(e.Message, e, xmlDoc, typeof(Segment), segment, segmentNode);
                }
            }

            return segmentNode;
        }

        /// <summary>
        /// Returns null when the resolved name is empty; this includes a matching link whose Name
        /// is empty, so such a field is dropped even though the field itself exists. Text values
        /// are assigned as they are, without the SanitizeXmlString pass the generic builders use.
        /// </summary>
        private static XmlNode BuildFieldNodeCustom(XmlDocument xmlDoc, Field field, string fieldLinkDataType, string fieldLinkName, SpecificationDefinition specificationDefinition)
        {
            XmlNode fieldNode = null;

            if(field != null  && !string.IsNullOrEmpty(fieldLinkName))
            {
                try
                {
                    FieldDefinition fieldDefinition = !string.IsNullOrEmpty(fieldLinkDataType) && specificationDefinition != null ? specificationDefinition.GetField(fieldLinkDataType) : null;
                    
                    fieldLinkName = Regex.Replace(fieldLinkName, "[^a-zA-Z0-9_.]", "_");
                    fieldNode = xmlDoc.CreateElement(fieldLinkName);

                    // Unlike the generic BuildFieldNode, the test here is a non-empty Components
                    // list rather than HasChildren, and components replace the field's Value
                    // whenever any exist.
                    if (field.Components != null && field.Components.Count > 0)
                    {
                        for (int i = 0; i < field.Components.Count; i++)
                        {
                            Component component = field.Components[i];

                            // Components are matched by their 0-based index in the list: the
                            // second component (i = 1) takes FieldReferences[1] of the field's
                            // data-type definition, and indexes past the end fall back to
                            // component.Name.
                            FieldLink componentLink = fieldDefinition != null && fieldDefinition.FieldReferences != null && fieldDefinition.FieldReferences.Count > i ? fieldDefinition.FieldReferences[i] : null;
                            string componentLinkDataType = componentLink != null ? componentLink.DataType : string.Empty;
                            string componentLinkName = componentLink != null ? componentLink.Name : component.Name;

                            XmlNode componentNode = BuildComponentNodeCustom(xmlDoc, component, componentLinkDataType, componentLinkName, specificationDefinition);

                            if (componentNode != null)
                            {
                                fieldNode.AppendChild(componentNode);
                            }
                        }
                    }
                    else if (!string.IsNullOrEmpty(field.Value))
                    {
                        fieldNode.InnerText = field.Value;
                    }
                }
                catch (Exception e)
                {
                    ErrorUtil.LogError(e);
                    throw new XmlMessageWriterException(e.Message, e, xmlDoc, typeof(Field), field, fieldNode);
                }
            }

            return fieldNode;
        }

        /// <summary>
        /// Same pattern one level down: the component's data type gives the FieldDefinition whose
        /// references name the subcomponents, and a component with an empty resolved name is
        /// dropped.
        /// </summary>
        private static XmlNode BuildComponentNodeCustom(XmlDocument xmlDoc, Component component, string componentLinkDataType, string componentLinkName, SpecificationDefinition specificationDefinition)
        {
            XmlNode componentNode = null;

            if(component != null  && !string.IsNullOrEmpty(componentLinkName))
            {
                try
                {
                    FieldDefinition componentDefinition = !string.IsNullOrEmpty(componentLinkDataType) && specificationDefinition != null ? specificationDefinition.GetField(componentLinkDataType) : null;
                    
                    componentLinkName = Regex.Replace(componentLinkName, "[^a-zA-Z0-9_.]", "_");
                    componentNode = xmlDoc.CreateElement(componentLinkName);

                    if (component.SubComponents != null && component.SubComponents.Count > 0)
                    {
                        for (int i = 0; i < component.SubComponents.Count; i++)
                        {
                            SubComponent subComponent = component.SubComponents[i];

                            // Only the link's Name is used here; subcomponents are the last level,
                            // so their data type is not looked up.
                            FieldLink subComponentLink = componentDefinition != null && componentDefinition.FieldReferences != null && componentDefinition.FieldReferences.Count > i ? componentDefinition.FieldReferences[i] : null;
                            string subComponentLinkName = subComponentLink != null ? subComponentLink.Name : subComponent.Name;

                            XmlNode subComponentNode = BuildSubComponentNodeCustom(xmlDoc, subComponent, subComponentLinkName, specificationDefinition);

                            if (subComponentNode != null)
                            {
                                componentNode.AppendChild(subComponentNode);
                            }
                        }
                    }
                    else if (!string.IsNullOrEmpty(component.Value))
                    {
                        componentNode.InnerText = component.Value;
                    }
                }
                catch (Exception e)
                {
                    ErrorUtil.LogError(e);
                    throw new XmlMessageWriterException(e.Message, e, xmlDoc, typeof(Component), component, componentNode);
                }
            }

            return componentNode;
        }

        /// <summary>
        /// Leaf of the custom chain: element name comes from the resolved link name with disallowed
        /// characters replaced by "_", and any non-empty Value becomes its text unchanged.
        /// </summary>
        private static XmlNode BuildSubComponentNodeCustom(XmlDocument xmlDoc, SubComponent subComponent, string subComponentLinkName, SpecificationDefinition specificationDefinition)
        {
            XmlNode subComponentNode = null;

            if(subComponent != null  && !string.IsNullOrEmpty(subComponentLinkName))
            {
                try
                {
                    subComponentLinkName = Regex.Replace(subComponentLinkName, "[^a-zA-Z0-9_.]", "_");
                    subComponentNode = xmlDoc.CreateElement(subComponentLinkName);

                    if (!string.IsNullOrEmpty(subComponent.Value))
                    {
                        subComponentNode.InnerText = subComponent.Value;
                    }
                }
                catch (Exception e)
                {
                    ErrorUtil.LogError(e);
                    throw new XmlMessageWriterException(e.Message, e, xmlDoc, typeof(SubComponent), subComponent, subComponentNode);
                }
            }

            return subComponentNode;
        }
    }
}

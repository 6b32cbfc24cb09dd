/*
 * Turns HL7 messages written as XML into Message objects made of segments, fields, components and
 * subcomponents, and can write them out again as ER7 text. Both public loaders first decide which
 * XML nodes are messages (the root itself or each of its children), then walk each one down four
 * levels with one builder per level. The plain builders keep the XML element names. The custom
 * builders rename fields, components and subcomponents by their position under the parent. Each
 * level logs a failure and wraps it with its node and partly built object before rethrowing.
 */
using Almevan.Shared.HL7.Message;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Almevan.Shared.HL7
{
    public class XmlMessageReader
    {
        /// <summary>
        /// Loads the file at the given path and parses it with the plain builders. Any failure
        /// while loading or parsing is logged and rethrown as XmlMessageReaderException, which
        /// carries the path and the document as far as it got.
        /// </summary>
        public static List<Message.Message> LoadHL7XmlMessage(string pathSource)
        {
            // Created before the try so the catch can pass the document, even a partly loaded one,
            // to the exception.
            XmlDocument XMLdoc = new XmlDocument();
            try
            {
                XMLdoc.Load(pathSource);
                return LoadHL7XmlMessage(XMLdoc);
            }
            catch (Exception exception)
            {
                ErrorUtil.LogError(exception);

                throw new XmlMessageReaderException(exception.Message, exception, pathSource, XMLdoc);
            }
        }

        /// <summary>
        /// Returns null when the document or its root is null. Otherwise it returns a list,
        /// possibly empty, with one Message per message node, built by the plain builders that keep
        /// the XML element names.
        /// </summary>
        public static List<Message.Message> LoadHL7XmlMessage(XmlDocument xmlDoc)
        {
            List<Message.Message> messages = null;
            if (xmlDoc != null && xmlDoc.DocumentElement != null)
            {
                List<XmlNode> messagesNodes = new List<XmlNode>();
                bool multipleMsg = false;
                // Both names come from resources. The header name is used as a relative XPath, so
                // SelectNodes on a node finds only its direct children with that name.
                string messageHeaderSegmentName = ResourceUtil.GetResource(HL7.Resources.Resource.ResourceManager, "namMessageHeaderSegmentName");
                string msgMultipleMessages = ResourceUtil.GetResource(HL7.Resources.Resource.ResourceManager, "namMultipleMessageName");

                // The document counts as holding several messages when any child of the root has a
                // header child of its own.
                foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes)
                {
                    if (node.SelectNodes(messageHeaderSegmentName).Count > 0)
                        multipleMsg = true;
                }

                // Each child of the root is a message when the root has the container name, or
                // when the headers sit one level down and the root has none of its own. Example: a
                // root whose three children each hold a header gives three message nodes.
                if (xmlDoc.DocumentElement.Name.Equals(msgMultipleMessages) || (multipleMsg && xmlDoc.DocumentElement.SelectNodes(messageHeaderSegmentName).Count < 1))
                {
                    // Every child node is taken, not only those that hold a header, so each child
                    // goes through BuildMessageELement.
                    messagesNodes = XmlUtil.GetListFromXmlNodeList(xmlDoc.DocumentElement.ChildNodes);
                }
                else if (xmlDoc.DocumentElement.SelectNodes(messageHeaderSegmentName).Count > 0)
                {
                    // A root that holds a header directly is read as a single message, even when
                    // its children hold headers too.
                    messagesNodes.Add(xmlDoc.DocumentElement);
                }
                else if (!multipleMsg)
                {
                    // A root with no header at either level is still read as a single message.
                    messagesNodes.Add(xmlDoc.DocumentElement);
                }
                else
                {
                    throw new XmlMessageReaderException(ResourceUtil.GetResource(HL7.Resources.Resource.ResourceManager, "msgInvalidHL7_XmlMessageFile"), null, xmlDoc, xmlDoc.DocumentElement);
                }

                messages = new List<Message.Message>();
                // Building stops at the first message that fails. The error is logged and rethrown
                // with the document and the failing node, and the messages built before it are not
                // returned.
                foreach (XmlNode messageNode in messagesNodes)
                {
                    try
                    {
                        Message.Message message = BuildMessageELement(messageNode);
                        if (message != null)
                        {
                            messages.Add(message);
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorUtil.LogError(ex);

                        XmlMessageReaderException xmlMessageReaderException = new XmlMessageReaderException(ex.Message, ex, xmlDoc, messageNode);
                        throw xmlMessageReaderException;
                    }
                }
            }

            return messages;
        }

        /// <summary>
        /// Chooses message nodes exactly as LoadHL7XmlMessage does, but builds each one with the
        /// custom builders, so names below segment level are rebuilt from position.
        /// </summary>
        public static List<Message.Message> LoadXmlMessage(XmlDocument xmlDoc)
        {
            List<Message.Message> messages = null;
            if (xmlDoc != null && xmlDoc.DocumentElement != null)
            {
                List<XmlNode> messagesNodes = new List<XmlNode>();
                bool multipleMsg = false;
                string messageHeaderSegmentName = ResourceUtil.GetResource(HL7.Resources.Resource.ResourceManager, "namMessageHeaderSegmentName");
                string msgMultipleMessages = ResourceUtil.GetResource(HL7.Resources.Resource.ResourceManager, "namMultipleMessageName");

                foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes)
                {
                    if (node.SelectNodes(messageHeaderSegmentName).Count > 0)
                        multipleMsg = true;
                }

                if (xmlDoc.DocumentElement.Name.Equals(msgMultipleMessages) || (multipleMsg && xmlDoc.DocumentElement.SelectNodes(messageHeaderSegmentName).Count < 1))
                {
                    messagesNodes = XmlUtil.GetListFromXmlNodeList(xmlDoc.DocumentElement.ChildNodes);
                }
                else if (xmlDoc.DocumentElement.SelectNodes(messageHeaderSegmentName).Count > 0)
                {
                    messagesNodes.Add(xmlDoc.DocumentElement);
                }
                else if (!multipleMsg)
                {
                    messagesNodes.Add(xmlDoc.DocumentElement);
                }
                else
                {
                    throw new XmlMessageReaderException(ResourceUtil.GetResource(HL7.Resources.Resource.ResourceManager, "msgInvalidHL7_XmlMessageFile"), null, xmlDoc, xmlDoc.DocumentElement);
                }

                messages = new List<Message.Message>();
                foreach (XmlNode messageNode in messagesNodes)
                {
                    try
                    {
                        Message.Message message = BuildMessageELementCustom(messageNode);
                        if (message != null)
                        {
                            messages.Add(message);
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorUtil.LogError(ex);

                        XmlMessageReaderException xmlMessageReaderException = new XmlMessageReaderException(ex.Message, ex, xmlDoc, messageNode);
                        throw xmlMessageReaderException;
                    }
                }
            }

            return messages;
        }

        /// <summary>
        /// Parses with LoadHL7XmlMessage and writes each message with HL7MessageWriter. A null
        /// document, an empty result or any failure (logged here) gives an empty string instead of
        /// an exception.
        /// </summary>
        public static string TransferHL7XmlToER7(XmlDocument xml)
        {
            if (xml != null)
            {
                try
                {
                    List<Message.Message> messages = LoadHL7XmlMessage(xml);
                    if (messages != null && messages.Count > 0)
                    {
                        System.Text.StringBuilder hl7MsgContent = new System.Text.StringBuilder();
                        for (int i = 0; i < messages.Count; i++)
                        {
                            // AppendLine puts a line break after every message, the last one
                            // included.
                            hl7MsgContent.AppendLine(HL7MessageWriter.WriteHL7Message(messages[i]));
                        }
                        return hl7MsgContent.ToString();
                    }
                }
                catch (Exception ex)
                {
                    // The exception is logged again here, after the loaders have already logged
                    // it, and then dropped.
                    ErrorUtil.LogError(ex);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Same as TransferHL7XmlToER7, but parses with LoadXmlMessage, so the written message
        /// carries the positional names.
        /// </summary>
        public static string TransferXmlToER7(XmlDocument xml)
        {
            if (xml != null)
            {
                try
                {
                    List<Message.Message> messages = LoadXmlMessage(xml);
                    if (messages != null && messages.Count > 0)
                    {
                        System.Text.StringBuilder hl7MsgContent = new System.Text.StringBuilder();
                        for (int i = 0; i < messages.Count; i++)
                        {
                            hl7MsgContent.AppendLine(HL7MessageWriter.WriteHL7Message(messages[i]));
                        }
                        return hl7MsgContent.ToString();
                    }
                }
                catch (Exception ex)
                {
                    ErrorUtil.LogError(ex);
                }
            }

            return string.Empty;
        }

        #region Private Methods

        /// <summary>
        /// Builds a Message whose segments are the node's children in document order. A null node
        /// gives null.
        /// </summary>
        private static Message.Message BuildMessageELement(XmlNode messageNode)
        {
            Message.Message message = null;
            if (messageNode != null)
            {
                try
                {
                    message = new Message.Message();

                    foreach (XmlNode segmentNode in messageNode.ChildNodes)
                    {
                        Segment segment = BuildSegmentElement(segmentNode);
                        if (segment != null)
                        {
                            // Segments is created only when the first segment arrives, so a
                            // message with no children keeps a null list rather than an empty one.
                            if (message.Segments == null)
                            {
                                message.Segments = new List<Segment>();
                            }
                            message.Segments.Add(segment);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorUtil.LogError(ex);

                    // A failure from any lower level is logged again here and wrapped once more,
                    // together with this node, the Message type and the message as far as it was
                    // built.
                    XmlMessageReaderException xmlMessageReaderException = new XmlMessageReaderException(ex.Message, ex, messageNode, typeof(Message.Message), message);
                    throw xmlMessageReaderException;
                }
            }

            return message;
        }

        /// <summary>
        /// Each child of the segment node becomes a field. The segment keeps the element name as
        /// its name.
        /// </summary>
        private static Segment BuildSegmentElement(XmlNode segmentNode)
        {
            Segment segment = null;
            if (segmentNode != null)
            {
                try
                {
                    segment = new Segment();
                    segment.Name = segmentNode.Name;

                    foreach (XmlNode fieldNode in segmentNode.ChildNodes)
                    {
                        Field field = BuildFieldElement(fieldNode);
                        if (field != null)
                        {
                            if (segment.Fields == null)
                            {
                                segment.Fields = new List<Field>();
                            }
                            segment.Fields.Add(field);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorUtil.LogError(ex);

                    XmlMessageReaderException xmlMessageReaderException = new XmlMessageReaderException(ex.Message, ex, segmentNode, typeof(Segment), segment);
                    throw xmlMessageReaderException;
                }
            }

            return segment;
        }

        /// <summary>
        /// A field with no children, or whose first child is text, takes its inner text as its
        /// value. Otherwise each child becomes a component and Value stays unset.
        /// </summary>
        private static Field BuildFieldElement(XmlNode fieldNode)
        {
            Field field = null;
            if (fieldNode != null)
            {
                try
                {
                    field = new Field();
                    field.Name = fieldNode.Name;
                    // InnerText joins the text of all descendants, so when the first child is
                    // text, any later child elements are flattened into the one value.
                    if (fieldNode.ChildNodes.Count == 0 || fieldNode.FirstChild.NodeType == XmlNodeType.Text)
                    {
                        field.Value = ReplaceUC(fieldNode.InnerText);
                    }
                    else
                    {
                        foreach (XmlNode componentNode in fieldNode.ChildNodes)
                        {
                            Component component = BuildComponentElement(componentNode);
                            if (component != null)
                            {
                                if (field.Components == null)
                                {
                                    field.Components = new List<Component>();
                                }
                                field.Components.Add(component);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorUtil.LogError(ex);

                    XmlMessageReaderException xmlMessageReaderException = new XmlMessageReaderException(ex.Message, ex, fieldNode, typeof(Field), field);
                    throw xmlMessageReaderException;
                }
            }

            return field;
        }

        /// <summary>
        /// Applies the same value-or-children rule as BuildFieldElement, one level down, and lazily
        /// creates SubComponents in the same way.
        /// </summary>
        private static Component BuildComponentElement(XmlNode componentNode)
        {
            Component component = null;
            if (componentNode != null)
            {
                try
                {
                    component = new Component();
                    component.Name = componentNode.Name;
                    if (componentNode.ChildNodes.Count == 0 || componentNode.FirstChild.NodeType == XmlNodeType.Text)
                    {
                        component.Value = ReplaceUC(componentNode.InnerText);
                    }
                    else
                    {
                        foreach (XmlNode subComponentNode in componentNode.ChildNodes)
                        {
                            SubComponent subComponent = BuildSubComponentElement(subComponentNode);
                            if (subComponent != null)
                            {
                                if (component.SubComponents == null)
                                {
                                    component.SubComponents = new List<SubComponent>();
                                }
                                component.SubComponents.Add(subComponent);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorUtil.LogError(ex);

                    XmlMessageReaderException xmlMessageReaderException = new XmlMessageReaderException(ex.Message, ex, componentNode, typeof(Component), component);
                    throw xmlMessageReaderException;
                }
            }

            return component;
        }

        /// <summary>
        /// Last level. A subcomponent gets a value only from text. When its first child is an
        /// element, nothing below it is read and Value stays unset.
        /// </summary>
        private static SubComponent BuildSubComponentElement(XmlNode subComponentNode)
        {
            SubComponent subComponent = null;
            if (subComponentNode != null)
            {
                try
                {
                    subComponent = new SubComponent();
                    subComponent.Name = subComponentNode.Name;
                    if (subComponentNode.ChildNodes.Count == 0 || subComponentNode.FirstChild.NodeType == XmlNodeType.Text)
                    {
                        subComponent.Value = ReplaceUC(subComponentNode.InnerText);
                    }
                }
                catch (Exception ex)
                {
                    ErrorUtil.LogError(ex);

                    XmlMessageReaderException xmlMessageReaderException = new XmlMessageReaderException(ex.Message, ex, subComponentNode, typeof(SubComponent), subComponent);
                    throw xmlMessageReaderException;
                }
            }

            return subComponent;
        }
        
        /// <summary>
        /// Removes every line feed, carriage return and tab, then trims whitespace at both ends.
        /// Inner spaces are kept. Example: "  12\n\t34 " becomes "1234".
        /// </summary>
        private static string ReplaceUC(string text)
        {
            return text.Replace("\n", string.Empty).Replace("\r", string.Empty).Replace("\t", string.Empty).TrimStart().TrimEnd();
        }

        /// <summary>
        /// Works like BuildMessageELement, but builds each child with BuildSegmentElementCustom.
        /// </summary>
        private static Message.Message BuildMessageELementCustom(XmlNode messageNode)
        {
            Message.Message message = null;
            if (messageNode != null)
            {
                try
                {
                    message = new Message.Message();
                    XmlAttribute attributeMsgStructID = CollectionUtil.GetListFromEnumerator<XmlAttribute>(messageNode.Attributes.GetEnumerator()).Where(a => a.Name == "MsgStructID").FirstOrDefault();
                    foreach (XmlNode segmentNode in messageNode.ChildNodes)
                    {
                        Segment segment = BuildSegmentElementCustom(segmentNode);
                        if (segment != null)
                        {
                            if (message.Segments == null)
                            {
                                message.Segments = new List<Segment>();
                            }
                            message.Segments.Add(segment);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorUtil.LogError(ex);

                    XmlMessageReaderException xmlMessageReaderException = new XmlMessageReaderException(ex.Message, ex, messageNode, typeof(Message.Message), message);
                    throw xmlMessageReaderException;
                }
            }

            return message;
        }

        /// <summary>
        /// The segment name comes from a SegmentId attribute when the node has one, and from the
        /// element name otherwise. That name then prefixes every field name.
        /// </summary>
        private static Segment BuildSegmentElementCustom(XmlNode segmentNode)
        {
            Segment segment = null;
            if (segmentNode != null)
            {
                try
                {
                    segment = new Segment();
                    // Attributes is null for nodes that are not elements, such as text or
                    // comments, so those fall back to their node name.
                    XmlAttribute attributeSegmentId = segmentNode.Attributes == null ? null : CollectionUtil.GetListFromEnumerator<XmlAttribute>(segmentNode.Attributes.GetEnumerator()).Where(a => a.Name == "SegmentId").FirstOrDefault();
                    if (attributeSegmentId != null)
                    {
                        segment.Name = attributeSegmentId.Value;
                    }
                    else
                    {
                        segment.Name = segmentNode.Name;
                    }

                    // Fields are numbered from 1. Consecutive children with the same element name
                    // share one number, so repeats of a field keep one position. Example: in
                    // segment PID, children A, A, B, A become PID.1, PID.1, PID.2, PID.3.
                    string lastNodeName = string.Empty;
                    int fieldIndex = 0;
                    foreach (XmlNode fieldNode in segmentNode.ChildNodes)
                    {
                        Field field = BuildFieldElementCustom(fieldNode);
                        if (field != null)
                        {
                            // The comparison uses the field's element name. It is overwritten only
                            // after this block, so lastNodeName always holds an XML name, never a
                            // positional one.
                            if (field.Name != lastNodeName)
                            {
                                fieldIndex++;
                                lastNodeName = field.Name;
                            }

                            field.Name = segment.Name + "." + fieldIndex.ToString();

                            if (segment.Fields == null)
                            {
                                segment.Fields = new List<Field>();
                            }

                            segment.Fields.Add(field);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorUtil.LogError(ex);

                    XmlMessageReaderException xmlMessageReaderException = new XmlMessageReaderException(ex.Message, ex, segmentNode, typeof(Segment), segment);
                    throw xmlMessageReaderException;
                }
            }

            return segment;
        }

        /// <summary>
        /// Uses the same value rule as BuildFieldElement. Components are numbered under the field's
        /// name as it stands here, which is its element name, because the segment renames the field
        /// only after this returns. Example: a field element XAD with children X, Y gives
        /// components XAD.1 and XAD.2, while the field itself becomes PID.n.
        /// </summary>
        private static Field BuildFieldElementCustom(XmlNode fieldNode)
        {
            Field field = null;
            if (fieldNode != null)
            {
                try
                {
                    field = new Field();
                    field.Name = fieldNode.Name;
                    if (fieldNode.ChildNodes.Count == 0 || fieldNode.FirstChild.NodeType == XmlNodeType.Text)
                    {
                        field.Value = ReplaceUC(fieldNode.InnerText);
                    }
                    else
                    {
                        string lastNodeName = string.Empty;
                        int componentIndex = 0;
                        foreach (XmlNode componentNode in fieldNode.ChildNodes)
                        {
                            Component component = BuildComponentElementCustom(componentNode);
                            if (component != null)
                            {
                                // The rule for consecutive repeats is the same as for fields.
                                // Example: children C, C, D become 1, 1, 2.
                                if (component.Name != lastNodeName)
                                {
                                    componentIndex++;
                                    lastNodeName = component.Name;
                                }

                                component.Name = field.Name + "." + componentIndex.ToString();

                                if (field.Components == null)
                                {
                                    field.Components = new List<Component>();
                                }

                                field.Components.Add(component);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorUtil.LogError(ex);

                    XmlMessageReaderException xmlMessageReaderException = new XmlMessageReaderException(ex.Message, ex, fieldNode, typeof(Field), field);
                    throw xmlMessageReaderException;
                }
            }

            return field;
        }

        /// <summary>
        /// Same as BuildComponentElement, but subcomponents are numbered under the component's
        /// element name, because the field renames the component only after this returns.
        /// </summary>
        private static Component BuildComponentElementCustom(XmlNode componentNode)
        {
            Component component = null;
            if (componentNode != null)
            {
                try
                {
                    component = new Component();
                    component.Name = componentNode.Name;
                    if (componentNode.ChildNodes.Count == 0 || componentNode.FirstChild.NodeType == XmlNodeType.Text)
                    {
                        component.Value = ReplaceUC(componentNode.InnerText);
                    }
                    else
                    {
                        string lastNodeName = string.Empty;
                        int subComponentIndex = 0;
                        foreach (XmlNode subComponentNode in componentNode.ChildNodes)
                        {
                            SubComponent subComponent = BuildSubComponentElementCustom(subComponentNode);
                            if (subComponent != null)
                            {
                                // Repeated consecutive subcomponent names share an index here,
                                // just as fields do in BuildSegmentElementCustom.
                                if (subComponent.Name != lastNodeName)
                                {
                                    subComponentIndex++;
                                    lastNodeName = subComponent.Name;
                                }

                                subComponent.Name = component.Name + "." + subComponentIndex.ToString();

                                if (component.SubComponents == null)
                                {
                                    component.SubComponents = new List<SubComponent>();
                                }

                                component.SubComponents.Add(subComponent);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorUtil.LogError(ex);

                    XmlMessageReaderException xmlMessageReaderException = new XmlMessageReaderException(ex.Message, ex, componentNode, typeof(Component), component);
                    throw xmlMessageReaderException;
                }
            }

            return component;
        }

        /// <summary>
        /// Same as BuildSubComponentElement. The element name set here is used by the caller for
        /// the repeat check, and the caller then replaces it with the positional name.
        /// </summary>
        private static SubComponent BuildSubComponentElementCustom(XmlNode subComponentNode)
        {
            SubComponent subComponent = null;
            if (subComponentNode != null)
            {
                try
                {
                    subComponent = new SubComponent();
                    subComponent.Name = subComponentNode.Name;
                    if (subComponentNode.ChildNodes.Count == 0 || subComponentNode.FirstChild.NodeType == XmlNodeType.Text)
                    {
                        subComponent.Value = ReplaceUC(subComponentNode.InnerText);
                    }
                }
                catch (Exception ex)
                {
                    ErrorUtil.LogError(ex);

                    XmlMessageReaderException xmlMessageReaderException = new XmlMessageReaderException(ex.Message, ex, subComponentNode, typeof(SubComponent), subComponent);
                    throw xmlMessageReaderException;
                }
            }

            return subComponent;
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;

using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7
{
  /// <summary>
  /// Message Element Object.
  /// This class is used to store additional information about message Parent field, component or a sub-component.
  /// </summary>
  public class MessageElementPair
  {
    private string _content;

    public MessageElementPair()
    {
      _content = null;
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="message">Parent message object.</param>
    /// <param name="messagePointer">Message identification pointer.</param>
    /// <param name="element">Element Object.</param>
    public MessageElementPair(Message.Message message, MessagePointer messagePointer, object element)
    {
      Message = message;
      MessagePointer = messagePointer;
      Element = element;
      Count = 1;
    }

    /// <summary>
    /// Parent message object.
    /// </summary>
    public Message.Message Message { get; set; }

    /// <summary>
    /// Message identification pointer.
    /// </summary>
    public MessagePointer MessagePointer { get; set; }

    /// <summary>
    /// Field, Component or Sub-Component.
    /// </summary>
    public object Element { get; set; }

    /// <summary>
    /// Repeated occurrence count in the message.
    /// </summary>
    public int Count { get; set; }

    /// <summary>
    /// Element content.
    /// </summary>
    public string Content
    {
      get
      {
        string value = _content;
        if (_content == null)
        {
          if (Element != null)
          {
            value = GetContent(Element, FieldDelimiter, CharacterEncoding);

            // If there is a parent message we can store calculated value for further use
            // In other scenario we should alway calculate element content
            if (Message != null)
            {
              _content = value;
            }
          }
        }

        return value;
      }
      set
      {
        _content = value;
      }
    }

    /// <summary>
    /// Parent message name.
    /// </summary>
    public string MessageName
    {
      get
      {
        if (Message == null)
        {
          if (MessagePointer == null)
          {
            return string.Empty;
          }

          return MessagePointer.Name;
        }

        return Message.Name;
      }
    }

    /// <summary>
    /// Parent message field delimiter.
    /// </summary>
    public string FieldDelimiter
    {
      get
      {
        return GetFieldDelimiter(Message, MessagePointer);
      }
    }

    /// <summary>
    /// Parent message Escape Delimiter.
    /// </summary>
    public string EscapeDelimiter
    {
      get
      {
        if (Message == null)
        {
          if (MessagePointer == null)
          {
            return "\\";
          }

          return MessagePointer.EscapeDelimiter;
        }

        return Message.EscapeDelimiter;
      }
    }

    /// <summary>
    /// Parent message character encoding.
    /// </summary>
    public string CharacterEncoding
    {
      get
      {
        return GetCharacterEncoding(Message, MessagePointer);
      }
    }

    /// <summary>
    /// Parent message non-escaped characters.
    /// </summary>
    public List<char> NonEscapeCharacters
    {
      get
      {
        if (Message == null)
        {
          if (MessagePointer == null)
          {  
            return new List<char>();
          }

          return MessagePointer.NonEscapeCharacters;
        }

        return Message.NonEscapeCharacters;
      }
    }

    /// <summary>
    /// Get Element content.
    /// </summary>
    /// <param name="element">Field, component or sub-component object.</param>
    /// <param name="fieldDelimiter">Segment field delimiter.</param>
    /// <param name="characterEncoding">Message character encoding.</param>
    /// <returns>Element content</returns>
    public static string GetContent(object element, string fieldDelimiter, string characterEncoding)
    {
      if (element is Field)
      {
        return HL7MessageWriter.WriteField((Field)element, fieldDelimiter, characterEncoding);
      }
      else if (element is Component)
      {
        return HL7MessageWriter.WriteComponent((Component)element, characterEncoding);
      }
      else if (element is SubComponent)
      {
        return ((SubComponent)element).Value;
      }

      return string.Empty;
    }

    /// <summary>
    /// Get message field delimieter.
    /// </summary>
    /// <param name="message">Parent message object.</param>
    /// <param name="messagePointer">Message identification pointer.</param>
    /// <returns>Field delimiter</returns>
    public static string GetFieldDelimiter(Message.Message message, MessagePointer messagePointer)
    {
      if (message == null)
      {
        if (messagePointer == null)
        {
          return "|";
        }

        return messagePointer.FieldDelimiter;
      }

      return message.FieldDelimiter;
    }

    /// <summary>
    /// Get message character encoding.
    /// </summary>
    /// <param name="message">Parent message object.</param>
    /// <param name="messagePointer">Message identification pointer.</param>
    /// <returns>User Header Character Encoding.</returns>
    public static string GetCharacterEncoding(Message.Message message, MessagePointer messagePointer)
    {
      if (message == null)
      {
        if (messagePointer == null)
        {
          return "^~\\&";
        }

        return messagePointer.CharacterEncoding;
      }

      return message.CharacterEncoding;
    }

    /// <summary>
    /// Check if all fields are empty or contains null values.
    /// </summary>
    /// <param name="fieldList">Fields to check</param>
    /// <returns>True if all fields are empty or contains null values, otherwise returns false;</returns>
    public static bool CheckIfAllFieldAreEmpty(List<MessageElementPair> fieldList)
    {
      if (fieldList != null)
      {
        int numberOfEmptyFields = fieldList.Where<MessageElementPair>(f => (f.Element as Field).IsEmptyOrContainsNullValue).Count();
        if (numberOfEmptyFields == fieldList.Count)
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Check if all components are empty or contains null values.
    /// </summary>
    /// <param name="componentList">Components to check</param>
    /// <returns>True if all components are empty or contains null values, otherwise returns false;</returns>
    public static bool CheckIfAllComponentAreEmpty(List<MessageElementPair> componentList)
    {
      if (componentList != null)
      {
        int numberOfEmptyComponents = componentList.Where<MessageElementPair>(f => (f.Element as Component).IsEmptyOrContainsNullValue).Count();
        if (numberOfEmptyComponents == componentList.Count)
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Check if all sub-components are empty or contains null values.
    /// </summary>
    /// <param name="subComponentList">Sub-components to check</param>
    /// <returns>True if all sub-components are empty or contains null values, otherwise returns false;</returns>
    public static bool CheckIfAllSubComponentAreEmpty(List<MessageElementPair> subComponentList)
    {
      if (subComponentList != null)
      {
        int numberOfEmptyComponents = subComponentList.Where<MessageElementPair>(s => (s.Element as SubComponent).IsEmptyOrContainsNullValue).Count();
        if (numberOfEmptyComponents == subComponentList.Count)
        {
          return true;
        }
      }

      return false;
    }

    #region GetFieldList

    /// <summary>
    /// Extract list of field from message segments.
    /// </summary>
    /// <param name="segments">Message segments to extract fields (normal message case)</param>
    /// <param name="fieldPosition">Field position (zero-based)</param>
    /// <param name="groupOccurrence">Group field occurrence by name</param>
    /// <param name="usage">Field usage type</param>
    /// <param name="repeatable">Indicate if field is repeatable</param>
    /// <param name="missingElementNumber">Missing element number</param>
    /// <returns>List of fields (MessageElementPair object list)</returns>
    public static List<MessageElementPair> GetFieldList(List<MessageSegmentPair> segments, int fieldPosition, bool groupOccurrence, out UsageType usage, out bool repeatable, out int missingElementNumber)
    {
      List<MessageElementPair> fieldList = new List<MessageElementPair>();
      usage = UsageType.R;
      repeatable = false;
      missingElementNumber = 0;

      if (segments != null)
      {
        Dictionary<string, Dictionary<string, MessageElementPair>> existingContent = new Dictionary<string, Dictionary<string, MessageElementPair>>();
        foreach (MessageSegmentPair s in segments)
        {
          if (s.Segment != null)
          {
            GetFieldList(ref fieldList, ref existingContent, s.Segment, s.Message, null, fieldPosition, groupOccurrence, ref usage, ref repeatable, ref missingElementNumber);
          }
        }
      }

      return fieldList;
    }

    /// <summary>
    /// Extract list of field from segment pointers.
    /// </summary>
    /// <param name="segmentPointers">Messages pointers to extract fields (OTS message case)</param>
    /// <param name="fieldPosition">Field position (zero-based)</param>
    /// <param name="groupOccurrence">Group field occurrence by name</param>
    /// <param name="usage">Field usage type</param>
    /// <param name="repeatable">Indicate if field is repeatable</param>
    /// <param name="missingElementNumber">Missing element number</param>
    /// <returns>List of fields (MessageElementPair object list)</returns>
    public static List<MessageElementPair> GetFieldList(List<MessageSegmentPointerPair> segmentPointers, int fieldPosition, bool groupOccurrence, out UsageType usage, out bool repeatable, out int missingElementNumber)
    {
      List<MessageElementPair> fieldList = new List<MessageElementPair>();
      usage = UsageType.R;
      repeatable = false;
      missingElementNumber = 0;

      if (segmentPointers != null)
      {
        Dictionary<string, Dictionary<string, MessageElementPair>> existingContent = new Dictionary<string, Dictionary<string, MessageElementPair>>();
        foreach (MessageSegmentPointerPair p in segmentPointers)
        {
          if (p.SegmentPointer != null)
          {
            if (p.SegmentPointer.MaxFieldId >= fieldPosition)
            {
              Segment s = p.SegmentPointer.GetSegmentObject();
              if (s != null)
              {
                GetFieldList(ref fieldList, ref existingContent, s, null, p.MessagePointer, fieldPosition, groupOccurrence, ref usage, ref repeatable, ref missingElementNumber);
              }
            }
            else
            {
              usage = UsageType.O;
              ++missingElementNumber;
            }
          }
        }
      }

      return fieldList;
    }

    /// <summary>
    /// Extract list of field from segment.
    /// </summary>
    /// <param name="result">List of fields (MessageElementPair objects)</param>
    /// <param name="existingContent">Already processed field content list</param>
    /// <param name="segment">Field parent segment</param>
    /// <param name="message">Field parent message</param>
    /// <param name="messagePointer">Field parent message pointer</param>
    /// <param name="fieldPosition">Field position (zero-based)</param>
    /// <param name="groupOccurrence">Group field occurrence by name</param>
    /// <param name="usage">Field usage type</param>
    /// <param name="repeatable">Indicate if field is repeatable</param>
    /// <param name="missingElementNumber">Missing element number</param>
    private static void GetFieldList(
      ref List<MessageElementPair> result,
      ref Dictionary<string, Dictionary<string, MessageElementPair>> existingContent,
      Segment segment,
      Message.Message message,
      MessagePointer messagePointer,
      int fieldPosition,
      bool groupOccurrence,
      ref UsageType usage,
      ref bool repeatable,
      ref int missingElementNumber)
    {
      if (segment != null)
      {
        List<Field> fields = segment.Fields;
        int fieldCount = 0;
        bool containsEmptyFields = false;
        if ((fields != null) && (fields.Count > 0))
        {
          bool fieldNumberExceeded = false;
          foreach (Field f in fields)
          {
            if (f.Position == fieldPosition)
            {
              fieldNumberExceeded = true;
              ++fieldCount;

              bool elementAdded = false;
              string content = string.Empty;
              string messageName = string.Empty;
              if (!containsEmptyFields && f.IsEmptyOrContainsNullValue)
              {
              containsEmptyFields = true;
              }

              if (groupOccurrence)
              {
                content = GetContent(f, GetFieldDelimiter(message, messagePointer), GetCharacterEncoding(message, messagePointer));
                messageName = message != null ? message.Name : messagePointer != null ? messagePointer.Name : string.Empty;
                if (existingContent.ContainsKey(content) && existingContent[content].ContainsKey(messageName))
                {
                  ++existingContent[content][messageName].Count;
                }
                else
                {
                  elementAdded = true;
                }
              }
              else
              {
                elementAdded = true;
              }

              if (elementAdded)
              {
                MessageElementPair element = new MessageElementPair(message, messagePointer, f);
                result.Add(element);
                if (groupOccurrence)
                {
                  if (!existingContent.ContainsKey(content))
                  {
                    existingContent.Add(content, new Dictionary<string, MessageElementPair>());
                  }
                  existingContent[content].Add(messageName, element);
                }
              }
            }
            else
            {
              if (fieldNumberExceeded)
              {
                break;
              }
            }
          }
        }

        if (fieldCount <= 0)
        {
          usage = UsageType.O;
          ++missingElementNumber;
        }
        else if (fieldCount > 1)
        {
          repeatable = true;
        }

        if ((usage == UsageType.R) && containsEmptyFields)
        {
          usage = UsageType.RE;
        }
      }
    }

    /// <summary>
    /// Get maximum length od field or total field (together with nested components and sub-components).
    /// </summary>
    /// <param name="elementList">Field list</param>
    /// <param name="fieldValueLength">Field length</param>
    /// <param name="totalFieldLength">Maximum total field length</param>
    public static void GetMaximumFieldLength(List<MessageElementPair> elementList, out int fieldValueLength, out int totalFieldLength )
    {
      fieldValueLength = 0;
      totalFieldLength = 0;

      if (elementList != null)
      {
        foreach (MessageElementPair element in elementList)
        {
          Field field = element.Element as Field;
          if(!string.IsNullOrEmpty(field.Value))
          {
            fieldValueLength = field.Value.Length > fieldValueLength ? field.Value.Length : fieldValueLength;
          }

          int lenght = GetMaximumTotalFieldLength(field);
          totalFieldLength = lenght > totalFieldLength ? lenght : totalFieldLength;
        }
      }
    }

    /// <summary>
    /// Get maximum total length of the field length (together with nested components and sub-components).
    /// </summary>
    /// <param name="field">Field</param>
    /// <returns>Total field length</returns>
    public static int GetMaximumTotalFieldLength(Field field)
    {
      int totalFieldLength = 0;

      if (field != null)
      {
        if (!string.IsNullOrEmpty(field.Value))
        {
          totalFieldLength += field.Value.Length;
        }

        if (field.Components != null)
        {
          for (int i = 0; i < field.Components.Count; i++)
          {
            Component component = field.Components[i];
            if (i > 0)
            {
              ++totalFieldLength;
            }

            if (!string.IsNullOrEmpty(component.Value))
            {
              totalFieldLength += component.Value.Length;
            }

            if (component.SubComponents != null)
            {
              for (int j = 0; j < component.SubComponents.Count; j++)
              {
                SubComponent subComponent = component.SubComponents[j];
                if (j > 0)
                {
                  ++totalFieldLength;
                }

                if(!subComponent.IsEmptyOrContainsNullValue)
                {
                  totalFieldLength += subComponent.Value.Length;
                }
              }
            }
          }
        }
      }

      return totalFieldLength;
    }

    /// <summary>
    /// Get maximum component quantity.
    /// </summary>
    /// <param name="elementList">Field list</param>
    /// <returns>Maximum component quantity.</returns>
    public static int GetMaximumComponentQuantity(List<MessageElementPair> elementList)
    {
      int maximumComponentQuantity = 0;

      if (elementList != null)
      {
        foreach (MessageElementPair element in elementList)
        {
          Field field = element.Element as Field;
          if (field.Components != null && field.Components.Count > 0)
          {
            maximumComponentQuantity = field.Components.Count > maximumComponentQuantity ? field.Components.Count : maximumComponentQuantity;
          }
          else
          {
            maximumComponentQuantity = 1 > maximumComponentQuantity ? 1 : maximumComponentQuantity;
          }
        }
      }

      return maximumComponentQuantity;
    }

    #endregion GetFieldList

    #region GetComponentList

    /// <summary>
    /// Get list of components from field.
    /// </summary>
    /// <param name="fieldList">Parent field list</param>
    /// <param name="componentPosition">Component position (zero based)</param>
    /// <param name="position">Component position in the reverse engineering properties</param>
    /// <param name="properties">Other component properties</param>
    /// <param name="usage">Components usage type</param>
    /// <param name="missingElementNumber">Missing element number</param>
    /// <returns>List of components</returns>
    public static List<MessageElementPair> GetComponentList(List<MessageElementPair> fieldList, int componentPosition, ReverseEngineeringComponentPosition position, ReverseEngineeringComponentProperties properties, out UsageType usage, out int missingElementNumber)
    {
      List<MessageElementPair> componentList = new List<MessageElementPair>();
      usage = UsageType.R;
      missingElementNumber = 0;
      if (fieldList != null && componentPosition >= 0)
      {
        foreach (MessageElementPair element in fieldList)
        {
          Field field = element.Element as Field;
          string content = string.Empty;
          bool containsEmptyContent = false;

          if (field.Components == null || field.Components.Count == 0)
          {
            if (componentPosition == 0)
            {
              content = field.Value;
              componentList.Add(new MessageElementPair(element.Message, element.MessagePointer, new Component() { Name = field.Name + ".1", Value = content}));
              containsEmptyContent = string.IsNullOrEmpty(content);

              continue;
            }
          }

          if (field.Components != null && field.Components.Count > componentPosition)
          {
            content = field.Components[componentPosition].Value;
            componentList.Add(new MessageElementPair(element.Message, element.MessagePointer, field.Components[componentPosition]));
          }
          else
          {
            usage = UsageType.O;
            missingElementNumber++;
            properties.SetUsage(element.MessageName, position, usage);
          }

          if (usage == UsageType.R && string.IsNullOrEmpty(content) && !containsEmptyContent)
          {
            usage = UsageType.RE;
            properties.SetUsage(element.MessageName, position, usage);
          }
        }
      }
    
      return componentList;
    }

    /// <summary>
    /// Get maximum length of the component or total component length (together with nested sub-components and new properties).
    /// </summary>
    /// <param name="componentList">Components list</param>
    /// <param name="componentPosition">Component position in the reverse engineering properties</param>
    /// <param name="componentProperties">Other component properties</param>
    /// <param name="componentValueLength">Component length</param>
    /// <param name="totalComponentLength">Maximum total component length</param>
    public static void GetMaximumComponentLength(List<MessageElementPair> componentList, ReverseEngineeringComponentPosition componentPosition, ReverseEngineeringComponentProperties componentProperties, out int componentValueLength, out int totalComponentLength)
    {
      componentValueLength = 0;
      totalComponentLength = 0;

      if (componentList != null)
      {
        foreach (MessageElementPair element in componentList)
        {
          Component component = element.Element as Component;
          if (!string.IsNullOrEmpty(component.Value) && component.Value.Length > componentValueLength)
          {
            componentValueLength = component.Value.Length;
            componentProperties.SetLength(element.MessageName, componentPosition, componentValueLength);
          }

          int length = GetMaximumTotalComponentLength(element);
          totalComponentLength = length > totalComponentLength ? length : totalComponentLength;
        }
      }
    }

    /// <summary>
    /// Get maximum length of the total component length (together with nested sub-components and new properties).
    /// </summary>
    /// <param name="component">Component element</param>
    /// <returns>Total component length</returns>
    public static int GetMaximumTotalComponentLength(MessageElementPair component)
    {
      int totalComponentLength = 0;

      if(component != null)
      {
        Component componentObj = component.Element as Component;

        if (!string.IsNullOrEmpty(componentObj.Value))
        {
          totalComponentLength += componentObj.Value.Length;
        }
        
        if (componentObj.SubComponents != null)
        { 
          for (int i = 0; i < componentObj.SubComponents.Count; i++)
          {
            SubComponent subComponent = componentObj.SubComponents[i];
            if (i > 0)
            {
              ++totalComponentLength;
            }

            if (!subComponent.IsEmptyOrContainsNullValue)
            {
              totalComponentLength += subComponent.Value.Length;
            }
          }
        }
      }

      return totalComponentLength;
    }

    #endregion GetComponentList

    #region GetSubComponentList

    /// <summary>
    /// Get maximum length of the sub-component.
    /// </summary>
    /// <param name="subComponentList">Sub-Components list</param>
    /// <param name="componentPosition">Component position in the reverse engineering properties</param>
    /// <param name="componentProperties">Other component properties</param>
    /// <param name="subComponentValueLength">Sub-Component length</param>
    public static void GetMaximumSubComponentLength(List<MessageElementPair> subComponentList, ReverseEngineeringComponentPosition componentPosition, ReverseEngineeringComponentProperties componentProperties, out int subComponentValueLength)
    {
      subComponentValueLength = 0;

      if (subComponentList != null)
      {
        foreach (MessageElementPair element in subComponentList)
        {
          SubComponent subComponent = element.Element as SubComponent;
          if (!string.IsNullOrEmpty(subComponent.Value) && subComponent.Value.Length > subComponentValueLength)
          {
            subComponentValueLength = subComponent.Value.Length;
            componentProperties.SetLength(componentPosition, subComponentValueLength);
          }
        }
      }
    }

    /// <summary>
    /// Get maximum sub-component quantity.
    /// </summary>
    /// <param name="componentList">Component list</param>
    /// <returns>Maximum sub-component quantity.</returns>
    public static int GetMaximumSubComponentQuantity(List<MessageElementPair> componentList)
    {
      int maximumSubComponentQuantity = 0;

      if (componentList != null)
      {
        foreach (MessageElementPair element in componentList)
        {
          Component component = element.Element as Component;
          if (component.SubComponents != null && component.SubComponents.Count > 0)
          {
            maximumSubComponentQuantity = component.SubComponents.Count > maximumSubComponentQuantity ? component.SubComponents.Count : maximumSubComponentQuantity;
          }
          else
          {
            maximumSubComponentQuantity = 1 > maximumSubComponentQuantity ? 1 : maximumSubComponentQuantity;
          }
        }
      }

      return maximumSubComponentQuantity;
    }

    /// <summary>
    /// Get list of sub-components from component.
    /// </summary>
    /// <param name="componentsList">Parent components list</param>
    /// <param name="subComponentPosition">Sub-component position (zero based)</param>
    /// <param name="position">Component position in the reverse engineering properties</param>
    /// <param name="properties">Other component properties</param>
    /// <param name="usage">Sub-components usage type</param>
    /// <param name="missingElementNumber">Missing element number</param>
    /// <returns>List of sub-components</returns>
    public static List<MessageElementPair> GetSubComponentList(List<MessageElementPair> componentsList, int subComponentPosition, ReverseEngineeringComponentPosition position, ReverseEngineeringComponentProperties properties, out UsageType usage, out int missingElementNumber)
    {
      List<MessageElementPair> subComponentList = new List<MessageElementPair>();
      usage = UsageType.R;
      missingElementNumber = 0;
      if (componentsList != null && subComponentPosition >= 0)
      {
        foreach (MessageElementPair element in componentsList)
        {
          Component component = element.Element as Component;
          string content = string.Empty;
          bool containsEmptyContent = false;

          if (component.SubComponents == null || component.SubComponents.Count == 0)
          {
            if (subComponentPosition == 0)
            {
              content = component.Value;
              subComponentList.Add(new MessageElementPair(element.Message, element.MessagePointer, new SubComponent() { Name = component.Name + ".1", Value = content }));
              containsEmptyContent = string.IsNullOrEmpty(content);

              continue;
            }
          }

          if (component.SubComponents != null && component.SubComponents.Count > subComponentPosition)
          {
            content = component.SubComponents[subComponentPosition].Value;
            subComponentList.Add(new MessageElementPair(element.Message, element.MessagePointer, component.SubComponents[subComponentPosition]));
          }
          else
          {
            usage = UsageType.O;
            missingElementNumber++;
            properties.SetUsage(element.MessageName, position, usage);
          }

          if (usage == UsageType.R && string.IsNullOrEmpty(content) && !containsEmptyContent)
          {
            usage = UsageType.O;
            properties.SetUsage(element.MessageName, position, usage);
          }
        }
      }

      return subComponentList;
    }

    #endregion GetSubComponentList
  }
}

/*
 * Builds and queries the editor tree for parsed HL7 messages, lining each message's segments up
 * against its definition from an optional specification. GetMessageRepresentation builds the
 * message level and the segment and group level in one pass, and may add placeholder nodes for
 * defined elements that have no data. Field, component and sub-component children are built only
 * on request, through ProcessSubNodes, which FindNodeFromObject calls as it moves down the tree.
 * BuildMissingContent uses FindParent to collect a node's ancestors, then builds template text for
 * the missing levels and works out a character offset in the raw message text where that text
 * goes.
 */
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Almevan.Shared.HL7.UI.Presentation
{
  using Message = Almevan.Shared.HL7.Message.Message;

  /// <summary>
  /// Holds only static members and no instance state; every method gets the specification, the
  /// show-empty flag and the set of usages to hide as arguments.
  /// </summary>
  public class HL7MessageTreeModel
  {
    /// <summary>
    /// Ranks the five element types from outermost to innermost. PerformDepthSearch compares these
    /// ranks: looking for a Field (3) from a Segment node (2) goes deeper because 3 &gt; 2, but
    /// looking for a Segment from a Field node stops. Any type missing from this map makes the
    /// lookup throw, so FindNodeFromObject&lt;T&gt; is only called with these five types.
    /// </summary>
    private static Dictionary<Type, int> OBJECT_DEPTH = new Dictionary<Type, int>()
    {
      { typeof(Message), 1 },
      { typeof(Segment), 2 },
      { typeof(Field), 3 },
      { typeof(Component), 4 },
      { typeof(SubComponent), 5 }
    };

    /// <summary>
    /// Builds one level of children for a segment, field or component node, so deeper levels can be
    /// built lazily. A node that already has ContainsNode set is left alone, which keeps repeated
    /// calls from adding duplicate children. Any other node type adds nothing.
    /// </summary>
    public static void ProcessSubNodes(BaseNode node, SpecificationDefinition specificationDefinition, bool showEmptyElements, HashSet<UsageType> usageTypeToHide)
    {
      if (node == null || node.ContainsNode)
        return;
      if (node is EditorSegmentTreeNode)
      {
        EditorSegmentTreeNode segmentTreeNode = (EditorSegmentTreeNode) node;
        foreach (EditorFieldTreeNode subNode in GetSegmentRepresentation(segmentTreeNode.Segment, segmentTreeNode.SegmentLink, segmentTreeNode.SegmentDefinition, specificationDefinition, showEmptyElements, usageTypeToHide))
          node.AddChild(subNode);
      }
      else if (node is EditorFieldTreeNode)
      {
        EditorFieldTreeNode fieldTreeNode = (EditorFieldTreeNode) node;
        foreach (EditorComponentTreeNode subNode in GetFieldRepresentation(fieldTreeNode.Field, fieldTreeNode.FieldLink, fieldTreeNode.FieldDefinition, fieldTreeNode.SegmentName, fieldTreeNode.FieldPosition, specificationDefinition, showEmptyElements, usageTypeToHide))
          node.AddChild(subNode);
      }
      else
      {
        // Sub-component nodes and other node types end here without children.
        if (!(node is EditorComponentTreeNode))
          return;
        EditorComponentTreeNode componentTreeNode = (EditorComponentTreeNode) node;
        foreach (EditorSubComponentTreeNode subNode in GetComponentRepresentation(componentTreeNode.Component, componentTreeNode.FieldLink, componentTreeNode.FieldDefinition, componentTreeNode.SegmentName, componentTreeNode.FieldPosition, componentTreeNode.ComponentPosition, specificationDefinition, showEmptyElements, usageTypeToHide))
          node.AddChild(subNode);
      }
    }

    /// <summary>
    /// Wraps each message in its own tree; a null list gives an empty list rather than an
    /// exception.
    /// </summary>
    public static List<EditorMessageTreeNode> GetMessagesRepresentation(List<Message> messages, SpecificationDefinition specificationDefinition, bool showEmptyElements, HashSet<UsageType> usageTypeToHide)
    {
      List<EditorMessageTreeNode> messageRepresentationList = new List<EditorMessageTreeNode>();
      if (messages != null)
      {
        foreach (Message message in messages)
          messageRepresentationList.Add(GetMessageRepresentation(message, specificationDefinition, showEmptyElements, usageTypeToHide));
      }
      return messageRepresentationList;
    }

    /// <summary>
    /// Walks the message's segments in order and aligns each with the next matching link in the
    /// message definition. A matched segment link consumes one segment, while a matched group link
    /// hands off to GetSegmentGroupLinkRepresentation, which consumes as many segments as the group
    /// covers through the shared index. For example, with links [MSH, EVN, PID] and segments MSH,
    /// PID, MSH matches link 0 and PID matches link 2; with showEmptyElements set, an EVN
    /// placeholder is added between them. Any failure is rethrown wrapped with the message.
    /// </summary>
    public static EditorMessageTreeNode GetMessageRepresentation(Message message, SpecificationDefinition specificationDefinition, bool showEmptyElements, HashSet<UsageType> usageTypeToHide)
    {
      try
      {
        // Without a specification, or with a structure ID it does not know, messageLinkList stays
        // null and every segment becomes a plain node with no link or definition.
        MessageDefinition messageDefinition = specificationDefinition?.GetMessage(message.MsgStructID);
        List<SegmentGroupOrSegmentLink> messageLinkList = messageDefinition?.GetChildrenList();
        List<MessageSegmentValidationError> messageSegmentValidationList = null;
        List<SegmentValidationPair> segmentValidationList = null;
        // Segment validation runs only when a definition exists; its results are handed to the
        // message node and are not used here.
        if (messageDefinition != null)
        {
          MessagePointer messagePointer = new MessagePointer(message);
          messageSegmentValidationList = messageDefinition.ValidateSegments(messagePointer.SegmentPointers, specificationDefinition, out segmentValidationList);
        }
        EditorMessageTreeNode newHL7Message = CreateHL7MessageNode(message, messageDefinition, specificationDefinition, messageSegmentValidationList, segmentValidationList);
        // nextLinkIndex is the first link not yet used, so each search for a match starts from it
        // and the order of links is kept.
        int nextLinkIndex = 0;
        int index = 0;
        while (index < message.Segments.Count)
        {
          Segment segment = message.Segments[index];
          SegmentGroupOrSegmentLink segmentLink = null;
          if (messageLinkList != null)
          {
            // Searches forward only, from nextLinkIndex, so links already passed are skipped in
            // the first attempt.
            int matchIndex = messageLinkList.FindIndex(nextLinkIndex, p => HL7MessageTreeModel.IsSegmentGroupOrSegmentLinkMatchSegmentName(specificationDefinition, p, segment.Name));
            // No forward match: the first match anywhere in the list may be used instead, which
            // lets a repeated segment or group match a link that came earlier.
            if (matchIndex == -1)
            {
              int firstMatchIndex = messageLinkList.FindIndex(p => HL7MessageTreeModel.IsSegmentGroupOrSegmentLinkMatchSegmentName(specificationDefinition, p, segment.Name));
              if (firstMatchIndex >= 0)
              {
                SegmentGroupOrSegmentLink groupOrSegmentLink = messageLinkList[firstMatchIndex];
                // Going back is allowed only for a group link, or for a segment link whose Max
                // does not parse to 1; a segment that may occur only once is not matched a second
                // time and falls through as unmatched.
                if (groupOrSegmentLink.IsSegmentGroupReference || groupOrSegmentLink.IsSegmentReference && groupOrSegmentLink.SegmentReference.Max.TryParseInt() != 1)
                  matchIndex = firstMatchIndex;
              }
            }
            if (matchIndex >= 0)
            {
              // A backward match (matchIndex below nextLinkIndex) neither adds placeholders nor
              // moves nextLinkIndex.
              if (nextLinkIndex <= matchIndex)
              {
                // The links skipped between the last match and this one had no segment, so they
                // appear as empty placeholders; links whose usage is hidden give null and are left
                // out.
                if (showEmptyElements)
                {
                  for (int index2 = nextLinkIndex; index2 < matchIndex; ++index2)
                  {
                    BaseNode representation = GetEmptySegmentGroupOrSegmentLinkRepresentation(messageLinkList[index2], specificationDefinition, usageTypeToHide);
                    if (representation != null)
                      newHL7Message.AddChild(representation);
                  }
                }
                // Moves past the matched link so the next segment searches after it.
                nextLinkIndex = matchIndex + 1;
              }
              // The link may be a segment link or a group link that contains a matching segment
              // somewhere inside it.
              segmentLink = messageLinkList[matchIndex];
            }
          }
          if (segmentLink != null)
          {
            if (segmentLink.IsSegmentReference)
            {
              // A segment with a hidden usage gets no node but still consumes its place in the
              // message; this needs usageTypeToHide to be non-null whenever a link matches.
              if (!usageTypeToHide.Contains(segmentLink.SegmentReference.Usage))
              {
                SegmentDefinition segmentDefinition = specificationDefinition.GetSegment(segmentLink.SegmentReference.Name);
                newHL7Message.AddChild(CreateSegmentNode(segment, index, segmentLink.SegmentReference, segmentDefinition));
              }
              // Only the segment branch moves the index here; the group branch moves it through
              // the ref argument.
              ++index;
            }
            else if (segmentLink.IsSegmentGroupReference)
            {
              // Consumes the segments that belong to the group, starting at the current one, and
              // leaves index at the first segment after it.
              EditorSegmentGroupTreeNode groupTreeNode = GetSegmentGroupLinkRepresentation(segmentLink.SegmentGroupReference, message.Segments, ref index, specificationDefinition, showEmptyElements, usageTypeToHide);
              // The group is built even when its usage is hidden, so its segments are still
              // consumed; only adding it to the tree is skipped.
              if (!usageTypeToHide.Contains(segmentLink.SegmentGroupReference.Usage))
                newHL7Message.AddChild(groupTreeNode);
            }
          }
          else
          {
            // A segment with no matching link, or with no definition available, is still shown,
            // with null link and definition and its position in the message.
            newHL7Message.AddChild(CreateSegmentNode(segment, index, null, null));
            ++index;
          }
        }
        // Links after the last match get trailing placeholders, in definition order.
        if (showEmptyElements && messageLinkList != null)
        {
          for (int linkIndex = nextLinkIndex; linkIndex < messageLinkList.Count; ++linkIndex)
          {
            BaseNode representation = GetEmptySegmentGroupOrSegmentLinkRepresentation(messageLinkList[linkIndex], specificationDefinition, usageTypeToHide);
            if (representation != null)
              newHL7Message.AddChild(representation);
          }
        }
        return newHL7Message;
      }
      catch (Exception ex)
      {
        // Wraps any failure with the message type and the message being built.
        throw new HL7MessageTreeModelCreationException(ex.Message, ex, null, typeof (Message), message);
      }
    }

    /// <summary>
    /// The six Is*Node checks test only the runtime node type; a null node gives false for each.
    /// </summary>
    public static bool IsMessageNode(BaseNode currentNode)
    {
      return currentNode is EditorMessageTreeNode;
    }

    public static bool IsSegmentGroupNode(BaseNode currentNode)
    {
      return currentNode is EditorSegmentGroupTreeNode;
    }

    public static bool IsSegmentNode(BaseNode currentNode)
    {
      return currentNode is EditorSegmentTreeNode;
    }

    public static bool IsFieldNode(BaseNode currentNode)
    {
      return currentNode is EditorFieldTreeNode;
    }

    public static bool IsComponentNode(BaseNode currentNode)
    {
      return currentNode is EditorComponentTreeNode;
    }

    public static bool IsSubComponentNode(BaseNode currentNode)
    {
      return currentNode is EditorSubComponentTreeNode;
    }

    /// <summary>
    /// Builds the text to insert for a node that stands for an element missing from the message,
    /// and works out where in messageContent it goes. The text is built from the innermost missing
    /// level outwards, each level prepended, so a missing field inside a missing segment starts
    /// with the segment ID. The offset is summed level by level: each HL7MessageReader search works
    /// on its parent's text, so its offsets are relative to that text. Without a message node the
    /// result is an empty string and indexInsertion stays at -1.
    /// </summary>
    public static string BuildMissingContent(
      BaseNode currentNode,
      string messageContent,
      out int indexInsertion)
    {
      indexInsertion = -1;
      StringBuilder missingContent = new StringBuilder();
      EditorMessageTreeNode messageTreeNode;
      EditorSegmentTreeNode segmentTreeNode;
      EditorFieldTreeNode fieldTreeNode;
      EditorComponentTreeNode componentTreeNode;
      EditorSubComponentTreeNode subComponentTreeNode;
      // Collects the node itself and its ancestors; slots for levels deeper than the node stay
      // null.
      HL7MessageTreeModel.FindParent(currentNode, out messageTreeNode, out segmentTreeNode, out fieldTreeNode, out componentTreeNode, out subComponentTreeNode);
      SegmentDefinition segmentDefinition = segmentTreeNode?.SegmentDefinition;
      FieldDefinition fieldDefinition = fieldTreeNode?.FieldDefinition;
      FieldDefinition componentDefinition = componentTreeNode?.FieldDefinition;
      FieldDefinition subComponentDefinition = subComponentTreeNode?.FieldDefinition;
      Message message = messageTreeNode?.Message;
      Segment segment = segmentTreeNode?.Segment;
      Field field = fieldTreeNode?.Field;
      Component component = componentTreeNode?.Component;
      SubComponent subComponent = subComponentTreeNode?.SubComponent;
      // Below this point indexInsertion starts at 0, so a message node with no missing content
      // still reports offset 0.
      if (messageTreeNode != null && messageTreeNode.Message != null)
      {
        int subComponentIndex = -1;
        int componentIndex = -1;
        int fieldIndex = -1;
        int segmentIndex = -1;
        string segmentText = string.Empty;
        string fieldText = string.Empty;
        string componentText = string.Empty;
        string subComponentText = string.Empty;
        string subComponentDelimiter = messageTreeNode.Message.SubComponentDelimiter;
        string componentDelimiter = messageTreeNode.Message.ComponentDelimiter;
        string fieldDelimiter = messageTreeNode.Message.FieldDelimiter;
        string repeatDelimiter = messageTreeNode.Message.RepeatDelimiter;
        string escapeDelimiter = messageTreeNode.Message.EscapeDelimiter;
        // A level counts as missing when its node has a definition but no data object. The
        // template call also returns, through its out index, a sibling in the parent that is used
        // as the anchor for the offset below.
        if (subComponentDefinition != null && subComponent == null)
          missingContent.Insert(0, SpecificationDefinitionUtil.CreateTemplateMissingContentSubComponent(componentDefinition, component, subComponentTreeNode.FieldLink, subComponentDelimiter, out subComponentIndex));
        if (componentDefinition != null && component == null)
          missingContent.Insert(0, SpecificationDefinitionUtil.CreateTemplateMissingContentComponent(fieldDefinition, field, componentTreeNode.FieldLink, componentDelimiter, out componentIndex));
        if (fieldDefinition != null && field == null)
          missingContent.Insert(0, SpecificationDefinitionUtil.CreateTemplateMissingContentField(segmentDefinition, segment, fieldTreeNode.FieldLink, fieldDelimiter, out fieldIndex));
        // For a missing segment the anchor is the segment just before the placeholder, found by
        // GetInsertionSegmentIndex; the segment's SegmentId is preferred over its Name as the
        // inserted text.
        if (segmentDefinition != null && segment == null)
        {
          segmentIndex = HL7MessageTreeModel.GetInsertionSegmentIndex(messageTreeNode, segmentTreeNode);
          missingContent.Insert(0, !string.IsNullOrEmpty(segmentDefinition.SegmentId) ? segmentDefinition.SegmentId : segmentDefinition.Name);
          // When an earlier segment exists, a newline is put in front of the new segment text, so
          // it starts on its own line after that segment.
          if (segmentIndex >= 0)
            missingContent.Insert(0, "\n");
        }
        bool segmentMissing = false;
        indexInsertion = 0;
        // For a missing segment, the earlier segment becomes the anchor, and the search below
        // locates it in the raw text.
        if (segment == null && segmentIndex >= 0 && message.Segments != null)
        {
          segmentMissing = true;
          segment = message.Segments.ElementAt<Segment>(segmentIndex);
        }
        if (segment != null)
        {
          if (segmentIndex < 0 && message.Segments != null)
            segmentIndex = message.Segments.IndexOf(segment);
          int elementIndex;
          int firstSegmentSeparatorIndex;
          segmentText = HL7MessageReader.FindSegmentInString(segment, messageContent, segmentIndex, fieldDelimiter, escapeDelimiter, out elementIndex, out firstSegmentSeparatorIndex);
          // A missing element goes at the anchor's separator offset, plus one when the anchor text
          // is non-empty; a present element takes its own element offset.
          indexInsertion = segmentMissing ? firstSegmentSeparatorIndex + (string.IsNullOrEmpty(segmentText) ? 0 : 1) : elementIndex;
          // For a present segment without fields, the offset is moved forward by 3.
          if (!segmentMissing && (segment.Fields == null || segment.Fields.Count == 0))
            indexInsertion += 3;
        }
        bool fieldMissing = false;
        // Each deeper level repeats the same pattern: choose the anchor if the level is missing,
        // find it inside its parent's text, and add the relative offset to indexInsertion.
        if (field == null && fieldIndex >= 0 && segment != null && segment.Fields != null)
        {
          fieldMissing = true;
          field = segment.Fields.ElementAt<Field>(fieldIndex);
        }
        if (field != null)
        {
          if (fieldIndex < 0 && segment.Fields != null)
            fieldIndex = segment.Fields.IndexOf(field);
          int elementIndex;
          int firstSegmentSeparatorIndex;
          fieldText = HL7MessageReader.FindFieldInString(field, segmentText, fieldIndex, fieldDelimiter, repeatDelimiter, escapeDelimiter, out elementIndex, out firstSegmentSeparatorIndex);
          // Adds to the segment offset, since FindFieldInString searched only within segmentText.
          indexInsertion += fieldMissing ? firstSegmentSeparatorIndex + (string.IsNullOrEmpty(fieldText) ? 0 : 1) : elementIndex;
        }
        bool componentMissing = false;
        if (component == null && componentIndex >= 0 && field != null && field.Components != null)
        {
          componentMissing = true;
          component = field.Components.ElementAt<Component>(componentIndex);
        }
        if (component != null)
        {
          if (componentIndex < 0 && field.Components != null)
            componentIndex = field.Components.IndexOf(component);
          int elementIndex;
          int firstSegmentSeparatorIndex;
          componentText = HL7MessageReader.FindComponentInString(component, fieldText, componentIndex, componentDelimiter, escapeDelimiter, out elementIndex, out firstSegmentSeparatorIndex);
          indexInsertion += componentMissing ? firstSegmentSeparatorIndex + (string.IsNullOrEmpty(componentText) ? 0 : 1) : elementIndex;
        }
        bool subComponentMissing = false;
        if (subComponent == null && subComponentIndex >= 0 && component != null && component.SubComponents != null)
        {
          subComponentMissing = true;
          subComponent = component.SubComponents.ElementAt<SubComponent>(subComponentIndex);
        }
        if (subComponent != null)
        {
          if (subComponentIndex < 0 && component.SubComponents != null)
            subComponentIndex = component.SubComponents.IndexOf(subComponent);
          int elementIndex;
          int firstSegmentSeparatorIndex;
          subComponentText = HL7MessageReader.FindSubComponentInString(subComponent, componentText, subComponentIndex, subComponentDelimiter, escapeDelimiter, out elementIndex, out firstSegmentSeparatorIndex);
          // The sub-component offset is the last term; after it, indexInsertion points inside
          // messageContent at the deepest level found.
          indexInsertion += subComponentMissing ? firstSegmentSeparatorIndex + (string.IsNullOrEmpty(subComponentText) ? 0 : 1) : elementIndex;
        }
      }
      return missingContent.ToString();
    }

    /// <summary>
    /// The shorter FindParent overloads pass throwaway out variables to the longer ones and return
    /// only the outer levels.
    /// </summary>
    public static void FindParent(
      BaseNode currentNode,
      out EditorMessageTreeNode messageTreeNode)
    {
      EditorSegmentTreeNode segmentTreeNode;
      HL7MessageTreeModel.FindParent(currentNode, out messageTreeNode, out segmentTreeNode);
    }

    public static void FindParent(
      BaseNode currentNode,
      out EditorMessageTreeNode messageTreeNode,
      out EditorSegmentTreeNode segmentTreeNode)
    {
      EditorFieldTreeNode fieldTreeNode;
      HL7MessageTreeModel.FindParent(currentNode, out messageTreeNode, out segmentTreeNode, out fieldTreeNode);
    }

    public static void FindParent(
      BaseNode currentNode,
      out EditorMessageTreeNode messageTreeNode,
      out EditorSegmentTreeNode segmentTreeNode,
      out EditorFieldTreeNode fieldTreeNode)
    {
      EditorComponentTreeNode componentTreeNode;
      HL7MessageTreeModel.FindParent(currentNode, out messageTreeNode, out segmentTreeNode, out fieldTreeNode, out componentTreeNode);
    }

    public static void FindParent(
      BaseNode currentNode,
      out EditorMessageTreeNode messageTreeNode,
      out EditorSegmentTreeNode segmentTreeNode,
      out EditorFieldTreeNode fieldTreeNode,
      out EditorComponentTreeNode componentTreeNode)
    {
      EditorSubComponentTreeNode subComponentTreeNode;
      HL7MessageTreeModel.FindParent(currentNode, out messageTreeNode, out segmentTreeNode, out fieldTreeNode, out componentTreeNode, out subComponentTreeNode);
    }

    /// <summary>
    /// Sets the slot that matches the node's own type, then climbs to the parent with an overload
    /// that has fewer out slots, so an ancestor can only fill levels above the node. A node of any
    /// other type, such as a segment group, passes through to its parent with all slots, so a
    /// segment inside a group still finds its message. A null node, or a node without a parent,
    /// leaves the remaining slots null.
    /// </summary>
    public static void FindParent(
      BaseNode currentNode,
      out EditorMessageTreeNode messageTreeNode,
      out EditorSegmentTreeNode segmentTreeNode,
      out EditorFieldTreeNode fieldTreeNode,
      out EditorComponentTreeNode componentTreeNode,
      out EditorSubComponentTreeNode subComponentTreeNode)
    {
      messageTreeNode = null;
      segmentTreeNode = null;
      fieldTreeNode = null;
      componentTreeNode = null;
      subComponentTreeNode = null;
      // A message node is the root of the climb; nothing above it is searched.
      if (HL7MessageTreeModel.IsMessageNode(currentNode))
      {
        messageTreeNode = currentNode as EditorMessageTreeNode;
      }
      else if (HL7MessageTreeModel.IsSegmentNode(currentNode))
      {
        segmentTreeNode = currentNode as EditorSegmentTreeNode;
        if (currentNode.Parent == null)
          return;
        HL7MessageTreeModel.FindParent(currentNode.Parent, out messageTreeNode);
      }
      else if (HL7MessageTreeModel.IsFieldNode(currentNode))
      {
        fieldTreeNode = currentNode as EditorFieldTreeNode;
        if (currentNode.Parent == null)
          return;
        HL7MessageTreeModel.FindParent(currentNode.Parent, out messageTreeNode, out segmentTreeNode);
      }
      else if (HL7MessageTreeModel.IsComponentNode(currentNode))
      {
        componentTreeNode = currentNode as EditorComponentTreeNode;
        if (currentNode.Parent == null)
          return;
        HL7MessageTreeModel.FindParent(currentNode.Parent, out messageTreeNode, out segmentTreeNode, out fieldTreeNode);
      }
      else if (HL7MessageTreeModel.IsSubComponentNode(currentNode))
      {
        subComponentTreeNode = currentNode as EditorSubComponentTreeNode;
        if (currentNode.Parent == null)
          return;
        HL7MessageTreeModel.FindParent(currentNode.Parent, out messageTreeNode, out segmentTreeNode, out fieldTreeNode, out componentTreeNode);
      }
      else
      {
        // A null node fails every type test above and ends here.
        if (currentNode == null || currentNode.Parent == null)
          return;
        HL7MessageTreeModel.FindParent(currentNode.Parent, out messageTreeNode, out segmentTreeNode, out fieldTreeNode, out componentTreeNode, out subComponentTreeNode);
      }
    }

    /// <summary>
    /// Gathers, depth first and in tree order, the data segments under a group, including those in
    /// nested groups and skipping empty segment nodes. A node that is not a group, or a group
    /// flagged empty, gives an empty list.
    /// </summary>
    public static List<Segment> GetSegmentObjectInGroup(BaseNode currentNode)
    {
      List<Segment> segmentList = new List<Segment>();
      if (currentNode is EditorSegmentGroupTreeNode && !(currentNode as EditorSegmentGroupTreeNode).IsEmpty)
      {
        foreach (BaseNode node in currentNode.Nodes)
        {
          switch (node)
          {
            case EditorSegmentGroupTreeNode _:
              segmentList.AddRange(HL7MessageTreeModel.GetSegmentObjectInGroup(node));
              continue;
            case EditorSegmentTreeNode _:
              // IsEmpty is read by reflection on the node's runtime type.
              if (!(bool) node.GetType().GetProperty("IsEmpty").GetValue(node, null))
              {
                EditorSegmentTreeNode segmentTreeNode = node as EditorSegmentTreeNode;
                segmentList.Add(segmentTreeNode.Segment);
                continue;
              }
              continue;
            default:
              continue;
          }
        }
      }
      return segmentList;
    }

    /// <summary>
    /// Reports a group as empty when it is flagged empty or when all its children are empty,
    /// checking nested groups recursively and stopping at the first non-empty child. A group with
    /// no children counts as empty, and so does any node that is not a group.
    /// </summary>
    public static bool CheckSegmentGroupIsEmpty(BaseNode currentNode)
    {
      if (currentNode is EditorSegmentGroupTreeNode && !(currentNode as EditorSegmentGroupTreeNode).IsEmpty)
      {
        bool isEmpty = true;
        PropertyInfo property = typeof (EditorSegmentTreeNode).GetProperty("IsEmpty");
        foreach (BaseNode node in currentNode.Nodes)
        {
          if (node is EditorSegmentGroupTreeNode)
            isEmpty = HL7MessageTreeModel.CheckSegmentGroupIsEmpty(node);
          else
            isEmpty = (bool) property.GetValue(node, null);
          if (!isEmpty)
            return false;
        }
      }
      // Reached when the argument is not a group, is flagged empty, or no child is non-empty.
      return true;
    }

    /// <summary>
    /// Groups use the recursive check; every other known node type uses its own IsEmpty flag. Null
    /// or any other type gives false.
    /// </summary>
    public static bool IsNodeEmpty(BaseNode baseNode)
    {
      return baseNode is EditorMessageTreeNode && ((EditorMessageTreeNode) baseNode).IsEmpty || baseNode is EditorSegmentGroupTreeNode && HL7MessageTreeModel.CheckSegmentGroupIsEmpty(baseNode) || baseNode is EditorSegmentTreeNode && ((EditorSegmentTreeNode) baseNode).IsEmpty || baseNode is EditorFieldTreeNode && ((EditorFieldTreeNode) baseNode).IsEmpty || baseNode is EditorComponentTreeNode && ((EditorComponentTreeNode) baseNode).IsEmpty || baseNode is EditorSubComponentTreeNode && ((EditorSubComponentTreeNode) baseNode).IsEmpty;
    }

    /// <summary>
    /// Picks the search depth from the deepest level that the selection names, either as an object
    /// or as a position in HL7Field, and searches for a node at that depth. For example, a
    /// selection with Field and Component set but no SubComponent searches for a Component node.
    /// HL7Field is read whenever the object at that level is null, so it must be set in that case.
    /// </summary>
    public static BaseEditorNode FindNodeFromObject(
      List<BaseEditorNode> baseNodes,
      MessageSelectionArgs elementTofind,
      SpecificationDefinition specificationDefinition,
      bool showEmptyElements,
      HashSet<UsageType> usageTypeToHide)
    {
      // Checked from deepest to shallowest, so the most specific level named wins.
      if (elementTofind.SubComponentObject != null || elementTofind.HL7Field.SubComponent.HasValue)
        return HL7MessageTreeModel.FindNodeFromObject<SubComponent>(baseNodes, elementTofind, specificationDefinition, showEmptyElements, usageTypeToHide);
      if (elementTofind.ComponentObject != null || elementTofind.HL7Field.Component.HasValue)
        return HL7MessageTreeModel.FindNodeFromObject<Component>(baseNodes, elementTofind, specificationDefinition, showEmptyElements, usageTypeToHide);
      if (elementTofind.FieldObject != null || elementTofind.HL7Field.Field.HasValue)
        return HL7MessageTreeModel.FindNodeFromObject<Field>(baseNodes, elementTofind, specificationDefinition, showEmptyElements, usageTypeToHide);
      if (elementTofind.SegmentObject != null || !string.IsNullOrEmpty(elementTofind.HL7Field.Segment))
        return HL7MessageTreeModel.FindNodeFromObject<Segment>(baseNodes, elementTofind, specificationDefinition, showEmptyElements, usageTypeToHide);
      // With nothing but a message given, the message node itself is searched for; with no message
      // either, the result is null.
      return elementTofind.Message != null ? HL7MessageTreeModel.FindNodeFromObject<Message>(baseNodes, elementTofind, specificationDefinition, showEmptyElements, usageTypeToHide) : null;
    }

    /// <summary>
    /// Builds the placeholder subtree for a definition link that has no data, returning null when
    /// the link's usage is hidden. A group gets one placeholder child for each visible child link,
    /// recursively, and is returned even when every child is hidden.
    /// </summary>
    private static BaseNode GetEmptySegmentGroupOrSegmentLinkRepresentation(
      SegmentGroupOrSegmentLink segmentGroupOrSegmentLink,
      SpecificationDefinition specificationDefinition,
      HashSet<UsageType> usageTypeToHide)
    {
      if (segmentGroupOrSegmentLink.IsSegmentReference)
      {
        if (!usageTypeToHide.Contains(segmentGroupOrSegmentLink.SegmentReference.Usage))
        {
          SegmentDefinition segmentDefinition = specificationDefinition.GetSegment(segmentGroupOrSegmentLink.SegmentReference.Name);
          return HL7MessageTreeModel.CreateSegmentNode(null, -1, segmentGroupOrSegmentLink.SegmentReference, segmentDefinition);
        }
      }
      else if (segmentGroupOrSegmentLink.IsSegmentGroupReference && !usageTypeToHide.Contains(segmentGroupOrSegmentLink.SegmentGroupReference.Usage))
      {
        // CreateSegmentGroupNode also sets the tooltip text.
        EditorSegmentGroupTreeNode groupTreeNode = HL7MessageTreeModel.CreateSegmentGroupNode(segmentGroupOrSegmentLink.SegmentGroupReference);
        foreach (SegmentGroupOrSegmentLink groupOrSegmentReference in segmentGroupOrSegmentLink.SegmentGroupReference.SegmentGroupOrSegmentReferences)
        {
          BaseNode representation = HL7MessageTreeModel.GetEmptySegmentGroupOrSegmentLinkRepresentation(groupOrSegmentReference, specificationDefinition, usageTypeToHide);
          if (representation != null)
            groupTreeNode.AddChild(representation);
        }
        return groupTreeNode;
      }
      return null;
    }

    /// <summary>
    /// Builds a group node by walking the group's child links in order and consuming matching
    /// segments from segmentIndex, which stays advanced for the caller after return. For example,
    /// with a group [ORC, OBR repeatable] and segments ORC, OBR, OBR, PID, ORC takes one segment
    /// and OBR takes two; the method returns with segmentIndex on PID. Child links with no matching
    /// segment give placeholders only when showMissingElements is set.
    /// </summary>
    private static EditorSegmentGroupTreeNode GetSegmentGroupLinkRepresentation(
      SegmentGroupLink segmentGroupLink,
      List<Segment> segments,
      ref int segmentIndex,
      SpecificationDefinition specificationDefinition,
      bool showMissingElements,
      HashSet<UsageType> usageTypeToHide)
    {
      EditorSegmentGroupTreeNode groupTreeNode = new EditorSegmentGroupTreeNode(segmentGroupLink);
      foreach (SegmentGroupOrSegmentLink groupOrSegmentReference in segmentGroupLink.SegmentGroupOrSegmentReferences)
      {
        // The body runs at least once for each child link, so a placeholder or an empty subgroup
        // can be made even when no segment is left.
        do
        {
          // Past the end of the list, segment is null, so only the placeholder path can run.
          Segment segment = segmentIndex < segments.Count ? segments[segmentIndex] : null;
          if (groupOrSegmentReference.IsSegmentReference)
          {
            SegmentLink segmentReference = groupOrSegmentReference.SegmentReference;
            SegmentDefinition segmentDefinition = specificationDefinition.GetSegment(segmentReference.Name);
            // A segment matches on the link name or on the SegmentId of the linked definition.
            if (segment != null && (segmentReference.Name == segment.Name || segmentDefinition != null && segmentDefinition.SegmentId == segment.Name))
            {
              if (!usageTypeToHide.Contains(groupOrSegmentReference.SegmentReference.Usage))
              {
                EditorSegmentTreeNode segmentTreeNode = HL7MessageTreeModel.CreateSegmentNode(segment, segmentIndex, segmentReference, segmentDefinition);
                groupTreeNode.AddChild(segmentTreeNode);
              }
              // A matched segment is consumed even when its usage is hidden, so hidden segments do
              // not shift the alignment of later ones.
              ++segmentIndex;
              // In a do-while, continue jumps straight to the loop condition, so a matched
              // repeatable link tries the next segment.
              continue;
            }
            // Placeholder for a link that did not match the current segment; the loop then stops,
            // since the same segment cannot satisfy the repeat check.
            if (showMissingElements && !usageTypeToHide.Contains(groupOrSegmentReference.SegmentReference.Usage))
              groupTreeNode.AddChild(HL7MessageTreeModel.CreateSegmentNode(null, -1, segmentReference, segmentDefinition));
          }
          else if (groupOrSegmentReference.IsSegmentGroupReference)
          {
            EditorSegmentGroupTreeNode newSubGroupTreeNode = HL7MessageTreeModel.GetSegmentGroupLinkRepresentation(groupOrSegmentReference.SegmentGroupReference, segments, ref segmentIndex, specificationDefinition, showMissingElements, usageTypeToHide);
            // A nested group is always built so its segments are consumed, but is attached only
            // when placeholders are wanted or it holds data, and its usage is not hidden.
            if ((showMissingElements || !newSubGroupTreeNode.IsEmpty) && !usageTypeToHide.Contains(groupOrSegmentReference.SegmentGroupReference.Usage))
              groupTreeNode.AddChild(newSubGroupTreeNode);
          }
        }
        while (groupOrSegmentReference.IsRepeatable() && HL7MessageTreeModel.IsNextSegmentRepeatedChild(specificationDefinition, segments, segmentIndex, groupOrSegmentReference));
      }
      return groupTreeNode;
    }

    /// <summary>
    /// Tells whether the segment at nextSegmentIndex matches the link, so a repeatable link keeps
    /// taking segments. An index past the end gives a null segment and false.
    /// </summary>
    private static bool IsNextSegmentRepeatedChild(
      SpecificationDefinition specificationDefinition,
      List<Segment> segments,
      int nextSegmentIndex,
      SegmentGroupOrSegmentLink currentSegmentDefinition)
    {
      Segment segment = segments.ElementAtOrDefault<Segment>(nextSegmentIndex);
      return segment != null && HL7MessageTreeModel.IsSegmentGroupOrSegmentLinkMatchSegmentName(specificationDefinition, currentSegmentDefinition, segment.Name);
    }

    /// <summary>
    /// Builds field nodes for a segment, matching each field to the segment definition's field link
    /// by its 1-based Position. firstMissingPosition holds the last matched position, and
    /// placeholders are added for the links after it. For example, with 5 links and fields at
    /// positions 1 and 3, placeholders cover positions 4 and 5; position 2 gets none. Failures are
    /// rethrown wrapped with the segment.
    /// </summary>
    private static List<EditorFieldTreeNode> GetSegmentRepresentation(
      Segment segment,
      SegmentLink segmentLink,
      SegmentDefinition segmentDefinition,
      SpecificationDefinition specificationDefinition,
      bool showMissingElements,
      HashSet<UsageType> usageTypeToHide)
    {
      try
      {
        List<EditorFieldTreeNode> newSubNodes = new List<EditorFieldTreeNode>();
        // Links are used only when a specification and a segment definition with field references
        // both exist; otherwise every field is shown without a link or definition.
        List<FieldLink> fieldLinkList = specificationDefinition != null && segmentDefinition != null && segmentDefinition.ContainsFieldReference ? segmentDefinition.FieldReferences : null;
        int firstMissingPosition = 0;
        if (segment != null && segment.ContainsField)
        {
          for (int index = 0; index < segment.Fields.Count; ++index)
          {
            Field field = segment.Fields[index];
            FieldLink fieldLink = null;
            FieldDefinition fieldDefinition = null;
            // A field whose Position lies past the defined links is still shown, with no link, and
            // cannot be hidden by usage.
            if (fieldLinkList != null && field.Position - 1 < fieldLinkList.Count)
            {
              fieldLink = fieldLinkList[field.Position - 1];
              fieldDefinition = specificationDefinition.GetField(fieldLink.DataType);
              // Only links that matched move the point where placeholders start.
              firstMissingPosition = field.Position;
            }
            if (fieldLink == null || !usageTypeToHide.Contains(fieldLink.Usage))
              newSubNodes.Add(HL7MessageTreeModel.CreateFieldNode(field, index, fieldLink, fieldDefinition, segment.Name, field.Position));
          }
        }
        // Placeholders for the links after the last matched field, named after the link, or after
        // the segment when there is no link.
        if (showMissingElements && fieldLinkList != null)
        {
          string segmentName = segmentLink != null ? segmentLink.Name : segment.Name;
          // position is a 0-based list index; the node gets position + 1 as its 1-based field
          // position.
          for (int position = firstMissingPosition; position < fieldLinkList.Count; ++position)
          {
            FieldLink fieldLink = fieldLinkList[position];
            FieldDefinition fieldDefinition = specificationDefinition.GetField(fieldLink.DataType);
            if (!usageTypeToHide.Contains(fieldLink.Usage))
              newSubNodes.Add(HL7MessageTreeModel.CreateFieldNode(null, -1, fieldLink, fieldDefinition, segmentName, position + 1));
          }
        }
        return newSubNodes;
      }
      catch (Exception ex)
      {
        throw new HL7MessageTreeModelCreationException(ex.Message, ex, null, typeof (Segment), segment);
      }
    }

    /// <summary>
    /// Builds component nodes for a field, matching components to the field definition's links by
    /// list order rather than by a stored position. Placeholders follow for the links after the
    /// last matched component, as in GetSegmentRepresentation. Components are numbered from 1 in
    /// the order they appear. Failures are rethrown wrapped with the field.
    /// </summary>
    private static List<EditorComponentTreeNode> GetFieldRepresentation(
      Field field,
      FieldLink fieldLink,
      FieldDefinition fieldDefinition,
      string segmentName,
      int fieldPosition,
      SpecificationDefinition specificationDefinition,
      bool showMissingElements,
      HashSet<UsageType> usageTypeToHide)
    {
      try
      {
        List<EditorComponentTreeNode> newSubNodes = new List<EditorComponentTreeNode>();
        // Without a composite definition (one with field references), components are shown without
        // links and no placeholders are added.
        List<FieldLink> fieldLinkList = specificationDefinition != null && fieldDefinition != null && fieldDefinition.ContainsFieldReference ? fieldDefinition.FieldReferences : null;
        int firstMissingPosition = 0;
        if (field != null && field.HasChildren)
        {
          for (int index = 0; index < field.Components.Count; ++index)
          {
            Component component = field.Components[index];
            FieldLink componentLink = null;
            FieldDefinition componentDefinition = null;
            // A component beyond the defined links is kept, with a null link and no usage filter.
            if (fieldLinkList != null && index < fieldLinkList.Count)
            {
              componentLink = fieldLinkList[index];
              componentDefinition = specificationDefinition.GetField(componentLink.DataType);
              // Stored as 1-based, which equals the next 0-based index, so the placeholder loop
              // starts right after the last matched link.
              firstMissingPosition = index + 1;
            }
            if (componentLink == null || !usageTypeToHide.Contains(componentLink.Usage))
              newSubNodes.Add(HL7MessageTreeModel.CreateComponentNode(component, componentLink, componentDefinition, segmentName, fieldPosition, index + 1));
          }
        }
        // The placeholder loop runs only when there are links and the caller asks for missing
        // elements.
        if (showMissingElements && fieldLinkList != null)
        {
          for (int position = firstMissingPosition; position < fieldLinkList.Count; ++position)
          {
            FieldLink missingFieldLink = fieldLinkList[position];
            FieldDefinition componentDefinition = specificationDefinition.GetField(missingFieldLink.DataType);
            if (!usageTypeToHide.Contains(missingFieldLink.Usage))
              newSubNodes.Add(HL7MessageTreeModel.CreateComponentNode(null, missingFieldLink, componentDefinition, segmentName, fieldPosition, position + 1));
          }
        }
        return newSubNodes;
      }
      catch (Exception ex)
      {
        throw new HL7MessageTreeModelCreationException(ex.Message, ex, null, typeof (Field), field);
      }
    }

    /// <summary>
    /// Same scheme one level down: sub-components are matched to the component definition's links
    /// by order, numbered from 1, and followed by placeholders for the unmatched trailing links.
    /// The field and component positions are passed through so each node knows its full path.
    /// Failures are rethrown wrapped with the component.
    /// </summary>
    private static List<EditorSubComponentTreeNode> GetComponentRepresentation(
      Component component,
      FieldLink componentLink,
      FieldDefinition componentDefinition,
      string segmentName,
      int fieldPosition,
      int componentPosition,
      SpecificationDefinition specificationDefinition,
      bool showMissingElements,
      HashSet<UsageType> usageTypeToHide)
    {
      try
      {
        List<EditorSubComponentTreeNode> newSubNodes = new List<EditorSubComponentTreeNode>();
        // The component's own definition supplies the sub-component links; when it has none,
        // sub-components are shown without links.
        List<FieldLink> fieldLinkList = specificationDefinition != null && componentDefinition != null && componentDefinition.ContainsFieldReference ? componentDefinition.FieldReferences : null;
        int firstMissingPosition = 0;
        if (component != null && component.HasChildren)
        {
          for (int index = 0; index < component.SubComponents.Count; ++index)
          {
            SubComponent subComponent = component.SubComponents[index];
            FieldLink fieldLink = null;
            FieldDefinition fieldDefinition = null;
            if (fieldLinkList != null && index < fieldLinkList.Count)
            {
              fieldLink = fieldLinkList[index];
              fieldDefinition = specificationDefinition.GetField(fieldLink.DataType);
              firstMissingPosition = index + 1;
            }
            if (fieldLink == null || !usageTypeToHide.Contains(fieldLink.Usage))
              newSubNodes.Add(HL7MessageTreeModel.CreateSubComponentNode(subComponent, fieldLink, fieldDefinition, segmentName, fieldPosition, componentPosition, index + 1));
          }
        }
        if (showMissingElements && fieldLinkList != null)
        {
          for (int position = firstMissingPosition; position < fieldLinkList.Count; ++position)
          {
            FieldLink fieldLink = fieldLinkList[position];
            FieldDefinition fieldDefinition = specificationDefinition.GetField(fieldLink.DataType);
            if (!usageTypeToHide.Contains(fieldLink.Usage))
              newSubNodes.Add(HL7MessageTreeModel.CreateSubComponentNode(null, fieldLink, fieldDefinition, segmentName, fieldPosition, componentPosition, position + 1));
          }
        }
        return newSubNodes;
      }
      catch (Exception ex)
      {
        throw new HL7MessageTreeModelCreationException(ex.Message, ex, null, typeof (Component), component);
      }
    }

    /// <summary>
    /// Passes the segment validation results straight to the message node.
    /// </summary>
    private static EditorMessageTreeNode CreateHL7MessageNode(
      Message message,
      MessageDefinition messageDefinition,
      SpecificationDefinition specificationDefinition,
      List<MessageSegmentValidationError> messageSegmentValidationList,
      List<SegmentValidationPair> segmentValidationList)
    {
      return new EditorMessageTreeNode(message, messageDefinition, specificationDefinition, messageSegmentValidationList, segmentValidationList);
    }

    /// <summary>
    /// The tooltip lists the group's usage and whether it repeats.
    /// </summary>
    private static EditorSegmentGroupTreeNode CreateSegmentGroupNode(
      SegmentGroupLink segmentGroupLink)
    {
      EditorSegmentGroupTreeNode segmentGroupNode = new EditorSegmentGroupTreeNode(segmentGroupLink);
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.AppendLine(string.Format("Usage: {0}", segmentGroupLink.Usage.GetDisplayName()));
      // Max is parsed with int.MaxValue supplied as the default value; anything above 1 is shown
      // as repeating. The same rule is used for segments, fields, components and sub-components.
      stringBuilder.AppendLine(string.Format("Repeating : {0}", segmentGroupLink.Max.TryParseInt(int.MaxValue) > 1 ? "Yes" : "No"));
      segmentGroupNode.ToolTipText = stringBuilder.ToString();
      return segmentGroupNode;
    }

    /// <summary>
    /// A segment without a link, such as an unmatched segment, gets an empty tooltip. segmentIndex
    /// is -1 for placeholders.
    /// </summary>
    private static EditorSegmentTreeNode CreateSegmentNode(
      Segment segment,
      int segmentIndex,
      SegmentLink segmentLink,
      SegmentDefinition segmentDefinition)
    {
      EditorSegmentTreeNode segmentTreeNode = new EditorSegmentTreeNode(segment, segmentIndex, segmentLink, segmentDefinition);
      StringBuilder stringBuilder = new StringBuilder();
      if (segmentLink != null)
      {
        stringBuilder.AppendLine(string.Format("Usage: {0}", segmentLink.Usage.GetDisplayName()));
        stringBuilder.AppendLine(string.Format("Repeating : {0}", segmentLink.Max.TryParseInt(int.MaxValue) > 1 ? "Yes" : "No"));
      }
      segmentTreeNode.ToolTipText = stringBuilder.ToString();
      return segmentTreeNode;
    }

    /// <summary>
    /// The tooltip adds the data type when a definition is known, and usage and repetition when a
    /// link is known.
    /// </summary>
    private static EditorFieldTreeNode CreateFieldNode(
      Field field,
      int fieldIndex,
      FieldLink fieldLink,
      FieldDefinition fieldDefinition,
      string segmentName,
      int fieldPosition)
    {
      EditorFieldTreeNode fieldTreeNode = new EditorFieldTreeNode(field, fieldIndex, fieldLink, fieldDefinition, segmentName, fieldPosition);
      StringBuilder stringBuilder = new StringBuilder();
      if (fieldDefinition != null)
        stringBuilder.AppendLine(string.Format("Data Type: {0}", fieldDefinition.DataTypeAndName));
      if (fieldLink != null)
      {
        stringBuilder.AppendLine(string.Format("Usage: {0}", fieldLink.Usage.GetDisplayName()));
        stringBuilder.AppendLine(string.Format("Repeating : {0}", fieldLink.Max.TryParseInt(int.MaxValue) > 1 ? "Yes" : "No"));
      }
      fieldTreeNode.ToolTipText = stringBuilder.ToString();
      return fieldTreeNode;
    }

    /// <summary>
    /// Same tooltip scheme as CreateFieldNode, for a component at its 1-based position within the
    /// field.
    /// </summary>
    private static EditorComponentTreeNode CreateComponentNode(
      Component component,
      FieldLink componentLink,
      FieldDefinition componentDefinition,
      string segmentName,
      int fieldPosition,
      int componentPosition)
    {
      EditorComponentTreeNode componentTreeNode = new EditorComponentTreeNode(component, componentLink, componentDefinition, segmentName, fieldPosition, componentPosition);
      StringBuilder stringBuilder = new StringBuilder();
      if (componentDefinition != null)
        stringBuilder.AppendLine(string.Format("Data Type: {0}", componentDefinition.DataTypeAndName));
      if (componentLink != null)
      {
        stringBuilder.AppendLine(string.Format("Usage: {0}", componentLink.Usage.GetDisplayName()));
        stringBuilder.AppendLine(string.Format("Repeating : {0}", componentLink.Max.TryParseInt(int.MaxValue) > 1 ? "Yes" : "No"));
      }
      componentTreeNode.ToolTipText = stringBuilder.ToString();
      return componentTreeNode;
    }

    /// <summary>
    /// Same tooltip scheme, for a sub-component at its 1-based position within its component.
    /// </summary>
    private static EditorSubComponentTreeNode CreateSubComponentNode(
      SubComponent subComponent,
      FieldLink subComponentLink,
      FieldDefinition subComponentDefinition,
      string segmentName,
      int fieldPosition,
      int componentPosition,
      int subComponentPosition)
    {
      EditorSubComponentTreeNode subComponentTreeNode = new EditorSubComponentTreeNode(subComponent, subComponentLink, subComponentDefinition, segmentName, fieldPosition, componentPosition, subComponentPosition);
      StringBuilder stringBuilder = new StringBuilder();
      if (subComponentDefinition != null)
        stringBuilder.AppendLine(string.Format("Data Type: {0}", subComponentDefinition.DataTypeAndName));
      if (subComponentLink != null)
      {
        stringBuilder.AppendLine(string.Format("Usage: {0}", subComponentLink.Usage.GetDisplayName()));
        stringBuilder.AppendLine(string.Format("Repeating : {0}", subComponentLink.Max.TryParseInt(int.MaxValue) > 1 ? "Yes" : "No"));
      }
      subComponentTreeNode.ToolTipText = stringBuilder.ToString();
      return subComponentTreeNode;
    }

    /// <summary>
    /// Convenience form that discards the matched segment link.
    /// </summary>
    private static bool IsSegmentGroupOrSegmentLinkMatchSegmentName(
      SpecificationDefinition specificationDefinition,
      SegmentGroupOrSegmentLink segmentGroupOrSegmentLink,
      string segmentName)
    {
      SegmentLink segmentLink = null;
      return HL7MessageTreeModel.IsSegmentGroupOrSegmentLinkMatchSegmentName(specificationDefinition, segmentGroupOrSegmentLink, segmentName, out segmentLink);
    }

    /// <summary>
    /// A segment link matches by its own name or by the SegmentId of its segment definition; this
    /// needs a non-null specification. A group matches when any child link matches, searched depth
    /// first, and returns the first matching segment link found; groups without child links never
    /// match.
    /// </summary>
    private static bool IsSegmentGroupOrSegmentLinkMatchSegmentName(
      SpecificationDefinition specificationDefinition,
      SegmentGroupOrSegmentLink segmentGroupOrSegmentLink,
      string segmentName,
      out SegmentLink segmentLink)
    {
      segmentLink = null;
      if (segmentGroupOrSegmentLink.IsSegmentReference)
      {
        SegmentDefinition segment = specificationDefinition.GetSegment(segmentGroupOrSegmentLink.SegmentReference.Name);
        if (segmentGroupOrSegmentLink.SegmentReference.Name == segmentName || segment != null && segment.SegmentId == segmentName)
        {
          segmentLink = segmentGroupOrSegmentLink.SegmentReference;
          return true;
        }
      }
      else if (segmentGroupOrSegmentLink.IsSegmentGroupReference && segmentGroupOrSegmentLink.SegmentGroupReference.ContainsSegmentGroupOrSegmentReferences)
      {
        // Every child of the group is searched, not only its first, so a segment can match a group
        // by any member.
        foreach (SegmentGroupOrSegmentLink groupOrSegmentReference in segmentGroupOrSegmentLink.SegmentGroupReference.SegmentGroupOrSegmentReferences)
        {
          if (HL7MessageTreeModel.IsSegmentGroupOrSegmentLinkMatchSegmentName(specificationDefinition, groupOrSegmentReference, segmentName, out segmentLink))
            return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Gives the index in Message.Segments of the last data segment placed before currentNode in
    /// tree order. The count of data segments before the node, minus one, is the fallback; the
    /// actual index of the preceding segment replaces it when one is found. For example, with nodes
    /// MSH, an EVN placeholder and the current PID placeholder, the count is 1, so the result is 0,
    /// the index of MSH. With no earlier data segment the result is -1; a node that is not a
    /// segment gives 0.
    /// </summary>
    private static int GetInsertionSegmentIndex(
      BaseNode baseMessageNode,
      BaseNode currentNode)
    {
      int count = 0;
      Segment previousSegment = null;
      // Only segment nodes are located; any other node leaves the count at 0.
      if (currentNode != null && HL7MessageTreeModel.IsSegmentNode(currentNode))
      {
        HL7MessageTreeModel.GetInsertionSegmentIndex(baseMessageNode.Nodes, currentNode, out count, out previousSegment);
        // Turns a count of earlier segments into the index of the last one.
        --count;
        // Prefers the preceding segment's real position in the message, since the count skips
        // segments whose nodes are hidden.
        if (previousSegment != null && baseMessageNode is EditorMessageTreeNode)
        {
          EditorMessageTreeNode messageTreeNode = baseMessageNode as EditorMessageTreeNode;
          if (messageTreeNode != null && messageTreeNode.Message != null && messageTreeNode.Message.Segments != null)
            count = messageTreeNode.Message.Segments.IndexOf(previousSegment);
        }
      }
      return count;
    }

    /// <summary>
    /// Walks the nodes in order, counting segment nodes that hold data and remembering the last
    /// one, until currentNode is found. Groups are searched recursively and their counts and last
    /// segment are merged in. It returns true when currentNode was found, which stops the walk in
    /// the callers above as well.
    /// </summary>
    private static bool GetInsertionSegmentIndex(
      IList collection,
      BaseNode currentNode,
      out int count,
      out Segment previousSegment)
    {
      count = 0;
      previousSegment = null;
      if (collection != null && currentNode != null)
      {
        foreach (object obj in collection)
        {
          // Reference comparison: the walk stops at this exact node object.
          if (obj == currentNode)
            return true;
          if (HL7MessageTreeModel.IsSegmentNode(obj as BaseNode))
          {
            EditorSegmentTreeNode segmentTreeNode = obj as EditorSegmentTreeNode;
            // Placeholders have no Segment, so they are neither counted nor remembered.
            if (segmentTreeNode != null && segmentTreeNode.Segment != null)
            {
              ++count;
              previousSegment = segmentTreeNode.Segment;
            }
          }
          else if (HL7MessageTreeModel.IsSegmentGroupNode(obj as BaseNode))
          {
            BaseNode node = obj as BaseNode;
            int subCount;
            Segment subPreviousSegment;
            // The subgroup's counts are added even when the node is found inside it, so segments
            // before it within the group count too.
            bool currentNodeFound = HL7MessageTreeModel.GetInsertionSegmentIndex(node.Nodes, currentNode, out subCount, out subPreviousSegment);
            count += subCount;
            if (subPreviousSegment != null)
              previousSegment = subPreviousSegment;
            if (currentNodeFound)
              return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Returns the segment pointers at currentIndex only when that entry exists, has segment
    /// validation, and its link compares equal to segmentLink with the != operator; otherwise null.
    /// </summary>
    private static List<SegmentPointer> GetSegmentLinkFromValidationPair(
      List<SegmentValidationPair> segmentValidationList,
      int currentIndex,
      SegmentLink segmentLink)
    {
      return segmentValidationList == null || segmentValidationList.Count <= currentIndex || segmentValidationList[currentIndex].SegmentValidation == null || segmentValidationList[currentIndex].SegmentValidation.SegmentLink != segmentLink ? null : segmentValidationList[currentIndex].SegmentValidation.SegmentPointers;
    }

    /// <summary>
    /// Same lookup for a group entry, returning its nested validation pairs or null.
    /// </summary>
    private static List<SegmentValidationPair> GetSegmentGroupLinkFromValidationPair(
      List<SegmentValidationPair> segmentValidationList,
      int currentIndex,
      SegmentGroupLink segmentGroupLink)
    {
      return segmentValidationList == null || segmentValidationList.Count <= currentIndex || segmentValidationList[currentIndex].SegmentGroupValidation == null || segmentValidationList[currentIndex].SegmentGroupValidation.SegmentGroupLink != segmentGroupLink ? null : segmentValidationList[currentIndex].SegmentGroupValidation.SegmentValidationList;
    }

    /// <summary>
    /// Lists the segment IDs of every link that comes after currentSegmentLink. If the link is not
    /// in the list, IndexOf gives -1, so the loop starts at 0 and returns the IDs of all links.
    /// Null arguments give an empty list.
    /// </summary>
    private static List<string> GetSegmentNameToAvoid(
      SegmentLink currentSegmentLink,
      List<SegmentLink> allSegmentLinkInMessage,
      SpecificationDefinition specificationDefinition)
    {
      List<string> stringList = new List<string>();
      if (currentSegmentLink != null && allSegmentLinkInMessage != null)
      {
        // Starts one past the current link, so its own ID is not included.
        int index = allSegmentLinkInMessage.IndexOf(currentSegmentLink) + 1;
        while (index < allSegmentLinkInMessage.Count)
        {
          stringList.Add(specificationDefinition.GetSegmentId(allSegmentLinkInMessage[index]));
          ++index;
        }
      }
      return stringList;
    }

    /// <summary>
    /// Returns the segments after lastSegmentPosition as a new list. For example, with 5 segments
    /// and position 1, GetRange(2, 3) returns the last three. A position at or past the last index,
    /// or a null list, gives an empty list.
    /// </summary>
    private static List<Segment> GetSegmentAfterIndex(
      List<Segment> segmentList,
      int lastSegmentPosition)
    {
      if (segmentList != null)
      {
        // Any position below -1 is treated as -1, which returns the whole list.
        lastSegmentPosition = lastSegmentPosition < -1 ? -1 : lastSegmentPosition;
        if (lastSegmentPosition < segmentList.Count - 1)
          return segmentList.GetRange(lastSegmentPosition + 1, segmentList.Count - lastSegmentPosition - 1);
      }
      return new List<Segment>();
    }

    /// <summary>
    /// Searches each root in order and returns the first hit.
    /// </summary>
    private static BaseEditorNode FindNodeFromObject<T>(
      List<BaseEditorNode> baseNodes,
      MessageSelectionArgs elementTofind,
      SpecificationDefinition specificationDefinition,
      bool showEmptyElements,
      HashSet<UsageType> usageTypeToHide)
    {
      foreach (BaseEditorNode baseNode in baseNodes)
      {
        BaseEditorNode nodeFromObject = HL7MessageTreeModel.FindNodeFromObject<T>(baseNode, elementTofind, specificationDefinition, showEmptyElements, usageTypeToHide);
        if (nodeFromObject != null)
          return nodeFromObject;
      }
      return null;
    }

    /// <summary>
    /// Sends the node to the overload for its runtime type; any other type gives null.
    /// </summary>
    private static BaseEditorNode FindNodeFromObject<T>(
      BaseEditorNode baseNode,
      MessageSelectionArgs elementTofind,
      SpecificationDefinition specificationDefinition,
      bool showEmptyElements,
      HashSet<UsageType> usageTypeToHide)
    {
      if (baseNode is EditorMessageTreeNode)
        return HL7MessageTreeModel.FindNodeFromObject<T>((EditorMessageTreeNode) baseNode, elementTofind, specificationDefinition, showEmptyElements, usageTypeToHide);
      if (baseNode is EditorSegmentGroupTreeNode)
        return HL7MessageTreeModel.FindNodeFromObject<T>((EditorSegmentGroupTreeNode) baseNode, elementTofind, specificationDefinition, showEmptyElements, usageTypeToHide);
      if (baseNode is EditorSegmentTreeNode)
        return HL7MessageTreeModel.FindNodeFromObject<T>((EditorSegmentTreeNode) baseNode, elementTofind, specificationDefinition, showEmptyElements, usageTypeToHide);
      if (baseNode is EditorFieldTreeNode)
        return HL7MessageTreeModel.FindNodeFromObject<T>((EditorFieldTreeNode) baseNode, elementTofind, specificationDefinition, showEmptyElements, usageTypeToHide);
      if (baseNode is EditorComponentTreeNode)
        return HL7MessageTreeModel.FindNodeFromObject<T>((EditorComponentTreeNode) baseNode, elementTofind, specificationDefinition, showEmptyElements, usageTypeToHide);
      return baseNode is EditorSubComponentTreeNode ? HL7MessageTreeModel.FindNodeFromObject<T>((EditorSubComponentTreeNode) baseNode, elementTofind, specificationDefinition, showEmptyElements, usageTypeToHide) : null;
    }

    /// <summary>
    /// Matches the message node when the message equals the one selected. The search goes into its
    /// children when a deeper level is wanted and the selection names this message or no message at
    /// all. Message children already exist, so no lazy building is needed.
    /// </summary>
    private static BaseEditorNode FindNodeFromObject<T>(
      EditorMessageTreeNode baseNode,
      MessageSelectionArgs elementTofind,
      SpecificationDefinition specificationDefinition,
      bool showEmptyElements,
      HashSet<UsageType> usageTypeToHide)
    {
      // With T set to Message, a null Message in the selection is passed to IMessageEquals.
      if (typeof (T) == typeof (Message) && baseNode.Message.IMessageEquals(elementTofind.Message))
        return baseNode;
      // Only existing children are searched here; segment and group nodes are built with the
      // message.
      if (HL7MessageTreeModel.PerformDepthSearch(typeof (T), typeof (Message)) && (elementTofind.Message == null || baseNode.Message.IMessageEquals(elementTofind.Message)) && baseNode.ContainsNode)
      {
        foreach (BaseEditorNode baseNode1 in baseNode.Nodes)
        {
          BaseEditorNode nodeFromObject = HL7MessageTreeModel.FindNodeFromObject<T>(baseNode1, elementTofind, specificationDefinition, showEmptyElements, usageTypeToHide);
          if (nodeFromObject != null)
            return nodeFromObject;
        }
      }
      return null;
    }

    /// <summary>
    /// Groups are transparent: they never match themselves and always pass the search to their
    /// existing children, whatever the target level.
    /// </summary>
    private static BaseEditorNode FindNodeFromObject<T>(
      EditorSegmentGroupTreeNode baseNode,
      MessageSelectionArgs elementTofind,
      SpecificationDefinition specificationDefinition,
      bool showEmptyElements,
      HashSet<UsageType> usageTypeToHide)
    {
      if (baseNode.ContainsNode)
      {
        foreach (BaseEditorNode baseNode1 in baseNode.Nodes)
        {
          BaseEditorNode nodeFromObject = HL7MessageTreeModel.FindNodeFromObject<T>(baseNode1, elementTofind, specificationDefinition, showEmptyElements, usageTypeToHide);
          if (nodeFromObject != null)
            return nodeFromObject;
        }
      }
      return null;
    }

    /// <summary>
    /// A segment node matches by the same Segment object or by a Position string equal to its Text.
    /// It is worth going deeper when the object matches or Position starts with its Text, so only
    /// the branch that can hold the target is expanded.
    /// </summary>
    private static BaseEditorNode FindNodeFromObject<T>(
      EditorSegmentTreeNode baseNode,
      MessageSelectionArgs elementTofind,
      SpecificationDefinition specificationDefinition,
      bool showEmptyElements,
      HashSet<UsageType> usageTypeToHide)
    {
      if (typeof (T) == typeof (Segment) && (elementTofind.SegmentObject == baseNode.Segment || elementTofind.Position == baseNode.Text))
        return baseNode;
      if (HL7MessageTreeModel.PerformDepthSearch(typeof (T), typeof (Segment)) && (elementTofind.SegmentObject == baseNode.Segment || elementTofind.Position.StartsWith(baseNode.Text)))
      {
        // Builds the field children on demand before searching them; this changes the tree, so
        // finding a node can add nodes that were not shown before.
        HL7MessageTreeModel.ProcessSubNodes(baseNode, specificationDefinition, showEmptyElements, usageTypeToHide);
        if (baseNode.ContainsNode)
        {
          foreach (BaseEditorNode baseNode1 in baseNode.Nodes)
          {
            BaseEditorNode nodeFromObject = HL7MessageTreeModel.FindNodeFromObject<T>(baseNode1, elementTofind, specificationDefinition, showEmptyElements, usageTypeToHide);
            if (nodeFromObject != null)
              return nodeFromObject;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Same rule at field level: match by Field object or exact Text, and go down, building
    /// components on demand, when the object matches or Position starts with the node's Text.
    /// </summary>
    private static BaseEditorNode FindNodeFromObject<T>(
      EditorFieldTreeNode baseNode,
      MessageSelectionArgs elementTofind,
      SpecificationDefinition specificationDefinition,
      bool showEmptyElements,
      HashSet<UsageType> usageTypeToHide)
    {
      if (typeof (T) == typeof (Field) && (elementTofind.FieldObject == baseNode.Field || elementTofind.Position == baseNode.Text))
        return baseNode;
      if (HL7MessageTreeModel.PerformDepthSearch(typeof (T), typeof (Field)) && (elementTofind.FieldObject == baseNode.Field || elementTofind.Position.StartsWith(baseNode.Text)))
      {
        HL7MessageTreeModel.ProcessSubNodes(baseNode, specificationDefinition, showEmptyElements, usageTypeToHide);
        if (baseNode.ContainsNode)
        {
          foreach (BaseEditorNode baseNode1 in baseNode.Nodes)
          {
            BaseEditorNode nodeFromObject = HL7MessageTreeModel.FindNodeFromObject<T>(baseNode1, elementTofind, specificationDefinition, showEmptyElements, usageTypeToHide);
            if (nodeFromObject != null)
              return nodeFromObject;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Same rule at component level, building sub-components on demand before searching them.
    /// </summary>
    private static BaseEditorNode FindNodeFromObject<T>(
      EditorComponentTreeNode baseNode,
      MessageSelectionArgs elementTofind,
      SpecificationDefinition specificationDefinition,
      bool showEmptyElements,
      HashSet<UsageType> usageTypeToHide)
    {
      if (typeof (T) == typeof (Component) && (elementTofind.ComponentObject == baseNode.Component || elementTofind.Position == baseNode.Text))
        return baseNode;
      if (HL7MessageTreeModel.PerformDepthSearch(typeof (T), typeof (Component)) && (elementTofind.ComponentObject == baseNode.Component || elementTofind.Position.StartsWith(baseNode.Text)))
      {
        HL7MessageTreeModel.ProcessSubNodes(baseNode, specificationDefinition, showEmptyElements, usageTypeToHide);
        if (baseNode.ContainsNode)
        {
          foreach (BaseEditorNode baseNode1 in baseNode.Nodes)
          {
            BaseEditorNode nodeFromObject = HL7MessageTreeModel.FindNodeFromObject<T>(baseNode1, elementTofind, specificationDefinition, showEmptyElements, usageTypeToHide);
            if (nodeFromObject != null)
              return nodeFromObject;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Sub-components are leaves: they match by object or exact Text, and no search goes below
    /// them.
    /// </summary>
    private static BaseEditorNode FindNodeFromObject<T>(
      EditorSubComponentTreeNode baseNode,
      MessageSelectionArgs elementTofind,
      SpecificationDefinition specificationDefinition,
      bool showEmptyElements,
      HashSet<UsageType> usageTypeToHide)
    {
      return typeof (T) == typeof (SubComponent) && (elementTofind.SubComponentObject == baseNode.SubComponent || elementTofind.Position == baseNode.Text) ? baseNode : null;
    }

    /// <summary>
    /// True when the wanted type is ranked deeper than the current one, meaning the target can only
    /// lie below this node.
    /// </summary>
    private static bool PerformDepthSearch(Type typeToSearch, Type currentType)
    {
      return HL7MessageTreeModel.OBJECT_DEPTH[typeToSearch] > HL7MessageTreeModel.OBJECT_DEPTH[currentType];
    }
  }
}

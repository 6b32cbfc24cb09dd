/*
 * Builds and searches a tree of HL7 trigger events from a specification's message definitions.
 * CreateTree groups the messages by message type. A type with a single message and no event type
 * becomes one event node at the top level; any other type gets a message-type node with one child
 * event node per message. Nodes live in TriggerEventNodes, which is either a collection passed in
 * from an existing tree or the collection of a tree view made on first access. Adding to it is
 * skipped once that tree view is disposed.
 */
#region Usings

using System;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Util;
using Almevan.Shared.UI;

#endregion

namespace Almevan.Shared.HL7.UI.Presentation
{
  public class TriggerEventTreeModel
  {
    #region Constructors

    public TriggerEventTreeModel()
    {
    }

    public TriggerEventTreeModel(TreeNodeCollection triggerEventNodes)
    {
      TriggerEventNodes = triggerEventNodes;
    }

    public TriggerEventTreeModel(SpecificationDefinition specificationDefinition)
    {
      CreateTree(specificationDefinition);
    }

    #endregion

    #region Public Properties

    public TreeNodeCollection TriggerEventNodes
    {
      get
      {
        if (_triggerEventNodes == null)
        {
          var treeview = new CtxTreeView();
          _triggerEventNodes = treeview.Nodes;
        }

        return _triggerEventNodes;
      }
      set
      {
        _triggerEventNodes = value;
      }
    }

    public SpecificationDefinition SpecificationDefinition { get; set; }
    #endregion

    #region Public Methods

    /// <summary>
    /// Nodes are added after any already there, so Clear comes first when rebuilding.
    /// </summary>
    public void CreateTree(SpecificationDefinition specificationDefinition)
    {
      SpecificationDefinition = specificationDefinition;

      if (specificationDefinition != null && specificationDefinition.Messages.Count > 0)
      {
        var groupedByType = specificationDefinition.Messages.Values.GroupBy(t => t.MsgType).Select(g => new { MsgType = g.Key, Event = g });
        foreach (var mT in groupedByType)
        {
          if (mT.Event.Count() == 1 && string.IsNullOrEmpty(mT.Event.ElementAt(0).EventType))
          {
            TreeNode eventNode = CreateEventNode(mT.Event.ElementAt(0));
            if (!IsTreeViewDisposed)
            {
              TriggerEventNodes.Add(eventNode);
            }
          }
          else
          {
            var messageTypeNode = CreateMessageTypeNode(mT.MsgType, mT.Event);
            // The child event nodes below are still attached to the type node when the tree is
            // disposed; only the top-level add is skipped.
            if (!IsTreeViewDisposed)
            {
              TriggerEventNodes.Add(messageTypeNode);
            }
            foreach (var item in mT.Event)
            {
              var eventNode = CreateEventNode(item);
              messageTypeNode.Nodes.Add(eventNode);
            }

          }
        }
      }
    }

    public void Clear()
    {
      if (TriggerEventNodes.Count > 0 && !IsTreeViewDisposed )
      {
        TriggerEventNodes.Clear();
      }
    }

    public TreeNode FindNodeInTree<T>(object objectToFind)
    {
      TreeNode foundNode = null;
      if (TriggerEventNodes != null)
      {
        foundNode = FindNode<T>(TriggerEventNodes, objectToFind);
      }
      return foundNode;
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Searches depth first in collection order and returns the first node whose Tag is the same
    /// object by reference. It does not look below nodes whose Tag is already a T, so with T as
    /// MessageDefinition only the message-type nodes are opened.
    /// </summary>
    private TreeNode FindNode<T>(TreeNodeCollection nodeToCompare, object objectToFind)
    {
      TreeNode foundItem = null;
      if (nodeToCompare != null)
      {
        foreach (TreeNode node in nodeToCompare)
        {
          if (node.Tag == objectToFind)
          {
            foundItem = node;
          }
          else if (node.Tag is T == false)
          {
            foundItem = FindNode<T>(node.Nodes, objectToFind);
          }
          if (foundItem != null)
          {
            return foundItem;
          }
        }
      }
      return null;
    }

    public static TreeNode CreateMessageTypeNode(string msgType, IGrouping<string, MessageDefinition> messageDefinitionList)
    {
      return new TreeNode(msgType)
      {
        ToolTipText = msgType,
        Tag = messageDefinitionList
      };
    }

    public static TreeNode CreateEventNode(MessageDefinition messageDefinition)
    {
      // An empty event type falls back to the message type, and an empty description falls back to
      // the event type, so a message with event type E1 and no description is labelled "E1 - E1".
      var eventType = !string.IsNullOrEmpty(messageDefinition.EventType) ? messageDefinition.EventType : messageDefinition.MsgType;
      var eventDesc = !string.IsNullOrEmpty(messageDefinition.EventDesc) ? messageDefinition.EventDesc : eventType;

      return new TreeNode(eventType + (!string.IsNullOrEmpty(eventDesc) ? " - " + eventDesc : string.Empty))
      {
        ToolTipText = eventDesc,
        Tag = messageDefinition
      };
    }

    #endregion
    
    private TreeNodeCollection _triggerEventNodes;
    /// <summary>
    /// Only the first node's tree view is checked, and with no nodes the tree counts as not
    /// disposed.
    /// </summary>
    private bool IsTreeViewDisposed => TriggerEventNodes.Count > 0 && TriggerEventNodes[0].TreeView.IsDisposed;
  }
}

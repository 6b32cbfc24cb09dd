/*
 * Shows a list of HL7 message flows, each a sequence of message type strings, in a Telerik tree
 * view, in one of two modes. In group mode, flows that share leading message types are merged into
 * a prefix tree. In list mode, each flow is one root node. User actions are raised as events for
 * the presenter, which registers in the constructor and unregisters in Dispose. Setting
 * MessageFlows or switching GroupView rebuilds the tree, and double-clicking a node rebuilds the
 * full flow from that node and its ancestors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Telerik.WinControls.UI;
using Resource = Almevan.Shared.HL7.UI.Resources.Resource;

namespace Almevan.Shared.HL7.UI
{
   /// <summary>
   /// Defines an HL7 Message Flow area
   /// </summary>
   public partial class MessageFlowsControl : BaseControl, IMessageFlowsControlView
   {
      private MessageFlowsPresenter _presenter = null;
      private List<MessageFlow> _messageFlows = null;
      /// <summary>
      /// The control starts in group (tree) mode.
      /// </summary>
      private bool _groupView = true;


      public MessageFlowsControl(MessageFlowsPresenter presenter)
      {
         _presenter = presenter;
         // InitializeComponent must run before UpdateView, which reads the designer-created links
         // and tree. The presenter is registered only once the view is ready.
         InitializeComponent();
         UpdateView();
         _presenter.RegisterView(this, Resource.ResourceManager);
      }

      #region Event Handlers

      private void txtMessageType_Search_Clicked(object sender, SearchStringEventArgs e)
      {
         OnSearchMessageType(sender, e);
      }

      /// <summary>
      /// These link handlers only raise events and do not change GroupView. Whoever handles the
      /// event must set GroupView for the view to switch.
      /// </summary>
      private void btnGroupView_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
      {
         OnGroupViewClicked(sender, System.EventArgs.Empty);
      }

      private void btnListView_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
      {
         OnListViewClicked(sender, System.EventArgs.Empty);
      }

      /// <summary>
      /// In group mode a node holds only part of a flow, so the full flow is rebuilt by prepending
      /// the types of every ancestor. For example, double-clicking D under A then B gives [D], then
      /// [B, D], then [A, B, D]. In list mode nodes are roots, so the flow is the node's own.
      /// </summary>
      private void trvMessageFlows_NodeMouseDoubleClick(object sender, RadTreeViewEventArgs e)
      {
         try
         {
            if (e != null && e.Node != null)
            {
               RadTreeNode node = e.Node;
               MessageFlow nodeFlow = e.Node.Tag as MessageFlow;

               if (nodeFlow != null)
               {
                  var retrieveMessageFlow = new MessageFlow(nodeFlow);
                  while (node != null && node.Parent != null)
                  {
                     node = node.Parent;
                     nodeFlow = node.Tag as MessageFlow;
                     if (nodeFlow != null)
                     {
                        // Inserting each ancestor's types at index 0 keeps the order from root to
                        // leaf.
                        retrieveMessageFlow.MessageTypes.InsertRange(0, nodeFlow.MessageTypes.ConvertAll(t => String.Copy(t)));
                     }
                  }
                  OnMessageFlowDoubleClick(sender, new MessageFlowSelectionEventArgs(retrieveMessageFlow));
               }
            }
         }
         catch (Exception ex)
         {
            // Errors are logged instead of thrown, so a failed rebuild does not crash the UI event
            // loop.
            ErrorUtil.LogError(ex);
         }
      }

      #endregion

      public bool GroupView
      {
         get { return _groupView; }
         set
         {
            // The tree is rebuilt only when the mode actually changes.
            if (_groupView != value)
            {
               _groupView = value;
               UpdateView();
               UpdateTreeView();
            }
         }
      }

      public List<MessageFlow> MessageFlows
      {
         get { return _messageFlows; }
         set
         {
            // Every assignment rebuilds the tree, even when the same list is assigned again.
            _messageFlows = value;
            UpdateTreeView();
         }
      }


      #region Events

      public event EventHandler<MessageFlowSelectionEventArgs> MessageFlowDoubleClick;
      public event EventHandler<EventArgs> GroupViewClicked;
      public event EventHandler<EventArgs> ListViewClicked;
      public event EventHandler<SearchStringEventArgs> SearchMessageType;


      protected void OnMessageFlowDoubleClick(object sender, MessageFlowSelectionEventArgs e)
      {
         // Each On method raises its event only if a handler is attached.
         if (MessageFlowDoubleClick != null) MessageFlowDoubleClick(sender, e);
      }

      protected void OnGroupViewClicked(object sender, EventArgs e)
      {
         if (GroupViewClicked != null) GroupViewClicked(sender, e);
      }

      protected void OnListViewClicked(object sender, EventArgs e)
      {
         if (ListViewClicked != null) ListViewClicked(sender, e);
      }

      protected void OnSearchMessageType(object sender, SearchStringEventArgs e)
      {
         if (SearchMessageType != null) SearchMessageType(sender, e);
      }


      #endregion


      /// <summary>
      /// RadTreeNode does not support copy, hence coping manually a flow as a list of nodes
      /// </summary>
      private void InsertFlowAsNode(List<string> messageTypes, RadTreeNodeCollection parentNodes)
      {
         // Adds the remaining message types to a prefix tree. For example, with [A, B, C] already
         // present, adding [A, B, D] splits the node into A with child [B, C], then into B with
         // child [C], and finally adds [D] beside [C]. A null or empty list adds nothing, which
         // also ends the recursion.
         if (messageTypes != null && messageTypes.Count > 0)
         {
            //Search for a first node
            var node = parentNodes.FirstOrDefault(n => n.Tag is MessageFlow
                                                       && (n.Tag as MessageFlow).MessageTypes != null
                                                       && (n.Tag as MessageFlow).MessageTypes.Count > 0
                                                       && (n.Tag as MessageFlow).MessageTypes[0] == messageTypes[0]);
            // Only a node whose first type matches can share a prefix with the new flow.
            if (node != null)
            {
               var nodeFlow = node.Tag as MessageFlow;

               // Check if new flow reaches the current node
               // 1. Split current node on new flow 
               // 2. Insert new flow below node
               if (nodeFlow.MessageTypes.Count > 1)
               {
                  var newSubFlow = new MessageFlow { MessageTypes = nodeFlow.MessageTypes.GetRange(1, nodeFlow.MessageTypes.Count - 1) };
                  var newNode = new RadTreeNode(GetFlowName(newSubFlow));
                  newNode.Tag = newSubFlow;
                  node.Nodes.Add(newNode);

                  // The matched node keeps only the shared first type, and its label is updated to
                  // match.
                  var messageflowNode = new MessageFlow { MessageTypes = nodeFlow.MessageTypes.GetRange(0, 1) };
                  node.Text = GetFlowName(messageflowNode);
                  node.Tag = messageflowNode;
               }

               // The rest of the flow continues below the matched node. If nothing is left, the
               // flow ends at that node.
               InsertFlowAsNode(messageTypes.GetRange(1, messageTypes.Count - 1), node.Nodes);
            }
            else
            {
               // No sibling shares the first type, so the whole remainder becomes a single leaf.
               var messageflow = new MessageFlow { MessageTypes = messageTypes };
               var newNode = new RadTreeNode(GetFlowName(messageflow));
               newNode.Tag = messageflow;
               parentNodes.Add(newNode);
            }
         }
      }

      private void UpdateView()
      {
         // Only the link for switching to the other mode is shown. Indentation is turned off in
         // list mode, where all nodes are roots.
         btnGroupView.Visible = !GroupView;
         btnListView.Visible = GroupView;
         trvMessageFlows.TreeIndent = GroupView ? 20 : 0;
      }

      private void UpdateTreeView()
      {
         // Layout is suspended while the tree is cleared and refilled, then resumed once at the
         // end.
         trvMessageFlows.SuspendLayout();

         // Cleanup
         trvMessageFlows.Nodes.Clear();

         // Copy flows to tree
         if (_messageFlows != null)
         {
            if (_groupView)
            {
               foreach (MessageFlow messageFlow in _messageFlows)
               {
                  InsertFlowAsNode(messageFlow.MessageTypes, trvMessageFlows.Nodes);
               }
            }
            else
            {
               foreach (MessageFlow messageFlow in _messageFlows)
               {
                  // The loop breaks after one pass, so each flow adds one root node only if it has
                  // at least one message type.
                  foreach (string messageType in messageFlow.MessageTypes)
                  {
                     var node = new RadTreeNode(GetFlowName(messageFlow)) { Tag = messageFlow };

                     trvMessageFlows.Nodes.Add(node);
                     break;
                  }
               }
            }
         }

         trvMessageFlows.ResumeLayout(true);
      }

      private string GetFlowName(MessageFlow messageFlow)
      {
         // A null flow or a null list gives an empty name. Otherwise the types are joined with the
         // delimiter taken from the resources, for example "A", delimiter, "B".
         var sFlowName = String.Empty;
         if (messageFlow != null && messageFlow.MessageTypes != null)
         {
            var sb = new System.Text.StringBuilder(messageFlow.MessageTypes.Count * 2 - 1);
            foreach (String sMessageType in messageFlow.MessageTypes)
            {
               if (sb.Length > 0)
               {
                  sb.Append(ResourceUtil.GetResource(Resource.ResourceManager, "lblMessageTypesDelimiter"));
               }
               sb.Append(sMessageType);
            }
            sFlowName = sb.ToString();
         }
         return sFlowName;
      }

      #region IDisposable Support
      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            try
            {
               // Handlers are detached and the presenter is unregistered before the components are
               // disposed. Any exception here is swallowed so that disposal still completes.
               txtMessageType.Search_Clicked -= txtMessageType_Search_Clicked;
               btnGroupView.LinkClicked -= btnGroupView_LinkClicked;
               btnListView.LinkClicked -= btnListView_LinkClicked;
               trvMessageFlows.NodeMouseDoubleClick -= trvMessageFlows_NodeMouseDoubleClick;

               if (_presenter != null) _presenter.UnregisterView();
            }
            catch { }

            if (components != null)
            {
               components.Dispose();
            }
         }
         base.Dispose(disposing);
      }
      #endregion
   }
}

/*
 * Builds and maintains a WinForms tree that shows one HL7 specification definition: a
 * specification root, its message structures sorted by key, then segment groups, segments, fields,
 * components and sub-components. Message, segment group, segment and field nodes that have
 * children are created with one child tagged "NotLoaded". LoadNodeChildrens later replaces that
 * child with real nodes built from the definition, leaving out any element whose usage is in the
 * hide set. Each node's Tag carries the link and definition it shows, and the Find, Move and
 * Update methods read these back. The Update methods reconcile an existing tree against a changed
 * definition by index and prune references the specification no longer holds. The Move methods
 * reorder a node together with its entry in the definition's reference list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.HL7.UI.Presentation.Util;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Shared.HL7.Resources;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// Adds instance state for the one specification on show (Library, LibraryDocument,
    /// SpecificationDefinition) and a usage hide set to the base tree model. Most of the tree work
    /// is done by static methods that take the node to act on, so they work on any node that has a
    /// specification node among its ancestors.
    /// </summary>
    public class SpecificationDefinitionTreeModel : DocumentSelectionTreeModel
    {
        /// <summary>
        /// Backing store for UsageTypeToHide; stays null until the property is first read.
        /// </summary>
        private HashSet<UsageType> _usageTypeToHide;

        #region Constructors
        public SpecificationDefinitionTreeModel() : base() { }
        /// <summary>
        /// RootNodes is the collection that CreateTree adds the specification node into and Clear
        /// empties, so passing a TreeView's Nodes here makes the model drive that view.
        /// </summary>
        public SpecificationDefinitionTreeModel(TreeNodeCollection rootNodes)
        {
            RootNodes = rootNodes;
        }
        #endregion

        #region Properties
        public LibraryDocument LibraryDocument { get; private set; }
        public SpecificationDefinition SpecificationDefinition { get; set; }
        /// <summary>
        /// Never returns null: an empty set is created on first access, and an empty set hides
        /// nothing, so callers can add usage types to it directly. Within this class it only
        /// reaches the tree through FindElementHierarchyFromPosition, so changing it does not
        /// rebuild nodes that are already loaded.
        /// </summary>
        public HashSet<UsageType> UsageTypeToHide
        {
            get
            {
                if (_usageTypeToHide == null)
                {
                    _usageTypeToHide = new HashSet<UsageType>();
                }
                return _usageTypeToHide;
            }
        }
        #endregion

        #region Overriden methods
        /// <summary>
        /// Rebuilds the whole tree for one specification. Clear runs first, so the previous root
        /// and state are gone. IsLibraryLoaded is then set true even when specificationDefinition
        /// is null, and in that case RootNodes stays empty. Otherwise a single specification node
        /// is made from libraryDocument, filled at once with one node per message, added to
        /// RootNodes and expanded. libraryDocument must be non-null whenever
        /// specificationDefinition is.
        /// </summary>
        public void CreateTree(Library library, LibraryDocument libraryDocument,
            SpecificationDefinition specificationDefinition)
        {
            Clear();
            IsLibraryLoaded = true;
            Library = library;
            LibraryDocument = libraryDocument;
            SpecificationDefinition = specificationDefinition;
            if (specificationDefinition != null)
            {
                TreeNode specificationNode = libraryDocument.CreateSpecificationNode(specificationDefinition);
                specificationNode.ToolTipText = GetDocumentToolTip(libraryDocument);
                // The message children are loaded before the node is added to RootNodes, so they
                // are already in place when the node first appears and is expanded.
                LoadSpecificationNodeChildrens(specificationNode, specificationDefinition);
                RootNodes.Add(specificationNode);
                specificationNode.Expand();
            }
        }

        /// <summary>
        /// Returns the model to the empty state that CreateTree starts from. The instance
        /// properties are nulled before the nodes are removed.
        /// </summary>
        public void Clear()
        {
            IsLibraryLoaded = false;
            Library = null;
            LibraryDocument = null;
            SpecificationDefinition = null;
            // The selection is reset only when there is a root and that root belongs to a
            // TreeView; a collection not attached to a view has no selection to reset.
            if (RootNodes.Count > 0 && RootNodes[0].TreeView != null)
            {
                // Under Mono a removed node stays selected unless it is a root: the selection goes with the nodes, as in .NET.
                RootNodes[0].TreeView.SelectedNode = null;
            }
            RootNodes.Clear();
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Searches only the direct children of the first root node for a message with exactly this
        /// MsgStructID. Returns null when the tree is empty, the id is null or empty, or no message
        /// matches.
        /// </summary>
        public TreeNode FindMessageNode(string msgStructID)
        {
            if (RootNodes.Count > 0)
            {
                return FindMessageNode(RootNodes[0], msgStructID);
            }
            return null;
        }

        /// <summary>
        /// Resolves a position string inside the given message to the deepest node that can be
        /// found, falling back one level at a time: sub-component, then component, field, segment,
        /// and finally the message node itself. Each search level loads the children of the node it
        /// searches, so calling this rebuilds those parts of the tree. When the message is not
        /// found, the segment search receives null and the result is null.
        /// </summary>
        public TreeNode FindElementHierarchyFromPosition(string msgStructID, string position)
        {
            TreeNode messageNode = FindMessageNode(msgStructID);

            // The position is split into segment, field, component and sub-component parts. A null
            // part stops the descent at the level above it.
            HL7Field hl7FieldFromPosition = HL7Util.GetHL7FieldFromPosition(position);
            // Segments are matched by ShortName anywhere under the message, including inside
            // nested segment groups, and the hide set is applied while their parents are loaded.
            TreeNode segmentNode = FindSegmentNode(messageNode, hl7FieldFromPosition.Segment, UsageTypeToHide);
            if (segmentNode != null)
            {
                if (hl7FieldFromPosition.Field != null)
                {
                    // Each deeper level looks for a direct child of the node found one level up
                    // whose FieldTreeTag.Position equals the string HL7Util builds from the parts
                    // parsed so far.
                    TreeNode fieldNode = FindFieldNode(segmentNode,
                        HL7Util.GetPositionFromField(hl7FieldFromPosition.Segment, hl7FieldFromPosition.Field),
                        UsageTypeToHide);
                    if (fieldNode != null)
                    {
                        if (hl7FieldFromPosition.Component != null)
                        {
                            TreeNode componentNode = FindFieldNode(fieldNode,
                                HL7Util.GetPositionFromComponent(hl7FieldFromPosition.Segment,
                                    hl7FieldFromPosition.Field, hl7FieldFromPosition.Component),
                                UsageTypeToHide);
                            if (componentNode != null)
                            {
                                if (hl7FieldFromPosition.SubComponent != null)
                                {
                                    TreeNode subComponentNode = FindFieldNode(componentNode,
                                        HL7Util.GetPositionFromSubComponent(hl7FieldFromPosition.Segment,
                                            hl7FieldFromPosition.Field, hl7FieldFromPosition.Component,
                                            hl7FieldFromPosition.SubComponent),
                                        UsageTypeToHide);
                                    if (subComponentNode != null)
                                    {
                                        return subComponentNode;
                                    }
                                }
                                return componentNode;
                            }
                        }
                        return fieldNode;
                    }
                }
                return segmentNode;
            }
            return messageNode;
        }

        /// <summary>
        /// Works out a node's place by walking up from it. Each field-tagged level shifts the index
        /// found so far down one slot (field to component, component to sub-component) and reads
        /// the new field index from the parent's Nodes. The indices are zero-based places among the
        /// nodes actually in the tree, so siblings hidden by usage are not counted. The outputs
        /// keep their defaults (empty string, 0, null) for a null node and for levels not reached.
        /// </summary>
        public static void GetFieldPosition(TreeNode currentNode, out string message, out string segment, out int field,
            out int? component, out int? subComponent)
        {
            message = string.Empty;
            segment = string.Empty;
            field = 0;
            component = null;
            subComponent = null;

            if (currentNode != null)
            {
                if (IsFieldNode(currentNode) == true)
                {
                    //Field position
                    field = currentNode.Parent.Nodes.IndexOf(currentNode);
                    currentNode = currentNode.Parent;
                    if (IsFieldNode(currentNode) == true)
                    {
                        //Components
                        component = field;
                        field = currentNode.Parent.Nodes.IndexOf(currentNode);
                        currentNode = currentNode.Parent;
                        if (IsFieldNode(currentNode) == true)
                        {
                            //SubComponents
                            subComponent = component;
                            component = field;
                            field = currentNode.Parent.Nodes.IndexOf(currentNode);
                            currentNode = currentNode.Parent;
                        }
                    }
                }

                // After the climb, currentNode is the first non-field ancestor, so segment is set
                // only when that is a segment node with a link. When a segment node is passed in
                // directly, the field outputs stay at their defaults.
                if (IsSegmentNode(currentNode) == true &&
                    (currentNode.Tag as SegmentTreeTag).SegmentLink != null)
                {
                    segment = (currentNode.Tag as SegmentTreeTag).SegmentLink.Name;
                }

                // The message is found by climbing further from there, so message is filled even
                // when segment is not. FindMessageNode only returns nodes that pass IsMessageNode,
                // so this Tag is a MessageTreeTag.
                TreeNode messageNode = FindMessageNode(currentNode);
                message = messageNode != null ? (messageNode.Tag as MessageTreeTag).MsgStructID : string.Empty;
            }
        }

        /// <summary>
        /// Climbs Parent links from currentNode, including currentNode itself, and returns the
        /// first message node. The climb stops without a match at the specification node or the top
        /// of the tree, so a specification node, or a node outside any message, yields null.
        /// </summary>
        public static TreeNode FindMessageNode(TreeNode currentNode)
        {
            TreeNode messageNode = null;
            if (currentNode != null)
            {
                for (var node = currentNode; (messageNode == null && node != null && !node.IsSpecificationNode()); node = node.Parent)
                {
                    if (IsMessageNode(node) == true)
                    {
                        messageNode = node;
                    }
                }
            }
            return messageNode;
        }

        /// <summary>
        /// Follows a path of zero-based child indices down from currentNode and returns the deepest
        /// node reached. If the first index is out of range the result is null, but a bad index
        /// further down returns the node found one level above it. For example, with [2, 0, 5] and
        /// only three children under node [2, 0], node [2, 0] is returned. A null or empty path
        /// also returns null, not currentNode.
        /// </summary>
        public static TreeNode FindChildrenNode(TreeNode currentNode, List<int> hierarchyPositions)
        {
            TreeNode searchedNode = null;
            if (hierarchyPositions != null && hierarchyPositions.Count > 0)
            {
                // currentNode must not be null when the path is non-empty. A node that IsLoaded
                // reports as not loaded is expanded before its Nodes are indexed.
                if (IsLoaded(currentNode) == false)
                {
                    currentNode.Expand();
                }

                if (currentNode.Nodes.Count > hierarchyPositions[0])
                {
                    searchedNode = currentNode.Nodes[hierarchyPositions[0]];

                    // The list is copied before its head is removed, so the caller's list is left
                    // unchanged across the recursion.
                    hierarchyPositions = new List<int>(hierarchyPositions);
                    hierarchyPositions.RemoveAt(0);
                    TreeNode childNode = FindChildrenNode(searchedNode, hierarchyPositions);
                    if (childNode != null)
                    {
                        searchedNode = childNode;
                    }
                }
            }
            return searchedNode;
        }

        /// <summary>
        /// The node kind is decided only by the runtime type of Tag. A NotLoaded placeholder, whose
        /// Tag is a string, and an untagged node match none of these checks.
        /// </summary>
        public static bool IsMessageNode(TreeNode currentNode)
        {
            return currentNode != null &&
                currentNode.Tag != null && currentNode.Tag is MessageTreeTag;
        }

        public static bool IsSegmentNode(TreeNode currentNode)
        {
            return currentNode != null &&
                currentNode.Tag != null && currentNode.Tag is SegmentTreeTag;
        }

        public static bool IsSegmentGroupNode(TreeNode currentNode)
        {
            return currentNode != null &&
                currentNode.Tag != null && currentNode.Tag is SegmentGroupTreeTag;
        }

        /// <summary>
        /// Components and sub-components also carry a FieldTreeTag, so this is true at all three
        /// field levels; GetFieldPosition and UpdateChildrenPosition rely on that.
        /// </summary>
        public static bool IsFieldNode(TreeNode currentNode)
        {
            return currentNode != null &&
                currentNode.Tag != null && currentNode.Tag is FieldTreeTag;
        }

        /// <summary>
        /// Passes -1, which is never a valid insert index, so the overload below falls through to
        /// Add and appends.
        /// </summary>
        public static TreeNode AddMessageNodeToSpecificationNode(TreeNode currentNode,
            MessageDefinition messageDefinition)
        {
            return AddMessageNodeToSpecificationNode(currentNode, messageDefinition, -1);
        }

        /// <summary>
        /// Adds a node only under a specification node; for any other node nothing is created and
        /// null is returned. An insertIndex that is negative, or not less than the child count,
        /// appends at the end, so inserting at Count behaves like Add. CreateMessageNode never
        /// returns null, so a null definition still adds a blank message node.
        /// </summary>
        public static TreeNode AddMessageNodeToSpecificationNode(TreeNode currentNode,
            MessageDefinition messageDefinition, int insertIndex)
        {
            TreeNode messageNode = null;
            if (currentNode.IsSpecificationNode())
            {
                messageNode = CreateMessageNode(messageDefinition);
                if (insertIndex >= 0 && insertIndex < currentNode.Nodes.Count)
                {
                    currentNode.Nodes.Insert(insertIndex, messageNode);
                }
                else
                {
                    currentNode.Nodes.Add(messageNode);
                }
            }
            return messageNode;
        }

        /// <summary>
        /// Accepts only a message or segment group as parent and returns null otherwise. It also
        /// returns null, adding nothing, when the segment is not in the specification.
        /// insertToFirstPosition on a parent with no children simply appends, which puts the node
        /// in the same place.
        /// </summary>
        public static TreeNode AddSegmentNodeToParentNode(TreeNode currentNode, SegmentLink segmentLink,
            SpecificationDefinition specificationDefinition, bool insertToFirstPosition)
        {
            TreeNode segmentNode = null;
            if (IsMessageNode(currentNode) || IsSegmentGroupNode(currentNode))
            {
                segmentNode = CreateSegmentNode(segmentLink, specificationDefinition);
                if (segmentNode != null)
                {
                    if (insertToFirstPosition && currentNode.Nodes.Count > 0)
                    {
                        currentNode.Nodes.Insert(0, segmentNode);
                    }
                    else
                    {
                        currentNode.Nodes.Add(segmentNode);
                    }
                }
            }
            return segmentNode;
        }

        /// <summary>
        /// Unlike the segment variant there is no specification check. CreateSegmentGroupNode
        /// always returns a node, so a null link still adds a blank node with the group image.
        /// </summary>
        public static TreeNode AddSegmentGroupNodeToParentNode(TreeNode currentNode, SegmentGroupLink segmentGroupLink)
        {
            TreeNode segmentGroupNode = null;
            if (IsMessageNode(currentNode) || IsSegmentGroupNode(currentNode))
            {
                segmentGroupNode = CreateSegmentGroupNode(segmentGroupLink);
                currentNode.Nodes.Add(segmentGroupNode);
            }
            return segmentGroupNode;
        }

        public static TreeNode AddFieldNodeToSegmentNode(TreeNode currentNode,
            FieldLink fieldLink, SpecificationDefinition specificationDefinition)
        {
            TreeNode fieldNode = null;
            if (IsSegmentNode(currentNode) == true)
            {
                SegmentTreeTag segmentTreeTag = currentNode.Tag as SegmentTreeTag;
                if (segmentTreeTag != null)
                {
                    // The new field is numbered after the existing children: under a segment whose
                    // ShortName is PID and which has three child nodes, the new node's position is
                    // PID.4. The count is of whatever child nodes exist at the time of the call.
                    string fieldPosition = string.Format("{0}.{1}", segmentTreeTag.ShortName, currentNode.Nodes.Count + 1);
                    fieldNode = CreateFieldNode(fieldLink, specificationDefinition, FieldType.Field, fieldPosition);
                    currentNode.Nodes.Add(fieldNode);
                }
            }
            return fieldNode;
        }

        public static TreeNode AddFieldNodeToFieldNode(TreeNode currentNode,
            FieldLink fieldLink, SpecificationDefinition specificationDefinition)
        {
            TreeNode fieldNode = null;
            if (IsFieldNode(currentNode) == true)
            {
                FieldTreeTag fieldTreeTag = currentNode.Tag as FieldTreeTag;
                if (fieldTreeTag != null)
                {
                    string fieldPosition = string.Format("{0}.{1}", fieldTreeTag.Position, currentNode.Nodes.Count + 1);
                    // A child of a Field becomes a Component, and a child of any other kind
                    // becomes a SubComponent. Its position extends the parent's, so the third
                    // child under PID.5 is PID.5.3.
                    FieldType nodeType = fieldTreeTag.FieldType == FieldType.Field ? FieldType.Component : FieldType.SubComponent;
                    fieldNode = CreateFieldNode(fieldLink, specificationDefinition, nodeType, fieldPosition);
                    currentNode.Nodes.Add(fieldNode);
                }
            }
            return fieldNode;
        }

        /// <summary>
        /// Brings an existing specification node in line with a new definition without rebuilding
        /// it. The tag gets the new definition, and the node's text and tooltip are refreshed. If
        /// children are loaded, messages are matched to child nodes by index, extra messages are
        /// appended and surplus nodes are removed from the end. Redraw is suspended between
        /// BeginUpdate and EndUpdate, so the node must be attached to a TreeView.
        /// </summary>
        public static void UpdateSpecificationNode(TreeNode currentNode, SpecificationDefinition specificationDefinition)
        {
            if (currentNode.IsSpecificationNode() == true)
            {
                currentNode.TreeView.BeginUpdate();

                //Update node tag
                SpecificationTreeTag specificationTreeTag = currentNode.Tag as SpecificationTreeTag;
                specificationTreeTag.SpecificationDefinition = specificationDefinition;
                // The tag passed is the node's own tag object, so UpdateNode's same-type check
                // passes and its specification branch runs.
                UpdateNode(currentNode, specificationTreeTag);

                //Update node content
                if (IsLoaded(currentNode) == true)
                {
                    // Sorting by key gives the same order LoadSpecificationNodeChildrens used, and
                    // that is what lets nodes be matched to messages by index.
                    List<KeyValuePair<string, MessageDefinition>> messages = specificationDefinition.Messages.OrderBy(m => m.Key).ToList();
                    for (int i = 0; i < messages.Count; i++)
                    {
                        MessageDefinition message = messages[i].Value;
                        if (currentNode.Nodes.Count > i)
                        {
                            UpdateMessageNode(currentNode.Nodes[i], message, specificationDefinition);
                        }
                        else
                        {
                            TreeNode messageNode = CreateMessageNode(message);
                            if (messageNode != null)
                            {
                                currentNode.Nodes.Add(messageNode);
                            }
                        }
                    }
                    // Each pass removes at the index equal to the message count: with 5 nodes and
                    // 3 messages, index 3 is removed twice.
                    while (currentNode.Nodes.Count > specificationDefinition.Messages.Count)
                    {
                        currentNode.Nodes.RemoveAt(specificationDefinition.Messages.Count);
                    }
                }

                currentNode.TreeView.EndUpdate();
            }
        }

        /// <summary>
        /// Stores the definition in the node's tag, discards the existing children, and adds one
        /// message node per definition message in key order. A null definition leaves a single
        /// plain node with the localized not-found text. That node has no tag, so the node-kind
        /// checks ignore it.
        /// </summary>
        public static void LoadSpecificationNodeChildrens(TreeNode currentNode,
            SpecificationDefinition specificationDefinition)
        {
            if (currentNode.IsSpecificationNode() == true)
            {
                SpecificationTreeTag specificationTreeTag = currentNode.Tag as SpecificationTreeTag;
                if (specificationTreeTag != null)
                {
                    specificationTreeTag.SpecificationDefinition = specificationDefinition;
                    currentNode.Tag = specificationTreeTag;
                }

                //Update node content
                currentNode.Nodes.Clear();
                if (specificationDefinition != null)
                {
                    if (specificationDefinition.Messages.Count > 0)
                    {
                        foreach (KeyValuePair<string, MessageDefinition> message in
                            specificationDefinition.Messages.OrderBy(m => m.Key))
                        {
                            TreeNode messageNode = CreateMessageNode(message.Value);
                            if (messageNode != null)
                            {
                                currentNode.Nodes.Add(messageNode);
                            }
                        }
                    }
                }
                else
                {
                    // Only the null-definition case reaches here; a definition with no messages
                    // leaves the node empty instead.
                    currentNode.Nodes.Add(new TreeNode(ResourceUtil.GetResource(Resource.ResourceManager,
                        "lblSpecificationDefinitionNotFound")));
                }
            }
        }

        /// <summary>
        /// Builds the children of a message, segment, segment group or field node from the
        /// definition held by its specification ancestor. Elements whose usage is in
        /// usageTypeToHide are left out, and a null set hides nothing. Nothing happens for a
        /// specification node, an untagged node, or when no ancestor specification node with a
        /// definition is found. Each Process method clears the children first, so this also
        /// replaces already loaded children with new node objects.
        /// </summary>
        public static void LoadNodeChildrens(TreeNode currentNode, HashSet<UsageType> usageTypeToHide)
        {
            if (currentNode != null && currentNode.Tag != null && currentNode.IsSpecificationNode() == false)
            {
                TreeNode specificationNode = currentNode.FindSpecificationNode();
                if (specificationNode != null)
                {
                    SpecificationTreeTag specificationTreeTag = specificationNode.Tag as SpecificationTreeTag;
                    if (specificationTreeTag != null && specificationTreeTag.SpecificationDefinition != null)
                    {
                        //Node is a message node
                        if (IsMessageNode(currentNode) == true)
                        {
                            ProcessMessageNodeChildrens(currentNode, specificationTreeTag.SpecificationDefinition,
                                usageTypeToHide);
                        }
                        //Node is a segment node
                        else if (IsSegmentNode(currentNode) == true)
                        {
                            ProcessSegmentNodeChildrens(currentNode, specificationTreeTag.SpecificationDefinition,
                                usageTypeToHide);
                        }
                        //Node is a segment group node
                        else if (IsSegmentGroupNode(currentNode) == true)
                        {
                            ProcessSegmentGroupNodeChildrens(currentNode, specificationTreeTag.SpecificationDefinition,
                                usageTypeToHide);
                        }
                        //Node is a field node
                        else if (IsFieldNode(currentNode) == true)
                        {
                            ProcessFieldNodeChildrens(currentNode, specificationTreeTag.SpecificationDefinition,
                                usageTypeToHide);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes a node's text and tooltip from a tag of the same kind and, for every kind
        /// except segment groups, stores that tag on the node. The new tag must have exactly the
        /// same runtime type as the current one, compared with GetType rather than is, so a tag of
        /// a derived or different type is ignored. Children are not touched.
        /// </summary>
        public static void UpdateNode(TreeNode currentNode, Object tagContent)
        {
            if (currentNode != null && currentNode.Tag != null && tagContent != null &&
                currentNode.Tag.GetType().Equals(tagContent.GetType()) == true)
            {
                //Node is a specification node
                if (currentNode.IsSpecificationNode() == true)
                {
                    UpdateSpecificationNodeContent(currentNode, (SpecificationTreeTag)tagContent);
                }
                //Node is a message node
                else if (IsMessageNode(currentNode) == true)
                {
                    UpdateMessageNodeContent(currentNode, (MessageTreeTag)tagContent);
                }
                //Node is a segment group node
                else if (IsSegmentGroupNode(currentNode) == true)
                {
                    UpdateSegmentGroupNodeContent(currentNode, (SegmentGroupTreeTag)tagContent);
                }
                //Node is a segment node
                else if (IsSegmentNode(currentNode) == true)
                {
                    UpdateSegmentNodeCotent(currentNode, (SegmentTreeTag)tagContent);
                }
                //Node is a field node
                else if (IsFieldNode(currentNode) == true)
                {
                    UpdateFieldNodeContent(currentNode, (FieldTreeTag)tagContent);
                }
            }
        }

        /// <summary>
        /// Moves a segment, segment group or field among its siblings to the 1-based
        /// destinationPosition, updating the definition's reference list as well as the tree.
        /// Untagged nodes, root nodes and children of an untagged parent stay where they are. Other
        /// node kinds, such as messages, are ignored.
        /// </summary>
        public static void MoveElement(TreeNode currentNode, int destinationPosition)
        {
            if (currentNode != null && currentNode.Tag != null && currentNode.Parent != null && currentNode.Parent.Tag != null)
            {
                if (IsSegmentNode(currentNode) || IsSegmentGroupNode(currentNode))
                {
                    MoveSegmentGroupOrSegment(currentNode, destinationPosition);
                }
                else if (IsFieldNode(currentNode))
                {
                    MoveField(currentNode, destinationPosition);
                }
            }
        }

        /// <summary>
        /// Acts when a field link's DataType no longer equals the data type of the definition in
        /// its tag. The definition for the link's data type is then fetched from the specification
        /// and stored in the tag. The children are reset to one NotLoaded placeholder, or to none
        /// if the new type has no references, and the node is collapsed, so they are rebuilt from
        /// the new type on the next load.
        /// </summary>
        public static void UpdateElementDataType(TreeNode currentNode)
        {
            if (currentNode != null && currentNode.Tag != null)
            {
                FieldTreeTag fieldTreeTag = currentNode.Tag as FieldTreeTag;
                if (fieldTreeTag != null && fieldTreeTag.FieldLink != null && fieldTreeTag.FieldDefinition != null &&
                    fieldTreeTag.FieldLink.DataType.Equals(fieldTreeTag.FieldDefinition.DataType) == false)
                {
                    TreeNode specificationNode = currentNode.FindSpecificationNode();
                    if (specificationNode != null)
                    {
                        SpecificationTreeTag specificationTreeTag = specificationNode.Tag as SpecificationTreeTag;
                        if (specificationTreeTag != null && specificationTreeTag.SpecificationDefinition != null)
                        {
                            SpecificationDefinition specificationDefinition = specificationTreeTag.SpecificationDefinition;
                            FieldDefinition newFieldDefinition = new FieldDefinition(specificationDefinition.GetField(fieldTreeTag.FieldLink.DataType));
                            if (newFieldDefinition != null)
                            {
                                fieldTreeTag.FieldDefinition = newFieldDefinition;
                                currentNode.Nodes.Clear();
                                if (newFieldDefinition.FieldReferences != null && newFieldDefinition.FieldReferences.Count > 0)
                                {
                                    TreeNode childNode = new TreeNode();
                                    childNode.Tag = "NotLoaded";
                                    currentNode.Nodes.Add(childNode);
                                }
                                currentNode.Collapse();
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// The displayed name is MsgStructID when set. Otherwise it is MsgType, an underscore and
        /// EventType, or EventType alone when MsgType is empty. For example, with no MsgStructID,
        /// MsgType ADT and EventType A01, the text is "ADT_A01 - " followed by EventDesc. A
        /// NotLoaded child is added when the message has a direct segment or a reference list. A
        /// null message still yields an empty node with the message image, so this never returns
        /// null.
        /// </summary>
        private static TreeNode CreateMessageNode(MessageDefinition message)
        {
            TreeNode messageNode = null;
            if (message != null)
            {
                string messageName = !string.IsNullOrEmpty(message.MsgStructID) ?
                    message.MsgStructID : (string.IsNullOrEmpty(message.MsgType) == false ?
                        message.MsgType + "_" : string.Empty) + message.EventType;
                messageNode = new TreeNode(string.Format("{0} - {1}", messageName, message.EventDesc));
                messageNode.ToolTipText = string.Format("{0} {1}", message.MsgType, message.EventType);
                messageNode.Tag = new MessageTreeTag(message);
                if (message.ContainsSegmentReference == true ||
                    message.ContainsSegmentGroupOrSegmentReferences == true)
                {
                    TreeNode childNode = new TreeNode();
                    childNode.Tag = "NotLoaded";
                    messageNode.Nodes.Add(childNode);
                }
            }
            if (messageNode == null)
            {
                messageNode = new TreeNode();
            }
            messageNode.ImageKey = HL7Type.Message.ToString();
            messageNode.SelectedImageKey = HL7Type.Message.ToString();
            return messageNode;
        }

        /// <summary>
        /// Returns null, not a blank node, when the link or the specification is null or when the
        /// specification has no segment of that name; callers check the result before adding it. In
        /// the tooltip, Required is Yes only when Min is the string "1", and Repeatable is Yes only
        /// when Max is "*". So Min "0" with Max "*" reads Required: No, Repeatable: Yes, and Min
        /// "2" also reads Required: No.
        /// </summary>
        private static TreeNode CreateSegmentNode(SegmentLink segmentLink, SpecificationDefinition specificationDefinition)
        {
            TreeNode segmentNode = null;
            if (segmentLink != null && specificationDefinition != null &&
                specificationDefinition.ContainsSegment(segmentLink.Name) == true)
            {
                SegmentDefinition segmentDefinition =
                    new SegmentDefinition(specificationDefinition.GetSegment(segmentLink.Name));
                segmentNode = new TreeNode(segmentLink.Name + " - " + segmentDefinition.LongName);
                segmentNode.ImageKey = HL7Type.Segment.ToString();
                segmentNode.SelectedImageKey = HL7Type.Segment.ToString();
                segmentNode.ToolTipText = string.Format("{1}{0}{2}{0}Required: {3}{0}Repeatable: {4}", Environment.NewLine, segmentLink.Name, segmentDefinition.LongName,
                    segmentLink.Min.Equals("1") ? "Yes" : "No", segmentLink.Max.Equals("*") ? "Yes" : "No");
                segmentNode.Tag = new SegmentTreeTag(segmentLink, segmentDefinition);
                // The placeholder is added only when the segment defines fields, so a segment
                // without fields shows no expand sign.
                if (segmentDefinition.FieldReferences != null && segmentDefinition.FieldReferences.Count > 0)
                {
                    TreeNode childNode = new TreeNode();
                    childNode.Tag = "NotLoaded";
                    segmentNode.Nodes.Add(childNode);
                }
            }
            return segmentNode;
        }

        /// <summary>
        /// Always returns a node. Whether it gets a NotLoaded child depends only on the link's own
        /// references, not on whether the specification contains them.
        /// </summary>
        private static TreeNode CreateSegmentGroupNode(SegmentGroupLink segmentGroupLink)
        {
            TreeNode segmentGroupNode = null;
            if (segmentGroupLink != null)
            {
                segmentGroupNode = new TreeNode(segmentGroupLink.Name);
                segmentGroupNode.ToolTipText = string.Format("{1}{0}Required: {2}{0}Repeatable: {3}", Environment.NewLine,
                    segmentGroupLink.Name, segmentGroupLink.Min.Equals("1") ? "Yes" : "No",
                    segmentGroupLink.Max.Equals("*") ? "Yes" : "No");
                segmentGroupNode.Tag = new SegmentGroupTreeTag(segmentGroupLink);
                if (segmentGroupLink.ContainsSegmentGroupOrSegmentReferences == true)
                {
                    TreeNode childNode = new TreeNode();
                    childNode.Tag = "NotLoaded";
                    segmentGroupNode.Nodes.Add(childNode);
                }
            }
            if (segmentGroupNode == null)
            {
                segmentGroupNode = new TreeNode();
            }
            segmentGroupNode.ImageKey = HL7Type.SegmentGroup.ToString();
            segmentGroupNode.SelectedImageKey = HL7Type.SegmentGroup.ToString();
            return segmentGroupNode;
        }

        /// <summary>
        /// Like CreateSegmentNode, this returns null when the specification does not contain the
        /// data type. fieldType picks the tooltip and image: a Field shows Required and Repeatable,
        /// other kinds show Usage, and a value other than the three listed gets no image key. The
        /// position string is both shown in the text and stored in the tag, where FindFieldNode and
        /// UpdateChildrenPosition read it back.
        /// </summary>
        private static TreeNode CreateFieldNode(FieldLink fieldLink,
            SpecificationDefinition specificationDefinition, FieldType fieldType, string fieldPosition)
        {
            TreeNode fieldNode = null;
            if (fieldLink != null && specificationDefinition != null &&
                specificationDefinition.ContainsField(fieldLink.DataType) == true)
            {
                FieldDefinition fieldDefinition =
                    new FieldDefinition(specificationDefinition.GetField(fieldLink.DataType));
                fieldNode = new TreeNode(string.Format("{0} - {1}", fieldPosition, fieldLink.Name));
                if (fieldType == FieldType.Field)
                {
                    fieldNode.ToolTipText = string.Format("{1} ({2}){0}Required: {3}{0}Repeatable: {4}",
                        Environment.NewLine, fieldLink.Name, fieldLink.DataType,
                        fieldLink.Min.Equals("1") ? "Yes" : "No",
                        fieldLink.Max.Equals("*") ? "Yes" : "No");
                    fieldNode.ImageKey = HL7Type.Field.ToString();
                    fieldNode.SelectedImageKey = HL7Type.Field.ToString();
                }
                else if (fieldType == FieldType.Component)
                {
                    fieldNode.ToolTipText = string.Format("{1} ({2}){0}Usage: {3}",
                        Environment.NewLine, fieldLink.Name, fieldLink.DataType, fieldLink.Usage);
                    fieldNode.ImageKey = HL7Type.Component.ToString();
                    fieldNode.SelectedImageKey = HL7Type.Component.ToString();
                }
                else if (fieldType == FieldType.SubComponent)
                {
                    fieldNode.ToolTipText = string.Format("{1} ({2}){0}Usage: {3}",
                        Environment.NewLine, fieldLink.Name, fieldLink.DataType, fieldLink.Usage);
                    fieldNode.ImageKey = HL7Type.SubComponent.ToString();
                    fieldNode.SelectedImageKey = HL7Type.SubComponent.ToString();
                }
                else
                {
                    fieldNode.ToolTipText = string.Format("{1} ({2}){0}Usage: {3}",
                        Environment.NewLine, fieldLink.Name, fieldLink.DataType, fieldLink.Usage);
                }
                fieldNode.Tag = new FieldTreeTag(fieldLink, fieldDefinition, fieldType, fieldPosition);
                if (fieldDefinition.FieldReferences != null && fieldDefinition.FieldReferences.Count > 0)
                {
                    TreeNode childNode = new TreeNode();
                    childNode.Tag = "NotLoaded";
                    fieldNode.Nodes.Add(childNode);
                }
            }
            return fieldNode;
        }

        /// <summary>
        /// Rebuilds a message's children. The direct SegmentReference, if any, comes first,
        /// followed by the segment and segment group references in list order. An element is
        /// skipped when its usage is in the hide set, and a segment unknown to the specification is
        /// skipped because CreateSegmentNode returns null for it. Clearing first also removes the
        /// NotLoaded placeholder.
        /// </summary>
        private static void ProcessMessageNodeChildrens(TreeNode currentNode,
            SpecificationDefinition specificationDefinition, HashSet<UsageType> usageTypeToHide)
        {
            if (currentNode != null && currentNode.Tag != null)
            {
                MessageTreeTag messageTreeTag = currentNode.Tag as MessageTreeTag;

                //Create the childrens nodes
                currentNode.Nodes.Clear();
                if (messageTreeTag != null && messageTreeTag.MessageDefinition != null)
                {
                    //The message has a direct segment child
                    if (messageTreeTag.MessageDefinition.ContainsSegmentReference == true)
                    {
                        if (usageTypeToHide == null ||
                            usageTypeToHide.Contains(messageTreeTag.MessageDefinition.SegmentReference.Usage) == false)
                        {
                            TreeNode messageChildNode =
                                CreateSegmentNode(messageTreeTag.MessageDefinition.SegmentReference,
                                    specificationDefinition);
                            if (messageChildNode != null)
                            {
                                currentNode.Nodes.Add(messageChildNode);
                            }
                        }
                    }
                    //The message has segment or segment group ref childrens
                    if (messageTreeTag.MessageDefinition.ContainsSegmentGroupOrSegmentReferences == true)
                    {
                        foreach (SegmentGroupOrSegmentLink groupOrSegmentRef in
                            messageTreeTag.MessageDefinition.SegmentGroupOrSegmentReferences)
                        {
                            //Segment Reference
                            if (groupOrSegmentRef.IsSegmentReference == true &&
                                (usageTypeToHide == null ||
                                    usageTypeToHide.Contains(groupOrSegmentRef.SegmentReference.Usage) == false))
                            {
                                TreeNode messageChildNode = CreateSegmentNode(groupOrSegmentRef.SegmentReference,
                                    specificationDefinition);
                                if (messageChildNode != null)
                                {
                                    currentNode.Nodes.Add(messageChildNode);
                                }
                            }
                            //Segment Group Reference
                            else if (groupOrSegmentRef.IsSegmentGroupReference == true &&
                                (usageTypeToHide == null ||
                                    usageTypeToHide.Contains(groupOrSegmentRef.SegmentGroupReference.Usage) == false))
                            {
                                TreeNode messageChildNode =
                                    CreateSegmentGroupNode(groupOrSegmentRef.SegmentGroupReference);
                                if (messageChildNode != null)
                                {
                                    currentNode.Nodes.Add(messageChildNode);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does the same as the reference-list part of ProcessMessageNodeChildrens, but for a
        /// segment group's own list. Nested groups get a NotLoaded child and are filled only when
        /// they in turn are loaded.
        /// </summary>
        private static void ProcessSegmentGroupNodeChildrens(TreeNode currentNode,
            SpecificationDefinition specificationDefinition, HashSet<UsageType> usageTypeToHide)
        {
            if (currentNode != null && currentNode.Tag != null)
            {
                SegmentGroupTreeTag segmentGroupTreeTag = currentNode.Tag as SegmentGroupTreeTag;

                //Create the childrens nodes
                currentNode.Nodes.Clear();
                if (segmentGroupTreeTag != null && segmentGroupTreeTag.SegmentGroupLink != null &&
                    segmentGroupTreeTag.SegmentGroupLink.ContainsSegmentGroupOrSegmentReferences == true)
                {
                    foreach (SegmentGroupOrSegmentLink groupOrSegmentRef in
                        segmentGroupTreeTag.SegmentGroupLink.SegmentGroupOrSegmentReferences)
                    {
                        //Segment Reference
                        if (groupOrSegmentRef.IsSegmentReference == true &&
                            (usageTypeToHide == null ||
                                usageTypeToHide.Contains(groupOrSegmentRef.SegmentReference.Usage) == false))
                        {
                            TreeNode messageChildNode = CreateSegmentNode(groupOrSegmentRef.SegmentReference,
                                specificationDefinition);
                            if (messageChildNode != null)
                            {
                                currentNode.Nodes.Add(messageChildNode);
                            }
                        }
                        //Segment Group Reference
                        else if (groupOrSegmentRef.IsSegmentGroupReference == true &&
                            (usageTypeToHide == null ||
                                usageTypeToHide.Contains(groupOrSegmentRef.SegmentGroupReference.Usage) == false))
                        {
                            TreeNode messageChildNode =
                                CreateSegmentGroupNode(groupOrSegmentRef.SegmentGroupReference);
                            if (messageChildNode != null)
                            {
                                currentNode.Nodes.Add(messageChildNode);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Field positions use the index in FieldReferences, not the number of nodes added, so
        /// hiding a field leaves a gap: with field 2 of PID hidden, the nodes read PID.1, PID.3,
        /// PID.4. The prefix comes from the segment definition's Name.
        /// </summary>
        private static void ProcessSegmentNodeChildrens(TreeNode currentNode,
            SpecificationDefinition specificationDefinition, HashSet<UsageType> usageTypeToHide)
        {
            if (currentNode != null && currentNode.Tag != null)
            {
                SegmentTreeTag segmentTreeTag = currentNode.Tag as SegmentTreeTag;

                //Create the childrens nodes
                currentNode.Nodes.Clear();
                if (segmentTreeTag != null && segmentTreeTag.SegmentDefinition != null &&
                    segmentTreeTag.SegmentDefinition.FieldReferences != null)
                {
                    for (int i = 0; i < segmentTreeTag.SegmentDefinition.FieldReferences.Count; i++)
                    {
                        FieldLink fieldRef = segmentTreeTag.SegmentDefinition.FieldReferences[i];
                        if (usageTypeToHide == null ||
                            usageTypeToHide.Contains(fieldRef.Usage) == false)
                        {
                            TreeNode fieldNode = CreateFieldNode(fieldRef,
                                specificationDefinition, FieldType.Field,
                                string.Format("{0}.{1}", segmentTreeTag.SegmentDefinition.Name, i + 1));
                            if (fieldNode != null)
                            {
                                currentNode.Nodes.Add(fieldNode);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Children of a Component are SubComponents; children of any other field kind are
        /// Components. Positions extend the parent's Position with the index in FieldReferences, so
        /// hidden entries leave gaps in the numbering, as they do for segments.
        /// </summary>
        private static void ProcessFieldNodeChildrens(TreeNode currentNode,
            SpecificationDefinition specificationDefinition, HashSet<UsageType> usageTypeToHide)
        {
            if (currentNode != null && currentNode.Tag != null)
            {
                FieldTreeTag fieldTreeTag = currentNode.Tag as FieldTreeTag;

                //Create the childrens nodes
                currentNode.Nodes.Clear();
                if (fieldTreeTag != null && fieldTreeTag.FieldDefinition != null &&
                    fieldTreeTag.FieldDefinition.FieldReferences != null)
                {
                    FieldType nodeType = FieldType.Component;
                    if (fieldTreeTag.FieldType == FieldType.Component)
                    {
                        nodeType = FieldType.SubComponent;
                    }
                    for (int i = 0; i < fieldTreeTag.FieldDefinition.FieldReferences.Count; i++)
                    {
                        FieldLink fieldRef = fieldTreeTag.FieldDefinition.FieldReferences[i];
                        if (usageTypeToHide == null ||
                            usageTypeToHide.Contains(fieldRef.Usage) == false)
                        {
                            TreeNode fieldNode = CreateFieldNode(fieldRef, specificationDefinition,
                                nodeType, string.Format("{0}.{1}", fieldTreeTag.Position, i + 1));
                            if (fieldNode != null)
                            {
                                currentNode.Nodes.Add(fieldNode);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Text is assigned only when it differs. The tooltip is rebuilt from the tag's library
        /// document, and the given tag replaces the node's tag.
        /// </summary>
        private static void UpdateSpecificationNodeContent(TreeNode currentNode, LibraryEntryTreeTag tagContent)
        {
            if (currentNode.Text != tagContent.Name)
            {
                currentNode.Text = tagContent.Name;
            }
            currentNode.ToolTipText = GetDocumentToolTip(tagContent.LibraryDocument);
            currentNode.Tag = tagContent;
        }

        /// <summary>
        /// Does nothing when the tag carries no definition, leaving the old text, tooltip and tag
        /// in place.
        /// </summary>
        private static void UpdateMessageNodeContent(TreeNode currentNode, MessageTreeTag tagContent)
        {
            if (tagContent.MessageDefinition != null)
            {
                if (currentNode.Text != tagContent.Name)
                {
                    currentNode.Text = tagContent.Name;
                }
                currentNode.ToolTipText = string.Format("{0} {1}",
                    tagContent.MessageDefinition.MsgType, tagContent.MessageDefinition.EventType);
                currentNode.Tag = tagContent;
            }
        }

        /// <summary>
        /// Needs both link and definition; otherwise the node keeps its old text, tooltip and tag.
        /// </summary>
        private static void UpdateSegmentNodeCotent(TreeNode currentNode, SegmentTreeTag tagContent)
        {
            if (tagContent.SegmentLink != null && tagContent.SegmentDefinition != null)
            {
                if (currentNode.Text != tagContent.Name)
                {
                    currentNode.Text = tagContent.Name;
                }
                currentNode.ToolTipText = string.Format("{1}{0}{2}{0}Required: {3}{0}Repeatable: {4}",
                    Environment.NewLine, tagContent.SegmentLink.Name, tagContent.SegmentDefinition.LongName,
                    tagContent.SegmentLink.Min.Equals("1") ? "Yes" : "No",
                    tagContent.SegmentLink.Max.Equals("*") ? "Yes" : "No");
                currentNode.Tag = tagContent;
            }
        }

        /// <summary>
        /// Only text and tooltip are refreshed here; the node's tag is not replaced.
        /// </summary>
        private static void UpdateSegmentGroupNodeContent(TreeNode currentNode,
            SegmentGroupTreeTag tagContent)
        {
            if (tagContent.SegmentGroupLink != null)
            {
                if (currentNode.Text != tagContent.Name)
                {
                    currentNode.Text = tagContent.Name;
                }
                currentNode.ToolTipText = string.Format("{1}{0}Required: {2}{0}Repeatable: {3}",
                    Environment.NewLine, tagContent.SegmentGroupLink.Name,
                    tagContent.SegmentGroupLink.Min.Equals("1") ? "Yes" : "No",
                    tagContent.SegmentGroupLink.Max.Equals("*") ? "Yes" : "No");
            }
        }

        /// <summary>
        /// Text is rebuilt from position and link name. Field nodes get a tooltip with Required and
        /// Repeatable, and other kinds get one with Usage.
        /// </summary>
        private static void UpdateFieldNodeContent(TreeNode currentNode, FieldTreeTag tagContent)
        {
            if (tagContent.FieldLink != null && tagContent.FieldDefinition != null)
            {
                string nodeText = string.Format("{0} - {1}",
                    tagContent.Position, tagContent.FieldLink.Name);
                if (currentNode.Text != nodeText)
                {
                    currentNode.Text = nodeText;
                }
                if (tagContent.FieldType == FieldType.Field)
                {
                    currentNode.ToolTipText = string.Format("{1} - {2}{0}{3}{0}Required: {4}{0}Repeatable: {5}",
                        Environment.NewLine, tagContent.Position, tagContent.FieldLink.DataType,
                        tagContent.FieldLink.Name, tagContent.FieldLink.Min.Equals("1") ? "Yes" : "No",
                        tagContent.FieldLink.Max.Equals("*") ? "Yes" : "No");
                }
                else
                {
                    currentNode.ToolTipText = string.Format("{1} - {2}{0}{3}{0}Usage: {4}",
                        Environment.NewLine, tagContent.Position, tagContent.FieldLink.DataType,
                        tagContent.FieldLink.Name, tagContent.FieldLink.Usage);
                }
                currentNode.Tag = tagContent;
            }
        }

        /// <summary>
        /// The old position is read before the node is removed, because it locates the matching
        /// entry in the definition list. The tree node is reinserted at destinationPosition - 1.
        /// </summary>
        private static void MoveSegmentGroupOrSegment(TreeNode currentNode, int destinationPosition)
        {
            int currentNodePosition = GetNodePosition(currentNode);
            TreeNode parentNode = currentNode.Parent;
            parentNode.Nodes.Remove(currentNode);
            parentNode.Nodes.Insert(destinationPosition - 1, currentNode);
            // Under a message, the list entry at currentNodePosition - 1 is moved to
            // destinationPosition - 2, one index lower than under a segment group. If the list is
            // too short for the old position, only the tree changes.
            if (IsMessageNode(parentNode))
            {
                MessageTreeTag messageTreeTag = parentNode.Tag as MessageTreeTag;
                if (messageTreeTag != null && messageTreeTag.MessageDefinition != null &&
                    messageTreeTag.MessageDefinition.ContainsSegmentGroupOrSegmentReferences &&
                    messageTreeTag.MessageDefinition.SegmentGroupOrSegmentReferences.Count >= currentNodePosition)
                {
                    SegmentGroupOrSegmentLink segmentGroupOrSegmentLink =
                        messageTreeTag.MessageDefinition.SegmentGroupOrSegmentReferences[currentNodePosition - 1];
                    messageTreeTag.MessageDefinition.SegmentGroupOrSegmentReferences.Remove(
                        segmentGroupOrSegmentLink);
                    messageTreeTag.MessageDefinition.SegmentGroupOrSegmentReferences.Insert(
                        destinationPosition - 2, segmentGroupOrSegmentLink);
                }
            }
            else if (IsSegmentGroupNode(parentNode))
            {
                // Under a segment group, the entry at currentNodePosition is moved to
                // destinationPosition - 1, the same index the tree node was inserted at.
                SegmentGroupTreeTag segmentGroupTreeTag = parentNode.Tag as SegmentGroupTreeTag;
                if (segmentGroupTreeTag != null && segmentGroupTreeTag.SegmentGroupLink != null &&
                    segmentGroupTreeTag.SegmentGroupLink.ContainsSegmentGroupOrSegmentReferences &&
                    segmentGroupTreeTag.SegmentGroupLink.SegmentGroupOrSegmentReferences.Count > currentNodePosition)
                {
                    SegmentGroupOrSegmentLink segmentGroupOrSegmentLink =
                        segmentGroupTreeTag.SegmentGroupLink.SegmentGroupOrSegmentReferences[currentNodePosition];
                    segmentGroupTreeTag.SegmentGroupLink.SegmentGroupOrSegmentReferences.Remove(
                        segmentGroupOrSegmentLink);
                    segmentGroupTreeTag.SegmentGroupLink.SegmentGroupOrSegmentReferences.Insert(
                        destinationPosition - 1, segmentGroupOrSegmentLink);
                }
            }
            // The moved node is selected again, so the selection follows it after the remove and
            // insert.
            currentNode.TreeView.SelectedNode = currentNode;
        }

        /// <summary>
        /// Moves the tree node and the matching FieldLink to the same index, insertIndex, in the
        /// parent segment's or parent field's FieldReferences, then renumbers the parent's field
        /// children. If the list is not longer than the old position, only the tree changes.
        /// </summary>
        private static void MoveField(TreeNode currentNode, int destinationPosition)
        {
            int currentNodePosition = GetNodePosition(currentNode);
            int insertIndex = destinationPosition - 1;
            TreeNode parentNode = currentNode.Parent;
            parentNode.Nodes.Remove(currentNode);
            parentNode.Nodes.Insert(insertIndex, currentNode);
            if (IsSegmentNode(parentNode))
            {
                SegmentTreeTag segmentTreeTag = parentNode.Tag as SegmentTreeTag;
                if (segmentTreeTag != null && segmentTreeTag.SegmentDefinition != null &&
                    segmentTreeTag.SegmentDefinition.FieldReferences != null &&
                    segmentTreeTag.SegmentDefinition.FieldReferences.Count > currentNodePosition)
                {
                    FieldLink fieldLink = segmentTreeTag.SegmentDefinition.FieldReferences[currentNodePosition];
                    segmentTreeTag.SegmentDefinition.FieldReferences.Remove(fieldLink);
                    segmentTreeTag.SegmentDefinition.FieldReferences.Insert(insertIndex, fieldLink);
                }
            }
            else if (IsFieldNode(parentNode))
            {
                FieldTreeTag fieldTreeTag = parentNode.Tag as FieldTreeTag;
                if (fieldTreeTag != null && fieldTreeTag.FieldDefinition != null &&
                    fieldTreeTag.FieldDefinition.FieldReferences != null &&
                    fieldTreeTag.FieldDefinition.FieldReferences.Count > currentNodePosition)
                {
                    FieldLink fieldLink = fieldTreeTag.FieldDefinition.FieldReferences[currentNodePosition];
                    fieldTreeTag.FieldDefinition.FieldReferences.Remove(fieldLink);
                    fieldTreeTag.FieldDefinition.FieldReferences.Insert(insertIndex, fieldLink);
                }
            }
            // Renumbering is needed because positions are stored in each child's text and tag.
            // After field PID.4 is moved to position 2, the order is old 1, moved field, old 2,
            // old 3, and these become PID.1, PID.2, PID.3 and PID.4.
            UpdateChildrenPosition(parentNode);
            currentNode.TreeView.SelectedNode = currentNode;
        }

        /// <summary>
        /// Renumbers every field child by its index in the tree as prefix.(index + 1), where the
        /// prefix is a segment's ShortName or a field's Position. It then recurses, so components
        /// and sub-components follow their parent's new number. Only nodes in the tree are counted,
        /// so hidden elements leave no gap here. Children without a FieldTreeTag are skipped, and a
        /// parent of another kind gives an empty prefix.
        /// </summary>
        private static void UpdateChildrenPosition(TreeNode currentNode)
        {
            string nodePosition = string.Empty;
            if (IsSegmentNode(currentNode))
            {
                nodePosition = (currentNode.Tag as SegmentTreeTag).ShortName;
            }
            else if (IsFieldNode(currentNode))
            {
                nodePosition = (currentNode.Tag as FieldTreeTag).Position;
            }
            for (int i = 0; i < currentNode.Nodes.Count; ++i)
            {
                TreeNode childrenNode = currentNode.Nodes[i];
                FieldTreeTag fieldTreeTag = childrenNode.Tag as FieldTreeTag;
                if (fieldTreeTag != null)
                {
                    // Example: if PID.5 has children A and B, they become PID.5.1 and PID.5.2, and
                    // B's own children become PID.5.2.1, PID.5.2.2 and so on.
                    fieldTreeTag.Position = string.Format("{0}.{1}", nodePosition, i + 1);
                    string nodeText = string.Format("{0} - {1}", fieldTreeTag.Position, fieldTreeTag.FieldLink.Name);
                    if (childrenNode.Text != nodeText)
                    {
                        childrenNode.Text = nodeText;
                    }
                    UpdateChildrenPosition(childrenNode);
                }
            }
        }

        /// <summary>
        /// Refreshes a message node from a new definition and, if its children are loaded,
        /// reconciles them in place. The text is MsgStructID and EventDesc; the fallback name that
        /// CreateMessageNode builds when MsgStructID is empty is not used here.
        /// </summary>
        private static void UpdateMessageNode(TreeNode currentNode, MessageDefinition messageDefinition,
            SpecificationDefinition specificationDefinition)
        {
            if (IsMessageNode(currentNode) == true)
            {
                MessageTreeTag messageTreeTag = currentNode.Tag as MessageTreeTag;
                if (messageTreeTag != null)
                {
                    // The same definition object is pruned later by UpdateMessageDefinition, so
                    // the tag sees those removals.
                    messageTreeTag.MessageDefinition = messageDefinition;
                }

                string messageName = string.Format("{0} - {1}", messageDefinition.MsgStructID, messageDefinition.EventDesc);
                currentNode.ToolTipText = string.Format("{0} {1}", messageDefinition.MsgType, messageDefinition.EventType);
                if (currentNode.Text != messageName)
                {
                    currentNode.Text = messageName;
                }

                //Update node content
                if (IsLoaded(currentNode) == true)
                {
                    // nodeIndex is the cursor into the existing children. It advances once for
                    // each reference that gets a node, whether updated or newly added, and every
                    // node from it onwards is removed at the end.
                    int nodeIndex = 0;

                    // References to segments the specification no longer has are dropped from the
                    // definition first, so the by-index matching below compares against only the
                    // references that can be shown.
                    UpdateMessageDefinition(ref messageDefinition, specificationDefinition);

                    //Update Segment Reference
                    if (messageDefinition.ContainsSegmentReference == true &&
                        currentNode.Nodes.Count > 0)
                    {
                        // The direct segment is taken to sit in node 0, where
                        // ProcessMessageNodeChildrens places it.
                        UpdateSegmentNode(currentNode.Nodes[0], messageDefinition.SegmentReference,
                            specificationDefinition);
                        nodeIndex++;
                    }

                    //Update all Child Node.
                    if (messageDefinition.ContainsSegmentGroupOrSegmentReferences == true)
                    {
                        for (int i = 0; i < messageDefinition.SegmentGroupOrSegmentReferences.Count; i++)
                        {
                            SegmentGroupOrSegmentLink segmentGroupOrSegment = messageDefinition.SegmentGroupOrSegmentReferences[i];
                            // Existing nodes are reused whatever their kind: UpdateSegmentNode or
                            // UpdateSegmentGroupNode rewrites the tag, text and images to the kind
                            // the reference now has. Once the cursor has passed the existing
                            // nodes, new nodes are appended instead.
                            if (currentNode.Nodes.Count > nodeIndex)
                            {
                                if (segmentGroupOrSegment.IsSegmentReference == true)
                                {
                                    UpdateSegmentNode(currentNode.Nodes[nodeIndex], segmentGroupOrSegment.SegmentReference,
                                        specificationDefinition);
                                    nodeIndex++;
                                }
                                else if (segmentGroupOrSegment.IsSegmentGroupReference == true)
                                {
                                    UpdateSegmentGroupNode(currentNode.Nodes[nodeIndex], segmentGroupOrSegment.SegmentGroupReference,
                                        specificationDefinition);
                                    nodeIndex++;
                                }
                            }
                            else if (segmentGroupOrSegment.IsSegmentReference == true)
                            {
                                TreeNode segmentNode = CreateSegmentNode(segmentGroupOrSegment.SegmentReference, specificationDefinition);
                                if (segmentNode != null)
                                {
                                    currentNode.Nodes.Add(segmentNode);
                                    nodeIndex++;
                                }
                            }
                            else if (segmentGroupOrSegment.IsSegmentGroupReference == true)
                            {
                                TreeNode segmentGroupNode = CreateSegmentGroupNode(segmentGroupOrSegment.SegmentGroupReference);
                                if (segmentGroupNode != null)
                                {
                                    currentNode.Nodes.Add(segmentGroupNode);
                                    nodeIndex++;
                                }
                            }
                        }
                        // Surplus nodes are trimmed only inside this branch, so a message without
                        // a reference list keeps whatever nodes follow the direct segment.
                        while (currentNode.Nodes.Count > nodeIndex)
                        {
                            currentNode.Nodes.RemoveAt(nodeIndex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites a segment node from its link; segmentLink must not be null. If the
        /// specification has the segment, the text, tooltip, tag and images are refreshed. If not,
        /// the node shows the name with the localized not-found text, keeps a tag with a null
        /// definition and loses its children.
        /// </summary>
        private static void UpdateSegmentNode(TreeNode currentNode, SegmentLink segmentLink,
            SpecificationDefinition specificationDefinition)
        {
            SegmentDefinition segmentDefinition = null;
            if (specificationDefinition != null &&
                specificationDefinition.ContainsSegment(segmentLink.Name) == true)
            {
                segmentDefinition = new SegmentDefinition(specificationDefinition.GetSegment(segmentLink.Name));
                string segmentText = string.Format("{0} - {1}", segmentLink.Name, segmentDefinition.LongName);
                if (currentNode.Text != segmentText)
                {
                    currentNode.Text = segmentText;
                }
                currentNode.ToolTipText = string.Format("{1}{0}{2}{0}Required: {3}{0}Repeatable: {4}",
                    Environment.NewLine, segmentLink.Name, segmentDefinition.LongName,
                    segmentLink.Min.Equals("1") ? "Yes" : "No",
                    segmentLink.Max.Equals("*") ? "Yes" : "No");
                currentNode.Tag = new SegmentTreeTag(segmentLink, segmentDefinition);
                currentNode.ImageKey = HL7Type.Segment.ToString();
                currentNode.SelectedImageKey = HL7Type.Segment.ToString();
            }
            else
            {
                currentNode.Text = string.Format("{0} {1}", segmentLink.Name,
                    ResourceUtil.GetResource(Resource.ResourceManager, "lblSegmentDefinitionNotFound"));
                currentNode.ToolTipText = segmentLink.Name;
                // The tag keeps the link even without a definition, so GetFieldPosition can still
                // read the segment name from SegmentLink.
                currentNode.Tag = new SegmentTreeTag(segmentLink, null);
                currentNode.Nodes.Clear();
            }

            //Update node content
            if (IsLoaded(currentNode) == true && segmentDefinition != null &&
                segmentDefinition.FieldReferences != null)
            {
                // Fields whose data type the specification lacks are removed from the definition
                // held in the new tag before the children are matched.
                UpdateSegmentDefinition(segmentDefinition, specificationDefinition);
                for (int i = 0; i < segmentDefinition.FieldReferences.Count; i++)
                {
                    if (currentNode.Nodes.Count > i)
                    {
                        UpdateFieldNode(currentNode.Nodes[i], segmentDefinition.FieldReferences[i],
                            specificationDefinition, FieldType.Field,
                            string.Format("{0}.{1}", segmentDefinition.Name, i + 1));
                    }
                    else
                    {
                        TreeNode fieldNode = CreateFieldNode(segmentDefinition.FieldReferences[i],
                            specificationDefinition, FieldType.Field,
                            string.Format("{0}.{1}", segmentDefinition.Name, i + 1));
                        if (fieldNode != null)
                        {
                            currentNode.Nodes.Add(fieldNode);
                        }
                    }
                }
                // nodeCount is taken once, and each pass removes at index FieldReferences.Count:
                // with 7 nodes and 5 fields, index 5 is removed twice.
                int nodeCount = currentNode.Nodes.Count;
                for (int i = segmentDefinition.FieldReferences.Count; i < nodeCount; i++)
                {
                    currentNode.Nodes.RemoveAt(segmentDefinition.FieldReferences.Count);
                }
            }
            else if (segmentDefinition != null)
            {
                currentNode.Nodes.Clear();
                if (segmentDefinition.FieldReferences != null && segmentDefinition.FieldReferences.Count > 0)
                {
                    TreeNode childNode = new TreeNode();
                    childNode.Tag = "NotLoaded";
                    currentNode.Nodes.Add(childNode);
                }
            }
        }

        /// <summary>
        /// Unlike a segment, a group is refreshed without checking the specification, and its tag
        /// is always replaced. Loaded children are matched by index against the link's list: nested
        /// segments and groups are updated recursively, new ones appended and surplus ones trimmed.
        /// A loaded group with no references is emptied, and an unloaded group keeps its children
        /// as they are.
        /// </summary>
        private static void UpdateSegmentGroupNode(TreeNode currentNode,
            SegmentGroupLink segmentGroupLink, SpecificationDefinition specificationDefinition)
        {
            if (currentNode.Text != segmentGroupLink.Name)
            {
                currentNode.Text = segmentGroupLink.Name;
            }
            currentNode.ToolTipText = string.Format("{1}{0}Required: {2}{0}Repeatable: {3}",
                Environment.NewLine, segmentGroupLink.Name,
                segmentGroupLink.Min.Equals("1") ? "Yes" : "No",
                segmentGroupLink.Max.Equals("*") ? "Yes" : "No");
            currentNode.Tag = new SegmentGroupTreeTag(segmentGroupLink);
            currentNode.ImageKey = HL7Type.SegmentGroup.ToString();
            currentNode.SelectedImageKey = HL7Type.SegmentGroup.ToString();

            //Update node content
            if (IsLoaded(currentNode) == true && segmentGroupLink.ContainsSegmentGroupOrSegmentReferences == true)
            {
                for (int i = 0; i < segmentGroupLink.SegmentGroupOrSegmentReferences.Count; i++)
                {
                    SegmentGroupOrSegmentLink segmentGroupOrSegmentLink = segmentGroupLink.SegmentGroupOrSegmentReferences[i];
                    if (currentNode.Nodes.Count > i)
                    {
                        if (segmentGroupOrSegmentLink.IsSegmentReference == true)
                        {
                            UpdateSegmentNode(currentNode.Nodes[i],
                                segmentGroupOrSegmentLink.SegmentReference, specificationDefinition);
                        }
                        else if (segmentGroupOrSegmentLink.IsSegmentGroupReference == true)
                        {
                            UpdateSegmentGroupNode(currentNode.Nodes[i],
                                segmentGroupOrSegmentLink.SegmentGroupReference, specificationDefinition);
                        }
                    }
                    else if (segmentGroupOrSegmentLink.IsSegmentReference == true)
                    {
                        TreeNode segmentNode = CreateSegmentNode(segmentGroupOrSegmentLink.SegmentReference, specificationDefinition);
                        if (segmentNode != null)
                        {
                            currentNode.Nodes.Add(segmentNode);
                        }
                    }
                    else if (segmentGroupOrSegmentLink.IsSegmentGroupReference == true)
                    {
                        TreeNode segmentGroupNode = CreateSegmentGroupNode(segmentGroupOrSegmentLink.SegmentGroupReference);
                        if (segmentGroupNode != null)
                        {
                            currentNode.Nodes.Add(segmentGroupNode);
                        }
                    }
                }
                // Each pass removes at the index equal to the reference count: with 4 nodes and 2
                // references, index 2 is removed twice.
                while (currentNode.Nodes.Count > segmentGroupLink.SegmentGroupOrSegmentReferences.Count)
                {
                    currentNode.Nodes.RemoveAt(segmentGroupLink.SegmentGroupOrSegmentReferences.Count);
                }
            }
            else if ((IsLoaded(currentNode) == true && segmentGroupLink.ContainsSegmentGroupOrSegmentReferences == false))
            {
                currentNode.Nodes.Clear();
            }
        }

        /// <summary>
        /// Does for fields what UpdateSegmentNode does for segments. When the specification has the
        /// data type, it refreshes text, tooltip and tag. Otherwise it shows the localized
        /// not-found text, keeps a tag with a null definition and drops the children. Loaded
        /// children are reconciled by index against the pruned reference list, recursing with
        /// Component children, or with SubComponent children when this node is a Component.
        /// Unloaded nodes get a fresh placeholder.
        /// </summary>
        private static void UpdateFieldNode(TreeNode currentNode, FieldLink fieldLink,
            SpecificationDefinition specificationDefinition, FieldType fieldType, string fieldPosition)
        {
            FieldDefinition fieldDefinition = null;
            if (specificationDefinition != null &&
                specificationDefinition.ContainsField(fieldLink.DataType) == true)
            {
                fieldDefinition =
                    new FieldDefinition(specificationDefinition.GetField(fieldLink.DataType));
                string fieldText = string.Format("{0} - {1}", fieldPosition, fieldLink.Name);
                if (currentNode.Text != fieldText)
                {
                    currentNode.Text = fieldText;
                }
                if (fieldType == FieldType.Field)
                {
                    currentNode.ToolTipText = string.Format("{1} - {2}{0}{3}{0}Required: {4}{0}Repeatable: {5}",
                        Environment.NewLine, fieldPosition, fieldLink.DataType,
                        fieldLink.Name, fieldLink.Min.Equals("1") ? "Yes" : "No",
                        fieldLink.Max.Equals("*") ? "Yes" : "No");
                }
                else
                {
                    currentNode.ToolTipText = string.Format("{1} - {2}{0}{3}{0}Usage: {4}",
                        Environment.NewLine, fieldPosition, fieldLink.DataType,
                        fieldLink.Name, fieldLink.Usage);
                }
                currentNode.Tag = new FieldTreeTag(fieldLink, fieldDefinition, fieldType, fieldPosition);
            }
            else
            {
                currentNode.Text = ResourceUtil.GetResource(Resource.ResourceManager, "lblFieldDefinitionNotFound");
                currentNode.ToolTipText = string.Format("{0} - {1}", fieldPosition, fieldLink.DataType);
                currentNode.Tag = new FieldTreeTag(fieldLink, null, fieldType, fieldPosition);
                currentNode.Nodes.Clear();
            }

            //Update node content
            if (IsLoaded(currentNode) == true && fieldDefinition != null &&
                fieldDefinition.FieldReferences != null)
            {
                UpdateFieldDefinition(fieldDefinition, specificationDefinition);
                for (int i = 0; i < fieldDefinition.FieldReferences.Count; i++)
                {
                    FieldType childrenFieldType = FieldType.Component;
                    if (fieldType == FieldType.Component)
                    {
                        childrenFieldType = FieldType.SubComponent;
                    }
                    if (currentNode.Nodes.Count > i)
                    {
                        UpdateFieldNode(currentNode.Nodes[i], fieldDefinition.FieldReferences[i],
                            specificationDefinition, childrenFieldType,
                            string.Format("{0}.{1}", (currentNode.Tag as FieldTreeTag).Position, i + 1));
                    }
                    else
                    {
                        TreeNode fieldNode = CreateFieldNode(fieldDefinition.FieldReferences[i],
                            specificationDefinition, childrenFieldType,
                            string.Format("{0}.{1}", (currentNode.Tag as FieldTreeTag).Position, i + 1));
                        if (fieldNode != null)
                        {
                            currentNode.Nodes.Add(fieldNode);
                        }
                    }
                }
                int nodeCount = currentNode.Nodes.Count;
                for (int i = fieldDefinition.FieldReferences.Count; i < nodeCount; i++)
                {
                    currentNode.Nodes.RemoveAt(fieldDefinition.FieldReferences.Count);
                }
            }
            else if (fieldDefinition != null)
            {
                currentNode.Nodes.Clear();
                if (fieldDefinition.FieldReferences != null && fieldDefinition.FieldReferences.Count > 0)
                {
                    TreeNode childNode = new TreeNode();
                    childNode.Tag = "NotLoaded";
                    currentNode.Nodes.Add(childNode);
                }
            }
        }

        /// <summary>
        /// Prunes a message definition in place against a non-null specification. A direct
        /// SegmentReference the specification lacks is set to null, list entries for missing
        /// segments are removed, and segment groups are pruned recursively. i advances only when an
        /// entry is kept, because RemoveAt shifts the next entry into slot i. With [MSH, ZZZ,
        /// group] and ZZZ unknown, ZZZ is removed at i = 1, and the group is then checked at i = 1.
        /// </summary>
        private static void UpdateMessageDefinition(ref MessageDefinition messageDefinition,
            SpecificationDefinition specificationDefinition)
        {
            if (messageDefinition != null)
            {
                //Reset the segment reference to null if not found
                if (messageDefinition.ContainsSegmentReference == true &&
                    specificationDefinition.ContainsSegment(messageDefinition.SegmentReference.Name) == false)
                {
                    messageDefinition.SegmentReference = null;
                }

                //Update or remove the segment or segment group references
                if (messageDefinition.ContainsSegmentGroupOrSegmentReferences == true)
                {
                    for (int i = 0; i < messageDefinition.SegmentGroupOrSegmentReferences.Count;)
                    {
                        SegmentGroupOrSegmentLink segmentGroupOrSegmentLink = messageDefinition.SegmentGroupOrSegmentReferences[i];
                        if (segmentGroupOrSegmentLink.IsSegmentReference == true)
                        {
                            if (specificationDefinition.ContainsSegment(segmentGroupOrSegmentLink.SegmentReference.Name) == false)
                            {
                                messageDefinition.SegmentGroupOrSegmentReferences.RemoveAt(i);
                                continue;
                            }
                            i++;
                        }
                        else if (segmentGroupOrSegmentLink.IsSegmentGroupReference == true)
                        {
                            UpdateSegmentGroupDefinition(segmentGroupOrSegmentLink.SegmentGroupReference, specificationDefinition);
                            i++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same pruning to a group's list and, through recursion, to every nested
        /// group. A group is kept even if pruning leaves it empty.
        /// </summary>
        private static void UpdateSegmentGroupDefinition(SegmentGroupLink segmentGroupLink,
            SpecificationDefinition specificationDefinition)
        {

            if (segmentGroupLink != null && segmentGroupLink.ContainsSegmentGroupOrSegmentReferences == true)
            {
                for (int i = 0; i < segmentGroupLink.SegmentGroupOrSegmentReferences.Count;)
                {
                    SegmentGroupOrSegmentLink segmentGroupOrSegmentLink = segmentGroupLink.SegmentGroupOrSegmentReferences[i];
                    if (segmentGroupOrSegmentLink.IsSegmentReference == true)
                    {
                        if (specificationDefinition.ContainsSegment(segmentGroupOrSegmentLink.SegmentReference.Name) == false)
                        {
                            segmentGroupLink.SegmentGroupOrSegmentReferences.RemoveAt(i);
                            continue;
                        }
                        i++;
                    }
                    else if (segmentGroupOrSegmentLink.IsSegmentGroupReference == true)
                    {
                        UpdateSegmentGroupDefinition(segmentGroupOrSegmentLink.SegmentGroupReference, specificationDefinition);
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// Removes field references whose data type the specification lacks, using the same loop
        /// that advances the index only when an entry is kept.
        /// </summary>
        private static void UpdateSegmentDefinition(SegmentDefinition segmentDefinition,
            SpecificationDefinition specificationDefinition)
        {
            if (segmentDefinition != null && segmentDefinition.FieldReferences != null)
            {
                for (int i = 0; i < segmentDefinition.FieldReferences.Count;)
                {
                    if (specificationDefinition.ContainsField(segmentDefinition.FieldReferences[i].DataType) == false)
                    {
                        segmentDefinition.FieldReferences.RemoveAt(i);
                        continue;
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// Component-level counterpart of UpdateSegmentDefinition, applied to the definition held
        /// in a field node's tag.
        /// </summary>
        private static void UpdateFieldDefinition(FieldDefinition fieldDefinition,
            SpecificationDefinition specificationDefinition)
        {
            if (fieldDefinition != null && fieldDefinition.FieldReferences != null)
            {
                for (int i = 0; i < fieldDefinition.FieldReferences.Count;)
                {
                    if (specificationDefinition.ContainsField(fieldDefinition.FieldReferences[i].DataType) == false)
                    {
                        fieldDefinition.FieldReferences.RemoveAt(i);
                        continue;
                    }
                    i++;
                }
            }
        }
        #endregion

        #region Private Checker Methods
        /// <summary>
        /// Compares MsgStructID with exact, case-sensitive string equality, and only among direct
        /// children.
        /// </summary>
        private static TreeNode FindMessageNode(TreeNode currentNode, string msgStructID)
        {
            if (currentNode != null && string.IsNullOrEmpty(msgStructID) == false)
            {
                foreach (TreeNode node in currentNode.Nodes)
                {
                    if (IsMessageNode(node) == true &&
                        (node.Tag as MessageTreeTag).MsgStructID == msgStructID)
                    {
                        return node;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Loads currentNode's children, which rebuilds them. It then returns the first segment
        /// whose ShortName matches, searching depth-first into segment groups in tree order, so a
        /// segment that appears in several places is found at its first one. Segments hidden by
        /// usage are never built and so cannot be found.
        /// </summary>
        private static TreeNode FindSegmentNode(TreeNode currentNode, string segmentToFind,
            HashSet<UsageType> usageTypeToHide)
        {
            if (currentNode != null && string.IsNullOrEmpty(segmentToFind) == false)
            {
                LoadNodeChildrens(currentNode, usageTypeToHide);
                foreach (TreeNode node in currentNode.Nodes)
                {
                    if (IsSegmentNode(node) == true &&
                        (node.Tag as SegmentTreeTag).ShortName == segmentToFind)
                    {
                        return node;
                    }

                    if (IsSegmentGroupNode(node))
                    {
                        TreeNode segmentNode = FindSegmentNode(node, segmentToFind, usageTypeToHide);
                        if (segmentNode != null)
                        {
                            return segmentNode;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Loads the node's children and matches Position exactly among the direct children only.
        /// The caller passes the full dotted position string for this level.
        /// </summary>
        private static TreeNode FindFieldNode(TreeNode currentNode, string position,
            HashSet<UsageType> usageTypeToHide)
        {
            if (currentNode != null && string.IsNullOrEmpty(position) == false)
            {
                LoadNodeChildrens(currentNode, usageTypeToHide);
                foreach (TreeNode node in currentNode.Nodes)
                {
                    if (IsFieldNode(node) == true &&
                        (node.Tag as FieldTreeTag).Position == position)
                    {
                        return node;
                    }
                }
            }
            return null;
        }
        #endregion
    }
}

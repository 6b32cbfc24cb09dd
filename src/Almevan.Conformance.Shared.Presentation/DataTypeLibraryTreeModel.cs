/*
 * Builds and maintains a Windows Forms tree of data-type definitions, with one root node per data
 * type and lazily loaded child nodes for its field references. A child is loaded only on demand: a
 * node whose definition has references gets a single placeholder child tagged "NotLoaded", which
 * LoadNodeChildrens later replaces with real nodes. Each real node carries a FieldTreeTag holding
 * its link, definition, kind and dotted position (for example "XY", "XY.2", "XY.2.1"). Edits such
 * as moving fields, changing a data type or refreshing from a LibraryEditorModel keep node text,
 * tooltips, tag positions and the parent definition's FieldReferences order in step.
 */
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Almevan.Conformance.Shared.Presentation
{
    public class DataTypeLibraryTreeModel : SpecificationDefinitionTreeModel
    {
        #region Constructor

        /// <summary>
        /// Leaves RootNodes as provided by the base model; CreateTree or AddDataTypeToLibraryNode
        /// fill it later.
        /// </summary>
        public DataTypeLibraryTreeModel()
        {
        }

        /// <summary>
        /// Builds the tree at once from the editor data; a null model or null DataTypes leaves it
        /// empty.
        /// </summary>
        public DataTypeLibraryTreeModel(LibraryEditorModel libraryEditorData)
        {
            CreateTree(libraryEditorData);
        }

        /// <summary>
        /// Uses the given collection itself as RootNodes, so every later add, clear or reorder acts
        /// directly on that collection.
        /// </summary>
        public DataTypeLibraryTreeModel(TreeNodeCollection dataTypeLibrary)
        {
            RootNodes = dataTypeLibrary;
        }

        #endregion

        #region Class Functions (Public)

        /// <summary>
        /// Rebuilds the root level from scratch, ordering data types by their dictionary key.
        /// Nothing is cleared when the model or its DataTypes is null, so the previous tree stays.
        /// </summary>
        public void CreateTree(LibraryEditorModel libraryEditorData)
        {
            if (libraryEditorData != null && libraryEditorData.DataTypes != null)
            {
                RootNodes.Clear();
                foreach (var item in libraryEditorData.DataTypes.OrderBy(e => e.Key))
                {
                    TreeNode node = CreateFieldNode(item.Value);

                    if (node != null)
                        RootNodes.Add(node);
                }
            }
        }

        /// <summary>
        /// Refreshes root nodes and their loaded children from the current SpecificationDefinition
        /// without rebuilding the tree. For a loaded root, children are matched to FieldReferences
        /// by index: nodeChildrenCount advances only when both a child node exists at that index
        /// and the spec knows the reference's data type. The ref parameter lets the caller's
        /// selection follow a grandchild that was recreated.
        /// </summary>
        public void UpdateTreeSubElement(LibraryEditorModel libraryEditorData, ref TreeNode selectedNode)
        {
            if (libraryEditorData != null && libraryEditorData.SpecificationDefinition != null)
            {
                for (int i = 0; i < RootNodes.Count; i++)
                {
                    TreeNode node = RootNodes[i];

                    FieldTreeTag tag = node.Tag as FieldTreeTag;

                    // Looks the root's definition up again by its own data type; a null result
                    // keeps the old definition on the tag.
                    FieldDefinition fieldUpdated = libraryEditorData.SpecificationDefinition.GetField(tag.FieldDefinition.DataType);

                    if (fieldUpdated != null)
                        tag.FieldDefinition = fieldUpdated;

                    // Renews the root's text and tooltip, and renumbers its children if its text
                    // changed.
                    UpdateNode(node, tag);

                    if (DocumentSelectionTreeModel.IsLoaded(node) && tag != null && tag.FieldDefinition != null && fieldUpdated != null && fieldUpdated.FieldReferences != null)
                    {
                        tag.FieldDefinition = fieldUpdated;

                        int nodeChildrenCount = 0;

                        for (int j = 0; j < fieldUpdated.FieldReferences.Count; j++)
                        {
                            FieldLink fieldReference = fieldUpdated.FieldReferences[j];

                            // Existing child nodes are updated in place. A reference beyond the
                            // current child count creates no node here.
                            if (node.Nodes.Count > nodeChildrenCount)
                            {
                                FieldDefinition fieldDefinition = libraryEditorData.SpecificationDefinition.GetField(fieldReference.DataType);

                                if (fieldDefinition != null)
                                {
                                    // Built from the spec entry rather than taken from the root's
                                    // reference, so the child reflects the latest definition of
                                    // its data type.
                                    FieldDefinition newFieldDefinition = new FieldDefinition(fieldDefinition);
                                    TreeNode nodeChildren = node.Nodes[nodeChildrenCount];

                                    FieldTreeTag tagChildren = nodeChildren.Tag as FieldTreeTag;

                                    if (tagChildren != null && tagChildren.FieldDefinition != null)
                                    {
                                        string text = string.Format("{0} - {1}", tagChildren.Position, fieldReference.Name);

                                        if (nodeChildren.Text != text)
                                        {                                            
                                            nodeChildren.Text = text;


                                        }

                                        // Produces three lines, e.g. "XY.2 - AB", then the link
                                        // name, then "Usage: R".
                                        nodeChildren.ToolTipText = string.Format("{1} - {2}{0}{3}{0}Usage: {4}", Environment.NewLine, tagChildren.Position, fieldReference.DataType, fieldReference.Name, fieldReference.Usage);

                                        tagChildren.FieldLink = fieldReference;
                                        tagChildren.FieldDefinition = newFieldDefinition;

                                        // Expansion state and the selected grandchild's index are
                                        // captured before the grandchildren are cleared, because
                                        // clearing discards both.
                                        bool nodeIsExpanded = nodeChildren.IsExpanded;
                                        int seletecNodeIndex = -1;
                                        if (DocumentSelectionTreeModel.IsLoaded(nodeChildren))
                                        {
                                            foreach (TreeNode currentElem in nodeChildren.Nodes)
                                            {
                                                if (currentElem.Equals(selectedNode))
                                                {
                                                    seletecNodeIndex = nodeChildren.Nodes.IndexOf(currentElem);
                                                }
                                            }

                                            // Loaded grandchildren are dropped and replaced by a
                                            // placeholder, so they are rebuilt from the new
                                            // definition the next time they load.
                                            nodeChildren.Nodes.Clear();

                                            if (newFieldDefinition.FieldReferences != null && newFieldDefinition.FieldReferences.Count > 0)
                                            {
                                                TreeNode childNodeChildren = new TreeNode();
                                                childNodeChildren.Tag = "NotLoaded";
                                                nodeChildren.Nodes.Add(childNodeChildren);

                                                nodeChildren.Collapse();
                                            }
                                        }
                                        // Re-expands a node that was open, or one with no
                                        // references. If that expansion leaves a child at the old
                                        // selected index, the caller's selectedNode is pointed at
                                        // it.
                                        if (nodeIsExpanded || newFieldDefinition.FieldReferences == null || newFieldDefinition.FieldReferences.Count <= 0)
                                        {
                                            nodeChildren.Expand();
                                            if (seletecNodeIndex >= 0 && nodeChildren.Nodes.Count > seletecNodeIndex)
                                                selectedNode = nodeChildren.Nodes[seletecNodeIndex];
                                        }
                                    }                                  

                                    nodeChildrenCount++;
                                }
                            }
                        }

                        // Removes trailing children left over when the definition now has fewer
                        // resolvable references than before.
                        while (node.Nodes.Count > nodeChildrenCount)
                        {
                            node.Nodes.RemoveAt(nodeChildrenCount);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Appends a root node for the definition without re-sorting, so it lands after the
        /// existing roots; returns null for a null definition.
        /// </summary>
        public TreeNode AddDataTypeToLibraryNode(FieldDefinition fieldDefinition)
        {
            TreeNode newFieldNode = null;

            if (fieldDefinition != null)
            {
                newFieldNode = CreateFieldNode(fieldDefinition);

                RootNodes.Add(newFieldNode);
            }

            return newFieldNode;
        }
        #endregion

        #region Class Functions (Private Static)

        /// <summary>
        /// Appends a REGULAR_FIELD child whatever the parent's depth, numbered after the current
        /// child count: a parent "XY" with three children gives "XY.4". The parent definition's
        /// FieldReferences list is not changed here. Returns null when the node is not a field node
        /// or has no FieldTreeTag.
        /// </summary>
        public static TreeNode AddFieldNodeToFieldNode(TreeNode currentNode, FieldLink fieldLink, SpecificationDefinition specificationDefinition)
        {
            TreeNode newFieldNode = null;

            if (IsFieldNode(currentNode))
            {
                FieldTreeTag tagContent = currentNode.Tag as FieldTreeTag;

                if (tagContent != null)
                {
                    string newPosition = string.Format("{0}.{1}", tagContent.Position, currentNode.Nodes.Count + 1);

                    newFieldNode = CreateFieldNode(fieldLink, specificationDefinition, FieldType.REGULAR_FIELD, newPosition);

                    currentNode.Nodes.Add(newFieldNode);
                }
            }
            return newFieldNode;
        }

        /// <summary>
        /// Returns the number of siblings including the node itself, e.g. 5 for a node among five;
        /// null or root nodes give 0.
        /// </summary>
        public static int GetMaximumPosition(TreeNode currentNode)
        {
            if (currentNode != null)
            {
                if (currentNode.Parent != null)
                    return currentNode.Parent.Nodes.Count;
            }

            return 0;
        }

        /// <summary>
        /// Replaces a field node's placeholder with real children built from its definition;
        /// non-field nodes and null inputs are ignored.
        /// </summary>
        public static void LoadNodeChildrens(TreeNode currentNode, SpecificationDefinition specificationDefinition)
        {
            if (currentNode != null && currentNode.Tag != null && specificationDefinition != null)
            {
                if (IsFieldNode(currentNode))
                    ProcessFieldNodeChildrens(currentNode, specificationDefinition);
            }
        }

        /// <summary>
        /// Only a tag of exactly the same runtime type as the current one is accepted. Any other
        /// type is logged and raises an exception, while null arguments make the call a no-op.
        /// </summary>
        public static void UpdateNode(TreeNode currentNode, object tagContent)
        {
            if (currentNode != null && currentNode.Tag != null && tagContent != null)
            {
                if (currentNode.Tag.GetType() == tagContent.GetType())
                {
                    if (IsFieldNode(currentNode))
                        UpdateFieldNodeContent(currentNode, tagContent as FieldTreeTag);
                }
                else
                {
                    ErrorUtil.LogError("Try to Update TreeNode content with invalid object");
                    throw new Exception("Try to update Tree Node content with unvalid object");
                }
            }
        }

        /// <summary>
        /// Guards ensure the node has a tagged parent and is not already first among its siblings.
        /// </summary>
        public static void MoveElementUp(TreeNode currentNode)
        {
            if (currentNode != null && currentNode.Tag != null && currentNode.Parent != null && currentNode.Parent.Tag != null && currentNode.Parent.Nodes.IndexOf(currentNode) > 0)
            {
                if (IsFieldNode(currentNode))
                    MoveFieldUp(currentNode);
            }
        }

        /// <summary>
        /// Guards ensure the node has a tagged parent and a sibling after it.
        /// </summary>
        public static void MoveElementDown(TreeNode currentNode)
        {
            if (currentNode != null && currentNode.Tag != null && currentNode.Parent != null && currentNode.Parent.Tag != null && currentNode.Parent.Nodes.Count > (currentNode.Parent.Nodes.IndexOf(currentNode) + 1))
            {
                if (IsFieldNode(currentNode))
                    MoveFieldDown(currentNode);
            }
        }

        /// <summary>
        /// Acts only when the link's data type differs from the type of the definition held on the
        /// tag. The definition is then replaced from the spec for the link's type, and children are
        /// reset to a placeholder and collapsed so they reload against the new type.
        /// </summary>
        public static void UpdateElementDataType(TreeNode currentNode, SpecificationDefinition specificationDefinition)
        {
            if (currentNode != null && currentNode.Tag != null)
            {
                FieldTreeTag tag = currentNode.Tag as FieldTreeTag;

                if (tag != null && tag.FieldLink != null && tag.FieldDefinition != null)
                {
                    if (!tag.FieldLink.DataType.Equals(tag.FieldDefinition.DataType) && specificationDefinition != null)
                    {
                        FieldDefinition fieldDefinition = new FieldDefinition(specificationDefinition.GetField(tag.FieldLink.DataType));
                        if (fieldDefinition != null)
                        {
                            tag.FieldDefinition = fieldDefinition;

                            currentNode.Nodes.Clear();
                            if (fieldDefinition.FieldReferences != null && fieldDefinition.FieldReferences.Count > 0)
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
        #endregion

        #region Class Functions (Private)

        /// <summary>
        /// Searches only the root level, skipping placeholders and roots without a definition;
        /// returns null when no root has that data type.
        /// </summary>
        public TreeNode FindMainDataTypeNode(string dataType)
        {
            return RootNodes.Cast<TreeNode>().Where(s => s.Tag is FieldTreeTag && (s.Tag as FieldTreeTag).FieldDefinition != null && (s.Tag as FieldTreeTag).DataType == dataType).FirstOrDefault();
        }

        /// <summary>
        /// Resolves a position such as "XY.3": the root "XY" is found, then its third child (index
        /// 2) is returned. Only the first two segments are used, so "XY.3.1" also yields the third
        /// child. A missing or unparsable second segment yields -1 or -2, and the root itself is
        /// returned.
        /// </summary>
        public TreeNode FindFieldNode(string position)
        {
            string[] positionSplitted = position.Split('.');

            int complexPosition = -1;
            string simplePosition = positionSplitted[0];
            if(positionSplitted.Length > 1)
                complexPosition = FormatUtil.TryParseInt(positionSplitted[1], -1) - 1;

            TreeNode fieldNode = this.FindMainDataTypeNode(positionSplitted[0]);
            if (fieldNode != null && complexPosition >= 0)
            {
                // Expanded before indexing, so the lookup sees the node's children as they are
                // after expansion; an index out of range returns the root instead.
                fieldNode.Expand();

                if(fieldNode.Nodes.Count > complexPosition)
                    fieldNode = fieldNode.Nodes[complexPosition];
            }

            return fieldNode;
        }

        /// <summary>
        /// Creates a root node whose tag has no FieldLink, kind MAIN_FIELD and its data type as
        /// position. A null definition still returns a blank, untagged node with the field image.
        /// </summary>
        private static TreeNode CreateFieldNode(FieldDefinition fieldDefinition)
        {
            TreeNode fieldNode = new TreeNode();

            if (fieldDefinition != null)
            {
                fieldNode = new TreeNode(string.Format("{0} - {1}", fieldDefinition.DataType, fieldDefinition.Name));
                fieldNode.ToolTipText = fieldDefinition.DataType;
                fieldNode.Tag = new FieldTreeTag(null, fieldDefinition, FieldType.MAIN_FIELD, fieldDefinition.DataType);

                if (fieldDefinition.FieldReferences != null && fieldDefinition.FieldReferences.Count > 0)
                {
                    TreeNode childNode = new TreeNode();
                    childNode.Tag = "NotLoaded";
                    fieldNode.Nodes.Add(childNode);
                }
            }

            fieldNode.ImageKey = HL7Type.FIELD.ToString();
            fieldNode.SelectedImageKey = HL7Type.FIELD.ToString();

            return fieldNode;
        }

        /// <summary>
        /// Creates a child node for a reference at the given position. A data type unknown to the
        /// spec gives a node labelled from the resource text, with a tag whose definition is null
        /// and with no placeholder, so it cannot be expanded. A null link gives a blank untagged
        /// node with only the image set.
        /// </summary>
        private static TreeNode CreateFieldNode(FieldLink fieldLink, SpecificationDefinition specificationDefinition, FieldType fieldType, string fieldPosition)
        {
            TreeNode fieldNode = new TreeNode();

            if (fieldLink != null)
            {
                if (specificationDefinition != null && specificationDefinition.ContainsField(fieldLink.DataType))
                {
                    FieldDefinition fieldDefinition = new FieldDefinition(specificationDefinition.GetField(fieldLink.DataType));

                    fieldNode = new TreeNode(string.Format("{0} - {1}", fieldPosition, fieldLink.Name));
                    fieldNode.ToolTipText = string.Format("{1} - {2}{0}{3}{0}Usage: {4}", Environment.NewLine, fieldPosition, fieldLink.DataType, fieldLink.Name, fieldLink.Usage);
                    fieldNode.Tag = new FieldTreeTag(fieldLink, fieldDefinition, fieldType, fieldPosition);

                    if (fieldDefinition.FieldReferences != null && fieldDefinition.FieldReferences.Count > 0)
                    {
                        TreeNode childNode = new TreeNode();
                        childNode.Tag = "NotLoaded";
                        fieldNode.Nodes.Add(childNode);
                    }
                }
                else
                {
                    fieldNode.Text = ResourceUtil.GetResource(Almevan.Shared.HL7.Resources.Resource.ResourceManager, "lblFieldDefinitionNotFound");
                    fieldNode.ToolTipText = string.Format("{0} - {1}", fieldPosition, fieldLink.DataType);
                    fieldNode.Tag = new FieldTreeTag(fieldLink, null, fieldType, fieldPosition);
                }
            }

            // The image follows the node kind: FIELD for main, COMPONENT for regular, SUBCOMPONENT
            // for sub fields.
            switch (fieldType)
            {
                case FieldType.MAIN_FIELD:
                    fieldNode.ImageKey = HL7Type.FIELD.ToString();
                    fieldNode.SelectedImageKey = HL7Type.FIELD.ToString();
                    break;

                case FieldType.REGULAR_FIELD:
                    fieldNode.ImageKey = HL7Type.COMPONENT.ToString();
                    fieldNode.SelectedImageKey = HL7Type.COMPONENT.ToString();
                    break;

                case FieldType.SUB_FIELD:
                    fieldNode.ImageKey = HL7Type.SUBCOMPONENT.ToString();
                    fieldNode.SelectedImageKey = HL7Type.SUBCOMPONENT.ToString();
                    break;
            }

            return fieldNode;
        }

        /// <summary>
        /// Existing children, including the placeholder, are cleared before rebuilding. Children of
        /// a REGULAR_FIELD become SUB_FIELD, and children of any other kind become REGULAR_FIELD,
        /// so depths alternate below the root. Positions append a 1-based index, e.g. "XY.2" gets
        /// "XY.2.1".
        /// </summary>
        private static void ProcessFieldNodeChildrens(TreeNode currentNode, SpecificationDefinition specificationDefinition)
        {
            if (currentNode != null && currentNode.Tag != null)
            {
                FieldTreeTag tagContent = currentNode.Tag as FieldTreeTag;

                currentNode.Nodes.Clear();

                if (tagContent != null && tagContent.FieldDefinition != null && tagContent.FieldDefinition.FieldReferences != null)
                {
                    FieldType nodeFieldType = FieldType.REGULAR_FIELD;

                    if (tagContent.FieldType == FieldType.REGULAR_FIELD)
                        nodeFieldType = FieldType.SUB_FIELD;

                    for (int i = 0; i < tagContent.FieldDefinition.FieldReferences.Count; i++)
                    {
                        string fieldPosition = string.Format("{0}.{1}", tagContent.Position, i + 1);

                        TreeNode childrenNode = CreateFieldNode(tagContent.FieldDefinition.FieldReferences[i], specificationDefinition, nodeFieldType, fieldPosition);

                        if (childrenNode != null)
                            currentNode.Nodes.Add(childrenNode);
                    }
                }
            }
        }

        /// <summary>
        /// Installs the tag on the node and rewrites its text and tooltip. A tag whose definition
        /// is null leaves the node untouched.
        /// </summary>
        private static void UpdateFieldNodeContent(TreeNode currentNode, FieldTreeTag tagContent)
        {
            if (currentNode != null && tagContent != null && tagContent.FieldDefinition != null)
            {
                currentNode.Tag = tagContent;

                if (tagContent.FieldType == FieldType.MAIN_FIELD)
                {
                    currentNode.ToolTipText = string.Format("{0} - {1}", tagContent.FieldDefinition.DataType, tagContent.FieldDefinition.Name);
                    string text = string.Format("{0} - {1}", tagContent.FieldDefinition.DataType, tagContent.FieldDefinition.Name);


                    // A changed root label means the data type or name changed. The position is
                    // then reset to the data type and all descendants are renumbered, so "OLD.1"
                    // becomes "NEW.1".
                    if (currentNode.Text != text)
                    {                        
                        tagContent.Position = tagContent.FieldDefinition.DataType;
                        currentNode.Text = text;
                        UpdateFieldChildrenPosition(currentNode);                        
                    }
                }
                else
                {
                    // Non-root nodes need a FieldLink here, since their text and tooltip come from
                    // the link.
                    currentNode.ToolTipText = string.Format("{1} - {2}{0}{3}{0}Usage: {4}", Environment.NewLine, tagContent.Position, tagContent.FieldLink.DataType, tagContent.FieldLink.Name, tagContent.FieldLink.Usage);
                    string text = string.Format("{0} - {1}", tagContent.Position, tagContent.FieldLink.Name);
                    if (currentNode.Text != text)
                    {
                        currentNode.Text = string.Format("{0} - {1}", tagContent.Position, tagContent.FieldLink.Name);
                    }
                }
            }
        }

        /// <summary>
        /// The position is used as the node's index among its siblings, and the node is swapped
        /// with the sibling just before it. Both tags get new positions, their subtrees are
        /// renumbered, and the same two entries are swapped in the parent definition's
        /// FieldReferences, keeping list order equal to node order.
        /// </summary>
        private static void MoveFieldUp(TreeNode currentNode)
        {
            int position = DocumentSelectionTreeModel.GetNodePosition(currentNode);

            TreeNode parent = currentNode.Parent;
            TreeNode nodeForSwitch = parent.Nodes[position - 1];

            // Both nodes are removed before reinserting at the lower index first, so the indexes
            // used for Insert stay valid.
            parent.Nodes.Remove(currentNode);
            parent.Nodes.Remove(nodeForSwitch);
            parent.Nodes.Insert(position - 1, currentNode);
            parent.Nodes.Insert(position, nodeForSwitch);

            FieldTreeTag currentNodeTag = currentNode.Tag as FieldTreeTag;
            FieldTreeTag nodeForSwitchTag = nodeForSwitch.Tag as FieldTreeTag;

            if (currentNodeTag != null && nodeForSwitchTag != null)
            {
                // The tag's SetPositionMinusOne result supplies the new position shown in the
                // label.
                currentNode.Text = string.Format("{0} - {1}", currentNodeTag.SetPositionMinusOne(), currentNodeTag.FieldLink.Name);
                nodeForSwitch.Text = string.Format("{0} - {1}", nodeForSwitchTag.SetPositionPlusOne(), nodeForSwitchTag.FieldLink.Name);

                UpdateFieldChildrenPosition(currentNode);
                UpdateFieldChildrenPosition(nodeForSwitch);
            }

            if (IsFieldNode(parent))
            {
                FieldTreeTag parentTag = parent.Tag as FieldTreeTag;

                // The reference swap is skipped when the parent's list is too short to hold index
                // position, so tree and list then stay out of step.
                if (parentTag != null && parentTag.FieldDefinition != null && parentTag.FieldDefinition.FieldReferences != null && parentTag.FieldDefinition.FieldReferences.Count > position)
                {
                    FieldLink currentNodeFieldLink = parentTag.FieldDefinition.FieldReferences[position];
                    FieldLink nodeForSwitchFieldLink = parentTag.FieldDefinition.FieldReferences[position - 1];

                    parentTag.FieldDefinition.FieldReferences.Remove(currentNodeFieldLink);
                    parentTag.FieldDefinition.FieldReferences.Remove(nodeForSwitchFieldLink);
                    parentTag.FieldDefinition.FieldReferences.Insert(position - 1, currentNodeFieldLink);
                    parentTag.FieldDefinition.FieldReferences.Insert(position, nodeForSwitchFieldLink);
                }
            }

            // Reselects the moved node after its removal from and reinsertion into the collection.
            currentNode.TreeView.SelectedNode = currentNode;
        }

        /// <summary>
        /// Mirror of MoveFieldUp: the node is swapped with the sibling after it, positions are
        /// adjusted in the opposite direction, and the parent's references at position and position
        /// + 1 are swapped.
        /// </summary>
        private static void MoveFieldDown(TreeNode currentNode)
        {
            int position = DocumentSelectionTreeModel.GetNodePosition(currentNode);

            TreeNode parent = currentNode.Parent;
            TreeNode nodeForSwitch = parent.Nodes[position + 1];

            parent.Nodes.Remove(currentNode);
            parent.Nodes.Remove(nodeForSwitch);
            parent.Nodes.Insert(position, nodeForSwitch);
            parent.Nodes.Insert(position + 1, currentNode);

            FieldTreeTag currentNodeTag = currentNode.Tag as FieldTreeTag;
            FieldTreeTag nodeForSwitchTag = nodeForSwitch.Tag as FieldTreeTag;

            if (currentNodeTag != null && nodeForSwitchTag != null)
            {
                currentNode.Text = string.Format("{0} - {1}", currentNodeTag.SetPositionPlusOne(), currentNodeTag.FieldLink.Name);
                nodeForSwitch.Text = string.Format("{0} - {1}", nodeForSwitchTag.SetPositionMinusOne(), nodeForSwitchTag.FieldLink.Name);

                UpdateFieldChildrenPosition(currentNode);
                UpdateFieldChildrenPosition(nodeForSwitch);
            }

            if (IsFieldNode(parent))
            {
                FieldTreeTag parentTag = parent.Tag as FieldTreeTag;

                // Requires index position + 1 to exist in the parent's references before swapping.
                if (parentTag != null && parentTag.FieldDefinition != null && parentTag.FieldDefinition.FieldReferences != null && parentTag.FieldDefinition.FieldReferences.Count > position + 1)
                {
                    FieldLink currentNodeFieldLink = parentTag.FieldDefinition.FieldReferences[position];
                    FieldLink nodeForSwitchFieldLink = parentTag.FieldDefinition.FieldReferences[position + 1];

                    parentTag.FieldDefinition.FieldReferences.Remove(currentNodeFieldLink);
                    parentTag.FieldDefinition.FieldReferences.Remove(nodeForSwitchFieldLink);
                    parentTag.FieldDefinition.FieldReferences.Insert(position, nodeForSwitchFieldLink);
                    parentTag.FieldDefinition.FieldReferences.Insert(position + 1, currentNodeFieldLink);
                }
            }

            currentNode.TreeView.SelectedNode = currentNode;
        }

        /// <summary>
        /// Recursively renumbers descendants from this node's position, so children of "XY.3"
        /// become "XY.3.1", "XY.3.2", and so on. Placeholder nodes, whose tag is a string, are
        /// skipped along with their subtrees.
        /// </summary>
        private static void UpdateFieldChildrenPosition(TreeNode currentNode)
        {
            FieldTreeTag currentNodeTag = currentNode.Tag as FieldTreeTag;

            if (currentNodeTag != null)
            {
                for (int i = 0; i < currentNode.Nodes.Count; i++)
                {
                    TreeNode childNode = currentNode.Nodes[i];
                    FieldTreeTag childNodeTag = childNode.Tag as FieldTreeTag;

                    // update the childNode
                    if (childNodeTag != null)
                    {
                        childNodeTag.Position = string.Format("{0}.{1}", currentNodeTag.Position, i + 1);
                        childNode.Text = string.Format("{0} - {1}", childNodeTag.Position, childNodeTag.FieldLink.Name);

                        UpdateFieldChildrenPosition(childNode);
                    }
                }
            }
        }

        #endregion
    }
}

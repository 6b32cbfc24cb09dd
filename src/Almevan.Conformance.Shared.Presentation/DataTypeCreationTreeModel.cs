/*
 * Builds and maintains a three-level WinForms tree for editing a data type: a root node for the
 * data type, a child for each element it references, and a grandchild for each sub-element. Each
 * node's Text is "DataType - Name", its ToolTipText shows the link's usage, and its Tag holds the
 * matching FieldDefinition. CreateTree rebuilds the tree in place by reusing existing nodes by
 * position and trimming extras. The static helpers edit single nodes from a data-type dictionary.
 * GetCreatedDataTypes reads the root's definition back to find data types the specification does
 * not already contain.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Conformance.Shared.Presentation
{
    public class DataTypeCreationTreeModel
    {
        /// <summary>
        /// Created lazily by the MainNode getter, so MainNode never returns null and every member
        /// can dereference it without checks.
        /// </summary>
        private TreeNode _mainNode;

        public TreeNode MainNode
        {
            get
            {
                if (_mainNode == null)
                {
                    _mainNode = new TreeNode();
                }

                return _mainNode;
            }
            set { _mainNode = value; }
        }

        private FieldDefinition _dataTypeDefinition;

        public FieldDefinition DataTypeDefinition
        {
            get { return _dataTypeDefinition; }
            set { _dataTypeDefinition = value; }
        }

        /// <summary>
        /// Also created lazily, so the SpecificationDefinition getter never yields null even after
        /// null is assigned to it.
        /// </summary>
        private SpecificationDefinition _specificationDefinition;
        public SpecificationDefinition SpecificationDefinition
        {
            get
            {
                if (_specificationDefinition == null)
                {
                    _specificationDefinition = new SpecificationDefinition();
                }

                return _specificationDefinition;
            }
            set { _specificationDefinition = value; }
        }

        public DataTypeCreationTreeModel()
        {
        }

        /// <summary>
        /// Adopts an existing root node but leaves DataTypeDefinition unset, so
        /// GetFieldDefinitionFromNode returns null until CreateTree runs.
        /// </summary>
        public DataTypeCreationTreeModel(TreeNode mainNode)
        {
            _mainNode = mainNode;
        }

        /// <summary>
        /// Builds the whole tree at once, filling a newly created root node.
        /// </summary>
        public DataTypeCreationTreeModel(FieldDefinition dataTypeDefinition)
        {
            CreateTree(dataTypeDefinition);
        }

        public bool IsMainDataTypeNode(TreeNode currentNode)
        {
            if (currentNode != null && MainNode == currentNode)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True only for direct children of the root, which are the element level.
        /// </summary>
        public bool IsElementNode(TreeNode currentNode)
        {
            if (currentNode != null && MainNode.Nodes.Contains(currentNode))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True only for grandchildren of the root, because the parent must itself be an element
        /// node.
        /// </summary>
        public bool IsSubElementNode(TreeNode currentNode)
        {
            if (currentNode != null && currentNode.Parent != null && IsElementNode(currentNode.Parent))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the index among siblings, or -1 for null or for a node without a parent, such as
        /// the root.
        /// </summary>
        public static int GetNodePosition(TreeNode currentNode)
        {
            if (currentNode != null && currentNode.Parent != null)
            {
                return currentNode.Parent.Nodes.IndexOf(currentNode);
            }

            return -1;
        }

        /// <summary>
        /// The SpecificationDefinition check always passes because its getter creates one when
        /// empty, so the result depends on the node's Tag and on DataTypeDefinition being set.
        /// After Clear it returns null. A Tag of another type also yields null through the as cast.
        /// </summary>
        public FieldDefinition GetFieldDefinitionFromNode(TreeNode currentNode)
        {
            if (currentNode != null && currentNode.Tag != null && SpecificationDefinition != null && DataTypeDefinition != null)
            {
                return (currentNode.Tag as FieldDefinition);
            }

            return null;
        }

        /// <summary>
        /// Empties the existing root node instead of replacing it, so the same TreeNode instance
        /// stays in use. SpecificationDefinition is kept.
        /// </summary>
        public void Clear()
        {
            MainNode.Text = string.Empty;
            MainNode.ToolTipText = string.Empty;
            MainNode.Tag = null;
            DataTypeDefinition = null;
            MainNode.Nodes.Clear();
        }

        /// <summary>
        /// Updates the tree in place rather than discarding it: existing nodes are reused by
        /// position, and surplus ones are removed. For example, if the root had five elements and
        /// the new definition has three references, nodes 0 to 2 are retargeted and nodes 3 and 4
        /// are removed.
        /// </summary>
        public void CreateTree(FieldDefinition dataTypeDefinition)
        {
            DataTypeDefinition = dataTypeDefinition;
            CreateMainNode(dataTypeDefinition);

            if (dataTypeDefinition.FieldReferences != null)
            {
                int indexElement;
                for (indexElement = 0; indexElement < dataTypeDefinition.FieldReferences.Count; indexElement++)
                {
                    TreeNode currentNode = null;
                    // Each reference is resolved to the first entry in Fields with the same
                    // DataType. Duplicate data types therefore share one definition.
                    FieldDefinition elementDefinition = dataTypeDefinition.Fields.Where(f => f.DataType.Equals(dataTypeDefinition.FieldReferences[indexElement].DataType)).FirstOrDefault();
                    if (MainNode.Nodes.Count > indexElement)
                    {
                        currentNode = MainNode.Nodes[indexElement];
                    }

                    TreeNode newElementNode = CreateElementNode(dataTypeDefinition.FieldReferences[indexElement], elementDefinition, currentNode);
                    // A freshly created element node with no matching definition is not attached.
                    // A reused node is still retargeted, with a null Tag.
                    if (newElementNode != null && elementDefinition != null)
                    {
                        if (!MainNode.Nodes.Contains(newElementNode)) MainNode.Nodes.Add(newElementNode);

                        if (elementDefinition.FieldReferences != null)
                        {
                            int indexSubElement;
                            for (indexSubElement = 0; indexSubElement < elementDefinition.FieldReferences.Count; indexSubElement++)
                            {
                                TreeNode currentSubNode = null;
                                FieldDefinition subElementDefinition = elementDefinition.Fields.Where(f => f.DataType.Equals(elementDefinition.FieldReferences[indexSubElement].DataType)).FirstOrDefault();
                                // Sub-element nodes are reused by position, like element nodes.
                                // Unlike elements, they are attached even when no definition
                                // matches.
                                if (newElementNode.Nodes.Count > indexSubElement) currentSubNode = newElementNode.Nodes[indexSubElement];

                                TreeNode newSubElementNode = CreateElementNode(elementDefinition.FieldReferences[indexSubElement], subElementDefinition, currentSubNode);
                                if (newSubElementNode != null && !newElementNode.Nodes.Contains(newSubElementNode)) newElementNode.Nodes.Add(newSubElementNode);
                            }

                            // After the loop, indexSubElement equals the reference count, so this
                            // removes leftover sub-nodes from a previous, longer definition.
                            while (newElementNode.Nodes.Count > indexSubElement)
                            {
                                newElementNode.Nodes.RemoveAt(indexSubElement);
                            }
                        }
                        else
                        {
                            newElementNode.Nodes.Clear();
                        }
                    }
                }

                // After the loop, indexElement equals FieldReferences.Count, so this removes every
                // element node past the new reference count.
                while (MainNode.Nodes.Count > indexElement)
                {
                    MainNode.Nodes.RemoveAt(indexElement);
                }
            }
            else
            {
                MainNode.Nodes.Clear();
            }
        }

        /// <summary>
        /// Retargets one node to a new link and definition, then rebuilds its children from
        /// scratch. Each child is looked up by data type in dictDataType. References whose data
        /// type is missing or maps to null are skipped, and only one level of children is built.
        /// </summary>
        public static void UpdateNode(TreeNode currentNode, FieldLink elementLink, FieldDefinition elementDefinition, Dictionary<string, FieldDefinition> dictDataType)
        {
            if (currentNode != null && elementLink != null && elementDefinition != null)
            {
                if (!currentNode.Text.Equals(elementLink.DataType + " - " + elementLink.Name)) currentNode.Text = elementLink.DataType + " - " + elementLink.Name;
                currentNode.ToolTipText = "Usage : " + elementLink.Usage.ToString();
                currentNode.Tag = elementDefinition;
                currentNode.Nodes.Clear();

                if (elementDefinition.FieldReferences != null)
                {
                    foreach (FieldLink subFieldLink in elementDefinition.FieldReferences)
                    {
                        if (dictDataType.ContainsKey(subFieldLink.DataType))
                        {
                            FieldDefinition fieldDefinition = dictDataType[subFieldLink.DataType];
                            if (fieldDefinition != null)
                            {
                                TreeNode subNode = CreateElementNode(subFieldLink, fieldDefinition, null);
                                if (subNode != null)
                                {
                                    currentNode.Nodes.Add(subNode);
                                }
                            }
                        }
                    }
                }
            }
        }

        public static void UpdateNodeText(TreeNode currentNode, string dataType, string name)
        {
            if (currentNode != null && !currentNode.Text.Equals(dataType + " - " + name)) currentNode.Text = dataType + " - " + name;
        }

        /// <summary>
        /// Creates a node for the link, gives it one level of children resolved through
        /// dictDataType, and appends it to currentNode. Returns null when any of the first three
        /// arguments is null. A null dictionary gives a node without children.
        /// </summary>
        public static TreeNode AddElementNodeToNode(TreeNode currentNode, FieldLink elementLink, FieldDefinition elementDefinition, Dictionary<string, FieldDefinition> dictDataType)
        {
            TreeNode subNode = null;
            if (currentNode != null && elementLink != null && elementDefinition != null)
            {
                subNode = CreateElementNode(elementLink, elementDefinition, null);
                if (subNode != null)
                {
                    currentNode.Nodes.Add(subNode);
                }

                if (elementDefinition.FieldReferences != null && dictDataType != null)
                {
                    foreach (FieldLink subFieldLink in elementDefinition.FieldReferences)
                    {
                        if (dictDataType.ContainsKey(subFieldLink.DataType))
                        {
                            FieldDefinition fieldDefinition = dictDataType[subFieldLink.DataType];
                            if (fieldDefinition != null)
                            {
                                TreeNode subSubNode = CreateElementNode(subFieldLink, fieldDefinition, null);
                                if (subSubNode != null)
                                {
                                    subNode.Nodes.Add(subSubNode);
                                }
                            }
                        }
                    }
                }
            }

            return subNode;
        }

        /// <summary>
        /// Does nothing for the root or for detached nodes, since they have no parent.
        /// </summary>
        public static void RemoveNodeFromParent(TreeNode currentNode)
        {
            if (currentNode != null && currentNode.Parent != null)
            {
                currentNode.Parent.Nodes.Remove(currentNode);
            }
        }

        /// <summary>
        /// Walks the FieldDefinition objects under the root's Tag, not the tree nodes, down to two
        /// levels. It collects definitions whose data type the specification does not contain and
        /// skips later ones with an already collected DataType. For example, a root A with fields
        /// B, C and B, where the specification contains C, gives [A, B].
        /// </summary>
        public List<FieldDefinition> GetCreatedDataTypes()
        {
            List<FieldDefinition> createdDataTypes = new List<FieldDefinition>();
            if (MainNode != null && MainNode.Tag != null)
            {
                FieldDefinition rootDataType = MainNode.Tag as FieldDefinition;
                // The root is checked only against the specification, because the list is still
                // empty at this point.
                if (!SpecificationDefinition.ContainsField(rootDataType.DataType))
                {
                    createdDataTypes.Add(rootDataType);
                }

                if (rootDataType.Fields != null)
                {
                    foreach (FieldDefinition component in rootDataType.Fields)
                    {
                        if (!SpecificationDefinition.ContainsField(component.DataType) && !createdDataTypes.Where(d => d.DataType == component.DataType).Any())
                        {
                            createdDataTypes.Add(component);
                        }

                        if (component.Fields != null)
                        {
                            foreach (FieldDefinition subComponent in component.Fields)
                            {
                                if (!SpecificationDefinition.ContainsField(subComponent.DataType) && !createdDataTypes.Where(d => d.DataType == subComponent.DataType).Any())
                                {
                                    createdDataTypes.Add(subComponent);
                                }
                            }
                        }
                    }
                }
            }

            return createdDataTypes;
        }

        /// <summary>
        /// Updates the existing root node's text and Tag; it never creates a new root node.
        /// </summary>
        private void CreateMainNode(FieldDefinition dataTypeDefinition)
        {
            if (!MainNode.Text.Equals(dataTypeDefinition.DataType + " - " + dataTypeDefinition.Name)) MainNode.Text = dataTypeDefinition.DataType + " - " + dataTypeDefinition.Name;
            MainNode.Tag = dataTypeDefinition;
        }

        /// <summary>
        /// Reuses baseNode when one is given, so the same node can be updated instead of being
        /// created again. The Tag is assigned even when elementLink is null.
        /// </summary>
        private static TreeNode CreateElementNode(FieldLink elementLink, FieldDefinition elementDefinition, TreeNode baseNode)
        {
            TreeNode newElementNode = baseNode;
            if (elementLink != null)
            {
                if (newElementNode == null)
                {
                    newElementNode = new TreeNode(elementLink.DataType + " - " + elementLink.Name);
                }
                else if (!newElementNode.Text.Equals(elementLink.DataType + " - " + elementLink.Name))
                {
                    newElementNode.Text = elementLink.DataType + " - " + elementLink.Name;
                }

                newElementNode.ToolTipText = "Usage : " + elementLink.Usage.ToString();
            }
            newElementNode.Tag = elementDefinition;

            return newElementNode;
        }
    }
}

/*
 * Extension methods that link HL7 specification definitions to nodes of a document selection tree.
 * A node counts as a specification node when its Tag is a SpecificationTreeTag, which holds both
 * the library document and the specification definition. Lookups walk up through parents
 * (FindSpecificationNode) or down through folder nodes (GetSpecificationById). Updates change the
 * tag and then ask DocumentSelectionTreeModel to refresh the node. UpdateLibraryDocument merges
 * lock owner, modification date and name from a freshly read library document into the tag's own
 * document.
 */
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.UI.Presentation;
using System.Collections.Generic;
using System.Windows.Forms;
using Almevan.ServerAdapter;
using Almevan.ServerAdapter.HL7;
using Adapter = Almevan.ServerAdapter.HL7.Adapter;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.UI.Presentation.Util
{
    public static class DocumentSelectionTreeModelHL7Extensions
    {
        public static bool IsSpecificationNode(this TreeNode currentNode)
        {
            // Null-safe: false for a null node or any tag of another type.
            return currentNode != null && currentNode.Tag is SpecificationTreeTag;
        }

        /// <summary>
        /// Update tag node and displayed node with passed parameters
        /// </summary>
        public static void UpdateSpecificationNode(this TreeNode currentNode, SpecificationDefinition specificationDefinition)
        {
            // For a node without a SpecificationTreeTag this passes null, and the overload then
            // does nothing.
            LibraryDocument libraryDocument = currentNode.Tag is SpecificationTreeTag ? (currentNode.Tag as SpecificationTreeTag).LibraryDocument : null;
            UpdateSpecificationNode(currentNode, libraryDocument, specificationDefinition);
        }

        /// <summary>
        /// Update tag node and displayed node with passed parameters
        /// </summary>
        public static void UpdateSpecificationNode(this TreeNode currentNode, LibraryDocument libraryDocument, SpecificationDefinition specificationDefinition)
        {
            if (IsSpecificationNode(currentNode))
            {
                SpecificationTreeTag tag = currentNode.Tag as SpecificationTreeTag;
                tag.SpecificationDefinition = specificationDefinition;
                tag.LibraryDocument = libraryDocument;
                // Refreshes the node's display from the updated tag.
                DocumentSelectionTreeModel.UpdateNode(currentNode, tag);
            }
        }

        /// <summary>
        /// Find specification node from passed node. Return first specification node found in the parents of the passed node or itself or null
        /// </summary>
        public static TreeNode FindSpecificationNode(this TreeNode currentNode)
        {
            TreeNode specNode = null;
            if (currentNode != null)
            {
                // Starts at the node itself and stops at the first match, so the nearest
                // specification node wins. For example, a child node under a specification under a
                // folder returns that specification node.
                for (TreeNode node = currentNode; specNode == null && node != null; node = node.Parent)
                {
                    if (IsSpecificationNode(node))
                    {
                        specNode = node;
                    }
                }
            }
            return specNode;
        }

        /// <summary>
        /// Find parent specification node if exist and return specification definition of the node
        /// </summary>
        public static SpecificationDefinition GetSpecificationDefinition(this TreeNode currentNode)
        {
            return GetSpecificationDefinition(currentNode, out _);
        }

        /// <summary>
        /// Find parent specification node if exist and return specification definition of the node and isReadonly value
        /// </summary>
        public static SpecificationDefinition GetSpecificationDefinition(this TreeNode currentNode, out bool isReadOnly)
        {
            return GetSpecificationDefinition(currentNode, out isReadOnly, out _, out _, out _);
        }

        /// <summary>
        /// Find parent specification node if exist and return specification definition of the node and isReadonly value
        /// </summary>
        public static SpecificationDefinition GetSpecificationDefinition(this TreeNode currentNode, out bool isReadOnly, out bool isSaved, out bool isShortcut, out string lockOwner)
        {
            SpecificationDefinition specificationDefinition = null;
            // Defaults returned when no specification node is found: null definition, three false
            // flags and an empty lock owner.
            isReadOnly = false;
            isSaved = false;
            isShortcut = false;
            lockOwner = string.Empty;
            TreeNode specNode = FindSpecificationNode(currentNode);

            if (specNode != null)
            {
                SpecificationTreeTag specificationDefinitionTag = specNode.Tag as SpecificationTreeTag;
                if (specificationDefinitionTag != null)
                {
                    // Read-only when the document is marked read-only or is locked by someone
                    // other than the current user. A tag with no library document is treated as
                    // editable.
                    isReadOnly = specificationDefinitionTag.LibraryDocument != null ? specificationDefinitionTag.LibraryDocument.IsReadOnly || (specificationDefinitionTag.LibraryDocument.IsLocked && !Adapter.Instance.IsCurrentUser(specificationDefinitionTag.LibraryDocument.LockOwner)) : false;
                    isSaved = specificationDefinitionTag.LibraryDocument != null ? specificationDefinitionTag.LibraryDocument.IsSaved : false;
                    isShortcut = specificationDefinitionTag.LibraryDocument != null ? specificationDefinitionTag.LibraryDocument.IsShortcut : false;
                    lockOwner = specificationDefinitionTag.LibraryDocument != null ? specificationDefinitionTag.LibraryDocument.LockOwner : string.Empty;
                    specificationDefinition = specificationDefinitionTag.SpecificationDefinition;
                }
            }

            return specificationDefinition;
        }

        /// <summary>
        /// Create a new specification
        /// </summary>
        public static TreeNode CreateSpecificationNode(this LibraryDocument libraryDocument, SpecificationDefinition specificationDefinition)
        {
            SpecificationTreeTag tag = new SpecificationTreeTag(libraryDocument, specificationDefinition);
            // Builds the node through the shared tree model with a null third argument.
            return DocumentSelectionTreeModel.CreateLibraryEntryNode(libraryDocument, tag, null);
        }

        /// <summary>
        /// Update a specification node and its tag object
        /// </summary>
        public static void UpdateLibraryDocument(this TreeNode node, SpecificationTreeTag specificationTag, LibraryDocument libraryDocument, ref bool lockChanged)
        {
            // Computed from the tag's document before anything below changes it. The tag and its
            // LibraryDocument must be non-null, since both are dereferenced here.
            bool isLockedByMe = specificationTag.LibraryDocument.IsLocked && Adapter.Instance.IsCurrentUser(specificationTag.LibraryDocument.LockOwner);
            // A null or unsaved incoming document leaves the tag, the node and lockChanged
            // untouched.
            if (libraryDocument != null && libraryDocument.IsSaved)
            {
                // True when the tag's document is locked by the current user, or when the incoming
                // document is locked by the current user and is newer than the tag's.
                bool unlock = isLockedByMe || (libraryDocument.IsLocked && Adapter.Instance.IsCurrentUser(libraryDocument.LockOwner) && libraryDocument.LastModifiedDate > specificationTag.LibraryDocument.LastModifiedDate);
                bool lockedByOtherUser = unlock || (libraryDocument.IsLocked && libraryDocument.LockOwner != Adapter.Instance.CurrentUserId);
                // For example, with the tag's document unlocked and the incoming one locked by
                // another user id, the owner becomes that id. If the incoming document is
                // unlocked, the owner becomes null.
                string newLockOwner = unlock ? Adapter.Instance.CurrentUserId : (lockedByOtherUser ? libraryDocument.LockOwner : null);
                // Only ever set to true here, so a caller can pass one flag through several nodes
                // and learn whether any owner changed.
                lockChanged = lockChanged || specificationTag.LibraryDocument.LockOwner != newLockOwner;
                specificationTag.LibraryDocument.LockOwner = newLockOwner;
                // Keeps the later of the two modification dates.
                specificationTag.LibraryDocument.LastModifiedDate = libraryDocument.LastModifiedDate > specificationTag.LibraryDocument.LastModifiedDate ? libraryDocument.LastModifiedDate : specificationTag.LibraryDocument.LastModifiedDate;
                // A name or parent change is applied only when the current user did not hold the
                // lock on entry, so a document locked by the current user keeps its local name.
                if (!isLockedByMe)
                {
                    if (specificationTag.LibraryDocument.RootName != libraryDocument.RootName || specificationTag.LibraryDocument.Name != libraryDocument.Name)
                    {
                        if (node.Text != libraryDocument.Name)
                            node.Text = libraryDocument.Name;
                        specificationTag.LibraryDocument.Parent = libraryDocument.Parent;
                        specificationTag.LibraryDocument.Name = libraryDocument.Name;
                        specificationTag.LibraryDocument.ResetOldName();
                    }
                }
            }
        }
        
        /// <summary>
        /// Add a new specification to a folder
        /// </summary>
        public static TreeNode AddSpecificationToFolder(this DocumentSelectionTreeModel treeModel, TreeNode node, TreeNode parentNode, string name, SpecificationDefinition newSpecificationDefinition)
        {
            TreeNode createdNode = null;
            // Returns null without adding anything unless parentNode is a folder node.
            if (DocumentSelectionTreeModel.IsFolderNode(parentNode))
            {
                LibraryFolder libraryFolder = (parentNode.Tag as FolderTreeTag).LibraryFolder;
                LibraryDocument newLibraryDocument = DocumentLibraryHL7Util.AddSpecificationDefinitionToFolder(treeModel.Library, libraryFolder, name, newSpecificationDefinition, true);
                // A null result from the library call means nothing was added, and null is
                // returned.
                if (newLibraryDocument != null)
                {
                    createdNode = CreateSpecificationNode(newLibraryDocument, newSpecificationDefinition);
                    // Sets the same definition again through the tag and refreshes the new node
                    // before it is added to the folder.
                    UpdateSpecificationNode(createdNode, newSpecificationDefinition);
                    treeModel.AddToFolder(createdNode, parentNode);
                }
            }
            return createdNode;
        }

        /// <summary>
        /// Select and update a specification document and definition
        /// </summary>
        public static void SelectAndUpdateSpecification(this DocumentSelectionTreeModel treeModel, LibraryDocument libraryDocument, SpecificationDefinition specificationDefinition)
        {
            // Does nothing when either argument is null or no node carries the document's id.
            if (libraryDocument != null && specificationDefinition != null)
            {
                TreeNode specificationNode = treeModel.GetSpecificationNodeById(libraryDocument.Id);
                if (specificationNode != null)
                {
                    SpecificationTreeTag tag = specificationNode.Tag as SpecificationTreeTag;
                    if (tag != null)
                    {
                        tag.SpecificationDefinition = specificationDefinition;
                        // The tag's definition is replaced before selecting, so anything reacting
                        // to the selection reads the new definition.
                        specificationNode.TreeView.SelectedNode = specificationNode;
                    }
                }
            }
        }

        /// <summary>
        /// Select first available specification if exist
        /// </summary>
        public static void SelectFirstSpecification(this DocumentSelectionTreeModel treeModel)
        {
            // Selects the first child of the first root node, whatever its kind. Nothing happens
            // when there are no roots or the first root has no children.
            if (treeModel.RootNodes.Count > 0 && treeModel.RootNodes[0].Nodes.Count > 0)
            {
                treeModel.RootNodes[0].TreeView.SelectedNode = treeModel.RootNodes[0].Nodes[0];
            }
        }

        /// <summary>
        /// Return the specification node by its id
        /// </summary>
        public static TreeNode GetSpecificationNodeById(this DocumentSelectionTreeModel treeModel, string specificationId)
        {
            // Copies the root nodes into a list and searches them depth-first.
            return GetSpecificationById(treeModel, CollectionUtil.GetListFromEnumerator<TreeNode>(treeModel.RootNodes.GetEnumerator()), specificationId);
        }

        /// <summary>
        /// Depth-first search in tree order that returns the first match. It descends only into
        /// folder nodes, so children of specification nodes and of other node kinds are never
        /// searched.
        /// </summary>
        private static TreeNode GetSpecificationById(this DocumentSelectionTreeModel treeModel, List<TreeNode> nodes, string specificationId)
        {
            foreach (TreeNode node in nodes)
            {
                if (IsSpecificationNode(node))
                {
                    // Matched by plain string equality on the tag's Id.
                    if ((node.Tag as SpecificationTreeTag).Id == specificationId)
                    {
                        return node;
                    }
                }
                else if (DocumentSelectionTreeModel.IsFolderNode(node))
                {
                    TreeNode specNode = treeModel.GetSpecificationById(CollectionUtil.GetListFromEnumerator<TreeNode>(node.Nodes.GetEnumerator()), specificationId);
                    if (specNode != null)
                    {
                        return specNode;
                    }
                }
            }
            return null;
        }
    }
}

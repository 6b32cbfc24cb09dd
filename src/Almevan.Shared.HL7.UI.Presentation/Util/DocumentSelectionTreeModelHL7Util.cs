/*
 * Links the document-selection tree to the HL7 document library for specification documents. Each
 * operation checks the tree and the node kind, passes the library-side work (import, shortcut,
 * replace, delete, move or rename, copy, load, export, lock, save) to DocumentLibraryHL7Util or
 * DocumentLibraryUtil, and only when that succeeds changes the tree to match. A specification node
 * carries a SpecificationTreeTag whose LibraryDocument points at the library entry and whose
 * SpecificationDefinition caches the parsed specification. LoadDocument fills that cache on demand
 * and ReplaceShortcut clears it. A shared instance is exposed through Instance, though the public
 * constructor also allows separate instances.
 */
#region Namespaces

using System;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;

using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation.Resources;
using Almevan.Shared.UI.Presentation;
using Almevan.ServerAdapter;
using Almevan.ServerAdapter.HL7;
using Almevan.Shared.Util;

using DllUtil = Almevan.Shared.UI.Presentation.Util;

#endregion

namespace Almevan.Shared.HL7.UI.Presentation.Util
{
    public class DocumentSelectionTreeModelHL7Util : DllUtil.IDocumentSelectionTreeModelUtilProvider
    {
        /// <summary>
        /// Created when the type is initialized; Instance always returns this object.
        /// </summary>
        private static DocumentSelectionTreeModelHL7Util _instance = new DocumentSelectionTreeModelHL7Util();
        private static ResourceManager _resourceManager = Almevan.Shared.HL7.Resources.Resource.ResourceManager;

        public static DocumentSelectionTreeModelHL7Util Instance
        {
            get
            {
                return DocumentSelectionTreeModelHL7Util._instance;
            }
        }

        #region Constructors
        public DocumentSelectionTreeModelHL7Util()
            : base()
        {
        }
        #endregion Constructors

        #region Import
        /// <summary>
        /// Imports the file into the library folder behind parentFolderNode and adds a
        /// specification node for it under that folder. Returns null when the parent is not a
        /// folder node, when fileInfo is null, or when the library import yields no document.
        /// </summary>
        public TreeNode ImportDocument(DocumentSelectionTreeModel libraryTree, TreeNode parentFolderNode, FileInfo fileInfo)
        {
            if (!DocumentSelectionTreeModel.IsFolderNode(parentFolderNode) || fileInfo == null)
            {
                return null;
            }

            FolderTreeTag parentFolderTreeTag = parentFolderNode.Tag as FolderTreeTag;

            Object documentPackageDefinition = null;
            LibraryDocument libraryDocument = DocumentLibraryHL7Util.Instance.ImportDocument(libraryTree.Library, parentFolderTreeTag.LibraryFolder, fileInfo, true, out documentPackageDefinition);
            if (libraryDocument == null)
            {
                return null;
            }

            // The out value is cast with 'as', so a definition of another type becomes null and
            // the node is created without a cached specification.
            SpecificationDefinition specificationDefinition = documentPackageDefinition as SpecificationDefinition;
            TreeNode node = DocumentSelectionTreeModelHL7Extensions.CreateSpecificationNode(libraryDocument, specificationDefinition);

            // The tree is changed only after the library import has succeeded, which keeps the
            // tree and the library in step.
            libraryTree.AddToFolder(node, parentFolderNode);

            return node;
        }
        #endregion Import

        #region Add
        /// <summary>
        /// Registers the file as a shortcut that points at its current path instead of importing
        /// its content. The library entry is created and saved first, then a node is added under
        /// parentFolderNode; returns null on a null tree, a non-folder parent or a null file.
        /// </summary>
        public TreeNode AddShortcut(DocumentSelectionTreeModel libraryTree, TreeNode parentFolderNode, FileInfo fileInfo)
        {
            if (libraryTree == null || !DocumentSelectionTreeModel.IsFolderNode(parentFolderNode) || fileInfo == null)
            {
                return null;
            }

            //Add Shortcut in the library
            Library library = libraryTree.Library;
            LibraryFolder libraryFolder = (parentFolderNode.Tag as FolderTreeTag).LibraryFolder;

            // The new entry takes the library's next id, so the library must assign ids before the
            // document is added to the folder.
            var id = library.GetNextId();

            LibraryDocument libraryDocument = new LibraryDocument(id, fileInfo.Name, DocumentPackageType.Specification, libraryFolder, false)
                                                {
                                                    ShortcutPath = fileInfo.FullName
                                                };

            // After the shortcut is saved, the entry records the file's current length and is
            // marked saved and not dirty, so it is not treated as a pending change.
            DocumentLibraryUtil.SaveShortcut(libraryDocument);
            libraryDocument.Size = FileUtil.GetLength(fileInfo.FullName);
            libraryDocument.SetIsSaved();
            libraryDocument.IsDirty = false;

            library.AddDocumentToFolder(libraryDocument, libraryFolder);

            //Then in the tree
            TreeNode node = DocumentSelectionTreeModelHL7Extensions.CreateSpecificationNode(libraryDocument, null);

            libraryTree.AddToFolder(node, parentFolderNode);

            return node;
        }
        #endregion Add
        
        #region Edit
        /// <summary>
        /// Replaces the content behind a specification node with the given file. The node is
        /// refreshed with the new definition only when the library returns one; on null, the node
        /// keeps its old state.
        /// </summary>
        public void ReplaceDocument(DocumentSelectionTreeModel libraryTree, TreeNode specificationNode, FileInfo fileInfo)
        {
            if (libraryTree == null || !specificationNode.IsSpecificationNode() || fileInfo == null)
            {
                return;
            }

            SpecificationTreeTag specificationTreeTag = specificationNode.Tag as SpecificationTreeTag;
            SpecificationDefinition specificationDefinition = DocumentLibraryHL7Util.ReplaceSpecificationDefinition(libraryTree.Library, specificationTreeTag.LibraryDocument, fileInfo);
            if (specificationDefinition == null)
            {
                return;
            }

            DocumentSelectionTreeModelHL7Extensions.UpdateSpecificationNode(specificationNode, specificationTreeTag.LibraryDocument, specificationDefinition);
        }
        /// <summary>
        /// Points an existing shortcut entry at a new file. It updates the path and the size and
        /// saves the shortcut. It also drops the cached definition, so the next LoadDocument reads
        /// the specification again from the new path.
        /// </summary>
        public void ReplaceShortcut(DocumentSelectionTreeModel libraryTree, TreeNode documentNode, FileInfo fileInfo)
        {
            if (libraryTree == null
                || (!DocumentSelectionTreeModel.IsDocumentNode(documentNode) && !documentNode.IsSpecificationNode())
                || fileInfo == null)
            {
                return;
            }

            SpecificationTreeTag specificationTreeTag = documentNode.Tag as SpecificationTreeTag;
            if (specificationTreeTag.LibraryDocument != null)
            {
                LibraryDocument libraryDocument = specificationTreeTag.LibraryDocument;

                //Clear specification definition
                specificationTreeTag.SpecificationDefinition = null;

                libraryDocument.ShortcutPath = fileInfo.FullName;
                libraryDocument.Size = FileUtil.GetLength(fileInfo.FullName);
                DocumentLibraryUtil.SaveShortcut(libraryDocument);
                //Not set to dirty, so the document will not be redone when saving the library
            }
        }

        /// <summary>
        /// Deletes through the shortcut path or the document path, depending on the tag's
        /// IsShortcut flag. The node is removed from its parent only when the library reports that
        /// the deletion succeeded.
        /// </summary>
        public bool DeleteDocument(DocumentSelectionTreeModel libraryTree, TreeNode specificationNode)
        {
            if (libraryTree == null || !specificationNode.IsSpecificationNode())
            {
                return false;
            }

            SpecificationTreeTag specificationTreeTag = specificationNode.Tag as SpecificationTreeTag;

            bool deleted = false;
            if (specificationTreeTag.IsShortcut)
            {
                deleted = DocumentLibraryUtil.Instance.DeleteShortcut(libraryTree.Library, specificationTreeTag.LibraryDocument, true);
            }
            else
            {
                deleted = DocumentLibraryHL7Util.Instance.DeleteDocument(libraryTree.Library, specificationTreeTag.LibraryDocument, true);
            }

            if (deleted)
            {
                DocumentSelectionTreeModel.RemoveNodeFromParentNode(specificationNode);
            }
            return deleted;
        }

        /// <summary>
        /// Moves the document while keeping the node's current text as its name.
        /// </summary>
        public bool MoveDocument(DocumentSelectionTreeModel libraryTree, TreeNode specificationNode, TreeNode targetNode)
        {
            return MoveAndRenameDocument(libraryTree, specificationNode, targetNode, specificationNode.Text);
        }

        /// <summary>
        /// Renames the document inside its current parent node.
        /// </summary>
        public bool RenameDocument(DocumentSelectionTreeModel libraryTree, TreeNode specificationNode, string newName)
        {
            return MoveAndRenameDocument(libraryTree, specificationNode, specificationNode.Parent, newName);
        }

        /// <summary>
        /// Shared body of move and rename. When targetNode is not a folder node, the document's
        /// current library parent is used, so the library move becomes a rename in place. The tree
        /// node is moved only when the library call succeeds and the node's parent differs from
        /// targetNode; it is then refreshed so the new name shows.
        /// </summary>
        public bool MoveAndRenameDocument(DocumentSelectionTreeModel libraryTree, TreeNode specificationNode, TreeNode targetNode, string newName)
        {
            if (libraryTree == null || !specificationNode.IsSpecificationNode())
            {
                return false;
            }

            LibraryDocument libraryDocument = (specificationNode.Tag as SpecificationTreeTag).LibraryDocument;
            LibraryFolder targetLibraryFolder = DocumentSelectionTreeModel.IsFolderNode(targetNode) ? (targetNode.Tag as FolderTreeTag).LibraryFolder : libraryDocument.Parent;

            bool moved = DocumentLibraryHL7Util.Instance.MoveAndRenameDocument(libraryTree.Library, libraryDocument, targetLibraryFolder, newName, true, true);
            if (moved)
            {
                // TreeNode references are compared, so a rename inside the same folder skips
                // MoveDocumentNode and only updates the node.
                if (specificationNode.Parent != targetNode)
                {
                    libraryTree.MoveDocumentNode(specificationNode, targetLibraryFolder);
                }

                DocumentSelectionTreeModel.UpdateNode(specificationNode, specificationNode.Tag);
            }
            return moved;
        }

        /// <summary>
        /// Copies the document into the folder behind targetNode under newName and adds a node for
        /// the copy. The new node has no cached definition; LoadDocument reads it later. Returns
        /// null when the target is not a folder node or the copy fails.
        /// </summary>
        public TreeNode CopyDocument(DocumentSelectionTreeModel libraryTree, TreeNode specificationNode, TreeNode targetNode, string newName)
        {
            if (libraryTree == null || !specificationNode.IsSpecificationNode() || !DocumentSelectionTreeModel.IsFolderNode(targetNode))
            {
                return null;
            }

            LibraryDocument libraryDocument = (specificationNode.Tag as SpecificationTreeTag).LibraryDocument;
            LibraryFolder targetFolder = (targetNode.Tag as FolderTreeTag).LibraryFolder;

            LibraryDocument newLibraryDocument = DocumentLibraryHL7Util.Instance.CopyDocument(libraryTree.Library, libraryDocument, targetFolder, newName, true);
            if (newLibraryDocument == null)
            {
                return null;
            }

            TreeNode node = DocumentSelectionTreeModelHL7Extensions.CreateSpecificationNode(newLibraryDocument, null);

            libraryTree.AddToFolder(node, targetNode);

            return node;
        }
        #endregion Edit

        #region Load
        /// <summary>
        /// Reads the specification into the tag's cache only when the cache is empty, so repeated
        /// calls reuse the parsed definition. Returns true once the node check passes.
        /// </summary>
        public bool LoadDocument(DocumentSelectionTreeModel libraryTree, TreeNode specificationNode)
        {
            if (libraryTree == null || !specificationNode.IsSpecificationNode())
            {
                return false;
            }
            SpecificationTreeTag specificationTreeTag = specificationNode.Tag as SpecificationTreeTag;

            if (specificationTreeTag.SpecificationDefinition == null)
            {
                specificationTreeTag.SpecificationDefinition = DocumentLibraryHL7Util.GetSpecificationDefinition(specificationTreeTag.LibraryDocument);
            }
            return true;
        }

        /// <summary>
        /// Loads the definition through LoadDocument first, so the export always works from the
        /// cached definition. Then it writes the document to rootFolder and returns the library's
        /// OpenSaveEntry.
        /// </summary>
        public OpenSaveEntry ExportDocumentToFolder(DocumentSelectionTreeModel libraryTree, TreeNode specificationNode, string rootFolder)
        {
            if (libraryTree == null || !specificationNode.IsSpecificationNode())
            {
                return null;
            }

            if (!LoadDocument(libraryTree, specificationNode))
            {
                return null;
            }
            SpecificationTreeTag specificationTreeTag = specificationNode.Tag as SpecificationTreeTag;
            return DocumentLibraryHL7Util.ExportDocumentToLocalFolder(specificationTreeTag.LibraryDocument, specificationTreeTag.SpecificationDefinition, rootFolder);
        }

        /// <summary>
        /// Attempts to lock the node's library document; the lock call may replace libraryDocument
        /// and sets elementOutOfDate. When the document is out of date, the definition is read
        /// again and the node is rebuilt from the possibly new document and definition. Returns
        /// true whenever the node check passes.
        /// </summary>
        public bool TryLockDocument(DocumentSelectionTreeModel libraryTree, ref TreeNode specificationNode, ref bool elementOutOfDate)
        {
            if (libraryTree == null || !specificationNode.IsSpecificationNode())
            {
                return false;
            }

            LibraryDocument libraryDocument = (specificationNode.Tag as LibraryEntryTreeTag).LibraryDocument;

            DocumentLibraryUtil.TryLockDocument(ref libraryDocument, ref elementOutOfDate);

            if (elementOutOfDate)
            {
                SpecificationDefinition newSpecificationDefinition = DocumentLibraryHL7Util.GetSpecificationDefinition(libraryDocument);
                DocumentSelectionTreeModelHL7Extensions.UpdateSpecificationNode(specificationNode, libraryDocument, newSpecificationDefinition);
            }
            return true;
        }
        #endregion Load

        #region Save
        /// <summary>
        /// Saves the tag's cached definition as a new version using the commit entry and returns
        /// the library's result. LoadDocument should have filled the cache first.
        /// </summary>
        public bool SaveDocumentVersion(DocumentSelectionTreeModel libraryTree, TreeNode documentNode, ServerCommitEntry serverCommitEntry)
        {
            if (libraryTree == null || !documentNode.IsSpecificationNode())
            {
                return false;
            }

            SpecificationTreeTag specificationTreeTag = documentNode.Tag as SpecificationTreeTag;
            LibraryDocument libraryDocument = specificationTreeTag != null ? specificationTreeTag.LibraryDocument : null;

            return DocumentLibraryHL7Util.SaveSpecificationDefinition(libraryTree.Library, libraryDocument, specificationTreeTag.SpecificationDefinition, serverCommitEntry);
        }
        #endregion Save

        /// <summary>
        /// Saves the given definition for the node's document, then refreshes the node with it so
        /// that the tree and its cache hold the saved version. Returns true once both steps have
        /// run on valid input.
        /// </summary>
        public static bool SaveSpecificationDefinition(DocumentSelectionTreeModel libraryTree, TreeNode specificationNode, SpecificationDefinition specificationDefinition)
        {
            if (libraryTree == null || !specificationNode.IsSpecificationNode() || specificationDefinition == null)
            {
                return false;
            }

            LibraryDocument libraryDocument = (specificationNode.Tag as SpecificationTreeTag).LibraryDocument;

            DocumentLibraryHL7Util.SaveSpecificationDefinition(libraryTree.Library, libraryDocument, specificationDefinition);

            DocumentSelectionTreeModelHL7Extensions.UpdateSpecificationNode(specificationNode, libraryDocument, specificationDefinition);

            return true;
        }
    }
}

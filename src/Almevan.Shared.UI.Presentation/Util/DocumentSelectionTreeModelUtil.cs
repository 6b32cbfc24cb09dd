using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Almevan.ServerAdapter;
using Almevan.Shared.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation.Util
{
    /// <summary>
    /// Util class for <see cref="DocumentSelectionTreeModel"/> delete, load operations
    /// </summary>
    public class DocumentSelectionTreeModelUtil : IDocumentSelectionTreeModelUtilProvider
    {
        #region Static fields

        private static DocumentSelectionTreeModelUtil _instance = new DocumentSelectionTreeModelUtil();

        private static System.Resources.ResourceManager _resourceManager = Resource.ResourceManager;
        #endregion

        #region Static accessors
        /// <summary>
        /// An instance of <see cref="DocumentSelectionTreeModelUtil"/>
        /// </summary>
        public static DocumentSelectionTreeModelUtil Instance
        {
            get { return _instance; }
        }
        #endregion

        #region Import, delete, Load, Save ...

        /// <summary>
        /// Imports and add a document file to a Tree which is displaying a <see cref="Library"/>
        /// This operation will update as well the <see cref="Library.LibraryContainer.Versioning"/> instance
        /// </summary>
        /// <param name="libraryTree">The <see cref="DocumentSelectionTreeModel"/> containing <see cref="TreeView"/> <see cref="TreeNode"/> and a <see cref="Library"/> object</param>
        /// <param name="parentFolderNode">The parent node where we want to import the document</param>
        /// <param name="fileInfo">The <see cref="FileInfo"/> of the document to import. 
        /// The associated document can get imported and added in the <see cref="Library"/></param>
        /// <returns>The <see cref="TreeNode"/> (same <see cref="TreeView"/>) corresponding to the imported document</returns>
        public TreeNode ImportDocument(DocumentSelectionTreeModel libraryTree, TreeNode parentFolderNode,
            FileInfo fileInfo)
        {
            if (libraryTree == null || !DocumentSelectionTreeModel.IsFolderNode(parentFolderNode) || fileInfo == null)
            {
                return null;
            }

            var fileFolderTag = parentFolderNode.Tag as FolderTreeTag;

            object packageObject = null;

            var newDoc = DocumentLibraryUtil.Instance.ImportDocument(libraryTree.Library, fileFolderTag.LibraryFolder,
                fileInfo, true, out packageObject);

            if (newDoc == null) //operation failed
            {
                return null;
            }

            //creates and add the node to the tree
            var documentNode = DocumentSelectionTreeModel.CreateDocumentNode(newDoc, packageObject as DocumentPackage);
            libraryTree.AddToFolder(documentNode, parentFolderNode);

            return documentNode;
        }


        /// <summary>
        /// Shortcut associated document file to the Tree which is displaying a <see cref="Library"/>
        /// This operation will update as well the <see cref="Library.LibraryContainer.Versioning"/> instance
        /// </summary>
        /// <param name="libraryTree">The <see cref="DocumentSelectionTreeModel"/> containing <see cref="TreeView"/> <see cref="TreeNode"/> and a <see cref="Library"/> object</param>
        /// <param name="parentFolderNode">The parent node where we want to add the shortcut</param>
        /// <param name="fileInfo">The <see cref="FileInfo"/> of the document to shortcut. 
        /// The associated document can get imported and added in the <see cref="Library"/></param>
        /// <returns>The <see cref="TreeNode"/> (same <see cref="TreeView"/>) corresponding to the imported document</returns>
        public TreeNode AddShortcut(DocumentSelectionTreeModel libraryTree, TreeNode parentFolderNode,
            FileInfo fileInfo)
        {
            if (libraryTree == null || !DocumentSelectionTreeModel.IsFolderNode(parentFolderNode) || fileInfo == null)
            {
                return null;
            }

            var library = libraryTree.Library;
            var fileFolderTag = parentFolderNode.Tag as FolderTreeTag;
            var folder = fileFolderTag.LibraryFolder;

            var docType = DocumentPackageTypeUtil.GetDocumentPackageTypeFromName(fileInfo.Name);

            var newDoc = new LibraryDocument(library.GetNextId(), fileInfo.Name, docType, folder, false)
            {
                ShortcutPath = fileInfo.FullName,
            };

            DocumentLibraryUtil.SaveShortcut(newDoc);

            newDoc.Size = FileUtil.GetLength(fileInfo.FullName);
            newDoc.SetIsSaved();
            newDoc.IsDirty = false; //remove mark of dirty file
            library.AddDocumentToFolder(newDoc, folder);

            //creates and add the node to the tree
            var documentNode = DocumentSelectionTreeModel.CreateDocumentNode(newDoc, null);
            libraryTree.AddToFolder(documentNode, parentFolderNode);

            return documentNode;
        }

        /// <summary>
        /// Replaces a document file with a new one
        /// </summary>
        /// <param name="libraryTree">The <see cref="DocumentSelectionTreeModel"/> containing <see cref="TreeView"/> <see cref="TreeNode"/> and a <see cref="Library"/> object</param>
        /// <param name="documentNode">The <see cref="TreeNode"/> associated to a document element</param>
        /// <param name="fileInfo">The <see cref="FileInfo"/> of the document to import. 
        /// The associated document can get imported and added in the <see cref="Library"/></param>
        public void ReplaceDocument(DocumentSelectionTreeModel libraryTree, TreeNode documentNode, FileInfo fileInfo)
        {
            if (libraryTree == null || !DocumentSelectionTreeModel.IsDocumentNode(documentNode) || fileInfo == null)
            {
                return;
            }

            var docTag = documentNode.Tag as DocumentTreeTag;

            var package = DocumentLibraryUtil.ReplaceDocument(libraryTree.Library, docTag.LibraryDocument, fileInfo);

            if (package == null) //operation failed
            {
                return;
            }

            DocumentSelectionTreeModel.UpdateDocumentNode(documentNode, docTag.LibraryDocument, package);
        }

        /// <summary>
        /// Replaces a document shortcut with a new one
        /// </summary>
        /// <param name="libraryTree">The <see cref="DocumentSelectionTreeModel"/> containing <see cref="TreeView"/> <see cref="TreeNode"/> and a <see cref="Library"/> object</param>
        /// <param name="documentNode">The <see cref="TreeNode"/> associated to a document element</param>
        /// <param name="fileInfo">The <see cref="FileInfo"/> of the document to shortcut.</param>
        public void ReplaceShortcut(DocumentSelectionTreeModel libraryTree, TreeNode documentNode, FileInfo fileInfo)
        {
            if (libraryTree == null || !DocumentSelectionTreeModel.IsDocumentNode(documentNode) || fileInfo == null)
            {
                return;
            }

            var docTag = documentNode.Tag as DocumentTreeTag;

            //set shortcut and reset package
            if (docTag.LibraryDocument != null)
            {
                LibraryDocument doc = docTag.LibraryDocument;
                docTag.DocumentPackage = null;

                doc.ShortcutPath = fileInfo.FullName;
                doc.Type = DocumentPackageTypeUtil.GetDocumentPackageTypeFromName(fileInfo.Name);
                doc.Size = FileUtil.GetLength(fileInfo.FullName);

                DocumentLibraryUtil.SaveShortcut(doc);
            }
        }

        /// <summary>
        /// Deletes a document file 
        /// </summary>
        /// <param name="libraryTree">The <see cref="DocumentSelectionTreeModel"/> containing <see cref="TreeView"/> <see cref="TreeNode"/> and a <see cref="Library"/> object</param>
        /// <param name="documentNode">The <see cref="TreeNode"/> associated to a document element</param>
        /// <returns>True if document deleted</returns>
        public bool DeleteDocument(DocumentSelectionTreeModel libraryTree, TreeNode documentNode)
        {
            if (libraryTree == null || !DocumentSelectionTreeModel.IsDocumentNode(documentNode))
            {
                return false;
            }

            var docTag = documentNode.Tag as DocumentTreeTag;

            var deleted = false;

            if (docTag.IsShortcut)
            {
                deleted = DocumentLibraryUtil.Instance.DeleteShortcut(libraryTree.Library, docTag.LibraryDocument, true);
            }
            else
            {
                deleted = DocumentLibraryUtil.Instance.DeleteDocument(libraryTree.Library, docTag.LibraryDocument, true);
            }

            if (deleted)
            {
                DocumentSelectionTreeModel.RemoveNodeFromParentNode(documentNode);
            }

            return deleted;
        }

        /// <summary>
        /// Moves an existing <see cref="TreeNode"/> containing a document to a destination <see cref="TreeNode"/> folder
        /// </summary>
        /// <param name="libraryTree">The <see cref="DocumentSelectionTreeModel"/> containing <see cref="TreeView"/> <see cref="TreeNode"/> and a <see cref="Library"/> object</param>
        /// <param name="documentNode">The <see cref="TreeNode"/> associated to the document to move</param>
        /// <param name="targetNode">The destination <see cref="TreeNode"/></param>
        /// <returns>True if document moved</returns>
        public bool MoveDocument(DocumentSelectionTreeModel libraryTree, TreeNode documentNode, TreeNode targetNode)
        {
            //keep same name
            return MoveAndRenameDocument(libraryTree, documentNode, targetNode, documentNode.Text);
        }

        /// <summary>
        /// Rename an existing <see cref="TreeNode"/> containing a document
        /// </summary>
        /// <param name="libraryTree">The <see cref="DocumentSelectionTreeModel"/> containing <see cref="TreeView"/> <see cref="TreeNode"/> and a <see cref="Library"/> object</param>
        /// <param name="documentNode">The <see cref="TreeNode"/> associated to the document to rename</param>
        /// <param name="newName">The new name of the document</param>
        /// <returns>True if document renamed</returns>
        public bool RenameDocument(DocumentSelectionTreeModel libraryTree, TreeNode documentNode, string newName)
        {
            return MoveAndRenameDocument(libraryTree, documentNode, documentNode.Parent, newName);
        }

        /// <summary>
        /// Moves an existing <see cref="TreeNode"/> containing a document to a destination <see cref="TreeNode"/> folder
        /// and rename it
        /// </summary>
        /// <param name="libraryTree">The <see cref="DocumentSelectionTreeModel"/> containing <see cref="TreeView"/> <see cref="TreeNode"/> and a <see cref="Library"/> object</param>
        /// <param name="documentNode">The <see cref="TreeNode"/> associated to the document to move and rename</param>
        /// <param name="targetNode">The destination <see cref="TreeNode"/></param>
        /// <param name="newName">The new name of the document</param>
        /// <returns>True if document moved and renamed</returns>
        public bool MoveAndRenameDocument(DocumentSelectionTreeModel libraryTree, TreeNode documentNode,
            TreeNode targetNode, string newName)
        {
            if (libraryTree == null || !DocumentSelectionTreeModel.IsDocumentNode(documentNode)
                || !DocumentSelectionTreeModel.IsFolderNode(targetNode))
            {
                return false;
            }

            var docTag = documentNode.Tag as DocumentTreeTag;
            var folderTag = targetNode.Tag as FolderTreeTag;

            var helper = DocumentLibraryUtil.Instance;

            var moved = helper.MoveAndRenameDocument(libraryTree.Library, docTag.LibraryDocument,
                folderTag.LibraryFolder, newName, true, true);

            if (moved)
            {
                if (documentNode.Parent != targetNode)
                {
                    libraryTree.MoveDocumentNode(documentNode, folderTag.LibraryFolder);
                }

                DocumentSelectionTreeModel.UpdateNode(documentNode, documentNode.Tag);
            }

            return moved;
        }

        /// <summary>
        /// Copy a document at a specific destination
        /// </summary>
        /// <param name="libraryTree">The <see cref="DocumentSelectionTreeModel"/> containing <see cref="TreeView"/> <see cref="TreeNode"/> and a <see cref="Library"/> object</param>
        /// <param name="documentNode">The <see cref="TreeNode"/> associated to an existing document</param>
        /// <param name="targetNode">The destination where we want to copy the document</param>
        /// <param name="newName">The new name which will be given to the document</param>
        /// <returns>The <see cref="TreeNode"/> associated to the copied document</returns>
        public TreeNode CopyDocument(DocumentSelectionTreeModel libraryTree, TreeNode documentNode,
            TreeNode targetNode, string newName)
        {
            if (libraryTree == null || !DocumentSelectionTreeModel.IsDocumentNode(documentNode)
                || !DocumentSelectionTreeModel.IsFolderNode(targetNode))
            {
                return null;
            }

            var docTag = documentNode.Tag as DocumentTreeTag;
            var folderTag = targetNode.Tag as FolderTreeTag;

            LibraryDocument newDoc = null;

            newDoc = DocumentLibraryUtil.Instance.CopyDocument(libraryTree.Library, docTag.LibraryDocument,
                folderTag.LibraryFolder, newName, true);

            if (newDoc == null) //not copied
            {
                return null;
            }

            var newDocNode = DocumentSelectionTreeModel.CreateDocumentNode(newDoc, null);
            libraryTree.AddToFolder(newDocNode, targetNode);
            return newDocNode;
        }

        /// <summary>
        /// Loads a document in memory
        /// </summary>
        /// <param name="libraryTree">The <see cref="DocumentSelectionTreeModel"/> containing <see cref="TreeView"/> <see cref="TreeNode"/> and a <see cref="Library"/> object</param>
        /// <param name="documentNode">The <see cref="TreeNode"/> associated to an existing document</param>
        /// <returns>True if successfully loaded</returns>
        public bool LoadDocument(DocumentSelectionTreeModel libraryTree, TreeNode documentNode)
        {
            if (libraryTree == null || !DocumentSelectionTreeModel.IsDocumentNode(documentNode))
            {
                return false;
            }

            var docTag = documentNode.Tag as DocumentTreeTag;

            if (docTag.DocumentPackage == null)
            {
                docTag.DocumentPackage = DocumentLibraryUtil.GetDocumentPackage(docTag.LibraryDocument);
            }

            return docTag.DocumentPackage != null;
        }

        /// <summary>
        /// Export a document to a folder
        /// </summary>
        /// <param name="libraryTree">The <see cref="DocumentSelectionTreeModel"/> containing <see cref="TreeView"/> <see cref="TreeNode"/> and a <see cref="Library"/> object</param>
        /// <param name="documentNode">The <see cref="TreeNode"/> associated to an existing document</param>
        /// <param name="rootFolder">The destination export folder</param>
        /// <returns>The <see cref="OpenSaveEntry"/> containing the folder where the content of the document has been saved.
        /// May be null if something failed</returns>
        public OpenSaveEntry ExportDocumentToFolder(DocumentSelectionTreeModel libraryTree,
            TreeNode documentNode, string rootFolder)
        {
            if (libraryTree == null || !DocumentSelectionTreeModel.IsDocumentNode(documentNode))
            {
                return null;
            }

            //load it first if not yet loaded
            if (!LoadDocument(libraryTree, documentNode))
            {
                return null;
            }

            var docTag = documentNode.Tag as DocumentTreeTag;

            return DocumentLibraryUtil.ExportDocumentToLocalFolder(docTag.LibraryDocument,
                docTag.DocumentPackage, rootFolder);
        }

        /// <summary>
        /// Tries to lock a document (if not already)
        /// </summary>
        /// <param name="libraryTree">The <see cref="DocumentSelectionTreeModel"/> containing <see cref="TreeView"/> <see cref="TreeNode"/> and a <see cref="Library"/> object</param>
        /// <param name="documentNode">The <see cref="TreeNode"/> of the document to lock</param>
        /// <param name="elementOutOfDate">Boolean set to true if document out of date</param>
        /// <returns>True for success</returns>
        public bool TryLockDocument(DocumentSelectionTreeModel libraryTree, ref TreeNode documentNode, ref bool elementOutOfDate)
        {
            if (libraryTree == null || !DocumentSelectionTreeModel.IsDocumentNode(documentNode))
            {
                return false;
            }

            var docTag = documentNode.Tag as LibraryEntryTreeTag;
            var libDoc = docTag.LibraryDocument;

            //lock documents
            DocumentLibraryUtil.TryLockDocument(ref libDoc, ref elementOutOfDate); 

            if (elementOutOfDate) //update or remove documentnode
            {
                var package = DocumentLibraryUtil.GetDocumentPackage(libDoc);

                DocumentSelectionTreeModel.UpdateDocumentNode(documentNode, libDoc, package);
            }

            return true;
        }

        /// <summary>
        /// Saves a new versions of a document by using the current document content
        /// </summary>
        /// <param name="libraryTree">The <see cref="DocumentSelectionTreeModel"/> containing <see cref="TreeView"/> <see cref="TreeNode"/> and a <see cref="Library"/> object</param>
        /// <param name="documentNode">The <see cref="TreeNode"/> associated to an existing document</param>
        /// <param name="serverCommitEntry">Log information to keep track of document modification</param>
        /// <returns>True if successfully saved</returns>
        public bool SaveDocumentVersion(DocumentSelectionTreeModel libraryTree, TreeNode documentNode,
            ServerCommitEntry serverCommitEntry)
        {
            if (libraryTree == null || !DocumentSelectionTreeModel.IsDocumentNode(documentNode))
            {
                return false;
            }

            var docTag = documentNode.Tag as DocumentTreeTag;

            var doc = docTag != null? docTag.LibraryDocument : null;

            return DocumentLibraryUtil.SaveDocumentPackage(libraryTree.Library, doc, docTag.DocumentPackage, serverCommitEntry);
        }

        #endregion

        #region Node operations

        /// <summary>
        /// Renames the document or folder of a node in the library, and the node once renamed.
        /// </summary>
        /// <param name="libraryTree">The <see cref="DocumentSelectionTreeModel"/> holding the node</param>
        /// <param name="node">The node of the document or folder</param>
        /// <param name="newName">The new name</param>
        /// <returns>True when renamed</returns>
        public static bool RenameNode(DocumentSelectionTreeModel libraryTree, TreeNode node, string newName)
        {
            bool renamed = false;
            if (DocumentSelectionTreeModel.IsLibraryEntryNode(node))
            {
                renamed = DocumentSelectionTreeModelUtilProvider.RenameDocument(libraryTree, node, newName);
            }
            else if (DocumentSelectionTreeModel.IsFolderNode(node))
            {
                var folder = (node.Tag as FolderTreeTag).LibraryFolder;
                folder.Name = newName;
                renamed = DocumentLibraryUtil.RenameFolder(libraryTree.Library, folder, true);
            }

            if (renamed)
            {
                node.Text = newName;
            }
            return renamed;
        }

        /// <summary>
        /// Moves the document or folder of a node into the folder of another node.
        /// </summary>
        /// <param name="libraryTree">The <see cref="DocumentSelectionTreeModel"/> holding the nodes</param>
        /// <param name="node">The node moved</param>
        /// <param name="targetNode">The target node (a folder, or a node inside it)</param>
        /// <returns>True when moved</returns>
        public static bool MoveNode(DocumentSelectionTreeModel libraryTree, TreeNode node, TreeNode targetNode)
        {
            TreeNode folderNode = DocumentSelectionTreeModel.FindFolderNode(targetNode);
            if (node == null || folderNode == null || node == folderNode || node.Parent == folderNode)
            {
                return false;
            }

            if (DocumentSelectionTreeModel.IsLibraryEntryNode(node))
            {
                return DocumentSelectionTreeModelUtilProvider.MoveDocument(libraryTree, node, folderNode);
            }
            return DocumentSelectionTreeModel.IsFolderNode(node) && MoveFolder(libraryTree, node, folderNode);
        }

        /// <summary>
        /// Copies the document or folder of a node into the folder of another node (under a free name there).
        /// </summary>
        /// <param name="libraryTree">The <see cref="DocumentSelectionTreeModel"/> holding the nodes</param>
        /// <param name="node">The node copied</param>
        /// <param name="targetNode">The target node (a folder, or a node inside it)</param>
        /// <returns>True when copied</returns>
        public static bool CopyNode(DocumentSelectionTreeModel libraryTree, TreeNode node, TreeNode targetNode)
        {
            TreeNode folderNode = DocumentSelectionTreeModel.FindFolderNode(targetNode);
            if (node == null || folderNode == null || node == folderNode)
            {
                return false;
            }

            if (DocumentSelectionTreeModel.IsLibraryEntryNode(node))
            {
                return DocumentSelectionTreeModelUtilProvider.CopyDocument(libraryTree, node, folderNode, node.Text) != null;
            }
            return DocumentSelectionTreeModel.IsFolderNode(node) && CopyFolder(libraryTree, node, folderNode, node.Text) != null;
        }

        #endregion

        #region Folder operations

        /// <summary>
        /// Moves an existing <see cref="TreeNode"/> containing a folder to a destination <see cref="TreeNode"/>
        /// </summary>
        /// <param name="libraryTree">The <see cref="DocumentSelectionTreeModel"/> containing <see cref="TreeView"/> <see cref="TreeNode"/> and a <see cref="Library"/> object</param>
        /// <param name="folderNode">The <see cref="TreeNode"/> associated to the folder to move</param>
        /// <param name="targetNode">The destination <see cref="TreeNode"/></param>
        /// <returns>True if the folder has been moved</returns>
        public static bool MoveFolder(DocumentSelectionTreeModel libraryTree, TreeNode folderNode,
            TreeNode targetNode)
        {
            if (libraryTree == null || !DocumentSelectionTreeModel.IsFolderNode(folderNode))
            {
                return false;
            }

            var folderTag = folderNode.Tag as FolderTreeTag;

            var targetFolderTag = DocumentSelectionTreeModel.IsFolderNode(targetNode)
                ? targetNode.Tag as FolderTreeTag
                : null;

            var moved = DocumentLibraryUtil.MoveFolder(libraryTree.Library, folderTag.LibraryFolder,
                targetFolderTag != null ? targetFolderTag.LibraryFolder : null, true);

            if (moved)
            {
                if (targetNode == null || folderNode.Parent != targetNode)
                {
                    libraryTree.MoveFolderNode(folderNode, targetFolderTag != null ? targetFolderTag.LibraryFolder : null);
                }
            }

            return moved;
        }

        /// <summary>
        /// Copy a folder and its content at a specific destination
        /// </summary>
        /// <param name="libraryTree">The <see cref="DocumentSelectionTreeModel"/> containing <see cref="TreeView"/> <see cref="TreeNode"/> and a <see cref="Library"/> object</param>
        /// <param name="folderNode">The <see cref="TreeNode"/> associated to an existing folder</param>
        /// <param name="targetNode">The destination where we want to copy the folder</param>
        /// <param name="newName">The new name which will be given to the folder</param>
        /// <returns>The <see cref="TreeNode"/> associated to the copied folder</returns>
        public static TreeNode CopyFolder(DocumentSelectionTreeModel libraryTree, TreeNode folderNode,
            TreeNode targetNode, string newName)
        {
            if (libraryTree == null || !DocumentSelectionTreeModel.IsFolderNode(folderNode) ||
                !DocumentSelectionTreeModel.IsFolderNode(targetNode))
            {
                return null;
            }

            var folderTag = folderNode.Tag as FolderTreeTag;
            var toFolderTag = targetNode.Tag as FolderTreeTag;

            LibraryFolder newFolder = DocumentLibraryUtil.CopyFolder(libraryTree.Library,
                folderTag.LibraryFolder, toFolderTag.LibraryFolder, newName, true);

            if (newFolder == null) //operation failed
            {
                return null;
            }

            //creates and add the node to the tree
            //As we don't know which children exist, just add a dummy treenode to allow expansion + lazy load
            return libraryTree.CreateFolderNode(newFolder, targetNode, true);
        }
        #endregion
        #region Unlock / discard operations

        /// <summary>
        /// Unlocks all <see cref="LibraryDocument"/> associated to treeNodes in state lock
        /// </summary>
        /// <param name="libraryTree">The <see cref="DocumentSelectionTreeModel"/> containing <see cref="TreeView"/> <see cref="TreeNode"/> and a <see cref="Library"/> object</param>
        /// <param name="documentNodes">The list of <see cref="TreeNode"/>s containing a <see cref="LibraryDocument"/></param>
        /// <returns>
        /// True if unlocked succeeded
        /// </returns>
        public static bool UnlockDocuments(DocumentSelectionTreeModel libraryTree, List<TreeNode> documentNodes)
        {
            if (libraryTree == null)
            {
                return false;
            }

            var docList = new List<LibraryDocument>();
            foreach (var documentNode in documentNodes)
            {
                if (DocumentSelectionTreeModel.IsLibraryEntryNode(documentNode))
                {
                    var libraryDocument = (documentNode.Tag as LibraryEntryTreeTag).LibraryDocument;
                    if (libraryDocument != null)
                    {
                        docList.Add(libraryDocument);
                    }
                }
            }

            return DocumentLibraryUtil.UnlockDocuments(docList);
        }

        #endregion
    }
}

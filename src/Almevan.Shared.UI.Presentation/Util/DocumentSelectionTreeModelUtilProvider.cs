using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation.Util
{
    /// <summary>
    /// Handles the <see cref="DocumentPackageType"/> operations through the instance of <see cref="IDocumentSelectionTreeModelUtilProvider"/>
    /// </summary>
    public class DocumentSelectionTreeModelUtilProvider
    {
        #region Private fields

        private static Dictionary<DocumentPackageType, Type> _providers;
        #endregion

        #region Private accessors

        private static Dictionary<DocumentPackageType, Type> Providers
        {
            get
            {
                if (_providers == null)
                {
                    _providers = new Dictionary<DocumentPackageType, Type>();
                }

                return _providers;
            }
        }
        #endregion
        #region Public static methods
        /// <summary>
        /// Adds a new provider instance for the given <see cref="DocumentPackageType"/>
        /// </summary>
        /// <param name="type">The <see cref="DocumentPackageType"/></param>
        /// <param name="provider">The associated instance</param>
        public static void AddProvider(DocumentPackageType type, Type provider)
        {
            if (provider != null && !Providers.ContainsKey(type))
            {
                Providers[type] = provider;
            }
        }
        #endregion
        #region Import, delete, Load, Save ...

        /// <summary>
        /// Imports and add a document file to a Tree which is displaying a <see cref="Library"/>
        /// This operation will update as well the <see cref="Library.LibraryContainer.Versioning"/> instance
        /// </summary>
        /// <param name="type">The <see cref="DocumentPackageType"/> to compute the right provider instance</param>
        /// <param name="libraryTree">The <see cref="DocumentSelectionTreeModel"/> containing
        /// <see cref="TreeView"/> <see cref="TreeNode"/> and a <see cref="Library"/> object</param>
        /// <param name="parentNode">The parent node where we want to import the newly created node</param>
        /// <param name="fileInfo">The <see cref="FileInfo"/> of the document to import. 
        /// The associated document can get imported and added in the <see cref="Library"/></param>
        /// <returns>The <see cref="TreeNode"/> (same <see cref="TreeView"/>) corresponding to the imported document</returns>
        public static TreeNode ImportDocument(DocumentPackageType type, DocumentSelectionTreeModel libraryTree, 
            TreeNode parentNode, FileInfo fileInfo)
        {
            return GetProvider(type).ImportDocument(libraryTree, parentNode, fileInfo);
        }

        /// <summary>
        /// Imports a document as a shortcut file to a Tree which is displaying a <see cref="Library"/>
        /// This operation will update as well the <see cref="Library.LibraryContainer.Versioning"/> instance
        /// </summary>
        /// <param name="type">The <see cref="DocumentPackageType"/> to compute the right provider instance</param>
        /// <param name="libraryTree">The <see cref="DocumentSelectionTreeModel"/> containing
        /// <see cref="TreeView"/> <see cref="TreeNode"/> and a <see cref="Library"/> object</param>
        /// <param name="parentNode">The parent node where we want to import the newly created node</param>
        /// <param name="fileInfo">The <see cref="FileInfo"/> of the document to shortcut. 
        /// The associated document can get imported and added in the <see cref="Library"/></param>
        /// <returns>The <see cref="TreeNode"/> (same <see cref="TreeView"/>) corresponding to the imported document</returns>
        public static TreeNode AddShortcut(DocumentPackageType type, DocumentSelectionTreeModel libraryTree, 
            TreeNode parentNode, FileInfo fileInfo)
        {
            return GetProvider(type).AddShortcut(libraryTree, parentNode, fileInfo);
        }

        /// <summary>
        /// Replaces a document file with a new one
        /// </summary>
        /// <param name="libraryTree">The <see cref="DocumentSelectionTreeModel"/> containing <see cref="TreeView"/> <see cref="TreeNode"/> and a <see cref="Library"/> object</param>
        /// <param name="documentNode">The <see cref="TreeNode"/> associated to a document element</param>
        /// <param name="fileInfo">The <see cref="FileInfo"/> of the document to import. 
        /// The associated document can get imported and added in the <see cref="Library"/></param>
        public static void ReplaceDocument(DocumentSelectionTreeModel libraryTree, TreeNode documentNode,
            FileInfo fileInfo)
        {

            GetProvider(GetDocumentType(documentNode)).ReplaceDocument(libraryTree, documentNode, fileInfo);
        }

        /// <summary>
        /// Replaces a document shortcut by a new one
        /// </summary>
        /// <param name="libraryTree">The <see cref="DocumentSelectionTreeModel"/> containing <see cref="TreeView"/> <see cref="TreeNode"/> and a <see cref="Library"/> object</param>
        /// <param name="documentNode">The <see cref="TreeNode"/> associated to a document element</param>
        /// <param name="fileInfo">The <see cref="FileInfo"/> of the document to import. 
        /// The associated document can get imported and added in the <see cref="Library"/></param>
        public static void ReplaceShortcut(DocumentSelectionTreeModel libraryTree, TreeNode documentNode,
            FileInfo fileInfo)
        {

            GetProvider(GetDocumentType(documentNode)).ReplaceShortcut(libraryTree, documentNode, fileInfo);
        }

        /// <summary>
        /// Deletes a document file 
        /// </summary>
        /// <param name="libraryTree">The <see cref="DocumentSelectionTreeModel"/> containing <see cref="TreeView"/> <see cref="TreeNode"/> and a <see cref="Library"/> object</param>
        /// <param name="documentNode">The <see cref="TreeNode"/> associated to a document element</param>
        /// <returns>True if document deleted</returns>
        public static bool DeleteDocument(DocumentSelectionTreeModel libraryTree, TreeNode documentNode)
        {
            return GetProvider(GetDocumentType(documentNode)).DeleteDocument(libraryTree, documentNode);
        }

        /// <summary>
        /// Moves an existing <see cref="TreeNode"/> containing a document to a destination <see cref="TreeNode"/> folder
        /// </summary>
        /// <param name="libraryTree">The <see cref="DocumentSelectionTreeModel"/> containing <see cref="TreeView"/> <see cref="TreeNode"/> and a <see cref="Library"/> object</param>
        /// <param name="documentNode">The <see cref="TreeNode"/> associated to the document to move</param>
        /// <param name="parentNode">The destination <see cref="TreeNode"/></param>
        /// <returns>True if document moved</returns>
        public static bool MoveDocument(DocumentSelectionTreeModel libraryTree, TreeNode documentNode,
            TreeNode parentNode)
        {
            return GetProvider(GetDocumentType(documentNode)).MoveDocument(libraryTree, documentNode, parentNode);
        }

        /// <summary>
        /// Rename an existing <see cref="TreeNode"/> containing a document
        /// </summary>
        /// <param name="libraryTree">The <see cref="DocumentSelectionTreeModel"/> containing <see cref="TreeView"/> <see cref="TreeNode"/> and a <see cref="Library"/> object</param>
        /// <param name="documentNode">The <see cref="TreeNode"/> associated to the document to move</param>
        /// <param name="newName">The new name of the document</param>
        /// <returns>True if document renamed</returns>
        public static bool RenameDocument(DocumentSelectionTreeModel libraryTree, TreeNode documentNode,
            string newName)
        {
            return GetProvider(GetDocumentType(documentNode)).RenameDocument(libraryTree, documentNode, newName);
        }

        /// <summary>
        /// Moves an existing <see cref="TreeNode"/> containing a document to a destination <see cref="TreeNode"/> folder
        /// and rename it
        /// </summary>
        /// <param name="libraryTree">The <see cref="DocumentSelectionTreeModel"/> containing <see cref="TreeView"/> <see cref="TreeNode"/> and a <see cref="Library"/> object</param>
        /// <param name="documentNode">The <see cref="TreeNode"/> associated to the document to move</param>
        /// <param name="parentNode">The destination <see cref="TreeNode"/></param>
        /// <param name="newName">The new name of the document</param>
        /// <returns>True if document moved</returns>
        public static bool MoveAndRenameDocument(DocumentSelectionTreeModel libraryTree, TreeNode documentNode,
            TreeNode parentNode, string newName)
        {
            return GetProvider(GetDocumentType(documentNode)).
                MoveAndRenameDocument(libraryTree, documentNode, parentNode, newName);
        }

        /// <summary>
        /// Copy a document at a specific destination
        /// </summary>
        /// <param name="libraryTree">The <see cref="DocumentSelectionTreeModel"/> containing <see cref="TreeView"/> <see cref="TreeNode"/> and a <see cref="Library"/> object</param>
        /// <param name="documentNode">The <see cref="TreeNode"/> associated to an existing document</param>
        /// <param name="parentNode">The destination where we want to copy the document</param>
        /// <param name="newName">The new name which will be given to the document</param>
        /// <returns>The <see cref="TreeNode"/> associated to the copied document</returns>
        public static TreeNode CopyDocument(DocumentSelectionTreeModel libraryTree, TreeNode documentNode,
            TreeNode parentNode, string newName)
        {
            return GetProvider(GetDocumentType(documentNode)).CopyDocument(libraryTree, documentNode, parentNode,
                newName);
        }

        /// <summary>
        /// Loads a document in memory
        /// </summary>
        /// <param name="libraryTree">The <see cref="DocumentSelectionTreeModel"/> containing <see cref="TreeView"/> <see cref="TreeNode"/> and a <see cref="Library"/> object</param>
        /// <param name="documentNode">The <see cref="TreeNode"/> associated to an existing document</param>
        /// <returns>True if successfully loaded</returns>
        public static bool LoadDocument(DocumentSelectionTreeModel libraryTree, TreeNode documentNode)
        {
            return GetProvider(GetDocumentType(documentNode)).LoadDocument(libraryTree, documentNode);
        }

        /// <summary>
        /// Export a document to a folder
        /// </summary>
        /// <param name="libraryTree">The <see cref="DocumentSelectionTreeModel"/> containing <see cref="TreeView"/> <see cref="TreeNode"/> and a <see cref="Library"/> object</param>
        /// <param name="documentNode">The <see cref="TreeNode"/> associated to an existing document</param>
        /// <param name="rootFolder">The destination export folder</param>
        /// <returns>The <see cref="OpenSaveEntry"/> containing the folder where the content of the document has been saved.
        /// May be null if something failed</returns>
        public static OpenSaveEntry ExportDocumentToFolder(DocumentSelectionTreeModel libraryTree,
            TreeNode documentNode, string rootFolder)
        {
            return GetProvider(GetDocumentType(documentNode)).ExportDocumentToFolder(libraryTree, documentNode,
                rootFolder);
        }

        /// <summary>
        /// Tries to lock a document (if not already)
        /// </summary>
        /// <param name="libraryTree">The <see cref="DocumentSelectionTreeModel"/> containing <see cref="TreeView"/> <see cref="TreeNode"/> and a <see cref="Library"/> object</param>
        /// <param name="documentNode">The <see cref="TreeNode"/> of the document to lock (ref because this method also handle out of date figures)</param>
        /// <param name="elementOutOfDate">Boolean set to true if document out of date</param>
        /// <returns>True for success</returns>
        public static bool TryLockDocument(DocumentSelectionTreeModel libraryTree, ref TreeNode documentNode, ref bool elementOutOfDate)
        {
            return GetProvider(GetDocumentType(documentNode)).TryLockDocument(libraryTree, ref documentNode, ref elementOutOfDate);
        }

        /// <summary>
        /// Saves a new version of a document
        /// </summary>
        /// <param name="libraryTree">The <see cref="DocumentSelectionTreeModel"/> containing <see cref="TreeView"/> <see cref="TreeNode"/> and a <see cref="Library"/> object</param>
        /// <param name="documentNode">The <see cref="TreeNode"/> associated to an existing document</param>
        /// <param name="serverCommitEntry">Log entry to keep track of the modification</param>
        /// <returns>True if successfully saved</returns>
        public static bool SaveDocumentVersion(DocumentSelectionTreeModel libraryTree, TreeNode documentNode,
            ServerCommitEntry serverCommitEntry)
        {
            return GetProvider(GetDocumentType(documentNode)).SaveDocumentVersion(libraryTree, documentNode, serverCommitEntry);
        }
        #endregion
        #region Private methods
        private static IDocumentSelectionTreeModelUtilProvider GetProvider(DocumentPackageType type)
        {
            if (!Providers.ContainsKey(type))
            {
                return DocumentSelectionTreeModelUtil.Instance;
            }
            //create instance of provider
            return Activator.CreateInstance(Providers[type]) as IDocumentSelectionTreeModelUtilProvider;
        }

        private static DocumentPackageType GetDocumentType(TreeNode documentNode)
        {
            var libraryEntryTag = documentNode != null ? documentNode.Tag as LibraryEntryTreeTag : null;

            if (libraryEntryTag == null)
            {
                return DocumentPackageType.None;
            }

            return libraryEntryTag.Type;

        }
        #endregion
    }
}

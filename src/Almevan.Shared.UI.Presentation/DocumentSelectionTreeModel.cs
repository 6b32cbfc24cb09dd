/*
 * Builds and keeps up a WinForms tree of a document library. Folder nodes carry a FolderTreeTag
 * and document nodes carry library entry tags, all held in a TreeNodeCollection that is either
 * passed in or taken from a hidden TreeView. CreateTree shows every top-level folder, while
 * BrowseToFolder shows one folder as the only root. Both store the library, preference, filters
 * and root folder, which SortType changes, RefreshLibraryEntries and the add and move methods
 * reuse later. ProcessMainNodeChildrens fills each folder recursively, subfolders first and then
 * filtered documents, and GetLibraryPreference reads expansion state back out so a rebuild can
 * restore it.
 */
using System;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;

using Almevan.Shared.Resources;
using Almevan.Shared.UI.Resources;
using Almevan.Shared.Util;
using Almevan.Shared.UI.Presentation.Util;
using Almevan.ServerAdapter;

namespace Almevan.Shared.UI.Presentation
{
	public class DocumentSelectionTreeModel
	{
		#region Define
		/// <summary>
		/// Tag value of a placeholder first child that IsLoaded treats as a marker for children not
		/// yet loaded.
		/// </summary>
		protected const string NOT_LOADED_TAG = "NotLoaded";
		#endregion

		/// <summary>
		/// Backing collection for RootNodes; when none is supplied, the getter creates it from a
		/// TreeView that nobody displays.
		/// </summary>
		private TreeNodeCollection _rootNodes;
		/// <summary>
		/// Created on first read by the Library getter, so callers such as AddRootFolder never see
		/// null even before CreateTree runs.
		/// </summary>
		private Library _library;
		/// <summary>
		/// Written directly by CreateTree so that building a tree does not persist a setting; only
		/// the SortType setter saves it.
		/// </summary>
		private DocumentLibrarySortType _sortType;

		#region Contructor
		/// <summary>
		/// Default constructor
		/// </summary>
		public DocumentSelectionTreeModel()
		{
			// Reads the persisted sort order and falls back to NameAlphabetically when no setting
			// is stored.
			this._sortType = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<DocumentLibrarySortType>(AppSettingType.SortDocumentLibraryBy, DocumentLibrarySortType.NameAlphabetically);
		}

		/// <summary>
		/// Chains to the default constructor so the persisted sort order is loaded before the node
		/// collection is attached.
		/// </summary>
		public DocumentSelectionTreeModel(TreeNodeCollection rootNodes): this()
		{
			this.RootNodes = rootNodes;
		}

		#endregion

		#region Properties
		public bool IsLibraryLoaded { get; set; }

		public bool IsLibraryChanged { get; set; }

		/// <summary>
		/// Preference passed to the last CreateTree or BrowseToFolder; the one-argument
		/// BrowseToFolder reuses it.
		/// </summary>
		public LibraryPreference LibraryPreference { get; private set; }

		/// <summary>
		/// Document types that ProcessMainNodeChildrens lets into the tree. CreateTree and
		/// BrowseToFolder set it, and a null or empty set there means every DocumentPackageType.
		/// </summary>
		public HashSet<DocumentPackageType> Filters
		{
			get;
			private set;
		}

		/// <summary>
		/// Null after CreateTree (whole-library view) and set by BrowseToFolder (single-folder
		/// view); SortType uses it to pick which of the two to rebuild.
		/// </summary>
		public LibraryFolder RootLibraryFolder
		{
			get; private set;
		}

		public Library Library
		{
			get
			{
				if (this._library == null)
				{
					this._library = new Library();
				}

				return this._library;
			}
			set
			{
				this._library = value;
			}
		}

		public TreeNodeCollection RootNodes
		{
			get
			{
				if (this._rootNodes == null)
				{
					// The TreeView is created only so the collection has an owner; nodes added
					// here are never displayed unless callers reassign RootNodes.
					TreeView view = new TreeView();
					this._rootNodes = view.Nodes;
				}
				return this._rootNodes;
			}
			set
			{
				this._rootNodes = value;
			}
		}

		public DocumentLibrarySortType SortType
		{
			get { return this._sortType; }
			set
			{
				// Assigning the current value does nothing, which avoids saving settings and
				// rebuilding the tree for no change.
				if (this._sortType != value)
				{
					// The field must change before the rebuild because ProcessMainNodeChildrens
					// reads this.SortType for nested folders.
					this._sortType = value;

					ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.SortDocumentLibraryBy, value);
					ApplicationContext.Instance.SaveAppSettings();

					if (this.RootLibraryFolder == null)
					{
						// GetLibraryPreference is evaluated before CreateTree clears the nodes, so
						// the expanded folders in the current tree survive the re-sort. This
						// rebuild passes no document id to hide.
						this.CreateTree(this.Library, null, this.GetLibraryPreference(), this.Filters, this.SortType);
					}
					else
					{
						// Same capture-then-rebuild order for the single-folder view;
						// BrowseToFolder takes its sort order from this.SortType.
						this.BrowseToFolder(this.Library, this.RootLibraryFolder, this.GetLibraryPreference(), this.Filters);
					}
				}
			}
		}
		#endregion

		#region Static methods
		public static bool IsLoaded(TreeNode currentNode)
		{
			// True when there is nothing to load lazily: a null node, no children, or a first
			// child without the NOT_LOADED_TAG string tag. Only a first child tagged exactly
			// "NotLoaded" makes the node count as unloaded.
			return currentNode == null || currentNode.Nodes.Count < 1 || currentNode.FirstNode.Tag == null || currentNode.FirstNode.Tag as string != NOT_LOADED_TAG;
		}

		public static bool IsFolderNode(TreeNode currentNode)
		{
			return currentNode != null && currentNode.Tag is FolderTreeTag;
		}

		public static bool IsLibraryEntryNode(TreeNode currentNode)
		{
			return currentNode != null && currentNode.Tag is LibraryEntryTreeTag;
		}

		public static bool IsDocumentNode(TreeNode currentNode)
		{
			return currentNode != null && currentNode.Tag is DocumentTreeTag;
		}

		/// <summary>
		/// Chooses one status icon by precedence: not saved, then locked, then dirty, then
		/// read-only, else null for no icon. A lock counts only when the adapter uses a server. A
		/// document locked by the current user gets the NotSaved icon and one locked by someone
		/// else gets Locked. A null document reads as saved and clean, so it returns null.
		/// </summary>
		public static Image GetDocumentStatusImage(LibraryDocument libraryDocument)
		{
			Image status = null;

			bool isSaved = libraryDocument != null ? libraryDocument.IsSaved : true;
			bool isDirty = libraryDocument != null ? libraryDocument.IsDirty : false;
			bool locked = libraryDocument != null && Adapter.Instance.UseServer ? libraryDocument.IsLocked : false;
			string owner = libraryDocument != null ? libraryDocument.LockOwner : String.Empty;
			bool isReadOnly = libraryDocument != null ? libraryDocument.IsReadOnly : false;

			if (!isSaved)
			{
				status = ResourceBranding.NotSaved;
			}
			else if (locked)
			{
				status = Adapter.Instance.IsCurrentUser(owner) ? ResourceBranding.NotSaved : ResourceBranding.Locked;
			}
			else if (isDirty)
			{
				status = ResourceBranding.NotSaved;
			}
			else if (isReadOnly)
			{
				status = ResourceBranding.ReadOnly;
			}

			return status;
		}

		public static string GetDocumentToolTip(LibraryDocument libraryDocument)
		{
			if (libraryDocument != null)
			{
				// The lock is attributed to the current user only in server mode; the private
				// overload uses this flag to choose between the generic and the owner-naming lock
				// line.
				bool isLockedByCurrentUser = Adapter.Instance.UseServer && Adapter.Instance.IsCurrentUser(libraryDocument.LockOwner);
				return GetDocumentToolTip(libraryDocument, isLockedByCurrentUser, true);
			}
			else
			{
				return GetGenericDocumentToolTip();
			}
		}

		/// <summary>
		/// Depth-first search that matches library entry nodes by tag Id and descends only into
		/// folder nodes, so the first match in tree order wins. An empty id returns null at once.
		/// </summary>
		public static TreeNode GetElementById(TreeNodeCollection nodes, string elementId)
		{
			if (!String.IsNullOrEmpty(elementId))
			{
				foreach (TreeNode currentNode in nodes)
				{
					if ((currentNode.Tag is LibraryEntryTreeTag) && ((currentNode.Tag as LibraryEntryTreeTag).Id == elementId))
					{
						return currentNode;
					}
					else if (DocumentSelectionTreeModel.IsFolderNode(currentNode))
					{
						TreeNode childNode = DocumentSelectionTreeModel.GetElementById(currentNode.Nodes, elementId);

						if (childNode != null)
						{
							return childNode;
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Looks only at the direct children of currentNode, comparing the tag Name rather than the
		/// node text.
		/// </summary>
		public static TreeNode GetElementByName(TreeNode currentNode, string name)
		{
			if (currentNode != null && !String.IsNullOrEmpty(name))
			{
				foreach (TreeNode child in currentNode.Nodes)
				{
					if ((child.Tag is LibraryEntryTreeTag) && ((child.Tag as LibraryEntryTreeTag).Name == name))
					{
						return child;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Matches root-level folder nodes by the FolderTreeTag Name, without descending.
		/// </summary>
		public static TreeNode GetFolder(TreeNodeCollection nodes, string rootName)
		{
			if (!String.IsNullOrEmpty(rootName))
			{
				foreach (TreeNode currentNode in nodes)
				{
					if (DocumentSelectionTreeModel.IsFolderNode(currentNode) && (currentNode.Tag as FolderTreeTag).Name == rootName)
					{
						return currentNode;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Resolves a slash path one level at a time. For "A/B/C" it finds folder "A" among the
		/// nodes, then recurses with "B/C" in A's children. A name with no slash, a leading slash
		/// or a trailing slash (for example "A/", where index 1 + 1 &gt;= length 2) is matched
		/// whole as a single folder name.
		/// </summary>
		public static TreeNode GetFolder(TreeNodeCollection nodes, string rootName, bool recursively)
		{
			if (String.IsNullOrEmpty(rootName) || !recursively)
			{
				return DocumentSelectionTreeModel.GetFolder(nodes, rootName);
			}
			else
			{
				int separatorIndex = rootName.IndexOf('/');
				if (separatorIndex <= 0 || separatorIndex + 1 >= rootName.Length)
				{
					return DocumentSelectionTreeModel.GetFolder(nodes, rootName);
				}
				else
				{
					string parentRootName = rootName.Substring(0, separatorIndex).Trim('/');
					TreeNode parentNode = DocumentSelectionTreeModel.GetFolder(nodes, parentRootName);
					if (null != parentNode)
					{
						return DocumentSelectionTreeModel.GetFolder(parentNode.Nodes, rootName.Substring(separatorIndex + 1), true);
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Walks from the node itself up through its parents and returns the nearest folder node,
		/// so a folder node returns itself and a document returns its containing folder.
		/// </summary>
		public static TreeNode FindFolderNode(TreeNode currentNode)
		{
			TreeNode result = null;

			if (currentNode != null)
			{
				for (TreeNode parsingNode = currentNode; result == null && parsingNode != null; parsingNode = parsingNode.Parent)
				{
					if (DocumentSelectionTreeModel.IsFolderNode(parsingNode))
					{
						result = parsingNode;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Same upward walk as FindFolderNode, but stops at the first node whose tag is a
		/// DocumentTreeTag.
		/// </summary>
		public static TreeNode FindDocumentNode(TreeNode currentNode)
		{
			TreeNode result = null;

			if (currentNode != null)
			{
				for (TreeNode parsingNode = currentNode; result == null && parsingNode != null; parsingNode = parsingNode.Parent)
				{
					if (DocumentSelectionTreeModel.IsDocumentNode(parsingNode))
					{
						result = parsingNode;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Returns -1 for a null node or a root-level node, because only a node with a parent has a
		/// position here.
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
		/// Acts only on folder nodes and removes them from the owning TreeView's top-level
		/// collection, so it targets main (root) folders.
		/// </summary>
		public static void RemoveMainNode(TreeNode currentNode)
		{
			if (currentNode != null && DocumentSelectionTreeModel.IsFolderNode(currentNode))
			{
				currentNode.TreeView.Nodes.Remove(currentNode);
			}
		}

		/// <summary>
		/// A child node is removed from its parent, a root node from its TreeView, and a detached
		/// node is left as it is.
		/// </summary>
		public static void RemoveNodeFromParentNode(TreeNode currentNode)
		{
			if (currentNode != null)
			{
				if (currentNode.Parent != null)
				{
					currentNode.Parent.Nodes.Remove(currentNode);
				}
				else if (currentNode.TreeView != null)
				{
					currentNode.TreeView.Nodes.Remove(currentNode);
				}
			}
		}

		public static LibraryPreference GetLibraryPreference(TreeNodeCollection nodes)
		{
			LibraryPreference preference = new LibraryPreference();
			// Captures the expansion state as a nested folder list keyed by node text; CreateTree
			// and BrowseToFolder later look folders up by name to re-expand them.
			preference.Folders = DocumentSelectionTreeModel.GetLibraryFolderPreference(nodes);
			return preference;
		}

		/// <summary>
		/// Intended for MouseMove: it shows a tooltip for the library entry under the cursor and
		/// hides it elsewhere. toolTip.Tag remembers the node already shown so the tooltip is not
		/// shown again on every move over the same node.
		/// </summary>
		public static void ManageToolTipText(TreeView trvLibrary, ToolTip toolTip, MouseEventArgs e)
		{
			if (trvLibrary != null && toolTip != null && e != null)
			{
				TreeNode currentNode = trvLibrary.GetNodeAt(e.Location);
				if (DocumentSelectionTreeModel.IsLibraryEntryNode(currentNode))
				{
					Rectangle testToolTipBounds = currentNode.Bounds;
					// Adding the image size to have a better logic:
					if (!String.IsNullOrEmpty(currentNode.ImageKey))
					{
						// The hit box is widened by 10 pixels when the node has an image key, so
						// the area next to the text also counts as over the node.
						testToolTipBounds = new Rectangle(currentNode.Bounds.Location, new Size(currentNode.Bounds.Width + 10, currentNode.Bounds.Height));
					}
					if (!testToolTipBounds.Contains(e.Location))
					{
						toolTip.Hide(trvLibrary);
						toolTip.Tag = null;
					}
					else if (toolTip.Tag != currentNode)
					{
						string tooltipText = DocumentSelectionTreeModel.GetDocumentToolTip((currentNode.Tag as LibraryEntryTreeTag).LibraryDocument);
						// Offsets the tooltip by 10 pixels on each axis so it does not sit under
						// the cursor.
						toolTip.Show(tooltipText, trvLibrary, new Point(e.X + 10, e.Y + 10));
						toolTip.Tag = currentNode;
					}
				}
				else
				{
					toolTip.Hide(trvLibrary);
					toolTip.Tag = null;
				}
			}
		}
		#endregion

		#region Public methods
		public void CreateTree(Library library)
		{
			CreateTree(library, null);
		}

		public void CreateTree(Library library, LibraryPreference libraryPreference)
		{
			CreateTree(library, null, libraryPreference, null, this.SortType);
		}

		public void CreateTree(Library library, LibraryPreference libraryPreference, DocumentPackageType documentTypeToDisplay)
		{
			CreateTree(library, null, libraryPreference, new HashSet<DocumentPackageType> { documentTypeToDisplay }, this.SortType);
		}

		/// <summary>
		/// Only this overload calls Clear first; the full overload clears RootNodes anyway, so the
		/// result is the same.
		/// </summary>
		public void CreateTree(Library library, LibraryPreference libraryPreference, HashSet<DocumentPackageType> documentTypesToDisplay)
		{
			Clear();
			CreateTree(library, null, libraryPreference, documentTypesToDisplay, this.SortType);
		}

		public void CreateTree(Library library, string documentIdToAvoid, LibraryPreference libraryPreference, HashSet<DocumentPackageType> documentTypesToDisplay)
		{
			CreateTree(library, documentIdToAvoid, libraryPreference, documentTypesToDisplay, this.SortType);
		}

		/// <summary>
		/// Rebuilds the whole-library view. It records library, preference, filters and sort order,
		/// clears RootNodes, creates one node per top-level folder in sorted order and fills each
		/// through ProcessMainNodeChildrens. Null filters become every DocumentPackageType. A null
		/// library leaves an empty tree while still marking it loaded.
		/// </summary>
		public void CreateTree(Library library, string documentIdToAvoid, LibraryPreference libraryPreference, HashSet<DocumentPackageType> documentTypesToDisplay, DocumentLibrarySortType sortType)
		{
			this.Library = library;
			this.IsLibraryLoaded = true;
			this.LibraryPreference = libraryPreference;
			this.Filters = documentTypesToDisplay != null ? documentTypesToDisplay : new HashSet<DocumentPackageType>(EnumUtil.GetAll<DocumentPackageType>());
			this._sortType = sortType;
			this.RootLibraryFolder = null;

			this.RootNodes.Clear();

			List<TreeNode> mainNodes = new List<TreeNode>();

			if (library != null)
			{
				List<LibraryFolder> sortedFolders = null;

				if (sortType == DocumentLibrarySortType.DateModifiedAscending || sortType == DocumentLibrarySortType.DateModifiedDescending)
				{
					// Date sorts use ascending LastModifiedDate and then Reverse for descending.
					// Every non-date sort type orders top-level folders by name, reversed only for
					// NameReverseAlphabetically.
					sortedFolders = library.LibraryFolders.OrderBy(entry => entry.LastModifiedDate).ToList();

					if (sortType == DocumentLibrarySortType.DateModifiedDescending)
					{
						sortedFolders.Reverse();
					}
				}
				else
				{
					sortedFolders = library.LibraryFolders.OrderBy(entry => entry.Name).ToList();

					if (sortType == DocumentLibrarySortType.NameReverseAlphabetically)
					{
						sortedFolders.Reverse();
					}
				}

				for (int index = 0; index < sortedFolders.Count; index++)
				{
					LibraryFolder currentLibraryFolder = sortedFolders[index];

					// mainNodes starts empty, so this holds on each pass and every folder gets a
					// new node whose index matches its position in sortedFolders.
					if (mainNodes.Count <= index)
					{
						FolderTreeTag currentFolderTag = new FolderTreeTag(currentLibraryFolder);
						mainNodes.Add(new TreeNode(currentLibraryFolder.Name)
						{
							ImageKey = DocumentPackageType.Folder.ToString(),
							SelectedImageKey = DocumentPackageType.Folder.ToString(),
							Tag = currentFolderTag
						});
					}

					// Top-level preferences are looked up by folder name; null means no saved
					// state, so the folder stays collapsed.
					var libraryFolderPreference = libraryPreference != null ? libraryPreference.GetFolder(currentLibraryFolder.Name) : null;

					// First level
					this.ProcessMainNodeChildrens(mainNodes[index], currentLibraryFolder, documentIdToAvoid, libraryFolderPreference, this.Filters, this.SortType);
				}

				// Add all main nodes in their sorted order
				this.RootNodes.AddRange(mainNodes.ToArray());
			}
		}

		public void BrowseToFolder(LibraryFolder folder)
		{
			this.BrowseToFolder(this.Library, folder, this.LibraryPreference, null);
		}

		/// <summary>
		/// Rebuilds the tree with the given folder as the only root, then expands and selects it.
		/// folder must not be null because its name is read directly. Selecting goes through
		/// RootNodes[0].TreeView, so the collection has to belong to a TreeView.
		/// </summary>
		public void BrowseToFolder(Library library, LibraryFolder folder, LibraryPreference libraryPreference, HashSet<DocumentPackageType> filters)
		{
			this.Library = library;
			this.IsLibraryLoaded = true;
			this.LibraryPreference = libraryPreference;
			// A null or empty filter set is widened to every DocumentPackageType value, so an
			// empty set never hides all documents.
			this.Filters = filters != null && filters.Count > 0 ? filters : new HashSet<DocumentPackageType>(CollectionUtil.GetListFromEnumerator<object>(Enum.GetValues(typeof(DocumentPackageType)).GetEnumerator()).Select(p => (DocumentPackageType)p));

			this.RootLibraryFolder = folder;
			this.RootNodes.Clear();

			LibraryFolderPreference libraryFolderPreference = libraryPreference != null ? libraryPreference.GetFolder(folder.Name) : null;

			FolderTreeTag currentFolderTag = new FolderTreeTag(folder);
			this.RootNodes.Add(new TreeNode(folder.Name)
			{
				ImageKey = DocumentPackageType.Folder.ToString(),
				SelectedImageKey = DocumentPackageType.Folder.ToString(),
				Tag = currentFolderTag
			});

			// No document is hidden here, and the sort order comes from this.SortType.
			this.ProcessMainNodeChildrens(this.RootNodes[0], this.RootLibraryFolder, String.Empty, libraryFolderPreference, this.Filters, this.SortType);
			this.RootNodes[0].Expand();
			this.RootNodes[0].TreeView.SelectedNode = this.RootNodes[0];
		}

		public TreeNode GetElementById(string elementId)
		{
			return DocumentSelectionTreeModel.GetElementById(this.RootNodes, elementId);
		}

		/// <summary>
		/// The root name is resolved as a slash path through GetFolder, and then only that folder's
		/// direct children are searched by tag Name.
		/// </summary>
		public TreeNode GetElementByRootNameAndName(string rootName, string name)
		{
			TreeNode folderNode = DocumentSelectionTreeModel.GetFolder(this.RootNodes, rootName, true);
			if (folderNode != null)
			{
				foreach (TreeNode child in folderNode.Nodes)
				{
					if ((child.Tag is LibraryEntryTreeTag) && ((child.Tag as LibraryEntryTreeTag).Name == name))
					{
						return child;
					}
				}
			}

			return null;
		}

		public TreeNode GetFolder(string rootName, bool recursively)
		{
			return DocumentSelectionTreeModel.GetFolder(this.RootNodes, rootName, recursively);
		}

		/// <summary>
		/// Moves a document node under the folder found by the destination's root-and-name path.
		/// Nothing happens if the node has no parent or the folder node is not found. The
		/// destination is looked up before the node is removed, so a failed lookup leaves the tree
		/// unchanged.
		/// </summary>
		public void MoveDocumentNode(TreeNode currentNode, LibraryFolder parentDestination)
		{
			if (currentNode != null && currentNode.Parent != null && parentDestination != null)
			{
				TreeNode destinationNode = DocumentSelectionTreeModel.FindFolderNode(this.RootNodes, parentDestination.GetRootNameAndName());

				if (destinationNode != null)
				{
					currentNode.Parent.Nodes.Remove(currentNode);

					// Insert the node AFTER the last folder but BEFORE the first alphabetically sorted document
					int insertIndex = 0;
					// Folders and documents that sort at or before the moved name are skipped. For
					// children [folder A, doc "b", doc "d"] and moved "c", the index goes past A
					// (1) and "b" (2), then stops at "d", so "c" goes in at 2.
					for (int index = 0; index < destinationNode.Nodes.Count; index++)
					{
						if (!DocumentSelectionTreeModel.IsFolderNode(destinationNode.Nodes[index]) && (String.Compare(destinationNode.Nodes[index].Text, currentNode.Text) > 0))
						{
							break;
						}
						insertIndex++;
					}
					if (insertIndex < destinationNode.Nodes.Count)
					{
						destinationNode.Nodes.Insert(insertIndex, currentNode);
					}
					else
					{
						destinationNode.Nodes.Add(currentNode);
					}
				}
			}
		}

		/// <summary>
		/// Detaches the folder node from its parent or the root collection, then reinserts it with
		/// AddFolderNode. When there is no destination, or its path is not found, destinationNode
		/// is null and the root-level rules in AddFolderNode apply.
		/// </summary>
		public void MoveFolderNode(TreeNode currentNode, LibraryFolder parentDestination)
		{
			if (currentNode != null)
			{
				TreeNode destinationNode = parentDestination != null ? DocumentSelectionTreeModel.FindFolderNode(this.RootNodes, parentDestination.GetRootNameAndName()) : null;
				if (currentNode.Parent != null)
				{
					currentNode.Parent.Nodes.Remove(currentNode);
				}
				else
				{
					this.RootNodes.Remove(currentNode);
				}
				this.AddFolderNode(currentNode, destinationNode);
			}
		}

		/// <summary>
		/// Builds a DocumentTreeTag node for the document and places it in sorted position; a null
		/// document returns null and adds nothing.
		/// </summary>
		public TreeNode AddToFolder(LibraryDocument libraryDocument, DocumentPackage documentPackage, TreeNode parentNode)
		{
			TreeNode currentNode = null;

			if (libraryDocument != null)
			{
				currentNode = DocumentSelectionTreeModel.CreateDocumentNode(libraryDocument, documentPackage);
				AddToFolder(currentNode, parentNode);
			}

			return currentNode;
		}

		/// <summary>
		/// Creates a folder node and places it with AddFolderNode before filling it, so children
		/// are added to a node that is already in place. A null folder or empty name returns null.
		/// </summary>
		public TreeNode CreateFolderNode(LibraryFolder folder, TreeNode parentNode, bool createChildren)
		{
			TreeNode currentNode = null;

			if (folder != null && !String.IsNullOrEmpty(folder.Name))
			{
				// Create Folde Node
				FolderTreeTag folderTreeTag = new FolderTreeTag(folder);

				currentNode = new TreeNode(folder.Name)
				{
					ImageKey = DocumentPackageType.Folder.ToString(),
					SelectedImageKey = DocumentPackageType.Folder.ToString(),
					Tag = folderTreeTag
				};
				this.AddFolderNode(currentNode, parentNode);

				// Add subfolders and documents if asked
				if (createChildren)
				{
					// With createChildren set, subfolders are created recursively. Documents are
					// then appended in the folder's own order, without the Filters check or sort
					// that ProcessMainNodeChildrens applies.
					foreach (LibraryFolder subFolder in folder.LibraryFolders)
					{
						CreateFolderNode(subFolder, currentNode, createChildren);
					}

					foreach (LibraryDocument libraryDocument in folder.LibraryDocuments)
					{
						LibraryEntryTreeTag libraryEntryTagTag = LibraryEntryTreeTagProvider.CreateTreeTag(libraryDocument, libraryDocument.Type);
						TreeNode libraryEntryNode = CreateLibraryEntryNode(libraryDocument, libraryEntryTagTag, null);
						currentNode.Nodes.Add(libraryEntryNode);
					}
				}

				currentNode.Collapse();
			}

			return currentNode;
		}

		public void Clear()
		{
			this.RootNodes.Clear();
		}

		public LibraryPreference GetLibraryPreference()
		{
			return DocumentSelectionTreeModel.GetLibraryPreference(this.RootNodes);
		}

		public bool RefreshLibraryEntries(bool forceRefresh)
		{
			return RefreshLibraryEntries(this.Library, forceRefresh);
		}

		/// <summary>
		/// Merges lock, date and name state from the given library into the existing nodes without
		/// rebuilding them, and returns whether any lock owner changed. The library's owner and
		/// manager flags are copied onto this.Library, which is the instance the permission checks
		/// read.
		/// </summary>
		public bool RefreshLibraryEntries(Library library, bool forceRefresh)
		{
			bool lockChanged = false;

			if (library != null)
			{
				this.Library.IsLibraryOwner = library.IsLibraryOwner;
				this.Library.IsLibraryManager = library.IsLibraryManager;

				List<LibraryDocument> libraryDocuments = library.GetAllLibraryDocuments();
				// Documents with an empty id are skipped, and a later document with a duplicate id
				// replaces the earlier one in the map.
				Dictionary<string, LibraryDocument> libraryDocumentsById = new Dictionary<string, LibraryDocument>();
				foreach (LibraryDocument libraryDocument in libraryDocuments)
				{
					if (!String.IsNullOrEmpty(libraryDocument.Id))
					{
						libraryDocumentsById[libraryDocument.Id] = libraryDocument;
					}
				}

				RefreshLibraryEntries(this.RootNodes, libraryDocumentsById, ref lockChanged);
				// The whole TreeView is repainted only when forced or when a lock changed, so
				// status icons update, and only if the tree has a root node.
				if ((forceRefresh | lockChanged) && this.RootNodes.Count > 0)
				{
					this.RootNodes[0].TreeView.Invalidate(true);
				}
			}
			return lockChanged;
		}

		/// <summary>
		/// Add in the parentNode according to this algorithm
		/// 1) A document is placed after the folders, alphabetically before the first document with a greater name
		///	2) A folder is placed alphabetically before the first node with a greater name
		/// </summary>
		/// <param name="nodeToAdd"></param>
		/// <param name="parentNode"></param>
		public void AddToFolder(TreeNode nodeToAdd, TreeNode parentNode)
		{
			bool isFolderNode = DocumentSelectionTreeModel.IsFolderNode(nodeToAdd);
			if (nodeToAdd != null && DocumentSelectionTreeModel.IsFolderNode(parentNode))
			{
				// Find the good position
				int insertIndex = 0;
				for (int index = 0; index < parentNode.Nodes.Count; index++)
				{
					if ((isFolderNode || !DocumentSelectionTreeModel.IsFolderNode(parentNode.Nodes[index])) && (String.Compare(parentNode.Nodes[index].Text, nodeToAdd.Text) > 0))
					{
						break;
					}
					insertIndex++;
				}
				// Insert it
				if (insertIndex < parentNode.Nodes.Count)
				{
					parentNode.Nodes.Insert(insertIndex, nodeToAdd);
				}
				else
				{
					parentNode.Nodes.Add(nodeToAdd);
				}
			}
		}

		/// <summary>
		/// Takes the localized default name, makes it unique in the library, and creates a root
		/// folder; AddFolder then requires the user to be library manager, because a null parent
		/// has no folder manager.
		/// </summary>
		public TreeNode AddRootFolder()
		{
			string newFolderName = ResourceUtil.GetResource(Resource.ResourceManager, "namNewRootFolderName");
			newFolderName = this.Library.GetUnusedName(newFolderName);
			return AddFolder(newFolderName, null, null);
		}

		/// <summary>
		/// Adds a subfolder under a folder node whose tag has a LibraryFolder and is writable or
		/// the user is library manager. An empty name takes the localized default. Returns null if
		/// the parent fails these checks.
		/// </summary>
		public TreeNode AddSubFolder(TreeNode parentNode, string newFolderName, bool createIfAlreadyExist)
		{
			TreeNode folderNode = null;

			if (DocumentSelectionTreeModel.IsFolderNode(parentNode))
			{
				FolderTreeTag parentFolderTag = parentNode.Tag as FolderTreeTag;

				if (parentFolderTag.LibraryFolder != null && (!parentFolderTag.IsReadOnly || this.Library.IsLibraryManager))
				{
					newFolderName = String.IsNullOrEmpty(newFolderName) ? ResourceUtil.GetResource(Resource.ResourceManager, "namNewSubFolderName") : newFolderName;

					// Check if a folder with the same name is already there, if we do not want to create it
					TreeNode existingNode = CollectionUtil.GetListFromEnumerator<TreeNode>(parentNode.Nodes.GetEnumerator()).FirstOrDefault(p => DocumentSelectionTreeModel.IsFolderNode(p) && p.Text == newFolderName);
					// When duplicates are not wanted, an existing folder child whose text matches
					// is returned as it is. Otherwise the name is made unique inside the parent
					// LibraryFolder before creating.
					if (!createIfAlreadyExist && existingNode != null)
					{
						return existingNode;
					}
					else
					{
						newFolderName = parentFolderTag.LibraryFolder.GetUnusedName(newFolderName);
						folderNode = AddFolder(newFolderName, parentFolderTag.LibraryFolder, parentNode);
						// Expands the parent so the new folder can be seen.
						parentNode.Expand();
					}
				}
			}

			return folderNode;
		}

		/// <summary>
		/// Creates the folder in the library model through DocumentLibraryUtil first, then builds
		/// its node without children. Library managers may add anywhere; others need folder-manager
		/// rights on the nearest folder to parentNode.
		/// </summary>
		public TreeNode AddFolder(string newFolderName, LibraryFolder parentFolder, TreeNode parentNode)
		{
			TreeNode folderNode = null;
			if (!String.IsNullOrEmpty(newFolderName))
			{
				if (this.Library.IsLibraryManager || DocumentSelectionTreeModel.IsCurrentUserFolderManager(parentNode))
				{
					if (!String.IsNullOrEmpty(newFolderName))
					{
						LibraryFolder folder = DocumentLibraryUtil.CreateFolder(this.Library, parentFolder, newFolderName);
						folderNode = CreateFolderNode(folder, parentNode, false);
					}
				}
			}

			return folderNode;
		}

		/// <summary>
		/// Adds the package to the folder's LibraryFolder in the model, then inserts a matching
		/// node in sorted position; returns null when parentNode is not a folder node.
		/// </summary>
		public TreeNode AddDocumentToFolder(TreeNode parentNode, string id, string name, DocumentPackage documentPackage)
		{
			if (!DocumentSelectionTreeModel.IsFolderNode(parentNode))
			{
				return null;
			}

			LibraryFolder libraryFolder = (parentNode.Tag as FolderTreeTag).LibraryFolder;
			LibraryDocument libraryDocument = DocumentLibraryUtil.AddDocumentPackageToFolder(this.Library, libraryFolder, id, name, documentPackage, true);
			return this.AddToFolder(libraryDocument, documentPackage, parentNode);
		}

		public bool TryLockDocument(TreeNode documentNode, ref bool elementOutOfDate)
		{
			if (!DocumentSelectionTreeModel.IsLibraryEntryNode(documentNode))
			{
				return false;
			}

			// Only library entry nodes are passed on; the node goes by reference so the provider
			// can replace it, and elementOutOfDate can come back set.
			return DocumentSelectionTreeModelUtilProvider.TryLockDocument(this, ref documentNode, ref elementOutOfDate);
		}

		public bool UnlockDocuments(List<TreeNode> documentNodes)
		{
			return DocumentSelectionTreeModelUtil.UnlockDocuments(this, documentNodes);
		}

		public void SelectFirstNode()
		{
			// Relies on the first root node belonging to a TreeView, because selection is set
			// through that view.
			if (RootNodes.Count > 0)
			{
				RootNodes[0].TreeView.SelectedNode = RootNodes[0];
			}
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Recurses through folder nodes and updates each library entry tag from the server
		/// document with the same id. isUnLocked is true when the local tag holds a lock owned by
		/// the current user; that local lock then takes priority over server lock and name changes.
		/// </summary>
		private void RefreshLibraryEntries(TreeNodeCollection nodes, Dictionary<string, LibraryDocument> libraryDocumentsById, ref bool lockChanged)
		{
			foreach (TreeNode currentNode in nodes)
			{
				if (DocumentSelectionTreeModel.IsFolderNode(currentNode))
				{
					this.RefreshLibraryEntries(currentNode.Nodes, libraryDocumentsById, ref lockChanged);
				}
				else if (DocumentSelectionTreeModel.IsLibraryEntryNode(currentNode))
				{
					LibraryEntryTreeTag libraryEntryTag = currentNode.Tag as LibraryEntryTreeTag;

					LibraryDocument libraryDocumentToRefreshWith = !String.IsNullOrEmpty(libraryEntryTag.Id) && libraryDocumentsById.ContainsKey(libraryEntryTag.Id) ? libraryDocumentsById[libraryEntryTag.Id] : null;

					bool isUnLocked = libraryEntryTag.IsLocked && Adapter.Instance.IsCurrentUser(libraryEntryTag.LockOwner); // Local modification
					// The icon is refreshed from the local tag on each pass, even when no server
					// document matches.
					string imageName = DocumentSelectionTreeModel.GetImageName(libraryEntryTag.LibraryDocument);
					currentNode.ImageKey = imageName;
					currentNode.SelectedImageKey = imageName;

					// Lock, date and name are merged only for a saved server copy; local-only
					// documents keep their own state.
					if (libraryDocumentToRefreshWith != null && libraryDocumentToRefreshWith.IsSaved)
					{
						// The lock is the current user's either from the local lock, or when the
						// server reports it locked by the current user with a newer modified date
						// than the local copy.
						bool isLockedByMe = isUnLocked || (libraryDocumentToRefreshWith.IsLocked && Adapter.Instance.IsCurrentUser(libraryDocumentToRefreshWith.LockOwner) && libraryDocumentToRefreshWith.LastModifiedDate > libraryEntryTag.LibraryDocument.LastModifiedDate); // Server modification
						bool isLocked = isLockedByMe || (libraryDocumentToRefreshWith.IsLocked && libraryDocumentToRefreshWith.LockOwner != Adapter.Instance.CurrentUserId); // Server modification
						// The owner becomes the current user id, the server's owner for someone
						// else's lock, or null when not locked. Any difference from the previous
						// owner sets lockChanged.
						string lockOwner = isLockedByMe ? Adapter.Instance.CurrentUserId : (isLocked ? libraryDocumentToRefreshWith.LockOwner : null);
						lockChanged = lockChanged || (libraryEntryTag.LibraryDocument.LockOwner != lockOwner);
						libraryEntryTag.LibraryDocument.LockOwner = lockOwner;
						// Keeps the later of the two modified dates, so the local date never moves
						// backwards.
						libraryEntryTag.LibraryDocument.LastModifiedDate = libraryDocumentToRefreshWith.LastModifiedDate > libraryEntryTag.LibraryDocument.LastModifiedDate ? libraryDocumentToRefreshWith.LastModifiedDate : libraryEntryTag.LibraryDocument.LastModifiedDate;

						// The server name is taken only when the user holds no local lock, so a
						// local rename under lock is kept. ResetOldName runs after the rename is
						// applied.
						if (!isUnLocked && libraryEntryTag.LibraryDocument.Name != libraryDocumentToRefreshWith.Name)
						{
							if (currentNode.Text != libraryDocumentToRefreshWith.Name)
							{
								currentNode.Text = libraryDocumentToRefreshWith.Name;
							}
							libraryEntryTag.LibraryDocument.Name = libraryDocumentToRefreshWith.Name;
							libraryEntryTag.LibraryDocument.ResetOldName();
						}
					}
				}
			}
		}

		/// <summary>
		/// With a parent, the folder goes among the leading folder children in alphabetical order
		/// and stops at the first document, so folders stay above documents. Without a parent it is
		/// inserted alphabetically among root nodes, but only if the root is empty, does not hold a
		/// FolderTreeTag, or holds a folder without a parent.
		/// </summary>
		private void AddFolderNode(TreeNode folderNode, TreeNode parentNode)
		{
			// If it is a sub folder
			if (parentNode != null)
			{
				// Find the place to insert it in its brother nodes
				int insertIndex = 0;
				foreach (TreeNode node in parentNode.Nodes)
				{
					if (!DocumentSelectionTreeModel.IsFolderNode(node) || String.Compare(node.Text, folderNode.Text) > 0)
					{
						break;
					}
					insertIndex++;
				}

				if (insertIndex < parentNode.Nodes.Count)
				{
					parentNode.Nodes.Insert(insertIndex, folderNode);
				}
				else
				{
					parentNode.Nodes.Add(folderNode);
				}
			}
			else
			{
				FolderTreeTag firstFolderTag = this.RootNodes.Count > 0 ? this.RootNodes[0].Tag as FolderTreeTag : null;

				// If root folder or if there is no folder in the root node
				if (firstFolderTag == null || (firstFolderTag.LibraryFolder != null && firstFolderTag.LibraryFolder.Parent == null))
				{
					// Find the place to insert it in its brother nodes
					int insertIndex = 0;
					foreach (TreeNode node in this.RootNodes)
					{
						// Find the good position
						if (String.Compare(node.Text, folderNode.Text) > 0)
						{
							break;
						}
						insertIndex++;
					}

					// Insert it
					if (insertIndex < this.RootNodes.Count)
					{
						this.RootNodes.Insert(insertIndex, folderNode);
					}
					else
					{
						this.RootNodes.Add(folderNode);
					}
				}
			}
		}

		/// <summary>
		/// Keeps the node's current LibraryDocument, taken from its DocumentTreeTag, and replaces
		/// only the package.
		/// </summary>
		public static void UpdateDocumentNode(TreeNode currentNode, DocumentPackage documentPackage)
		{
			LibraryDocument libraryDocument = currentNode.Tag is DocumentTreeTag ? (currentNode.Tag as DocumentTreeTag).LibraryDocument : null;
			DocumentSelectionTreeModel.UpdateDocumentNode(currentNode, libraryDocument, documentPackage);
		}

		/// <summary>
		/// Only document nodes are changed; the tag object is updated in place and then passed to
		/// UpdateNode.
		/// </summary>
		public static void UpdateDocumentNode(TreeNode currentNode, LibraryDocument libraryDocument, DocumentPackage documentPackage)
		{
			if (DocumentSelectionTreeModel.IsDocumentNode(currentNode))
			{
				DocumentTreeTag documentTag = currentNode.Tag as DocumentTreeTag;

				documentTag.DocumentPackage = documentPackage;
				documentTag.LibraryDocument = libraryDocument;

				DocumentSelectionTreeModel.UpdateNode(currentNode, documentTag);
			}
		}

		public static void UpdateNode(TreeNode currentNode, object tagContent)
		{
			// Content is applied only when the new tag has exactly the same runtime type as the
			// current tag.
			if (currentNode != null && currentNode.Tag != null && tagContent != null && currentNode.Tag.GetType().Equals(tagContent.GetType()))
			{
				DocumentSelectionTreeModel.UpdateDocumentNodeContent(currentNode, tagContent as LibraryEntryTreeTag);
			}
		}

		/// <summary>
		/// The icon is recomputed only when the displayed name changes; the tag is always
		/// reassigned.
		/// </summary>
		private static void UpdateDocumentNodeContent(TreeNode currentNode, LibraryEntryTreeTag libraryEntryTag)
		{
			if (currentNode.Text != libraryEntryTag.Name)
			{
				currentNode.Text = libraryEntryTag.Name;

				// Work with treeview imagelist to avoid the hard alignement function in base
				string imageName = DocumentSelectionTreeModel.GetImageName(libraryEntryTag.LibraryDocument);

				currentNode.ImageKey = imageName;
				currentNode.SelectedImageKey = imageName;
			}

			currentNode.Tag = libraryEntryTag;
		}

		/// <summary>
		/// Uses the nearest folder at or above the node; with no folder node, including a null
		/// node, the answer is false.
		/// </summary>
		public static bool IsCurrentUserFolderManager(TreeNode currentNode)
		{
			FolderTreeTag folderTag = null;
			TreeNode folderNode = DocumentSelectionTreeModel.FindFolderNode(currentNode);

			if (folderNode != null)
			{
				folderTag = folderNode.Tag as FolderTreeTag;
			}

			return folderTag != null ? folderTag.IsCurrentUserFolderManager : false;
		}

		/// <summary>
		/// Resolves a slash path by matching node text rather than tag names. For "/Root/Sub/",
		/// trimming gives "Root/Sub", the folder "Root" is matched among the nodes, and the search
		/// recurses with "Sub" in its children. A segment that is not found returns null.
		/// </summary>
		public static TreeNode FindFolderNode(TreeNodeCollection nodes, string path)
		{
			path = path.Trim('/');
			string folderName = path;
			bool hasNextFolder = false;

			int separatorIndex = path.IndexOf('/');
			if (separatorIndex > 0 && separatorIndex + 1 < path.Length)
			{
				folderName = path.Substring(0, separatorIndex).Trim('/');
				hasNextFolder = true;
			}

			TreeNode rootNode = nodes.Cast<TreeNode>().Where(n => DocumentSelectionTreeModel.IsFolderNode(n) && n.Text == folderName).FirstOrDefault();

			if (hasNextFolder && rootNode != null)
			{
				rootNode = DocumentSelectionTreeModel.FindFolderNode(rootNode.Nodes, path.Substring(separatorIndex + 1));
			}

			return rootNode;
		}

		/// <summary>
		/// Create the Document node
		/// </summary>
		/// <param name="libraryDocument"></param>
		/// <param name="documentPackage"></param>
		/// <returns></returns>
		public static TreeNode CreateDocumentNode(LibraryDocument libraryDocument, DocumentPackage documentPackage)
		{
			return CreateLibraryEntryNode(libraryDocument, new DocumentTreeTag(libraryDocument, documentPackage), null);
		}

		/// <summary>
		/// Create the library node
		/// </summary>
		/// <param name="libraryDocument"></param>
		/// <param name="tag"></param>
		/// <param name="baseNode"></param>
		/// <returns></returns>
		public static TreeNode CreateLibraryEntryNode(LibraryDocument libraryDocument, LibraryEntryTreeTag tag, TreeNode baseNode)
		{
			// The existing node is reused only when its text already equals the document name;
			// otherwise a new detached node is made. ProcessMainNodeChildrens uses the node's
			// Parent to tell the two cases apart.
			TreeNode node = baseNode;
			if (baseNode == null || baseNode.Text != libraryDocument.Name)
			{
				node = new TreeNode(libraryDocument.Name);
			}

			node.Tag = tag;
			node.Collapse();

			string imageName = DocumentSelectionTreeModel.GetImageName(libraryDocument);

			node.ImageKey = imageName;
			node.SelectedImageKey = imageName;

			return node;
		}

		/// <summary>
		/// Image keys are the type string, with "_Shortcut" appended for shortcuts, and must match
		/// keys in the TreeView's ImageList; a null document gives an empty key.
		/// </summary>
		private static string GetImageName(LibraryDocument libraryDocument)
		{
			if (libraryDocument != null)
			{
				return libraryDocument.IsShortcut ? String.Format("{0}_Shortcut", DocumentPackageTypeUtil.GetString(libraryDocument.Type)) : DocumentPackageTypeUtil.GetString(libraryDocument.Type);
			}
			else
			{
				return String.Empty;
			}
		}

		public static DocumentPackageType GetDocumentPackageType(FileInfo fileInfo)
		{
			// The extension is compared exactly as FileInfo reports it, so only lower-case ".cxp"
			// or ".crx" map to HL7; everything else is Unknown.
			if (fileInfo.Extension == ".cxp" || fileInfo.Extension == String.Format(".{0}", "crx"))
			{
				return DocumentPackageType.HL7;
			}

			return DocumentPackageType.Unknown;
		}

		/// <summary>
		/// Reconciles one folder node's children with its LibraryFolder, reusing existing child
		/// nodes by index. Subfolders take indexes 0 to n-1 and are filled recursively. Documents
		/// that pass the filter and are not the avoided id follow at offset n. Ends by expanding
		/// the node if its preference says so.
		/// </summary>
		private void ProcessMainNodeChildrens(TreeNode currentNode, LibraryFolder currentLibraryFolder, string documentIdToAvoid, LibraryFolderPreference libraryFolderPreference, HashSet<DocumentPackageType> documentTypesToDisplay, DocumentLibrarySortType sortType)
		{
			if (currentNode != null && currentLibraryFolder != null)
			{
				if (currentNode.Text != currentLibraryFolder.Name)
				{
					currentNode.Text = currentLibraryFolder.Name;
				}

				List<LibraryFolder> sortedFolders = null;

				if (sortType == DocumentLibrarySortType.DateModifiedAscending || sortType == DocumentLibrarySortType.DateModifiedDescending)
				{
					// Subfolders use a real ascending or descending order here rather than a
					// reversed list; nested levels receive this.SortType.
					sortedFolders = (sortType == DocumentLibrarySortType.DateModifiedAscending) ? currentLibraryFolder.LibraryFolders.OrderBy(entry => entry.LastModifiedDate).ToList() : currentLibraryFolder.LibraryFolders.OrderByDescending(entry => entry.LastModifiedDate).ToList();
				}
				else
				{
					sortedFolders = (sortType == DocumentLibrarySortType.NameAlphabetically) ? currentLibraryFolder.LibraryFolders.OrderBy(entry => entry.Name).ToList() : currentLibraryFolder.LibraryFolders.OrderByDescending(entry => entry.Name).ToList();
				}

				for (int index = 0; index < sortedFolders.Count; index++)
				{
					TreeNode subNode = null;

					LibraryFolder libraryFolder = sortedFolders[index];
					FolderTreeTag folderTag = new FolderTreeTag(libraryFolder);

					// An existing child at this index is retagged as the folder even if it showed
					// something else before, so the first n children always end up as folders.
					if (currentNode.Nodes.Count > index)
					{
						subNode = currentNode.Nodes[index];
					}
					else
					{
						subNode = new TreeNode(folderTag.Name);
						currentNode.Nodes.Add(subNode);
					}

					subNode.ImageKey = DocumentPackageTypeUtil.GetString(DocumentPackageType.Folder);
					subNode.SelectedImageKey = DocumentPackageTypeUtil.GetString(DocumentPackageType.Folder);
					subNode.Tag = folderTag;

					var subFolderPreference = libraryFolderPreference != null ? libraryFolderPreference.GetFolder(libraryFolder.Name) : null;

					this.ProcessMainNodeChildrens(subNode, libraryFolder, documentIdToAvoid, subFolderPreference, documentTypesToDisplay, this.SortType);
				}

				List<LibraryDocument> sortedLibraryDocuments = null;
				List<TreeNode> newOrderDocumentNodes = new List<TreeNode>();

				// Documents can also be sorted by type. For any sort type not listed,
				// sortedLibraryDocuments stays null.
				if (sortType == DocumentLibrarySortType.DateModifiedAscending || sortType == DocumentLibrarySortType.DateModifiedDescending)
				{
					sortedLibraryDocuments = (sortType == DocumentLibrarySortType.DateModifiedAscending) ? currentLibraryFolder.LibraryDocuments.OrderBy(entry => entry.LastModifiedDate).ToList() : currentLibraryFolder.LibraryDocuments.OrderByDescending(entry => entry.LastModifiedDate).ToList();
				}
				else if (sortType == DocumentLibrarySortType.NameAlphabetically || sortType == DocumentLibrarySortType.NameReverseAlphabetically)
				{
					sortedLibraryDocuments = (sortType == DocumentLibrarySortType.NameAlphabetically) ? currentLibraryFolder.LibraryDocuments.OrderBy(entry => entry.Name).ToList() : currentLibraryFolder.LibraryDocuments.OrderByDescending(entry => entry.Name).ToList();
				}
				else if (sortType == DocumentLibrarySortType.TypeAlphabetically || sortType == DocumentLibrarySortType.TypeReverseAlphabetically)
				{
					sortedLibraryDocuments = (sortType == DocumentLibrarySortType.TypeAlphabetically) ? currentLibraryFolder.LibraryDocuments.OrderBy(entry => entry.Type).ToList() : currentLibraryFolder.LibraryDocuments.OrderByDescending(entry => entry.Type).ToList();
				}

				for (int index = 0; index < sortedLibraryDocuments.Count; index++)
				{
					LibraryDocument libraryDocument = sortedLibraryDocuments[index];

					if (!this.TypeOrExtensionFitCurrentSettings(libraryDocument, documentTypesToDisplay))
					{
						continue;
					}

					if (!String.IsNullOrEmpty(documentIdToAvoid) && libraryDocument.Id == documentIdToAvoid)
					{
						continue;
					}

					TreeNode subNode = null;
					// Document slots start after the folder count, so with 2 subfolders the first
					// document maps to child index 2.
					if (currentNode.Nodes.Count > index + currentLibraryFolder.LibraryFolders.Count)
					{
						subNode = currentNode.Nodes[index + currentLibraryFolder.LibraryFolders.Count];
					}

					LibraryEntryTreeTag libraryEntryTag = LibraryEntryTreeTagProvider.CreateTreeTag(libraryDocument, libraryDocument.Type);
					TreeNode libraryEntryNode = DocumentSelectionTreeModel.CreateLibraryEntryNode(libraryDocument, libraryEntryTag, subNode);

					if (libraryEntryNode != null)
					{
						// A new node (Parent null) takes the place of the old node at the same
						// slot. With no old node it is collected to be appended, so new documents
						// keep their sorted order at the end.
						if (libraryEntryNode.Parent == null || currentNode.Nodes.Count == 0)
						{
							if (subNode != null)
							{
								currentNode.Nodes.Remove(subNode);
								currentNode.Nodes.Insert(index + currentLibraryFolder.LibraryFolders.Count, libraryEntryNode);
							}
							else
							{
								if (libraryEntryNode.Parent != null)
								{
									libraryEntryNode.Parent.Nodes.Remove(libraryEntryNode);
								}
								newOrderDocumentNodes.Add(libraryEntryNode);
							}
						}
					}
				}

				if (newOrderDocumentNodes.Count > 0)
				{
					currentNode.Nodes.AddRange(newOrderDocumentNodes.ToArray());
				}

				// Expansion follows the saved preference only; without one the node keeps its
				// current state.
				if (libraryFolderPreference != null && libraryFolderPreference.IsExpanded)
				{
					currentNode.Expand();
				}
			}
		}

		/// <summary>
		/// A document is shown when its type is in the set, or when its extension is one of the
		/// alternate extensions of any type in the set.
		/// </summary>
		private bool TypeOrExtensionFitCurrentSettings(LibraryDocument libraryDocument, HashSet<DocumentPackageType> documentTypesToDisplay)
		{
			if (documentTypesToDisplay.Contains(libraryDocument.Type))
			{
				return true;
			}

			foreach (var type in documentTypesToDisplay)
			{
				if (DocumentPackageTypeUtil.GetAlternateExtensions(type).Contains(libraryDocument.Extension))
				{
					return true;
				}
			}

			return false;
		}

		private static List<LibraryFolderPreference> GetLibraryFolderPreference(TreeNodeCollection nodes)
		{
			List<LibraryFolderPreference> folderPreferences = new List<LibraryFolderPreference>();
			foreach (TreeNode currentNode in nodes)
			{
				if (DocumentSelectionTreeModel.IsFolderNode(currentNode))
				{
					// A folder counts as expanded only if it has children and is expanded. Only
					// expanded folders record their subfolders, so collapsed branches keep no
					// nested state.
					var folderPreference = new LibraryFolderPreference(currentNode.Text, currentNode.Nodes.Count > 0 && currentNode.IsExpanded);
					folderPreferences.Add(folderPreference);

					if (folderPreference.IsExpanded)
					{
						folderPreference.Folders = GetLibraryFolderPreference(currentNode.Nodes);
					}
				}
			}

			return folderPreferences;
		}

		/// <summary>
		/// The document type line always comes first. Then exactly one of: missing, local-only,
		/// dirty (only without a server), or the detail block. The only caller passes exists as
		/// true, so the missing line is not produced from this file.
		/// </summary>
		private static string GetDocumentToolTip(LibraryDocument libraryDocument, bool isLockedByCurrentUser, bool exists)
		{
			StringBuilder tooltips = new StringBuilder();

			string documentTypeTooltip = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblDocumentType"), DocumentPackageTypeUtil.GetDisplayName(libraryDocument.Type));
			tooltips.AppendLine(documentTypeTooltip);
			if (!exists && libraryDocument.IsSaved)
			{
				string tooltip = ResourceUtil.GetResource(Resource.ResourceManager, "lblDocumentIsMissing");
				tooltips.AppendLine(tooltip);
			}
			else if (!libraryDocument.IsSaved)
			{
				string tooltip = ResourceUtil.GetResource(Resource.ResourceManager, "lblDocumentIsLocalOnly");
				tooltips.AppendLine(tooltip);
			}
			else if (!Adapter.Instance.UseServer && libraryDocument.IsDirty)
			{
				string tooltip = ResourceUtil.GetResource(Resource.ResourceManager, "lblDocumentIsDirty");
				tooltips.AppendLine(tooltip);
			}
			else
			{
				if (libraryDocument.IsReadOnly)
				{
					string tooltip = ResourceUtil.GetResource(Resource.ResourceManager, "lblDocumentIsReadOnly");
					tooltips.AppendLine(tooltip);
				}

				if (libraryDocument.IsLocked)
				{
					string tooltip = String.Empty;
					// The owner is named only when known and not the current user; otherwise the
					// current-user lock text is used.
					if (!String.IsNullOrEmpty(libraryDocument.LockOwner) && !isLockedByCurrentUser)
					{
						tooltip = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblDocumentIsLocked"), libraryDocument.LockOwner);
					}
					else
					{
						tooltip = ResourceUtil.GetResource(Resource.ResourceManager, "lblDocumentIsLockedByCurrentUser");
					}
					tooltips.AppendLine(tooltip);
				}

				if (libraryDocument.Type == DocumentPackageType.HL7)
				{
					string version = libraryDocument.GetPropertyValue(LibraryDocumentPropertyType.HL7Version);
					if (!String.IsNullOrEmpty(version))
					{
						string tooltip = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblDocumentHL7Version"), version);
						tooltips.AppendLine(tooltip);
					}
				}

				if (!String.IsNullOrEmpty(libraryDocument.Version))
				{
					string tooltip = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblDocumentVersion"), libraryDocument.Version);
					tooltips.AppendLine(tooltip);
				}

				string lastModifiedTooltip = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblDocumentLastModifiedDate"), libraryDocument.LastModifiedDate);
				tooltips.AppendLine(lastModifiedTooltip);

				if (!String.IsNullOrEmpty(libraryDocument.LastContributor))
				{
					string tooltip = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblDocumentLastContributor"), libraryDocument.LastContributor);
					tooltips.AppendLine(tooltip);
				}
			}

			// TrimEnd removes the newline left by the last AppendLine.
			return tooltips.ToString().TrimEnd();
		}

		private static string GetGenericDocumentToolTip()
		{
			StringBuilder tooltip = new StringBuilder();
			// Used when there is no document: it reports the Unknown type plus the local-only
			// text. The last part is added with Append, so there is no trailing newline to trim.
			string documentTypeTooltip = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblDocumentType"), DocumentPackageTypeUtil.GetDisplayName(DocumentPackageType.Unknown));
			string documentIsLocalOnlyTooltip = ResourceUtil.GetResource(Resource.ResourceManager, "lblDocumentIsLocalOnly");

			tooltip.AppendLine(documentTypeTooltip);
			tooltip.Append(documentIsLocalOnlyTooltip);

			return tooltip.ToString();
		}

		#endregion
	}
}

/*
 * Supplies the document library tree's drop import, its default node action and the context-menu
 * entries for folder and document nodes. The two Update methods append MenuEntry items to a list
 * the caller passes in, grouping them by GroupID and Sequence. Two different read-only flags
 * apply: IsReadOnly, for the whole presenter, decides whether sections appear at all, and the
 * per-node isReadOnly only disables items. Which entries appear also depends on the edition, on
 * whether the XML module is enabled and on Adapter.Instance.UseServer.
 */
using Almevan.ServerAdapter;
using Almevan.Shared;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.HL7.UI.Presentation.Util;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ApplicationContext = Almevan.Shared.ApplicationContext;

namespace Almevan.Conformance.Shared.Presentation
{
	public partial class DocumentLibraryControlPresenter : BaseEditorControlPresenter
	{
		#region Event Methods (private)
		/// <summary>
		/// Imports dropped paths recursively. A directory becomes a subfolder, and its
		/// subdirectories, then its files, are fed back through this method; other paths, including
		/// ones that are not existing directories, are gathered and imported together after the
		/// loop. For example, dropping a folder Docs that holds Sub and a.txt adds Docs, then
		/// recurses with [Sub, a.txt], which adds Sub and imports a.txt as one batch. A null list
		/// does nothing.
		/// </summary>
		private void ImportFiles(List<string> files, TreeNode nodeTarget, bool addAsShortcut)
		{
			if (files != null)
			{
				var docs = new List<OpenSaveEntry>();
				foreach (var path in files)
				{
					var directoryItem = new DirectoryInfo(path);
					if (directoryItem.Exists)
					{
						// The recursion targets whatever _view.SelectedNode is after AddSubFolder,
						// so the folder's contents go under the node that call leaves selected.
						_view.SelectedNode = nodeTarget;
						AddSubFolder(directoryItem.Name, false);
						//recursively import files
						var doclist = directoryItem.GetDirectories().Select(p => p.FullName).ToList();
						doclist.AddRange(directoryItem.GetFiles().Select(p => p.FullName).ToList());
						ImportFiles(doclist, _view.SelectedNode, addAsShortcut);
					}
					else
					{
						docs.Add(new OpenSaveEntry(path));
					}
				}

				// A null nodeTarget drops the collected files. A target that is not a folder
				// redirects the import to its parent, so dropping onto a document imports next to
				// it.
				if (docs.Count > 0 && nodeTarget != null)
				{
					//Import in the selected folder or its parent
					var node = nodeTarget.Tag is FolderTreeTag ? nodeTarget : nodeTarget.Parent;
					// addAsShortcut chooses AddShortcut or ImportDocuments for the whole batch,
					// and it is passed unchanged down every level of recursion.
					if (addAsShortcut)
						AddShortcut(docs, node);
					else
						ImportDocuments(docs, node);

				}
			}
		}

		/// <summary>
		/// In workgroup edition a folder node passes its LibraryFolder to BrowseInFolder. Any other
		/// node, or any node outside that edition, goes to OpenDocument with a null argument.
		/// </summary>
		private void ApplyDefaultAction(TreeNode node)
		{
			if (ApplicationContext.Instance.IsWorkgroupEdition && DocumentSelectionTreeModel.IsFolderNode(node))
			{
				BrowseInFolder(((FolderTreeTag)node.Tag).LibraryFolder);
			}
			else
			{
				OpenDocument(null);
			}
		}

		/// <summary>
		/// True only for specification nodes whose SpecificationTreeTag Id is a key in
		/// _openedDocuments; every other node returns false without reading its tag.
		/// </summary>
		private bool IsProfileEditorOpenedForNode(TreeNode currentNode)
		{
			var result = false;

			if (currentNode.IsSpecificationNode())
			{
				var documentTag = currentNode.Tag as SpecificationTreeTag;
				result = _openedDocuments.ContainsKey(documentTag.Id);
			}

			return result;
		}

		/// <summary>
		/// Fills the folder menu. Rename needs the presenter not to be read-only, plus either
		/// library-manager rights or folder-manager rights on both the node and its parent.
		/// currentUserIsFolderManager already includes library managers.
		/// </summary>
		private void UpdateFolderContextMenu(TreeNode currentNode, ref List<MenuEntry> contextMenuEntries)
		{
			var isReadOnly = IsFolderReadOnly(currentNode);
			var isSaved = IsFolderSaved(currentNode);
			var currentUserIsLibraryManager = IsCurrentUserLibraryManager();
			var currentUserIsFolderManager = currentUserIsLibraryManager || DocumentSelectionTreeModel.IsCurrentUserFolderManager(currentNode);
			var xmlEnabled = ApplicationContext.Instance.IsModuleEnabled_Xml;
			// Null when the node is not tagged as a folder; it is used only as the Value of the
			// New Diagram entry.
			var libraryFolder = currentNode.Tag is FolderTreeTag ? ((FolderTreeTag)currentNode.Tag).LibraryFolder : null;

			_view.RenameEnabled = !IsReadOnly && (currentUserIsLibraryManager || (currentUserIsFolderManager && DocumentSelectionTreeModel.IsCurrentUserFolderManager(currentNode.Parent)));

			//#1 New
			string resource;
			// The New submenu is filled only when the presenter is editable, and only if the list
			// already holds an entry whose DisplayName equals the localized New label from the
			// shared resource manager; otherwise no New items are added. Inside it, items are
			// disabled rather than hidden when this folder is read-only.
			if (!IsReadOnly)
			{
				resource = ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblBaseDocumentSelectionControl_MenuEntry_New");
				var newEntry = contextMenuEntries.FirstOrDefault(entry => entry.DisplayName == resource);
				if (newEntry != null)
				{
					if (ApplicationContext.Instance.IsWorkgroupEdition)
					{
						// Workgroup edition only; the folder goes in Value, so it travels with the
						// entry to NewDiagram.
						resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_NewDiagram");
						newEntry.MenuEntries.Add(new MenuEntry { DisplayName = resource, Enabled = !isReadOnly, Value = libraryFolder, EventHandler = NewDiagram });
					}

					resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_NewProfile");
					var miNewProfile = new MenuEntry { DisplayName = resource, Enabled = !isReadOnly };
					newEntry.MenuEntries.Add(miNewProfile);

					resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_NewProfileWithReverseEngineering");
					// Enabled by ReverseEngineeringEnabled alone, unlike its siblings, which
					// follow the folder's read-only flag.
					var miNewProfileReverseEngineering = new MenuEntry { DisplayName = resource, Enabled = ReverseEngineeringEnabled, GroupID = 1, EventHandler = OpenReverseEngineering };
					miNewProfile.MenuEntries.Add(miNewProfileReverseEngineering);

					resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_NewBlankProfile");
					var miNewProfileEmpty = new MenuEntry { DisplayName = resource, Enabled = !isReadOnly, GroupID = 1, EventHandler = AddSpecification };
					miNewProfile.MenuEntries.Add(miNewProfileEmpty);

					// Connector-based imports from GetConnectorsMenuEntries go in group 2, apart
					// from the group 1 blank and reverse-engineering items.
					miNewProfile.MenuEntries.AddRange(this.GetConnectorsMenuEntries(2, ImportSpecificationWithConnector));

					// The XML profile submenu, offering a blank profile or one from XSD, appears
					// only when the XML module is enabled.
					if (xmlEnabled)
					{
						resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_NewProfileXml");
						var miNewXmlProfile = new MenuEntry { DisplayName = resource, Enabled = !isReadOnly };
						newEntry.MenuEntries.Add(miNewXmlProfile);

						resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_NewBlankProfileXml");
						var miNewXmlProfileEmpty = new MenuEntry { DisplayName = resource, Enabled = !isReadOnly, GroupID = 1, EventHandler = AddSpecificationXml };
						miNewXmlProfile.MenuEntries.Add(miNewXmlProfileEmpty);

						resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_NewProfileXmlFromXsd");
						var miNewXmlProfileEmptyFromXsd = new MenuEntry { DisplayName = resource, Enabled = !isReadOnly, GroupID = 1, EventHandler = ImportSpecificationFromXsd };
						miNewXmlProfile.MenuEntries.Add(miNewXmlProfileEmptyFromXsd);

					}
					resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_NewGapAnalysisProject");
					newEntry.MenuEntries.Add(new MenuEntry { DisplayName = resource, Enabled = !isReadOnly, EventHandler = NewGapAnalysisProject });
					

					if (ApplicationContext.Instance.IsWorkgroupEdition)
					{
						resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_NewScenarioSuite");
						newEntry.MenuEntries.Add(new MenuEntry { DisplayName = resource, Enabled = !isReadOnly, EventHandler = NewScenarioSuite });
					}
				}
			}

			//#2 Find
			resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_Find");
			// Find is added whatever the read-only state, with Ctrl+F as its shortcut keys, in
			// group 3.
			contextMenuEntries.Add(new MenuEntry { DisplayName = resource, ShortcutKeys = Keys.Control | Keys.F, GroupID = 3, Sequence = 1, EventHandler = Find });

			//#4 Properties
			if (Adapter.Instance.UseServer)
			{
				// Properties exists only when a server is in use, and it stays disabled until the
				// folder has been saved.
				resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_Properties");
				contextMenuEntries.Add(new MenuEntry { DisplayName = resource, Enabled = isSaved, GroupID = 4, EventHandler = Properties });
			}
		}

		/// <summary>
		/// Fills the document menu. GetDocumentStatus supplies the per-document read-only,
		/// ownership, saved and lock-holder values that the rename, version and unlock decisions
		/// below use.
		/// </summary>
		private void UpdateDocumentContextMenu(TreeNode currentNode, ref List<MenuEntry> contextMenuEntries)
		{
			var currentUserIsLibraryManager = _view.DocumentSelectionTree.Library.IsLibraryManager;
			bool isReadOnly, isOwnedByCurrentUser, isSaved;
			string lockedByFullname;
			this.GetDocumentStatus(currentNode, out isReadOnly, out isOwnedByCurrentUser, out isSaved, out lockedByFullname);

			// Renaming requires both the presenter and this document to be writable.
			_view.RenameEnabled = !IsReadOnly && !isReadOnly;

			//#1 Open
			string resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_Open");
			// Open is always present, in group 1.
			contextMenuEntries.Add(new MenuEntry { DisplayName = resource, GroupID = 1, EventHandler = OpenDocument });

			// Macro protocol graphs get no Open with submenu at all; every other type builds one
			// from built-in tools and file associations.
			if (((DocumentTreeTag)currentNode.Tag).Type != DocumentPackageType.IDeV3MacroProtocolGraph)
			{
				//#2 Open with
				var openWithList = new List<MenuEntry>();
				var xmlEnabled = ApplicationContext.Instance.IsModuleEnabled_Xml;
				// In workgroup edition the built-in tools depend on the document type. An HL7
				// message gets four entries, a sample XML message three and most other listed
				// types one, and XML types are offered only when the XML module is enabled. Types
				// not listed here add nothing in this step.
				if (ApplicationContext.Instance.IsWorkgroupEdition)
				{
					if (((DocumentTreeTag)currentNode.Tag).Type == DocumentPackageType.MessageDeId)
					{
						resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_OpenWithHL7MessageDeIdentifier");
						openWithList.Add(new MenuEntry { DisplayName = resource, GroupID = 1, EventHandler = OpenWithHL7MessageDeIdentifier });
					}
					else if (xmlEnabled && ((DocumentTreeTag)currentNode.Tag).Type == DocumentPackageType.XmlMessageDeId)
					{
						resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_OpenWithXmlMessageDeIdentification");
						openWithList.Add(new MenuEntry { DisplayName = resource, GroupID = 1, EventHandler = OpenWithXmlMessageDeIdentification });
					}
					else if (((DocumentTreeTag)currentNode.Tag).Type == DocumentPackageType.HL7Message)
					{
						resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_OpenWithHL7MessageDeIdentifier");
						openWithList.Add(new MenuEntry { DisplayName = resource, GroupID = 1, EventHandler = OpenWithHL7MessageDeIdentifier });
						resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_OpenWithHL7MessageSearchAndFilter");
						openWithList.Add(new MenuEntry { DisplayName = resource, GroupID = 1, EventHandler = OpenWithHL7MessageSearchAndFilter });

						// The ProbeMessagesInEditor setting swaps the validation entry for the
						// editor entry, so the two are never shown together.
						if (ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.ProbeMessagesInEditor))
						{
							resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_OpenWithHL7MessageEditor");
							openWithList.Add(new MenuEntry { DisplayName = resource, GroupID = 1, EventHandler = OpenWithHL7MessageEditor });
						}
						else
						{
							resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_OpenWithHL7MessageValidation");
							openWithList.Add(new MenuEntry { DisplayName = resource, GroupID = 1, EventHandler = OpenWithHL7MessageValidation });
						}

						resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_OpenWithHL7MessagePlayer");
						openWithList.Add(new MenuEntry { DisplayName = resource, GroupID = 1, EventHandler = OpenWithHL7MessagePlayer });
					}
					else if (((DocumentTreeTag)currentNode.Tag).Type == DocumentPackageType.Scenario)
					{
						resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_OpenWithScenarioEditor");
						openWithList.Add(new MenuEntry { DisplayName = resource, GroupID = 1, EventHandler = OpenWithScenarioEditor });
					}
					else if (((DocumentTreeTag)currentNode.Tag).Type == DocumentPackageType.GAGapAnalysis)
					{
						resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_OpenWithGapAnalysis");
						openWithList.Add(new MenuEntry { DisplayName = resource, GroupID = 1, EventHandler = OpenWithGapAnalysis });
					}
					else if (((DocumentTreeTag)currentNode.Tag).Type == DocumentPackageType.TestCases)
					{
						resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_OpenWithHL7MessageSearchAndFilter");
						openWithList.Add(new MenuEntry { DisplayName = resource, GroupID = 1, EventHandler = OpenWithHL7MessageSearchAndFilter });
					}
					else if (xmlEnabled && ((DocumentTreeTag)currentNode.Tag).Type == DocumentPackageType.MessageXml)
					{
						resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_OpenWithMessageSearchAndFilterXml");
						// Unlike the HL7 entries above, this entry passes the node's tag through
						// Value.
						openWithList.Add(new MenuEntry
						{
							DisplayName = resource,
							GroupID = 1,
							Value = currentNode.Tag,
							EventHandler = OpenWithXmlMessageSearchAndFilter
						});
					}
					else if (xmlEnabled && ((DocumentTreeTag)currentNode.Tag).Type == DocumentPackageType.SampleXmlMessage)
					{
						resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_OpenWithMessageSearchAndFilterXml");
						openWithList.Add(new MenuEntry
						{
							DisplayName = resource,
							GroupID = 1,
							Value = currentNode.Tag,
							EventHandler = OpenWithXmlMessageSearchAndFilter
						});
						resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_OpenWithXmlMessageDeIdentification");
						openWithList.Add(new MenuEntry
						{
							DisplayName = resource,
							GroupID = 1,
							EventHandler = OpenWithXmlMessageDeIdentification
						});
						resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_OpenWithMessageEditorXml");
						openWithList.Add(new MenuEntry
						{
							DisplayName = resource,
							GroupID = 1,
							Value = currentNode.Tag,
							EventHandler = OpenWithXmlMessageEditor
						});
					}
					else if (((DocumentTreeTag)currentNode.Tag).Type == DocumentPackageType.Diagram)
					{
						resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_OpenWithDiagramEditor");
						openWithList.Add(new MenuEntry { DisplayName = resource, GroupID = 1, Value = currentNode.Tag, EventHandler = OpenWithDiagramEditor });
					}
					else if (((DocumentTreeTag)currentNode.Tag).Type == DocumentPackageType.XlsToHL7Converter)
					{
						resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_OpenWithMessageMaker");
						openWithList.Add(new MenuEntry
						{
							DisplayName = resource,
							GroupID = 1,
							Value = currentNode.Tag,
							EventHandler = OpenWithMessageMaker
						});
					}
				}

				// Looks up registered Open With applications by the document's extension with a
				// dot prefixed (an extension xml is looked up as .xml). They are sorted by key,
				// which also serves as the display name.
				var documentsAssociations = FileAssociationUtil.GetOpenWithList("." + ((DocumentTreeTag)currentNode.Tag).LibraryDocument.Extension).OrderBy(entry => entry.Key);
				//WG
				if (!ApplicationContext.Instance.IsWorkgroupEdition)
				{
					if (ApplicationContext.Instance.IsConformance && ((DocumentTreeTag)currentNode.Tag).Type == DocumentPackageType.GAGapAnalysis)
					{
						resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_OpenWithGapAnalysis");
						openWithList.Add(new MenuEntry { DisplayName = resource, GroupID = 1, EventHandler = OpenWithGapAnalysis });
					}
					else if (ApplicationContext.Instance.IsConformance && ((DocumentTreeTag)currentNode.Tag).Type == DocumentPackageType.HL7Message)
					{
						resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_OpenWithHL7MessageValidation");
						openWithList.Add(new MenuEntry { DisplayName = resource, GroupID = 1, EventHandler = OpenWithHL7MessageValidation });
					}
					else
					{
						foreach (var entry in documentsAssociations.Where(entry => entry.Key.Contains("Almevan")))
						{
							openWithList.Add(new MenuEntry { DisplayName = entry.Key, Value = entry.Value, GroupID = 1, EventHandler = OpenWith });
						}
					}
				}
				//Other connectors
				foreach (var entry in documentsAssociations.Where(entry => !entry.Key.Contains("Almevan")))
				{
					openWithList.Add(new MenuEntry { DisplayName = entry.Key, Value = entry.Value, GroupID = 2, EventHandler = OpenWith });
				}

				// The submenu is added only if something was collected, and its children are
				// sorted alphabetically by DisplayName.
				if (openWithList.Count > 0)
				{
					resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_OpenWith");
					var openWithMenuEntry = new MenuEntry { DisplayName = resource, GroupID = 1 };
					openWithMenuEntry.MenuEntries.AddRange(openWithList.OrderBy(entry => entry.DisplayName));

					contextMenuEntries.Add(openWithMenuEntry);
				}
			}

			// Send To and the version items need an editable presenter; the mail-link option,
			// versioning and unlock also need a server.
			if (!IsReadOnly)
			{
				//#3 Send
				resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_SendTo");
				var miSendTo = new MenuEntry { DisplayName = resource, GroupID = 3 };

				resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_SendToDesktop");
				miSendTo.MenuEntries.Add(new MenuEntry { DisplayName = resource, EventHandler = SendToDesktop });
				resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_SendToMail_File");
				miSendTo.MenuEntries.Add(new MenuEntry { DisplayName = resource, EventHandler = MailToFile });
				if (Adapter.Instance.UseServer)
				{
					resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_SendToMail_Link");
					miSendTo.MenuEntries.Add(new MenuEntry { DisplayName = resource, EventHandler = MailToLink });
				}
				contextMenuEntries.Add(miSendTo);

				//#4 Version + Unlock
				if (Adapter.Instance.UseServer)
				{
					// Versions exist only for saved documents. Both entries are disabled, not
					// hidden, when the document itself is read-only, and Sequence places Create
					// before History.
					if (isSaved)
					{
						resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_CreateVersion");
						contextMenuEntries.Add(new MenuEntry { DisplayName = resource, Enabled = !isReadOnly, GroupID = 6, Sequence = 1, EventHandler = CreateDocumentVersion });

						resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_VersionHistory");
						contextMenuEntries.Add(new MenuEntry { DisplayName = resource, Enabled = !isReadOnly, GroupID = 6, Sequence = 2, EventHandler = ManageDocumentVersion });
					}

					// Unlock appears only when the lock holder's name matches the current user and
					// the user owns the document. Its Enabled flag repeats that test, so the entry
					// is enabled whenever it is shown.
					if (Adapter.Instance.IsCurrentUser(lockedByFullname) && isOwnedByCurrentUser)
					{
						resource = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_Unlock");
						contextMenuEntries.Add(new MenuEntry { DisplayName = resource, Enabled = Adapter.Instance.IsCurrentUser(lockedByFullname) && isOwnedByCurrentUser, GroupID = 6, Sequence = 3, EventHandler = Unlock });
					}
				}
			}
		}
		#endregion
	}

}

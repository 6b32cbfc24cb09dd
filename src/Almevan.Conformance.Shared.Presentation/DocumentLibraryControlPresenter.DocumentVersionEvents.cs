/*
 * Handles follow-up events for the document library tree: actions picked in a version history
 * presenter, clicks and menus on search results, external edits reported by a file watcher, server
 * disconnects, and specification updates from a profile editor. Version actions fetch a stored
 * version through DocumentLibraryUtil or DocumentLibraryHL7Util. That version is then opened,
 * restored over the selected node, exported to disk, or loaded into a gap analysis model. Search
 * result events map a result back to a tree node or library document by root name and name, then
 * reuse the tree's own menu and open logic. File changes are handled on the UI thread while the
 * document is locked, and watching resumes afterwards. A GenericException is shown as an error,
 * while other exceptions generally go to ManageException as fatal.
 */
using System;
using System.IO;
using System.Resources;
using System.Windows.Forms;

using Almevan.Server.Interface;
using Almevan.Shared;
using Almevan.Shared.Xml;
using Almevan.Connectors.HL7.Util;
using Almevan.ServerAdapter;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.HL7.UI.Presentation.Util;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Presentation.Util;
using Almevan.ServerAdapter.HL7;
using Almevan.Shared.Util;
using System.Xml.Serialization;
using System.Linq.Expressions;
using Adapter = Almevan.ServerAdapter.HL7.Adapter;

namespace Almevan.Conformance.Shared.Presentation
{
	/// <summary>
	/// Provides all the business logic required for editing and/or browsing the profile library.
	/// </summary>
	public partial class DocumentLibraryControlPresenter : BaseEditorControlPresenter
	{
		#region Methods

		/// <summary>
		/// Opens a stored version of a document. GetSpecificDocumentVersion returns the library
		/// entry and fills documentPackage through its out parameter, and both go to
		/// OpenDocumentPackage. The selected tree node is only checked for null here; what opens
		/// comes entirely from e.SelectedDocumentVersion. Nothing happens when the event, its
		/// version or the selection is null.
		/// </summary>
		private void ManageDocumentVersionPresenter_ViewVersion_Selected(object sender, ManageDocumentVersionEventArgs e)
		{
			try
			{
				TreeNode selectedNode = _view.SelectedNode;
				if (e != null
					&& e.SelectedDocumentVersion != null
					&& selectedNode != null)
				{
					_view.ShowLoadingIcon();

					DocumentPackage documentPackage = null;
					LibraryDocument selectedLibraryDocument = DocumentLibraryUtil.GetSpecificDocumentVersion(e.SelectedDocumentVersion, out documentPackage);
					OpenDocumentPackage(selectedLibraryDocument, documentPackage, null);

					// The loading icon is hidden on success and again in each catch, so a failure
					// in either the lookup or the opening does not leave it showing.
					_view.HideLoadingIcon();
				}
			}
			catch (GenericException ex)
			{
				_view.HideLoadingIcon();
				// A GenericException carries a title and message for the user and is shown as an
				// error; any other exception is passed to ManageException as fatal.
				_view.ShowError(new ErrorMessage(ErrorType.Error, ex.Title, ex.Message));
			}
			catch (Exception ex)
			{
				_view.HideLoadingIcon();
				ManageException(ErrorType.Fatal, ex);
			}
		}

		/// <summary>
		/// Replaces the selected node's content with an older version after guarding it. Name,
		/// dirty flag, lock flag and lock owner come from the node's LibraryEntryTreeTag. When the
		/// tag is missing or of another type, the name falls back to empty and the handler does
		/// nothing. Setting e.Cancel tells the version history presenter that the restore was
		/// declined or refused.
		/// </summary>
		private void ManageDocumentVersionPresenter_RestoreVersion_Selected(object sender, ManageDocumentVersionEventArgs e)
		{
			try
			{
				if (e != null
					&& e.SelectedDocumentVersion != null)
				{
					TreeNode selectedNode = _view.SelectedNode;
					LibraryEntryTreeTag libraryEntryTag = selectedNode.Tag as LibraryEntryTreeTag;
					string currentName = libraryEntryTag?.Name ?? string.Empty;
					var currentIsDirty = libraryEntryTag?.IsDirty ?? false;
					var currentIsLocked = libraryEntryTag?.IsLocked ?? false;
					var currentLockOwner = libraryEntryTag?.LockOwner ?? string.Empty;
					if (!string.IsNullOrEmpty(currentName))
					{
						// The dirty check comes first, so a node that is both dirty and locked
						// only gets the unsaved changes question; any answer but Yes cancels.
						if (currentIsDirty)
						{
							string title = ResourceUtil.GetResource(_resourceManager, "ttlDocumentLibraryControlRestoreVersion_CurrentIsDirty");
							string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControlRestoreVersion_CurrentIsDirty"), currentName);
							var ret = _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo));
							if (ret != DialogResult.Yes)
							{
								e.Cancel = true;
								return;
							}
						}
						else if (currentIsLocked)
						{
							// A locked node is refused outright, with the lock owner named in the
							// message, instead of being asked about.
							string title = ResourceUtil.GetResource(_resourceManager, "ttlDocumentLibraryControlRestoreVersion_CurrentIsLocked");
							string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControlRestoreVersion_CurrentIsLocked"), currentName, currentLockOwner);
							_view.ShowError(new ErrorMessage(ErrorType.Error, title, message));
							e.Cancel = true;

							return;
						}

						// Every path that gets this far, including an accepted dirty question,
						// still asks this second confirmation naming the version number and the
						// entry.
						string questionTitle = ResourceUtil.GetResource(_resourceManager, "ttlDocumentLibraryControlRestoreVersionQuestion");
						string questionMessage = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControlRestoreVersionQuestion"), e.SelectedDocumentVersion.Version, currentName);
						var result = _view.ShowQuestion(new QuestionMessage(questionTitle, questionMessage, MessageBoxButton.YesNo));
						if (result != DialogResult.Yes)
						{
							e.Cancel = true;
							return;
						}

						try
						{
							bool isUsedByCurrentUser;
							// The restore proceeds only when the lock succeeds; when
							// TryLockDocument returns false, nothing is changed and no icon is
							// shown.
							if (this.TryLockDocument(selectedNode, out isUsedByCurrentUser))
							{
								_view.ShowLoadingIcon();

								// Specification nodes receive the version as a
								// SpecificationDefinition, which is stored on the tag and saved
								// through the tree model. Document nodes receive it as a
								// DocumentPackage, which is saved into the library and then pushed
								// into the node. A node of neither kind is only locked, unlocked
								// and refreshed.
								if (selectedNode.IsSpecificationNode())
								{
									#region Specification, Profile and Value Set

									SpecificationTreeTag specificationNode = selectedNode.Tag as SpecificationTreeTag;
									specificationNode.SpecificationDefinition = DocumentLibraryHL7Util.GetSpecificSpecificationDefinitionVersion(e.SelectedDocumentVersion);
									DocumentSelectionTreeModelHL7Util.SaveSpecificationDefinition(_view.DocumentSelectionTree, selectedNode, specificationNode.SpecificationDefinition);

									#endregion Specification, Profile and Value Set
								}
								else if (DocumentSelectionTreeModel.IsDocumentNode(selectedNode))
								{
									#region Other Document

									DocumentTreeTag documentNode = selectedNode.Tag as DocumentTreeTag;
									documentNode.DocumentPackage = DocumentLibraryUtil.GetSpecificDocumentPackageVersion(e.SelectedDocumentVersion);
									DocumentLibraryUtil.SaveDocumentPackage(_view.DocumentSelectionTree.Library, documentNode.LibraryDocument, documentNode.DocumentPackage);
									DocumentSelectionTreeModel.UpdateDocumentNode(selectedNode, documentNode.DocumentPackage);

									#endregion Other Document
								}

								// Unlock and the library refresh follow the save; a
								// GenericException thrown while saving skips both and is shown as
								// an error instead.
								UnlockDocument(selectedNode);
								RefreshLibraryEntries();

								_view.HideLoadingIcon();
							}
						}
						catch (GenericException ex)
						{
							_view.HideLoadingIcon();
							_view.ShowError(new ErrorMessage(ErrorType.Error, ex.Title, ex.Message));
						}

						// Menu visibility is recomputed after both the successful path and a
						// handled GenericException, since lock and content state may have changed.
						ProcessMenuVisibility();
					}
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Fatal, ex);
			}
		}

		/// <summary>
		/// Exports a stored version to a local file and, when the dialog asks for it, imports that
		/// file back into the library. The suggested name strips the extension from the version's
		/// name and appends the version and the entry type's default extension. For example,
		/// "Profile.xml" at version 3 with default extension "ext" suggests "Profile_v3.ext".
		/// </summary>
		private void ManageDocumentVersionPresenter_SaveAsVersion_Selected(object sender, ManageDocumentVersionEventArgs e)
		{
			try
			{
				if (e != null
					&& e.SelectedDocumentVersion != null)
				{
					LibraryEntryTreeTag selectedLibraryEntryTreeTag = _view.SelectedNode.Tag as LibraryEntryTreeTag;
					if (selectedLibraryEntryTreeTag != null)
					{
						string saveFileDescription = ResourceUtil.GetResource(_resourceManager, "ttlDocumentLibraryControl_SaveAsVersionQuestion");
						// FileInfo serves only to split the version name into name and extension;
						// the variable below ends up holding the full suggested name, extension
						// included.
						FileInfo file = new FileInfo(e.SelectedDocumentVersion.Name);
						string fileNameWithoutExtension = file.Name.Replace(file.Extension, string.Empty);
						fileNameWithoutExtension = string.Format("{0}_v{1}.{2}", fileNameWithoutExtension, e.SelectedDocumentVersion.Version, DocumentPackageTypeUtil.GetDefaultExtension(selectedLibraryEntryTreeTag.Type));
						SaveDialogResult saveFileResult = _view.ShowSaveDialog(saveFileDescription, selectedLibraryEntryTreeTag.Type, fileNameWithoutExtension);
						// A null dialog result, or one without a SaveEntry, counts as a cancelled
						// save and is reported back through e.Cancel.
						if (saveFileResult?.SaveEntry != null)
						{
							try
							{
								_view.ShowSavingIcon();

								// Specification entries are exported through the HL7 utility as a
								// SpecificationDefinition; every other entry type is exported as a
								// DocumentPackage.
								if (selectedLibraryEntryTreeTag is SpecificationTreeTag)
								{
									#region Specification or Profile

									DocumentLibraryHL7Util.ExportDocumentToLocalFolder(DocumentLibraryHL7Util.GetSpecificSpecificationDefinitionVersion(e.SelectedDocumentVersion), saveFileResult.LocalFullName);

									#endregion Specification or Profile
								}
								else
								{
									DocumentLibraryUtil.ExportDocumentToLocalFolder(DocumentLibraryUtil.GetSpecificDocumentPackageVersion(e.SelectedDocumentVersion), saveFileResult.LocalFullName);
								}

								// The import runs only when the user chose the library and the
								// export really produced the file; Refresh then reloads the tree
								// so the entry appears.
								if (saveFileResult.UseLibrary && File.Exists(saveFileResult.LocalFullName))
								{
									#region Import document in the Document Library

									DocumentLibraryUtil.Instance.ImportOrReplaceDocument(saveFileResult.SaveEntry);
									Refresh();

									#endregion Import document in the Document Library
								}

								_view.HideSavingIcon();
							}
							catch (GenericException ex)
							{
								_view.HideSavingIcon();
								_view.ShowError(new ErrorMessage(ErrorType.Error, ex.Title, ex.Message));
							}
							catch (Exception)
							{
								// Other exceptions hide the icon and are rethrown, so the outer
								// catch reports them as fatal.
								_view.HideSavingIcon();
								throw;
							}
						}
						else
						{
							e.Cancel = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Fatal, ex);
			}
		}

		/// <summary>
		/// Opens a gap analysis between the working copy of the selected specification and one
		/// stored version. The working copy is the reference side and the version is the query
		/// side. LoadSelectedNode runs before the tag's DocumentPackage is read and wrapped in a
		/// SpecificationPackage to reach its definition.
		/// </summary>
		private void ManageDocumentVersionPresenter_CompareWithWorkingCopy_Selected(object sender, ManageDocumentVersionEventArgs e)
		{
			try
			{
				if (e != null
					&& e.SelectedDocumentVersion != null)
				{
					this.LoadSelectedNode();
					var selectedNode = _view.SelectedNode;
					if (selectedNode != null)
					{
						LibraryDocument targetLibraryDocument = (selectedNode.Tag as LibraryEntryTreeTag).LibraryDocument;
						SpecificationDefinition targetSpecificationDefinition = (new SpecificationPackage((selectedNode.Tag as LibraryEntryTreeTag).DocumentPackage)).SpecificationDefinition;

						if (targetLibraryDocument != null
							&& targetSpecificationDefinition != null)
						{
							_view.ShowLoadingIcon();

							GapAnalysisModel model = new GapAnalysisModel(LogReferenceSelectionType.ProfileComparison);
							model.AutoSelectAllFilter = true;
							model.ReferenceLibraryDocument = targetLibraryDocument;
							model.ReferenceSpecificationDefinition = targetSpecificationDefinition;

							// The query side gets its own new LibraryDocument built from the
							// target, so IsReadOnly and the versioned name are set on that
							// instance rather than on the tree's document.
							model.QueryLibraryDocument = new LibraryDocument(targetLibraryDocument, false);
							model.QuerySpecificationDefinition = DocumentLibraryHL7Util.GetSpecificSpecificationDefinitionVersion(e.SelectedDocumentVersion);
							model.QueryLibraryDocument.IsReadOnly = true;
							// The display name uses the namVersionSpecificationDefinition resource
							// format, with the document name as argument 0 and the version as
							// argument 1.
							model.QueryLibraryDocument.Name = string.Format(ResourceUtil.GetResource(_resourceManager, "namVersionSpecificationDefinition"), model.QueryLibraryDocument.Name, e.SelectedDocumentVersion.Version);

							// The version history filter preset is applied to the model, with
							// AutoSelectAllFilter already set, before the loading icon is hidden
							// and the analysis opens.
							model.ApplyGapAnalysisFilters(GapAnalysisFilters.CreateInstanceForVersionHistoryProfileComparison());

							_view.HideLoadingIcon();

							// Open Gap Analysis
							this.OpenGapAnalysis(model, true);
						}
					}
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Fatal, ex);
			}
		}

		/// <summary>
		/// Compares two stored versions of the selected entry, and both versions must be present.
		/// Each side is a new read-only LibraryDocument named with its own version.
		/// SelectedDocumentVersion becomes the reference and OtherSelectedDocumentVersion the
		/// query. Only the node's LibraryDocument is read here, and no LoadSelectedNode call is
		/// made.
		/// </summary>
		private void ManageDocumentVersionPresenter_CompareVersions_Selected(object sender, ManageDocumentVersionEventArgs e)
		{
			try
			{
				if (e != null
					&& e.SelectedDocumentVersion != null
					&& e.OtherSelectedDocumentVersion != null)
				{
					var selectedNode = _view.SelectedNode;
					if (selectedNode != null)
					{
						LibraryDocument targetLibraryDocument = (selectedNode.Tag as LibraryEntryTreeTag).LibraryDocument;

						if (targetLibraryDocument != null)
						{
							_view.ShowLoadingIcon();

							GapAnalysisModel model = new GapAnalysisModel(LogReferenceSelectionType.ProfileComparison);
							model.AutoSelectAllFilter = true;

							model.ReferenceLibraryDocument = new LibraryDocument(targetLibraryDocument, false);
							model.ReferenceSpecificationDefinition = DocumentLibraryHL7Util.GetSpecificSpecificationDefinitionVersion(e.SelectedDocumentVersion);
							model.ReferenceLibraryDocument.IsReadOnly = true;
							model.ReferenceLibraryDocument.Name = string.Format(ResourceUtil.GetResource(_resourceManager, "namVersionSpecificationDefinition"), model.ReferenceLibraryDocument.Name, e.SelectedDocumentVersion.Version);

							model.QueryLibraryDocument = new LibraryDocument(targetLibraryDocument, false);
							model.QuerySpecificationDefinition = DocumentLibraryHL7Util.GetSpecificSpecificationDefinitionVersion(e.OtherSelectedDocumentVersion);
							model.QueryLibraryDocument.IsReadOnly = true;
							model.QueryLibraryDocument.Name = string.Format(ResourceUtil.GetResource(_resourceManager, "namVersionSpecificationDefinition"), model.QueryLibraryDocument.Name, e.OtherSelectedDocumentVersion.Version);

							model.ApplyGapAnalysisFilters(GapAnalysisFilters.CreateInstanceForVersionHistoryProfileComparison());

							_view.HideLoadingIcon();

							// Open Gap Analysis
							this.OpenGapAnalysis(model, false);
						}
					}
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Fatal, ex);
			}
		}

		/// <summary>
		/// When the version history presenter closes, all five action handlers and this Closed
		/// handler are removed from it, so it keeps no delegates into this presenter. A sender of
		/// another type is ignored.
		/// </summary>
		private void ManageDocumentVersionPresenter_Closed(object sender, EventArgs e)
		{
			try
			{
				ManageDocumentVersionPresenter manageDocumentVersionPresenter = sender as ManageDocumentVersionPresenter;
				if (manageDocumentVersionPresenter != null)
				{
					manageDocumentVersionPresenter.RestoreVersion_Selected -= ManageDocumentVersionPresenter_RestoreVersion_Selected;
					manageDocumentVersionPresenter.ViewVersion_Selected -= ManageDocumentVersionPresenter_ViewVersion_Selected;
					manageDocumentVersionPresenter.SaveAsVersion_Selected -= ManageDocumentVersionPresenter_SaveAsVersion_Selected;
					manageDocumentVersionPresenter.CompareWithWorkingCopy_Selected -= ManageDocumentVersionPresenter_CompareWithWorkingCopy_Selected;
					manageDocumentVersionPresenter.CompareVersions_Selected -= ManageDocumentVersionPresenter_CompareVersions_Selected;

					manageDocumentVersionPresenter.Closed -= ManageDocumentVersionPresenter_Closed;
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Fatal, ex);
			}
		}

		/// <summary>
		/// Builds a search result's context menu with the same CreateMenuEntries used for tree
		/// nodes, after finding the node by root name and name. A missing event, tree, search
		/// presenter, matching entry or node returns without setting any menu.
		/// </summary>
		private void SearchResultsControlPresenter_SearchResult_ContextMenu_Needed(object sender, ObjectEventArgs e)
		{
			try
			{
				if (e == null || _view.DocumentSelectionTree == null || _searchResultsControlPresenter == null)
				{
					return;
				}

				SearchDocumentResultEntry entry = e.Object as SearchDocumentResultEntry;
				if (entry == null)
				{
					return;
				}

				TreeNode treeNode = _view.DocumentSelectionTree.GetElementByRootNameAndName(entry.RootName, entry.Name);
				if (treeNode == null)
				{
					return;
				}

				var menuEntries = CreateMenuEntries(treeNode);

				_searchResultsControlPresenter.SetSearchDocumentResultContextMenu(entry, menuEntries);
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Fatal, ex);
			}
		}

		/// <summary>
		/// Runs a context menu action chosen on a search result; each of the three null checks
		/// returns silently.
		/// </summary>
		private void SearchResultsControlPresenter_SearchResult_ContextMenu_Clicked(object sender, SearchResultContextMenuClickedEventArgs e)
		{
			try
			{
				if (e == null)
				{
					return;
				}

				var entry = e.SearchResultEntry as SearchDocumentResultEntry;
				if (entry == null)
				{
					return;
				}

				var menuEntry = e.ContextMenuEntry;
				if (menuEntry == null)
				{
					return;
				}

				// Make sure the code-behind triggers this action (aka set the tag on the selected node in the TreeView).
				SelectElementByRootNameAndName(entry.RootName, entry.Name);
				PerformAction(new MenuEntryEventArgs(menuEntry));
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Fatal, ex);
			}
		}

		private void SearchResultsControlPresenter_SearchResult_DoubleClicked(object sender, ObjectEventArgs e)
		{
			try
			{
				// Opens the document behind a double-clicked result, looked up in the library by
				// root name and name. On a GenericException the icon is hidden and the error is
				// shown, and the hide after the inner try runs on both outcomes.
				SearchDocumentResultEntry entry = e.Object as SearchDocumentResultEntry;
				if (entry != null)
				{
					_view.ShowLoadingIcon();

					try
					{
						LibraryDocument document = _view.DocumentSelectionTree.Library.GetDocumentByRootNameAndName(
							entry.RootName, entry.Name);
						DocumentPackage package = DocumentLibraryUtil.GetDocumentPackage(document);
						OpenDocumentPackage(document, package, null);
					}
					catch (GenericException ex)
					{
						_view.HideLoadingIcon();
						_view.ShowError(new ErrorMessage(ErrorType.Error, ex.Title, ex.Message));
					}

					_view.HideLoadingIcon();
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Fatal, ex);
			}
		}

		private void SearchResultsControlPresenter_SearchResult_Clicked(object sender, ObjectEventArgs e)
		{
			try
			{
				// A single click only refreshes the about panel with the matching library
				// document.
				SearchDocumentResultEntry entry = e.Object as SearchDocumentResultEntry;
				if (entry != null)
				{
					LibraryDocument document = _view.DocumentSelectionTree.Library.GetDocumentByRootNameAndName(
						entry.RootName, entry.Name);
					_view.RefreshAboutControl(document);
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Fatal, ex);
			}
		}


		private void FileWatcher_FileChanged(FileWatcherEventArgs e)
		{
			// File changes are ignored entirely while the presenter is read only.
			if (!IsReadOnly)
			{
				UpdateDocumentContent(e);
			}
		}

		private delegate void UpdateDocumentContentDelegate(FileWatcherEventArgs e);
		private void UpdateDocumentContent(FileWatcherEventArgs e)
		{
			// When called off the UI thread, the method re-invokes itself through the view and
			// returns; the marshalled call then finds InvokeMethodRequired false and does the
			// work.
			if (_view.InvokeMethodRequired)
			{
				_view.InvokeMethod(new UpdateDocumentContentDelegate(UpdateDocumentContent), new object[] { e });
				return;
			}

			try
			{
				// Only watched entries whose entity is a DocumentTreeTag are handled, and only
				// while that tag's id still maps to a document node in the tree.
				if (e != null && e.FileWatcherEntry != null
					&& e.FileWatcherEntry.Entity != null && e.FileWatcherEntry.Entity is DocumentTreeTag)
				{
					DocumentTreeTag documentTag = e.FileWatcherEntry.Entity as DocumentTreeTag;
					TreeNode documentNode = _view.DocumentSelectionTree.GetElementById(documentTag.Id);
					if (DocumentSelectionTreeModel.IsDocumentNode(documentNode))
					{
						// Watching of the path stops while the change is handled. It resumes at
						// the end through NotifyOnFileChanged, even after a GenericException,
						// using documentTag, which the Save As branch may swap for the new node's
						// tag.
						_fileWatcher.CloseWatcher(e.FileWatcherEntry.FullPath);
						try
						{
							#region Document is not locked

							LibraryDocument currentLibraryDocument = (documentNode.Tag as DocumentTreeTag).LibraryDocument;
							bool documentOutOfDate = false;
							// TryLockDocument may replace currentLibraryDocument through its ref
							// parameter and sets documentOutOfDate; when the lock fails, nothing
							// is applied and only watching resumes.
							if (DocumentLibraryUtil.TryLockDocument(ref currentLibraryDocument, ref documentOutOfDate))
							{
								if (documentOutOfDate)
								{
									#region Document is out of date

									string questionTitle = ResourceUtil.GetResource(_resourceManager, "ttlDocumentLibraryControlUpdateDocumentContentDocumentOutOfDate");
									string questionMessage = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControlUpdateDocumentContentDocumentOutOfDate"), currentLibraryDocument.LastContributor);
									// Abort discards the external edit, Yes replaces the library
									// document with the file, and No saves the file as another
									// library entry; any other answer only unlocks.
									var result = _view.ShowQuestion(new QuestionMessage(questionTitle, questionMessage, MessageBoxButton.AbortYesNo));

									if (result == DialogResult.Abort) // Cancel external modifications
									{
										// Discarding writes the library's package stream back over
										// the watched file when it still exists. A write failure
										// is only logged, and the node is refreshed from the
										// library either way.
										DocumentPackage documentPackage = DocumentLibraryUtil.GetDocumentPackage(currentLibraryDocument);
										try
										{
											if (File.Exists(e.FileWatcherEntry.FullPath))
											{
												StreamUtil.SaveToFile(e.FileWatcherEntry.FullPath, documentPackage.Stream);
											}
										}
										catch (Exception ex)
										{
											ErrorUtil.LogError(ex);
										}

										DocumentSelectionTreeModel.UpdateDocumentNode(documentNode, currentLibraryDocument, documentPackage);
									}
									else if (result == DialogResult.Yes)
									{
										DocumentSelectionTreeModelUtil.Instance.ReplaceDocument(_view.DocumentSelectionTree, documentNode, new FileInfo(e.FileWatcherEntry.FullPath));
									}
									else if (result == DialogResult.No) // Save As
									{
										// The suggested Save As name comes from the parent
										// folder's GetUnusedName, or is empty when the document
										// has no parent.
										string unusedName = (currentLibraryDocument.Parent != null) ? currentLibraryDocument.Parent.GetUnusedName(currentLibraryDocument.Name) : string.Empty;
										string saveFileDescription = ResourceUtil.GetResource(_resourceManager, "ttlDocumentLibraryControlUpdateDocumentSaveAs");
										SaveDialogResult saveFileResult = _view.ShowSaveDialog(saveFileDescription, currentLibraryDocument.Type, unusedName);

										if (saveFileResult?.SaveEntry != null)
										{
											// An existing node with the chosen root name and name
											// gets the file as its content. Otherwise the target
											// folder node is fetched with GetFolder, a package is
											// built from the file, and a new node is added there
											// with the library's next id.
											TreeNode newDocumentNode = _view.DocumentSelectionTree.GetElementByRootNameAndName(saveFileResult.SaveEntry.LibraryFile.RootName, saveFileResult.SaveEntry.LibraryFile.Name);
											if (newDocumentNode != null)
											{
												DocumentSelectionTreeModelUtil.Instance.ReplaceDocument(_view.DocumentSelectionTree, newDocumentNode, new FileInfo(e.FileWatcherEntry.FullPath));
											}
											else
											{
												TreeNode folderNode = _view.DocumentSelectionTree.GetFolder(saveFileResult.SaveEntry.LibraryFile.LibraryFolder.GetRootNameAndName(), true);
												DocumentPackage documentPackage = DocumentLibraryUtil.CreateDocumentPackage(_view.DocumentSelectionTree.Library, new FileInfo(e.FileWatcherEntry.FullPath));
												newDocumentNode = _view.DocumentSelectionTree.AddDocumentToFolder(folderNode, _view.DocumentSelectionTree.Library.GetNextId(), saveFileResult.SaveEntry.LibraryFile.Name, documentPackage);
											}
											// Watching then follows the new entry, while the
											// original document keeps its library content and is
											// still unlocked below.
											documentTag = newDocumentNode.Tag as DocumentTreeTag;
										}
									}

									_view.ShowLoadingIcon();
									DocumentLibraryUtil.UnlockDocument(currentLibraryDocument);
									_view.HideLoadingIcon();

									#endregion Document is out of date
								}
								else
								{
									#region Document is up to date

									// When the library copy is current, the file simply replaces
									// the document's content before unlocking.
									DocumentSelectionTreeModelUtil.Instance.ReplaceDocument(_view.DocumentSelectionTree, documentNode, new FileInfo(e.FileWatcherEntry.FullPath));

									_view.ShowLoadingIcon();
									DocumentLibraryUtil.UnlockDocument(currentLibraryDocument);
									_view.HideLoadingIcon();

									#endregion Document is up to date
								}
							}

							#endregion Document is not locked
						}
						catch (GenericException ex)
						{
							_view.HideLoadingIcon();
							_view.ShowError(new ErrorMessage(ErrorType.Error, ex.Title, ex.Message));
						}

						_fileWatcher.NotifyOnFileChanged(e.FileWatcherEntry.FullPath, documentTag);
					}
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Fatal, ex);
			}
		}

		/// <summary>
		/// Handles server adapter connection status changed event.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event argument.</param>
		private void ServerAdapter_ConnectionStatusChanged(object sender, EventArgs e)
		{
			try
			{
				// The event may be raised off the UI thread; it is then re-invoked there with the
				// same sender and arguments.
				if (_view.InvokeMethodRequired)
				{
					_view.InvokeMethod(new ServerAdapter_ConnectionStatusChangedDelegate(ServerAdapter_ConnectionStatusChanged), new object[] {sender, e});
					return;
				}

				// On disconnect, SuspendRefreshLoop is called before CloseLibrary; a change to
				// connected does nothing here.
				if (!Adapter.Instance.IsConnected)
				{
					if (!_view.InvokeMethodRequired)
					{
						SuspendRefreshLoop();
						CloseLibrary();
					}
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Fatal, ex);
			}
		}



		private void ProfileEditorPresenter_UpdateSpecification_Required(object sender, UpdateSpecificationEventArgs e)
		{
			try
			{
				// Specification update requests from a profile editor go to
				// Manage_UpdateSpecification_Required; failures here are reported as fatal, not as
				// Operation errors.
				Manage_UpdateSpecification_Required(e);
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Fatal, ex);
			}
		}
		#endregion Methods
	}
}

/*
 * Menu actions for the specification tree editor: adding, importing, copying, pasting, renaming,
 * deleting and unlocking elements, removing segment groupings, and find or replace. Most edits
 * first call TryLockDocument and return without changing anything when it fails. They then change
 * the SpecificationDefinition model through the tags on the selected TreeNode, update or rebuild
 * the tree, call SetSpecificationChangeStatus(true) and refresh the detail tab. Copy and Paste
 * share the _copyNode field. Adding components and deleting fields share the "affect change
 * everywhere" answer stored on Context.Instance. Imports open a selector presenter and finish in
 * that presenter's selection event handler.
 */
using Almevan.ServerAdapter;
using Almevan.ServerAdapter.HL7;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.HL7.UI.Presentation.Util;
using Almevan.Shared.Service;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Adapter = Almevan.ServerAdapter.HL7.Adapter;

namespace Almevan.Conformance.Shared.Presentation
{
	public partial class ProfileEditorControlPresenter : BaseEditorControlPresenter
	{
		/// <summary>
		/// Needs the document lock, then a Yes to the "affect change everywhere" question, before
		/// the library element selector opens. A No, or a failed lock, ends the action with no
		/// change.
		/// </summary>
		private void AddComponent(bool selectElement)
		{
			if (!TryLockDocument())
			{
				return;
			}

			// When RememberAnswerOnAffectChangeEverywhere is already set, this stored answer is
			// used and no dialog is shown.
			var answerOnAffectChangeEverywhere = Context.Instance.AnswerOnAffectChangeEverywhere;
			if (!Context.Instance.RememberAnswerOnAffectChangeEverywhere)
			{
				var caption = ResourceUtil.GetResource(_resourceManager, "ttlAffectChangeEverywhereQuestion");
				var message = ResourceUtil.GetResource(_resourceManager, "lblAffectChangeEverywhereQuestion");
				answerOnAffectChangeEverywhere = _view.ShowQuestion(new QuestionMessage(caption, message, MessageBoxButton.YesNo, false, true)) == DialogResult.Yes;

				// "Don't ask me again" is only honoured on Yes. After a No, Remember stays false
				// and the question comes back next time. For example, Yes with the box ticked sets
				// Remember and stores true, so later calls go straight to the selector.
				if (answerOnAffectChangeEverywhere)
				{
					Context.Instance.RememberAnswerOnAffectChangeEverywhere = _view.DontAskMeAgainQuestion;
				}

				// Remember is only true here after a Yes with the box ticked, so the stored answer
				// is always true.
				if (Context.Instance.RememberAnswerOnAffectChangeEverywhere)
				{
					Context.Instance.AnswerOnAffectChangeEverywhere = answerOnAffectChangeEverywhere;
				}
			}

			if (answerOnAffectChangeEverywhere)
			{
				ShowLibraryElementSelector(selectElement);
			}
		}

		/// <summary>
		/// Same lock, question and remember steps as AddComponent, ending in the same
		/// ShowLibraryElementSelector call.
		/// </summary>
		private void AddSubComponent(bool selectElement)
		{
			if (!TryLockDocument())
			{
				return;
			}

			var answerOnAffectChangeEverywhere = Context.Instance.AnswerOnAffectChangeEverywhere;
			if (!Context.Instance.RememberAnswerOnAffectChangeEverywhere)
			{
				var caption = ResourceUtil.GetResource(_resourceManager, "ttlAffectChangeEverywhereQuestion");
				var message = ResourceUtil.GetResource(_resourceManager, "lblAffectChangeEverywhereQuestion");
				answerOnAffectChangeEverywhere = _view.ShowQuestion(new QuestionMessage(caption, message, MessageBoxButton.YesNo, false, true)) == DialogResult.Yes;

				if (answerOnAffectChangeEverywhere)
				{
					Context.Instance.RememberAnswerOnAffectChangeEverywhere = _view.DontAskMeAgainQuestion;
				}

				if (Context.Instance.RememberAnswerOnAffectChangeEverywhere)
				{
					Context.Instance.AnswerOnAffectChangeEverywhere = answerOnAffectChangeEverywhere;
				}
			}

			if (answerOnAffectChangeEverywhere)
			{
				ShowLibraryElementSelector(selectElement);
			}
		}

		private void ImportMessage()
		{
			ImportElement(SpecificationFilterType.Message);
		}

		private void ImportSegment()
		{
			ImportElement(SpecificationFilterType.Segment);
		}

		private void ImportDataType()
		{
			ImportElement(SpecificationFilterType.DataType);
		}

		private void ImportTable()
		{
			ImportElement(SpecificationFilterType.Table);
		}

		/// <summary>
		/// Does nothing unless a specification is loaded in the tree. A specification definition
		/// file goes to the filter selector, limited to the one chosen element type. Any other
		/// package type can only come from the Table case and goes to table extraction. Either way,
		/// the import finishes in the selector's event handler.
		/// </summary>
		private void ImportElement(SpecificationFilterType selectedSpecificationFilterType)
		{
			try
			{
				if (_view.SpecificationDefinitionTree.SpecificationDefinition != null)
				{
					var title = ResourceUtil.GetResource(_resourceManager, "ttlImportElement_SelectSpecificationDefinitionTitle");
					// Only the Table import also accepts conformance profiles, because tables can
					// be extracted from them. The other element types accept specification
					// definitions only. The tree's current library document is passed in both
					// calls.
					var openDialogResult = selectedSpecificationFilterType == SpecificationFilterType.Table ? _view.ShowLibraryOpenDialog(title, new HashSet<DocumentPackageType>() { DocumentPackageType.SpecificationDefinition, DocumentPackageType.ConformanceProfile }, OpenDialogType.OpenDocument, _view.SpecificationDefinitionTree.LibraryDocument)
						: _view.ShowLibraryOpenDialog(title, new HashSet<DocumentPackageType>() { DocumentPackageType.SpecificationDefinition }, OpenDialogType.OpenDocument, _view.SpecificationDefinitionTree.LibraryDocument);

					// A cancelled dialog (null) or an entry with no local file ends the import.
					if (openDialogResult != null && !string.IsNullOrEmpty(openDialogResult.LocalFullName))
					{
						if (openDialogResult.OpenEntry.DocumentPackageType == DocumentPackageType.SpecificationDefinition)
						{
							_view.ShowLoadingIcon();
							// The library document is passed on only when the entry came from the
							// library, and is null for a plain file.
							LibraryDocument libraryDocument = openDialogResult.OpenEntry.UseLibrary ? openDialogResult.OpenEntry.LibraryFile.LibraryDocument : null;
							SpecificationDefinition specificationDefinition = DocumentLibraryHL7Util.ImportSpecificationDefinition(openDialogResult.OpenEntry.LocalFile);

							_view.HideLoadingIcon();
							if (specificationDefinition != null)
							{
								title = ResourceUtil.GetResource(_resourceManager, "ttlImportElementTitle");
								var specificationFilterSelector = _view.ShowSpecificationFilterSelector();
								specificationFilterSelector.DisplayData(title, libraryDocument, specificationDefinition, new List<SpecificationFilterType>() { selectedSpecificationFilterType }, false, true);
								// The handler is attached after DisplayData, so the import
								// continues only when the user confirms a filter.
								specificationFilterSelector.Filter_Seleted += SpecificationFilterSelectorPresenter_ImportElementFilter_Seleted;
							}
						}
						else//import tabLes
						{
							_view.ShowLoadingIcon();
							// The table column layout comes from
							// CreateDefaultImportConfigurations, which uses the stored setting or
							// the built-in three-column default.
							var tables = new ExtractTablesFromFileService(null).ExtractTablesMetadataFromFile(openDialogResult.OpenEntry, CreateDefaultImportConfigurations());
							_view.HideLoadingIcon();
							var importTablesLibraryPresenter = _view.ShowImportTablesFromFileSelector();
							importTablesLibraryPresenter.DisplayData(tables, _view.SpecificationDefinitionTree.SpecificationDefinition);
							importTablesLibraryPresenter.Tables_Selected += ImportTablesFromFileSelectorPresenter_Tables_Selected;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Hides the loading icon again, so an exception thrown between show and hide does
				// not leave it on screen.
				_view.HideLoadingIcon();
				ManageException(ErrorType.System, ex);
			}
		}

		private void Copy()
		{
			var selectedNode = _view.SelectedNode;
			// Only records the node. No model data is copied until Paste runs.
			if (CanCopyElement(selectedNode))
			{
				_copyNode = selectedNode;
			}
		}

		/// <summary>
		/// Pastes _copyNode under the selected node. A message is inserted next to the original. A
		/// segment group or segment is appended to a target message or segment group. A field is
		/// appended to a target segment or field.
		/// </summary>
		private void Paste()
		{
			var targetNode = _view.SelectedNode;

			// Because && short-circuits, the lock is only tried when the paste is allowed.
			if (CanPasteElement(targetNode) && TryLockDocument())
			{
				var specificationNode = _view.SelectedNode.FindSpecificationNode();
				var namingPattern = ResourceUtil.GetResource(_resourceManager, "namCopyElementNewName");
				var saveSpecificationNode = false;

				if (SpecificationDefinitionTreeModel.IsMessageNode(_copyNode))
				{
					var message = (_copyNode.Tag as MessageTreeTag)?.MessageDefinition;
					if (message != null)
					{
						// The copy gets the suffix on its structure ID and on its event type (or
						// on its message type when there is no event type). For example,
						// MsgStructID M with suffix S becomes "M(S)".
						var suffix = _view.SpecificationDefinitionTree.SpecificationDefinition.GetCopyMessageSuffix(message.MsgStructID);
						var messageCopy = new MessageDefinition(message)
						{
							MsgStructID = $"{message.MsgStructID}({suffix})"
						};

						if (!String.IsNullOrEmpty(message.EventType))
						{
							messageCopy.EventType = $"{message.EventType}({suffix})";
						}
						else
						{
							messageCopy.MsgType = $"{message.MsgType}({suffix})";
						}

						_view.SpecificationDefinitionTree.SpecificationDefinition.AddMessage(messageCopy);
						// The new message node goes directly after the copied node in the same
						// parent, at its index + 1, and is selected. No full tree rebuild is
						// needed here.
						_view.SelectedNode = SpecificationDefinitionTreeModel.AddMessageNodeToSpecificationNode(specificationNode, messageCopy, _copyNode.Parent.Nodes.IndexOf(_copyNode) + 1);
					}
				}
				else if (SpecificationDefinitionTreeModel.IsSegmentGroupNode(_copyNode))
				{
					var message = SpecificationDefinitionTreeModel.IsMessageNode(targetNode) ? (targetNode.Tag as MessageTreeTag)?.MessageDefinition : null;
					var segmentGroup = SpecificationDefinitionTreeModel.IsSegmentGroupNode(targetNode) ? (targetNode.Tag as SegmentGroupTreeTag)?.SegmentGroupLink : null;

					// A message target's list takes precedence. If the target is neither a message
					// nor a segment group, the list is null and nothing is pasted.
					var messageSegmentGroupsOrSegments = message?.GetOrCreateSegmentGroupOrSegmentReferences() ?? segmentGroup?.GetOrCreateSegmentGroupOrSegmentReferences();
					var copySegmentGroup = (_copyNode.Tag as SegmentGroupTreeTag)?.SegmentGroupLink;
					if (copySegmentGroup != null && messageSegmentGroupsOrSegments != null)
					{
						// Segment group copies are renamed with the resource naming pattern, while
						// segment copies below keep their name.
						var segmentGroupCopy = new SegmentGroupLink(copySegmentGroup)
						{
							Name = String.Format(namingPattern, copySegmentGroup.Name)
						};

						messageSegmentGroupsOrSegments.Add(new SegmentGroupOrSegmentLink
						{
							SegmentGroupReference = segmentGroupCopy
						});

						saveSpecificationNode = true;
					}
				}
				else if (SpecificationDefinitionTreeModel.IsSegmentNode(_copyNode))
				{
					var message = SpecificationDefinitionTreeModel.IsMessageNode(targetNode) ? (targetNode.Tag as MessageTreeTag)?.MessageDefinition : null;
					var segmentGroup = SpecificationDefinitionTreeModel.IsSegmentGroupNode(targetNode) ? (targetNode.Tag as SegmentGroupTreeTag)?.SegmentGroupLink : null;

					var messageSegmentGroupsOrSegments = message?.GetOrCreateSegmentGroupOrSegmentReferences() ?? segmentGroup?.GetOrCreateSegmentGroupOrSegmentReferences();
					var copySegment = (_copyNode.Tag as SegmentTreeTag)?.SegmentLink;
					if (copySegment != null && messageSegmentGroupsOrSegments != null)
					{
						var segmentCopy = new SegmentLink(copySegment);

						messageSegmentGroupsOrSegments.Add(new SegmentGroupOrSegmentLink
						{
							SegmentReference = segmentCopy
						});

						saveSpecificationNode = true;
					}
				}
				else if (SpecificationDefinitionTreeModel.IsFieldNode(_copyNode))
				{
					var segment = SpecificationDefinitionTreeModel.IsSegmentNode(targetNode) ? (targetNode.Tag as SegmentTreeTag)?.SegmentDefinition : null;
					var field = SpecificationDefinitionTreeModel.IsFieldNode(targetNode) ? (targetNode.Tag as FieldTreeTag)?.FieldDefinition : null;

					// The target segment's field list is used first, and otherwise the target
					// field's sub-field list.
					var segmentFields = segment?.GetOrCreateFieldReferences() ?? field?.GetOrCreateFieldReferences();
					var copyField = (_copyNode.Tag as FieldTreeTag)?.FieldLink;
					if (copyField != null && segmentFields != null)
					{
						var fieldCopy = new FieldLink(copyField)
						{
							Name = String.Format(namingPattern, copyField.Name)
						};

						segmentFields.Add(fieldCopy);
						saveSpecificationNode = true;

						// The changed definition is written back into the specification's
						// dictionaries, keyed by segment name or by field data type.
						if (segment != null)
						{
							_view.SpecificationDefinitionTree.SpecificationDefinition.Segments[segment.Name] = segment;
						}
						else if (field != null)
						{
							_view.SpecificationDefinitionTree.SpecificationDefinition.Fields[field.DataType] = field;
						}
					}
				}

				// Group, segment and field pastes change the model only, so the whole
				// specification node is rebuilt from the definition.
				if (saveSpecificationNode)
				{
					_view.ShowLoadingIcon();
					SpecificationDefinitionTreeModel.UpdateSpecificationNode(specificationNode, _view.SpecificationDefinitionTree.SpecificationDefinition);
					_view.HideLoadingIcon();
				}

				SetSpecificationChangeStatus(true);

				ProcessTabDetailVisibility();
			}
		}

		private void Rename()
		{
			try
			{
				if (!TryLockDocument())
				{
					return;
				}

				// The node's label edit starts only if it is not already in edit mode.
				if (_view.SelectedNode != null && !_view.SelectedNode.IsEditing)
				{
					_view.SelectedNode.BeginEdit();
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.System, ex);
			}
		}

		private void Delete()
		{
			try
			{
				var targetNode = _view.SelectedNode;
				// Nothing is deleted while the node's label is being edited.
				if (targetNode != null && !targetNode.IsEditing)
				{
					if (!TryLockDocument())
					{
						return;
					}

					// The lock is taken before CheckIfCanDelete runs.
					if (CheckIfCanDelete())
					{
						var specificationNode = targetNode.FindSpecificationNode();
						var specification = targetNode.GetSpecificationDefinition();

						if (SpecificationDefinitionTreeModel.IsMessageNode(targetNode))
						{
							if ((targetNode.Tag as MessageTreeTag)?.MessageDefinition is MessageDefinition messageDefinition && specification != null)
							{
								// A message is removed from the specification by its MsgStructID.
								// Segments and groups are unlinked from their parent message or
								// parent group only. In all three cases just the one tree node is
								// removed, without a rebuild.
								specification.RemoveMessage(messageDefinition.MsgStructID);
								DocumentSelectionTreeModel.RemoveNodeFromParentNode(targetNode);
								SetSpecificationChangeStatus(true);
							}
						}
						else if (SpecificationDefinitionTreeModel.IsSegmentNode(targetNode))
						{
							if ((targetNode.Tag as SegmentTreeTag)?.SegmentLink is SegmentLink segmentLink)
							{
								if (SpecificationDefinitionTreeModel.IsMessageNode(targetNode.Parent))
								{
									if ((targetNode.Parent.Tag as MessageTreeTag)?.MessageDefinition is MessageDefinition messageDefinition)
									{
										messageDefinition.RemoveSegment(segmentLink);
									}
								}
								else if (SpecificationDefinitionTreeModel.IsSegmentGroupNode(targetNode.Parent))
								{
									if ((targetNode.Parent.Tag as SegmentGroupTreeTag)?.SegmentGroupLink is SegmentGroupLink segmentGroupLink)
									{
										segmentGroupLink.RemoveSegment(segmentLink);
									}
								}
								DocumentSelectionTreeModel.RemoveNodeFromParentNode(targetNode);
								SetSpecificationChangeStatus(true);
							}
						}
						else if (SpecificationDefinitionTreeModel.IsSegmentGroupNode(targetNode))
						{
							if ((targetNode.Tag as SegmentGroupTreeTag)?.SegmentGroupLink is SegmentGroupLink segmentGroupLink)
							{
								if (SpecificationDefinitionTreeModel.IsMessageNode(targetNode.Parent))
								{
									if ((targetNode.Parent.Tag as MessageTreeTag)?.MessageDefinition is MessageDefinition messageDefinition)
									{
										messageDefinition.RemoveSegmentGroup(segmentGroupLink);
									}
								}
								else if (SpecificationDefinitionTreeModel.IsSegmentGroupNode(targetNode.Parent))
								{
									if ((targetNode.Parent.Tag as SegmentGroupTreeTag)?.SegmentGroupLink is SegmentGroupLink parentSegmentGroupLink)
									{
										parentSegmentGroupLink.RemoveSegmentGroup(segmentGroupLink);
									}
								}
								DocumentSelectionTreeModel.RemoveNodeFromParentNode(targetNode);
								SetSpecificationChangeStatus(true);
							}
						}
						else if (SpecificationDefinitionTreeModel.IsFieldNode(targetNode))
						{
							// Field deletion asks the same remembered "affect change everywhere"
							// question as AddComponent. A No leaves the field in place.
							var answerOnAffectChangeEverywhere = Context.Instance.AnswerOnAffectChangeEverywhere;
							if (!Context.Instance.RememberAnswerOnAffectChangeEverywhere)
							{
								var caption = ResourceUtil.GetResource(_resourceManager, "ttlAffectChangeEverywhereQuestion");
								var message = ResourceUtil.GetResource(_resourceManager, "lblAffectChangeEverywhereQuestion");
								answerOnAffectChangeEverywhere = _view.ShowQuestion(new QuestionMessage(caption, message, MessageBoxButton.YesNo, false, true)) == DialogResult.Yes;

								if (answerOnAffectChangeEverywhere)
								{
									Context.Instance.RememberAnswerOnAffectChangeEverywhere = _view.DontAskMeAgainQuestion;
								}

								if (Context.Instance.RememberAnswerOnAffectChangeEverywhere)
								{
									Context.Instance.AnswerOnAffectChangeEverywhere = answerOnAffectChangeEverywhere;
								}
							}

							if (answerOnAffectChangeEverywhere)
							{
								if (targetNode.Tag is FieldTreeTag fieldTreeTag && fieldTreeTag.FieldDefinition != null && specification != null)
								{
									if (SpecificationDefinitionTreeModel.IsSegmentNode(targetNode.Parent))
									{
										if ((targetNode.Parent.Tag as SegmentTreeTag)?.SegmentDefinition is SegmentDefinition segmentDefinition)
										{
											segmentDefinition.RemoveField(fieldTreeTag.FieldLink);
											// The changed parent definition is stored back under
											// its key. The specification node is then rebuilt from
											// the whole definition, instead of only the one node
											// being removed.
											specification.Segments[segmentDefinition.Name] = segmentDefinition;
										}
									}
									else if (SpecificationDefinitionTreeModel.IsFieldNode(targetNode.Parent))
									{
										if ((targetNode.Parent.Tag as FieldTreeTag)?.FieldDefinition is FieldDefinition parentFieldDefinition)
										{
											parentFieldDefinition.RemoveField(fieldTreeTag.FieldLink);
											specification.Fields[parentFieldDefinition.DataType] = parentFieldDefinition;
										}
									}
									DocumentSelectionTreeModel.RemoveNodeFromParentNode(targetNode);
									SetSpecificationChangeStatus(true);

									var resource = ResourceUtil.GetResource(_resourceManager, "msgUpdatingSpecificationDefinitionInTree");
									_view.ShowWaitIcon(resource);
									SpecificationDefinitionTreeModel.UpdateSpecificationNode(specificationNode, specification);
									_view.HideWaitIcon();

									ProcessTabDetailVisibility();
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.System, ex);
			}
		}

		private void Unlock()
		{
			try
			{
				var targetNode = _view.SelectedNode;
				// Unlocking only runs in server mode, for specification or document nodes that the
				// current user has locked.
				if (Adapter.Instance.UseServer)
				{
					LibraryDocument libraryDocument = null;
					if (targetNode.IsSpecificationNode() || DocumentSelectionTreeModel.IsDocumentNode(targetNode))
					{
						libraryDocument = (targetNode.Tag as LibraryEntryTreeTag)?.LibraryDocument;
					}

					if (libraryDocument != null && libraryDocument.IsLocked && Adapter.Instance.IsCurrentUser(libraryDocument.LockOwner))
					{
						var caption = ResourceUtil.GetResource(_resourceManager, "ttlProfileEditorControlUnlockQuestion");
						var message = String.Format(ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControlUnlockQuestion"), libraryDocument.Name);
						if (_view.ShowQuestion(new QuestionMessage(caption, message, MessageBoxButton.OkCancel)) == DialogResult.OK)
						{
							// After the lock is released, the local LibraryDocument gets back its
							// OldParent and OldName and loses its lock owner.
							Adapter.Instance.ReleaseLock(new List<LibraryDocument> { libraryDocument });

							if (targetNode.IsSpecificationNode())
							{
								if (targetNode.Tag is SpecificationTreeTag specificationTreeTag && specificationTreeTag.LibraryDocument != null)
								{
									specificationTreeTag.LibraryDocument.Parent = specificationTreeTag.LibraryDocument.OldParent;
									specificationTreeTag.LibraryDocument.Name = specificationTreeTag.LibraryDocument.OldName;
									specificationTreeTag.LibraryDocument.LockOwner = String.Empty;

									// A definition that is already loaded is reloaded from the
									// library, so the tree shows the stored version.
									if (specificationTreeTag.SpecificationDefinition != null)
									{
										_view.ShowLoadingIcon();
										var specificationDefinition = DocumentLibraryHL7Util.GetSpecificationDefinition(specificationTreeTag.LibraryDocument);
										_view.HideLoadingIcon();
										if (specificationDefinition != null)
										{
											var resource = ResourceUtil.GetResource(_resourceManager, "msgUpdatingSpecificationDefinitionInTree");
											_view.ShowWaitIcon(resource);
											SpecificationDefinitionTreeModel.UpdateSpecificationNode(targetNode, specificationDefinition);
											_view.HideWaitIcon();
										}
									}
								}
							}

							// The library entries are refreshed after every confirmed unlock,
							// whether or not the node was a specification node.
							_view.SpecificationDefinitionTree.RefreshLibraryEntries(true);
							ProcessTabDetailVisibility();
						}
					}
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.System, ex);
			}
		}

		/// <summary>
		/// Removes one segment grouping: from the parent group when the selected group is nested,
		/// otherwise from the message.
		/// </summary>
		private void RemoveSegmentGrouping()
		{
			if (!TryLockDocument())
			{
				return;
			}

			if (_view.SelectedNode != null && SpecificationDefinitionTreeModel.IsSegmentGroupNode(_view.SelectedNode))
			{
				try
				{
					var specificationNode = _view.SelectedNode.FindSpecificationNode();
					var specification = specificationNode.GetSpecificationDefinition();
					var messageTreeTag = SpecificationDefinitionTreeModel.FindMessageNode(_view.SelectedNode).Tag as MessageTreeTag;
					var segmentGroupTreeTag = _view.SelectedNode.Tag as SegmentGroupTreeTag;

					if (segmentGroupTreeTag?.SegmentGroupLink is SegmentGroupLink segmentGroupLink && messageTreeTag?.MessageDefinition is MessageDefinition message && specification != null)
					{
						if (_view.SelectedNode.Parent != null && SpecificationDefinitionTreeModel.IsSegmentGroupNode(_view.SelectedNode.Parent))
						{
							if (_view.SelectedNode.Parent.Tag is SegmentGroupTreeTag parentSegmentGroupTreeTag && parentSegmentGroupTreeTag.SegmentGroupLink is SegmentGroupLink parentSegmentGroupLink)
							{
								parentSegmentGroupLink.RemoveSegmentGrouping(segmentGroupLink);
							}
						}
						else
						{
							message.RemoveSegmentGrouping(segmentGroupLink);
						}

						var resource = ResourceUtil.GetResource(_resourceManager, "msgUpdatingSpecificationDefinitionInTree");
						_view.ShowWaitIcon(resource);
						// The message is stored back under its MsgStructID before the tree is
						// rebuilt from the specification.
						specification.Messages[message.MsgStructID] = message;
						SpecificationDefinitionTreeModel.UpdateSpecificationNode(specificationNode, specification);
						_view.HideWaitIcon();

						SetSpecificationChangeStatus(true);

						ProcessTabDetailVisibility();
					}
				}
				catch (Exception ex)
				{
					ManageException(ErrorType.System, ex);
				}
			}
		}

		/// <summary>
		/// Works only on a message node, and calls the message's parameterless
		/// RemoveSegmentGrouping.
		/// </summary>
		private void RemoveAllSegmentGroupings()
		{
			if (!TryLockDocument())
			{
				return;
			}

			if (_view.SelectedNode != null && SpecificationDefinitionTreeModel.IsMessageNode(_view.SelectedNode))
			{
				var specificationNode = _view.SelectedNode.FindSpecificationNode();
				var specification = specificationNode.GetSpecificationDefinition();
				var messageTreeTag = _view.SelectedNode.Tag as MessageTreeTag;

				if (messageTreeTag?.MessageDefinition is MessageDefinition message && specification != null)
				{
					message.RemoveSegmentGrouping();

					var resource = ResourceUtil.GetResource(_resourceManager, "msgUpdatingSpecificationDefinitionInTree");
					_view.ShowWaitIcon(resource);
					specification.Messages[message.MsgStructID] = message;
					SpecificationDefinitionTreeModel.UpdateSpecificationNode(specificationNode, specification);
					_view.HideWaitIcon();

					SetSpecificationChangeStatus(true);

					ProcessTabDetailVisibility();
				}
			}
		}

		private void Find()
		{
			FindAndReplace(FindAndReplaceType.Find);
		}

		private void Replace()
		{
			FindAndReplace(FindAndReplaceType.Replace);
		}
	}
}

#region Namespace

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.Util;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.HL7.UI.Presentation.Util;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Table;
using Almevan.Shared.HL7.Comparison;

#endregion

namespace Almevan.Conformance.Shared.Presentation
{
	/// <summary>
	/// Presenter of the <seealso cref="IProfileEditorControlView"/> class
	/// </summary>
	public partial class ProfileEditorControlPresenter : BaseEditorControlPresenter
	{
		#region Event Handling Methods

		/// <summary>
		/// Handler of the "ProfileEditorControl_Drag_Over" event from "ProfileEditorControl_View" View
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments</param>
		private void View_Drag_Over(object sender, DataObjectEventArgs e)
		{
			try
			{
				TreeNode sourceNode = sender as TreeNode;
				TreeNode nodeToDrop = e.DataObject.GetData(typeof(TreeNode)) as TreeNode;

				e.Cancelled = true;

				if (sourceNode.Parent == nodeToDrop)
				{
					return;
				}

				if (SpecificationDefinitionTreeModel.IsSegmentGroupNode(nodeToDrop) || SpecificationDefinitionTreeModel.IsMessageNode(nodeToDrop))
				{
					//Don't authorize drop if source and "To be dropped" node aren't in the same message.
					TreeNode sourceMessageNode = SpecificationDefinitionTreeModel.FindMessageNode(sourceNode);
					TreeNode nodeToDropMessageNode = SpecificationDefinitionTreeModel.FindMessageNode(nodeToDrop);
						
					e.Cancelled = sourceMessageNode != nodeToDropMessageNode;
				}
			}
			catch (Exception exception)
			{
				ManageException(ErrorType.COM_GENERIC_ERROR, exception);
			}
		}

		/// <summary>
		/// Handler of the "ProfileEditorControl_Drag_Drop" event from "ProfileEditorControl_View" View
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments</param>
		private void View_Drag_Drop(object sender, DragEventArgs e)
		{
			try
			{
				TreeNode nodeToDrop = e.Data.GetData(typeof(TreeNode)) as TreeNode;
				TreeNode targetNode = _view.SelectedNode;

				if ((SpecificationDefinitionTreeModel.IsSegmentNode(nodeToDrop) || SpecificationDefinitionTreeModel.IsSegmentGroupNode(nodeToDrop))
					&& (SpecificationDefinitionTreeModel.IsMessageNode(targetNode) || SpecificationDefinitionTreeModel.IsSegmentGroupNode(targetNode)))
				{
					if (!TryLockDocument())
					{
						return;
					}

					int index = nodeToDrop.Parent.Nodes.IndexOf(nodeToDrop);
					SegmentLink segmentLinkToDrop = SpecificationDefinitionTreeModel.IsSegmentNode(nodeToDrop) ? (nodeToDrop.Tag as SegmentTreeTag).SegmentLink : null;
					SegmentGroupLink segmentGroupLinkToDrop = SpecificationDefinitionTreeModel.IsSegmentGroupNode(nodeToDrop) ? (nodeToDrop.Tag as SegmentGroupTreeTag).SegmentGroupLink : null;

					//Removing dropped node reference.
					if (SpecificationDefinitionTreeModel.IsMessageNode(nodeToDrop.Parent))
					{
						MessageDefinition messageDefinitionDropped = (nodeToDrop.Parent.Tag as MessageTreeTag).MessageDefinition;

						if (messageDefinitionDropped != null)
						{
							List<SegmentGroupOrSegmentLink> childrenList = messageDefinitionDropped.GetChildrenList();
							childrenList.RemoveAt(index);
							messageDefinitionDropped.UpdateChildrenList(childrenList);
						}
					}
					else if (SpecificationDefinitionTreeModel.IsSegmentGroupNode(nodeToDrop.Parent))
					{
						SegmentGroupLink segmentGroupLinkDropped = (nodeToDrop.Parent.Tag as SegmentGroupTreeTag).SegmentGroupLink;

						if (segmentGroupLinkDropped != null)
						{
							List<SegmentGroupOrSegmentLink> childrenList = segmentGroupLinkDropped.GetChildrenList();
							childrenList.RemoveAt(index);
							segmentGroupLinkDropped.UpdateChildrenList(childrenList);
						}
					}

					//Adding dropped node to new parent node
					if (SpecificationDefinitionTreeModel.IsMessageNode(targetNode))
					{
						MessageDefinition messageDefinitionTarget = (targetNode.Tag as MessageTreeTag).MessageDefinition;

						if (messageDefinitionTarget != null)
						{
							List<SegmentGroupOrSegmentLink> childrenList = messageDefinitionTarget.GetChildrenList();
							childrenList.Add(new SegmentGroupOrSegmentLink { SegmentReference = segmentLinkToDrop, SegmentGroupReference = segmentGroupLinkToDrop });
							messageDefinitionTarget.UpdateChildrenList(childrenList);
						}
					}
					else if (SpecificationDefinitionTreeModel.IsSegmentGroupNode(targetNode))
					{
						SegmentGroupLink segmentGroupLinkTarget = (targetNode.Tag as SegmentGroupTreeTag).SegmentGroupLink;

						if (segmentGroupLinkTarget != null)
						{
							List<SegmentGroupOrSegmentLink> childrenList = segmentGroupLinkTarget.GetChildrenList();
							childrenList.Add(new SegmentGroupOrSegmentLink { SegmentReference = segmentLinkToDrop, SegmentGroupReference = segmentGroupLinkToDrop });
							segmentGroupLinkTarget.UpdateChildrenList(childrenList);
						}
					}

					//Removing dropped node from parent node.
					DocumentSelectionTreeModel.RemoveNodeFromParentNode(nodeToDrop);

					//Adding dropped node to new node.
					targetNode.Nodes.Add(nodeToDrop);

					SetSpecificationChangeStatus(true);

					this.ProcessTabDetailVisibility();
				}
			}
			catch (Exception exception)
			{
				ManageException(ErrorType.COM_GENERIC_ERROR, exception);
			}
		}

		/// <summary>
		/// Handler of the "ProfileEditorControl_Specification_BeforeExpand" event from "ProfileEditorControl_View" View
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments</param>
		void View_Specification_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			try
			{
				if (e != null && e.Node != null)
				{
					this.ExpandNode(e.Node);
				}
			}
			catch (Exception exception)
			{
				ManageException(ErrorType.COM_GENERIC_ERROR, exception);
			}
		}

		/// <summary>
		/// Handler of the "ProfileEditorControl_Specification_NodeMouseClick" event from "ProfileEditorControl_View" View
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments</param>
		private void View_Specification_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			try
			{
				TreeNode folderNode = DocumentSelectionTreeModel.FindFolderNode(_view.SelectedNode);
				var folderName = (folderNode == null) ? string.Empty : folderNode.Text;

				this.ProcessTabDetailVisibility();
			}
			catch (Exception exception)
			{
				ManageException(ErrorType.COM_GENERIC_ERROR, exception);
			}
		}

		/// <summary>
		/// Handler of the "ProfileEditorControl_Specification_AfterLabelEdit" event from "ProfileEditorControl_View" View
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments</param>
		private void View_Specification_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			try
			{
				e.CancelEdit = true;

				// Node renaming canceled
				if (e.Label == null)
				{
					_view.SpecificationDefinitionTree.RefreshLibraryEntries(false);
					return;
				}
				
				if (e.Label.Length == 0)
				{
					e.Node.BeginEdit();
					return;
				}

				string name = e.Label.Trim();
				if (_elementDetailControlPresenter != null)
				{
					_elementDetailControlPresenter.ChangeName(name);
				}

				this.ProcessTabDetailVisibility();
			}
			catch (Exception exception)
			{
				ManageException(ErrorType.COM_GENERIC_ERROR, exception);
			}
		}

		/// <summary>
		/// Handler of the "ProfileEditorControl_Specification_DrawNode" event from "ProfileEditorControl_View" View
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments</param>
		private void View_Specification_DrawNode(object sender, DrawTreeNodeEventArgs e)
		{
			try
			{
				//Invalid node, Nothing to draw
				if (e.Bounds.Left == -1 && e.Bounds.Top == 0)
				{
					return;
				}

				if (e.Node != null)
				{
					//Display Document Status Image
					LibraryEntryTreeTag treeTag = e.Node.Tag as LibraryEntryTreeTag;
					Image statusImage = DocumentSelectionTreeModel.GetDocumentStatusImage(treeTag == null ? null : treeTag.LibraryDocument);

					if (statusImage != null)
					{
						Size textSize = TextRendererUtil.MeasureText(e.Node.Text, e.Node.TreeView.Font);

						int statusImageX = e.Bounds.Left + textSize.Width;
						int statusImageY = e.Bounds.Top + (e.Node.Bounds.Height - statusImage.Size.Height) / 2;

						e.Graphics.DrawImage(statusImage, statusImageX, statusImageY, statusImage.Size.Width, statusImage.Size.Height);
					}
				}
			}
			catch (Exception exception)
			{
				ManageException(ErrorType.COM_GENERIC_ERROR, exception);
			}
		}

		/// <summary>
		/// Handler of the "LibraryEditorPresenter_DataChanged" event of the "LibraryEditor_PresentationModel" class
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments containing the event data</param>
		private void LibraryEditorPresenter_LibraryEditor_DataChanged(object sender, LibraryEditorDataChangedEventArgs e)
		{
			try
			{
				TreeNode specificationNode = DocumentSelectionTreeModelHL7Extensions.FindSpecificationNode(_view.SelectedNode);

				if (specificationNode != null)
				{
					if (!TryLockDocument())
					{
						return;
					}

					string msg = ResourceUtil.GetResource(_resourceManager, "msgUpdatingSpecificationDefinitionInTree");
					_view.ShowWaitIcon(msg);
					SpecificationDefinitionTreeModel.UpdateSpecificationNode(specificationNode, e.LibraryEditor.SpecificationDefinition);
					_view.SpecificationDefinitionTree.SpecificationDefinition = e.LibraryEditor.SpecificationDefinition;
					_view.HideWaitIcon();

					SetSpecificationChangeStatus(true);
					this.ProcessTabDetailVisibility();
				}
			}
			catch (Exception exception)
			{
				ManageException(ErrorType.COM_GENERIC_ERROR, exception);
			}
		}
		
		/// <summary>
		/// Handler of the "LibraryEditorPresenter_LockDocument_Required" event of the "LibraryEditor_PresentationModel" class
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments containing the event data</param>
		private void LibraryEditorPresenter_LockDocument_Required(object sender, LockLibraryDocumentEventArgs e)
		{
			try
			{
				e.Cancel = !TryLockDocument();
			}
			catch (Exception exception)
			{
				ManageException(ErrorType.COM_GENERIC_ERROR, exception);
			}
		}

		#region FindAndReplace

		/// <summary>
		/// Handler of the <see cref="LibraryEditorPresenter.GoToDefinition_Clicked"/> event of the
		/// <see cref="ProfileEditorControlPresenter"/> class
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments containing the event data</param>
		private void LibraryEditorPresenter_GoToDefinition_Clicked(object sender, ObjectEventArgs e)
		{
			try
			{
				FindAndReplace_GoToDefinition(e);
			}
			catch (Exception exception)
			{
				ManageException(ErrorType.COM_GENERIC_ERROR, exception);
			}
		}
		
		#endregion
		
		/// <summary>
		/// Handler of the "LibraryEditorPresenter_Closed" event of the "LibraryEditorPresenter" class
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments containing the event data</param>
		private void LibraryEditorPresenter_Closed(object sender, EventArgs e)
		{
			try
			{
				if (_libraryEditorPresenter != null)
				{
					_libraryEditorPresenter.LibraryEditor_DataChanged -= LibraryEditorPresenter_LibraryEditor_DataChanged;
					_libraryEditorPresenter.LockDocument_Required -= LibraryEditorPresenter_LockDocument_Required;
					_libraryEditorPresenter.GoToDefinition_Clicked -= LibraryEditorPresenter_GoToDefinition_Clicked;
					_libraryEditorPresenter.Closed -= LibraryEditorPresenter_Closed;
					_libraryEditorPresenter = null;
				}

				if (_libraryElementSelectorPresenter != null)
				{
					TreeNode selectedNode = _view.SelectedNode;
					LibraryElementSelectorModel libraryElementSelectorModel = null;

					if (SpecificationDefinitionTreeModel.IsMessageNode(selectedNode) || SpecificationDefinitionTreeModel.IsSegmentGroupNode(selectedNode))
					{
						libraryElementSelectorModel = CreateSegmentLibraryElementSelectorModel(selectedNode, false);
					}
					else if (SpecificationDefinitionTreeModel.IsSegmentNode(selectedNode) || SpecificationDefinitionTreeModel.IsFieldNode(selectedNode))
					{
						libraryElementSelectorModel = CreateDataTypeLibraryElementSelectorModel(selectedNode, false);
					}

					if (libraryElementSelectorModel != null)
					{
						_libraryElementSelectorPresenter.DisplayData(libraryElementSelectorModel);
					}
				}

				this.ProcessTabDetailVisibility();
			}
			catch (Exception exception)
			{
				ManageException(ErrorType.COM_GENERIC_ERROR, exception);
			}
		}

		/// <summary>
		/// Handler of the "TableEditorPresenter_DataChanged" event of the "TableEditorPresenter" class
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments containing the event data</param>
		private void TableEditorPresenter_TableEditor_DataChanged(object sender, TableEditorDataChangedEventArgs e)
		{
			try
			{
				TreeNode specificationNode = DocumentSelectionTreeModelHL7Extensions.FindSpecificationNode(_view.SelectedNode);

				if (specificationNode != null)
				{
					SpecificationTreeTag specificationTreeTag = specificationNode.Tag as SpecificationTreeTag;

					if (specificationTreeTag != null && specificationTreeTag.LibraryDocument != null && !specificationTreeTag.LibraryDocument.IsReadOnly)
					{
						if (!TryLockDocument())
						{
							return;
						}
						
						string msg = ResourceUtil.GetResource(_resourceManager, "msgUpdatingSpecificationDefinitionInTree");
						_view.ShowWaitIcon(msg);
						specificationTreeTag.SpecificationDefinition.TableLibrary = e.TableEditorData.GetTableLibraryObjectFromModel();
						SpecificationDefinitionTreeModel.UpdateSpecificationNode(specificationNode, specificationTreeTag.SpecificationDefinition);
						_view.HideWaitIcon();

						SetSpecificationChangeStatus(true);
						this.ProcessTabDetailVisibility();
					}
				}
			}
			catch (Exception exception)
			{
				ManageException(ErrorType.COM_GENERIC_ERROR, exception);
			}
		}

		/// <summary>
		/// Handler of the "TableEditorPresenter_Closed" event of the "TableEditorPresenter" class
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments containing the event data</param>
		private void TableEditorPresenter_Closed(object sender, EventArgs e)
		{
			try
			{
				TableEditorPresenter presenter = sender as TableEditorPresenter;

				if (presenter != null)
				{
					presenter.TableEditor_DataChanged -= TableEditorPresenter_TableEditor_DataChanged;
					presenter.Closed -= TableEditorPresenter_Closed;
				}
			}
			catch (Exception exception)
			{
				ManageException(ErrorType.COM_GENERIC_ERROR, exception);
			}
		}
		
		/// <summary>
		/// Handler of the "ProfileEditorControlPresenter_CustomTemplate_SelectionChanged" event from "CustomTemplateSelectorControlPresenter" SubPresenter.
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments containing the event data</param>
		protected override void CustomTemplateSelectorPresenter_CustomTemplate_SelectionChanged(object sender, CustomTemplateSelectorEventArgs e)
		{
			try
			{
				if (!TryLockDocument())
				{
					return;
				}

				base.CustomTemplateSelectorPresenter_CustomTemplate_SelectionChanged(sender, e);

				this.ProcessTabDetailVisibility();
				SetSpecificationChangeStatus(true);
			}
			catch (Exception exception)
			{
				ManageException(ErrorType.COM_GENERIC_ERROR, exception);
			}
		}
		
		/// <summary>
		/// Handler of the "ProfileEditorControlPresenter_ImportElementFilter_Seleted" event from "SpecificationFilterSelectorPresenter" SubPresenter.
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments containing the event data</param>
		private void SpecificationFilterSelectorPresenter_ImportElementFilter_Seleted(object sender, SimpleSpecificationFilterChangedEventArgs e)
		{
			try
			{
				if (!TryLockDocument())
				{
					return;
				}

				SpecificationFilterSelectorPresenter presenter = sender as SpecificationFilterSelectorPresenter;

				if (presenter != null && _view.SpecificationDefinitionTree.SpecificationDefinition != null && e != null && e.SpecificationFilter != null && e.SpecificationFilter.SpecificationDefinition != null)
				{
					presenter.Filter_Seleted -= SpecificationFilterSelectorPresenter_ImportElementFilter_Seleted;
					
					//Select node before changes it to be able to select it again after changing the value.
					TreeNode resultTreeNode = _view.SelectedNode;
					SpecificationDefinition specification = _view.SpecificationDefinitionTree.SpecificationDefinition;

					string msg = ResourceUtil.GetResource(_resourceManager, "msgUpdatingSpecificationDefinitionInTree");
					_view.ShowWaitIcon(msg);
					
					SimpleSpecificationFilter filter = e.SpecificationFilter.SimpleSpecificationFilter;
					SpecificationDefinition specificationDefinitionToSave;

					specificationDefinitionToSave = new SpecificationDefinition(specification);
					HashSet<string> savedTableNames = new HashSet<string>(specificationDefinitionToSave.Tables.Keys);
					HashSet<string> savedDataTypeNames = new HashSet<string>(specificationDefinitionToSave.Fields.Keys);
					HashSet<string> savedSegmentNames = new HashSet<string>(specificationDefinitionToSave.Segments.Keys);

					//Import components from library.
					Dictionary<string, string> importedTableNames = specificationDefinitionToSave.ImportTables(_view.SpecificationDefinitionTree.LibraryDocument, filter);
					Dictionary<string, string> importedDataTypeNames = specificationDefinitionToSave.ImportDataTypes(_view.SpecificationDefinitionTree.LibraryDocument, filter, savedTableNames, savedDataTypeNames, importedTableNames);
					Dictionary<string, string> importedSegmentNames = specificationDefinitionToSave.ImportSegments(_view.SpecificationDefinitionTree.LibraryDocument, filter, savedTableNames, savedDataTypeNames, importedTableNames, importedDataTypeNames);

					//Give dictionaries to messages after all tables, datatype and segments are imported to import only the messages that may be need.
					specificationDefinitionToSave.ImportMessages(_view.SpecificationDefinitionTree.LibraryDocument, filter, savedSegmentNames, importedSegmentNames);

					if (e.SpecificationFilter.SpecificationFilterTypes.Contains(SpecificationFilterType.Segment))
					{
						//Add imported nodes to the specification tree.
						if (SpecificationDefinitionTreeModel.IsMessageNode(resultTreeNode) || SpecificationDefinitionTreeModel.IsSegmentGroupNode(resultTreeNode))
						{
							resultTreeNode.Expand();

							//Add Segments
							foreach (var segmentFilter in e.SpecificationFilter.Segments)
							{
								SimpleSegmentFilter segment = segmentFilter.Value;

								if (segment.Selected)
								{
									string segmentDefinitionName = importedSegmentNames.ContainsKey(segment.Name) ? importedSegmentNames[segment.Name] : segment.Name;
									SegmentDefinition segmentDefinition = specificationDefinitionToSave.GetSegment(segmentDefinitionName);

									if (segmentDefinition != null)
									{
										SegmentLink segmentLink = new SegmentLink
										{
											Name = segmentDefinition.Name,
											Min = "0",
											Max = "1",
											Usage = UsageType.O
										};

										bool isNodeReplaced = false;
										if (SpecificationDefinitionTreeModel.IsMessageNode(resultTreeNode))
										{
											MessageDefinition messageDefinition = (resultTreeNode.Tag as MessageTreeTag).MessageDefinition;
											if (messageDefinition != null)
											{
												//If message definition has no segment reference, we put the segment reference in.
												if (messageDefinition.SegmentReference == null)
												{
													messageDefinition.SegmentReference = segmentLink;
													isNodeReplaced = true;
												}
												else //Else we add the imported segment as a new SegmentGroupOrSegmentLink.
												{
													if (messageDefinition.SegmentGroupOrSegmentReferences == null)
													{
														messageDefinition.SegmentGroupOrSegmentReferences = new List<SegmentGroupOrSegmentLink>();
													}
													messageDefinition.SegmentGroupOrSegmentReferences.Add(
														new SegmentGroupOrSegmentLink { SegmentReference = segmentLink });
												}
											}
										}
										else
										{
											SegmentGroupLink segmentGroupDefinition = (resultTreeNode.Tag as SegmentGroupTreeTag).SegmentGroupLink;
											if (segmentGroupDefinition != null)
											{
												if (segmentGroupDefinition.SegmentGroupOrSegmentReferences == null)
												{
													segmentGroupDefinition.SegmentGroupOrSegmentReferences = new List<SegmentGroupOrSegmentLink>();
												}
												segmentGroupDefinition.SegmentGroupOrSegmentReferences.Add(
													new SegmentGroupOrSegmentLink { SegmentReference = segmentLink });
											}
										}

										//Create an add node in tree.
										_view.SelectedNode = SpecificationDefinitionTreeModel.AddSegmentNodeToParentNode(resultTreeNode, segmentLink, specificationDefinitionToSave, isNodeReplaced);
									}
								}
							}
							
							//Find found message node and update is message definition with the updated segment definition
							TreeNode messageNode= SpecificationDefinitionTreeModel.FindMessageNode(resultTreeNode);
							if (messageNode != null && messageNode.Tag != null)
							{
								MessageTreeTag messageTreeTag = messageNode.Tag as MessageTreeTag;
								specificationDefinitionToSave.Messages[messageTreeTag.MessageDefinition.MsgStructID] = messageTreeTag.MessageDefinition;
							}
						}
					}

					//Update tree to make sure everything in tree is up to date
					SpecificationDefinitionTreeModel.UpdateSpecificationNode(DocumentSelectionTreeModelHL7Extensions.FindSpecificationNode(_view.SelectedNode), specificationDefinitionToSave);
					_view.SpecificationDefinitionTree.SpecificationDefinition = specificationDefinitionToSave;

					_view.HideWaitIcon();

					SetSpecificationChangeStatus(true);
					this.ProcessTabDetailVisibility();

					presenter.Close();
				}
			}
			catch (Exception exception)
			{
				ManageException(ErrorType.COM_GENERIC_ERROR, exception);
			}
		}
		
		/// <summary>
		/// Handler of the "ElementDetailControlPresenter_ElementDetail_DataChanged" event of the "ElementDetailControlPresenter" class
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments containing the event data</param>
		private void ElementDetailControlPresenter_ElementDetail_DataChanged(object sender, ElementDetailEventArgs e)
		{
			try
			{
				if (!TryLockDocument())
				{
					return;
				}

				if (e != null && e.ElementDetail != null)
				{
					TreeNode specificationNode = DocumentSelectionTreeModelHL7Extensions.FindSpecificationNode(_view.SelectedNode);

					if (specificationNode != null && !e.ElementDetail.IsMessage)
					{
						string msg = ResourceUtil.GetResource(_resourceManager, "msgUpdatingSpecificationDefinitionInTree");
						_view.ShowWaitIcon(msg);
						SpecificationDefinitionTreeModel.UpdateSpecificationNode(specificationNode, e.SpecificationDefinition);
						_view.HideWaitIcon();

						int nextIndex;
						//Calculate the next node to select if Index Changed
						if (e.Property == "Sequence" && e.NewValue != null && int.TryParse(e.NewValue.ToString(), out nextIndex))
						{
							if (_view.SelectedNode.Parent != null && _view.SelectedNode.Parent.Nodes.Count > nextIndex - 1)
							{
								_view.SelectedNode = _view.SelectedNode.Parent.Nodes[nextIndex - 1];
							}
						}
					}
					else if (_view.SelectedNode != null)
					{
						SpecificationDefinitionTreeModel.UpdateNode(_view.SelectedNode, _view.SelectedNode.Tag);
					}

					if (e.Property == "Table" || e.Property == "Name" || e.Property == "DataType"
						|| (e.ElementDetail.IsSegmentGroup && e.Property == "Ignored"))
					{
						this.ProcessTabDetailVisibility();
					}
				}

				SetSpecificationChangeStatus(true);
			}
			catch (Exception exception)
			{
				ManageException(ErrorType.COM_GENERIC_ERROR, exception);
			}
		}
		
		/// <summary>
		/// Handler of the "ElementDetailControlPresenter_OpenCustomTemplateSelector_Clicked" event of the "ElementDetailControlPresenter" class
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments containing the event data</param>
		private void ElementDetailControlPresenter_OpenCustomTemplateSelector_Clicked(object sender, EventArgs e)
		{
			try
			{
				OpenCustomTemplateEditor();
			}
			catch (Exception exception)
			{
				ManageException(ErrorType.COM_GENERIC_ERROR, exception);
			}
		}

		/// <summary>
		/// Handler of the "ElementDetailControlPresenter_OpenSegmentEditor_Clicked" event of the
		/// "ElementDetailControlPresenter" class
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments containing the event data</param>
		private void ElementDetailControlPresenter_OpenSegmentEditor_Clicked(object sender, ObjectEventArgs e)
		{
			try
			{
			    var model = e.Object as ElementEntryModel;
				string libraryElementName = model != null ? model.SegmentName : string.Empty;
				OpenLibraryEditor(TabLibrary.Segment, libraryElementName);
			}
			catch (Exception exception)
			{
				ManageException(ErrorType.COM_GENERIC_ERROR, exception);
			}
		}

		/// <summary>
		/// Handler of the "ElementDetailControlPresenter_OpenDataTypeEditor_Clicked" event of the
		/// "ElementDetailControlPresenter" class
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments containing the event data</param>
		private void ElementDetailControlPresenter_OpenDataTypeEditor_Clicked(object sender, ObjectEventArgs e)
		{
			try
			{
                var model = e.Object as ElementEntryModel;
                string libraryElementName = model != null ? model.DataType : string.Empty;
				OpenLibraryEditor(TabLibrary.DataType, libraryElementName);
			}
			catch (Exception exception)
			{
				ManageException(ErrorType.COM_GENERIC_ERROR, exception);
			}
		}

		/// <summary>
		/// Handler of the "ElementDetailControlPresenter_OpenTableEditor_Clicked" event of the "ElementDetailControlPresenter" class
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments containing the event data</param>
		private void ElementDetailControlPresenter_OpenTableEditor_Clicked(object sender, ObjectEventArgs e)
		{
			try
			{
				OpenTableEditor();
			}
			catch (Exception exception)
			{
				ManageException(ErrorType.COM_GENERIC_ERROR, exception);
			}
		}
		
		/// <summary>
		/// Handler of the "ElementChildrenControl_Add_Clicked" event of the "ElementChildrenControl_View" class
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments containing the event data</param>
		private void ElementChildrenControlPresenter_Add_Clicked(object sender, EventArgs e)
		{
			try
			{
				TreeNode selectedNode = _view.SelectedNode;

				if (SpecificationDefinitionTreeModel.IsMessageNode(selectedNode) || SpecificationDefinitionTreeModel.IsSegmentGroupNode(selectedNode))
				{
					// Segment selector
					AddSegment(false);
				}
				else if (SpecificationDefinitionTreeModel.IsSegmentNode(selectedNode))
				{
					// Field selector
					AddField(false);
				}
				else if (SpecificationDefinitionTreeModel.IsFieldNode(selectedNode))
				{
					if ((selectedNode.Tag as FieldTreeTag).FieldType == FieldType.DataType)
					{
						// Component selector
						AddComponent(false);
					}
					else
					{
						// SubComponent selector
						AddSubComponent(false);
					}
				}
			}
			catch (Exception exception)
			{
				ManageException(ErrorType.COM_GENERIC_ERROR, exception);
			}
		}
		
		/// <summary>
		/// Handler of the "ElementChildrenControl_LockSpecification_Required" event of the "ElementChildrenControl_View" class
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments containing the event data</param>
		private void ElementChildrenControlPresenter_LockSpecification_Required(object sender, EventArgs e)
		{
			try
			{
				TryLockDocument();
			}
			catch (Exception exception)
			{
				ManageException(ErrorType.COM_GENERIC_ERROR, exception);
			}
		}

		/// <summary>
		/// Handler of the "ElementChildrenControlPresenter_ElementChildren_DataChanged" event of the "ElementDetailControlPresenter" class
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments containing the event data</param>
		private void ElementChildrenControlPresenter_ElementChildren_DataChanged(object sender, ElementChildrenEventArgs e)
		{
			try
			{
				if (e != null && e.SpecificationDefinition != null)
				{
					TreeNode specificationNode = DocumentSelectionTreeModelHL7Extensions.FindSpecificationNode(_view.SelectedNode);

					if (specificationNode != null)
					{
						string msg = ResourceUtil.GetResource(_resourceManager, "msgUpdatingSpecificationDefinitionInTree");
						_view.ShowWaitIcon(msg);
						SpecificationDefinitionTreeModel.UpdateSpecificationNode(specificationNode, e.SpecificationDefinition);
						_view.HideWaitIcon();

						SetSpecificationChangeStatus(true);
						
						if (e.Property == "Sequence")
						{
							this.ProcessTabDetailVisibility();
						}
					}
				}
			}
			catch (Exception exception)
			{
				ManageException(ErrorType.COM_GENERIC_ERROR, exception);
			}
		}

		/// <summary>
		/// Handler of the "ElementChildrenControlPresenter_OpenSegmentEditor_Clicked" event of the
		/// "ElementChildrenControlPresenter" class
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments containing the event data</param>
		private void ElementChildrenControlPresenter_OpenSegmentEditor_Clicked(object sender, ObjectEventArgs e)
		{
			try
			{
				ElementChildrenEntryModel model = e.Object as ElementChildrenEntryModel;
                string libraryElementName = model != null ? model.SegmentName : string.Empty;
				OpenLibraryEditor(TabLibrary.Segment, libraryElementName);
			}
			catch (Exception exception)
			{
				ManageException(ErrorType.COM_GENERIC_ERROR, exception);
			}
		}

		/// <summary>
		/// Handler of the "ElementChildrenControlPresenter_OpenDataTypeEditor_Clicked" event of the
		/// "ElementChildrenControlPresenter" class
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments containing the event data</param>
		private void ElementChildrenControlPresenter_OpenDataTypeEditor_Clicked(object sender, ObjectEventArgs e)
		{
			try
			{
				ElementChildrenEntryModel model = e.Object as ElementChildrenEntryModel;
                string libraryElementName = model != null ? model.DataType : string.Empty;
				OpenLibraryEditor(TabLibrary.DataType, libraryElementName);
			}
			catch (Exception exception)
			{
				ManageException(ErrorType.COM_GENERIC_ERROR, exception);
			}
		}

		/// <summary>
		/// Handler of the "ElementChildrenControlPresenter_OpenTableEditor_Clicked" event of the
		/// "ElementChildrenControlPresenter" class
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments containing the event data</param>
		private void ElementChildrenControlPresenter_OpenTableEditor_Clicked(object sender, ObjectEventArgs e)
		{
			try
			{
				var model = e.Object as ElementChildrenEntryModel;

				if (model != null)
				{
					OpenTableEditor(model.TreeTag as FieldTreeTag);
				}
			}
			catch (Exception exception)
			{
				ManageException(ErrorType.COM_GENERIC_ERROR, exception);
			}
		}
		
		/// <summary>
		/// Handler of the "ElementChildrenControlPresenter_CustomDetail_DataChanged" event of the "CustomDetailControlPresenter" class
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments containing the event data</param>
		private void CustomDetailControlPresenter_CustomDetail_DataChanged(object sender, CustomDetailEventArgs e)
		{
			try
			{
				if (!TryLockDocument())
				{
					return;
				}
				
				SetSpecificationChangeStatus(true);
			}
			catch (Exception exception)
			{
				ManageException(ErrorType.COM_GENERIC_ERROR, exception);
			}
		}
		
		/// <summary>
		/// Handler of the "ElementTableDetailControlPresenter_Table_DataChanged" event of the "ElementTableDetailControlPresenter" class
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments containing the event data</param>
		private void ElementTableDetailControlPresenter_Table_DataChanged(object sender, TableDataChangedEventArgs e)
		{
			try
			{
				if (!TryLockDocument())
				{
					return;
				}

				TreeNode specificationNode = DocumentSelectionTreeModelHL7Extensions.FindSpecificationNode(_view.SelectedNode);
				bool isFromList;
				SpecificationDefinition specificationDefinition = DocumentSelectionTreeModelHL7Extensions.GetSpecificationDefinition(_view.SelectedNode, out isFromList);

				if (specificationDefinition != null && !isFromList && e != null && e.Table != null && specificationDefinition.TableLibrary != null)
				{
					TableMetadata table = e.Table.GetTableMetadataObjectFromModel();

					if (table != null && !string.IsNullOrEmpty(table.Id))
					{
						specificationDefinition.TableLibrary.TableEntries[table.Id] = table;
						SetSpecificationChangeStatus(true);
					}
				}
			}
			catch (Exception exception)
			{
				ManageException(ErrorType.COM_GENERIC_ERROR, exception);
			}
		}
		
		/// <summary>
		/// Handler of the <see cref="FindAndReplacePresenter.GoToDefinition_Clicked"/> event of the
		/// <see cref="ProfileEditorControlPresenter"/> class
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments containing the event data</param>
		private void FindAndReplacePresenter_GoToDefinition_Clicked(object sender, ObjectEventArgs e)
		{
			try
			{
				FindAndReplace_GoToDefinition(e);
			}
			catch (Exception exception)
			{
				ManageException(ErrorType.COM_GENERIC_ERROR, exception);
			}
		}
		#endregion
	}

}

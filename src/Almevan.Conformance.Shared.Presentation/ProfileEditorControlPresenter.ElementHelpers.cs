/*
 * Implements the element-editing helpers of the specification editor presenter: confirming
 * deletions, adding segment and field links to the selected tree node, building the models shown
 * in the detail panels, and deciding which of those panels are visible. Every helper works from
 * the view's currently selected tree node and from the specification definition and library
 * document held by the view's tree. The add methods change the definition model first, then add
 * the matching tree node, then call SetSpecificationChangeStatus and ProcessTabDetailVisibility.
 * ProcessTabDetailVisibility creates or discards the child panel presenters and asks the
 * Get...Model builders for the data each visible panel shows.
 */
namespace Almevan.Conformance.Shared.Presentation
{
    #region "Using Directives"

    using Almevan.Shared;
    using System;
    using Almevan.Shared.HL7;
    using System.Collections.Generic;
    using Almevan.Shared.HL7.Specification;
    using System.Windows.Forms;
    using System.Linq;
    using Almevan.Shared.Util;
    using Almevan.Shared.HL7.UI.Presentation;
    using Almevan.Shared.HL7.UI.Presentation.Util;
    using Almevan.Shared.Table;

    #endregion

    public partial class ProfileEditorControlPresenter : BaseEditorControlPresenter
    {
        #region " Private Function "

        /// <summary>
        /// Decides whether the selected node may be deleted, asking the user for confirmation when
        /// needed. It returns true without asking when nothing needs confirming, and false when the
        /// user says no, when the segment may not be removed, or when an exception occurs.
        /// </summary>
        private bool CheckIfCanDelete()
        {
            try
            {
                // Both flags live in the shared presentation context, so a "don't ask me again"
                // choice made here also applies to later deletions elsewhere that read the same
                // context.
                bool rememberAnswerOnDelete = Almevan.Shared.UI.Presentation.Context.Instance.RememberAnswerOnDelete;
                bool answerOnDelete = Almevan.Shared.UI.Presentation.Context.Instance.AnswerOnDelete;

                TreeNode node = _view.SelectedNode;
                // When a "yes" answer has been remembered, the whole check is skipped and deletion
                // proceeds. A null selection also falls through to return true.
                if (!rememberAnswerOnDelete || !answerOnDelete)
                {
                    if (node != null)
                    {
                        bool canShowMessage = false;
                        string answerTitle = ResourceUtil.GetResource(_resourceManager, "ttlDeleteConfirmation");
                        string answerMessage = string.Empty;
                        // Specification nodes use the base class confirmation, so none of the
                        // prompt logic below applies to them.
                        if (node.IsSpecificationNode())
                        {
                            return base.CheckIfCanDelete(node);
                        }
                        else if (SpecificationDefinitionTreeModel.IsMessageNode(node))
                        {
                            // A message node always asks for confirmation when it carries a
                            // definition, whatever its contents.
                            MessageTreeTag messageTag = node.Tag as MessageTreeTag;
                            if (messageTag != null && messageTag.MessageDefinition != null)
                            {
                                canShowMessage = true;
                                answerMessage = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeleteConfirmation_Message"), messageTag.MessageDefinition.MsgStructID);
                            }
                        }
                        else if (SpecificationDefinitionTreeModel.IsSegmentGroupNode(node))
                        {
                            SegmentGroupTreeTag segmentGroupTag = node.Tag as SegmentGroupTreeTag;
                            // Segment groups, segments and fields only ask for confirmation when
                            // their usage is R or RE. Any other usage, such as the C usage given
                            // to newly added links, is deleted without a prompt.
                            if (segmentGroupTag != null && segmentGroupTag.SegmentGroupLink != null && segmentGroupTag.SegmentGroupLink.IsUsageROrRE())
                            {
                                canShowMessage = true;
                                answerMessage = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeleteConfirmation_SegmentGroup"), segmentGroupTag.SegmentGroupLink.Name);
                            }
                        }
                        else if (SpecificationDefinitionTreeModel.IsSegmentNode(node))
                        {
                            SegmentTreeTag segmentTag = node.Tag as SegmentTreeTag;
                            // The owning message definition comes from the nearest message node
                            // found by FindMessageNode. It is read before the segment tag is
                            // checked because the message, not the segment, decides whether this
                            // segment link may be removed.
                            MessageDefinition messageDefinition = (SpecificationDefinitionTreeModel.FindMessageNode(node).Tag as MessageTreeTag).MessageDefinition;
                            if (segmentTag != null && segmentTag.SegmentLink != null)
                            {
                                // A refusal from CanDeleteSegment shows a warning and stops the
                                // deletion. In that case no confirmation prompt is shown and the
                                // remembered answer is not consulted.
                                if (!messageDefinition.CanDeleteSegment(segmentTag.SegmentLink))
                                {
                                    string answerTitleCannotDelete = ResourceUtil.GetResource(_resourceManager, "ttlProfileEditorControl_CannotDeleteFirstSegmentFollowedBySegmentGroup");
                                    string answerMessageCannotDelete = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_CannotDeleteFirstSegmentFollowedBySegmentGroup");
                                    _view.ShowWarning(new WarningMessage(answerTitleCannotDelete, answerMessageCannotDelete));
                                    return false;
                                }
                                if (segmentTag.SegmentLink.IsUsageROrRE())
                                {
                                    canShowMessage = true;
                                    answerMessage = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeleteConfirmation_Segment"), segmentTag.SegmentLink.Name);
                                }
                            }
                        }
                        else if (SpecificationDefinitionTreeModel.IsFieldNode(node))
                        {
                            FieldTreeTag fieldTag = node.Tag as FieldTreeTag;
                            if (fieldTag != null && fieldTag.FieldLink != null && fieldTag.FieldLink.IsUsageROrRE())
                            {
                                canShowMessage = true;
                                answerMessage = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeleteConfirmation_Field"), fieldTag.FieldLink.Name);
                            }
                        }

                        // canShowMessage stays false for usages that need no confirmation and for
                        // tags without a link, so those deletions go ahead.
                        if (canShowMessage)
                        {
                            // The question is asked only when no answer is remembered. If the
                            // remembered flag is set but the stored answer is no, every deletion
                            // that would need confirming is refused silently.
                            if (!rememberAnswerOnDelete)
                            {
                                answerOnDelete = (_view.ShowQuestion(new QuestionMessage(answerTitle, answerMessage, MessageBoxButton.YesNo, false, true))
                                  == System.Windows.Forms.DialogResult.Yes);

                                // The "don't ask me again" box is honoured only after a Yes. A No
                                // answer refuses this one deletion and leaves the remembered state
                                // unchanged, so the next deletion asks again.
                                if (answerOnDelete)
                                {
                                    Almevan.Shared.UI.Presentation.Context.Instance.RememberAnswerOnDelete = _view.DontAskMeAgainQuestion;
                                    rememberAnswerOnDelete = _view.DontAskMeAgainQuestion;
                                }
                                // Because the remembered flag can only become true after a Yes,
                                // the answer stored here is true whenever this branch runs after a
                                // fresh question.
                                if (rememberAnswerOnDelete)
                                {
                                    Almevan.Shared.UI.Presentation.Context.Instance.AnswerOnDelete = answerOnDelete;
                                }
                            }
                            if (!answerOnDelete)
                            {
                                return false;
                            }
                        }
                    }

                }

                // This is reached when a remembered yes exists, when no node is selected, or when
                // the selected element needed no confirmation or was confirmed.
                return true;
            }
            catch (Exception ex)
            {
                // Any exception is logged and reported, and the method then falls through to
                // return false, so the deletion is refused.
                ErrorUtil.LogError(ex);
                ManageException(Almevan.Shared.ErrorType.UserInterface, ex);
            }
            return false;
        }

        /// <summary>
        /// Adds a new link to the segment definition under the selected message or segment group
        /// node, then adds the matching tree node. Nothing happens if the definition is null,
        /// nothing is selected, the node is another kind, or the tree has no specification.
        /// </summary>
        private void AddSegmentToMessageOrSegmentGroup(SegmentDefinition segmentDefinition, bool selectElement)
        {
            TreeNode treeNode = _view.SelectedNode;
            if (segmentDefinition != null && treeNode != null)
            {
                if (SpecificationDefinitionTreeModel.IsMessageNode(treeNode) || SpecificationDefinitionTreeModel.IsSegmentGroupNode(treeNode))
                {
                    SpecificationDefinition specificationDefinition = _view.SpecificationDefinitionTree.SpecificationDefinition;
                    if (specificationDefinition != null)
                    {
                        try
                        {
                            // New links start optional and single: Min "0", Max "1", usage C. With
                            // usage C, CheckIfCanDelete later deletes them without asking.
                            SegmentLink segmentLink = new SegmentLink()
                            {
                                Name = segmentDefinition.Name,
                                Min = "0",
                                Max = "1",
                                Usage = UsageType.C
                            };
                            bool isFirstSegmentInMessage = false;

                            // An unloaded node is expanded first, so the tree has built its
                            // existing children before the new segment node is appended beside
                            // them.
                            if (!Almevan.Shared.UI.Presentation.DocumentSelectionTreeModel.IsLoaded(treeNode))
                            {
                                treeNode.Expand();
                            }

                            if (SpecificationDefinitionTreeModel.IsMessageNode(treeNode))
                            {
                                MessageTreeTag messageTag = treeNode.Tag as MessageTreeTag;
                                if (messageTag != null && messageTag.MessageDefinition != null)
                                {
                                    // A message with no first segment takes the new link as that
                                    // first segment. The isFirstSegmentInMessage flag then tells
                                    // the tree model where to place the node; otherwise the link
                                    // is appended after the existing references.
                                    if (messageTag.MessageDefinition.SegmentReference == null)
                                    {
                                        messageTag.MessageDefinition.SegmentReference = segmentLink;
                                        isFirstSegmentInMessage = true;
                                    }
                                    else
                                    {
                                        // The reference list is created on first use, so messages
                                        // loaded without any groups or extra segments can still
                                        // take additions.
                                        if (messageTag.MessageDefinition.SegmentGroupOrSegmentReferences == null)
                                        {
                                            messageTag.MessageDefinition.SegmentGroupOrSegmentReferences = new List<SegmentGroupOrSegmentLink>();
                                        }

                                        messageTag.MessageDefinition.SegmentGroupOrSegmentReferences.Add(new SegmentGroupOrSegmentLink() { SegmentReference = segmentLink });
                                    }
                                }
                            }
                            else
                            {
                                // Segment groups have no separate first-segment slot, so the link
                                // is always appended to the group's reference list.
                                SegmentGroupTreeTag segmentGroupTag = treeNode.Tag as SegmentGroupTreeTag;
                                if (segmentGroupTag != null && segmentGroupTag.SegmentGroupLink != null)
                                {
                                    if (segmentGroupTag.SegmentGroupLink.SegmentGroupOrSegmentReferences == null)
                                    {
                                        segmentGroupTag.SegmentGroupLink.SegmentGroupOrSegmentReferences = new List<SegmentGroupOrSegmentLink>();
                                    }

                                    segmentGroupTag.SegmentGroupLink.SegmentGroupOrSegmentReferences.Add(new SegmentGroupOrSegmentLink() { SegmentReference = segmentLink });
                                }
                            }

                            // The tree node is built only after the definition model holds the
                            // link, so the node and the model refer to the same SegmentLink
                            // instance.
                            TreeNode segmentNode = SpecificationDefinitionTreeModel.AddSegmentNodeToParentNode(treeNode, segmentLink, specificationDefinition, isFirstSegmentInMessage);
                            // selectElement chooses whether the new segment or its parent stays
                            // selected. The selection change happens before the tab refresh below,
                            // so the panels show the chosen node.
                            _view.SelectedNode = ((selectElement == true) ? segmentNode : treeNode);

                            // The document is marked changed, then the panels are rebuilt for
                            // whatever node is now selected.
                            SetSpecificationChangeStatus(true);
                            ProcessTabDetailVisibility();
                        }
                        catch (Exception ex)
                        {
                            ManageException(Almevan.Shared.ErrorType.UserInterface, ex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a new field link, typed from the chosen field definition, either to the selected
        /// segment or to the selected field's own definition. The whole specification node is then
        /// refreshed and the document marked changed.
        /// </summary>
        private void AddFieldToSegment(FieldDefinition fieldDefinition, bool selectElement)
        {
            if (fieldDefinition != null)
            {
                try
                {
                    TreeNode treeNode = _view.SelectedNode;
					SpecificationDefinition specificationDefinition = _view.SpecificationDefinitionTree.SpecificationDefinition;
                    // The specification node is found from the originally selected node before the
                    // selection moves to the new field. It is the node refreshed after the
                    // additions.
                    TreeNode specificationNode = treeNode.FindSpecificationNode();
                    if (specificationDefinition != null)
                    {
						if (!Almevan.Shared.UI.Presentation.DocumentSelectionTreeModel.IsLoaded(treeNode))
                        {
                            treeNode.Expand();
                        }

                        if (SpecificationDefinitionTreeModel.IsSegmentNode(treeNode))
                        {
                            SegmentTreeTag segmentTag = treeNode.Tag as SegmentTreeTag;
                            if (segmentTag != null && segmentTag.SegmentDefinition != null)
                            {
                                // The new field gets a placeholder name from resources and takes
                                // its data type from the chosen definition. Min "0", Max "1" and
                                // usage C mirror the defaults used for new segment links.
                                string fieldName = ResourceUtil.GetResource(_resourceManager, "namNewFieldName");
                                FieldLink fieldLink = new FieldLink()
                                {
                                    DataType = fieldDefinition.DataType,
                                    Name = fieldName,
                                    Min = "0",
                                    Max = "1",
                                    Usage = UsageType.C
                                };

                                // The field list is created on first use, so segments defined
                                // without fields can receive their first field.
                                if (segmentTag.SegmentDefinition.FieldReferences == null)
                                {
                                    segmentTag.SegmentDefinition.FieldReferences = new List<FieldLink>();
                                }

                                segmentTag.SegmentDefinition.FieldReferences.Add(fieldLink);
                                TreeNode fieldNode = SpecificationDefinitionTreeModel.AddFieldNodeToSegmentNode(treeNode, fieldLink, specificationDefinition);
                                _view.SelectedNode = ((selectElement == true) ? fieldNode : treeNode);

                                // When the specification's segment table has an entry of the same
                                // name, it is replaced by this edited definition. Other references
                                // that look the segment up by name then see the added field.
                                if (specificationDefinition.ContainsSegment(segmentTag.SegmentDefinition.Name))
                                {
                                    specificationDefinition.Segments[segmentTag.SegmentDefinition.Name] = segmentTag.SegmentDefinition;
                                }
                            }
                        }
                        else if (SpecificationDefinitionTreeModel.IsFieldNode(treeNode))
                        {
                            // For a field node the new link becomes a child of that field's
                            // definition. This branch sets no Min or Max on the link.
                            FieldTreeTag fieldTag = treeNode.Tag as FieldTreeTag;
                            if (fieldTag != null && fieldTag.FieldDefinition != null)
                            {
                                string fieldName = ResourceUtil.GetResource(_resourceManager, "namNewFieldName");
                                FieldLink fieldLink = new FieldLink()
                                {
                                    DataType = fieldDefinition.DataType,
                                    Name = fieldName,
                                    Usage = UsageType.C
                                };

                                if (fieldTag.FieldDefinition.FieldReferences == null)
                                {
                                    fieldTag.FieldDefinition.FieldReferences = new List<FieldLink>();
                                }

                                fieldTag.FieldDefinition.FieldReferences.Add(fieldLink);
                                TreeNode fieldNode = SpecificationDefinitionTreeModel.AddFieldNodeToFieldNode(treeNode, fieldLink, specificationDefinition);
                                _view.SelectedNode = ((selectElement == true) ? fieldNode : treeNode);

                                // Field definitions are keyed by data type in the specification,
                                // so the edited definition replaces the entry for its own data
                                // type.
                                if (specificationDefinition.ContainsField(fieldTag.FieldDefinition.DataType))
                                {
                                    specificationDefinition.Fields[fieldTag.FieldDefinition.DataType] = fieldTag.FieldDefinition;
                                }
                            }
                        }

                        // The loading icon surrounds the rebuild of the whole specification node,
                        // which also updates other nodes showing the same segment or data type.
                        _view.ShowLoadingIcon();
						SpecificationDefinitionTreeModel.UpdateSpecificationNode(specificationNode, specificationDefinition);
                        _view.HideLoadingIcon();
                        SetSpecificationChangeStatus(true);
                        ProcessTabDetailVisibility();
                    }
                }
                catch (Exception ex)
                {
                    ManageException(Almevan.Shared.ErrorType.UserInterface, ex);
                }
            }
        }

        /// <summary>
        /// Builds the data for the children grid of a message, segment group, segment or field
        /// node. For any other node, a null tag, a missing specification or a failure, the result
        /// is an empty model that only carries the usage type to hide.
        /// </summary>
        private ElementChildrenModel GetElementChildrenModel(TreeNode node)
        {
            ElementChildrenModel model = new ElementChildrenModel() { UsageTypeToHide = _view.SpecificationDefinitionTree.UsageTypeToHide };

            if (node != null && node.Tag != null)
            {
                if (node.Tag is MessageTreeTag || node.Tag is SegmentGroupTreeTag || node.Tag is SegmentTreeTag || node.Tag is FieldTreeTag)
                {
                    try
                    {
                        SpecificationDefinition specificationDefinition = _view.SpecificationDefinitionTree.SpecificationDefinition;
                        LibraryDocument libraryDocument = _view.SpecificationDefinitionTree.LibraryDocument;
                        // The grid is read-only when this presenter is read-only, the library
                        // document is read-only, or the document is locked by a user other than
                        // the current one.
                        bool isReadOnly = base.IsReadOnly || libraryDocument.IsReadOnly ||
                            (libraryDocument.IsLocked && !ServerAdapter.Adapter.Instance.IsCurrentUser(libraryDocument.LockOwner));

                        if (specificationDefinition != null)
                        {
                            // The model is rebuilt from the node's tag. If a later step throws,
                            // this partly filled model is what gets returned.
                            model = new ElementChildrenModel(node.Tag, libraryDocument, specificationDefinition, isReadOnly) { UsageTypeToHide = _view.SpecificationDefinitionTree.UsageTypeToHide };

                            if (!string.IsNullOrEmpty(specificationDefinition.CustomTemplateId))
                            {
                                CustomTemplate template = Almevan.Shared.ApplicationContext.Instance.CommonSettings.GetCustomTemplateById(specificationDefinition.CustomTemplateId, CustomTemplateType.SpecificationDefinition);
                                if (template != null)
                                {
                                    // Messages and segment groups take their extra columns from
                                    // the message entry of the custom template, while segments and
                                    // fields take theirs from the field entry. When the template
                                    // or entry is missing, the model has no custom columns.
                                    if (node.Tag is MessageTreeTag || node.Tag is SegmentGroupTreeTag)
                                    {
                                        if (template.CustomControls.ContainsKey(SpecificationDefinitionCustomControlType.MessageCustomControls.ToString()))
                                        {
                                            model.CustomColumns = template.CustomControls[SpecificationDefinitionCustomControlType.MessageCustomControls.ToString()].GetCustomColumn(string.Empty);
                                        }
                                    }
                                    else if (node.Tag is SegmentTreeTag || node.Tag is FieldTreeTag)
                                    {
                                        if (template.CustomControls.ContainsKey(SpecificationDefinitionCustomControlType.FieldCustomControls.ToString()))
                                        {
                                            model.CustomColumns = template.CustomControls[SpecificationDefinitionCustomControlType.FieldCustomControls.ToString()].GetCustomColumn(string.Empty);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ManageException(Almevan.Shared.ErrorType.UserInterface, ex);
                    }
                }
            }

            return model;
        }

        /// <summary>
        /// Builds the custom-template panel model for a specification node that has a library
        /// document. Any other node, a missing definition or a failure returns an empty model.
        /// </summary>
        private Almevan.Shared.UI.Presentation.CustomDetailModel GetCustomDetailModel(TreeNode node)
        {
            Almevan.Shared.UI.Presentation.CustomDetailModel model = new Almevan.Shared.UI.Presentation.CustomDetailModel();

            if (node != null && node.Tag != null && node.Tag is SpecificationTreeTag)
            {
                if ((node.Tag as SpecificationTreeTag).LibraryDocument != null)
                {
                    try
                    {
                        bool isReadOnly;
                        // The read-only flag reported for the node's specification is combined
                        // with this presenter's own read-only state.
                        SpecificationDefinition specificationDefinition = node.GetSpecificationDefinition(out isReadOnly);
                        isReadOnly = isReadOnly || base.IsReadOnly;

                        if (specificationDefinition != null)
                        {
                            if (!string.IsNullOrEmpty(specificationDefinition.CustomTemplateId))
                            {
                                // When a template is assigned, the definition is given an empty
                                // value holder if it has none. This means the panel always
                                // receives a live object whose edits land in the definition.
                                if (specificationDefinition.CustomControlValues == null)
                                {
                                    specificationDefinition.CustomControlValues = new Almevan.Shared.CustomControlValues();
                                }

                                CustomTemplate template = Almevan.Shared.ApplicationContext.Instance.CommonSettings.GetCustomTemplateById(specificationDefinition.CustomTemplateId, CustomTemplateType.SpecificationDefinition);
                                if (template != null)
                                {
                                    // The custom control is filled only when the template exists
                                    // and defines an entry for the specification-level controls.
                                    // Otherwise the panel gets values but no control layout.
                                    if (template.CustomControls.ContainsKey(SpecificationDefinitionCustomControlType.SpecificationDefinitionCustomControls.ToString()))
                                    {
                                        model.CustomControl = template.CustomControls[SpecificationDefinitionCustomControlType.SpecificationDefinitionCustomControls.ToString()];
                                    }
                                }
                            }

                            model.CustomControlValues = specificationDefinition.CustomControlValues;
                            model.IsReadOnly = isReadOnly;
                            model.TableLibrary = specificationDefinition.TableLibrary;
                            model.CustomTemplateType = specificationDefinition.CustomTemplateType;
                            model.CurrentTemplateId = specificationDefinition.CustomTemplateId;
                            model.CurrentCustomType = SpecificationDefinitionCustomControlType.SpecificationDefinitionCustomControls.ToString();
                            model.AllCustomControlTypes = specificationDefinition.AllCustomControlTypes;
                            // Each table becomes a display and value pair. For example, metadata
                            // key "100" named "Units" gives ("100 - Units", "100").
                            model.TableIds = specificationDefinition.GetAllTableMetadata().Select(p => new KeyValuePair<string, string>(string.Format("{0} - {1}", p.Key, p.Value.Name), p.Key)).ToList();
                            // The editor title and message resource keys are formed by appending
                            // the current custom type name to a fixed prefix.
                            model.CustomTemplateEditorTitle = ResourceUtil.GetResource(_resourceManager, "ttlSpecificationDefinitionCustomControlType_CustomTemplateEditor_" + model.CurrentCustomType);
                            model.CustomTemplateEditorMessage = ResourceUtil.GetResource(_resourceManager, "lblSpecificationDefinitionCustomControlType_CustomTemplateEditor_" + model.CurrentCustomType);
                        }
                    }
                    catch (Exception ex)
                    {
                        ManageException(Almevan.Shared.ErrorType.UserInterface, ex);
                    }
                }
            }

            return model;
        }

        /// <summary>
        /// Builds the table panel model for a field node whose link names a table. Other nodes, and
        /// fields without a table, return an empty model.
        /// </summary>
        private ElementTableDetailModel GetElementTableDetailModel(TreeNode node)
        {
            ElementTableDetailModel model = new ElementTableDetailModel();

            if (node != null && node.Tag != null && node.Tag is FieldTreeTag)
            {
                FieldTreeTag fieldTreeTag = node.Tag as FieldTreeTag;
                bool fieldIsReadOnly;
                // The specification and its read-only flag are resolved from the node itself, and
                // this presenter's read-only state is then added to that flag.
                SpecificationDefinition specificatioDefinition = node.GetSpecificationDefinition(out fieldIsReadOnly);
                fieldIsReadOnly = fieldIsReadOnly || base.IsReadOnly;

                if (fieldTreeTag != null && fieldTreeTag.FieldLink != null && !string.IsNullOrEmpty(fieldTreeTag.FieldLink.Table))
                {
                    string fieldMessage;
                    string fieldSegment;
                    int fieldPosition;
                    int? fieldComponent;
                    int? fieldSubComponent;
                    // GetFieldPosition fills the message, segment and field position of the node.
                    // Component and subcomponent are nullable and are copied into the model
                    // exactly as returned.
                    SpecificationDefinitionTreeModel.GetFieldPosition(node, out fieldMessage, out fieldSegment, out fieldPosition, out fieldComponent, out fieldSubComponent);

                    model.SpecificationDefinition = specificatioDefinition;
                    model.IsReadOnly = fieldIsReadOnly;
                    model.TableId = fieldTreeTag.FieldLink.Table;
                    model.Message = fieldMessage;
                    model.Segment = fieldSegment;
                    model.Field = fieldPosition;
                    model.Component = fieldComponent;
                    model.SubComponent = fieldSubComponent;
                }
            }

            return model;
        }

        /// <summary>
        /// Records the change state on the library document and refreshes that document's node in
        /// the tree. The return value is always false, and callers in this file ignore it.
        /// </summary>
        private bool SetSpecificationChangeStatus(bool isChanged)
        {
            bool isDeleted = false;

            // In read-only mode the dirty flag and the view's change indicator are left untouched,
            // but the library node is still refreshed below.
            if (!IsReadOnly)
            {
                _view.SpecificationDefinitionTree.LibraryDocument.IsDirty = isChanged;
                _view.UpdateChangeStatus(isChanged);
            }

            // The library node is found by the document id. When it is not in the tree, the
            // refresh is skipped.
            TreeNode libraryNode = _view.SpecificationDefinitionTree.GetElementById(_view.SpecificationDefinitionTree.LibraryDocument.Id);
            if (libraryNode != null)
            {
                bool isPublished = false;
                SpecificationTreeTag tag = libraryNode.Tag as SpecificationTreeTag;

                // isPublished is required by UpdateLibraryDocument but its value is not used here.
                // Invalidate(true) repaints the tree view together with its child controls so the
                // updated node is redrawn.
                libraryNode.UpdateLibraryDocument(tag, _view.SpecificationDefinitionTree.LibraryDocument, ref isPublished);
                libraryNode.TreeView.Invalidate(true);
            }

            return isDeleted;
        }

        /// <summary>
        /// Process visibility and data of tabs based on current node selection.
        /// </summary>
        private void ProcessTabDetailVisibility()
        {
            try
            {
                bool showConfigurationTab = false;
                bool showElementDetailControl = false;
                bool showElementChildrenControl = false;
                bool showCustomDetailControl = false;
                bool showElementTableDetailControl = false;

                // Every flag starts false, so with no selection all panels and the configuration
                // tab are hidden.
                if (_view.SelectedNode != null)
                {
                    if (_view.SelectedNode.Tag is SpecificationTreeTag)
                    {
                        showConfigurationTab = true;
                        showElementDetailControl = true;
                        showCustomDetailControl = true;
                    }
                    else if (_view.SelectedNode.Tag is MessageTreeTag)
                    {
                        showConfigurationTab = true;
                        showElementDetailControl = true;
                        showElementChildrenControl = true;
                    }
                    else if (_view.SelectedNode.Tag is SegmentTreeTag)
                    {
                        showConfigurationTab = true;
                        showElementDetailControl = true;
                        showElementChildrenControl = true;
                    }
                    else if (_view.SelectedNode.Tag is SegmentGroupTreeTag)
                    {
                        showConfigurationTab = true;
                        showElementDetailControl = true;
                        showElementChildrenControl = true;
                    }
                    else if (_view.SelectedNode.Tag is FieldTreeTag)
                    {
                        // Field nodes always show their details. The children grid is shown for a
                        // field whose definition has sub-fields, and otherwise the table panel is
                        // shown when the link names a table. The two are never shown together.
                        showConfigurationTab = true;
                        showElementDetailControl = true;

                        FieldTreeTag tag = _view.SelectedNode.Tag as FieldTreeTag;
                        if (tag.FieldDefinition != null && tag.FieldDefinition.FieldReferences != null && tag.FieldDefinition.FieldReferences.Count > 0)
                        {
                            showElementChildrenControl = true;
                        }
                        else if (tag.FieldLink != null && !string.IsNullOrEmpty(tag.FieldLink.Table))
                        {
                            showElementTableDetailControl = true;
                        }
                    }
                }

                // Display is suspended so that hiding, showing and refilling several panels happen
                // in one visual update.
                _view.SuspendDisplay();

                // Handlers are detached before a presenter is dropped, so a discarded panel cannot
                // keep raising events into this presenter.
                if (!showElementDetailControl)
                {
                    if (_elementDetailControlPresenter != null)
                    {
                        _elementDetailControlPresenter.ElementDetail_DataChanged -= this.ElementDetailControlPresenter_ElementDetail_DataChanged;
                        _elementDetailControlPresenter.OpenCustomTemplateSelector_Clicked -= this.ElementDetailControlPresenter_OpenCustomTemplateSelector_Clicked;
                        _elementDetailControlPresenter.OpenSegmentEditor_Clicked -= this.ElementDetailControlPresenter_OpenSegmentEditor_Clicked;
                        _elementDetailControlPresenter.OpenDataTypeEditor_Clicked -= this.ElementDetailControlPresenter_OpenDataTypeEditor_Clicked;
                        _elementDetailControlPresenter.OpenTableEditor_Clicked -= this.ElementDetailControlPresenter_OpenTableEditor_Clicked;
                    }

                    _elementDetailControlPresenter = null;
                    _view.HideElementDetailControl();
                }

                // The custom detail presenter is released here without detaching its handler.
                if (!showCustomDetailControl)
                {
                    _customDetailControlPresenter = null;
                    _view.HideCustomDetailControl();
                }

                if (!showElementTableDetailControl)
                {
                    if (_elementTableDetailControlPresenter != null)
                    {
                        _elementTableDetailControlPresenter.Table_DataChanged -= this.ElementTableDetailControlPresenter_Table_DataChanged;
                    }

                    _elementTableDetailControlPresenter = null;
                    _view.HideElementTableDetailControl();
                }

                if (!showElementChildrenControl)
                {
                    if (_elementChildrenControlPresenter != null)
                    {
                        _elementChildrenControlPresenter.Add_Clicked -= this.ElementChildrenControlPresenter_Add_Clicked;
                        _elementChildrenControlPresenter.ElementChildren_DataChanged -= this.ElementChildrenControlPresenter_ElementChildren_DataChanged;
                        _elementChildrenControlPresenter.OpenSegmentEditor_Clicked -= this.ElementChildrenControlPresenter_OpenSegmentEditor_Clicked;
                        _elementChildrenControlPresenter.OpenDataTypeEditor_Clicked -= this.ElementChildrenControlPresenter_OpenDataTypeEditor_Clicked;
                        _elementChildrenControlPresenter.OpenTableEditor_Clicked -= this.ElementChildrenControlPresenter_OpenTableEditor_Clicked;
                    }

                    _elementChildrenControlPresenter = null;
                    _view.HideElementChildrenControl();
                }

                // Panels are created only when missing. A presenter kept from the previous
                // selection is reused, so its handlers are not subscribed twice.
                if (showElementDetailControl && _elementDetailControlPresenter == null)
                {
                    _elementDetailControlPresenter = _view.ShowElementDetailControl(0);
                    _elementDetailControlPresenter.ElementDetail_DataChanged += this.ElementDetailControlPresenter_ElementDetail_DataChanged;
                    _elementDetailControlPresenter.OpenCustomTemplateSelector_Clicked += this.ElementDetailControlPresenter_OpenCustomTemplateSelector_Clicked;
                    _elementDetailControlPresenter.OpenSegmentEditor_Clicked += this.ElementDetailControlPresenter_OpenSegmentEditor_Clicked;
                    _elementDetailControlPresenter.OpenDataTypeEditor_Clicked += this.ElementDetailControlPresenter_OpenDataTypeEditor_Clicked;
                    _elementDetailControlPresenter.OpenTableEditor_Clicked += this.ElementDetailControlPresenter_OpenTableEditor_Clicked;
                }

                if (showCustomDetailControl && _customDetailControlPresenter == null)
                {
                    // The custom and table panels share position 1. This works because the custom
                    // panel only appears for specification nodes and the table panel only for
                    // fields.
                    _customDetailControlPresenter = _view.ShowCustomDetailControl(1);
                    _customDetailControlPresenter.CustomDetail_DataChanged += this.CustomDetailControlPresenter_CustomDetail_DataChanged;
                }

                if (showElementTableDetailControl && _elementTableDetailControlPresenter == null)
                {
                    _elementTableDetailControlPresenter = _view.ShowElementTableDetailControl(1);
                    _elementTableDetailControlPresenter.Table_DataChanged += ElementTableDetailControlPresenter_Table_DataChanged;
                }

                if (showElementChildrenControl && _elementChildrenControlPresenter == null)
                {
                    _elementChildrenControlPresenter = _view.ShowElementChildrenControl(2);
                    _elementChildrenControlPresenter.Add_Clicked += this.ElementChildrenControlPresenter_Add_Clicked;
                    _elementChildrenControlPresenter.ElementChildren_DataChanged += this.ElementChildrenControlPresenter_ElementChildren_DataChanged;
                    _elementChildrenControlPresenter.OpenSegmentEditor_Clicked += this.ElementChildrenControlPresenter_OpenSegmentEditor_Clicked;
                    _elementChildrenControlPresenter.OpenDataTypeEditor_Clicked += this.ElementChildrenControlPresenter_OpenDataTypeEditor_Clicked;
                    _elementChildrenControlPresenter.OpenTableEditor_Clicked += this.ElementChildrenControlPresenter_OpenTableEditor_Clicked;
                }

                // The configuration tab follows the same rule as the detail panel; both are shown
                // for exactly the same node types.
                if (!showConfigurationTab)
                {
                    _view.HideConfigurationTab();
                }
                else
                {
                    _view.ShowConfigurationTab();
                }

                // Every remaining panel is refilled from the current selection, including panels
                // reused from the previous node, so none shows stale data.
                if (_elementDetailControlPresenter != null)
                {
                    var elementDetailModel = GetElementDetailModel(_view.SelectedNode);
                    _elementDetailControlPresenter.DisplayData(elementDetailModel);
                }

                if (_elementChildrenControlPresenter != null)
                {
                    var elementChildrenModel = GetElementChildrenModel(_view.SelectedNode);
                    _elementChildrenControlPresenter.DisplayData(elementChildrenModel);
                }

                if (_customDetailControlPresenter != null)
                {
                    var customDetailModel = GetCustomDetailModel(_view.SelectedNode);
                    _customDetailControlPresenter.DisplayData(customDetailModel);
                }

                if (_elementTableDetailControlPresenter != null)
                {
                    var elementTableDetailModel = GetElementTableDetailModel(_view.SelectedNode);
                    _elementTableDetailControlPresenter.DisplayData(elementTableDetailModel);
                }

                // ResumeDisplay redraws the view once after all panels have changed.
                _view.ResumeDisplay();
            }
            catch (System.Exception ex)
            {
                // A failure while switching panels is reported through ManageException. Panels
                // already changed before the failure stay as they are.
                ManageException(Almevan.Shared.ErrorType.UserInterface, ex);
            }
        }
        #endregion
    }
}

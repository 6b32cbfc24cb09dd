/*
 * Holds the helper routines a profile editor uses on its tree of HL7 specification nodes. It picks
 * the custom-control category for the selected node, loads children when a node expands, builds
 * the right-click menu and decides copy and paste eligibility. It also locks, closes and saves the
 * open document, builds the detail model for a node and opens the library element selector. Most
 * routines start from a TreeNode (often _view.SelectedNode), classify it through
 * SpecificationDefinitionTreeModel or its Tag type, and push results back into the view. Shared
 * state: _currentProfileFile (set by SaveAs, cleared by Close, read by TryLockDocument), _copyNode
 * (read by CanPasteElement) and _libraryElementSelectorPresenter (released by
 * UnregisterLibraryElementSelector before ShowLibraryElementSelector replaces it).
 */
namespace Almevan.Conformance.Shared.Presentation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    using Almevan.Connectors.HL7;
    using Almevan.CloakXml.Shared.Presentation;
    using Almevan.PinpointXml.Shared.Presentation;
    using Almevan.Server.Interface;
    using Almevan.Shared;
    using Almevan.Shared.HL7.Specification;
    using Almevan.Shared.HL7.UI.Presentation;
    using Almevan.Shared.HL7.UI.Presentation.Util;
    using Almevan.Shared.HL7.Util;
    using Almevan.Shared.Util;
    using Almevan.Shared.UI;
    using Almevan.Shared.UI.Presentation;
    using Almevan.Shared.UI.Presentation.Util;
    using Almevan.Shared.Xml;
    using Almevan.Connectors.HL7.Util;
    using Almevan.Report;
    using Almevan.ServerAdapter.HL7;
    using Almevan.ServerAdapter;
    using ApplicationContext = Almevan.Shared.ApplicationContext;
    using Adapter = Almevan.ServerAdapter.HL7.Adapter;

    public partial class ProfileEditorControlPresenter
    {
        #region Private Methods

        /// <summary>
        /// Returns the key of the custom-control group for the selected node, as the enum name
        /// string. Checks run in order and the first match wins: a specification node gets the
        /// specification group, and message and segment group nodes share the message group. Every
        /// other node, segments included, falls through to the field group; GetElementDetailModel
        /// instead maps segment tags to the message group.
        /// </summary>
        private string GetCurrentCustomType()
        {
            if (_view.SelectedNode.IsSpecificationNode())
            {
                return SpecificationDefinitionCustomControlType.SpecificationDefinitionCustomControls.ToString();
            }

            if (SpecificationDefinitionTreeModel.IsMessageNode(_view.SelectedNode))
            {
                return SpecificationDefinitionCustomControlType.MessageCustomControls.ToString();
            }

            if (SpecificationDefinitionTreeModel.IsSegmentGroupNode(_view.SelectedNode))
            {
                return SpecificationDefinitionCustomControlType.MessageCustomControls.ToString();
            }

            return SpecificationDefinitionCustomControlType.FieldCustomControls.ToString();
        }

        /// <summary>
        /// Loads a node's children lazily, only once, and only for specification tree nodes: nodes
        /// already loaded and the folder and document nodes of the document selection tree are
        /// skipped. The view's UsageTypeToHide setting is handed to the loader with each load.
        /// </summary>
        private void ExpandNode(TreeNode node)
        {
            if
            (
                !DocumentSelectionTreeModel.IsLoaded(node) &&
                !DocumentSelectionTreeModel.IsFolderNode(node) &&
                !DocumentSelectionTreeModel.IsDocumentNode(node))
            {
                SpecificationDefinitionTreeModel.LoadNodeChildrens(node, _view.SpecificationDefinitionTree.UsageTypeToHide);
            }
        }

        /// <summary>
        /// Appends the context menu entries for currentNode to the caller's list and does nothing
        /// when the node is null. GroupID orders the sections: 1 add, remove and extra content; 2
        /// export, import, library managers and template assignment; 3 find and replace; 4 copy and
        /// paste; 5 rename and delete; 6 refresh. As a side effect it also sets _view.RenameEnabled
        /// for the node.
        /// </summary>
        private void CreateSpecificationContextMenu(TreeNode currentNode, ref List<MenuEntry> contextMenuEntries)
        {
            string resourceName = null;

            if (currentNode != null)
            {
                var fieldTag = currentNode.Tag as FieldTreeTag;
                // fieldTag is null for every non-field node, so both the component and
                // subcomponent flags are false there; only a FieldTreeTag whose FieldType is
                // Component or SubComponent sets them.
                var isSpecificationLevel = currentNode.Tag is SpecificationTreeTag;
                var isComponentLevel = fieldTag != null && fieldTag.FieldType == Almevan.Shared.HL7.Specification.FieldType.Component;
                var isSubComponentLevel = fieldTag != null && fieldTag.FieldType == Almevan.Shared.HL7.Specification.FieldType.SubComponent;

                var isCustomTemplateAssigned = false;
                var specificationDefinition = currentNode.GetSpecificationDefinition();

                if (specificationDefinition != null)
                {
                    // A template counts as assigned only when CustomTemplateId is non-empty; this
                    // flag gates the Edit extra content entry further down.
                    isCustomTemplateAssigned = !string.IsNullOrEmpty(specificationDefinition.CustomTemplateId);
                }

                bool displayLoadingLabel, expectCallback, isReadOnly;
                string extraInformationForNodeType;
                // The out overload reports whether the node is still showing its loading label.
                // That flag disables almost every editing entry so nothing acts on a half-loaded
                // node.
                currentNode.GetSpecificationDefinition(out displayLoadingLabel, out expectCallback, out isReadOnly, out extraInformationForNodeType);
                // From here the local isReadOnly, which is the presenter's IsReadOnly or still
                // loading, gates paste and the rename and delete section. The add, remove, import,
                // copy and paste blocks test the IsReadOnly property itself.
                isReadOnly = displayLoadingLabel || IsReadOnly;

                if (!IsReadOnly)
                {
                    //To add
                    var canAddMessageElement = !displayLoadingLabel && currentNode.IsSpecificationNode();
                    // A segment group can be added under another segment group, or under a message
                    // only once its MessageTreeTag reports IsFirstSegmentDefined. For example, a
                    // message with no first segment yet offers Add segment but not Add segment
                    // group.
                    var canAddSegmentGroupElement = !displayLoadingLabel && (SpecificationDefinitionTreeModel.IsSegmentGroupNode(currentNode) || (SpecificationDefinitionTreeModel.IsMessageNode(currentNode) && ((MessageTreeTag)currentNode.Tag).IsFirstSegmentDefined));
                    var canAddSegmentElement = !displayLoadingLabel && (SpecificationDefinitionTreeModel.IsMessageNode(currentNode) || SpecificationDefinitionTreeModel.IsSegmentGroupNode(currentNode));
                    var canAddFieldElement = !displayLoadingLabel && SpecificationDefinitionTreeModel.IsSegmentNode(currentNode);
                    var canAddComponentElement = !displayLoadingLabel & isComponentLevel;
                    var canAddSubComponentElement = !displayLoadingLabel & isSubComponentLevel;

                    resourceName = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_MenuEntry_Add");
                    // The parent Add entry is always added. It is enabled only if at least one
                    // child applies, so on an unsupported node it shows disabled and empty.
                    var addMenu = new MenuEntry
                    {
                        DisplayName = resourceName,
                        Enabled = canAddMessageElement || canAddSegmentGroupElement || canAddSegmentElement || canAddFieldElement || canAddComponentElement || canAddSubComponentElement,
                        GroupID = 1
                    };
                    contextMenuEntries.Add(addMenu);

                    if (canAddMessageElement)
                    {
                        resourceName = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_MenuEntry_AddTriggerEvent");
                        var addMessage = new MenuEntry { DisplayName = resourceName, EventHandler = AddMessage };
                        addMenu.MenuEntries.Add(addMessage);
                    }

                    if (canAddSegmentGroupElement)
                    {
                        resourceName = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_MenuEntry_AddSegmentGroup");
                        var addSegmentGroup = new MenuEntry { DisplayName = resourceName, EventHandler = AddSegmentGroup };
                        addMenu.MenuEntries.Add(addSegmentGroup);
                    }

                    if (canAddSegmentElement)
                    {
                        resourceName = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_MenuEntry_AddSegment");
                        var addSegment = new MenuEntry { DisplayName = resourceName, EventHandler = AddSegment };
                        addMenu.MenuEntries.Add(addSegment);
                    }

                    if (canAddFieldElement)
                    {
                        resourceName = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_MenuEntry_AddField");
                        var addField = new MenuEntry { DisplayName = resourceName, EventHandler = AddField };
                        addMenu.MenuEntries.Add(addField);
                    }

                    if (canAddComponentElement)
                    {
                        resourceName = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_MenuEntry_AddComponent");
                        var addComponent = new MenuEntry { DisplayName = resourceName, EventHandler = AddComponent };
                        addMenu.MenuEntries.Add(addComponent);
                    }

                    if (canAddSubComponentElement)
                    {
                        resourceName = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_MenuEntry_AddSubComponent");
                        var addSubComponent = new MenuEntry { DisplayName = resourceName, Enabled = canAddSubComponentElement, EventHandler = AddSubComponent };
                        addMenu.MenuEntries.Add(addSubComponent);
                    }

                    //Remove
                    if (SpecificationDefinitionTreeModel.IsSegmentGroupNode(currentNode))
                    {

                        resourceName = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_MenuEntry_RemoveSegmentGrouping");
                        contextMenuEntries.Add(new MenuEntry
                        {
                            DisplayName = resourceName,
                            Enabled = !displayLoadingLabel,
                            GroupID = 1,
                            EventHandler = RemoveSegmentGrouping
                        }
                        );
                    }

                    if (SpecificationDefinitionTreeModel.IsMessageNode(currentNode))
                    {
                        resourceName = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_MenuEntry_RemoveAllSegmentsGrouping");
                        contextMenuEntries.Add(
                         new MenuEntry
                         {
                             DisplayName = resourceName,
                             Enabled = !displayLoadingLabel,
                             GroupID = 1,
                             EventHandler = RemoveAllSegmentGroupings
                         }
                     );
                    }

                    // Edit extra content appears only when the custom template feature is on. It
                    // is enabled only for a loaded node whose specification has a template
                    // assigned, and is bound to Ctrl+Shift+E.
                    if (CustomTemplateEnabled)
                    {
                        resourceName = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_MenuEntry_EditExtraContent");
                        contextMenuEntries.Add(
                             new MenuEntry
                             {
                                 DisplayName = resourceName,
                                 Enabled = !displayLoadingLabel && isCustomTemplateAssigned,
                                 GroupID = 1,
                                 EventHandler = OpenCustomTemplateEditor,
                                 ShortcutKeys = Keys.E | Keys.Shift | Keys.Control
                             }
                         );
                    }
                    //Export
                    resourceName = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_MenuEntry_ExportProfile");
                    // The Export parent has no Enabled flag of its own; each child decides. XML
                    // follows ExportSpecificationXmlSchemaEnabled, and Word is enabled when no
                    // specification is found or the found one ContainsData.
                    var exportMenu = new MenuEntry
                    {
                        DisplayName = resourceName,
                        GroupID = 2
                    };
                    resourceName = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_MenuEntry_ExportProfileXml");
                    exportMenu.MenuEntries.Add(new MenuEntry
                    {
                        DisplayName = resourceName,
                        Enabled = ExportSpecificationXmlSchemaEnabled,
                        EventHandler = ExportSpecificationXmlSchema
                    });
                    resourceName = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_MenuEntry_ExportProfileDocx");
                    exportMenu.MenuEntries.Add(new MenuEntry
                    {
                        DisplayName = resourceName,
                        Enabled = specificationDefinition == null || specificationDefinition.ContainsData,
                        EventHandler = OpenWordReport
                    });

                    // The Excel export child is added only when the EnableProfileXlsxExport
                    // application setting reads as true. Otherwise the Export submenu holds just
                    // the XML and Word entries.
                    bool exportXlsxEnabled = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.EnableProfileXlsxExport, false, false);

                    if (exportXlsxEnabled)
                    {
                        resourceName = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_MenuEntry_ExportProfileXlsx");
                        exportMenu.MenuEntries.Add(new MenuEntry
                        {
                            DisplayName = resourceName,
                            Enabled = specificationDefinition == null || specificationDefinition.ContainsData,
                            EventHandler = OpenExcelReport
                        });
                    }

                    contextMenuEntries.Add(exportMenu);
                    //Import
                    if (ImportElementEnabled)
                    {
                        resourceName = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_MenuEntry_Import");
                        var importMenu = new MenuEntry
                        {
                            DisplayName = resourceName,
                            Enabled = !displayLoadingLabel,
                            GroupID = 2
                        };

                        resourceName = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_MenuEntry_ImportTriggerEvent");
                        importMenu.MenuEntries.Add(new MenuEntry
                        {
                            DisplayName = resourceName,
                            Enabled = !displayLoadingLabel,
                            EventHandler = ImportMessage
                        });

                        resourceName = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_MenuEntry_ImportSegment");
                        importMenu.MenuEntries.Add(new MenuEntry
                        {
                            DisplayName = resourceName,
                            Enabled = !displayLoadingLabel,
                            EventHandler = ImportSegment
                        });

                        resourceName = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_MenuEntry_ImportDataType");
                        importMenu.MenuEntries.Add(new MenuEntry
                        {
                            DisplayName = resourceName,
                            Enabled = !displayLoadingLabel,
                            EventHandler = ImportDataType
                        });


                        resourceName = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_MenuEntry_ImportTable");
                        importMenu.MenuEntries.Add(new MenuEntry
                        {
                            DisplayName = resourceName,
                            Enabled = !displayLoadingLabel,
                            EventHandler = ImportTable
                        });

                        contextMenuEntries.Add(importMenu);
                    }
                }

                // The three library manager entries sit outside the read-only check, so they are
                // offered even in read-only mode, with Ctrl+Shift+S, D and T shortcuts.
                resourceName = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_MenuEntry_ManageSegments");
                contextMenuEntries.Add(
                     new MenuEntry
                     {
                         DisplayName = resourceName,
                         GroupID = 2,
                         EventHandler = OpenLibraryEditor_Segment,
                         ShortcutKeys = Keys.S | Keys.Shift | Keys.Control
                     }
                 );

                resourceName = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_MenuEntry_ManageDataTypes");
                contextMenuEntries.Add(
                     new MenuEntry
                     {
                         DisplayName = resourceName,
                         GroupID = 2,
                         EventHandler = OpenLibraryEditor_DataType,
                         ShortcutKeys = Keys.D | Keys.Shift | Keys.Control
                     }
                 );

                resourceName = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_MenuEntry_ManageDataTables");
                contextMenuEntries.Add(
                     new MenuEntry
                     {
                         DisplayName = resourceName,
                         GroupID = 2,
                         EventHandler = OpenTableEditor,
                         ShortcutKeys = Keys.T | Keys.Shift | Keys.Control
                     }
                 );

                // Message flows can only be managed when a specification is found and reports
                // ContainsMessageFlow; otherwise the entry is left out entirely.
                if (specificationDefinition != null && specificationDefinition.ContainsMessageFlow)
                {
                    resourceName = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_MenuEntry_ManageMessageFlows");
                    contextMenuEntries.Add(
                                             new MenuEntry
                                             {
                                                 DisplayName = resourceName,
                                                 GroupID = 2,
                                                 EventHandler = OpenMessageFlows
                                             }
                                         );
                }

                // Assigning an extra-content template needs both a writable editor and the
                // template feature. The entry is shown but disabled while loading.
                if (!IsReadOnly && CustomTemplateEnabled)
                {
                    resourceName = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_MenuEntry_AssignExtraContent");
                    contextMenuEntries.Add(
                         new MenuEntry
                         {
                             DisplayName = resourceName,
                             Enabled = !displayLoadingLabel,
                             GroupID = 2,
                             EventHandler = OpenCustomTemplateSelector
                         }
                     );
                }

                //Find - Replace
                resourceName = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_MenuEntry_Find");
                // Find is always offered with Ctrl+F; Replace, below, is added only for a writable
                // editor.
                contextMenuEntries.Add(
                   new MenuEntry { DisplayName = resourceName, ShortcutKeys = Keys.F | Keys.Control, GroupID = 3, EventHandler = Find }
               );
                if (!IsReadOnly)
                {
                    resourceName = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_MenuEntry_Replace");
                    contextMenuEntries.Add(
                        new MenuEntry { DisplayName = resourceName, Enabled = !displayLoadingLabel, ShortcutKeys = Keys.R | Keys.Control, GroupID = 3, EventHandler = Replace }
                    );
                }

                //Copy - Paste
                if (!IsReadOnly)
                {
                    resourceName = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_MenuEntry_Copy");
                    // Copy depends only on the node type (see CanCopyElement). Paste also needs a
                    // node that is not loading and a copied node compatible with this destination
                    // (see CanPasteElement).
                    contextMenuEntries.Add(
                         new MenuEntry { DisplayName = resourceName, Enabled = CanCopyElement(currentNode), GroupID = 4, EventHandler = Copy }
                     );

                    resourceName = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_MenuEntry_Paste");
                    contextMenuEntries.Add(
                        new MenuEntry { DisplayName = resourceName, Enabled = !isReadOnly && CanPasteElement(currentNode), GroupID = 4, EventHandler = Paste }
                    );
                }

                //Operations on the current selected node
                if (!isReadOnly)
                {
                    // Every node type except segments can be renamed. For a segment node in a
                    // writable editor, _view.RenameEnabled is left as it was.
                    if (!SpecificationDefinitionTreeModel.IsSegmentNode(currentNode))
                    {
                        _view.RenameEnabled = true;
                        resourceName = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_MenuEntry_Rename");
                        contextMenuEntries.Add(
                         new MenuEntry { DisplayName = resourceName, Enabled = !displayLoadingLabel, ShortcutKeys = Keys.F2, GroupID = 5, EventHandler = Rename }
                        );
                    }

                    // The specification root itself cannot be deleted from this menu.
                    if (!isSpecificationLevel)
                    {
                        resourceName = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_MenuEntry_Delete");
                        contextMenuEntries.Add(
                                                new MenuEntry
                                                {
                                                    DisplayName = resourceName,
                                                    Enabled = !displayLoadingLabel,
                                                    ShortcutKeys = currentNode.IsEditing ? Keys.None : Keys.Delete,
                                                    GroupID = 5,
                                                    EventHandler = Delete
                                                }
                                            );
                    }
                }
                else
                {
                    // Reached when the editor is read-only or the node is still loading, so inline
                    // rename is switched off for this node.
                    _view.RenameEnabled = false;
                }

                //Refresh
                if (_view.SpecificationDefinitionTree.LibraryDocument != null && _view.SpecificationDefinitionTree.LibraryDocument.IsSaved)
                {
                    // Refresh is offered only for a library document that has been saved, with F5
                    // as its shortcut.
                    resourceName = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_MenuEntry_Refresh");
                    contextMenuEntries.Add(
                                             new MenuEntry { DisplayName = resourceName, ShortcutKeys = Keys.F5, GroupID = 6, EventHandler = Refresh }
                                         );
                }
            }
        }

        /// <summary>
        /// Allows copying message, segment group, segment and field nodes. The specification root
        /// and any other node type are refused.
        /// </summary>
        private bool CanCopyElement(TreeNode nodeToCopy)
        {
            return (SpecificationDefinitionTreeModel.IsMessageNode(nodeToCopy) ||
                    SpecificationDefinitionTreeModel.IsSegmentGroupNode(nodeToCopy) ||
                    SpecificationDefinitionTreeModel.IsSegmentNode(nodeToCopy) ||
                    SpecificationDefinitionTreeModel.IsFieldNode(nodeToCopy));
        }

        /// <summary>
        /// Checks the node held in _copyNode against the destination and returns false when nothing
        /// has been copied. Messages paste onto the specification or a message; segment groups and
        /// segments paste onto a message or segment group; fields paste onto a segment or field.
        /// For example, a copied segment dropped on another segment returns false.
        /// </summary>
        private bool CanPasteElement(TreeNode destinationNode)
        {

            if (_copyNode == null)
            {
                return false;
            }

            if (SpecificationDefinitionTreeModel.IsMessageNode(_copyNode))
            {
                if (destinationNode.IsSpecificationNode() || SpecificationDefinitionTreeModel.IsMessageNode(destinationNode))
                {
                    return true;
                }
            }

            if (SpecificationDefinitionTreeModel.IsSegmentGroupNode(_copyNode))
            {
                if (SpecificationDefinitionTreeModel.IsMessageNode(destinationNode) || SpecificationDefinitionTreeModel.IsSegmentGroupNode(destinationNode))
                {
                    return true;
                }
            }

            if (SpecificationDefinitionTreeModel.IsSegmentNode(_copyNode))
            {
                if (SpecificationDefinitionTreeModel.IsMessageNode(destinationNode) || SpecificationDefinitionTreeModel.IsSegmentGroupNode(destinationNode))
                {
                    return true;
                }
            }

            if (SpecificationDefinitionTreeModel.IsFieldNode(_copyNode))
            {
                if (SpecificationDefinitionTreeModel.IsSegmentNode(destinationNode) || SpecificationDefinitionTreeModel.IsFieldNode(destinationNode))
                {
                    return true;
                }
            }

            return false;
        }
        
        /// <summary>
        /// Locks the first root of the document selection tree only when the current file is kept
        /// in the library. Local files, and a null current file, return true without touching
        /// SaveEnabled. A failed lock leaves isDocumentLocked false, and the result also sets
        /// whether Save is enabled.
        /// </summary>
        private bool TryLockDocument()
        {
            if (_currentProfileFile != null && _currentProfileFile.UseLibrary)
            {
                bool isDocumentLocked = false;
                bool isDocumentChanged = false;
                // Requires at least one root node in the document selection tree; the root is
                // reused for the status update and the reload below.
                var rootNode = _view.DocumentSelectionTree.RootNodes[0];
                try
                {
                    isDocumentLocked = base.TryLockDocument(rootNode, out isDocumentChanged);
                }
                catch (GenericException ex)
                {
                    // Not locked (another user edits it, or the server refused): told why, the editor stays read-only
                    _view.ShowError(new ErrorMessage(ErrorType.User, ex.Title, ex.Message, null));
                }
                // Runs whether or not the lock succeeded, including after the caught exception,
                // when isDocumentChanged is still false.
                OnUpdateLibraryDocumentStatus_Required(rootNode, isDocumentChanged);

                if (isDocumentChanged)
                {
                    var specificationTag = rootNode.Tag as SpecificationTreeTag;
                    // The base call reported the document as changed, so the tree is rebuilt from
                    // the LibraryDocument and SpecificationDefinition on the root's tag.
                    ReloadSpecification(specificationTag.LibraryDocument, specificationTag.SpecificationDefinition);
                }

                // Tab visibility is recomputed when content was reloaded or editing is now
                // blocked. A successful lock on an unchanged document skips this step.
                if (isDocumentChanged || !isDocumentLocked)
                {
                    ProcessTabDetailVisibility();
                }

                _view.SaveEnabled = isDocumentLocked;
                return isDocumentLocked;
            }

            return true;
        }


        /// <summary>
        /// Returns true when closing may go ahead. A clean document, or no document, passes without
        /// a prompt. On a dirty one, Yes saves and then proceeds and No discards. Cancel, or any
        /// other dialog result, returns false and keeps the editor open.
        /// </summary>
        private bool ConfirmClose()
        {
            if (_view.SpecificationDefinitionTree.LibraryDocument != null && _view.SpecificationDefinitionTree.LibraryDocument.IsDirty)
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlCloseWithoutSaving");
                string message = ResourceUtil.GetResource(_resourceManager, "lblCloseWithoutSaving");

                switch (_view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNoCancel)))
                {
                    case DialogResult.Yes:
                        Save();
                        return true;
                    case DialogResult.No:
                        return true;
                    case DialogResult.Cancel:
                    default:
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Unlocks the first root, if any, and reports its status as unchanged before resetting the
        /// presenter. Then it forgets the current file, empties the specification tree, disables
        /// Save and Save As, blanks the file name header, clears the change marker and recomputes
        /// tab visibility.
        /// </summary>
        private void Close()
        {
            if (_view.DocumentSelectionTree.RootNodes.Count > 0)
            {
                base.UnlockDocument(_view.DocumentSelectionTree.RootNodes[0]);
                OnUpdateLibraryDocumentStatus_Required(_view.DocumentSelectionTree.RootNodes[0], false);
            }

            _currentProfileFile = null;
            _view.SpecificationDefinitionTree.Clear();
            _view.SaveEnabled = false;
            _view.SaveAsEnabled = false;
            _view.UpdateFileNameHeader(string.Empty);
            _view.UpdateChangeStatus(false);
            ProcessTabDetailVisibility();
        }

        /// <summary>
        /// Always writes the specification to the entry's local path first. A library entry is then
        /// imported into, or replaces its copy in, the library, and the returned document is
        /// redisplayed. A local-only entry is reopened from disk instead. The saving icon is hidden
        /// on each of these paths, including when a GenericException is reported.
        /// </summary>
        private void SaveAs(OpenSaveEntry saveEntry)
        {
            try
            {
                _view.ShowSavingIcon();

                // The entry becomes the current file before the export runs, so later calls such
                // as TryLockDocument already see the new target.
                _currentProfileFile = saveEntry;
                DocumentLibraryHL7Util.ExportDocumentToLocalFolder(_view.SpecificationDefinitionTree.SpecificationDefinition, saveEntry.LocalFullName);

                if (saveEntry.UseLibrary)
                {
                    object documentInDatabase;
                    var libraryDocument = DocumentLibraryHL7Util.Instance.ImportOrReplaceDocument(saveEntry, out documentInDatabase);
                    // Only when the library call returns both a library document and a stored
                    // object that is a SpecificationDefinition is the tree redisplayed; otherwise
                    // the view is left as it was.
                    var specificationDefinition = documentInDatabase as Almevan.Shared.HL7.Specification.SpecificationDefinition;

                    if (libraryDocument != null && specificationDefinition != null)
                    {
                        DisplayData(_view.SpecificationDefinitionTree.Library, libraryDocument, specificationDefinition, _currentProfileFile);
                    }

                    _view.HideSavingIcon();
                }
                else
                {
                    _view.HideSavingIcon();
                    OpenExistingProfile(_currentProfileFile);
                }
            }
            catch (GenericException ex)
            {
                _view.HideSavingIcon();
                _view.ShowError(new ErrorMessage(ErrorType.Normal, ex.Title, ex.Message, null));
            }
        }
    
        /// <summary>
        /// Builds the detail pane model for a node, falling back to an empty ElementDetailModel for
        /// a null node or an unsupported tag type. The same fallback applies when no library
        /// document is found on the specification node, or when any exception occurs, which is
        /// reported silently.
        /// </summary>
        private ElementDetailModel GetElementDetailModel(TreeNode node)
        {
            var elementDetailModel = new ElementDetailModel();

            if (node != null)
            {
                if (node.Tag is SpecificationTreeTag ||
                    node.Tag is MessageTreeTag ||
                    node.Tag is SegmentTreeTag ||
                    node.Tag is SegmentGroupTreeTag ||
                    node.Tag is FieldTreeTag)
                {
                    try
                    {
                        Almevan.Shared.HL7.Specification.SpecificationDefinition specificationDefinition = null;
                        LibraryDocument libraryDocument = null;

                        var specificationNode = node.FindSpecificationNode();
                        if (specificationNode != null && specificationNode.Tag is SpecificationTreeTag)
                        {
                            var specificationTag = specificationNode.Tag as SpecificationTreeTag;
                            specificationDefinition = specificationTag.SpecificationDefinition;
                            libraryDocument = specificationTag.LibraryDocument;
                        }

                        if (libraryDocument != null)
                        {
                            // The node is read-only if the presenter is, if the library document
                            // is marked read-only, or if the document is locked by someone other
                            // than the current user.
                            var isReadOnlyForNode = IsReadOnly || libraryDocument.IsReadOnly || (libraryDocument.IsLocked && !Adapter.Instance.IsCurrentUser(libraryDocument.LockOwner));
                            // The null-conditional chain compares a null length as false, so a
                            // missing specification or template id counts as no template.
                            var isCustomTemplateAssigned = specificationDefinition?.CustomTemplateId?.Length > 0;
                            var nodeParent = node.Parent?.Tag;
                            // GetZeroBasedSequence is shifted to one-based numbering; for example,
                            // the third child, at index 2, is shown as sequence 3.
                            var nodeSequence = GetZeroBasedSequence(node.Tag, nodeParent) + 1;

                            elementDetailModel = new ElementDetailModel(
                            nodeParent,
                            node.Tag,
                            nodeSequence,
                            libraryDocument,
                            specificationDefinition,
                                CustomTemplateEnabled && !isReadOnlyForNode && isCustomTemplateAssigned,
                                isReadOnlyForNode);

                            // For the specification node itself, the model gets the names of the
                            // other entries in its folder, excluding its own name. The list is
                            // empty when no folder node is found.
                            if (elementDetailModel.IsSpecification)
                            {
                                var folderNode = DocumentSelectionTreeModel.FindFolderNode(node);
                                var currentFolder = DocumentSelectionTreeModel.IsFolderNode(folderNode) ? ((FolderTreeTag)folderNode.Tag).LibraryFolder : null;
                                elementDetailModel.OtherSpecificationNames = currentFolder != null ? currentFolder.GetAllChildrenNames().Where(p => p != libraryDocument.Name).ToList() : new List<string>();
                            }

                            // Custom columns come from the assigned template: segment group and
                            // segment nodes use the message control group, field nodes use the
                            // field control group, and other tags get none. A template id that
                            // resolves to no template also leaves the columns unset.
                            if (specificationDefinition != null && !string.IsNullOrEmpty(specificationDefinition.CustomTemplateId))
                            {
                                CustomTemplate tpl = ApplicationContext.Instance.CommonSettings.GetCustomTemplateById(specificationDefinition.CustomTemplateId, CustomTemplateType.SpecificationDefinition);
                                if (tpl != null)
                                {
                                    if (node.Tag is SegmentGroupTreeTag
                                        || node.Tag is SegmentTreeTag)
                                    {
                                        if (tpl.CustomControls.ContainsKey(SpecificationDefinitionCustomControlType.MessageCustomControls.ToString()))
                                        {
                                            elementDetailModel.CustomColumns = tpl.CustomControls[SpecificationDefinitionCustomControlType.MessageCustomControls.ToString()].GetCustomColumn(string.Empty);
                                        }
                                    }
                                    else if (node.Tag is FieldTreeTag)
                                    {
                                        if (tpl.CustomControls.ContainsKey(SpecificationDefinitionCustomControlType.FieldCustomControls.ToString()))
                                        {
                                            elementDetailModel.CustomColumns = tpl.CustomControls[SpecificationDefinitionCustomControlType.FieldCustomControls.ToString()].GetCustomColumn(string.Empty);
                                        }
                                    }
                                }
                            }
                            
                        }
                    }
                    catch (Exception ex)
                    {
                        ManageException(ErrorType.Silent, ex);
                    }
                }
            }

            return elementDetailModel;
        }

        /// <summary>
        /// Releases any previous selector's handlers first, so events are never wired twice.
        /// Message and segment group nodes get a segment library selector; segment and field nodes
        /// get a data type selector. Any other node opens nothing, and the old selector reference
        /// is already cleared.
        /// </summary>
        private void ShowLibraryElementSelector(bool selectElement)
        {
            UnregisterLibraryElementSelector();

            LibraryElementSelectorModel libraryElementSelectorModel = null;

            var selectedNode = _view.SelectedNode;

            if (SpecificationDefinitionTreeModel.IsMessageNode(selectedNode) || SpecificationDefinitionTreeModel.IsSegmentGroupNode(selectedNode))
            {
                libraryElementSelectorModel = CreateSegmentLibraryElementSelectorModel(selectedNode, selectElement);
            }
            else if (SpecificationDefinitionTreeModel.IsSegmentNode(selectedNode) || SpecificationDefinitionTreeModel.IsFieldNode(selectedNode))
            {
                libraryElementSelectorModel = CreateDataTypeLibraryElementSelectorModel(selectedNode, selectElement);
            }

            if (libraryElementSelectorModel != null)
            {
                // The view returns the selector's presenter. Its three events are wired here, and
                // UnregisterLibraryElementSelector must be able to detach them again.
                _libraryElementSelectorPresenter = _view.ShowLibraryElementSelector(libraryElementSelectorModel);
                _libraryElementSelectorPresenter.EditLibrary_Clicked += LibraryElementSelectorPresenter_EditLibrary_Clicked;
                _libraryElementSelectorPresenter.LibraryElement_Selected += LibraryElementSelectorPresenter_LibraryElement_Selected;
                _libraryElementSelectorPresenter.Closed += LibraryElementSelectorPresenter_Closed;
            }
        }

        /// <summary>
        /// Detaches the three handlers wired in ShowLibraryElementSelector and drops the reference.
        /// It does nothing when no selector is open, so it can be called repeatedly.
        /// </summary>
        private void UnregisterLibraryElementSelector()
        {
            if (_libraryElementSelectorPresenter != null)
            {
                _libraryElementSelectorPresenter.EditLibrary_Clicked -= LibraryElementSelectorPresenter_EditLibrary_Clicked;
                _libraryElementSelectorPresenter.LibraryElement_Selected -= LibraryElementSelectorPresenter_LibraryElement_Selected;
                _libraryElementSelectorPresenter.Closed -= LibraryElementSelectorPresenter_Closed;
                _libraryElementSelectorPresenter = null;
            }
        }

        #endregion Private Methods
    }
}

/*
 * Reacts to the dialogs the profile editor opens and to the commands of its tree context menu. The
 * find-and-replace and table import handlers detach from the dialog presenter that raised them.
 * They write the result into the selected specification node and into the tree's
 * SpecificationDefinition, then call SetSpecificationChangeStatus(true) and
 * ProcessTabDetailVisibility in that order. Each context menu handler ignores its arguments and
 * calls a parameterless action inside a try/catch that reports failures through ManageException.
 * Adding a segment or a field happens in two steps: the menu action takes the lock and opens the
 * element selector, and the selection event later does the edit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.HL7.UI.Presentation.Util;
using Almevan.Shared.Table;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.ServerAdapter;
using Almevan.ServerAdapter.HL7;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// Presenter for the ProfileEditorControl form and user control.
    /// </summary>
    public partial class ProfileEditorControlPresenter : BaseEditorControlPresenter
    {
        #region Events

        #region FindAndReplace

        /// <summary>
        /// Handles the Closed event of the FindAndReplacePresenter control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="FindAndReplaceEventArgs"/> instance containing the event data.</param>
        private void FindAndReplacePresenter_Closed(object sender, FindAndReplaceEventArgs e)
        {
            try
            {
                // Removing handlers
                var presenter = sender as FindAndReplacePresenter;
                // The cast gives null when the sender is some other object. In that case no
                // handler is detached, but the update below still runs.
                if (presenter != null)
                {
                    // Both handlers are removed when the dialog closes, so the closed dialog's
                    // events no longer hold a reference to this presenter or call back into it.
                    presenter.GoToDefinition_Clicked -= FindAndReplacePresenter_GoToDefinition_Clicked;
                    presenter.Closed -= FindAndReplacePresenter_Closed;
                }

                // Specification updated
                if (e?.SpecificationDefinition != null)
                {
                    // Locking the document
                    if (!TryLockDocument())
                    {
                        // If the document can't be locked, the specification returned by the
                        // dialog is dropped and the tree keeps its current definition.
                        return;
                    }

                    // Looking for the specification node
                    var specificationNode = _view.SelectedNode.FindSpecificationNode();
                    // The specification node is found from the current selection. When none is
                    // found, nothing is updated and the change flag stays as it was.
                    if (specificationNode != null)
                    {
                        // Showing the wait icon
                        string msgUpdatingSpecificationDefinitionInTree = ResourceUtil.GetResource(_resourceManager, "msgUpdatingSpecificationDefinitionInTree");
                        _view.ShowWaitIcon(msgUpdatingSpecificationDefinitionInTree);

                        // Updating the node
                        SpecificationDefinitionTreeModel.UpdateSpecificationNode(specificationNode, e.SpecificationDefinition);
                        // The tree's own SpecificationDefinition is replaced as well as the node,
                        // because other handlers in this file, such as the custom template, table
                        // import and editor openers, read it from the tree rather than from the
                        // node.
                        _view.SpecificationDefinitionTree.SpecificationDefinition = e.SpecificationDefinition;

                        // Hiding the wait icon
                        _view.HideWaitIcon();

                        // Updating the modified specification flag
                        SetSpecificationChangeStatus(true);
                        // The change flag is set before ProcessTabDetailVisibility, as in the
                        // other editing handlers in this file.
                        ProcessTabDetailVisibility();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure here, including one from TryLockDocument or from the tree update, is
                // reported as an application error instead of being raised to the dialog.
                ManageException(ErrorType.Application, ex);
            }
        }

        #endregion

        #region LibraryElementSelectorPresenter

        /// <summary>
        /// Handles the EditLibrary_Clicked event of the LibraryElementSelectorPresenter control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void LibraryElementSelectorPresenter_EditLibrary_Clicked(object sender, EventArgs e)
        {
            try
            {
                TreeNode selectedNode = _view.SelectedNode;
                // Message and segment group nodes open the segment tab, and segment and field
                // nodes open the data type tab. Any other node type opens nothing.
                if (SpecificationDefinitionTreeModel.IsMessageNode(selectedNode) || SpecificationDefinitionTreeModel.IsSegmentGroupNode(selectedNode))
                {
                    // Null arguments are fine because the menu handlers read only the selected
                    // node. For a message or segment group node, the segment tab opens with an
                    // empty position, since OpenLibraryEditor_Segment only takes a name from
                    // segment and field nodes.
                    OpenLibraryEditor_Segment(null);
                }
                else if (SpecificationDefinitionTreeModel.IsSegmentNode(selectedNode) || SpecificationDefinitionTreeModel.IsFieldNode(selectedNode))
                {
                    // For a segment node, the data type tab opens with an empty position. For a
                    // field node, it opens at that field's data type.
                    OpenLibraryEditor_DataType(null);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Handles the LibraryElement_Selected event of the LibraryElementSelectorPresenter control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="LibraryElementSelectedEventArgs"/> instance containing the event data.</param>
        private void LibraryElementSelectorPresenter_LibraryElement_Selected(object sender, LibraryElementSelectedEventArgs e)
        {
            try
            {
                // A missing argument or element is ignored without taking the lock.
                if (e != null && e.Element != null)
                {
                    // Locking the document
                    if (!TryLockDocument())
                    {
                        // A failed lock drops the selection, so the element chosen in the selector
                        // is not added.
                        return;
                    }

                    if (e.Element is SegmentDefinition)
                    {
                        // Segment definitions go under the selected message or segment group. An
                        // element that is neither a segment definition nor a field definition is
                        // ignored.
                        AddSegmentToMessageOrSegmentGroup(e.Element as SegmentDefinition, e.SelectElement);
                    }
                    else if (e.Element is FieldDefinition)
                    {
                        var fieldDefinition = e.Element as FieldDefinition;
                        SpecificationDefinition specification = _view.SelectedNode.GetSpecificationDefinition();
                        // The field definition is registered in the specification only when no
                        // field with the same data type is there yet, so picking a second field of
                        // a known data type adds no new entry. The field is added to the segment
                        // either way, even when no specification was found.
                        if (specification != null && !specification.ContainsField(fieldDefinition.DataType))
                        {
                            specification.AddField(fieldDefinition);
                        }
                        AddFieldToSegment(fieldDefinition, e.SelectElement);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Handles the Closed event of the LibraryElementSelectorPresenter control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void LibraryElementSelectorPresenter_Closed(object sender, EventArgs e)
        {
            try
            {
                // Closing the selector only unregisters it; nothing in the specification changes
                // here.
                UnregisterLibraryElementSelector();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        #endregion

        #region CustomTemplateEditorPresenter

        /// <summary>
        /// Handles the CustomTemplate_DataChanged event of the CustomTemplateEditorPresenter control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="CustomTemplateEditorEventArgs"/> instance containing the event data.</param>
        private void CustomTemplateEditorPresenter_CustomTemplate_DataChanged(object sender, CustomTemplateEditorEventArgs e)
        {
            try
            {
                // Removing handlers
                var presenter = sender as CustomTemplateEditorPresenter;
                if (presenter != null)
                {
                    // The handler is detached at once, so each subscription handles a single
                    // change notification.
                    presenter.CustomTemplate_DataChanged -= CustomTemplateEditorPresenter_CustomTemplate_DataChanged;
                }

                // Getting the current specification definition
                SpecificationDefinition specificationDefinition = _view.SpecificationDefinitionTree.SpecificationDefinition;

                // The question is asked only when a template was picked and its id differs from
                // the one already assigned. Picking the current template, or none, leaves the
                // assignment as it is.
                if (e.SelectedCustomTemplate != null && e.SelectedCustomTemplate.Id != specificationDefinition.CustomTemplateId)
                {
                    // Asking the user to confirm the template change
                    string ttlConfirmation = ResourceUtil.GetResource(_resourceManager, "ttlProfileEditorControl_AssignNewTemplate");
                    // The picked template's name is formatted into the resource text of the
                    // question.
                    string lblConfirmation = string.Format(ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_AssignNewTemplate"), e.SelectedCustomTemplate.Name);
                    DialogResult result = _view.ShowQuestion(new QuestionMessage(ttlConfirmation, lblConfirmation, MessageBoxButton.YesNo));

                    // Replacing the current template
                    if (result == DialogResult.Yes)
                    {
                        // Only a Yes answer changes the template, and the id is written directly
                        // onto the tree's specification.
                        specificationDefinition.CustomTemplateId = e.SelectedCustomTemplate.Id;
                    }
                }

                // Refreshing the view
                ProcessTabDetailVisibility();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        #endregion

        #region ImportTablesFromFileSelectorPresenter

        /// <summary>
        /// Handles the Tables_Selected event of the ImportTablesFromFileSelectorPresenter control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ObjectEventArgs"/> instance containing the event data.</param>
        private void ImportTablesFromFileSelectorPresenter_Tables_Selected(object sender, ObjectEventArgs<ImportTablesSelection> e)
        {
            try
            {
                // Removing handlers
                var presenter = sender as ImportTablesFromFileSelectorControlPresenter;
                if (presenter != null)
                {
                    // The handler is removed before any work, so a failed import does not leave
                    // this presenter subscribed to the selector.
                    presenter.Tables_Selected -= ImportTablesFromFileSelectorPresenter_Tables_Selected;
                }

                // Showing the wait icon
                string msgUpdatingSpecificationDefinitionInTree = ResourceUtil.GetResource(_resourceManager, "msgUpdatingSpecificationDefinitionInTree");
                _view.ShowWaitIcon(msgUpdatingSpecificationDefinitionInTree);

                // Creating the streams and importing the tables
                SimpleSpecificationFilter specificationFilter = CreateSpecificationFilterFromImportTablesSelection(e.Object);
                TableLibrary tableLibrary = CreateTableLibraryFromImportTablesSelection(e.Object);

                // Updating the specification definition
                SpecificationDefinition newSpecification = new SpecificationDefinition(_view.SpecificationDefinitionTree.SpecificationDefinition);
                newSpecification.ImportTables(_view.SpecificationDefinitionTree.LibraryDocument, specificationFilter, tableLibrary);

                // Updating the tree
                SpecificationDefinitionTreeModel.UpdateSpecificationNode(_view.SelectedNode.FindSpecificationNode(), newSpecification);
                _view.SpecificationDefinitionTree.SpecificationDefinition = newSpecification;

                // Hiding the wait icon
                _view.HideWaitIcon();

                // Updating the modified specification flag
                SetSpecificationChangeStatus(true);
                ProcessTabDetailVisibility();
            }
            catch (Exception ex)
            {
                // The wait icon was shown before the import, so it is hidden here too; without
                // this step, a failed import would leave it on screen.
                _view.HideWaitIcon();
                ManageException(ErrorType.Application, ex);
            }
        }

        #endregion

        #region BaseEditorControlPresenter

        /// <inheritdoc />
        protected override void OpenWordReport()
        {
            // When ConfirmClose returns false, the report is not opened. The same check guards the
            // Excel report and Refresh.
            if (!ConfirmClose())
            {
                return;
            }

            base.OpenWordReport();
        }

        /// <inheritdoc />
        protected override void OpenExcelReport()
        {
            if (!ConfirmClose())
            {
                return;
            }

            base.OpenExcelReport();
        }

        /// <inheritdoc />
        protected override void Refresh()
        {
            try
            {
                if (!ConfirmClose())
                {
                    return;
                }

                // Unlocking the current lock
                UnlockDocument(_view.DocumentSelectionTree.RootNodes[0]);

                // Getting the document ID and fetching the catalog
                string documentId = _view.SpecificationDefinitionTree.LibraryDocument.Id;
                // The catalog is reused when available and fetched otherwise. The document is
                // looked up by the id taken from the tree before the tree is rebuilt.
                Library catalog = DocumentLibraryUtil.ReuseOrGetLibrary();
                LibraryDocument libraryDocument = catalog.GetDocumentById(documentId);

                // Getting the updated specification
                _view.ShowLoadingIcon();
                // The loading icon covers only the fetch of the stored specification; the
                // GenericException handler below hides it again.
                SpecificationDefinition specificationDefinition = DocumentLibraryHL7Util.GetSpecificationDefinition(documentId);
                _view.HideLoadingIcon();

                // Recreating the tree
                _view.SpecificationDefinitionTree.CreateTree(catalog, new LibraryDocument(libraryDocument, true), new SpecificationDefinition(specificationDefinition));
                SetSpecificationChangeStatus(false);
                _view.SpecificationDefinitionTree.RefreshLibraryEntries(true);
                // Saving stays enabled only when the presenter isn't read-only and the fetched
                // document is neither read-only nor locked by someone else.
                _view.SaveEnabled = !IsReadOnly && !LibraryDocumentUtil.IsReadOnlyOrLockedByOther(libraryDocument);
            }
            catch (GenericException ex)
            {
                // A GenericException is shown to the user as a user error with its own title and
                // message. Any other exception goes to ManageException as an application error.
                _view.HideLoadingIcon();
                _view.ShowError(new ErrorMessage(ErrorType.User, ex.Title, ex.Message, null));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        #endregion

        #region ContextMenu

        /// <inheritdoc />
        protected override List<MenuEntry> CreateMenuEntries(TreeNode currentNode)
        {
            var menuEntries = new List<MenuEntry>();
            // The specification menu builder fills the list through the ref argument, starting
            // from the node passed in.
            CreateSpecificationContextMenu(currentNode, ref menuEntries);
            return menuEntries;
        }

        /// <summary>
        /// Event triggered when the MenuEntry OpenLibraryEditor_Segment is clicked.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        private void OpenLibraryEditor_Segment(MenuEntryEventArgs e)
        {
            try
            {
                // The nested conditional checks segment nodes first, which give their short name,
                // then field nodes, which give their position. Every other node gives an empty
                // string, so the segment tab opens with no position.
                string shortName = SpecificationDefinitionTreeModel.IsSegmentNode(_view.SelectedNode) ? ((SegmentTreeTag)_view.SelectedNode.Tag).ShortName : SpecificationDefinitionTreeModel.IsFieldNode(_view.SelectedNode) ? ((FieldTreeTag)_view.SelectedNode.Tag).Position : string.Empty;
                OpenLibraryEditor(TabLibrary.Segment, shortName);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Event triggered when the MenuEntry OpenLibraryEditor_DataType is clicked.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        private void OpenLibraryEditor_DataType(MenuEntryEventArgs e)
        {
            try
            {
                // Only a field node gives a data type; any other node opens the data type tab with
                // an empty position.
                string dataType = SpecificationDefinitionTreeModel.IsFieldNode(_view.SelectedNode) ? ((FieldTreeTag)_view.SelectedNode.Tag).DataType : string.Empty;
                OpenLibraryEditor(TabLibrary.DataType, dataType);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Add a message.
        /// </summary>
        /// <param name="e">The menu argument.</param>
        private void AddMessage(MenuEntryEventArgs e)
        {
            // This handler and the menu handlers after it ignore their arguments and call the
            // parameterless overload. The try/catch reports any exception through ManageException
            // instead of letting it reach the menu.
            try
            {
                AddMessage();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Handles the AddSegmentGroup event of the menu.
        /// </summary>
        /// <param name="e">The menu argument.</param>
        private void AddSegmentGroup(MenuEntryEventArgs e)
        {
            try
            {
                AddSegmentGroup();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Add a segment.
        /// </summary>
        /// <param name="e">The menu argument.</param>
        private void AddSegment(MenuEntryEventArgs e)
        {
            try
            {
                // True is passed as selectElement. AddSegment only takes the lock and opens the
                // element selector; the segment is added later, when an element is selected.
                AddSegment(true);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Add a field.
        /// </summary>
        /// <param name="e">The menu argument.</param>
        private void AddField(MenuEntryEventArgs e)
        {
            try
            {
                // AddField has no try/catch of its own, so this is where its exceptions are
                // caught, including one from the question dialog.
                AddField(true);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Add a component.
        /// </summary>
        /// <param name="e">The menu argument.</param>
        private void AddComponent(MenuEntryEventArgs e)
        {
            try
            {
                // True is passed as selectElement, as for segments and fields.
                AddComponent(true);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Add a subcomponent.
        /// </summary>
        /// <param name="e">The menu argument.</param>
        private void AddSubComponent(MenuEntryEventArgs e)
        {
            try
            {
                AddSubComponent(true);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Imports a message.
        /// </summary>
        /// <param name="e">The menu argument.</param>
        private void ImportMessage(MenuEntryEventArgs e)
        {
            try
            {
                ImportMessage();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Imports a segment.
        /// </summary>
        /// <param name="e">The menu argument.</param>
        private void ImportSegment(MenuEntryEventArgs e)
        {
            try
            {
                ImportSegment();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Imports a data type.
        /// </summary>
        /// <param name="e">The menu argument.</param>
        private void ImportDataType(MenuEntryEventArgs e)
        {
            try
            {
                ImportDataType();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Imports a table.
        /// </summary>
        /// <param name="e">The menu argument.</param>
        private void ImportTable(MenuEntryEventArgs e)
        {
            try
            {
                ImportTable();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Copy the selection.
        /// </summary>
        /// <param name="e">The menu argument.</param>
        private void Copy(MenuEntryEventArgs e)
        {
            try
            {
                Copy();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Paste the selection.
        /// </summary>
        /// <param name="e">The menu argument.</param>
        private void Paste(MenuEntryEventArgs e)
        {
            try
            {
                Paste();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Renames the current node.
        /// </summary>
        /// <param name="e">The menu argument.</param>
        private void Rename(MenuEntryEventArgs e)
        {
            try
            {
                Rename();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Deletes the selection.
        /// </summary>
        /// <param name="e">The menu argument.</param>
        private void Delete(MenuEntryEventArgs e)
        {
            try
            {
                Delete();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Unlocks the current selection.
        /// </summary>
        /// <param name="e">The menu argument.</param>
        private void Unlock(MenuEntryEventArgs e)
        {
            try
            {
                Unlock();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Removes the segment grouping.
        /// </summary>
        /// <param name="e">The menu argument.</param>
        private void RemoveSegmentGrouping(MenuEntryEventArgs e)
        {
            try
            {
                RemoveSegmentGrouping();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Removes all segment groupings.
        /// </summary>
        /// <param name="e">The menu arguments.</param>
        private void RemoveAllSegmentGroupings(MenuEntryEventArgs e)
        {
            try
            {
                RemoveAllSegmentGroupings();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Find in the specification.
        /// </summary>
        /// <param name="e">The menu arguments.</param>
        private void Find(MenuEntryEventArgs e)
        {
            try
            {
                Find();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Replace in the specification.
        /// </summary>
        /// <param name="e">The menu argument.</param>
        private void Replace(MenuEntryEventArgs e)
        {
            try
            {
                Replace();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Refreshes the profile.
        /// </summary>
        /// <param name="e">The menu argument.</param>
        private void Refresh(MenuEntryEventArgs e)
        {
            try
            {
                // This runs the overriding Refresh above, which first confirms with ConfirmClose
                // and catches its own exceptions.
                Refresh();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Opens the custom template editor.
        /// </summary>
        /// <param name="e">The menu argument.</param>
        private void OpenCustomTemplateEditor(MenuEntryEventArgs e)
        {
            try
            {
                OpenCustomTemplateEditor();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Opens the custom template selector.
        /// </summary>
        /// <param name="e">The menu argument.</param>
        private void OpenCustomTemplateSelector(MenuEntryEventArgs e)
        {
            try
            {
                OpenCustomTemplateSelector();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Opens the table editor.
        /// </summary>
        /// <param name="e">The menu argument.</param>
        private void OpenTableEditor(MenuEntryEventArgs e)
        {
            try
            {
                OpenTableEditor();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Assigns a new table.
        /// </summary>
        /// <param name="e">The menu arguments.</param>
        private void AssignNewTable(MenuEntryEventArgs e)
        {
            try
            {
                AssignNewTable();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Opens the message flows.
        /// </summary>
        /// <param name="e">The menu argument.</param>
        private void OpenMessageFlows(MenuEntryEventArgs e)
        {
            try
            {
                // The message flows of the tree's current specification are shown. With no
                // specification loaded, reading MessageFlows throws, and the exception is reported
                // through ManageException.
                _view.ShowMessageFlows().DisplayData(_view.SpecificationDefinitionTree.SpecificationDefinition.MessageFlows);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        #endregion

        #region Events raisers

        /// <summary>
        /// On update specification clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="UpdateSpecificationEventArgs"/> instance containing the event data.</param>
        protected void OnUpdateSpecification_Clicked(object sender, UpdateSpecificationEventArgs e)
        {
            // With the null-conditional call, raising the event with no subscribers does nothing.
            // The sender and arguments are passed on unchanged.
            UpdateSpecification_Required?.Invoke(sender, e);
        }

        /// <summary>
        /// On closed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void OnClosed(object sender, EventArgs e)
        {
            // As above, nothing happens when no one has subscribed.
            Closed?.Invoke(sender, e);
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Event triggered when the FindAndReplace_GoToDefinition is clicked.
        /// </summary>
        /// <param name="e">The <see cref="ObjectEventArgs"/> instance containing the event data.</param>
        private void FindAndReplace_GoToDefinition(ObjectEventArgs e)
        {
            // A null argument, or an object that isn't a FindAndReplaceEntryModel, does nothing.
            var item = e?.Object as FindAndReplaceEntryModel;
            if (item != null)
            {
                // Go to Message Definition
                if (item.ElementType == FindObjectType.Segment)
                {
                    // The parent message definition is selected first, and the entry's position
                    // hierarchy is then followed below it.
                    SelectMessageDefinition(item.Parent);
                    SelectChildrenElement(item.GetPositionHierarchy());
                }
                // Go to Datatype
                else if (item.ElementType == FindObjectType.DataType || item.ElementType == FindObjectType.Table)
                {
                    // Data type and table entries open the library editor, positioned at the entry
                    // together with its parent. It opens on the segment tab when the entry's
                    // parent is a segment and on the data type tab otherwise. Other element types
                    // do nothing.
                    OpenLibraryEditor(item.ParentType == FindObjectParentType.Segment ? TabLibrary.Segment : TabLibrary.DataType, item.GetPositionWithParent());
                }
            }
        }

        /// <summary>
        /// Shows the library editor.
        /// </summary>
        /// <returns>The library editor presenter.</returns>
        private LibraryEditorPresenter ShowLibraryEditor()
        {
            // Only one library editor presenter is kept. When one is already held, it is returned
            // as it is, so the model is built only when the editor is first opened.
            if (_libraryEditorPresenter == null)
            {
                // The editor receives a newly constructed document and specification built from
                // the tree's current ones, and it reports changes back through
                // LibraryEditor_DataChanged.
                var editorDocument = new LibraryDocument(_view.SpecificationDefinitionTree.LibraryDocument, true);
                var editorSpecification = new SpecificationDefinition(_view.SpecificationDefinitionTree.SpecificationDefinition);

                // Table filtering is enabled only when the specification has a non-empty custom
                // template id.
                bool tableFilterEnabled = !string.IsNullOrEmpty(editorSpecification.CustomTemplateId);
                // Import is allowed only when the profile file isn't read-only. Custom templates
                // need the feature, a writable presenter and a template id. The editor is
                // read-only when either the presenter or the profile file is.
                var model = new LibraryEditorModel(
                                TabLibrary.Segment,
                                editorDocument,
                                editorSpecification,
                                ImportElementEnabled && !IsCurrentProfileFileReadOnly,
                                CustomTemplateEnabled && !IsReadOnly && tableFilterEnabled,
                                IsReadOnly || IsCurrentProfileFileReadOnly);

                _libraryEditorPresenter = _view.ShowLibraryEditor();

                // All four handlers are attached before DisplayData, so any event raised while the
                // model is displayed is already handled.
                _libraryEditorPresenter.LibraryEditor_DataChanged += LibraryEditorPresenter_LibraryEditor_DataChanged;
                _libraryEditorPresenter.LockDocument_Required += LibraryEditorPresenter_LockDocument_Required;
                _libraryEditorPresenter.GoToDefinition_Clicked += LibraryEditorPresenter_GoToDefinition_Clicked;
                _libraryEditorPresenter.Closed += LibraryEditorPresenter_Closed;
                _libraryEditorPresenter.DisplayData(model);
            }

            return _libraryEditorPresenter;
        }

        #region Menu actions

        /// <summary>
        /// Opens the library editor.
        /// </summary>
        /// <param name="selectedTabLibrary">The library to select.</param>
        /// <param name="position">Selected element position.</param>
        private void OpenLibraryEditor(TabLibrary selectedTabLibrary, string position)
        {
            try
            {
                // With no specification in the tree, nothing opens. Otherwise the editor, new or
                // reused, is moved to the given tab and position.
                if (_view.SpecificationDefinitionTree.SpecificationDefinition != null)
                {
                    ShowLibraryEditor().SelectField(selectedTabLibrary, position);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Opens the table editor.
        /// </summary>
        /// <param name="fieldTreeTag">The field treeTag.</param>
        private void OpenTableEditor(FieldTreeTag fieldTreeTag)
        {
            try
            {
                if (_view.SpecificationDefinitionTree.SpecificationDefinition != null)
                {
                    TableMetadata currentTable = null;
                    // A current table is given only when the field links to one, and its metadata
                    // carries just the table id.
                    if (fieldTreeTag != null && fieldTreeTag.FieldLink != null)
                    {
                        currentTable = new TableMetadata { Id = fieldTreeTag.FieldLink.Table };
                    }

                    var editorSpecification = new SpecificationDefinition(_view.SpecificationDefinitionTree.SpecificationDefinition);

                    bool tableFilterEnabled = !string.IsNullOrEmpty(editorSpecification.CustomTemplateId);
                    // The template and read-only flags follow the same rules as for the library
                    // editor.
                    var model = new TableEditorModel(editorSpecification.TableLibrary, _view.SpecificationDefinitionTree.LibraryDocument, CustomTemplateEnabled && !IsReadOnly && tableFilterEnabled, IsReadOnly || IsCurrentProfileFileReadOnly);
                    model.CurrentTableMetadata = currentTable;

                    // Unlike the library editor, the table editor presenter is not kept in a
                    // field. Each call asks the view for one and attaches handlers to it.
                    TableEditorPresenter presenter = _view.ShowTableEditor();

                    presenter.TableEditor_DataChanged += TableEditorPresenter_TableEditor_DataChanged;
                    presenter.Closed += TableEditorPresenter_Closed;
                    presenter.DisplayData(model);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Runs a specific FindAndReplace presenter.
        /// </summary>
        /// <param name="type">The FindAndReplaceType.</param>
        private void FindAndReplace(FindAndReplaceType type)
        {
            try
            {
                // Searching needs both the library document and the specification; without either,
                // nothing opens.
                if (_view.SpecificationDefinitionTree.LibraryDocument != null && _view.SpecificationDefinitionTree.SpecificationDefinition != null)
                {
                    // Specifying the current parent type
                    FindObjectType findParentType = FindObjectType.Segment;
                    // By default the search starts from segments with no name. A segment node
                    // supplies its short name. A field node switches the parent type to data type
                    // and supplies its data type.
                    string name = null;
                    if (SpecificationDefinitionTreeModel.IsSegmentNode(_view.SelectedNode))
                    {
                        name = ((SegmentTreeTag)_view.SelectedNode.Tag).ShortName;
                    }
                    else if (SpecificationDefinitionTreeModel.IsFieldNode(_view.SelectedNode))
                    {
                        findParentType = FindObjectType.DataType;
                        name = ((FieldTreeTag)_view.SelectedNode.Tag).DataType;
                    }

                    // The dialog gets a specification newly built from the tree's one. It is
                    // read-only when the document is read-only or locked by someone else. Its
                    // result comes back through FindAndReplacePresenter_Closed.
                    var model = new FindAndReplaceModel(new SpecificationDefinition(_view.SpecificationDefinitionTree.SpecificationDefinition), type, findParentType, name, _view.SpecificationDefinitionTree.LibraryDocument.IsReadOnly || LibraryDocumentUtil.IsLockedByOther(_view.SpecificationDefinitionTree.LibraryDocument));

                    FindAndReplacePresenter presenter = _view.ShowFindAndReplace(model);
                    // Both handlers are removed again in FindAndReplacePresenter_Closed.
                    presenter.GoToDefinition_Clicked += FindAndReplacePresenter_GoToDefinition_Clicked;
                    presenter.Closed += FindAndReplacePresenter_Closed;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Add a message.
        /// </summary>
        private void AddMessage()
        {
            try
            {
                // Locking the document
                if (!TryLockDocument())
                {
                    return;
                }

                // The specification node is located from the selection and loaded through the base
                // class before its definition is read.
                TreeNode specificationNode = _view.SelectedNode.FindSpecificationNode();

                // Load the node
                base.LoadNode(specificationNode);

                SpecificationDefinition specification = specificationNode.GetSpecificationDefinition();
                // With no specification node or no definition, nothing is added.
                if (specificationNode != null && specification != null)
                {
                    // get a default name
                    var message = new MessageDefinition();

                    string prefix = ResourceUtil.GetResource(_resourceManager, "namNewMessagePrefixName");
                    string eventDesc = ResourceUtil.GetResource(_resourceManager, "namNewMessageEventDesc");
                    // The structure id comes from the specification, using the resource prefix.
                    // The message type is set to the same value, which is also the key under which
                    // the message is stored below.
                    string newStructID = specification.GetNewMessageMsgStructID(prefix);
                    message.MsgType = newStructID;
                    message.MsgStructID = message.MsgType;
                    message.EventDesc = eventDesc;
                    string segmentName = ResourceUtil.GetResource(_resourceManager, "namNewMessageSegmentNameToAdd");
                    // A first segment reference is added only when the specification defines the
                    // segment named by the resource; otherwise the new message starts without one.
                    SegmentDefinition segment = specification.GetSegment(segmentName);
                    if (segment != null)
                    {
                        var segmentReference = new SegmentLink();
                        segmentReference.Name = segment.Name;
                        // That reference is required and occurs exactly once: Min and Max are 1,
                        // and usage is R.
                        segmentReference.Min = "1";
                        segmentReference.Max = "1";
                        segmentReference.Usage = UsageType.R;
                        message.SegmentReference = segmentReference;
                    }

                    specification.Messages.Add(message.MsgStructID, message);

                    // The new message node becomes the selected node, and then the change flag and
                    // the tab visibility are updated.
                    _view.SelectedNode = SpecificationDefinitionTreeModel.AddMessageNodeToSpecificationNode(specificationNode, message);

                    SetSpecificationChangeStatus(true);

                    ProcessTabDetailVisibility();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Adds a SegmentGroup.
        /// </summary>
        private void AddSegmentGroup()
        {
            try
            {
                // Locking the document
                if (!TryLockDocument())
                {
                    return;
                }

                TreeNode treeNode = _view.SelectedNode;

                TreeNode specificationNode = treeNode.FindSpecificationNode();

                if (treeNode != null && specificationNode != null)
                {
                    // Only message and segment group nodes can take a segment group; any other
                    // selection adds nothing and sets no flag.
                    if (SpecificationDefinitionTreeModel.IsMessageNode(treeNode) || SpecificationDefinitionTreeModel.IsSegmentGroupNode(treeNode))
                    {
                        // get a default name
                        string newName = ResourceUtil.GetResource(_resourceManager, "namNewSegmentGroupName");

                        // create the segment
                        var segmentGroup = new SegmentGroupLink();
                        segmentGroup.Name = newName;
                        // A new group is optional and occurs at most once: Min is 0, Max is 1, and
                        // usage is O.
                        segmentGroup.Min = "0";
                        segmentGroup.Max = "1";
                        segmentGroup.Usage = UsageType.O;

                        // add it to the specification model
                        if (SpecificationDefinitionTreeModel.IsMessageNode(treeNode))
                        {
                            var messageTag = treeNode.Tag as MessageTreeTag;
                            if (messageTag != null && messageTag.MessageDefinition != null)
                            {
                                // The child list is created on first use, and the group is
                                // appended after any existing children.
                                if (messageTag.MessageDefinition.SegmentGroupOrSegmentReferences == null)
                                {
                                    messageTag.MessageDefinition.SegmentGroupOrSegmentReferences = new List<SegmentGroupOrSegmentLink>();
                                }
                                messageTag.MessageDefinition.SegmentGroupOrSegmentReferences.Add(new SegmentGroupOrSegmentLink { SegmentGroupReference = segmentGroup });
                            }
                        }
                        else
                        {
                            // For a segment group node, the new group goes into that group's own
                            // children rather than into the message's.
                            var segmentGroupTag = treeNode.Tag as SegmentGroupTreeTag;
                            if (segmentGroupTag != null && segmentGroupTag.SegmentGroupLink != null)
                            {
                                if (segmentGroupTag.SegmentGroupLink.SegmentGroupOrSegmentReferences == null)
                                {
                                    segmentGroupTag.SegmentGroupLink.SegmentGroupOrSegmentReferences = new List<SegmentGroupOrSegmentLink>();
                                }
                                segmentGroupTag.SegmentGroupLink.SegmentGroupOrSegmentReferences.Add(new SegmentGroupOrSegmentLink { SegmentGroupReference = segmentGroup });
                            }
                        }

                        // add it to the treenode
                        _view.SelectedNode = SpecificationDefinitionTreeModel.AddSegmentGroupNodeToParentNode(treeNode, segmentGroup);

                        // The change flag is set once the group is in both the definition and the
                        // tree.
                        SetSpecificationChangeStatus(true);

                        ProcessTabDetailVisibility();
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Add a segment.
        /// </summary>
        /// <param name="selectElement">if set to <c>true</c> [select element].</param>
        private void AddSegment(bool selectElement)
        {
            // A failed lock returns before the selector opens. The segment itself is added later
            // in LibraryElementSelectorPresenter_LibraryElement_Selected, which takes the lock
            // again.
            try
            {
                // Locking the document
                if (!TryLockDocument())
                {
                    return;
                }

                // Fetching segments from catalog
                ShowLibraryElementSelector(selectElement);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Add a field.
        /// </summary>
        /// <param name="selectElement">if set to <c>true</c> [select element].</param>
        private void AddField(bool selectElement)
        {
            // Locking the document
            if (!TryLockDocument())
            {
                return;
            }

            // The stored answer applies only when the user chose to have it remembered; otherwise
            // the question is asked each time.
            bool isActionAnswerValid = Context.Instance.AnswerOnAffectChangeEverywhere;
            if (!Context.Instance.RememberAnswerOnAffectChangeEverywhere)
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlAffectChangeEverywhereQuestion");
                string message = ResourceUtil.GetResource(_resourceManager, "lblAffectChangeEverywhereQuestion");
                // Only a Yes answer lets the field be added.
                isActionAnswerValid = _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo, false, true)) == DialogResult.Yes;

                // The don't-ask-again choice is saved only after a Yes, and the stored answer is
                // then set to true, so this method never remembers a No. For example, No with the
                // box ticked leaves the remember flag false, and the question is asked again next
                // time. Yes with the box ticked stores true, so later calls skip the question and
                // go straight to the selector.
                if (isActionAnswerValid)
                {
                    Context.Instance.RememberAnswerOnAffectChangeEverywhere = _view.DontAskMeAgainQuestion;
                }

                if (Context.Instance.RememberAnswerOnAffectChangeEverywhere)
                {
                    Context.Instance.AnswerOnAffectChangeEverywhere = isActionAnswerValid;
                }
            }

            // As with segments, the field is added later, from the selector's selection event.
            if (isActionAnswerValid)
            {
                // Fetching fields from catalog
                ShowLibraryElementSelector(selectElement);
            }
        }
        #endregion

        #endregion
    }
}

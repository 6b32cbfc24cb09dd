/*
 * Raises this presenter's own events and handles events from the editors and tools it opens over
 * library documents. Status, package and profile definition requests from those sub-presenters are
 * forwarded to shared helpers. Closed handlers remove the subscriptions made on the closing
 * presenter. Where an editor is tracked in _openedDocuments, the handler also drops the entry
 * whose value is that presenter, and several handlers then call Refresh(false). Overrides of the
 * base editor operations call the base first and then refresh library-specific state or extend
 * menus by node kind. Exceptions here are reported through ManageException as ErrorType.Operation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Almevan.Connectors;
using Almevan.Connectors.HL7;
using Almevan.Connectors.HL7.Util;
using Almevan.Shared;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.HL7.UI.Presentation.Util;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// Represents a document library presenter in Conformance.
    /// </summary>
    public partial class DocumentLibraryControlPresenter : BaseEditorControlPresenter
    {
        #region Events

        #region AvailableAction_Changed

        /// <summary>
        /// Triggers the event.
        /// </summary>
        /// <param name="sender">The event sender object reference.</param>
        /// <param name="e">The event arguments object reference.</param>
        protected void OnAvailableAction_Changed(object sender, ConformanceAvailableActionEventArgs e)
        {
            // With no subscribers, the null-conditional call does nothing.
            AvailableAction_Changed?.Invoke(sender, e);
        }

        #endregion
        #region CurrentLibrary_Changed

        /// <summary>
        /// Triggers the event.
        /// </summary>
        protected void OnCurrentLibrary_Changed()
        {
            // The parameterless overload wraps GetLibraryName in an ObjectEventArgs and raises the
            // event with this presenter as sender.
            var libraryName = GetLibraryName();
            OnCurrentLibrary_Changed(this, new ObjectEventArgs(libraryName));
        }

        /// <summary>
        /// Triggers the event.
        /// </summary>
        /// <param name="sender">The event sender object reference.</param>
        /// <param name="e">The event arguments object reference.</param>
        protected void OnCurrentLibrary_Changed(object sender, ObjectEventArgs e)
        {
            CurrentLibrary_Changed?.Invoke(sender, e);
        }

        #endregion
        #region Quit_Clicked

        /// <summary>
        /// Triggers the <see cref="Quit_Clicked"/> event.
        /// </summary>
        /// <param name="sender">The event sender object reference.</param>
        /// <param name="e">The event arguments object reference.</param>
        protected void OnQuit_Clicked(object sender, EventArgs e)
        {
            Quit_Clicked?.Invoke(sender, e);
        }

        #endregion

        #endregion
        #region Methods

        #region ProfileEditorPresenter

        private void ProfileEditorPresenter_UpdateLibraryDocumentStatus_Required(object sender, UpdateLibraryDocumentStatusEventArgs e)
        {
            try
            {
                // Status update requests go to Manage_UpdateLibraryDocumentStatus_Required, the
                // same helper the scenario and de-identification handlers use.
                Manage_UpdateLibraryDocumentStatus_Required(e);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
        }

        /// <summary>
        /// Detaches the HL7 profile editor when it closes. Its three subscriptions are removed
        /// first, then its _openedDocuments entry is dropped so the dictionary no longer maps that
        /// key to a closed editor.
        /// </summary>
        private void ProfileEditorPresenter_Closed(object sender, EventArgs e)
        {
            try
            {
                if (sender is ProfileEditorControlPresenter profileEditorPresenter)
                {
                    profileEditorPresenter.UpdateLibraryDocumentStatus_Required -= ProfileEditorPresenter_UpdateLibraryDocumentStatus_Required;
                    profileEditorPresenter.UpdateSpecification_Required -= ProfileEditorPresenter_UpdateSpecification_Required;
                    profileEditorPresenter.Closed -= ProfileEditorPresenter_Closed;

                    // FirstOrDefault over the dictionary gives a default pair with a null key when
                    // no value is this presenter, and the IsNullOrEmpty check then skips Remove.
                    var key = _openedDocuments.FirstOrDefault(entry => entry.Value == profileEditorPresenter).Key;
                    if (!string.IsNullOrEmpty(key))
                    {
                        _openedDocuments.Remove(key);
                    }
                }
                // Refresh(false) runs whatever the sender was, including a sender of another type.
                Refresh(false);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
        }

        #endregion
        #region ProfileEditorPresenterXml

        /// <summary>
        /// The XML profile editor type comes from Almevan.Shared.Xml.UI.Presentation and only its
        /// Closed event is subscribed, so that is the only subscription removed before its
        /// _openedDocuments entry is dropped.
        /// </summary>
        private void ProfileEditorPresenterXml_Closed(object sender, EventArgs e)
        {
            try
            {
                if (sender is Almevan.Shared.Xml.UI.Presentation.ProfileEditorControlPresenter profileEditorPresenter)
                {
                    profileEditorPresenter.Closed -= ProfileEditorPresenterXml_Closed;

                    var key = _openedDocuments.FirstOrDefault(entry => entry.Value == profileEditorPresenter).Key;
                    if (!string.IsNullOrEmpty(key))
                    {
                        _openedDocuments.Remove(key);
                    }
                }
                Refresh(false);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
        }

        #endregion
        #region MessageEditorPresenterXml

        void MessageEditorPresenterXml_Closed(object sender, EventArgs e)
        {
            try
            {
                // The XML message editor gets the same cleanup: its Closed subscription goes, then
                // its _openedDocuments entry, then the tree is refreshed.
                var messageEditorPresenter = sender as Almevan.Shared.Xml.UI.Presentation.MessageEditorControlPresenter;
                if (messageEditorPresenter != null)
                {
                    messageEditorPresenter.Closed -= MessageEditorPresenterXml_Closed;

                    var key = _openedDocuments.FirstOrDefault(entry => entry.Value == messageEditorPresenter).Key;
                    if (!string.IsNullOrEmpty(key))
                    {
                        _openedDocuments.Remove(key);
                    }
                }
                Refresh(false);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
        }

        #endregion
        #region CustomTemplateSelectorPresenter

        /// <summary>
        /// On custom template selection raise event.
        /// </summary>
        /// <param name="sender">The event sender reference.</param>
        /// <param name="e">The event object reference.</param>
        protected override void CustomTemplateSelectorPresenter_CustomTemplate_SelectionChanged(object sender, CustomTemplateSelectorEventArgs e)
        {
            try
            {
                // The specification node is found from the current selection. The event, its
                // template, the node, its SpecificationTreeTag and the definition must all be
                // present, or nothing is saved.
                var selectedSpecificationNode = _view.SelectedNode.FindSpecificationNode();
                var selectedSpcDef = selectedSpecificationNode?.Tag as SpecificationTreeTag;
                if (e != null && e.SelectedCustomTemplate != null && selectedSpecificationNode != null && selectedSpcDef != null && selectedSpcDef.SpecificationDefinition != null)
                {
                    _view.ShowSavingIcon();

                    // The chosen template's Id is written onto the definition held by the tag and
                    // then persisted through the tree model while the saving icon shows.
                    selectedSpcDef.SpecificationDefinition.CustomTemplateId = e.SelectedCustomTemplate.Id;

                    DocumentSelectionTreeModelHL7Util.SaveSpecificationDefinition(_view.DocumentSelectionTree, selectedSpecificationNode, selectedSpcDef.SpecificationDefinition);

                    _view.HideSavingIcon();
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
        }

        #endregion
        #region ScenarioEditorPresenter

        private void ScenarioEditorPresenter_UpdateLibraryDocumentStatus_Required(object sender, UpdateLibraryDocumentStatusEventArgs e)
        {
            try
            {
                // Scenario editor status requests share the helper used by the profile and
                // de-identification editors.
                Manage_UpdateLibraryDocumentStatus_Required(e);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
        }

        private void ScenarioEditorPresenter_UpdateDocumentPackage_Required(object sender, UpdateDocumentPackageEventArgs e)
        {
            try
            {
                // Package update requests go to Manage_UpdateDocumentPackage_Required, which the
                // de-identification presenter also uses.
                Manage_UpdateDocumentPackage_Required(e);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
        }

        private void ScenarioEditorPresenter_ShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
        {
            try
            {
                // The message selection from the scenario editor goes to ShowProfileDefinition, as
                // it does for the other editors and tools.
                ShowProfileDefinition(e.MessageSelection);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
        }

        private void ScenarioEditorPresenter_Closed(object sender, EventArgs e)
        {
            try
            {
                // The sender must be the Almevan.Test.Shared.Presentation scenario presenter. Its
                // four subscriptions are removed, its _openedDocuments entry is dropped, and the
                // tree is refreshed.
                if (sender is Almevan.Test.Shared.Presentation.ScenarioEditorControlPresenter scenarioEditorPresenter)
                {
                    scenarioEditorPresenter.UpdateLibraryDocumentStatus_Required -= ScenarioEditorPresenter_UpdateLibraryDocumentStatus_Required;
                    scenarioEditorPresenter.UpdateDocumentPackage_Required -= ScenarioEditorPresenter_UpdateDocumentPackage_Required;
                    scenarioEditorPresenter.ShowProfileDefinition_Clicked -= ScenarioEditorPresenter_ShowProfileDefinition_Clicked;
                    scenarioEditorPresenter.Closed -= ScenarioEditorPresenter_Closed;

                    var key = _openedDocuments.FirstOrDefault(entry => entry.Value == scenarioEditorPresenter).Key;
                    if (!string.IsNullOrEmpty(key))
                    {
                        _openedDocuments.Remove(key);
                    }
                }
                Refresh(false);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
        }

        #endregion
        #region DeIdentificationPresenter

        private void DeIdentificationPresenter_UpdateLibraryDocumentStatus_Required(object sender, UpdateLibraryDocumentStatusEventArgs e)
        {
            try
            {
                // De-identification status requests go to the shared status helper.
                Manage_UpdateLibraryDocumentStatus_Required(e);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
        }

        private void DeIdentificationPresenter_UpdateDocumentPackage_Required(object sender, UpdateDocumentPackageEventArgs e)
        {
            try
            {
                // De-identification package updates go to the shared package helper.
                Manage_UpdateDocumentPackage_Required(e);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
        }

        private void DeIdentificationPresenter_ShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
        {
            try
            {
                // Profile definition requests from the de-identification presenter go to
                // ShowProfileDefinition.
                ShowProfileDefinition(e.MessageSelection);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
        }

        private void DeIdentificationPresenter_Closed(object sender, EventArgs e)
        {
            try
            {
                // The Almevan.Cloak.Shared.Presentation presenter is cleaned up like the scenario
                // editor: four unsubscriptions, its _openedDocuments entry removed, then
                // Refresh(false).
                if (sender is Almevan.Cloak.Shared.Presentation.DeIdentificationControlPresenter deIdentificationPresenter)
                {
                    deIdentificationPresenter.UpdateLibraryDocumentStatus_Required -= DeIdentificationPresenter_UpdateLibraryDocumentStatus_Required;
                    deIdentificationPresenter.UpdateDocumentPackage_Required -= DeIdentificationPresenter_UpdateDocumentPackage_Required;
                    deIdentificationPresenter.ShowProfileDefinition_Clicked -= DeIdentificationPresenter_ShowProfileDefinition_Clicked;
                    deIdentificationPresenter.Closed -= DeIdentificationPresenter_Closed;

                    var key = _openedDocuments.FirstOrDefault(entry => entry.Value == deIdentificationPresenter).Key;
                    if (!string.IsNullOrEmpty(key))
                    {
                        _openedDocuments.Remove(key);
                    }
                }
                Refresh(false);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
        }

        #endregion
        #region SearchAndFilterPresenter

        private void SearchAndFilterPresenter_Quit_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The search and filter tool is not tracked in _openedDocuments. On Quit, only its
                // Quit and profile definition subscriptions are removed, and only when the sender
                // is the Pinpoint presenter type.
                if (sender is Almevan.Pinpoint.Shared.Presentation.SearchAndFilterControlPresenter searchAndFilterPresenter)
                {
                    searchAndFilterPresenter.Quit_Clicked -= SearchAndFilterPresenter_Quit_Clicked;
                    searchAndFilterPresenter.ShowProfileDefinition_Clicked -= SearchAndFilterPresenter_ShowProfileDefinition_Clicked;
                }
                Refresh(false);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
        }

        private void SearchAndFilterPresenter_ShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
        {
            try
            {
                // Profile definition requests from the search and filter tool go to
                // ShowProfileDefinition.
                ShowProfileDefinition(e.MessageSelection);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
        }

        private void SearchAndFilterPresenter_Closed(object sender, EventArgs e)
        {
            try
            {
                // This Closed handler checks for the PinpointXml presenter type, not the Pinpoint
                // type used in the Quit handler, and removes only its Closed subscription.
                if (sender is Almevan.PinpointXml.Shared.Presentation.SearchAndFilterControlPresenter searchAndFilterPresenter)
                {
                    searchAndFilterPresenter.Closed -= SearchAndFilterPresenter_Closed;
                }
                Refresh(false);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
        }

        #endregion
        #region DeIdentificationPresenterXml

        private void DeIdentificationPresenterXml_Closed(object sender, EventArgs e)
        {
            try
            {
                // The XML de-identification presenter has only Closed subscribed and is not
                // tracked in _openedDocuments, so only that subscription is removed.
                if (sender is Almevan.CloakXml.Shared.Presentation.DeIdentificationControlPresenter deIdentificationPresenter)
                {
                    deIdentificationPresenter.Closed -= DeIdentificationPresenterXml_Closed;
                }
                Refresh(false);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
        }

        #endregion
        #region DiagramEditorPresenter

        private void DiagramEditorPresenter_Closed(object sender, EventArgs e)
        {
            try
            {
                // The diagram editor gets the same cleanup: its Closed subscription is removed,
                // its _openedDocuments entry is dropped, and the tree is refreshed.
                if (sender is Almevan.AssetManagement.Shared.Presentation.DiagramEditorControlPresenter diagramEditorPresenter)
                {
                    diagramEditorPresenter.Closed -= DiagramEditorPresenter_Closed;

                    var key = _openedDocuments.FirstOrDefault(entry => entry.Value == diagramEditorPresenter).Key;
                    if (!string.IsNullOrEmpty(key))
                    {
                        _openedDocuments.Remove(key);
                    }
                }
                Refresh(false);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
        }

        #endregion
        #region Rename

        /// <summary>
        /// Edit the selected item name.
        /// </summary>
        protected override void Rename()
        {
            // base.Rename runs first; menu visibility is updated only when the node is no longer
            // in label edit mode, so a rename still in progress leaves the menu as it was.
            base.Rename();
            try
            {
                if (_view.SelectedNode != null && !_view.SelectedNode.IsEditing)
                {
                    ProcessMenuVisibility();
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
        }

        #endregion
        #region Delete

        /// <summary>
        /// Delete the selected item.
        /// </summary>
        /// <returns>When true returns, a user forced cancellation is required.</returns>
        protected override bool Delete()
        {
            // Check if node is the folder currently used as root
            bool folderDeleted = DocumentSelectionTreeModel.IsFolderNode(_view.SelectedNode)
                && ((_view.SelectedNode.Tag as FolderTreeTag).LibraryFolder == _view.DocumentSelectionTree.RootLibraryFolder);
            // The parent is read before base.Delete runs, so it is still known once the root
            // folder itself is deleted.
            LibraryFolder parentFolderDeletedFolder = folderDeleted ? (_view.SelectedNode.Tag as FolderTreeTag).LibraryFolder.Parent : null;

            // Delete node
            bool cancel = base.Delete();
            try
            {
                if (folderDeleted)
                {
                    // When the deleted folder was the current tree root, the tree browses to its
                    // parent instead of staying rooted at the removed folder.
                    BrowseInFolder(parentFolderDeletedFolder);
                }
                RefreshLibraryEntries();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
            // The base result is returned unchanged; a refresh error is reported but does not
            // alter it.
            return cancel;
        }

        #endregion
        #region Refresh

        /// <summary>
        /// Refresh the presenter and its associated view.
        /// </summary>
        protected override void Refresh()
        {
            try
            {
                // The parameterless override calls Refresh(true), while the editor Closed handlers
                // call Refresh(false).
                Refresh(true);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
        }

        #endregion
        #region ImportDocuments

        /// <summary>
        /// Import selected document inside the library.
        /// </summary>
        /// <returns>Returns the updated nodes.</returns>
        protected override List<TreeNode> ImportDocuments()
        {
            // The base import runs before the library entries and the about control are refreshed;
            // a refresh failure is reported and the updated nodes are still returned.
            var updatedNodes = base.ImportDocuments();
            try
            {
                RefreshLibraryEntries();
                RefreshAboutControl();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
            return updatedNodes;
        }

        #endregion
        #region CreateMenuEntries

        /// <summary>
        /// Create the menu entries.
        /// </summary>
        /// <param name="currentNode">The current node.</param>
        protected override List<MenuEntry> CreateMenuEntries(TreeNode currentNode)
        {
            // Starts from the base entries and adds entries by node kind, checking folder, then
            // specification, then document, so only the first matching kind adds any. Any other
            // node keeps only the base list. The search results context menu is built through this
            // same method.
            var menuEntries = base.CreateMenuEntries(currentNode);

            // Folder
            if (DocumentSelectionTreeModel.IsFolderNode(currentNode))
            {
                UpdateFolderContextMenu(currentNode, ref menuEntries);
            }

            // Specification
            else if (currentNode.IsSpecificationNode())
            {
                UpdateSpecificationContextMenu(currentNode, ref menuEntries);
            }

            // Document
            else if (DocumentSelectionTreeModel.IsDocumentNode(currentNode))
            {
                UpdateDocumentContextMenu(currentNode, ref menuEntries);
            }
            return menuEntries;
        }

        #endregion

        #region SpecificationFilterSelectorPresenter

        private void SpecificationFilterSelectorPresenter_ExportSpecificationWithConnector_Seleted(object sender, SimpleSpecificationFilterChangedEventArgs e)
        {
            try
            {
                // Export needs a filter with a definition and a connector already stored in
                // _specificationDefinitionExporterConnector. Missing input or a cancelled folder
                // dialog skips the export but still reaches the cleanup below.
                if (e != null && e.SpecificationFilter != null && e.SpecificationFilter.SpecificationDefinition != null && _specificationDefinitionExporterConnector != null)
                {
                    var ttlDialogTitle = ResourceUtil.GetResource(_resourceManager, "ttlExportSpecificationDialog");
                    var result = _view.ShowLocalSelectFolderDialog(ttlDialogTitle);
                    if (result != null && !string.IsNullOrEmpty(result.LocalFullName))
                    {
                        _view.ShowSavingIcon();

                        // Export specification
                        try
                        {
                            // The export receives the view's top form, the chosen folder, and the
                            // filter's library document, definition and simple filter.
                            SpecificationUtil.ExportSpecificationDefinition(_specificationDefinitionExporterConnector, _view.TopForm
                                , result.LocalFullName, e.SpecificationFilter.LibraryDocument, e.SpecificationFilter.SpecificationDefinition, e.SpecificationFilter.SimpleSpecificationFilter);
                        }
                        catch (ConnectorException exception)
                        {
                            // A connector failure is shown as a Technical error with the
                            // connector's message. Both catches return before the cleanup below
                            // runs.
                            _view.HideSavingIcon();
                            var ttlError = ResourceUtil.GetResource(_resourceManager, "ttlDocumentLibraryControlExportSpecificationWithConnectorError");
                            _view.ShowError(new ErrorMessage(ErrorType.Technical, ttlError, exception.Message, null));
                            return;
                        }
                        catch (System.IO.FileNotFoundException exception)
                        {
                            _view.HideSavingIcon();
                            var ttlError = ResourceUtil.GetResource(_resourceManager, "ttlDocumentLibraryControlExportSpecificationWithConnectorError");
                            // A missing file is reported as an Operation error whose message names
                            // the assembly extracted by FileUtil.GetAssemblyNameFromException.
                            var lblError = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControlExportSpecificationWithConnector_UnableToLoadConnector"), FileUtil.GetAssemblyNameFromException(exception));
                            _view.ShowError(new ErrorMessage(ErrorType.Operation, ttlError, lblError, exception));
                            return;
                        }
                        _view.HideSavingIcon();
                    }
                }

                // After an export, or when it is skipped, the stored connector is cleared and the
                // filter selector is closed, unsubscribed and released.
                _specificationDefinitionExporterConnector = null;
                if (_specificationFilterSelectorPresenter != null)
                {
                    _specificationFilterSelectorPresenter.Close();
                    _specificationFilterSelectorPresenter.Filter_Seleted -= SpecificationFilterSelectorPresenter_ExportSpecificationWithConnector_Seleted;
                    _specificationFilterSelectorPresenter = null;
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
        }

        #endregion

        #region SubPresenters

        /// <summary>
        /// Return HL7 Message event handler.
        /// </summary>
        /// <param name="sender">The event sender reference.</param>
        /// <param name="e">The event args.</param>
        private void HL7MessagePlayerPresenter_OpenSearchAndFilter_Required(object sender, HL7MessagePlayerEventArgs e)
        {
            try
            {
                if (e != null && e.HL7MessagePlayer != null)
                {
                    // Only the File of each player entry is passed on, collected into a list for
                    // OpenSearchAndFilter.
                    OpenSearchAndFilter(e.HL7MessagePlayer.Files.Select(p => p.File).ToList());
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
        }

        private void HL7MessageValidationPresenter_ShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
        {
            try
            {
                // Profile definition requests from the validation presenter go to
                // ShowProfileDefinition.
                ShowProfileDefinition(e.MessageSelection);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
        }

        private void HL7MessageValidationPresenter_Closed(object sender, EventArgs e)
        {
            try
            {
                // The validation presenter is not tracked in _openedDocuments and no Refresh
                // follows; only its two subscriptions are removed.
                if (sender is HL7MessageValidationPresenter hl7MessageValidationPresenter)
                {
                    hl7MessageValidationPresenter.ShowProfileDefinition_Clicked -= HL7MessageValidationPresenter_ShowProfileDefinition_Clicked;
                    hl7MessageValidationPresenter.Closed -= HL7MessageValidationPresenter_Closed;
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
        }

        private void HL7MessageMakerPresenter_ShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
        {
            try
            {
                ShowProfileDefinition(e.MessageSelection);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
        }

        private void HL7MessageMakerPresenter_Closed(object sender, EventArgs e)
        {
            try
            {
                // The message maker gets the same cleanup as the validation presenter: two
                // subscriptions removed, no dictionary entry and no refresh.
                if (sender is HL7MessageMakerPresenter hl7MessageMakerPresenter)
                {
                    hl7MessageMakerPresenter.ShowProfileDefinition_Clicked -= HL7MessageMakerPresenter_ShowProfileDefinition_Clicked;
                    hl7MessageMakerPresenter.Closed -= HL7MessageMakerPresenter_Closed;
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
        }

        private void MessageGeneratorPresenter_ShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
        {
            try
            {
                ShowProfileDefinition(e.MessageSelection);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
        }

        private void MessageGeneratorPresenter_Closed(object sender, EventArgs e)
        {
            try
            {
                // The message generator gets the same cleanup: two subscriptions removed, no
                // dictionary entry and no refresh.
                if (sender is Almevan.Shared.HL7.UI.Presentation.MessageGeneratorControlPresenter messageGeneratorPresenter)
                {
                    messageGeneratorPresenter.ShowProfileDefinition_Clicked -= MessageGeneratorPresenter_ShowProfileDefinition_Clicked;
                    messageGeneratorPresenter.Closed -= MessageGeneratorPresenter_Closed;
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
        }

        private void MessageEditorPresenter_ShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
        {
            try
            {
                ShowProfileDefinition(e.MessageSelection);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
        }

        private void MessageEditorPresenter_DeIdentificationEditor_Needed(object sender, DeIdentificationEditorNeededEventArgs e)
        {
            try
            {
                // The rules file named in the event becomes an open/save entry, a
                // de-identification presenter is opened for it, and the event is passed to that
                // presenter's SetDeIdentificationEditorMode.
                var openSaveEntry = GetOpenSaveEntryFromRootNameAndName(e.DeIdentificationRulesFile);
                OpenDeIdentification(openSaveEntry).SetDeIdentificationEditorMode(e);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
        }

        private void MessageEditorPresenter_Closed(object sender, EventArgs e)
        {
            try
            {
                // The HL7 message editor is tracked in _openedDocuments, so its entry is removed
                // along with its three subscriptions; unlike the XML message editor handler, no
                // Refresh follows.
                if (sender is Almevan.Shared.HL7.UI.Presentation.MessageEditorControlPresenter messageEditorPresenter)
                {
                    messageEditorPresenter.ShowProfileDefinition_Clicked -= MessageEditorPresenter_ShowProfileDefinition_Clicked;
                    messageEditorPresenter.DeIdentificationEditor_Needed -= MessageEditorPresenter_DeIdentificationEditor_Needed;
                    messageEditorPresenter.Closed -= MessageEditorPresenter_Closed;

                    var key = _openedDocuments.FirstOrDefault(entry => entry.Value == messageEditorPresenter).Key;
                    if (!string.IsNullOrEmpty(key))
                    {
                        _openedDocuments.Remove(key);
                    }
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
        }

        #endregion
        #region Menu

        private void ExportSpecificationWithConnector(MenuEntryEventArgs e)
        {
            try
            {
                // The menu entry's Value is cast to ISpecificationDefinitionExporterConnector. A
                // null event, a null MenuEntry or a Value of another type yields null, and that
                // null is what the overload receives.
                var specificationDefinitionExporterConnector = e is null || e.MenuEntry is null
                    ? default
                    : e.MenuEntry.Value as ISpecificationDefinitionExporterConnector;
                ExportSpecificationWithConnector(specificationDefinitionExporterConnector);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Operation, exception);
            }
        }

        #endregion

        #endregion
    }
}

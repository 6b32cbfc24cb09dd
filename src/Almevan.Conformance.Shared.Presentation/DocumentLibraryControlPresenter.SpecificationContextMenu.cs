/*
 * Builds the right-click menu for a specification node in the document library tree. It first
 * reads the node's lock and editing state from GetSpecificationDefinition and sets whether rename
 * is allowed. It then appends Open in every case. When the presenter is writable, it also appends
 * an Export submenu, an optional extra-content entry and a Send To submenu. Version-control
 * entries are added only in server mode. Each top-level entry carries a ContextMenuGroup ID, and
 * version-control entries also carry a Sequence, so the menu can group and order them.
 */
namespace Almevan.Conformance.Shared.Presentation
{
    using System;
    using System.Resources;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using Almevan.ServerAdapter;
    using Almevan.Shared;
    using Almevan.Shared.UI;
    using Almevan.Shared.UI.Presentation;
    using Almevan.Shared.HL7;
    using Almevan.Shared.Util;

    using Almevan.Connectors;
    using ApplicationContext = Almevan.Shared.ApplicationContext;
    using Almevan.Connectors.HL7;
    using Almevan.Connectors.HL7.Util;

    using Almevan.Shared.HL7.UI.Presentation;
    using Almevan.Shared.HL7.UI.Presentation.Util;



    /// <summary>
    ///  The document library control P.
    /// </summary>
    public partial class DocumentLibraryControlPresenter : BaseEditorControlPresenter
    {
        #region Events
        /// <summary>
        /// Update specification context menu.
        /// </summary>
        /// <param name="currentNode">Current node.</param>
        /// <param name="contextMenuEntries">Context menu entries.</param>
        private void UpdateSpecificationContextMenu(TreeNode currentNode, ref List<MenuEntry> contextMenuEntries)
        {
            bool isFolderReadOnly = this.IsFolderReadOnly(currentNode);
            bool isFolderSaved = this.IsFolderSaved(currentNode);

            bool isFolderManager = (this._view.DocumentSelectionTree.Library.IsLibraryManager || DocumentSelectionTreeModel.IsCurrentUserFolderManager(currentNode));

            bool isLocked;
            bool isInWorkspaceEdition;
            bool isCurrentUserEditing;
            string editors;
            // The definition may be null. The out values describe the node's lock state, whether
            // it is in workspace edition, whether the current user is editing it, and who the
            // editors are. Later steps read them to enable or hide entries.
            var specificationDefinition = currentNode.GetSpecificationDefinition(out isLocked, out isInWorkspaceEdition, out isCurrentUserEditing, out editors);

            // This is set on the view as a side effect each time the menu is built, so rename
            // availability follows the last node whose menu was shown. Rename is allowed only when
            // the presenter is not read-only and the node is not locked.
            this._view.RenameEnabled = (this.IsReadOnly == false) && (isLocked == false);

            string resource = ResourceUtil.GetResource(this._resourceManager, "lblDocumentLibraryControl_MenuEntry_Open");

            // Open is the only entry added for a read-only presenter, so even read-only users can
            // still open a specification.
            contextMenuEntries.Add(new MenuEntry() { DisplayName = resource, GroupID = (int)ContextMenuGroup.Open, EventHandler = this.OpenDocument });

            // Every other entry, including export, send and versioning, is built only when the
            // presenter is not read-only.
            if (!this.IsReadOnly)
            {
                // Export

                resource = ResourceUtil.GetResource(this._resourceManager, "lblDocumentLibraryControl_MenuEntry_ExportProfile");
                // The Export parent entry has no handler of its own; only its child entries carry
                // actions.
                MenuEntry export = new MenuEntry() { DisplayName = resource, GroupID = (int)ContextMenuGroup.Export };

                resource = ResourceUtil.GetResource(this._resourceManager, "lblDocumentLibraryControl_MenuEntry_ExportProfileXml");
                // The XML schema entry's enabled state comes from the
                // ExportSpecificationXmlSchemaEnabled property, not from the node state read
                // above.
                export.MenuEntries.Add(new MenuEntry() { DisplayName = resource, Enabled = this.ExportSpecificationXmlSchemaEnabled, EventHandler = this.ExportSpecificationXmlSchema });


                resource = ResourceUtil.GetResource(this._resourceManager, "lblDocumentLibraryControl_MenuEntry_ExportProfileDocx");
                // The Word report is enabled when the definition is null or contains data. A
                // loaded definition with ContainsData false therefore shows the entry disabled.
                export.MenuEntries.Add(new MenuEntry() { DisplayName = resource, Enabled = (specificationDefinition == null) || (specificationDefinition.ContainsData), EventHandler = this.OpenWordReport });

                // The Excel report entry appears only when the EnableExcelExportGeneration app
                // setting is true. The call passes false as the default.
                if (ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.EnableExcelExportGeneration, false, false))
                {
                    resource = ResourceUtil.GetResource(this._resourceManager, "lblDocumentLibraryControl_MenuEntry_ExportProfileXlsx");
                    export.MenuEntries.Add(new MenuEntry() { DisplayName = resource, Enabled = (specificationDefinition == null) || (specificationDefinition.ContainsData), EventHandler = this.OpenExcelReport });
                }

                // One submenu entry is added per exporter connector. Its label is built by
                // inserting the connector's DisplayName into a resource pattern. The connector is
                // stored in Value so that the single shared handler,
                // ExportSpecificationWithConnector, can tell which connector was chosen.
                List<ISpecificationDefinitionExporterConnector> specificationDefinitionExporterConnectors = SpecificationUtil.GetSpecificationDefinitionExporterConnectors();
                foreach (ISpecificationDefinitionExporterConnector connector in specificationDefinitionExporterConnectors)
                {
                    resource = string.Format(ResourceUtil.GetResource(this._resourceManager, "lblDocumentLibraryControl_ISpecificationDefinitionExporterConnectorMenuDisplayName"), connector.DisplayName);

                    export.MenuEntries.Add(new MenuEntry() { DisplayName = resource, Value = connector, EventHandler = this.ExportSpecificationWithConnector });
                }

                contextMenuEntries.Add(export);
                // Extra content
                if (this.CustomTemplateEnabled)
                {
                    resource = ResourceUtil.GetResource(this._resourceManager, "lblDocumentLibraryControl_MenuEntry_AssignExtraContent");

                    // The extra-content entry sits in the Export group and is disabled while the
                    // specification is locked.
                    contextMenuEntries.Add(new MenuEntry() { DisplayName = resource, Enabled = !isLocked, GroupID = (int)ContextMenuGroup.Export, EventHandler = this.OpenCustomTemplateSelector });
                }

                // Send To
                resource = ResourceUtil.GetResource(this._resourceManager, "lblDocumentLibraryControl_MenuEntry_SendTo");
                MenuEntry sendTo = new MenuEntry() { DisplayName = resource, GroupID = (int)ContextMenuGroup.SendTo };

                resource = ResourceUtil.GetResource(this._resourceManager, "lblDocumentLibraryControl_MenuEntry_SendToDesktop");
                sendTo.MenuEntries.Add(new MenuEntry() { DisplayName = resource, EventHandler = this.SendToDesktop });

                resource = ResourceUtil.GetResource(this._resourceManager, "lblDocumentLibraryControl_MenuEntry_SendToMail_File");
                sendTo.MenuEntries.Add(new MenuEntry() { DisplayName = resource, EventHandler = this.MailToFile });

                // Mailing a link needs a server-side location, so this entry exists only in server
                // mode. Desktop and mail-as-file are always offered.
                if (Almevan.ServerAdapter.Adapter.Instance.UseServer)
                {
                    resource = ResourceUtil.GetResource(this._resourceManager, "lblDocumentLibraryControl_MenuEntry_SendToMail_Link");
                    sendTo.MenuEntries.Add(new MenuEntry() { DisplayName = resource, EventHandler = this.MailToLink });
                }

                contextMenuEntries.Add(sendTo);

                // Version control
                if (Almevan.ServerAdapter.Adapter.Instance.UseServer)
                {
                    // Create Version and Version History are hidden entirely while the current
                    // user is editing the node, and are disabled while it is locked.
                    if (isCurrentUserEditing == false)
                    {
                        resource = ResourceUtil.GetResource(this._resourceManager, "lblDocumentLibraryControl_MenuEntry_CreateVersion");
                        // Sequence values from ContextMenuVersionControl fix the order of Create
                        // Version, Version History and Unlock within the VersionControl group.
                        contextMenuEntries.Add(new MenuEntry() { DisplayName = resource, Enabled = !isLocked, GroupID = (int)ContextMenuGroup.VersionControl, Sequence = (int)ContextMenuVersionControl.CreateVersion, EventHandler = this.CreateDocumentVersion });

                        resource = ResourceUtil.GetResource(this._resourceManager, "lblDocumentLibraryControl_MenuEntry_VersionHistory");
                        contextMenuEntries.Add(new MenuEntry() { DisplayName = resource, Enabled = !isLocked, GroupID = (int)ContextMenuGroup.VersionControl, Sequence = (int)ContextMenuVersionControl.VersionHistory, EventHandler = this.ManageDocumentVersion });
                    }

                    // Unlock is offered only when three conditions all hold: the current user is
                    // among the editors, the node is in workspace edition, and no profile editor
                    // is open on this node.
                    if ((Almevan.ServerAdapter.Adapter.Instance.IsCurrentUser(editors)) && (isInWorkspaceEdition) && (this.IsProfileEditorOpenedForNode(currentNode) == false))
                    {
                        resource = ResourceUtil.GetResource(this._resourceManager, "lblDocumentLibraryControl_MenuEntry_Unlock");
                        contextMenuEntries.Add(new MenuEntry() { DisplayName = resource, GroupID = (int)ContextMenuGroup.VersionControl, Sequence = (int)ContextMenuVersionControl.Unlock, EventHandler = this.Unlock });
                    }
                }
            }
        }
        #endregion Events

        #region Delegates
        /// <summary>
        /// Delegate used to update the specification library entries 
        /// </summary>
        /// <param name="library"> The library</param>
        private delegate void UpdateLibraryEntriesDelegate(Library library, long lastRefreshLoop);

        /// <summary>
        /// Delegate used to close the specification library
        /// </summary>
        protected delegate void CloseLibraryDelegate();

        /// <summary>
        /// Server connection changed event handler
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        protected delegate void ServerAdapter_ConnectionStatusChangedDelegate(object sender, EventArgs e);

        #endregion
    }
}

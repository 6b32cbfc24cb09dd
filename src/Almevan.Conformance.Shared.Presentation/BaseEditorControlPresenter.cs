/*
 * Base presenter for editor controls that act on the specification behind the node selected in the
 * view's tree. It exports an XML schema for that specification, opens dialogs to choose or edit
 * its custom template, and produces Word or Excel reports. Reports are made in two steps:
 * OpenWordReport or OpenExcelReport shows a filter selector and subscribes to its Filter_Seleted
 * event, and the matching handler later asks for a save path, writes the report and opens the
 * file. RegisterView has to be called first, because these actions rely on the view and resource
 * manager it stores.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Almevan.Report;
using Almevan.Report.ConformanceProfile;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.HL7.UI.Presentation.Util;
using Almevan.Shared.Table;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;
using Almevan.Shared.Util;

namespace Almevan.Conformance.Shared.Presentation
{
	public abstract class BaseEditorControlPresenter : BaseDocumentSelectionControlPresenter
	{
		private IBaseEditorControlView _view;
		/// <summary>
		/// Resource manager supplied by the caller; the dialog titles, filters and messages below
		/// are looked up in it. The shared Resource.ResourceManager is handed only to the base
		/// registration.
		/// </summary>
		protected ResourceManager _resourceManager;


		/// <summary>
		/// Registers with the base class using both the caller's resources and the shared
		/// Resource.ResourceManager, then keeps the view and the caller's resources for the actions
		/// in this class.
		/// </summary>
		public void RegisterView(IBaseEditorControlView view, ResourceManager resourceManager)
		{
			RegisterView(view, resourceManager, Resource.ResourceManager);

			_view = view;
			_resourceManager = resourceManager;
		}

        public bool ExportSpecificationXmlSchemaEnabled { get; set; }

        public bool ImportElementEnabled { get; set; }

        public bool CustomTemplateEnabled { get; set; }

        /// <summary>
        /// Menu-entry adapter. The event arguments are not used, and any exception from the export
        /// is passed to ManageException.
        /// </summary>
        protected void ExportSpecificationXmlSchema(MenuEntryEventArgs e)
        {
            try
            {
                ExportSpecificationXmlSchema();
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        /// <summary>
        /// Returns without doing anything unless a node is selected, its specification node is
        /// found, and that node carries a LibraryEntryTreeTag with a library document and a
        /// specification definition.
        /// </summary>
        protected void ExportSpecificationXmlSchema()
        {
            try
            {
                if (_view.SelectedNode != null)
                {
                    LoadSelectedNode();
                    var specificationNode = _view.SelectedNode.FindSpecificationNode();
                    if (specificationNode != null)
                    {
                        LibraryEntryTreeTag libraryTag = specificationNode.Tag as LibraryEntryTreeTag;
                        SpecificationDefinition specificationDefinition = specificationNode.GetSpecificationDefinition();

                        if (libraryTag != null && libraryTag.LibraryDocument != null && specificationDefinition != null)
                        {
                            // Filter, title and a third string come from the caller's resources.
                            // The third string is also appended after a dot to the library
                            // document name to suggest a file name: if it resolved to xsd, a
                            // document named Lab would be offered as Lab.xsd.
                            string fltDlg = ResourceUtil.GetResource(_resourceManager, "fltExportSpecificationXmlSchemaDialog");
                            string ttlDlg = ResourceUtil.GetResource(_resourceManager, "ttlExportSpecificationXmlSchemaDialog");
                            string ffrDlg = ResourceUtil.GetResource(_resourceManager, "ffrExportSpecificationXmlSchemaDialog");

                            var result = _view.ShowLocalSaveDialog(ttlDlg, fltDlg, ffrDlg, string.Format("{0}.{1}", libraryTag.LibraryDocument.Name, ffrDlg));
                            // A cancelled dialog gives null or an empty path, and then no schema
                            // is generated or written.
                            if (result != null && !string.IsNullOrEmpty(result.LocalFullName))
                            {
                                // The schema text is built only after a path has been chosen, and
                                // the whole string is then written to that file.
                                string generatedSchema = XsdSpecificationWriter.WriteXmlSchemaForSpecification(specificationDefinition);
                                FileUtil.WriteStringToFile(result.LocalFullName, generatedSchema);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Presentation, ex);
            }
        }

        /// <summary>
        /// Returns null when the selected node yields no specification definition. Otherwise it
        /// shows the selector and subscribes to its selection change, so that a chosen template id
        /// is written back to the specification.
        /// </summary>
        protected CustomTemplateSelectorPresenter OpenCustomTemplateSelector(string currentCustomType)
        {
            CustomTemplateSelectorPresenter dlg = null;

            // Only a node that is itself a specification node is loaded here. Any other selected
            // node is read as it stands.
            if (_view.SelectedNode != null && _view.SelectedNode.IsSpecificationNode())
            {
                LoadSelectedNode();
            }

            var specification = this._view.SelectedNode.GetSpecificationDefinition();
            if (specification != null)
            {                
                // Title and message keys are built from the custom type. For a type named Grid,
                // the title key is
                // ttlSpecificationDefinitionCustomControlType_CustomTemplateEditor_Grid, and the
                // message key is the same with the lbl prefix.
                var customTemplateModel = new CustomTemplateModel()
                {
                    CustomTemplateType = CustomTemplateType.SpecificationDefinition,
                    CurrentTemplateId = specification.CustomTemplateId,                    
                    AllCustomControlTypes = specification.AllCustomControlTypes,
                    CurrentCustomType = currentCustomType,
                    TableIds = specification.GetAllTableMetadata().Select((p) =>
                    {
                        // Each table becomes a display/value pair. A table with key T01 and name
                        // Gender is shown as "T01 - Gender" and returns T01 as its value.
                        return new KeyValuePair<string, string>(string.Format("{0} - {1}", p.Key, p.Value.Name), p.Key);
                    }).ToList(),
                    Title = ResourceUtil.GetResource(_resourceManager, "ttlSpecificationDefinitionCustomControlType" + "_" + "CustomTemplateEditor" + "_" + currentCustomType),
                    Message = ResourceUtil.GetResource(_resourceManager, "lblSpecificationDefinitionCustomControlType" + "_" + "CustomTemplateEditor" + "_" + currentCustomType),
                };
                dlg = _view.ShowCustomTemplateSelector(customTemplateModel);
                // When the event fires, the handler looks up the specification again from whatever
                // node is selected at that moment, not the one read here.
                dlg.CustomTemplate_SelectionChanged += CustomTemplateSelectorPresenter_CustomTemplate_SelectionChanged;
            }

            return dlg;
        }
        /// <summary>
        /// Unlike the selector, this works without a specification: table ids and the current
        /// template id are then null. The list of custom control types comes from the static
        /// SpecificationDefinition member, not from the instance.
        /// </summary>
        protected CustomTemplateEditorPresenter OpenCustomTemplateEditor(bool showTemplateList, SpecificationDefinitionCustomControlType currentCustomType)
        {
           
            if (_view.SelectedNode != null && _view.SelectedNode.IsSpecificationNode())
            {
                LoadSelectedNode();
            }

            var specification = this._view.SelectedNode.GetSpecificationDefinition();
            var tableIds = specification?.GetAllTableMetadata().Select((p) =>
                {
                    return new KeyValuePair<string, string>(string.Format("{0} - {1}", p.Key, p.Value.Name), p.Key);
                }).ToList();
           
            var currentTemplateId = specification?.CustomTemplateId;
            var customTemplateModel = new CustomTemplateModel()
            {
                AllCustomControlTypes = SpecificationDefinition.GetAllCustomControlTypes(),
                CurrentCustomType = currentCustomType.ToString(),
                CurrentTemplateId = currentTemplateId,
                CustomTemplateType = CustomTemplateType.SpecificationDefinition,
                ManageAllTemplates = showTemplateList,
                TableIds = tableIds
            };

            // ManageAllTemplates passes showTemplateList through unchanged. The editor presenter
            // returned by the view goes back to the caller, and nothing is subscribed to it here.
            return _view.ShowCustomTemplateEditor(customTemplateModel);
        }
        /// <summary>
        /// Menu-entry adapter; the event arguments are not used.
        /// </summary>
        protected void OpenWordReport(MenuEntryEventArgs e)
        {
            OpenWordReport();
        }

        /// <summary>
        /// Shows the filter selector for the specification that owns the selected node. The report
        /// itself is produced in SpecificationFilterSelectorPresenter_WordReportFilter_Seleted once
        /// the user confirms a filter.
        /// </summary>
        protected virtual void OpenWordReport()
        {
            try
            {
                var specificationNode = _view.SelectedNode.FindSpecificationNode();
                var libraryTag = specificationNode?.Tag as LibraryEntryTreeTag;
                // Unlike the schema export, this loads the specification node found above rather
                // than the selected node.
                LoadNode(specificationNode);

                var specification = specificationNode.GetSpecificationDefinition();
                if (specification != null)
                {
                    var dialogTitle = ResourceUtil.GetResource(_resourceManager, "ttlOpenReportTitle");

                    var dlg = _view.ShowSpecificationFilterSelector();
                    // Every SpecificationFilterType value is offered, and the two trailing flags
                    // are passed to the selector as given.
                    dlg.DisplayData(dialogTitle, libraryTag.LibraryDocument, specification,
                        EnumUtil.GetAll<SpecificationFilterType>(), true, false);

                    // The handler removes this subscription only after it accepts a filter. A
                    // filter rejected with a warning leaves the dialog open and still subscribed.
                    dlg.Filter_Seleted += SpecificationFilterSelectorPresenter_WordReportFilter_Seleted;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Presentation, ex);
            }

        }

        /// <summary>
        /// Menu-entry adapter for the Excel report; the event arguments are not used.
        /// </summary>
        protected void OpenExcelReport(MenuEntryEventArgs e)
        {
            OpenExcelReport();
        }

        /// <summary>
        /// Follows the same flow as OpenWordReport, but the confirmed filter is handled by the
        /// Excel handler.
        /// </summary>
        protected virtual void OpenExcelReport()
        {
            try
            {
                var specificationNode = _view.SelectedNode.FindSpecificationNode();
                var libraryTag = specificationNode?.Tag as LibraryEntryTreeTag;
                LoadNode(specificationNode);

                var specification = specificationNode.GetSpecificationDefinition();
                if (specification != null)
                {
                    var dialogTitle = ResourceUtil.GetResource(_resourceManager, "ttlOpenReportTitle");

                    var dlg = _view.ShowSpecificationFilterSelector();
                    dlg.DisplayData(dialogTitle, libraryTag.LibraryDocument, specification,
                        EnumUtil.GetAll<SpecificationFilterType>(), true, false);

                    dlg.Filter_Seleted += SpecificationFilterSelectorPresenter_ExcelReportFilter_Seleted;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Presentation, ex);
            }
        }

        private void SaveReport(string tempFile, string fileName)
        {
            try
            {
                if (!string.IsNullOrEmpty(tempFile))
                {
                    System.IO.File.Copy(tempFile, fileName);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Presentation, ex);
            }
        }

        /// <summary>
        /// Does nothing in this class; because it is virtual, a derived presenter can supply its
        /// own unregistration.
        /// </summary>
        public virtual void UnregisterView()
        {
        }

        /// <summary>
        /// Writes the id of the chosen template into the specification of the currently selected
        /// node. A null event argument or a missing specification leaves it unchanged, and any
        /// exception goes to ManageException.
        /// </summary>
        protected virtual void CustomTemplateSelectorPresenter_CustomTemplate_SelectionChanged(object sender, CustomTemplateSelectorEventArgs e)
        {
            try
            {
                var specificationNode = _view.SelectedNode.FindSpecificationNode();
                var specification = specificationNode.GetSpecificationDefinition();
                if (e != null && specification != null)
                {
                    specification.CustomTemplateId = e.SelectedCustomTemplate.Id;
               }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Presentation, ex);
            }
        }
        /// <summary>
        /// Runs when the user confirms a filter in the selector opened by OpenWordReport. It acts
        /// only if the sender is that selector and the filter carries a specification definition.
        /// </summary>
        private void SpecificationFilterSelectorPresenter_WordReportFilter_Seleted(object sender, SimpleSpecificationFilterChangedEventArgs e)
        {
            try
            {
                var dlg = sender as SpecificationFilterSelectorPresenter;
                if (dlg != null && e != null && e.SpecificationFilter != null && e.SpecificationFilter.SpecificationDefinition != null)
                {
                    // The report is refused only when both are missing: no element is selected in
                    // the filter and the specification has no custom control values data. The
                    // early return leaves the selector open and subscribed so the user can choose
                    // again.
                    if (!e.SpecificationFilter.ContainsSelectedElement && !e.SpecificationFilter.SpecificationDefinition.ContainsCustomControlValuesData)
                    {
                        string ttl = ResourceUtil.GetResource(_resourceManager, "ttlBaseEditorControl_OpenWordReport_NoFilterOrData");
                        string msg = ResourceUtil.GetResource(_resourceManager, "lblBaseEditorControl_OpenWordReport_NoFilterOrData");

                        _view.ShowWarning(new WarningMessage(ttl, msg));
                        return;
                    }

                    // Detaching before closing means this selector cannot start the handler a
                    // second time.
                    dlg.Filter_Seleted -= SpecificationFilterSelectorPresenter_WordReportFilter_Seleted;
                    dlg.Close();

                    string extension = DocumentPackageTypeUtil.GetDefaultExtension(DocumentPackageType.Word);
                    string ttlDlg = ResourceUtil.GetResource(_resourceManager, "ttlSaveReportDialog");
                    // RemoveFileExtension is given the CrefXml default extension and "crx". Its
                    // result is both the stem of the suggested file name and the report's first
                    // constructor argument.
                    string fileNameWithoutExtension = Almevan.Shared.Util.FileUtil.RemoveFileExtension(e.SpecificationFilter.LibraryDocumentName, DocumentPackageTypeUtil.GetDefaultExtension(DocumentPackageType.CrefXml), "crx");
                    var result = _view.ShowLocalSaveDialog(ttlDlg, DocumentPackageType.Word, string.Format("{0}.{1}", fileNameWithoutExtension, extension));
                    if (result != null && !string.IsNullOrEmpty(result.LocalFullName))
                    {
                        try
                        {
                            // Every exit from this try hides the saving icon before any message is
                            // shown or the file is opened, including both catch paths.
                            _view.ShowSavingIcon();
                            // The document is built in a fixed order: created from the simple
                            // filter, finalized, and then packaged with its images at the chosen
                            // path, stamped with the library document's last modified date.
                            ConformanceProfileWordReport cpReport = new ConformanceProfileWordReport(fileNameWithoutExtension, 
								e.SpecificationFilter.SpecificationDefinition.Description, e.SpecificationFilter.LibraryDocumentId);
                            cpReport.CreateDocument(e.SpecificationFilter.SimpleSpecificationFilter);
                            cpReport.FinalizeDocument();

                            Package.CreatePackage(result.LocalFullName, cpReport.GetDocument(), cpReport.GetReportImages(), e.SpecificationFilter.LibraryDocument.LastModifiedDate);

                            _view.HideSavingIcon();

                            // The file is opened with its associated application only if it exists
                            // at the chosen path.
                            if (File.Exists(result.LocalFullName))
                            {
                                Process.Start(result.LocalFullName);
                            }
                        }
                        catch (PackageException pex)
                        {
                            _view.HideSavingIcon();
                            // Public package errors are logged and shown with the exception's own
                            // message. Any other package error goes to ManageException with the
                            // dedicated title and label keys.
                            if (pex.Type == PackageExceptionType.Public)
                            {
                                ErrorUtil.LogError(pex);
                                string ttlError = ResourceUtil.GetResource(_resourceManager, "ttlBaseEditorControlSpecificationFilterSelectorPresenter_WordReportFilter_SeletedError");
                                _view.ShowError(new ErrorMessage(default(ErrorType), ttlError, pex.Message, null));
                            }
                            else
                            {
                                ManageException(ErrorType.Presentation, "ttlBaseEditorControlSpecificationFilterSelectorPresenter_WordReportFilter_SeletedError", "lblBaseEditorControlSpecificationFilterSelectorPresenter_WordReportFilter_SeletedError", pex);
                            }
                        }
                        catch (Exception ex)
                        {
                            _view.HideSavingIcon();
                            ManageException(ErrorType.Presentation, ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Presentation, ex);
            }
        }

        /// <summary>
        /// Runs when the user confirms a filter in the selector opened by OpenExcelReport. It makes
        /// the same checks and shows the same warning as the Word handler, then detaches, closes
        /// the selector and asks for an Excel path.
        /// </summary>
        private void SpecificationFilterSelectorPresenter_ExcelReportFilter_Seleted(object sender, SimpleSpecificationFilterChangedEventArgs e)
        {
            try
            {
                var dlg = sender as SpecificationFilterSelectorPresenter;
                if (dlg != null && e != null && e.SpecificationFilter != null && e.SpecificationFilter.SpecificationDefinition != null)
                {
                    if (!e.SpecificationFilter.ContainsSelectedElement && !e.SpecificationFilter.SpecificationDefinition.ContainsCustomControlValuesData)
                    {
                        string ttl = ResourceUtil.GetResource(_resourceManager, "ttlBaseEditorControl_OpenWordReport_NoFilterOrData");
                        string msg = ResourceUtil.GetResource(_resourceManager, "lblBaseEditorControl_OpenWordReport_NoFilterOrData");

                        _view.ShowWarning(new WarningMessage(ttl, msg));
                        return;
                    }

                    dlg.Filter_Seleted -= SpecificationFilterSelectorPresenter_ExcelReportFilter_Seleted;
                    dlg.Close();

                    string extension = DocumentPackageTypeUtil.GetDefaultExtension(DocumentPackageType.Excel);

                    string ttlDlg = ResourceUtil.GetResource(_resourceManager, "ttlSaveReportDialog");
                    string fileNameWithoutExtension = FileUtil.RemoveFileExtension(e.SpecificationFilter.LibraryDocumentName, DocumentPackageTypeUtil.GetDefaultExtension(DocumentPackageType.CrefXml), "crx");
                    var result = _view.ShowLocalSaveDialog(ttlDlg, DocumentPackageType.Excel, string.Format("{0}.{1}", fileNameWithoutExtension, extension));
                    if (result != null && !string.IsNullOrEmpty(result.LocalFullName))
                    {
                        try
                        {
                            _view.ShowSavingIcon();
                            // CreateReport is given the destination path directly, so no separate
                            // packaging step follows as it does for Word. Any failure is handled
                            // by the general catch below.
                            ConformanceProfileExcelReport.CreateReport(new CreateExcelReportArgs(e.SpecificationFilter.SimpleSpecificationFilter, result.LocalFullName));

                            _view.HideSavingIcon();
                            if (File.Exists(result.LocalFullName))
                            {
                                Process.Start(result.LocalFullName);
                            }
                        }
                        catch (Exception ex)
                        {
                            _view.HideSavingIcon();
                            ManageException(ErrorType.Presentation, ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Presentation, ex);
            }
        }
    }
}

using System;
using System.Windows.Forms;
using Almevan.Report.ConformanceProfile;
using Almevan.Shared;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation.Util;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// The editors the library opens (profile, XML profile, scenario suite, gap analysis) and the closing of
    /// the library: each opened document is kept in <c>_openedDocuments</c> by its library document id, so a
    /// second opening brings the same editor forward; the editors' Closed handlers forget it again.
    /// </summary>
    public partial class DocumentLibraryControlPresenter
    {
        #region Library

        /// <summary>
        /// Empties the library tree before another library is loaded (on the UI thread).
        /// </summary>
        private void CloseLibrary()
        {
            if (_view.InvokeMethodRequired)
            {
                _view.InvokeMethod(new CloseLibraryDelegate(CloseLibrary), new object[0]);
                return;
            }

            _view.DocumentSelectionTree.Clear();
            _view.DocumentSelectionTree.IsLibraryLoaded = false;
            OnCurrentLibrary_Changed();
        }

        #endregion

        #region Report synchronization

        /// <summary>
        /// Brings back into its profile what the user edited in a Word report of it: the report names the profile
        /// by its id; the profile is found in the library, synchronized with the report and saved.
        /// </summary>
        private void SynchronizeReport(string reportFileName)
        {
            ReportSynchronizer synchronizer;
            try
            {
                synchronizer = new ReportSynchronizer(reportFileName);
            }
            catch (ReportSynchronizerException)
            {
                string ttl = ResourceUtil.GetResource(_resourceManager, "ttlOpenReportDialogCannotInvalidDocx");
                string lbl = ResourceUtil.GetResource(_resourceManager, "lblOpenReportDialogCannotInvalidDocx");
                _view.ShowWarning(new WarningMessage(ttl, lbl));
                return;
            }

            string specificationId = synchronizer.SpecificationId;
            TreeNode specificationNode = string.IsNullOrEmpty(specificationId) ? null : _view.DocumentSelectionTree.GetSpecificationNodeById(specificationId);
            if (specificationNode == null)
            {
                string ttl = ResourceUtil.GetResource(_resourceManager, "ttlOpenReportDialogCannotFindSpecificationDefinition");
                string lbl = string.Format(ResourceUtil.GetResource(_resourceManager, "lblOpenReportDialogCannotFindSpecificationDefinition"), specificationId);
                _view.ShowWarning(new WarningMessage(ttl, lbl));
                return;
            }

            LoadNode(specificationNode);
            bool isReadOnly;
            SpecificationDefinition specificationDefinition = specificationNode.GetSpecificationDefinition(out isReadOnly);
            if (isReadOnly || IsReadOnly)
            {
                string ttl = ResourceUtil.GetResource(_resourceManager, "ttlOpenReportReadOnlySpecification");
                string lbl = ResourceUtil.GetResource(_resourceManager, "lblOpenReportReadOnlySpecification");
                _view.ShowWarning(new WarningMessage(ttl, lbl));
                return;
            }

            _view.ShowWaitIcon(ResourceUtil.GetResource(_resourceManager, "msgLoadingReportSynchronizer"));
            try
            {
                SpecificationDefinition synchronized = synchronizer.SynchronizeSpecificationWithReport(specificationDefinition);
                DocumentSelectionTreeModelHL7Util.SaveSpecificationDefinition(_view.DocumentSelectionTree, specificationNode, synchronized);
                _view.SelectedNode = specificationNode;
            }
            finally
            {
                _view.HideWaitIcon();
            }
        }

        #endregion

        #region Profile

        private ProfileEditorControlPresenter OpenProfileEditor()
        {
            ProfileEditorControlPresenter presenter = _view.ShowProfileEditor(string.Empty);
            presenter.IsReadOnly = IsReadOnly;
            presenter.CustomTemplateEnabled = CustomTemplateEnabled;
            presenter.ImportElementEnabled = ImportElementEnabled;
            presenter.ExportSpecificationXmlSchemaEnabled = ExportSpecificationXmlSchemaEnabled;
            presenter.UpdateLibraryDocumentStatus_Required += ProfileEditorPresenter_UpdateLibraryDocumentStatus_Required;
            presenter.UpdateSpecification_Required += ProfileEditorPresenter_UpdateSpecification_Required;
            presenter.Closed += ProfileEditorPresenter_Closed;
            return presenter;
        }

        /// <summary>
        /// Opens a profile, or brings forward the editor that has it open.
        /// </summary>
        private ProfileEditorControlPresenter OpenProfile(OpenSaveEntry openEntry)
        {
            ProfileEditorControlPresenter presenter = null;
            if (openEntry != null && openEntry.UseLibrary && openEntry.LibraryFile.LibraryDocument != null && _openedDocuments.ContainsKey(openEntry.LibraryFile.LibraryDocument.Id))
            {
                presenter = _openedDocuments[openEntry.LibraryFile.LibraryDocument.Id] as ProfileEditorControlPresenter;
            }
            if (presenter == null)
            {
                presenter = OpenProfileEditor();
                presenter.OpenExistingProfile(openEntry);
                if (openEntry != null && openEntry.UseLibrary && openEntry.LibraryFile.LibraryDocument != null)
                {
                    _openedDocuments.Add(openEntry.LibraryFile.LibraryDocument.Id, presenter);
                }
            }
            presenter.SetFocus();
            return presenter;
        }

        private Almevan.Shared.Xml.UI.Presentation.ProfileEditorControlPresenter OpenProfileEditorXml()
        {
            var presenter = _view.ShowProfileEditorXml();
            presenter.Closed += ProfileEditorPresenterXml_Closed;
            return presenter;
        }

        /// <summary>
        /// Opens an XML profile, or brings forward the editor that has it open.
        /// </summary>
        private void OpenProfileEditorXml(OpenSaveEntry openEntry)
        {
            Almevan.Shared.Xml.UI.Presentation.ProfileEditorControlPresenter presenter = null;
            if (openEntry != null && openEntry.UseLibrary && openEntry.LibraryFile.LibraryDocument != null && _openedDocuments.ContainsKey(openEntry.LibraryFile.LibraryDocument.Id))
            {
                presenter = _openedDocuments[openEntry.LibraryFile.LibraryDocument.Id] as Almevan.Shared.Xml.UI.Presentation.ProfileEditorControlPresenter;
            }
            if (presenter == null)
            {
                presenter = OpenProfileEditorXml();
                presenter.OpenExistingProfile(openEntry);
                if (openEntry != null && openEntry.UseLibrary && openEntry.LibraryFile.LibraryDocument != null)
                {
                    _openedDocuments.Add(openEntry.LibraryFile.LibraryDocument.Id, presenter);
                }
            }
            presenter.SetFocus();
        }

        #endregion

        #region Scenario suite

        private Almevan.Test.Shared.Presentation.ScenarioEditorControlPresenter OpenScenarioEditor()
        {
            var presenter = _view.ShowScenarioEditor(string.Empty);
            presenter.UpdateLibraryDocumentStatus_Required += ScenarioEditorPresenter_UpdateLibraryDocumentStatus_Required;
            presenter.UpdateDocumentPackage_Required += ScenarioEditorPresenter_UpdateDocumentPackage_Required;
            presenter.ShowProfileDefinition_Clicked += ScenarioEditorPresenter_ShowProfileDefinition_Clicked;
            presenter.Closed += ScenarioEditorPresenter_Closed;
            return presenter;
        }

        #endregion

        #region Gap analysis

        /// <summary>
        /// Opens a gap analysis (a new one when the entry is null), or brings forward the one open.
        /// </summary>
        private void OpenGapAnalysis(OpenSaveEntry openEntry, LibraryFolder defaultFolder)
        {
            GapAnalysisPresenter presenter = null;
            if (openEntry != null && openEntry.UseLibrary && openEntry.LibraryFile.LibraryDocument != null && _openedDocuments.ContainsKey(openEntry.LibraryFile.LibraryDocument.Id))
            {
                presenter = _openedDocuments[openEntry.LibraryFile.LibraryDocument.Id] as GapAnalysisPresenter;
            }
            if (presenter == null)
            {
                presenter = _view.ShowGapAnalysis(openEntry);
                presenter.DefaultFolder = defaultFolder;
                presenter.UpdateLibraryDocumentStatus_Required += GapAnalysisPresenter_UpdateLibraryDocumentStatus_Required;
                presenter.UpdateSpecification_Required += GapAnalysisPresenter_UpdateSpecification_Required;
                presenter.UpdateDocumentPackage_Required += GapAnalysisPresenter_UpdateDocumentPackage_Required;
                presenter.Closed += GapAnalysisPresenter_Closed;
                if (openEntry != null && openEntry.UseLibrary && openEntry.LibraryFile.LibraryDocument != null)
                {
                    _openedDocuments.Add(openEntry.LibraryFile.LibraryDocument.Id, presenter);
                }
            }
            presenter.SetFocus();
        }

        /// <summary>
        /// Opens a gap analysis already set up (two versions of a document, or a version and the working copy).
        /// When it compares with the working copy, the changes it makes to the library document are relayed like
        /// those of a gap analysis opened from the library; versions are read only and only the closing is followed.
        /// </summary>
        private void OpenGapAnalysis(GapAnalysisModel model, bool updatesLibraryDocument)
        {
            GapAnalysisPresenter presenter = _view.ShowGapAnalysis(model);
            if (updatesLibraryDocument)
            {
                presenter.UpdateLibraryDocumentStatus_Required += GapAnalysisPresenter_UpdateLibraryDocumentStatus_Required;
                presenter.UpdateSpecification_Required += GapAnalysisPresenter_UpdateSpecification_Required;
                presenter.UpdateDocumentPackage_Required += GapAnalysisPresenter_UpdateDocumentPackage_Required;
            }
            presenter.Closed += GapAnalysisPresenter_Closed;
            presenter.SetFocus();
        }

        #endregion
    }
}

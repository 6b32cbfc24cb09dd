/*
 * Runs the options dialog for message gap analysis. The view edits a new config model built from
 * the caller's one, and the user picks a reference specification from a library tree and maintains
 * identification fields and filter entries; on OK the edited model is sent out through
 * Option_Changed. RegisterView must come first: it wires the view events, hands the view its
 * model, opens the requested section, takes an adapter copy and, when a reference specification is
 * used, builds the library tree. Later changes to the library-related config properties rebuild
 * the tree. Selecting a specification node loads its definition into the node's tag, and the add
 * handlers read it from there to default new rows. Most handlers send exceptions to
 * ManageException instead of rethrowing.
 */
namespace Almevan.Shared.HL7.UI.Presentation {
    using Almevan.ServerAdapter;
    using Almevan.ServerAdapter.HL7;
    using Almevan.Shared.HL7.Specification;
    using Almevan.Shared.HL7.UI.Presentation.Util;
    using Almevan.Shared.UI;
    using Almevan.Shared.UI.Presentation;
    using Almevan.Shared.Util;
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Resources;
    using System.Windows.Forms;


    /// <summary>
    /// Option_Changed is raised only from the OK path, after both validations have run. Cancel
    /// closes the dialog without raising it.
    /// </summary>
    public class MessageGapAnalysisOptionPresenter : PresenterBase {

        /// <summary>
        /// Carries the view's working config model, not the object passed to the constructor.
        /// </summary>
        public event EventHandler<MessageGapAnalysisOptionEventArgs> Option_Changed;

        /// <summary>
        /// Assigned only when the base class accepts the registration. Every handler below
        /// dereferences it without a null check.
        /// </summary>
        private IMessageGapAnalysisOptionView _view;
        private ResourceManager _resourceManager;
        private Almevan.ServerAdapter.HL7.Adapter _adapter;
        /// <summary>
        /// MessageComparisonOptionsSection.None means the view keeps its own default section.
        /// </summary>
        private MessageComparisonOptionsSection _initialSectionShown;
        /// <summary>
        /// Holds the caller's model only until RegisterView copies it. It is then set to null, so
        /// the presenter keeps no reference to that object.
        /// </summary>
        private MessageGapAnalysisConfigModel _config;


        /// <summary>
        /// Only stores its arguments. The view, the adapter and the library tree are all set up
        /// later, in RegisterView.
        /// </summary>
        public MessageGapAnalysisOptionPresenter(MessageGapAnalysisConfigModel config, MessageComparisonOptionsSection section) {
            _config = config;
            _initialSectionShown = section;
        }


        public void RegisterView(IMessageGapAnalysisOptionView view, ResourceManager resourceManager) {
            try {
                // The base class decides whether registration succeeded. If it refuses, nothing is
                // wired and _view stays null.
                base.RegisterView(view, resourceManager);
                if (base.IsViewRegistered) {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.ReferenceLibraryBrowse_Clicked += View_ReferenceLibraryBrowse_Clicked;
                    _view.ReferenceLibrary_NodeMouseClick += View_ReferenceLibrary_NodeMouseClick;
                    _view.AddIdentificationField_Clicked += View_AddIdentificationField_Clicked;
                    _view.DeleteAllIdentificationField_Clicked += View_DeleteAllIdentificationField_Clicked;
                    _view.AddHL7MessageComparisonFilterEntry_Clicked += View_AddHL7MessageComparisonFilterEntry_Clicked;
                    _view.DeleteAddHL7MessageComparisonFilterEntry_Clicked += View_DeleteAddHL7MessageComparisonFilterEntry_Clicked;
                    _view.Ok_Clicked += View_Ok_Clicked;
                    _view.Cancel_Clicked += View_Cancel_Clicked;
                    _view.DataFilteringMode_Changing += View_DataFilteringMode_Changing;
                    _view.SelectedTabChanging += View_SelectedTabChanging;

                    // The view works on a new model built from the caller's one, so dialog edits
                    // go to a separate top-level object.
                    _view.Config = new MessageGapAnalysisConfigModel(_config);
                    _config = null;
                    if (_view.Config != null) {
                        // Identification and Filter are taken from the config's own sub-models, so
                        // rows added or cleared through the view change that config.
                        _view.Identification = _view.Config.MessageComparisonIdentification;
                        _view.Filter = _view.Config.MessageComparisonFilter;
                        // Subscribed only after the initial assignments, so that setting up the
                        // view does not itself trigger tree reloads.
                        _view.Config.PropertyChanged += Config_PropertyChanged;
                    }
                    if (_initialSectionShown != MessageComparisonOptionsSection.None) {
                        _view.ShowOptionsSection(_initialSectionShown);
                    }

                    // A per-dialog copy of the adapter. Login requests it raises go to the
                    // application handler until UnregisterView detaches it.
                    _adapter = Almevan.ServerAdapter.HL7.Adapter.GetInstanceCopy();
                    _adapter.ServerLogin_Needed += ApplicationInteractionHandler.ServerLogin_Needed;

                    if (_view.Config != null && _view.Config.UseReferenceSpecification) {
                        if (!_adapter.UseServer) {
                            // The handler is detached around this assignment so that the path
                            // change does not start a tree load through Config_PropertyChanged.
                            // The tree is loaded once, explicitly, on the next step instead.
                            _view.Config.PropertyChanged -= Config_PropertyChanged;
                            _view.Config.ReferenceLibraryPath = _adapter.LocalLibraryPath;
                            _view.Config.PropertyChanged += Config_PropertyChanged;
                        }
                        // With false, a library the adapter already holds can be reused instead of
                        // fetched again.
                        InitializeAndLoadForReferenceProfile(false);
                    }

                    // Set directly rather than through DataFilteringMode_Changing, so no
                    // confirmation prompt is shown when the dialog opens.
                    _view.DataFilteringMode = DataFilteringMode.Basic;
                }
            }
            catch (Exception ex) {
                base.ManageException(ErrorType.Technical, ex);
            }
        }

        /// <summary>
        /// Reverses every subscription made in RegisterView, including the config and adapter ones.
        /// Any exception here is swallowed.
        /// </summary>
        public void UnregisterView() {
            try {
                if (_view != null) {
                    _view.ReferenceLibraryBrowse_Clicked -= View_ReferenceLibraryBrowse_Clicked;
                    _view.ReferenceLibrary_NodeMouseClick -= View_ReferenceLibrary_NodeMouseClick;
                    _view.AddIdentificationField_Clicked -= View_AddIdentificationField_Clicked;
                    _view.DeleteAllIdentificationField_Clicked -= View_DeleteAllIdentificationField_Clicked;
                    _view.AddHL7MessageComparisonFilterEntry_Clicked -= View_AddHL7MessageComparisonFilterEntry_Clicked;
                    _view.DeleteAddHL7MessageComparisonFilterEntry_Clicked -= View_DeleteAddHL7MessageComparisonFilterEntry_Clicked;
                    _view.Ok_Clicked -= View_Ok_Clicked;
                    _view.Cancel_Clicked -= View_Cancel_Clicked;
                    _view.DataFilteringMode_Changing -= View_DataFilteringMode_Changing;
                    _view.SelectedTabChanging -= View_SelectedTabChanging;
                    if (_view.Config != null) {
                        _view.Config.PropertyChanged -= Config_PropertyChanged;
                    }
                }
                if (_adapter != null) {
                    _adapter.ServerLogin_Needed -= ApplicationInteractionHandler.ServerLogin_Needed;
                }
            }
            catch {
            }
        }

        /// <summary>
        /// Opens a local file dialog filtered to library packages. A chosen path is stored only if
        /// the file exists; a cancelled dialog or a missing file changes nothing.
        /// </summary>
        private void View_ReferenceLibraryBrowse_Clicked(object sender, EventArgs e) {
            try {
                OpenSaveLibraryItemModel openModel = new OpenSaveLibraryItemModel() {
                    Title = ResourceUtil.GetResource(_resourceManager, "ttlOpenLibraryDialog"),
                    Filter = Almevan.Shared.DocumentPackageType.Library
                };

                OpenDialogResult result = _view.ShowLocalOpenDialog(openModel);
                if (result != null && !string.IsNullOrEmpty(result.LocalFullName)) {
                    if (File.Exists(result.LocalFullName)) {
                        _view.Config.ReferenceLibraryPath = result.LocalFullName;
                        // Assigning Config to itself runs the view's setter again with the updated
                        // path. If the model raises PropertyChanged for ReferenceLibraryPath,
                        // Config_PropertyChanged rebuilds the tree.
                        _view.Config = _view.Config;
                    }
                }
            }
            catch (Exception ex) {
                base.ManageException(ErrorType.Technical, ex);
            }
        }

        /// <summary>
        /// Loads the clicked specification if needed, then records its document id in the config.
        /// Every existing identification field and filter entry then gets the current definition,
        /// which is null when the selected node is not a loaded specification.
        /// </summary>
        private void View_ReferenceLibrary_NodeMouseClick(object sender, EventArgs e) {
            try {
                CheckSpecificationIsLoaded();
                LibraryDocument libraryDocument;
                SpecificationDefinition specificationDefinition = GetCurrentSpecificationDefinition(out libraryDocument);
                if (libraryDocument != null && specificationDefinition != null) {
                    // The id is stored only when both the document and its definition are present.
                    // A click on a non-specification node keeps the previous id.
                    _view.Config.ReferenceSpecificationId = libraryDocument.Id;
                }
                if (_view.Identification != null) {
                    foreach (HL7MessageComparisonIdentificationFieldModel identificationField in _view.Identification.Fields) {
                        identificationField.SpecificationDefinition = specificationDefinition;
                    }
                }
                if (_view.Filter != null) {
                    foreach (HL7MessageComparisonFilterEntryModel filterEntry in _view.Filter.Entries) {
                        filterEntry.SpecificationDefinition = specificationDefinition;
                    }
                }
            }
            catch (Exception ex) {
                base.ManageException(ErrorType.Technical, ex);
            }
        }

        /// <summary>
        /// A new field points at the first segment key of the current definition and at field
        /// number 1. With no definition, or no segments, the segment is an empty string.
        /// </summary>
        private void View_AddIdentificationField_Clicked(object sender, EventArgs e) {
            try {
                if (_view.Identification != null) {
                    SpecificationDefinition specificationDefinition = GetCurrentSpecificationDefinition();
                    string segment = (specificationDefinition != null && specificationDefinition.Segments != null && specificationDefinition.Segments.Count > 0) ? specificationDefinition.Segments.ElementAt(0).Key : string.Empty;
                    HL7MessageComparisonIdentificationFieldModel item = new HL7MessageComparisonIdentificationFieldModel(new HL7MessageComparisonIdentificationField(segment, 1));
                    item.SpecificationDefinition = specificationDefinition;
                    _view.Identification.Fields.Add(item);
                }
            }
            catch (Exception ex) {
                base.ManageException(ErrorType.Technical, ex);
            }
        }

        /// <summary>
        /// The confirmation is asked only when fields exist, so an empty list is cleared silently.
        /// Answering anything but Yes keeps the fields.
        /// </summary>
        private void View_DeleteAllIdentificationField_Clicked(object sender, EventArgs e) {
            try {
                if (_view.Identification != null) {
                    if (_view.Identification.Fields.Count > 0) {
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlOptionDeleteAllFields");
                        string label = ResourceUtil.GetResource(_resourceManager, "lblOptionDeleteAllFields");
                        if (_view.ShowQuestion(new QuestionMessage(title, label, MessageBoxButton.YesNo)) != System.Windows.Forms.DialogResult.Yes) {
                            return;
                        }
                    }
                    _view.Identification.Fields.Clear();
                }
            }
            catch (Exception ex) {
                base.ManageException(ErrorType.Technical, ex);
            }
        }

        /// <summary>
        /// Same defaulting as for identification fields: the first segment key, or an empty string
        /// when no definition or segments are available.
        /// </summary>
        private void View_AddHL7MessageComparisonFilterEntry_Clicked(object sender, EventArgs e) {
            try {
                if (_view.Filter != null) {
                    SpecificationDefinition specificationDefinition = GetCurrentSpecificationDefinition();
                    string segment = (specificationDefinition != null && specificationDefinition.Segments != null && specificationDefinition.Segments.Count > 0) ? specificationDefinition.Segments.ElementAt(0).Key : string.Empty;
                    HL7MessageComparisonFilterEntryModel item = new HL7MessageComparisonFilterEntryModel() { Segment = segment };
                    item.SpecificationDefinition = specificationDefinition;
                    _view.Filter.Entries.Add(item);
                }
            }
            catch (Exception ex) {
                base.ManageException(ErrorType.Technical, ex);
            }
        }

        private void View_DeleteAddHL7MessageComparisonFilterEntry_Clicked(object sender, EventArgs e) {
            try {
                if (_view.Filter != null) {
                    if (_view.Filter.Entries.Count > 0) {
                        // The filter prompt reuses the identification field prompt's resource
                        // keys.
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlOptionDeleteAllFields");
                        string label = ResourceUtil.GetResource(_resourceManager, "lblOptionDeleteAllFields");
                        if (_view.ShowQuestion(new QuestionMessage(title, label, MessageBoxButton.YesNo)) != System.Windows.Forms.DialogResult.Yes) {
                            return;
                        }
                    }
                    _view.Filter.Entries.Clear();
                }
            }
            catch (Exception ex) {
                base.ManageException(ErrorType.Technical, ex);
            }
        }

        /// <summary>
        /// The validations do not block OK. They may switch the comparison type, clear fields or
        /// change the filter type, and the adjusted config is what gets published. An exception
        /// skips both the event and the close.
        /// </summary>
        private void View_Ok_Clicked(object sender, EventArgs e) {
            try {
                CheckValidIdentification();
                CheckValidFilters();
                OnOption_Changed(this, new MessageGapAnalysisOptionEventArgs(_view.Config));
                _view.CloseMessageGapAnalysisOption();
            }
            catch (Exception ex) {
                base.ManageException(ErrorType.Technical, ex);
            }
        }

        private void View_Cancel_Clicked(object sender, EventArgs e) {
            try {
                _view.CloseMessageGapAnalysisOption();
            }
            catch (Exception ex) {
                base.ManageException(ErrorType.Technical, ex);
            }
        }

        private void View_DataFilteringMode_Changing(object sender, ObjectEventArgs e) {
            try {
                DataFilteringMode mode = (DataFilteringMode)e.Object;
                if (mode == DataFilteringMode.Basic && _view.Filter.ContainsAdvancedSettings) {
                    string title = ResourceUtil.GetResource(_resourceManager, "ttlMessageGapAnalysisOptionSwitchToBasicFilteringMode");
                    string label = ResourceUtil.GetResource(_resourceManager, "lblMessageGapAnalysisOptionSwitchToBasicFilteringMode");
                    if (_view.ShowQuestion(new QuestionMessage(title, label, MessageBoxButton.YesNo)) != System.Windows.Forms.DialogResult.Yes) {
                        return;
                    }
                    // Advanced settings are discarded only after the user confirms.
                    _view.Filter.ResetAdvancedSettings();
                }
                _view.DataFilteringMode = mode;
            }
            catch (Exception ex) {
                base.ManageException(ErrorType.Technical, ex);
            }
        }

        /// <summary>
        /// Validates the section carried in the event: identification for the identifier section,
        /// filters for the filter section. Other sections, and payloads that are not a section, are
        /// ignored. The change itself is never cancelled here.
        /// </summary>
        private void View_SelectedTabChanging(object sender, ObjectEventArgs e) {
            try {
                if (e.Object is MessageComparisonOptionsSection) {
                    MessageComparisonOptionsSection section = (MessageComparisonOptionsSection)e.Object;
                    if (section == MessageComparisonOptionsSection.MessageComparisonIdentifier) {
                        CheckValidIdentification();
                    }
                    else if (section == MessageComparisonOptionsSection.Filter) {
                        CheckValidFilters();
                    }
                }
            }
            catch (Exception ex) {
                base.ManageException(ErrorType.Technical, ex);
            }
        }

        private void Config_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            try {
                // Only the local/server choice, the use-reference flag and the library path
                // rebuild the tree. Every other property change is ignored.
                if (e.PropertyName == nameof(MessageGapAnalysisConfigModel.UseLocal) || e.PropertyName == nameof(MessageGapAnalysisConfigModel.UseServer) || e.PropertyName == nameof(MessageGapAnalysisConfigModel.UseReferenceSpecification) || e.PropertyName == nameof(MessageGapAnalysisConfigModel.ReferenceLibraryPath)) {
                    InitializeAndLoadForReferenceProfile(false);
                }
            }
            catch (Exception ex) {
                base.ManageException(ErrorType.Technical, ex);
            }
        }

        protected void OnOption_Changed(object sender, MessageGapAnalysisOptionEventArgs e) {
            if (Option_Changed != null) {
                Option_Changed(sender, e);
            }
        }

        /// <summary>
        /// If the tree was built, the node for the saved ReferenceSpecificationId is reselected.
        /// When that id is not in the tree, the first specification is selected. If building fails,
        /// the selection and loading are skipped.
        /// </summary>
        private void InitializeAndLoadForReferenceProfile(bool forceReload) {
            if (InitializeLibraryTree(forceReload)) {
                TreeNode node = _view.ReferenceDocumentSelectionTree.GetSpecificationNodeById(_view.Config.ReferenceSpecificationId);
                if (node != null) {
                    _view.SelectedReferenceLibraryNode = node;
                }
                else {
                    _view.ReferenceDocumentSelectionTree.SelectFirstSpecification();
                }
                CheckSpecificationIsLoaded();
            }
        }

        /// <summary>
        /// The order matters: the adapter's server mode is set first, the current local path is
        /// remembered, and the config's path is applied only in local mode. That way a failed fetch
        /// can put the old path back in both the config and the adapter.
        /// </summary>
        private bool InitializeLibraryTree(bool forceReload) {
            try {
                _view.InitializeLibraryResources();
                _adapter.SetUseServer(_view.Config.UseServer);

                string oldLocalPath = _adapter.LocalLibraryPath;
                if (!_adapter.UseServer) {
                    _adapter.SetLocalLibraryPath(_view.Config.ReferenceLibraryPath);
                }

                Library library = null;
                try {
                    _view.ShowLoadingIcon();
                    // forceReload fetches a fresh library. Otherwise the adapter may return the
                    // one it already holds.
                    library = forceReload ? _adapter.GetLibrary() : _adapter.ReuseOrGetLibrary();
                    _view.HideLoadingIcon();
                }
                catch (ServerAdapterException) {
                    _view.HideLoadingIcon();
                    var title = ResourceUtil.GetResource(_resourceManager, "ttlOption_GetLibraryError");
                    var label = ResourceUtil.GetResource(_resourceManager, "lblOption_GetLibraryError");
                    _view.ShowError(new ErrorMessage(ErrorType.Functional, title, label, null));
                    _view.Config.ReferenceLibraryPath = oldLocalPath;
                    _adapter.SetLocalLibraryPath(oldLocalPath);
                    return false;
                }
                // Copies the adapter's mode back into the config after the fetch, so both report
                // the same mode.
                _view.Config.UseServer = _adapter.UseServer;
                LibraryPreference preference = Almevan.Shared.ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<LibraryPreference>(AppSettingType.HL7LibraryPreference);
                // A null library leaves the existing tree as it is, but the method still returns
                // true, so the caller goes on to select a node.
                if (library != null) {
                    _view.ReferenceDocumentSelectionTree.CreateTree(library, preference, DocumentPackageType.Specification);
                }
                return true;
            }
            catch (Exception ex) {
                base.ManageException(ErrorType.Technical, ex);
            }
            return false;
        }

        /// <summary>
        /// Loads the definition lazily and caches it on the node's tag. Later calls for the same
        /// node find it set and skip the adapter. Non-specification nodes and nodes whose tag has
        /// no document are left alone.
        /// </summary>
        private void CheckSpecificationIsLoaded() {
            try {
                if (_view.SelectedReferenceLibraryNode.IsSpecificationNode()) {
                    SpecificationTreeTag tag = _view.SelectedReferenceLibraryNode.Tag as SpecificationTreeTag;
                    if (tag != null && tag.LibraryDocument != null && tag.SpecificationDefinition == null) {
                        _view.ShowLoadingIcon();
                        tag.SpecificationDefinition = _adapter.GetSpecificationDefinition(tag.LibraryDocument.Id);
                        _view.HideLoadingIcon();
                    }
                }
            }
            catch (Exception ex) {
                base.ManageException(ErrorType.Technical, ex);
            }
        }

        private SpecificationDefinition GetCurrentSpecificationDefinition() {
            LibraryDocument libraryDocument;
            return GetCurrentSpecificationDefinition(out libraryDocument);
        }

        /// <summary>
        /// Reads from the selected node's tag without loading anything. A specification node whose
        /// definition has not been fetched yet returns its document but a null definition.
        /// </summary>
        private SpecificationDefinition GetCurrentSpecificationDefinition(out LibraryDocument libraryDocument) {
            libraryDocument = null;
            SpecificationDefinition specificationDefinition = null;
            if (_view.SelectedReferenceLibraryNode.IsSpecificationNode()) {
                SpecificationTreeTag tag = _view.SelectedReferenceLibraryNode.Tag as SpecificationTreeTag;
                if (tag != null && tag.LibraryDocument != null) {
                    libraryDocument = tag.LibraryDocument;
                    specificationDefinition = tag.SpecificationDefinition;
                }
            }
            return specificationDefinition;
        }

        /// <summary>
        /// Keeps the comparison mode consistent with the field list. For example, comparing by
        /// field with zero fields warns and falls back to Position. Comparing by position with,
        /// say, three fields warns and clears all three, leaving Position in place. Any other
        /// combination passes unchanged.
        /// </summary>
        private void CheckValidIdentification() {
            if (_view.Config.IsCompareByField && !_view.Identification.ContainsField) {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlMessageGapAnalysisOptionNoFieldsWarning");
                string label = ResourceUtil.GetResource(_resourceManager, "lblMessageGapAnalysisOptionNoFieldsWarning");
                _view.ShowWarning(new WarningMessage(title, label));
                _view.Config.CompareMessageByType = CompareMessageByType.Position;
            }
            else if (_view.Config.IsCompareByPosition && _view.Identification.ContainsField) {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlMessageGapAnalysisOptionClearFieldsWarning");
                string label = ResourceUtil.GetResource(_resourceManager, "lblMessageGapAnalysisOptionClearFieldsWarning");
                _view.ShowWarning(new WarningMessage(title, label));
                _view.Identification.Fields.Clear();
                _view.Config.CompareMessageByType = CompareMessageByType.Position;
            }
        }

        /// <summary>
        /// An Include filter with no entries triggers a warning and is switched to Exclude. Any
        /// other filter setup passes unchanged.
        /// </summary>
        private void CheckValidFilters() {
            if (_view.Filter.HL7MessageComparisonFilterTypeIncludeSelected && !_view.Filter.ContainsEntry) {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlMessageGapAnalysisOption_IncludeNothingWarning");
                string label = ResourceUtil.GetResource(_resourceManager, "lblMessageGapAnalysisOption_IncludeNothingWarning");
                _view.ShowWarning(new WarningMessage(title, label));
                _view.Filter.HL7MessageComparisonFilterType = HL7MessageComparisonFilterType.Exclude;
            }
        }
    }
}

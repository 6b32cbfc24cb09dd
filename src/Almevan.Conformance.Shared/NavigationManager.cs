using System.Drawing;
using System.Windows.Forms;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Conformance.Shared
{
    /// <summary>
    /// Serves as the entry point for the presentation layer of the Conformance shared views: the "Show*" methods
    /// create the view of a presenter, show it (in its host, or in a form owned by the given form) and return the
    /// presenter; the "Close*" methods close the dialogs shown without a modal loop.
    /// </summary>
    public class NavigationManager
    {
        #region Private Fields

        private static readonly object padlock = new object();

        private static NavigationManager _instance;

        private Form _sendingSystemSpecificationDialog;
        private Form _logFilterSelectorDialog;
        private Form _reverseEngineeringProgressDialog;
        private Form _configureGapSettingsDialog;
        private Form _configureFilterElementDialog;

        #endregion

        #region Singleton Pattern

        /// <summary>
        /// Gets the only instance.
        /// </summary>
        public static NavigationManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (padlock)
                    {
                        if (_instance == null)
                        {
                            _instance = new NavigationManager();
                        }
                    }
                }
                return _instance;
            }
        }

        protected NavigationManager()
        {
        }

        #endregion

        #region Gap analysis

        public LogReferenceSelectorControlPresenter ShowLogReferenceSelector(GapAnalysis master)
        {
            var presenter = new LogReferenceSelectorControlPresenter();
            var control = new LogReferenceSelectorControl(presenter);
            master.ChangeControl(control);
            return presenter;
        }

        public GapAnalysisResultControlPresenter ShowGapAnalysisResultControl(GapAnalysis master)
        {
            var presenter = new GapAnalysisResultControlPresenter();
            var control = new GapAnalysisResultControl(presenter);
            master.ChangeControl(control);
            return presenter;
        }

        public InformationBoxPresenter ShowInformationBox(GapAnalysis master, ToolTipType toolTipType, StringPart[] stringParts, Size size)
        {
            var presenter = new InformationBoxPresenter(toolTipType);
            var informationBox = new InformationBox(presenter, size, 25);
            informationBox.StringParts = stringParts;
            master.AddInformationBox(informationBox);
            return presenter;
        }

        public SendingSystemSpecificationPresenter ShowSendingSystemSpecificationDialog(Form owner, string formTitle)
        {
            var presenter = new SendingSystemSpecificationPresenter();
            var control = new SendingSystemSpecification(presenter);
            _sendingSystemSpecificationDialog = ShowDialog(owner, formTitle, control);
            return presenter;
        }

        public void CloseSendingSystemSpecificationDialog()
        {
            CloseDialog(ref _sendingSystemSpecificationDialog);
        }

        public ReverseEngineeringProgressControlPresenter ShowReverseEngineeringProgress(Form owner, string formTitle)
        {
            var presenter = new ReverseEngineeringProgressControlPresenter();
            var control = new ReverseEngineeringProgress(presenter);
            _reverseEngineeringProgressDialog = ShowDialog(owner, formTitle, control);
            return presenter;
        }

        public void CloseReverseEngineeringProgress()
        {
            CloseDialog(ref _reverseEngineeringProgressDialog);
        }

        public ConfigureGapSettingsPresenter ShowConfigureGapSettingsDialog(Form owner, string formTitle)
        {
            var presenter = new ConfigureGapSettingsPresenter();
            var control = new ConfigureGapSettings(presenter);
            _configureGapSettingsDialog = ShowDialog(owner, formTitle, control);
            return presenter;
        }

        public void CloseConfigureGapSettingsDialog()
        {
            CloseDialog(ref _configureGapSettingsDialog);
        }

        public ConfigureFilterElementPresenter ShowConfigureFilterElementDialog(Form owner, string formTitle)
        {
            var presenter = new ConfigureFilterElementPresenter();
            var control = new ConfigureFilterElement(presenter);
            _configureFilterElementDialog = ShowDialog(owner, formTitle, control);
            return presenter;
        }

        public void CloseConfigureFilterElementDialog()
        {
            CloseDialog(ref _configureFilterElementDialog);
        }

        public GapAnalysisFiltersSelectorControlPresenter ShowGapAnalysisFiltersSelector(Form owner, string formTitle)
        {
            var presenter = new GapAnalysisFiltersSelectorControlPresenter();
            var control = new GapAnalysisFiltersSelectorControl(presenter);
            ShowDialog(owner, formTitle, control);
            return presenter;
        }

        public GapAnalysisFilterControlPresenter ShowGapAnalysisFilter(GapAnalysisResultControl master)
        {
            var presenter = new GapAnalysisFilterControlPresenter();
            var control = new GapAnalysisFilterControl(presenter);
            master.AddSpecificationFilter(control);
            return presenter;
        }

        public GapAnalysisDifferenceFilterControlPresenter ShowGapAnalysisDifferenceFilter(Form owner, string formTitle)
        {
            var presenter = new GapAnalysisDifferenceFilterControlPresenter();
            var control = new GapAnalysisDifferenceFilterControl(presenter);
            ShowDialog(owner, formTitle, control);
            return presenter;
        }

        public LogFilterSelectorControlPresenter ShowLogFilterSelector(Form owner, string formTitle)
        {
            var presenter = new LogFilterSelectorControlPresenter();
            var control = new LogFilterSelectorControl(presenter);
            _logFilterSelectorDialog = ShowDialog(owner, formTitle, control);
            return presenter;
        }

        public LogFilterSelectorControlPresenter ShowLogFilterSelectorControl(Form owner, string formTitle)
        {
            var presenter = new LogFilterSelectorControlPresenter();
            var control = new LogFilterSelectorControl(presenter) { ShowDataDistribution = true };
            ShowDialog(owner, formTitle, control);
            return presenter;
        }

        public void CloseLogFilterSelector()
        {
            CloseDialog(ref _logFilterSelectorDialog);
        }

        public FieldTableDifferencesPresenter ShowFieldTableDifferences(Form owner, FieldTableDifferencesModel data)
        {
            var presenter = new FieldTableDifferencesPresenter();
            var view = new FieldTableDifferences(presenter);
            presenter.DisplayData(data);
            view.ShowModal(owner);
            return presenter;
        }

        public FieldLengthAndUsageComparisonControlPresenter ShowFieldLengthAndUsageComparisonControl(Form owner)
        {
            var presenter = new FieldLengthAndUsageComparisonControlPresenter();
            var control = new FieldLengthAndUsageComparisonControl(presenter);
            ShowDialog(owner, null, control);
            return presenter;
        }

        #endregion

        #region Profile elements

        public TableEntryControlPresenter ShowTableEntryControl(ElementTableDetailControl master)
        {
            var presenter = new TableEntryControlPresenter();
            var control = new TableEntryControl(presenter);
            master.AddControl(control, TabElementTableDetail.TableEntries);
            return presenter;
        }

        public LogDataDistributionControlPresenter ShowLogDataDistributionControl(ElementTableDetailControl master)
        {
            var presenter = new LogDataDistributionControlPresenter();
            var control = new LogDataDistributionControl(presenter);
            master.AddControl(control, TabElementTableDetail.DataDistribution);
            return presenter;
        }

        public SpecificationFilterElementControlPresenter ShowSpecificationFilterElementControl(SpecificationFilterControl master, SpecificationFilterType specificationFilterType)
        {
            var presenter = new SpecificationFilterElementControlPresenter();
            var control = new SpecificationFilterElementControl(presenter);
            master.AddElementControl(control, specificationFilterType);
            return presenter;
        }

        public SpecificationFilterSelectorPresenter ShowSpecificationFilterSelector(Form owner)
        {
            var presenter = new SpecificationFilterSelectorPresenter();
            var control = new SpecificationFilterSelector(presenter);
            ShowDialog(owner, null, control);
            return presenter;
        }

        public CriteriaEditorPresenter ShowCriteriaEditor(Form owner, CriteriaEditorModel data)
        {
            var presenter = new CriteriaEditorPresenter(data);
            var view = new CriteriaEditor(presenter);
            view.ShowModal(owner);
            return presenter;
        }

        #endregion

        #region Reverse engineering

        public LogMessageListControlPresenter ShowLogMessageListControl(ReverseEngineeringNonCompliantMessage master)
        {
            var presenter = new LogMessageListControlPresenter();
            var control = new LogMessageListControl(presenter) { TextReadOnly = true };
            master.AddControlToMessages(control);
            return presenter;
        }

        public ReverseEngineeringNonCompliantMessagePresenter ShowReverseEngineeringNonCompliantMessage(Form owner)
        {
            var presenter = new ReverseEngineeringNonCompliantMessagePresenter();
            var view = new ReverseEngineeringNonCompliantMessage(presenter);
            view.Show(owner);
            return presenter;
        }

        public ReverseEngineeringDataTypeCreatorPresenter ShowReverseEngineeringDataTypeCreator(Form owner)
        {
            var presenter = new ReverseEngineeringDataTypeCreatorPresenter();
            var view = new ReverseEngineeringDataTypeCreator(presenter);
            view.Show(owner);
            return presenter;
        }

        public LibraryElementSelectorPresenter ShowLibraryElementSelector(Form owner, LibraryElementSelectorModel data)
        {
            var presenter = new LibraryElementSelectorPresenter(data);
            var view = new LibraryElementSelector(presenter);
            view.ShowModal(owner);
            return presenter;
        }

        public ProfileEditorControlPresenter ShowProfileEditor(Form owner, string formTitle)
        {
            var presenter = new ProfileEditorControlPresenter();
            var control = new ProfileEditorControl(presenter);
            ShowDialog(owner, formTitle, control);
            return presenter;
        }

        public LibraryEditorPresenter ShowLibraryEditor(Form owner, bool modal)
        {
            var presenter = new LibraryEditorPresenter();
            var control = new LibraryEditor(presenter);
            Form dialog = ShowDialog(owner, null, control);
            if (modal)
            {
                dialog.Hide();
                dialog.ShowDialog(owner);
            }
            return presenter;
        }

        public OpenSaveLibraryItemPresenter ShowOpenSaveLibraryItemDialog(Form owner, string formTitle)
        {
            return Almevan.Shared.UI.NavigationManager.Instance.ShowOpenSaveLibraryItemDialog(owner, formTitle);
        }

        #endregion

        #region Dialogs

        /// <summary>
        /// Shows a control in a dialog owned by the given form, without a modal loop, so that its presenter is returned at once.
        /// </summary>
        private static Form ShowDialog(Form owner, string formTitle, Control control)
        {
            var dialog = new GenericDialog
            {
                MaximizeBox = true,
                MinimizeBox = true,
                Size = new Size(1024, 768),
                MinimumSize = new Size(800, 600)
            };
            if (!string.IsNullOrEmpty(formTitle))
            {
                dialog.Text = formTitle;
            }
            dialog.AddControl(control);
            dialog.Show(owner);
            return dialog;
        }

        private static void CloseDialog(ref Form dialog)
        {
            if (dialog != null && !dialog.IsDisposed)
            {
                dialog.Close();
            }
            dialog = null;
        }

        #endregion
    }
}

/*
 * Builds the HL7 screens of the application: each method creates a new presenter, wraps it in its
 * view, and then opens the view as a form, places it inside a GenericDialog, or hands it to a
 * parent view's Add method. The presenter is returned so the caller can work with the screen it
 * just opened. Most views are built anew on every call and nothing refers to them afterwards. The
 * find/replace window is the one exception: its form and presenter are kept in fields, reused
 * while the window is open, and cleared by a Disposed handler so the next call builds a fresh one.
 * The shared object comes from Instance, which creates it lazily under a lock.
 */
using System;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.UI
{
    /// <summary>
    ///     A NavigationManager specialized class for managing HL7 dialogs
    /// </summary>
    public class NavigationManager
    {
        /// <summary>
        /// Lazily created shared instance, returned by Instance; it is only ever assigned inside
        /// the lock on padlock.
        /// </summary>
        private static NavigationManager _instance;
        /// <summary>
        /// Private lock object guarding creation of _instance, so no outside code can take the same
        /// lock and block it.
        /// </summary>
        private static readonly object padlock = new object();
        /// <summary>
        /// Find/replace window currently open, or null when none exists; assigned in
        /// ShowHL7FindReplace and reset to null by FindReplace_Disposed.
        /// </summary>
        private FindReplace _findReplace;
        /// <summary>
        /// Presenter paired with _findReplace; set and cleared together with it, and handed back to
        /// every caller of ShowHL7FindReplace while the window lives.
        /// </summary>
        private HL7FindReplacePresenter _findReplacePresenter;

        /// <summary>
        /// Protected so outside code goes through Instance, while a derived class can still
        /// construct its own object.
        /// </summary>
        protected NavigationManager()
        {
        }

        /// <summary>
        /// Set to true on every ShowHL7FindReplace call, including calls that only bring an open
        /// window forward, and set to false when that window is disposed; the public setter lets
        /// other code change it as well.
        /// </summary>
        public bool IsFindReplaceVisible { get; set; }

        /// <summary>
        /// Double-checked lazy singleton: the first call creates the manager and later calls return
        /// the same object.
        /// </summary>
        public static NavigationManager Instance
        {
            get
            {
                // The outer check skips the lock once the instance exists; the inner check stops
                // two threads that both saw null from each creating an instance.
                if (_instance == null)
                    lock (padlock)
                    {
                        if (_instance == null) _instance = new NavigationManager();
                    }

                return _instance;
            }
        }

        /// <summary>
        /// Runs when the find/replace form is disposed and clears the visibility flag and both
        /// fields, so the next ShowHL7FindReplace builds a new window instead of calling
        /// BringToFront on a disposed form.
        /// </summary>
        private void FindReplace_Disposed(object sender, EventArgs e)
        {
            IsFindReplaceVisible = false;
            _findReplacePresenter = null;
            _findReplace = null;
        }

        #region Shows

        /// <summary>
        /// Opens the message selection form through ShowModal with the given specification id
        /// passed to the presenter, then returns that presenter.
        /// </summary>
        public SelectMessagePresenter ShowSelectMessage(Form owner, string selectedSpecificationId)
        {
            var presenter = new SelectMessagePresenter(selectedSpecificationId);
            var form = new SelectMessage(presenter);
            form.ShowModal(owner);
            return presenter;
        }

        /// <summary>
        /// Opens the de-identification progress control inside a small GenericDialog of 450 by 160
        /// with a FixedSingle border and no minimize or maximize buttons, so the user cannot resize
        /// it.
        /// </summary>
        public DeIdentificationProcessControlPresenter ShowDeIdentificationProcess(Form owner)
        {
            var presenter = new DeIdentificationProcessControlPresenter();
            var control = new DeIdentificationProcessControl(presenter);
            var form = new GenericDialog
            {
                Size = new System.Drawing.Size(450, 160),
                FormBorderStyle = FormBorderStyle.FixedSingle,
                MinimizeBox = false,
                MaximizeBox = false
            };
            // Header text is read from the resource table by key and then set through
            // UpdateHeaderText rather than through the form's Text.
            var dialogTitle =
                ResourceUtil.GetResource(Resources.Resource.ResourceManager, "ttlDeIdentificationProcessControl_DialogTitle");
            form.UpdateHeaderText(dialogTitle);
            form.AddControl(control);
            // Form.Show with an owner opens the dialog modeless and owned, so it stays above the
            // owner and closes when the owner closes.
            form.Show(owner);
            return presenter;
        }

        /// <summary>
        /// Opens the message sender inside a resizable GenericDialog that starts at 800 by 600 with
        /// both minimize and maximize enabled, shown modeless over the owner.
        /// </summary>
        public HL7MessageSenderControlPresenter ShowHL7MessageSender(Form owner)
        {
            var presenter = new HL7MessageSenderControlPresenter();
            var control = new HL7MessageSenderControl(presenter);
            Almevan.Shared.UI.GenericDialog form = new GenericDialog
            {
                MaximizeBox = true,
                MinimizeBox = true,
                Size = new System.Drawing.Size(800, 600)
            };
            var dialogTitle =
                ResourceUtil.GetResource(Resources.Resource.ResourceManager, "ttlHL7MessageSenderControl_DialogTitle");
            form.UpdateHeaderText(dialogTitle);
            form.AddControl(control);
            form.Show(owner);
            return presenter;
        }

        
        public LogDeIdentifierControlPresenter ShowDeIdentificationControl(Form owner)
        {
            var presenter = new LogDeIdentifierControlPresenter();
            var control = new LogDeIdentifierControl(presenter);

            var form = new GenericDialog {Size = new System.Drawing.Size(1024, 768)};
            return presenter;
        }


        /// <summary>
        /// Opens message flows in a standalone dialog that starts at 1024 by 768 and cannot shrink
        /// below 800 by 600; the dialog is built before the presenter, which is fine because
        /// nothing links them until AddControl.
        /// </summary>
        public MessageFlowsPresenter ShowMessageFlows(Form owner)
        {
            var dialog = new GenericDialog
            {
                MinimumSize = new System.Drawing.Size(800, 600),
                Size = new System.Drawing.Size(1024, 768)
            };
            var dialogTitle = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "ttlMessageFlows_DefaultTitle");
            dialog.UpdateHeaderText(dialogTitle);
            var presenter = new MessageFlowsPresenter();
            var control = new MessageFlowsControl(presenter);
            dialog.AddControl(control);
            dialog.Show(owner);
            return presenter;
        }

        /// <summary>
        /// Opens the connection editor through ShowModal; the model passed in is given to the
        /// presenter, which the caller receives back.
        /// </summary>
        public DataAccessConnectionEditorPresenter ShowDataAccessConnectionEditor(Form owner,
            DataAccessConnectionEditorModel data)
        {
            var presenter = new DataAccessConnectionEditorPresenter(data);
            var form = new DataAccessConnectionEditor(presenter);
            form.ShowModal(owner);
            return presenter;
        }

        /// <summary>
        /// One of three ShowLogMessageListControl overloads, chosen at compile time by the type of
        /// master; this one gives a list with drag and drop and read-only text and places it in the
        /// filter selector's message area.
        /// </summary>
        public LogMessageListControlPresenter ShowLogMessageListControl(LogFilterSelectorControl master)
        {
            var presenter = new LogMessageListControlPresenter();
            var control = new LogMessageListControl(presenter)
            {
                DragDropAvailable = true,
                TextReadOnly = true
            };
            master.AddControlToMessages(control);
            return presenter;
        }

        /// <summary>
        /// Builds the segment filter control and places it in the filter selector's segment filter
        /// area.
        /// </summary>
        public LogMessageSegmentFilterControlPresenter ShowLogMessageSegmentFilterControl(
            LogFilterSelectorControl master)
        {
            var presenter = new LogMessageSegmentFilterControlPresenter();
            var control = new LogMessageSegmentFilterControl(presenter);
            master.AddControlToMessageSegmentFilter(control);
            return presenter;
        }

        /// <summary>
        /// Builds the data filter control and places it in the filter selector's data filter area.
        /// </summary>
        public LogDataFilterControlPresenter ShowLogDataFilterControl(LogFilterSelectorControl master)
        {
            var presenter = new LogDataFilterControlPresenter();
            var control = new LogDataFilterControl(presenter);
            master.AddControlToDataFilter(control);
            return presenter;
        }

        /// <summary>
        /// Builds the reference selector control and hands it to the master form through
        /// ChangeControl.
        /// </summary>
        public LogReferenceSelectorControlPresenter ShowLogReferenceSelector(HL7ReferenceSelector master)
        {
            var presenter = new LogReferenceSelectorControlPresenter();
            var control = new LogReferenceSelectorControl(presenter);
            master.ChangeControl(control);
            return presenter;
        }

        /// <summary>
        /// Opens the reference selector form through ShowModal; note that this method takes the
        /// model first and the owner second, the reverse of the other form openers here.
        /// </summary>
        public HL7ReferenceSelectorPresenter ShowHL7ReferenceSelector(LogReferenceSelectionModel data, Form owner)
        {
            var presenter = new HL7ReferenceSelectorPresenter(data);
            var form = new HL7ReferenceSelector(presenter);
            form.ShowModal(owner);
            return presenter;
        }

        /// <summary>
        /// Variant for the validation control: drag and drop is on and TextReadOnly keeps the
        /// control's own default.
        /// </summary>
        public LogMessageListControlPresenter ShowLogMessageListControl(HL7MessageValidationControl master)
        {
            var presenter = new LogMessageListControlPresenter();
            var control = new LogMessageListControl(presenter)
            {
                DragDropAvailable = true
            };
            master.AddControlToMessages(control);
            return presenter;
        }

        /// <summary>
        /// Builds the data order control and places it in the filter selector's data order area.
        /// </summary>
        public LogDataOrderControlPresenter ShowLogDataOrderControl(LogFilterSelectorControl master)
        {
            var presenter = new LogDataOrderControlPresenter();
            var control = new LogDataOrderControl(presenter);
            master.AddControlToDataOrder(control);
            return presenter;
        }

        /// <summary>
        /// Places a new trigger event list in the message maker; SelectMessage has its own overload
        /// further down.
        /// </summary>
        public TriggerEventListControlPresenter ShowTriggerEventListControl(HL7MessageMaker view)
        {
            var presenter = new TriggerEventListControlPresenter();
            var control = new TriggerEventListControl(presenter);
            view.AddControlTriggerEventList(control);
            return presenter;
        }

        /// <summary>
        /// Embeds message flows inside the message maker rather than in a dialog of its own, as
        /// ShowMessageFlows does.
        /// </summary>
        public MessageFlowsPresenter ShowMessageFlowsControl(HL7MessageMaker view)
        {
            var presenter = new MessageFlowsPresenter();
            var control = new MessageFlowsControl(presenter);
            view.AddMessageFlowControl(control);
            return presenter;
        }

        /// <summary>
        /// Message maker variant: besides drag and drop it sets Dock to Fill, which no other list
        /// overload here does.
        /// </summary>
        public LogMessageListControlPresenter ShowLogMessageListControl(HL7MessageMaker master)
        {
            var presenter = new LogMessageListControlPresenter();
            var control = new LogMessageListControl(presenter)
            {
                DragDropAvailable = true,
                Dock = DockStyle.Fill
            };
            master.AddControlToMessages(control);
            return presenter;
        }

        /// <summary>
        /// Builds the data distribution control and places it in the filter selector's distribution
        /// area.
        /// </summary>
        public LogDataDistributionControlPresenter ShowLogDataDistribution(LogFilterSelectorControl master)
        {
            var presenter = new LogDataDistributionControlPresenter();
            var control = new LogDataDistributionControl(presenter);
            master.AddControlToDataDistribution(control);
            return presenter;
        }

        /// <summary>
        /// Keeps only one find/replace window. First call: the fields are null, so a presenter and
        /// form are built from the arguments, wired to Disposed and shown. A later call while the
        /// window is open ignores replaceEnabled, replaceSelected, selectedText and data, and only
        /// brings the window forward. After the window is disposed, the fields are null again and
        /// the next call builds anew.
        /// </summary>
        public HL7FindReplacePresenter ShowHL7FindReplace(Form owner, bool afterLoad, bool replaceEnabled,
            bool replaceSelected, string selectedText, FindInHL7MessageFilterModel data)
        {
            IsFindReplaceVisible = true;
            // Either field being null is treated as no window, so a half-cleared state always
            // leads to a rebuild.
            if (_findReplacePresenter == null || _findReplace == null)
            {
                _findReplacePresenter =
                    new HL7FindReplacePresenter(replaceEnabled, replaceSelected, selectedText, data);
                _findReplace = new HL7FindReplace(_findReplacePresenter);
                // Subscribed before Show so the fields are cleared however the form ends up
                // disposed.
                _findReplace.Disposed += FindReplace_Disposed;
                _findReplace.Show(owner);
            }
            else
            {
                // When afterLoad is true, the occurrences held by the open presenter are hidden
                // before the window is raised.
                if (afterLoad) _findReplacePresenter.HideOccurrences();
                _findReplace.BringToFront();
            }

            return _findReplacePresenter;
        }

        /// <summary>
        /// Builds the filter panel of the find/replace window from the given model and adds it to
        /// that window.
        /// </summary>
        public FindInHL7MessageFilterControlPresenter ShowFindInHL7MessageFilter(HL7FindReplace master,
            FindInHL7MessageFilterModel data)
        {
            var presenter = new FindInHL7MessageFilterControlPresenter(data);
            var control = new FindInHL7MessageFilterControl(presenter);
            master.AddFindInHL7MessageFilterControl(control);
            return presenter;
        }

        /// <summary>
        /// Input side of the de-identifier: a list with drag and drop, no save action and read-only
        /// text, placed in the before area.
        /// </summary>
        public LogMessageListControlPresenter ShowLogMessageListControlBefore(LogDeIdentifierControl master)
        {
            var presenter = new LogMessageListControlPresenter();
            var control = new LogMessageListControl(presenter)
            {
                DragDropAvailable = true,
                SaveResultAvailable = false,
                TextReadOnly = true
            };
            master.AddControlToMessagesBefore(control);
            return presenter;
        }

        /// <summary>
        /// Output side of the de-identifier: same as the before list but without drag and drop,
        /// placed in the after area.
        /// </summary>
        public LogMessageListControlPresenter ShowLogMessageListControlAfter(LogDeIdentifierControl master)
        {
            var presenter = new LogMessageListControlPresenter();
            var control = new LogMessageListControl(presenter)
            {
                SaveResultAvailable = false,
                TextReadOnly = true
            };
            master.AddControlToMessagesAfter(control);
            return presenter;
        }

        /// <summary>
        /// Builds the data element control and places it in the de-identifier's data element area.
        /// </summary>
        public LogDataElementControlPresenter ShowLogDataElementControl(LogDeIdentifierControl master)
        {
            var presenter = new LogDataElementControlPresenter();
            var control = new LogDataElementControl(presenter);
            master.AddControlToDataElement(control);
            return presenter;
        }

        /// <summary>
        /// Opens the message editor form through ShowModal with the given model.
        /// </summary>
        public HL7MessageEditorPresenter ShowHL7MessageEditor(Form owner, HL7MessageEditorModel data)
        {
            var presenter = new HL7MessageEditorPresenter(data);
            var form = new HL7MessageEditor(presenter);
            form.ShowModal(owner);
            return presenter;
        }

        /// <summary>
        /// Opens the content editor form through ShowModal with the given model.
        /// </summary>
        public HL7ContentEditorPresenter ShowHL7ContentEditor(Form owner, HL7ContentEditorModel data)
        {
            var presenter = new HL7ContentEditorPresenter(data);
            var form = new HL7ContentEditor(presenter);
            form.ShowModal(owner);
            return presenter;
        }

        /// <summary>
        /// Opens the split results form through ShowModal with the given model.
        /// </summary>
        public SplittedResultsFilePresenter ShowSplittedResultsFile(Form owner, SplittedResultsFileModel data)
        {
            var presenter = new SplittedResultsFilePresenter(data);
            var form = new SplittedResultsFile(presenter);
            form.ShowModal(owner);
            return presenter;
        }

        /// <summary>
        /// Opens the player options form through ShowModal with the model given to both the
        /// presenter and the form.
        /// </summary>
        public HL7MessagePlayerOptionPresenter ShowHL7MessagePlayerOption(Form owner, HL7MessagePlayerOptionModel data)
        {
            var presenter = new HL7MessagePlayerOptionPresenter(data);
            // The form gets the same model object as the presenter, so both read and write one
            // instance.
            var form = new HL7MessagePlayerOption(presenter) {MessagePlayerOptionModel = data};
            // The argument is true only when the running application code is HL7MessageReplayer,
            // and the form sets its controls' visibility from that flag.
            form.SetControlsVisibility(ApplicationContext.Instance.ApplicationCode == ApplicationCode.HL7MessageReplayer);
            form.ShowModal(owner);
            return presenter;
        }


        /// <summary>
        /// Builds the distribution fields control and places it in the filter selector.
        /// </summary>
        public DataDistributionFieldsControlPresenter ShowDataDistributionFieldsControl(LogFilterSelectorControl master)
        {
            var presenter = new DataDistributionFieldsControlPresenter();
            var control = new DataDistributionFieldsControl(presenter);
            master.AddControlToDistributionFields(control);
            return presenter;
        }

        /// <summary>
        /// Overload for the data element control: the same presenter type as the rules overload,
        /// but the control has the preprocessor enabled.
        /// </summary>
        public GeneratorSettingsHL7ControlPresenter ShowGeneratorSettingsControl(LogDataElementControl view)
        {
            var presenter = new GeneratorSettingsHL7ControlPresenter();
            var control = new GeneratorSettingsControl(presenter)
            {
                PreprocessorEnabled = true
            };
            view.AddControlToGeneratorSettings(control);
            return presenter;
        }

        /// <summary>
        /// Overload for the generator rules: the preprocessor is off and IsMessageMaker is set,
        /// which the data element overload leaves at the control's default.
        /// </summary>
        public GeneratorSettingsHL7ControlPresenter ShowGeneratorSettingsControl(MessageGeneratorRulesControl view)
        {
            var presenter = new GeneratorSettingsHL7ControlPresenter();
            var control = new GeneratorSettingsControl(presenter)
            {
                PreprocessorEnabled = false,
                IsMessageMaker = true
            };

            view.AddControlToGeneratorSettings(control);
            return presenter;
        }

        /// <summary>
        /// Opens the transformation form through ShowModal for one comparison entry.
        /// </summary>
        public MessageGapAnalysisTransformationPresenter ShowMessageGapAnalysisTransformation(Form owner,
            HL7MessageComparisonEntry data)
        {
            var presenter = new MessageGapAnalysisTransformationPresenter(data);
            var form = new MessageGapAnalysisTransformation(presenter);
            form.ShowModal(owner);
            return presenter;
        }

        /// <summary>
        /// Opens the gap analysis options through ShowModal; both the model and the options section
        /// go to the presenter.
        /// </summary>
        public MessageGapAnalysisOptionPresenter ShowMessageGapAnalysisOption(Form owner,
            MessageGapAnalysisConfigModel data, MessageComparisonOptionsSection section)
        {
            var presenter = new MessageGapAnalysisOptionPresenter(data, section);
            var form = new MessageGapAnalysisOption(presenter);
            form.ShowModal(owner);
            return presenter;
        }

        /// <summary>
        /// The hint label goes to the presenter and the side goes to the host, which decides where
        /// the selector is placed.
        /// </summary>
        public FileSelectorControlPresenter ShowFileSelectorControl(MessageGapAnalysisControl owner,
            HL7MessageDifferenceSide side, string hintLabel)
        {
            var presenter = new FileSelectorControlPresenter(hintLabel);
            var control = new FileSelectorControl(presenter);
            owner.AddFileSelectorControl(control, side);
            return presenter;
        }

        /// <summary>
        /// Builds the validation control and adds it to the validation form.
        /// </summary>
        internal HL7MessageValidationControlPresenter ShowHL7MessageValidationControl(HL7MessageValidation owner)
        {
            var presenter = new HL7MessageValidationControlPresenter();
            var control = new HL7MessageValidationControl(presenter);
            owner.AddHL7MessageValidationControl(control);
            return presenter;
        }

        /// <summary>
        /// Standalone message structure window, 640 by 768 at first and at least 400 by 300; the
        /// overload below embeds the same control in the editor instead.
        /// </summary>
        internal MessageStructureControlPresenter ShowMessageStructure(Form owner)
        {
            var presenter = new MessageStructureControlPresenter();
            var control = new MessageStructureControl(presenter);
            var form =
                new GenericDialog
                {
                    MinimizeBox = true,
                    MaximizeBox = true,
                    Size = new System.Drawing.Size(640, 768),
                    MinimumSize = new System.Drawing.Size(400, 300)
                };

            // The chained assignment gives DefaultTitle and Text the same resource string.
            form.DefaultTitle = form.Text = ResourceUtil.GetResource(Resources.Resource.ResourceManager,
                "lblMessageStructureControl_TitleEmpty");
            form.AddControl(control);
            form.Show(owner);
            return presenter;
        }

        /// <summary>
        /// Embeds the structure control in the message editor instead of opening a dialog.
        /// </summary>
        internal MessageStructureControlPresenter ShowMessageStructure(MessageEditorControl messageEditorControl)
        {
            var presenter = new MessageStructureControlPresenter();
            var control = new MessageStructureControl(presenter);
            messageEditorControl.AddMessageStructureControl(control);
            return presenter;
        }

        /// <summary>
        /// Message list for the editor with drag and drop on and the other list settings left at
        /// their defaults.
        /// </summary>
        internal LogMessageListControlPresenter ShowMessageList(MessageEditorControl messageEditorControl)
        {
            var presenter = new LogMessageListControlPresenter();
            var control = new LogMessageListControl(presenter)
            {
                DragDropAvailable = true
            };
            messageEditorControl.AddMessageListControl(control);
            return presenter;
        }

        /// <summary>
        /// Builds the validation control and adds it to the message editor.
        /// </summary>
        internal MessageValidationControlPresenter ShowMessageValidation(MessageEditorControl messageEditorControl)
        {
            var presenter = new MessageValidationControlPresenter();
            var control = new MessageValidationControl(presenter);
            messageEditorControl.AddMessageValidationControl(control);
            return presenter;
        }

        /// <summary>
        /// Builds the data filter control and adds it to the message editor.
        /// </summary>
        internal DataFilterControlPresenter ShowDataFilter(MessageEditorControl messageEditorControl)
        {
            var presenter = new DataFilterControlPresenter();
            var control = new DataFilterControl(presenter);
            messageEditorControl.AddDataFilterControl(control);
            return presenter;
        }

        /// <summary>
        /// Builds the data order control and adds it to the message editor.
        /// </summary>
        internal DataOrderControlPresenter ShowDataOrder(MessageEditorControl messageEditorControl)
        {
            var presenter = new DataOrderControlPresenter();
            var control = new DataOrderControl(presenter);
            messageEditorControl.AddDataOrderControl(control);
            return presenter;
        }

        /// <summary>
        /// Opens the message editor in a resizable 1024 by 768 dialog with a minimum of 800 by 600;
        /// the title is set through Text in the initializer rather than through UpdateHeaderText.
        /// </summary>
        public MessageEditorControlPresenter ShowMessageEditor(Form owner)
        {
            var presenter = new MessageEditorControlPresenter();
            var control = new MessageEditorControl(presenter);
            var form =
                new GenericDialog
                {
                    MinimizeBox = true,
                    MaximizeBox = true,
                    Size = new System.Drawing.Size(1024, 768),
                    MinimumSize = new System.Drawing.Size(800, 600),
                    Text = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageEditorControl_TitleEmpty")
                };
            form.AddControl(control);
            form.Show(owner);
            return presenter;
        }

        /// <summary>
        /// Opens gap analysis in a dialog with the same size, limits and title handling as the
        /// message editor.
        /// </summary>
        public MessageGapAnalysisControlPresenter ShowMessageGapAnalysis(Form owner)
        {
            var presenter = new MessageGapAnalysisControlPresenter();
            var control = new MessageGapAnalysisControl(presenter);
            var form =
                new GenericDialog
                {
                    MinimizeBox = true,
                    MaximizeBox = true,
                    Size = new System.Drawing.Size(1024, 768),
                    MinimumSize = new System.Drawing.Size(800, 600),
                    Text = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageGapAnalysisControl_TitleEmpty")
                };

            form.AddControl(control);
            form.Show(owner);
            return presenter;
        }

        /// <summary>
        /// Opens the maker form modeless; when owner is null it falls back to the parameterless
        /// Show, so the form opens with no owner.
        /// </summary>
        public HL7MessageMakerPresenter ShowHL7MessageMaker(Form owner, HL7MessageMakerModel data)
        {
            var presenter = new HL7MessageMakerPresenter(data);
            var form = new HL7MessageMaker(presenter);
            if (owner != null)
                form.Show(owner);
            else
                form.Show();
            return presenter;
        }

        /// <summary>
        /// Opens the validation form modeless, with the same null owner fallback as the maker.
        /// </summary>
        public HL7MessageValidationPresenter ShowHL7MessageValidation(Form owner)
        {
            var presenter = new HL7MessageValidationPresenter();
            var form = new HL7MessageValidation(presenter);
            if (owner != null)
                form.Show(owner);
            else
                form.Show();
            return presenter;
        }

        /// <summary>
        /// The player's model is created here, so callers supply only the owner and the title; the
        /// dialog has a fixed minimum of 800 by 600 and handles a null owner like the maker does.
        /// </summary>
        public HL7MessagePlayerControlPresenter ShowHL7MessagePlayer(Form owner, string title)
        {
            var presenter = new HL7MessagePlayerControlPresenter(new HL7MessagePlayerModel());
            var control = new HL7MessagePlayerControl(presenter);
            var form =
                new GenericDialog
                {
                    MaximizeBox = true,
                    MinimizeBox = true,
                    Text = title,
                    Size = new System.Drawing.Size(800, 600),
                    MinimumSize = new System.Drawing.Size(800, 600)
                };
            form.AddControl(control);
            if (owner != null)
                form.Show(owner);
            else
                form.Show();
            return presenter;
        }

        /// <summary>
        /// Opens the web service configuration through ShowModal with the given model.
        /// </summary>
        public ConfigureWebServicePresenter ShowConfigureWebService(Form owner, ConfigureWebServiceModel data)
        {
            var presenter = new ConfigureWebServicePresenter(data);
            var form = new ConfigureWebService(presenter);
            form.ShowModal(owner);
            return presenter;
        }

        /// <summary>
        /// Opens the web service statistics through ShowModal with the given model.
        /// </summary>
        public WebServiceStatisticsPresenter ShowWebServiceStatistics(Form owner, WebServiceStatisticsModel data)
        {
            var presenter = new WebServiceStatisticsPresenter(data);
            var form = new WebServiceStatistics(presenter);
            form.ShowModal(owner);
            return presenter;
        }

        /// <summary>
        /// Opens license management through ShowModal; it takes the same model type as the
        /// configuration form.
        /// </summary>
        public ManageWebServiceLicensePresenter ShowManageWebServiceLicense(Form owner,
            ConfigureWebServiceModel data)
        {
            var presenter = new ManageWebServiceLicensePresenter(data);
            var form = new ManageWebServiceLicense(presenter);
            form.ShowModal(owner);
            return presenter;
        }

        /// <summary>
        /// Opens editor options through ShowModal; the option pages are added by the Show methods
        /// further down that take a MessageEditorOption.
        /// </summary>
        public MessageEditorOptionPresenter ShowMessageEditorOption(Form owner)
        {
            var presenter = new MessageEditorOptionPresenter();
            var form = new MessageEditorOption(presenter);
            form.ShowModal(owner);
            return presenter;
        }

        /// <summary>
        /// Opens the generator in a resizable dialog titled from resources, with the same null
        /// owner fallback as the maker.
        /// </summary>
        public MessageGeneratorControlPresenter ShowHL7MessageGenerator(Form owner)
        {
            var presenter = new MessageGeneratorControlPresenter();
            var control = new MessageGeneratorControl(presenter);
            var dialogTitle = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "ttlHL7MessageGenerator_DefaultTitle");
            var form =
                new GenericDialog
                {
                    MaximizeBox = true,
                    MinimizeBox = true,
                    Text = dialogTitle,
                    Size = new System.Drawing.Size(1024, 768),
                    MinimumSize = new System.Drawing.Size(800, 600)
                };
            form.AddControl(control);
            if (owner != null)
                form.Show(owner);
            else
                form.Show();
            return presenter;
        }

        /// <summary>
        /// Builds the control and passes it to the caller's delegate, which places it, so this
        /// method needs no host type; the delegate is invoked once before the presenter is
        /// returned, and a null delegate throws NullReferenceException.
        /// </summary>
        public MessageConformanceSummaryControlPresenter ShowMessageConformanceSummaryControl(Action<MessageConformanceSummaryControl> addControlToHost)
        {
            var presenter = new MessageConformanceSummaryControlPresenter();
            var control = new MessageConformanceSummaryControl(presenter);
            addControlToHost(control);
            return presenter;
        }

        /// <summary>
        /// Overload for the message selection form, matching the message maker overload above.
        /// </summary>
        internal TriggerEventListControlPresenter ShowTriggerEventListControl(SelectMessage view)
        {
            var presenter = new TriggerEventListControlPresenter();
            var control = new TriggerEventListControl(presenter);
            view.AddControlTriggerEventList(control);
            return presenter;
        }

        /// <summary>
        /// Adds the delimiters page to the editor options form.
        /// </summary>
        internal MessageDelimitersOptionControlPresenter ShowMessageDelimitersOption(MessageEditorOption view)
        {
            var presenter = new MessageDelimitersOptionControlPresenter();
            var control = new MessageDelimitersOptionControl(presenter);
            view.AddMessageDelimitersOption(control);
            return presenter;
        }

        /// <summary>
        /// Adds the search and filter page to the editor options form.
        /// </summary>
        internal SearchAndFilterConfigurationControlPresenter ShowSearchAndFilterConfiguration(MessageEditorOption view)
        {
            var presenter = new SearchAndFilterConfigurationControlPresenter();
            var control = new SearchAndFilterConfigurationControl(presenter);
            view.AddSearchAndFilterConfiguration(control);
            return presenter;
        }

        /// <summary>
        /// Adds the de-identification page to the editor options form.
        /// </summary>
        internal DeIdentificationConfigurationControlPresenter ShowDeIdentificationConfiguration(MessageEditorOption view)
        {
            var presenter = new DeIdentificationConfigurationControlPresenter();
            var control = new DeIdentificationConfigurationControl(presenter);
            view.AddDeIdentificationConfiguration(control);
            return presenter;
        }

        /// <summary>
        /// Adds the rules control to the generator.
        /// </summary>
        internal MessageGeneratorRulesControlPresenter ShowMessageGeneratorRules(MessageGeneratorControl messageGeneratorControl)
        {
            var presenter = new MessageGeneratorRulesControlPresenter();
            var control = new MessageGeneratorRulesControl(presenter);
            messageGeneratorControl.AddMessageGeneratorRulesControl(control);
            return presenter;
        }

        /// <summary>
        /// Template list for the generator: drag and drop on, no save action, and editable text,
        /// unlike the generated list below.
        /// </summary>
        internal LogMessageListControlPresenter ShowMessageTemplateControl(MessageGeneratorControl messageGeneratorControl)
        {
            var presenter = new LogMessageListControlPresenter();
            var control = new LogMessageListControl(presenter)
            {
                DragDropAvailable = true,
                SaveResultAvailable = false,
                TextReadOnly = false
            };
            messageGeneratorControl.AddMessageTemplateControl(control);
            return presenter;
        }

        /// <summary>
        /// Generated output list: read-only, no save action, no drag and drop, and an empty
        /// NoMessageLoadedText so nothing is shown when no message is loaded.
        /// </summary>
        internal LogMessageListControlPresenter ShowGeneratedMessageControl(MessageGeneratorControl messageGeneratorControl)
        {
            var presenter = new LogMessageListControlPresenter();
            var control = new LogMessageListControl(presenter)
            {
                SaveResultAvailable = false,
                TextReadOnly = true,
                NoMessageLoadedText = string.Empty
            };
            messageGeneratorControl.AddGeneratedMessageControl(control);
            return presenter;
        }
        /// <summary>
        /// Opens the generator options through ShowModal in a dialog of 600 by 400 whose minimum
        /// equals its starting size, so it can grow but not shrink.
        /// </summary>
        internal MessageGeneratorOptionsControlPresenter ShowMessageGeneratorOptions(Form owner)
        {
            var presenter = new MessageGeneratorOptionsControlPresenter();
            var control = new MessageGeneratorOptionsControl(presenter);
            var dialogTitle = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "ttlHL7MessageGeneratorOptions_DefaultTitle");
            var form =
                new GenericDialog
                {
                    Text = dialogTitle,
                    Size = new System.Drawing.Size(600, 400),
                    MinimumSize = new System.Drawing.Size(600, 400)
                };
            form.AddControl(control);
            form.ShowModal(owner);
            return presenter;
        }

    }
        #endregion
    }

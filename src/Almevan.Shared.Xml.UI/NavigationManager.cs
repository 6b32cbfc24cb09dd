/*
 * Builds the application's editor windows and their inner panels in a presenter-first way. Each
 * Show method creates a new presenter, builds the view around it, and then does one of two things.
 * It either passes the view to a host control's Add or Show method, or places it in a new
 * GenericDialog that is shown without blocking. It then returns the presenter so the caller can
 * drive the view. The class keeps no state except the shared Instance, so each call creates its
 * own presenter and view pair. Methods for nested panels take the host control as an argument, so
 * that host must already exist. CreateElementDialog is the only window shown modally; its result
 * is read after it closes.
 */
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Xml.UI.Presentation;
using System.Windows.Forms;

namespace Almevan.Shared.Xml.UI
{
    /// <summary>
    /// NavigationManager is used to easily display controls without having to know any low level information on their implementations.
    /// This singleton will create a new instance of the wanted dialog each time it displays a control and provides back to the caller the
    /// Presenter. This allows each control or dialog to have a new instance of each presenter of the trigger control instead of sharing the same
    /// instance.
    /// </summary>
    public class NavigationManager
    {
        #region ctor, Attributs and Properties
        /// <summary>
        /// Defines the NavigationManager's singleton, created on first access.
        /// </summary>
        private static NavigationManager _instance = null;

        /// <summary>
        /// Lock used while creating the singleton.
        /// </summary>
        private static readonly object padlock = new object();

        /// <summary>
        /// The Singleton's constructor is protected to prevent direct instantiation
        /// by calling code.
        /// </summary>
        protected NavigationManager()
        {
        }

        /// <summary>
        /// Gets the singleton
        /// Used as property needed since Singleton could be null
        /// </summary> 
        public static NavigationManager Instance
        {
            // Uses double-checked locking: the instance is created lazily on the first read of
            // Instance, not when the type loads.
            get
            {
                // This first check runs without the lock, so reads after creation never wait on
                // padlock.
                if (_instance == null)
                {
                    // Only one thread at a time gets past this point, so two threads that both saw
                    // null are serialized here.
                    lock (padlock)
                    {
                        // A thread that waited on the lock while another thread created the
                        // instance sees a non-null value here and skips creation, so the
                        // constructor runs once.
                        if (_instance == null)
                        {
                            _instance = new NavigationManager();
                        }
                    }
                }
                return _instance;
            }
        }
        #endregion

        #region Navigate methods
        /// <summary>
        /// Show SpecificationDefinitionDetailControl
        /// </summary>
        internal SpecificationDefinitionDetailControlPresenter ShowSpecificationDefinitionDetailControl(ProfileEditorControl profileEditorControl)
        {
            // The presenter is created first because the view's constructor takes it. A new one is
            // made per call, so two detail controls never share presenter state.
            SpecificationDefinitionDetailControlPresenter presenter = new SpecificationDefinitionDetailControlPresenter();
            SpecificationDefinitionDetailControl specificationDefinitionDetailControl = new SpecificationDefinitionDetailControl(presenter);
            // Nothing is shown here. The profile editor's Add method decides where the detail
            // control goes; this method only wires the view and presenter together.
            profileEditorControl.AddSpecificationDefinitionDetailControl(specificationDefinitionDetailControl);
            return presenter;
        }

        /// <summary>
        /// Show SpecificationDefinitionDetailControl
        /// </summary>
        internal SpecificationDefinitionDetailControlPresenter ShowSpecificationDefinitionDetailControl(ItemEditorControl itemEditorControl)
        {
            // Same steps as the profile editor overload. Only the host that receives the control
            // differs.
            SpecificationDefinitionDetailControlPresenter presenter = new SpecificationDefinitionDetailControlPresenter();
            SpecificationDefinitionDetailControl specificationDefinitionDetailControl = new SpecificationDefinitionDetailControl(presenter);
            itemEditorControl.AddSpecificationDefinitionDetailControl(specificationDefinitionDetailControl);
            return presenter;
        }

        /// <summary>
        /// Show ItemEditorControl
        /// </summary>
        internal ItemEditorControlPresenter ShowItemEditor(Form parentForm)
        {
            ItemEditorControlPresenter presenter = new ItemEditorControlPresenter();
            ItemEditorControl itemEditorControl = new ItemEditorControl(presenter);
            // Each call creates a new GenericDialog, so calling this twice opens two independent
            // item editor windows, each with its own presenter.
            GenericDialog dlg = new GenericDialog();
            dlg.MaximizeBox = true;
            dlg.MinimizeBox = true;
            // The initial size is 1024 by 768. Unlike the profile, message and filter editors, no
            // MinimumSize is set, so the user can shrink the window freely.
            dlg.Size = new System.Drawing.Size(1024, 768);
            dlg.AddControl(itemEditorControl);
            // Show is modeless, so it returns at once and the presenter is handed back while the
            // window is still open. parentForm becomes the owner, so the window stays above it and
            // closes with it.
            dlg.Show(parentForm);
            return presenter;
        }

        /// <summary>
        /// Show SchematronDetailControl
        /// </summary>
        internal SchematronDetailControlPresenter ShowSchematronDetail(SchematronEditorControl schematronEditorControl)
        {
            SchematronDetailControlPresenter presenter = new SchematronDetailControlPresenter();
            SchematronDetailControl schematronDetailControl = new SchematronDetailControl(presenter);
            // The detail view goes to the editor's AddSchematronEditorControl method. The editor
            // then hosts the detail control, and the caller keeps the returned presenter.
            schematronEditorControl.AddSchematronEditorControl(schematronDetailControl);
            return presenter;
        }

        /// <summary>
        /// Show SchematronEditorControl
        /// </summary>
        internal SchematronEditorControlPresenter ShowSchematronEditor(Form parentForm)
        {
            SchematronEditorControlPresenter presenter = new SchematronEditorControlPresenter();
            SchematronEditorControl schematronEditorControl = new SchematronEditorControl(presenter);
            // Same window setup as the item editor: a new dialog per call, resizable through its
            // maximize and minimize boxes, with no minimum size.
            GenericDialog dlg = new GenericDialog();
            dlg.MaximizeBox = true;
            dlg.MinimizeBox = true;
            dlg.Size = new System.Drawing.Size(1024, 768);
            dlg.AddControl(schematronEditorControl);
            // Modeless, like the other editor windows, so the returned presenter drives a window
            // that is already visible.
            dlg.Show(parentForm);
            return presenter;
        }

        /// <summary>
        /// Show ItemHierarchyControl
        /// </summary>
        internal ItemHierarchyControlPresenter ShowItemHierarchy(Form parentForm)
        {
            ItemHierarchyControlPresenter presenter = new ItemHierarchyControlPresenter();
            ItemHierarchyControl itemHierarchyControl = new ItemHierarchyControl(presenter);
            GenericDialog dlg = new GenericDialog();
            // The hierarchy dialog keeps GenericDialog's default size and box settings, unlike the
            // editor windows, which set them explicitly.
            dlg.AddControl(itemHierarchyControl);
            dlg.Show(parentForm);
            return presenter;
        }

        /// <summary>
        /// Display CreateElementDialog
        /// </summary>
        internal CreateElementDialogResult ShowCreateElementDialog(Form parentForm, CreateElementDialogArgs args, string title)
        {
            // The caller's args go straight into the dialog constructor. The title is set before
            // showing, so it appears from the first paint.
            CreateElementDialog dlg = new CreateElementDialog(args);
            dlg.Text = title;
            // ShowDialog blocks until the user closes the dialog. Its DialogResult return value is
            // not examined here.
            dlg.ShowDialog(parentForm);
            // The result is built from the dialog's state after it closes. Any interpretation of
            // which button was used is left to CreateDialogResult.
            return dlg.CreateDialogResult();
        }

        /// <summary>
        /// Show SearchResultsControl
        /// </summary>
        internal SearchResultsControlPresenter ShowSearchResultsControl(ItemEditorControl itemEditorControl)
        {
            // All three SearchResultsControl overloads build their presenter with the same
            // argument, 100. Only the host that receives the control differs between them.
            SearchResultsControlPresenter presenter = new SearchResultsControlPresenter(100);
            SearchResultsControl searchResultsControl = new SearchResultsControl(presenter);
            itemEditorControl.AddSearchResultsControl(searchResultsControl);
            return presenter;
        }

        /// <summary>
        /// Show SearchResultsControl
        /// </summary>
        internal SearchResultsControlPresenter ShowSearchResultsControl(ProfileEditorControl profileEditorControl)
        {
            SearchResultsControlPresenter presenter = new SearchResultsControlPresenter(100);
            SearchResultsControl searchResultsControl = new SearchResultsControl(presenter);
            profileEditorControl.AddSearchResultsControl(searchResultsControl);
            return presenter;
        }

        /// <summary>
        /// Show the find replace box.
        /// </summary>
        internal MessageFindReplacePresenter ShowMessageFindReplace(Form parentForm, MessageFindReplaceModel data, bool replaceEnabled)
        {
            // The presenter wraps the caller's model object. The dialog receives that presenter
            // rather than the model, so both find and replace actions go through the presenter.
            MessageFindReplacePresenter messageFindReplacePresenter = new MessageFindReplacePresenter(data);
            MessageFindReplace dlg = new MessageFindReplace(messageFindReplacePresenter);
            // ReplaceEnabled is set before Show so the dialog opens in find-only or
            // find-and-replace mode as the caller asked.
            dlg.ReplaceEnabled = replaceEnabled;
            dlg.Show(parentForm);

            // The dialog is modeless, so the caller gets the presenter back while the find and
            // replace window stays open.
            return messageFindReplacePresenter;
        }

        /// <summary>
        /// Show SearchResultsControl
        /// </summary>
        internal SearchResultsControlPresenter ShowSearchResultsControl(SchematronEditorControl schematronEditorControl)
        {
            // Overload for the schematron editor. Same 100 argument and same view construction as
            // the other two.
            SearchResultsControlPresenter presenter = new SearchResultsControlPresenter(100);
            SearchResultsControl searchResultsControl = new SearchResultsControl(presenter);
            schematronEditorControl.AddSearchResultsControl(searchResultsControl);
            return presenter;
        }

        /// <summary>
        /// Show Message List Control
        /// </summary>
        internal MessageListControlPresenter ShowMessageList(MessageEditorControl messageEditorControl)
        {
            MessageListControlPresenter presenter = new MessageListControlPresenter();
            MessageListControl messageListControl = new MessageListControl(presenter);
            // The message editor's list turns on both ReplaceEnabled and ExpandFirstNode. The list
            // placed in MessageFilterControl leaves both at the control's defaults.
            messageListControl.ReplaceEnabled = true;
            messageListControl.ExpandFirstNode = true;
            // Both flags are set before the control is handed to the editor, so they are in place
            // when the editor first shows the list.
            messageEditorControl.AddMessageListControl(messageListControl);
            return presenter;
        }

        /// <summary>
        /// Show Message Validation Control
        /// </summary>
        internal MessageValidationControlPresenter ShowMessageValidation(MessageEditorControl messageEditorControl)
        {
            // The validation panel gets its own presenter, separate from the message list
            // presenter created for the same editor.
            MessageValidationControlPresenter presenter = new MessageValidationControlPresenter();
            MessageValidationControl messageValidationControl = new MessageValidationControl(presenter);
            messageEditorControl.AddMessageValidationControl(messageValidationControl);
            return presenter;
        }

        /// <summary>
        /// Show Message Filter Control's List Control
        /// </summary>
        internal MessageListControlPresenter ShowMessageList(MessageFilterControl messageFilterControl)
        {
            // Unlike the message editor's list, no flags are set here, so the filter view uses
            // MessageListControl's default behavior.
            MessageListControlPresenter presenter = new MessageListControlPresenter();
            MessageListControl messageListControl = new MessageListControl(presenter);
            messageFilterControl.AddMessageListControl(messageListControl);
            return presenter;
        }

        /// <summary>
        /// Show Message Filter Control's Data Filter Control
        /// </summary>
        internal DataFilterControlPresenter ShowDataFilter(MessageFilterControl messageFilterControl)
        {
            // One of four panels placed in MessageFilterControl: list, data filter, report field
            // and report. Each has a presenter returned to the caller separately.
            DataFilterControlPresenter presenter = new DataFilterControlPresenter();
            DataFilterControl dataFilterControl = new DataFilterControl(presenter);
            messageFilterControl.AddDataFilterControl(dataFilterControl);
            return presenter;
        }

        /// <summary>
        /// Show Message Filter Control's Report Field Control
        /// </summary>
        internal ReportFieldControlPresenter ShowReportField(MessageFilterControl messageFilterControl)
        {
            // Returns a separate presenter from the data filter one, so the two panels keep
            // independent state inside the same filter control.
            ReportFieldControlPresenter presenter = new ReportFieldControlPresenter();
            ReportFieldControl reportFieldControl = new ReportFieldControl(presenter);
            messageFilterControl.AddReportFieldControl(reportFieldControl);
            return presenter;
        }

        /// <summary>
        /// Show Message Filter Control's Report Control
        /// </summary>
        internal ReportControlPresenter ShowReport(MessageFilterControl messageFilterControl)
        {
            // The last of the filter control's panels. As with the others, the host's Add method
            // decides where it goes.
            ReportControlPresenter presenter = new ReportControlPresenter();
            ReportControl reportControl = new ReportControl(presenter);
            messageFilterControl.AddReportControl(reportControl);
            return presenter;
        }

        /// <summary>
        /// Show De-Identifier Control's De-Identification Settings Control
        /// </summary>
        internal DeIdentificationSettingsControlPresenter ShowDeIdentificationSettings(DeIdentifierControl deIdentifierControl)
        {
            // The settings panel created here is the host that ShowGeneratorSettings expects, so
            // it must exist before that method is called.
            DeIdentificationSettingsControlPresenter presenter = new DeIdentificationSettingsControlPresenter();
            DeIdentificationSettingsControl deIdentificationSettingsControl = new DeIdentificationSettingsControl(presenter);
            deIdentifierControl.AddDeIdentificationSettingsControl(deIdentificationSettingsControl);
            return presenter;
        }

        /// <summary>
        /// Show De-Identification Settings Control's Generator Settings Control
        /// </summary>
        internal GeneratorSettingsXmlControlPresenter ShowGeneratorSettings(DeIdentificationSettingsControl deIdentificationSettingsControl)
        {
            GeneratorSettingsXmlControlPresenter presenter = new GeneratorSettingsXmlControlPresenter();
            GeneratorSettingsXmlControl generatorSettingsXmlControl = new GeneratorSettingsXmlControl(presenter);
            // The preprocessor is switched on before the control is added. The XML field controls
            // from ShowGeneratorSettingsXmlField are later placed into this control.
            generatorSettingsXmlControl.PreprocessorEnabled = true;
            deIdentificationSettingsControl.AddGeneratorSettingsControl(generatorSettingsXmlControl);
            return presenter;
        }

        /// <summary>
        /// Show De-Identifier Control's Message List Control
        /// </summary>
        internal MessageListControlPresenter ShowMessageListBefore(DeIdentifierControl deIdentifierControl)
        {
            MessageListControlPresenter presenter = new MessageListControlPresenter();
            MessageListControl messageListControl = new MessageListControl(presenter);
            // Page navigation is turned off for the de-identifier's before list.
            // ShowMessageListAfter does the same for the after list.
            messageListControl.PageNavigationAvailable = false;
            deIdentifierControl.AddMessageListControlBefore(messageListControl);
            return presenter;
        }

        /// <summary>
        /// Show De-Identifier Control's Message List Control
        /// </summary>
        internal MessageListControlPresenter ShowMessageListAfter(DeIdentifierControl deIdentifierControl)
        {
            // Identical to ShowMessageListBefore except for the host method, so both panes get
            // separate presenters with paging turned off.
            MessageListControlPresenter presenter = new MessageListControlPresenter();
            MessageListControl messageListControl = new MessageListControl(presenter);
            messageListControl.PageNavigationAvailable = false;
            deIdentifierControl.AddMessageListControlAfter(messageListControl);
            return presenter;
        }

        /// <summary>
        /// Show Generator Settings Control's Generator Settings Xml Field Control
        /// </summary>
        internal GeneratorSettingsXmlFieldControlPresenter ShowGeneratorSettingsXmlField(GeneratorSettingsXmlControl generatorSettingsXmlControl)
        {
            GeneratorSettingsXmlFieldControlPresenter presenter = new GeneratorSettingsXmlFieldControlPresenter();
            GeneratorSettingsXmlFieldControl generatorSettingsXmlFieldControl = new GeneratorSettingsXmlFieldControl(presenter);
            // The field control is passed to the host's ShowGeneratorSettings method. That method
            // belongs to GeneratorSettingsXmlControl and is not the one in this class.
            generatorSettingsXmlControl.ShowGeneratorSettings(generatorSettingsXmlFieldControl);
            return presenter;
        }

        /// <summary>
        /// Show ProfileEditorControl
        /// </summary>
        public ProfileEditorControlPresenter ShowProfileEditor(Form owner, bool allowFileManagement)
        {
            ProfileEditorControlPresenter presenter = new ProfileEditorControlPresenter();
            ProfileEditorControl profileEditorControl = new ProfileEditorControl(presenter);
            // Menu visibility follows allowFileManagement. It is applied before the control is
            // placed in the dialog.
            profileEditorControl.SetMenuVisibility(allowFileManagement);

            GenericDialog dlg = new GenericDialog();
            dlg.MaximizeBox = true;
            dlg.MinimizeBox = true;
            dlg.Size = new System.Drawing.Size(1024, 768);
            // MinimumSize of 800 by 768-style limits here is 800 by 600, which keeps the user from
            // shrinking the profile editor below that size.
            dlg.MinimumSize = new System.Drawing.Size(800, 600);
            dlg.AddControl(profileEditorControl);

            // The owner is optional. With null, the dialog opens as an unowned top-level window
            // instead of being passed a null owner.
            if (owner != null)
                dlg.Show(owner);
            else
                dlg.Show();

            return presenter;
        }

        /// <summary>
        /// Show MessageEditorControl
        /// </summary>
        public MessageEditorControlPresenter ShowMessageEditor(Form owner, bool allowFileManagement, bool allowProfileManagement)
        {
            MessageEditorControlPresenter presenter = new MessageEditorControlPresenter();
            // The object initializer sets both availability flags before the control is added to
            // the dialog, so they are in effect from the first display.
            MessageEditorControl messageEditorControl = new MessageEditorControl(presenter)
            {
                FileManagementAvailable = allowFileManagement,
                ProfileManagementAvailable = allowProfileManagement
            };

            GenericDialog dlg = new GenericDialog();
            dlg.MaximizeBox = true;
            dlg.MinimizeBox = true;
            dlg.Size = new System.Drawing.Size(1024, 768);
            dlg.MinimumSize = new System.Drawing.Size(800, 600);
            dlg.AddControl(messageEditorControl);
            // Only the message editor sets a window title, read from the resource key
            // lblMessageEditorControl_TitleEmpty through ResourceUtil.
            dlg.Text = Almevan.Shared.Util.ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageEditorControl_TitleEmpty");

            // Same owner handling as ShowProfileEditor: shown owned when an owner is given,
            // otherwise unowned.
            if (owner != null)
                dlg.Show(owner);
            else
                dlg.Show();

            return presenter;
        }

        /// <summary>
        /// Show MessageFilterControl
        /// </summary>
        public MessageFilterControlPresenter ShowMessageFilter(Form parentForm)
        {
            // The presenter is returned after the dialog is shown. Its four panels are expected to
            // come from the ShowMessageList, ShowDataFilter, ShowReportField and ShowReport
            // overloads that take a MessageFilterControl.
            MessageFilterControlPresenter presenter = new MessageFilterControlPresenter();
            MessageFilterControl messageFilterControl = new MessageFilterControl(presenter);
            GenericDialog dlg = new GenericDialog();

            dlg.MaximizeBox = true;
            dlg.MinimizeBox = true;
            dlg.Size = new System.Drawing.Size(1024, 768);
            dlg.MinimumSize = new System.Drawing.Size(800, 600);
            dlg.AddControl(messageFilterControl);
            // Unlike ShowProfileEditor and ShowMessageEditor, parentForm goes straight to Show
            // with no branch for a null owner.
            dlg.Show(parentForm);

            return presenter;
        }
        #endregion
    }
}

/*
 * Creates and shows the application's forms and hosted controls, one method per screen or
 * sub-control. Each Show method first builds the presenter, passes it to a new view, and then does
 * one of three things: shows the view through ShowModal, opens it with Show, or hands it to a host
 * control or callback. Most methods return that presenter; a few return a dialog result, a flag or
 * nothing. The class is a lazily created singleton reached through Instance. Its methods keep no
 * state between calls, so each call makes a new presenter and view.
 */
using System;
using Almevan.Shared.UI.Presentation;
using System.Windows.Forms;
using Almevan.ServerAdapter;
using Almevan.Shared.UI.Util;
using System.Drawing;
using Almevan.Shared.Util;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Serves as the entry point for the presentation layer of the Shared UI project.
    /// </summary>
    /// <remarks>
    /// In Almevan projects, the Model/View/Presenter (MVP) pattern is used to manage the presentation layer.
    /// Each form has a corresponding presenter class, which mediates between the view (form) and the model 
    /// (business logic).
    /// 
    /// NavigationManager implements the singleton pattern, so the only instance of it can be accessed at:
    ///     NavigationManager.Instance
    /// Methods named "Show*" are used to create and show forms on the screen. "Show*" methods typically take
    /// parameters such as:
    ///     * "owner" - the form which is the "owner" of a child (modal) form
    ///     * "data" - the model (business logic classes) object to be presented in the form
    /// Each "Show*" method returns the presenter object for the form which was shown. This object contains 
    /// public properties which can be used to retrieve updated model data after the user closes the form.
    /// </remarks>
    public partial class NavigationManager
    {
		#region Private Fields

		/// <summary>
		/// Lock object used only while creating the single instance.
		/// </summary>
		private static readonly object padlock = new object();

		#endregion

		#region Singleton Pattern

		/// <summary>
		/// Created on the first read of Instance and not replaced afterwards.
		/// </summary>
		private static NavigationManager _instance;
		public static NavigationManager Instance
		{
			get
			{
				// The outer check skips the lock once the instance exists. The inner check, inside
				// the lock, stops two threads that both saw null from each creating an instance.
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

		/// <summary>
		/// Protected, so code outside the class and its subclasses must go through Instance.
		/// </summary>
		protected NavigationManager()
		{
		}

		#endregion

		#region Network Connection Editor

		public NetworkConnectionEditorPresenter ShowNetworkConnectionEditor(Form owner, string selectedConnectionId)
		{
			// The selected connection id goes to the presenter; the view receives only the
			// presenter.
			NetworkConnectionEditorPresenter presenter = new NetworkConnectionEditorPresenter(selectedConnectionId);
			NetworkConnectionEditor view = new NetworkConnectionEditor(presenter);
			view.ShowModal(owner);

			return presenter;
		}

		#endregion

		#region Server Login/User Account

		public DialogResult ShowServerLogin(Adapter adapter)
		{
			// The wait icon is suspended while the login dialog is open and resumed once
			// ShowDialog returns after the user closes it.
			WaitUtil.SuspendWaitIcon();

			// Unlike the other overload, this one has no owner form and returns the dialog result
			// rather than the presenter.
			ServerLogin serverLoginForm = new ServerLogin(new ServerLoginPresenter(adapter));
			DialogResult result = serverLoginForm.ShowDialog();

			WaitUtil.ResumeWaitIcon();

			return result;
		}

		public ServerLoginPresenter ShowServerLogin(bool librarySelection, Form owner)
		{
			// This overload passes the library selection flag to the presenter and shows the login
			// over the owner, returning the presenter for the caller to read.
			ServerLoginPresenter presenter = new ServerLoginPresenter(librarySelection);
			ServerLogin view = new ServerLogin(presenter);
			view.ShowModal(owner);

			return presenter;
		}

		public ServerLoginHelpPresenter ShowServerLoginHelp(Form owner)
		{
			ServerLoginHelpPresenter presenter = new ServerLoginHelpPresenter();
			ServerLoginHelp view = new ServerLoginHelp(presenter);
			// Shown with Show, which returns at once, so the help window stays open beside its
			// owner and the presenter is returned while it is still open.
			view.Show(owner);

			return presenter;
		}

		public ServerUserAccountPresenter ShowServerUserAccount(Form owner)
		{
			ServerUserAccountPresenter presenter = new ServerUserAccountPresenter();
			ServerUserAccount view = new ServerUserAccount(presenter);
			view.ShowModal(owner);

			return presenter;
		}

		public ServerChangePasswordPresenter ShowServerChangePassword(Form owner)
		{
			ServerChangePasswordPresenter presenter = new ServerChangePasswordPresenter();
			ServerChangePassword view = new ServerChangePassword(presenter);
			view.ShowModal(owner);

			return presenter;
		}

		#endregion

		#region Manage Library

		public ManageLibraryPresenter ShowManageLibrary(Form owner, ManageLibraryModel data)
		{
			ManageLibraryPresenter presenter = new ManageLibraryPresenter(data);
			ManageLibrary view = new ManageLibrary(presenter);
			view.ShowModal(owner);

			return presenter;
		}

		#endregion

		#region Server Commit

		public ServerCommitPresenter ShowServerCommit(ServerCommitModel model, Form owner)
		{
			ServerCommitPresenter presenter = new ServerCommitPresenter(model);
			ServerCommit view = new ServerCommit(presenter);
			view.ShowModal(owner);

			return presenter;
		}

		#endregion

		#region Table Editor

		public TableEditorPresenter ShowTableEditor(Form owner, TableEditorModel data)
		{
			TableEditorPresenter presenter = new TableEditorPresenter(data);
			TableEditor view = new TableEditor(presenter);
			// Modeless: the table editor remains open after this returns, so callers receive the
			// presenter while the user is still editing.
			view.Show(owner);

			return presenter;
		}

		/// <summary>
		/// Only switches an existing table editor to its Configuration tab; nothing is created.
		/// </summary>
		public void ShowConfigurationTab(TableEditor view)
		{
			view.ShowTabDetail(TabDetail.Configuration);
		}

		public TableDetailControlPresenter ShowTableDetailControl(TableEditor view, int position)
		{
			TableDetailControlPresenter presenter = new TableDetailControlPresenter();
			TableDetailControl control = new TableDetailControl(presenter);
			// Anchored to both sides so the control stretches with the tab's width.
			control.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			// Detail and entry controls go into the same Configuration tab at the given position.
			// Here they differ only in control type and in the last argument passed to
			// AddControlInTab.
			view.AddControlInTab(control, TabDetail.Configuration, position, false);

			return presenter;
		}

		public TableEntryControlPresenter ShowTableEntryControl(TableEditor view, int position)
		{
			TableEntryControlPresenter presenter = new TableEntryControlPresenter();
			TableEntryControl control = new TableEntryControl(presenter);
			control.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			view.AddControlInTab(control, TabDetail.Configuration, position, true);

			return presenter;
		}

		public TableImportPresenter ShowTableImport(Form owner)
		{
			TableImportPresenter presenter = new TableImportPresenter();
			TableImport view = new TableImport(presenter);
			view.ShowModal(owner);

			return presenter;
		}

		public TableImportExcelControlPresenter ShowTableImportExcelControl(TableImport master)
		{
			TableImportExcelControlPresenter presenter = new TableImportExcelControlPresenter();
			TableImportExcelControl control = new TableImportExcelControl(presenter);
			// Import sub-controls get no window of their own; each is placed inside the given
			// TableImport form, which the caller must already have created.
			master.AddControl(control);

			return presenter;
		}

		public TableImportSQLControlPresenter ShowTableImportSQLControl(TableImport master)
		{
			TableImportSQLControlPresenter presenter = new TableImportSQLControlPresenter();
			TableImportSQLControl control = new TableImportSQLControl(presenter);
			master.AddControl(control);

			return presenter;
		}

		public TableImportTextControlPresenter ShowTableImportTextControl(TableImport master)
		{
			TableImportTextControlPresenter presenter = new TableImportTextControlPresenter();
			TableImportTextControl control = new TableImportTextControl(presenter);
			master.AddControl(control);

			return presenter;
		}
		#endregion

		#region Extra Content Import

		public ExtraContentImportPresenter ShowExtraContentImport(Form owner, CustomControlValueGrid data)
		{
			ExtraContentImportPresenter presenter = new ExtraContentImportPresenter(data);
			ExtraContentImport view = new ExtraContentImport(presenter);
			view.ShowModal(owner);

			return presenter;
		}

		public ExtraContentImportExcelControlPresenter ShowExtraContentImportExcelControl(ExtraContentImport master)
		{
			ExtraContentImportExcelControlPresenter presenter = new ExtraContentImportExcelControlPresenter();
			// Same pattern for extra content import: the control is placed inside the
			// ExtraContentImport form passed in.
			ExtraContentImportExcelControl control = new ExtraContentImportExcelControl(presenter);
			master.AddControl(control);

			return presenter;
		}
		
		public ExtraContentImportSQLControlPresenter ShowExtraContentImportSQLControl(ExtraContentImport master)
		{
			ExtraContentImportSQLControlPresenter presenter = new ExtraContentImportSQLControlPresenter();
			ExtraContentImportSQLControl control = new ExtraContentImportSQLControl(presenter);
			master.AddControl(control);

			return presenter;
		}

		#endregion

		#region Shared SubControls

		public SQLQueryControlPresenter ShowSQLQueryControl(GeneratorSettingsSQLQueryControl view)
		{
			// The three ShowSQLQueryControl overloads differ only in host type; each sets
			// QueryEnabled to true before the control is added to its host.
			SQLQueryControlPresenter presenter = new SQLQueryControlPresenter();
			SQLQueryControl control = new SQLQueryControl(presenter);
			control.QueryEnabled = true;
			view.AddControl(control);

			return presenter;
		}

		public SQLQueryControlPresenter ShowSQLQueryControl(TableImportSQLControl view)
		{
			SQLQueryControlPresenter presenter = new SQLQueryControlPresenter();
			SQLQueryControl control = new SQLQueryControl(presenter);
			control.QueryEnabled = true;
			view.AddControl(control);

			return presenter;
		}

		public SQLQueryControlPresenter ShowSQLQueryControl(ExtraContentImportSQLControl view)
		{
			SQLQueryControlPresenter presenter = new SQLQueryControlPresenter();
			SQLQueryControl control = new SQLQueryControl(presenter);
			control.QueryEnabled = true;
			view.AddControl(control);

			return presenter;
		}

		#endregion

		#region Database Connection Editor

		public DatabaseConnectionEditorPresenter ShowDatabaseConnectionEditor(Form owner, DatabaseConnectionEditorModel data)
		{
			DatabaseConnectionEditorPresenter presenter = new DatabaseConnectionEditorPresenter(data);
			DatabaseConnectionEditor view = new DatabaseConnectionEditor(presenter);
			view.ShowModal(owner);

			return presenter;
		}

		#endregion

		#region Custom Template Editor

		public CustomTemplateSelectorPresenter ShowCustomTemplateSelector(Form owner, CustomTemplateModel data)
		{
			CustomTemplateSelectorPresenter presenter = new CustomTemplateSelectorPresenter(data);
			CustomTemplateSelector view = new CustomTemplateSelector(presenter);
			view.ShowModal(owner);

			return presenter;
		}

		public CustomTemplateEditorPresenter ShowCustomTemplateEditor(Form owner, CustomTemplateModel data)
		{
			CustomTemplateEditorPresenter presenter = new CustomTemplateEditorPresenter(data);
			CustomTemplateEditor view = new CustomTemplateEditor(presenter);
			view.ShowModal(owner);

			return presenter;
		}

		public NameCustomTemplatePresenter ShowNameCustomTemplate(Form owner)
		{
			NameCustomTemplatePresenter presenter = new NameCustomTemplatePresenter();
			NameCustomTemplate view = new NameCustomTemplate(presenter);
			view.ShowModal(owner);

			return presenter;
		}
		#endregion

		#region Registration

		public void ShowRegistration(Form owner, bool enterLicenseKey)
		{
			// Shows the registration dialog with the consent-required error type and drops its
			// result.
			ShowRegistration(owner, enterLicenseKey, RegistrationErrorType.ConsentRequired);
		}

		public bool ShowRegistration(Form owner, bool enterLicenseKey, RegistrationErrorType registrationErrorType)
		{
			Registration view = new Registration(new RegistrationPresenter(enterLicenseKey, registrationErrorType));
			// ShowDialog blocks until the dialog closes, so DialogResult is final when read; any
			// result other than OK, Cancel included, gives false.
			view.ShowDialog(owner);

			return (view.DialogResult == DialogResult.OK);
		}
		#endregion

		#region Feedback

		public void ShowSendFeedback(Form owner)
		{
			// No presenter is kept, and the caller gets nothing back from the feedback dialog.
			SendFeedback view = new SendFeedback(new SendFeedbackPresenter());
			view.ShowModal(owner);
		}
		#endregion

		#region About Box

		public AboutBoxPresenter ShowAboutBox(Form owner, AboutBoxModel data)
		{
			AboutBoxPresenter presenter = new AboutBoxPresenter(data);
			AboutBox view = new AboutBox(presenter);
			view.ShowModal(owner);

			return presenter;
		}
		#endregion

		#region Search Results

		public SearchResultsControlPresenter ShowSearchTables(TableEditor tableEditor)
		{
			SearchResultsControlPresenter presenter = new SearchResultsControlPresenter(100);
			SearchResultsControl control = new SearchResultsControl(presenter);
			// The results control is given to the table editor through SearchTablesControl rather
			// than shown in its own window.
			tableEditor.SearchTablesControl(control);

			return presenter;
		}
		#endregion

		#region Common Dialogs

		public OpenSaveLibraryItemPresenter ShowOpenSaveLibraryItemDialog(System.Windows.Forms.Form owner, string formTitle)
		{
			OpenSaveLibraryItemPresenter presenter = new OpenSaveLibraryItemPresenter();
			OpenSaveLibraryItem view = new OpenSaveLibraryItem(presenter);
			view.ShowModal(owner);
			return presenter;
		}
		#endregion

		#region DataAccess Connection Editor
		public DataAccessConnectionEditorPresenter ShowDataAccessConnectionEditor(Form owner, DataAccessConnectionEditorModel data)
		{
			DataAccessConnectionEditorPresenter presenter = new DataAccessConnectionEditorPresenter(data);
			DataAccessConnectionEditor view = new DataAccessConnectionEditor(presenter);
			view.Show(owner);
			return presenter;
		}
		#endregion

		#region Edit Permission Notification
		/// <summary>
		/// Both overloads build the same presenter type and show the same notification view. One
		/// builds it from an edit permission model, the other from an edit notification model.
		/// </summary>
		internal EditPermissionNotificationPresenter ShowEditPermissionNotification(Form parent, EditPermissionModel data)
		{
			EditPermissionNotificationPresenter presenter = new EditPermissionNotificationPresenter(data);
			EditPermissionNotification view = new EditPermissionNotification(presenter);
			view.ShowModal(parent);
			return presenter;
		}

		internal EditPermissionNotificationPresenter ShowEditPermissionNotification(Form parent, EditNotificationModel data)
		{
			EditPermissionNotificationPresenter presenter = new EditPermissionNotificationPresenter(data);
			EditPermissionNotification view = new EditPermissionNotification(presenter);
			view.ShowModal(parent);
			return presenter;
		}
		#endregion

		#region Simple text entry box

		public SimpleTextEntryDialogResult ShowSimpleTextEntry(Form form, SimpleTextEntryArgs args)
		{
			var simpleTextEntryDialog = new SimpleTextEntry(args);
			// A null form shows the dialog without an owner instead of passing null as the owner.
			DialogResult diagResult = form != null ? simpleTextEntryDialog.ShowDialog(form) : simpleTextEntryDialog.ShowDialog();
			// The user's text is read after ShowDialog returns, so it is the text present when the
			// dialog closed, whatever the dialog result was.
			return new SimpleTextEntryDialogResult(diagResult, simpleTextEntryDialog.GetUserText());
		}

		#endregion

		#region Did You Know

		public DidYouKnowPresenter ShowDidYouKnow(Form parentForm, DidYouKnowEntry data)
		{
			DidYouKnowPresenter presenter = new DidYouKnowPresenter(data);
			DidYouKnow view = new DidYouKnow(presenter);
			view.ShowModal(parentForm);
			return presenter;
		}

		#endregion

		#region Generator Preprocessor Editor

		public GeneratorPreprocessorEditorPresenter ShowGeneratorPreprocessorEditor(Form owner, GeneratorModel data)
		{
			GeneratorPreprocessorEditorPresenter presenter = new GeneratorPreprocessorEditorPresenter(data);
			GeneratorPreprocessorEditor view = new GeneratorPreprocessorEditor(presenter);
			view.ShowModal(owner);

			return presenter;
		}

		#endregion

		#region Generator Settings Subcontrols

		public GeneratorSettingsDateTimeControlPresenter ShowGeneratorSettingsDateTime(GeneratorSettingsControl view)
		{
			GeneratorSettingsDateTimeControlPresenter presenter = new GeneratorSettingsDateTimeControlPresenter();
			GeneratorSettingsDateTimeControl control = new GeneratorSettingsDateTimeControl(presenter);
			// Each generator settings method down to ShowGeneratorSettingsEnvironmentVariable has
			// this shape: a fresh presenter and control, placed in the given settings control
			// through ShowGeneratorSettings.
			view.ShowGeneratorSettings(control);

			return presenter;
		}

		public GeneratorSettingsTableControlPresenter ShowGeneratorSettingsTable(GeneratorSettingsControl view)
		{
			GeneratorSettingsTableControlPresenter presenter = new GeneratorSettingsTableControlPresenter();
			GeneratorSettingsTableControl control = new GeneratorSettingsTableControl(presenter);
			view.ShowGeneratorSettings(control);

			return presenter;
		}
		public GeneratorSettingsSQLQueryControlPresenter ShowGeneratorSettingsSQLQuery(GeneratorSettingsControl view)
		{
			GeneratorSettingsSQLQueryControlPresenter presenter = new GeneratorSettingsSQLQueryControlPresenter();
			GeneratorSettingsSQLQueryControl control = new GeneratorSettingsSQLQueryControl(presenter);
			view.ShowGeneratorSettings(control);

			return presenter;
		}

		public GeneratorSettingsNumericControlPresenter ShowGeneratorSettingsNumeric(GeneratorSettingsControl view)
		{
			GeneratorSettingsNumericControlPresenter presenter = new GeneratorSettingsNumericControlPresenter();
			GeneratorSettingsNumericControl control = new GeneratorSettingsNumericControl(presenter);
			view.ShowGeneratorSettings(control);

			return presenter;
		}

		public GeneratorSettingsStringControlPresenter ShowGeneratorSettingsString(GeneratorSettingsControl view)
		{
			GeneratorSettingsStringControlPresenter presenter = new GeneratorSettingsStringControlPresenter();
			GeneratorSettingsStringControl control = new GeneratorSettingsStringControl(presenter);
			view.ShowGeneratorSettings(control);

			return presenter;
		}

		/// <summary>
		/// Internal, like the lorem ipsum, directory listing, environment variable and variable
		/// preview methods, so only code in this assembly can add these controls.
		/// </summary>
		internal GeneratorSettingsStaticControlPresenter ShowGeneratorSettingsStatic(GeneratorSettingsControl view)
		{
			GeneratorSettingsStaticControlPresenter presenter = new GeneratorSettingsStaticControlPresenter();
			GeneratorSettingsStaticControl control = new GeneratorSettingsStaticControl(presenter);
			view.ShowGeneratorSettings(control);

			return presenter;
		}

		internal GeneratorSettingsLoremIpsumControlPresenter ShowGeneratorSettingsLoremIpsum(GeneratorSettingsControl view)
		{
			GeneratorSettingsLoremIpsumControlPresenter presenter = new GeneratorSettingsLoremIpsumControlPresenter();
			GeneratorSettingsLoremIpsumControl control = new GeneratorSettingsLoremIpsumControl(presenter);
			view.ShowGeneratorSettings(control);

			return presenter;
		}

		public GeneratorSettingsBooleanControlPresenter ShowGeneratorSettingsBoolean(GeneratorSettingsControl view)
		{
			GeneratorSettingsBooleanControlPresenter presenter = new GeneratorSettingsBooleanControlPresenter();
			GeneratorSettingsBooleanControl control = new GeneratorSettingsBooleanControl(presenter);
			view.ShowGeneratorSettings(control);

			return presenter;
		}

		public GeneratorSettingsTextFileControlPresenter ShowGeneratorSettingsTextFile(GeneratorSettingsControl view)
		{
			GeneratorSettingsTextFileControlPresenter presenter = new GeneratorSettingsTextFileControlPresenter();
			GeneratorSettingsTextFileControl control = new GeneratorSettingsTextFileControl(presenter);
			view.ShowGeneratorSettings(control);

			return presenter;
		}

		public GeneratorSettingsExcelFileControlPresenter ShowGeneratorSettingsExcelFile(GeneratorSettingsControl view)
		{
			GeneratorSettingsExcelFileControlPresenter presenter = new GeneratorSettingsExcelFileControlPresenter();
			GeneratorSettingsExcelFileControl control = new GeneratorSettingsExcelFileControl(presenter);
			view.ShowGeneratorSettings(control);

			return presenter;
		}

		public GeneratorSettingsSubstringControlPresenter ShowGeneratorSettingsSubstring(GeneratorSettingsControl view)
		{
			GeneratorSettingsSubstringControlPresenter presenter = new GeneratorSettingsSubstringControlPresenter();
			GeneratorSettingsSubstringControl control = new GeneratorSettingsSubstringControl(presenter);
			view.ShowGeneratorSettings(control);

			return presenter;
		}

		public GeneratorSettingsEncryptionControlPresenter ShowGeneratorSettingsEncryption(GeneratorSettingsControl view)
		{
			GeneratorSettingsEncryptionControlPresenter presenter = new GeneratorSettingsEncryptionControlPresenter();
			GeneratorSettingsEncryptionControl control = new GeneratorSettingsEncryptionControl(presenter);
			view.ShowGeneratorSettings(control);

			return presenter;
		}

		public GeneratorSettingsHL7FieldControlPresenter ShowGeneratorSettingsHL7Field(GeneratorSettingsControl view)
		{
			GeneratorSettingsHL7FieldControlPresenter presenter = new GeneratorSettingsHL7FieldControlPresenter();
			// Unlike the other settings controls, this one is configured from its host: segment
			// and field repetition are shown only when the settings control is a message maker.
			GeneratorSettingsHL7FieldControl control = new GeneratorSettingsHL7FieldControl(presenter){ShowSegmentAndFieldRepetition = view.IsMessageMaker};
			view.ShowGeneratorSettings(control);

			return presenter;
		}

		public GeneratorSettingsUnstructuredDataControlPresenter ShowGeneratorSettingsUnstructuredData(GeneratorSettingsControl view)
		{
			GeneratorSettingsUnstructuredDataControlPresenter presenter = new GeneratorSettingsUnstructuredDataControlPresenter();
			GeneratorSettingsUnstructuredDataControl control = new GeneratorSettingsUnstructuredDataControl(presenter);
			view.ShowGeneratorSettings(control);

			return presenter;
		}

		public GeneratorSettingsKeepOriginalControlPresenter ShowGeneratorSettingsKeepOriginal(GeneratorSettingsControl view)
		{
			GeneratorSettingsKeepOriginalControlPresenter presenter = new GeneratorSettingsKeepOriginalControlPresenter();
			GeneratorSettingsKeepOriginalControl control = new GeneratorSettingsKeepOriginalControl(presenter);
			view.ShowGeneratorSettings(control);

			return presenter;
		}

		internal GeneratorSettingsDirectoryListingControlPresenter ShowGeneratorSettingsDirectoryListing(GeneratorSettingsControl view)
		{
			GeneratorSettingsDirectoryListingControlPresenter presenter = new GeneratorSettingsDirectoryListingControlPresenter();
			GeneratorSettingsDirectoryListingControl control = new GeneratorSettingsDirectoryListingControl(presenter);
			view.ShowGeneratorSettings(control);
			return presenter;
		}

		internal GeneratorSettingsEnvironmentVariableControlPresenter ShowGeneratorSettingsEnvironmentVariable(GeneratorSettingsControl view)
		{
			GeneratorSettingsEnvironmentVariableControlPresenter presenter = new GeneratorSettingsEnvironmentVariableControlPresenter();
			GeneratorSettingsEnvironmentVariableControl control = new GeneratorSettingsEnvironmentVariableControl(presenter);
			view.ShowGeneratorSettings(control);
			return presenter;
		}

		internal VariablePreviewControlPresenter ShowVariablePreview(GeneratorSettingsControl owner)
		{
			VariablePreviewControlPresenter presenter = new VariablePreviewControlPresenter();
			VariablePreviewControl control = new VariablePreviewControl(presenter);
			// The preview is added through AddVariablePreview, separately from the settings
			// control shown through ShowGeneratorSettings.
			owner.AddVariablePreview(control);
			return presenter;
		}

		#endregion

		#region Filter Regex Patterns

		public VariableFilterPatternEditorControlPresenter ShowVariableFilterPatternEditor(Form parentform, VariableFilterPatternEditorModel data)
		{
			VariableFilterPatternEditorControlPresenter presenter = new VariableFilterPatternEditorControlPresenter(data);
			VariableFilterPatternEditorControl view = new VariableFilterPatternEditorControl(presenter);
			// The title is looked up in the resource table by key, while the date-time editor
			// below uses a fixed English title.
			string title = ResourceUtil.GetResource(Resource.ResourceManager, "ttlVariableFilterPatternEditorControl_DialogTitle");
			// The editor control is wrapped in a generic dialog of 400 by 300 pixels that cannot
			// be made smaller, and shown with Show rather than ShowModal.
			GenericDialog dlg = new GenericDialog { MaximizeBox = false, MinimizeBox = false, MinimumSize = new Size(400, 300), Size = new Size(400, 300), Text = title };
			dlg.AddControl(view);
			dlg.Show(parentform);
			return presenter;
		}

		#endregion

		#region DateTime format

		public DateTimeFormatEditorControlPresenter ShowDateTimeFormatEditor(Form topForm)
		{
			DateTimeFormatEditorControlPresenter presenter = new DateTimeFormatEditorControlPresenter();
			DateTimeFormatEditorControl control = new DateTimeFormatEditorControl(presenter);
			// Opens at 600 by 400 but may be shrunk down to 400 by 300.
			GenericDialog dlg = new GenericDialog { MaximizeBox = false, MinimizeBox = false, MinimumSize = new Size(400, 300), Size = new Size(600, 400), Text = "Custom Date-Time Formats" };
            dlg.AddControl(control);
            dlg.Show(topForm);
			return presenter;
		}

		#endregion

		#region Import Network Connection

		internal ImportNetworkConnectionPresenter ShowImportNetworkConnection(Form owner)
		{
			ImportNetworkConnectionPresenter presenter = new ImportNetworkConnectionPresenter();
			ImportNetworkConnection view = new ImportNetworkConnection(presenter);
			view.ShowModal(owner);

			return presenter;
		}
		#endregion

		#region Reference Specification

		public ReferenceSpecificationConfigurationControlPresenter ShowReferenceSpecificationConfiguration(IReferenceSpecificationConfigurationControlHost host)
		{
			ReferenceSpecificationConfigurationControlPresenter presenter = new ReferenceSpecificationConfigurationControlPresenter();
			ReferenceSpecificationConfigurationControl control = new ReferenceSpecificationConfigurationControl(presenter);
			// The host places the configuration control through its own
			// AddReferenceSpecificationConfigurationControl.
			host.AddReferenceSpecificationConfigurationControl(control);
			return presenter;
		}
		#endregion

		#region Javascript Rules 

		public JavascriptValidationRulesControlPresenter ShowJavascriptValidationRulesControl(Action<Control> addControlToHost)
		{
			JavascriptValidationRulesControlPresenter presenter = new JavascriptValidationRulesControlPresenter();
			JavascriptValidationRulesControl view = new JavascriptValidationRulesControl(presenter);
			// The caller supplies placement as a callback, which runs before the presenter is
			// returned, so the control is already hosted when the caller gets the presenter.
			addControlToHost(view);
			return presenter;
		}

		#endregion

		#region Javascript Debugger Control

		public JavascriptDebuggerControlPresenter ShowJavascriptDebuggerControl(Form parentForm, bool modal = false)
		{
            JavascriptDebuggerControlPresenter presenter = new JavascriptDebuggerControlPresenter();
            JavascriptDebuggerControl javascriptDebuggerControl = new JavascriptDebuggerControl(presenter);
            string title = ResourceUtil.GetResource(Resource.ResourceManager, "ttlJavascriptDebuggerControl");
            // Unlike the other generic dialogs here, this one can be maximized and minimized, and
            // it starts at 1024 by 768 with no minimum size set.
            GenericDialog dlg = new GenericDialog { MaximizeBox = true, MinimizeBox = true, Size = new Size(1024, 768), Text = title };
            dlg.AddControl(javascriptDebuggerControl);
            // With modal set, the dialog is shown through ShowModal; otherwise, the default,
            // through Show. Both paths return the same presenter.
            if (modal)
			{
                dlg.ShowModal(parentForm);
                return presenter;
            }
            dlg.Show(parentForm);
            return presenter;
            
		}
		#endregion

		#region Almevan Server Status

		/// <summary>
		/// Control that shows the status of the Almevan Server and allows to change the library
		/// </summary>
		/// <param name="showManageLibrary">Will determine if the Manage Library button is shown</param>
		/// <param name="addControlToHost">The container will be defined by the owner form</param>
		public AlmevanServerStatusControlPresenter ShowAlmevanServerStatus(bool showManageLibrary, Action<AlmevanServerStatusControl> addControlToHost)
		{
			AlmevanServerStatusControlPresenter presenter = new AlmevanServerStatusControlPresenter();
			AlmevanServerStatusControl view = new AlmevanServerStatusControl(presenter);
			// The Manage Library button's visibility is set before the control reaches its host.
			view.SetManageLibraryVisibility(showManageLibrary);
			addControlToHost(view);
			return presenter;
		}
		#endregion

		#region Javascript editor control
		/// <summary>
		/// ShowJavascriptEditorControl shows the code editor with the java script syntax highlighter
		/// All the logic to load a syntax library and initialize is done on this special control.
		/// </summary>
		public JavascriptEditorControlPresenter ShowJavascriptEditorControl(Action<JavascriptEditorControl> addControlToHost)
		{
			JavascriptEditorControlPresenter presenter = new JavascriptEditorControlPresenter();
			JavascriptEditorControl control = new JavascriptEditorControl(presenter);
			// The callback places the editor; this method does no layout of its own.
			addControlToHost(control);
			return presenter;
		}
		#endregion

	    #region Javascript snippet manager control

	    public JavascriptSnippetManagerControlPresenter ShowJavascriptSnippetManagerControl(Form owner)
	    {
	        JavascriptSnippetManagerControlPresenter presenter = new JavascriptSnippetManagerControlPresenter();
	        JavascriptSnippetManagerControl view = new JavascriptSnippetManagerControl(presenter);
	        // Although named as a control, this view is shown through ShowModal over the owner
	        // rather than added to a host.
	        view.ShowModal(owner);

	        return presenter;
	    }

        #endregion

    }
}

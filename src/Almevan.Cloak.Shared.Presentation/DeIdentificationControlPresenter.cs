/*
 * Presenter of the de-identification control. It wires twenty view events and eleven events of a
 * child log de-identifier presenter, and hands most commands to that child. The shared state is
 * the view's LogDeIdentifier model. It is refilled from the shared Context (delimiter regexes,
 * de-identification options, reference specification) whenever a log is opened, a reference is
 * selected, options change or a login completes, and is then pushed to the child again through
 * DisplayData. Four of the configure-web-service dialog's five commands open a WCF client channel
 * to the entered URL, call one service operation and save the URL on success. RegisterView must
 * run before the other public methods, which use _view without checking it.
 */
using Almevan.Cloak.Common.Presentation;
using ConfigureWebServicePresenter = Almevan.Cloak.Common.Presentation.ConfigureWebServicePresenter;
using Adapter = Almevan.ServerAdapter.HL7.Adapter;
using Context = Almevan.Shared.HL7.UI.Presentation.Context;
using Almevan.Cloak.WebService.Interface;
using Almevan.ServerAdapter;
using Almevan.ServerAdapter.HL7;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.ServiceModel;

namespace Almevan.Cloak.Shared.Presentation
{
   public class DeIdentificationControlPresenter : PresenterBase
   {
      /// <summary>
      /// Opened through the shell by View_OpenOnlineHelp_Clicked.
      /// </summary>
      private const string ONLINE_HELP_URL = @"https://vendor.example/help-center/v3/cloak/";
      /// <summary>
      /// Endpoint configuration name passed to NetworkUtil.GetClientChannel, together with the URL
      /// the user enters, by every web service command handler.
      /// </summary>
      private const string WEB_SERVICE_ENDPOINT_NAME = "WebService.Interface.ICloakService";
      /// <summary>
      /// Passed as the default when View_ConfigureWebService_Clicked reads the saved web service
      /// URL from the application settings.
      /// </summary>
      private const string WEB_SERVICE_URL_DEFAULT_VALUE = @"http://localhost:8084/CloakService.svc";

      /// <summary>
      /// Assigned only after base registration succeeds; most handlers use it without a null check.
      /// </summary>
      private IDeIdentificationControl _view = null;
      private ResourceManager _resourceManager = null;
      /// <summary>
      /// Created by the view during RegisterView. UnregisterView sets it back to null, after which
      /// the null-guarded calls in this class do nothing.
      /// </summary>
      private LogDeIdentifierControlPresenter _logDeIdentifierControlPresenter = null;

      #region Public Events

      /// <summary>
      /// Event raised when a document updates the library
      /// </summary>
      public event EventHandler<UpdateLibraryDocumentStatusEventArgs> UpdateLibraryDocumentStatus_Required;

      /// <summary>
      /// Event raised when a document updates the package
      /// </summary>
      public event EventHandler<UpdateDocumentPackageEventArgs> UpdateDocumentPackage_Required;

      /// <summary>
      /// Event raised when profile definition is shown
      /// </summary>
      public event EventHandler<LogMessageListSelectionEventArgs> ShowProfileDefinition_Clicked;

      /// <summary>
      /// Event raised when deid closed
      /// </summary>
      public event EventHandler<EventArgs> Closed;

      #endregion

      #region Public Event Methods

      /// <summary>
      /// Raise event UpdateLibraryDocumentStatus_Required
      /// </summary>
      protected void OnUpdateLibraryDocumentStatus_Required(object sender, UpdateLibraryDocumentStatusEventArgs e)
      {
         // Each of these raisers checks for subscribers first, so raising an event that has no
         // handler is a no-op.
         if (UpdateLibraryDocumentStatus_Required != null)
         {
            UpdateLibraryDocumentStatus_Required(sender, e);
         }
      }

      /// <summary>
      /// Raise event UpdateDocumentPackage_Required
      /// </summary>
      protected void OnUpdateDocumentPackage_Required(object sender, UpdateDocumentPackageEventArgs e)
      {
         if (UpdateDocumentPackage_Required != null)
         {
            UpdateDocumentPackage_Required(sender, e);
         }
      }

      /// <summary>
      /// Raise event ShowProfileDefinition_Clicked
      /// </summary>
      protected void OnShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
      {
         if (ShowProfileDefinition_Clicked != null)
         {
            ShowProfileDefinition_Clicked(sender, e);
         }
      }

      /// <summary>
      /// Raise event Closed
      /// </summary>
      protected void OnClosed(object sender, EventArgs e)
      {
         // Closed is always raised with this presenter as sender, whatever sender is passed in.
         if (Closed != null)
         {
            Closed(this, e);
         }
      }

      #endregion

      #region Public Methods

      /// <summary>
      /// Register view
      /// </summary>
      public void RegisterView(IDeIdentificationControl view, ResourceManager resourceManager)
      {
         // The adapter subscription is made even when base registration fails; only the view and
         // child-presenter wiring depends on IsViewRegistered.
         try
         {
            // Register view
            base.RegisterView(view, resourceManager);

            // Adapter notifications
            Almevan.ServerAdapter.Adapter.Instance.ConnectionStatusChanged += new EventHandler<EventArgs>(Adapter_ConnectionStatusChanged);

            // Attach events from view
            if (base.IsViewRegistered)
            {
               _view = view;
               _resourceManager = resourceManager;

               // Every handler attached here is detached one for one in UnregisterView; an event
               // added here must be removed there too.
               _view.MenuFile_DropDownOpening += View_MenuFile_DropDownOpening;
               _view.New_Clicked += View_New_Clicked;
               _view.OpenDefaultDeIdentificationSettings_Clicked += View_OpenDefaultDeIdentificationSettings_Clicked;
               _view.OpenDeIdentificationSettings_Clicked += View_OpenDeIdentificationSettings_Clicked;
               _view.ImportDeIdentificationSettings_Clicked += View_ImportDeIdentificationSettings_Clicked;
               _view.SaveDeIdentificationSettings_Clicked += View_SaveDeIdentificationSettings_Clicked;
               _view.SaveAsDeIdentificationSettings_Clicked += View_SaveAsDeIdentificationSettings_Clicked;
               _view.OpenLog_Clicked += View_OpenLog_Clicked;
               _view.LogFileRecentFile_Clicked += View_LogFileRecentFile_Clicked;
               _view.ConfigureWebService_Clicked += View_ConfigureWebService_Clicked;
               _view.DeIdentify_Clicked += View_DeIdentify_Clicked;
               _view.DeIdentificationSettingsRecentFile_Clicked += View_DeIdentificationRulesRecentFile_Clicked;
               _view.OpenOptions_Clicked += View_OpenOptions_Clicked;
               _view.OpenOnlineHelp_Clicked += View_OpenOnlineHelp_Clicked;
               _view.OpenSendFeedback_Clicked += View_OpenSendFeedback_Clicked;
               _view.CheckForUpdate_Clicked += View_CheckForUpdate_Clicked;
               _view.OpenAboutBox_Clicked += View_OpenAboutBox_Clicked;
               _view.HL7ReferenceSelector_LoadingCancel_Clicked += View_HL7ReferenceSelector_LoadingCancel_Clicked;
               _view.ParentForm_Closing += View_ParentForm_Closing;
               _view.ParentForm_Closed += View_ParentForm_Closed;

               // View Model
               _view.LogDeIdentifier = new LogDeIdentifierModel(LogReferenceSelectionType.xml);
               // The new model takes its delimiter regexes and options from the shared Context.
               // The same four assignments are repeated wherever the model is rebuilt or reloaded,
               // so a new Context value must be copied in all of those places.
               _view.LogDeIdentifier.MessageBeginningDelimiterRegex = Context.Instance.MessageBeginningDelimiterRegex;
               _view.LogDeIdentifier.MessageEndingDelimiterRegex = Context.Instance.MessageEndingDelimiterRegex;
               _view.LogDeIdentifier.SegmentEndingDelimiterRegex = Context.Instance.SegmentEndingDelimiterRegex;
               _view.LogDeIdentifier.DeIdentificationOptions = Context.Instance.DeIdentificationOptions;
               // The model starts flagged to load only a preview, with a preview size of 100.
               _view.LogDeIdentifier.OnlyLoadPreview = true;
               _view.LogDeIdentifier.LoadPreviewQuantity = 100;

               // Load LogDeIdentifier UserControl
               _logDeIdentifierControlPresenter = _view.ShowLogDeIdentifierControl();
               // DeIdentificationSource_Changed is subscribed before the first DisplayData call,
               // while the other ten child events are subscribed only after it. Of the child's
               // events, only this one can reach a handler during that first call.
               _logDeIdentifierControlPresenter.DeIdentificationSource_Changed += LogDeIdentifierControlPresenter_DeIdentificationSource_Changed;

               // If Specification loaded by Workgroup during startup, load reference definition
               bool useReferenceSpecification = Context.Instance.UseReferenceSpecification;
               string referenceSpecificationId = Context.Instance.ReferenceSpecificationId;
               // The reference specification is loaded at start-up only when Context enables it,
               // gives a non-empty id, and the model has no definition yet. The loading icon is
               // shown around the library fetch.
               if (useReferenceSpecification && !string.IsNullOrEmpty(referenceSpecificationId) && _view.LogDeIdentifier.ReferenceSpecificationDefinition == null)
               {
                  _view.LogDeIdentifier.ReferenceLibraryDocument = DocumentLibraryUtil.GetLibraryDocumentById(referenceSpecificationId);
                  _view.ShowLoadingIcon();
                  _view.LogDeIdentifier.ReferenceSpecificationDefinition = DocumentLibraryHL7Util.GetSpecificationDefinition(referenceSpecificationId);
                  _view.HideLoadingIcon();
                  if (_view.LogDeIdentifier.ReferenceSpecificationDefinition != null && _view.LogDeIdentifier.ReferenceSpecificationDefinition.TableLibrary != null)
                  {
                     // If Specification is part of a Workgroup, table library has been flag as part of the workgroup, but we are not in worgroup mode, we need to reset.
                     _view.LogDeIdentifier.ReferenceSpecificationDefinition.TableLibrary.IsStandAlone = true;
                  }
               }

               // Display data for LogDeIdentifier
               _logDeIdentifierControlPresenter.DisplayData(_view.LogDeIdentifier, false);
               _logDeIdentifierControlPresenter.LoadingMessage_Step += LogDeIdentifierControlPresenter_LoadingMessage_Step;
               _logDeIdentifierControlPresenter.DeIdentificationSettings_Changed += LogDeIdentifierControlPresenter_DeIdentificationSettings_Changed;
               _logDeIdentifierControlPresenter.SaveResultEnabled_Changed += LogDeIdentifierControlPresenter_SaveResultEnabled_Changed;
               _logDeIdentifierControlPresenter.SaveDeIdentificationSettings_Done += LogDeIdentifierControlPresenter_SaveDeIdentificationSettings_Done;
               _logDeIdentifierControlPresenter.UpdateLibraryDocumentStatus_Required += LogDeIdentifierControlPresenter_UpdateLibraryDocumentStatus_Required;
               _logDeIdentifierControlPresenter.UpdateDocumentPackage_Required += LogDeIdentifierControlPresenter_UpdateDocumentPackage_Required;
               _logDeIdentifierControlPresenter.SaveDeIdentificationSettings_EnabledChanged += LogDeIdentifierControlPresenter_SaveDeIdentificationSettings_EnabledChanged;
               _logDeIdentifierControlPresenter.SetReferenceProfile_Clicked += LogDeIdentifierControlPresenter_SetReferenceProfile_Clicked;
               _logDeIdentifierControlPresenter.LoadMessage_Clicked += LogDeIdentifierControlPresenter_LoadMessage_Clicked;
               _logDeIdentifierControlPresenter.ShowProfileDefinition_Clicked += LogDeIdentifierControlPresenter_ShowProfileDefinition_Clicked;

               // Recent Specification Files
               string workgroupPath = ApplicationContext.Instance.IsWorkgroupEdition ? Adapter.Instance.CurrentLibraryPath : null;
               // In the workgroup edition the adapter's current library path is passed when
               // reading the recent rules files; otherwise null is passed.
               _view.DeIdentificationSettingsRecentFiles = ApplicationContext.Instance.RecentFiles.GetFiles(DocumentPackageType.DeIdentificationRules, workgroupPath);
            }
         }
         catch (GenericException ex)
         {
            // A GenericException carries a title and message meant for the user, so it is shown as
            // a user error. The loading icon is hidden because the exception can occur between
            // ShowLoadingIcon and HideLoadingIcon.
            _view.HideLoadingIcon();
            _view.ShowError(new ErrorMessage(ErrorType.USER, ex.Title, ex.Message, null));
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// Unregister view
      /// </summary>
      public void UnregisterView()
      {
         // Detaches the adapter handler, the twenty view handlers and the eleven child handlers
         // attached in RegisterView, then unregisters and drops the child presenter. Any exception
         // is swallowed, so teardown never throws.
         try
         {
            // Adapter notifications
            Almevan.ServerAdapter.Adapter.Instance.ConnectionStatusChanged -= Adapter_ConnectionStatusChanged;

            // Detach events from view
            if (_view != null)
            {
               _view.MenuFile_DropDownOpening -= View_MenuFile_DropDownOpening;
               _view.New_Clicked -= View_New_Clicked;
               _view.OpenDefaultDeIdentificationSettings_Clicked -= View_OpenDefaultDeIdentificationSettings_Clicked;
               _view.OpenDeIdentificationSettings_Clicked -= View_OpenDeIdentificationSettings_Clicked;
               _view.ImportDeIdentificationSettings_Clicked -= View_ImportDeIdentificationSettings_Clicked;
               _view.SaveDeIdentificationSettings_Clicked -= View_SaveDeIdentificationSettings_Clicked;
               _view.SaveAsDeIdentificationSettings_Clicked -= View_SaveAsDeIdentificationSettings_Clicked;
               _view.OpenLog_Clicked -= View_OpenLog_Clicked;
               _view.LogFileRecentFile_Clicked -= View_LogFileRecentFile_Clicked;
               _view.ConfigureWebService_Clicked -= View_ConfigureWebService_Clicked;
               _view.DeIdentify_Clicked -= View_DeIdentify_Clicked;
               _view.DeIdentificationSettingsRecentFile_Clicked -= View_DeIdentificationRulesRecentFile_Clicked;
               _view.OpenOptions_Clicked -= View_OpenOptions_Clicked;
               _view.OpenOnlineHelp_Clicked -= View_OpenOnlineHelp_Clicked;
               _view.OpenSendFeedback_Clicked -= View_OpenSendFeedback_Clicked;
               _view.CheckForUpdate_Clicked -= View_CheckForUpdate_Clicked;
               _view.OpenAboutBox_Clicked -= View_OpenAboutBox_Clicked;
               _view.HL7ReferenceSelector_LoadingCancel_Clicked -= View_HL7ReferenceSelector_LoadingCancel_Clicked;
               _view.ParentForm_Closing -= View_ParentForm_Closing;
               _view.ParentForm_Closed -= View_ParentForm_Closed;
            }

            if (_logDeIdentifierControlPresenter != null)
            {
               _logDeIdentifierControlPresenter.LoadingMessage_Step -= LogDeIdentifierControlPresenter_LoadingMessage_Step;
               _logDeIdentifierControlPresenter.DeIdentificationSettings_Changed -= LogDeIdentifierControlPresenter_DeIdentificationSettings_Changed;
               _logDeIdentifierControlPresenter.DeIdentificationSource_Changed -= LogDeIdentifierControlPresenter_DeIdentificationSource_Changed;
               _logDeIdentifierControlPresenter.SaveResultEnabled_Changed -= LogDeIdentifierControlPresenter_SaveResultEnabled_Changed;
               _logDeIdentifierControlPresenter.SaveDeIdentificationSettings_Done -= LogDeIdentifierControlPresenter_SaveDeIdentificationSettings_Done;
               _logDeIdentifierControlPresenter.UpdateLibraryDocumentStatus_Required -= LogDeIdentifierControlPresenter_UpdateLibraryDocumentStatus_Required;
               _logDeIdentifierControlPresenter.UpdateDocumentPackage_Required -= LogDeIdentifierControlPresenter_UpdateDocumentPackage_Required;
               _logDeIdentifierControlPresenter.SaveDeIdentificationSettings_EnabledChanged -= LogDeIdentifierControlPresenter_SaveDeIdentificationSettings_EnabledChanged;
               _logDeIdentifierControlPresenter.SetReferenceProfile_Clicked -= LogDeIdentifierControlPresenter_SetReferenceProfile_Clicked;
               _logDeIdentifierControlPresenter.LoadMessage_Clicked -= LogDeIdentifierControlPresenter_LoadMessage_Clicked;
               _logDeIdentifierControlPresenter.ShowProfileDefinition_Clicked -= LogDeIdentifierControlPresenter_ShowProfileDefinition_Clicked;
               _logDeIdentifierControlPresenter.UnregisterView();
               _logDeIdentifierControlPresenter = null;
            }
         }
         catch
         {

         }
      }


      /// <summary>
      /// Open log file
      /// </summary>
      public void OpenLog(OpenSaveEntry openEntry)
      {
         // A path that does not exist is ignored without a message. Otherwise the model's file
         // list is replaced by a new dictionary holding only this entry, with a null message list,
         // and the delimiters and options are copied again from Context.
         try
         {
            // Test if log file exists
            if (File.Exists(openEntry.UsableFullName))
            {
               // View Model
               _view.LogDeIdentifier.FileMessages = new Dictionary<OpenSaveEntry, List<string>>();
               _view.LogDeIdentifier.FileMessages.Add(openEntry, null);
               _view.LogDeIdentifier.MessageBeginningDelimiterRegex = Context.Instance.MessageBeginningDelimiterRegex;
               _view.LogDeIdentifier.MessageEndingDelimiterRegex = Context.Instance.MessageEndingDelimiterRegex;
               _view.LogDeIdentifier.SegmentEndingDelimiterRegex = Context.Instance.SegmentEndingDelimiterRegex;
               _view.LogDeIdentifier.DeIdentificationOptions = Context.Instance.DeIdentificationOptions;

               // Display data for LogDeIdentifier
               _logDeIdentifierControlPresenter.DisplayData(_view.LogDeIdentifier, true);
               // Removing before adding keeps exactly one subscription of the step handler,
               // however many logs are opened. With a plain += the third opened log would update
               // the progress display three times per step.
               _logDeIdentifierControlPresenter.LoadingMessage_Step -= LogDeIdentifierControlPresenter_LoadingMessage_Step;
               _logDeIdentifierControlPresenter.LoadingMessage_Step += LogDeIdentifierControlPresenter_LoadingMessage_Step;

               // View model
               _view.DeIdentifyEnabled = true;

               // Add to recent file
               RecentlyOpenedFiles.AddRecentFile(DocumentPackageType.Log, openEntry, Adapter.Instance.CurrentLibraryPath);
            }
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// Open de-identification settings file
      /// </summary>
      public void OpenDeIdentifySetting(OpenSaveEntry openSaveEntry)
      {
         try
         {
            // All work is done by the child presenter; any exception it raises goes to
            // ManageException.
            _logDeIdentifierControlPresenter.OpenDeIdentificationSettings(openSaveEntry);
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// Gets the de identification settings
      /// </summary>
      /// <returns></returns>
      public DeIdentificationSettings GetDeIdentificationSettings()
      {
         // Returns the type's default value when the child presenter is absent, that is, before
         // registration or after UnregisterView.
         var deIdentificationSettings = default(DeIdentificationSettings);

         if (_logDeIdentifierControlPresenter != null)
         {
            deIdentificationSettings = _logDeIdentifierControlPresenter.GetDeIdentificationSettings();
         }

         return deIdentificationSettings;
      }

      /// <summary>
      /// Start a new De-Identification setting
      /// </summary>
      public void StartNewDeIdentificationSettings()
      {
         if (_logDeIdentifierControlPresenter != null)
         {
            // Called with false, as in View_New_Clicked; the open-default menu handler makes the
            // same call with true.
            _logDeIdentifierControlPresenter.StartNewDeIdentificationSettings(false);
         }
      }

      /// <summary>
      /// Reload document
      /// </summary>
      public void ReloadDocument(LibraryDocument libraryDocument, DocumentPackage documentPackage)
      {
         if (_logDeIdentifierControlPresenter != null)
         {
            _logDeIdentifierControlPresenter.ReloadDocument(libraryDocument, documentPackage);
         }
      }

      /// <summary>
      /// Set de-identification editor mode
      /// </summary>
      public void SetDeIdentificationEditorMode(DeIdentificationEditorNeededEventArgs e)
      {
         try
         {
            // Editor mode hides the web service and de-identify commands before the child switches
            // mode; nothing in this class makes them visible again.
            _view.CloakWebServiceVisible = false;
            _view.DeIdentifyVisible = false;

            if (_logDeIdentifierControlPresenter != null)
            {
               _logDeIdentifierControlPresenter.SetDeIdentificationEditorMode(e);
            }
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// Login
      /// </summary>
      public void Login()
      {
         try
         {
            // When the login completes, ServerLoginPresenter_Server_LoggedIn reloads the reference
            // specification into the model.
            var presenter = ShowServerLogin();
            presenter.Server_LoggedIn += ServerLoginPresenter_Server_LoggedIn;
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// Open
      /// </summary>
      public void OpenLibrary()
      {
         try
         {
            // Same as Login, except that true is passed to ShowServerLogin.
            var presenter = ShowServerLogin(true);
            presenter.Server_LoggedIn += ServerLoginPresenter_Server_LoggedIn;
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// Logout
      /// </summary>
      public void Logout()
      {
         // Logging out only turns off server use on the adapter, through the private Close method
         // below.
         try
         {
            // Close window
            Close();
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// Update connection status
      /// </summary>
      public override void UpdateConnectionStatus()
      {
         // Does nothing before a view is registered. When the call arrives off the UI thread, the
         // method queues itself on the view's thread and returns, so the code below runs only on
         // that thread.
         if (_view == null)
         {
            return;
         }

         // If method is not invoked
         if (_view.InvokeMethodRequired)
         {
            _view.InvokeMethod(new UpdateConnectionStatusDelegate(UpdateConnectionStatus));
            return;
         }

         // Update the status
         try
         {
            // Recent Specification Files
            var workgroupPath = ApplicationContext.Instance.IsWorkgroupEdition ? Adapter.Instance.CurrentLibraryPath : null;
            // Only the recent rules list is refreshed here; the recent log list is refreshed when
            // the File menu opens.
            _view.DeIdentificationSettingsRecentFiles = ApplicationContext.Instance.RecentFiles.GetFiles(DocumentPackageType.DeIdentificationRules, workgroupPath);
         }
         catch (Exception ex)
         {
            // Failures here are only logged and never shown to the user, unlike the handlers that
            // call ManageException.
            ErrorUtil.LogError(ex);
         }
      }

      #endregion

      #region Private Event Methods

      /// <summary>
      /// Handle Adapter notification that the connection status has changed
      /// </summary>
      private void Adapter_ConnectionStatusChanged(object sender, EventArgs e)
      {
         // Connection changes only refresh the recent rules list, through UpdateConnectionStatus.
         try
         {
            // Update connection status
            UpdateConnectionStatus();
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// View eventhandler MenuFile_DropDownOpening.
      /// </summary>
      private void View_MenuFile_DropDownOpening(object sender, EventArgs e)
      {
         try
         {
            // Recent DeIdentification Files
            var workgroupPath = ApplicationContext.Instance.IsWorkgroupEdition ? Adapter.Instance.CurrentLibraryPath : null;
            // Both recent lists are rebuilt every time the File menu opens, so entries added or
            // removed since the last opening appear.
            _view.DeIdentificationSettingsRecentFiles = ApplicationContext.Instance.RecentFiles.GetFiles(DocumentPackageType.DeIdentificationRules, workgroupPath);
            _view.LogFileRecentFiles = ApplicationContext.Instance.RecentFiles.GetFiles(DocumentPackageType.Log, workgroupPath);
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// View eventhandler New_Clicked.
      /// </summary>
      private void View_New_Clicked(object sender, EventArgs e)
      {
         try
         {
            if (_logDeIdentifierControlPresenter != null)
            {
               // Messages are cleared first, then empty rules are started. De-identify is disabled
               // afterwards even when the child presenter is null.
               _logDeIdentifierControlPresenter.ClearMessages();
            }

            // Create new DeIdentification Settings
            if (_logDeIdentifierControlPresenter != null)
            {
               _logDeIdentifierControlPresenter.StartNewDeIdentificationSettings(false);
            }

            //View Model
            _view.DeIdentifyEnabled = false;
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// View eventhandler OpenDefaultDeIdentificationSettings_Clicked.
      /// </summary>
      private void View_OpenDefaultDeIdentificationSettings_Clicked(object sender, EventArgs e)
      {
         try
         {
            // Create new DeIdentification Settings
            if (_logDeIdentifierControlPresenter != null)
            {
               // true is passed here, whereas the New command passes false for the same call.
               _logDeIdentifierControlPresenter.StartNewDeIdentificationSettings(true);
            }
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// View eventhandler OpenDeIdentificationSettings_Clicked.
      /// </summary>
      private void View_OpenDeIdentificationSettings_Clicked(object sender, EventArgs e)
      {
         try
         {
            // Open Open file dialog
            if (_logDeIdentifierControlPresenter != null)
            {
               // The file dialog is shown by the child presenter; this presenter is told of the
               // outcome through DeIdentificationSource_Changed.
               _logDeIdentifierControlPresenter.OpenExistingDeIdentificationSettings();
            }
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// View eventhandler ImportDeIdentificationSettings_Clicked
      /// </summary>
      private void View_ImportDeIdentificationSettings_Clicked(object sender, EventArgs e)
      {
         try
         {
            // Open Open file dialog
            if (_logDeIdentifierControlPresenter != null)
            {
               _logDeIdentifierControlPresenter.ImportDeIdentificationSettings();
            }
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// View eventhandler SaveDeIdentificationSettings_Clicked.
      /// </summary>
      private void View_SaveDeIdentificationSettings_Clicked(object sender, EventArgs e)
      {
         try
         {
            // Save DeIdentification Settings
            if (_logDeIdentifierControlPresenter != null)
            {
               // When saving completes, the child raises SaveDeIdentificationSettings_Done, which
               // clears the change mark.
               _logDeIdentifierControlPresenter.SaveDeIdentificationSettings();
            }
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// View eventhandler SaveAsDeIdentificationSettings_Clicked.
      /// </summary>
      private void View_SaveAsDeIdentificationSettings_Clicked(object sender, EventArgs e)
      {
         try
         {
            // Save As DeIdentification Rules
            if (_logDeIdentifierControlPresenter != null)
            {
               _logDeIdentifierControlPresenter.SaveAsDeIdentificationSettings();
            }
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// View eventhandler OpenLog_Clicked.
      /// </summary>
      private void View_OpenLog_Clicked(object sender, EventArgs e)
      {
         try
         {
            if (_logDeIdentifierControlPresenter != null)
            {
               // A log is not opened directly but through the reference selector; the chosen files
               // arrive in HL7ReferenceSelectorPresenter_Reference_Selected.
               ShowReferenceSelector();
            }
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// View eventhandler LogFileRecentFile_Clicked.
      /// </summary>
      private void View_LogFileRecentFile_Clicked(object sender, ObjectEventArgs e)
      {
         try
         {
            // The recent path comes as the event's Object. A null event or a non-string value
            // gives null, and then nothing happens.
            var filePath = e?.Object as string;

            if (!string.IsNullOrEmpty(filePath))
            {
               // GetOpenEntry returns null when the library lookup yields nothing or throws a
               // GenericException. In the latter case the user sees that error and then this
               // warning, and in both cases the path is removed from the recent log list.
               var openEntry = GetOpenEntry(filePath);

               if (openEntry != null)
               {
                  // Open log file
                  OpenLog(openEntry);
               }
               else
               {
                  var hdrRecentFileNotFound = ResourceUtil.GetResource(_resourceManager, "ttlDeIdentificationControlRecentFileNotFound");
                  var lblRecentFileNotFound = ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationControlRecentFileNotFound");

                  var warning = new WarningMessage(hdrRecentFileNotFound, lblRecentFileNotFound);
                  _view.ShowWarning(warning);

                  RemoveRecentFile(DocumentPackageType.Log, filePath);
               }
            }
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// View eventhandler ConfigureWebService_Clicked.
      /// </summary>
      private void View_ConfigureWebService_Clicked(object sender, EventArgs e)
      {
         try
         {
            // The dialog starts with the saved URL, or with the default constant when none is
            // saved. The five handlers are attached to each newly shown dialog presenter.
            var configureWebService = new ConfigureWebServiceModel(ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<string>(AppSettingType.CLOAK_WEB_SERVICE_URL, WEB_SERVICE_URL_DEFAULT_VALUE));
            var presenter = _view.ShowConfigureWebService(configureWebService);
            presenter.Export_Clicked += ConfigureWebServicePresenter_Export_Clicked;
            presenter.ResetToDefault_Clicked += ConfigureWebServicePresenter_ResetToDefault_Clicked;
            presenter.ClearCache_Clicked += ConfigureWebServicePresenter_ClearCache_Clicked;
            presenter.GetStatistics_Clicked += ConfigureWebServicePresenter_GetStatistics_Clicked;
            presenter.ManageLicense_Clicked += ConfigureWebServicePresenter_ManageLicense_Clicked;
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// View eventhandler DeIdentify_Clicked.
      /// </summary>
      private void View_DeIdentify_Clicked(object sender, EventArgs e)
      {
         try
         {
            if (_logDeIdentifierControlPresenter != null)
            {
               // Enabling of this command follows the child's SaveResultEnabled_Changed event and
               // the open and new handlers above.
               _logDeIdentifierControlPresenter.DeIdentify();
            }
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// View eventhandler DeIdentificationRulesRecentFile_Clicked.
      /// </summary>
      private void View_DeIdentificationRulesRecentFile_Clicked(object sender, ObjectEventArgs e)
      {
         try
         {
            var filePath = e?.Object as string;

            if (!string.IsNullOrEmpty(filePath))
            {
               // Same flow as the recent log handler, but opening rules and removing a stale path
               // from the recent rules list.
               var openEntry = GetOpenEntry(filePath);

               if (openEntry != null)
               {
                  // Open DeIdentification Rules file
                  OpenDeIdentifySetting(openEntry);
               }
               else
               {
                  var hdrRecentFileNotFound = ResourceUtil.GetResource(_resourceManager, "ttlDeIdentificationControlRecentFileNotFound");
                  var lblRecentFileNotFound = ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationControlRecentFileNotFound");

                  var warning = new WarningMessage(hdrRecentFileNotFound, lblRecentFileNotFound);
                  _view.ShowWarning(warning);

                  RemoveRecentFile(DocumentPackageType.DeIdentificationRules, filePath);
               }
            }
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// View eventhandler OpenOptions_Clicked.
      /// </summary>
      private void View_OpenOptions_Clicked(object sender, EventArgs e)
      {
         try
         {
            // Show options
            OpenOptions();
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// View eventhandler OpenOnlineHelp_Clicked.
      /// </summary>
      private void View_OpenOnlineHelp_Clicked(object sender, EventArgs e)
      {
         try
         {
            // Process.Start with a URL lets the shell open it with the default handler.
            Process.Start(ONLINE_HELP_URL);
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// View eventhandler OpenSendFeedback_Clicked.
      /// </summary>
      private void View_OpenSendFeedback_Clicked(object sender, EventArgs e)
      {
         try
         {
            // The feedback dialog is provided by the base presenter.
            ShowSendFeedback();
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// View eventhandler CheckForUpdate_Clicked.
      /// </summary>
      private void View_CheckForUpdate_Clicked(object sender, EventArgs e)
      {
         try
         {
            CheckForUpdate(true);
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// View eventhandler OpenAboutBox_Clicked.
      /// </summary>
      private void View_OpenAboutBox_Clicked(object sender, EventArgs e)
      {
         try
         {
            ShowAboutBox();
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// View eventhandler HL7ReferenceSelector_LoadingCancel_Clicked.
      /// </summary>
      private void View_HL7ReferenceSelector_LoadingCancel_Clicked(object sender, EventArgs e)
      {
         try
         {
            if (_logDeIdentifierControlPresenter != null)
            {
               // Cancels a message load that the child presenter has in progress.
               _logDeIdentifierControlPresenter.CancelLoading();
            }
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// View eventhandler ParentForm_Closing.
      /// </summary>
      private void View_ParentForm_Closing(object sender, CancelEventArgs e)
      {
         try
         {
            // Closing is cancelled whenever CloseDeIdentificationSettings returns false, and that
            // includes the case of no child presenter. For example, after UnregisterView has set
            // the child to null, e.Cancel becomes true.
            e.Cancel = !CloseDeIdentificationSettings();
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// View eventhandler ParentForm_Closed.
      /// </summary>
      private void View_ParentForm_Closed(object sender, EventArgs e)
      {
         try
         {
            // The view is closed before Closed is raised, so subscribers are notified after the
            // view has shut.
            _view.CloseCloak();
            OnClosed(this, EventArgs.Empty);
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// HL7ReferenceSelectorPresenter eventhandler Reference_Selected.
      /// </summary>
      private void HL7ReferenceSelectorPresenter_Reference_Selected(object sender, LogReferenceSelectionEventArgs e)
      {
         try
         {
            // The selector's handlers are detached as soon as it answers, whether with a selection
            // or a cancel, so each selector triggers these handlers at most once.
            var hl7ReferenceSelectorPresenter = sender as HL7ReferenceSelectorPresenter;

            if (hl7ReferenceSelectorPresenter != null)
            {
               // Detach events
               hl7ReferenceSelectorPresenter.Reference_Selected -= HL7ReferenceSelectorPresenter_Reference_Selected;
               hl7ReferenceSelectorPresenter.Selection_Cancelled -= HL7ReferenceSelectorPresenter_Selection_Cancelled;
            }

            if (e != null && e.LogReferenceSelection != null)
            {
               // Reset View
               _view.LogDeIdentifier = e.LogReferenceSelection as LogDeIdentifierModel;
               _view.LogDeIdentifier.MessageBeginningDelimiterRegex = Context.Instance.MessageBeginningDelimiterRegex;
               _view.LogDeIdentifier.MessageEndingDelimiterRegex = Context.Instance.MessageEndingDelimiterRegex;
               _view.LogDeIdentifier.SegmentEndingDelimiterRegex = Context.Instance.SegmentEndingDelimiterRegex;
               _view.LogDeIdentifier.DeIdentificationOptions = Context.Instance.DeIdentificationOptions;

               // Display data in controls
               _logDeIdentifierControlPresenter.DisplayData(_view.LogDeIdentifier, true);
               _logDeIdentifierControlPresenter.LoadingMessage_Step -= LogDeIdentifierControlPresenter_LoadingMessage_Step;
               _logDeIdentifierControlPresenter.LoadingMessage_Step += LogDeIdentifierControlPresenter_LoadingMessage_Step;

               // View Model
               _view.DeIdentifyEnabled = true;

               // Add to recent file
               if (_view.LogDeIdentifier.FileMessages != null)
               {
                  // Every file in the selection is added to the recent log list, using the keys of
                  // the message dictionary.
                  RecentlyOpenedFiles.AddRecentFile(DocumentPackageType.Log, _view.LogDeIdentifier.FileMessages.Keys, Adapter.Instance.CurrentLibraryPath);
               }
            }
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// HL7ReferenceSelectorPresenter eventhandler Selection_Cancelled.
      /// </summary>
      private void HL7ReferenceSelectorPresenter_Selection_Cancelled(object sender, EventArgs e)
      {
         try
         {
            // Cancelling only detaches the selector; the current model and display stay as they
            // were.
            var hl7ReferenceSelectorPresenter = sender as HL7ReferenceSelectorPresenter;

            if (hl7ReferenceSelectorPresenter != null)
            {
               // Detach events
               hl7ReferenceSelectorPresenter.Reference_Selected -= HL7ReferenceSelectorPresenter_Reference_Selected;
               hl7ReferenceSelectorPresenter.Selection_Cancelled -= HL7ReferenceSelectorPresenter_Selection_Cancelled;
            }
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// LogDeIdentifierControlPresenter eventhandler LoadingMessage_Step.
      /// </summary>
      private void LogDeIdentifierControlPresenter_LoadingMessage_Step(object sender, LoadingProgressEventArgs e)
      {
         // Progress is passed to UpdateMessageLoadingStatus, which moves the work to the UI thread
         // when needed.
         try
         {
            // Update progress bar
            UpdateMessageLoadingStatus(e);
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// LogDeIdentifierControlPresenter eventhandler DeIdentificationSettings_Changed.
      /// </summary>
      private void LogDeIdentifierControlPresenter_DeIdentificationSettings_Changed(object sender, EventArgs e)
      {
         try
         {
            // Update de-identification settings; if Fields and Datatypes are 0, there is no de-identification settings
            if (_view.LogDeIdentifier.DeIdentificationSettings.Fields.Count != 0 || _view.LogDeIdentifier.DeIdentificationSettings.DataTypes.Count != 0)
            {
               // Only ever marks the settings as changed here; the mark is cleared by
               // SaveDeIdentificationSettings_Done.
               SetDeIdentificationSettingsChangeStatus(true);
            }
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// LogDeIdentifierControlPresenter eventhandler DeIdentificationSource_Changed.
      /// </summary>
      private void LogDeIdentifierControlPresenter_DeIdentificationSource_Changed(object sender, LogDeIdentifierEventArgs e)
      {
         try
         {
            if (e != null)
            {
               //View Model
               _view.UpdateFileNameHeader(e.FileName);
               // Stores the source's settings in the view model; DeIdentificationSettings_Changed
               // later counts its fields and data types.
               _view.LogDeIdentifier.DeIdentificationSettings = e.DeIdentificationSettings;
            }
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// LogDeIdentifierControlPresenter eventhandler SaveResultEnabled_Changed.
      /// </summary>
      private void LogDeIdentifierControlPresenter_SaveResultEnabled_Changed(object sender, EnabledChangedEventArgs e)
      {
         try
         {
            // The child's save-result state drives whether the view's De-identify command is
            // enabled.
            _view.DeIdentifyEnabled = e.Enabled;
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// LogDeIdentifierControlPresenter eventhandler SaveDeIdentificationSettings_Done.
      /// </summary>
      private void LogDeIdentifierControlPresenter_SaveDeIdentificationSettings_Done(object sender, EventArgs e)
      {
         try
         {
            // Reset Specification change
            SetDeIdentificationSettingsChangeStatus(false);
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// LogDeIdentifierControlPresenter eventhandler UpdateLibraryDocumentStatus_Required.
      /// </summary>
      private void LogDeIdentifierControlPresenter_UpdateLibraryDocumentStatus_Required(object sender, UpdateLibraryDocumentStatusEventArgs e)
      {
         // Re-raised unchanged, keeping the child presenter as sender, for the listeners of this
         // presenter.
         OnUpdateLibraryDocumentStatus_Required(sender, e);
      }

      /// <summary>
      /// LogDeIdentifierControlPresenter eventhandler UpdateDocumentPackage_Required.
      /// </summary>
      private void LogDeIdentifierControlPresenter_UpdateDocumentPackage_Required(object sender, UpdateDocumentPackageEventArgs e)
      {
         OnUpdateDocumentPackage_Required(sender, e);
      }

      /// <summary>
      /// LogDeIdentifierControlPresenter eventhandler SaveDeIdentificationSettings_EnabledChanged.
      /// </summary>
      private void LogDeIdentifierControlPresenter_SaveDeIdentificationSettings_EnabledChanged(object sender, EnabledChangedEventArgs e)
      {
         try
         {
            // The view's Save command follows the child's enabled state directly.
            _view.SaveDeIdentificationSettingsEnabled = e.Enabled;
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// LogDeIdentifierControlPresenter eventhandler SetReferenceProfile_Clicked.
      /// </summary>
      private void LogDeIdentifierControlPresenter_SetReferenceProfile_Clicked(object sender, EventArgs e)
      {
         try
         {
            // Open options and specification part
            OpenOptions();
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// LogDeIdentifierControlPresenter eventhandler LoadMessage_Clicked.
      /// </summary>
      private void LogDeIdentifierControlPresenter_LoadMessage_Clicked(object sender, EventArgs e)
      {
         try
         {
            if (_logDeIdentifierControlPresenter != null)
            {
               ShowReferenceSelector();
            }
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// LogDeIdentifierControlPresenter eventhandler ShowProfileDefinition_Clicked.
      /// </summary>
      private void LogDeIdentifierControlPresenter_ShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
      {
         OnShowProfileDefinition_Clicked(sender, e);
      }

      /// <summary>
      /// OptionPresenter eventhandler Closed.
      /// </summary>
      private void OptionPresenter_Closed(object sender, OptionClosedEventArgs e)
      {
         // The handler detaches itself first, so each Options dialog reloads the model at most
         // once. The model is rebuilt only when the options changed and a model exists.
         try
         {
            var optionPresenter = sender as OptionPresenter;
            if (optionPresenter != null)
            {
               // Detach events
               optionPresenter.Closed -= OptionPresenter_Closed;
            }

            // If option has changed
            if (e.OptionChanged && _view.LogDeIdentifier != null)
            {
               //Update Display
               bool useReferenceSpecification = Context.Instance.UseReferenceSpecification;
               string referenceSpecificationId = Context.Instance.ReferenceSpecificationId;
               // Unlike RegisterView, the reference is reloaded even when the model already holds
               // one. It is cleared to null when Context disables the reference or gives no id.
               if (useReferenceSpecification && !string.IsNullOrEmpty(referenceSpecificationId))
               {
                  _view.LogDeIdentifier.ReferenceLibraryDocument = DocumentLibraryUtil.GetLibraryDocumentById(referenceSpecificationId);
                  _view.ShowLoadingIcon();
                  _view.LogDeIdentifier.ReferenceSpecificationDefinition = DocumentLibraryHL7Util.GetSpecificationDefinition(referenceSpecificationId);
                  _view.HideLoadingIcon();
               }
               else
               {
                  _view.LogDeIdentifier.ReferenceLibraryDocument = null;
                  _view.LogDeIdentifier.ReferenceSpecificationDefinition = null;
               }
               if (_view.LogDeIdentifier.ReferenceSpecificationDefinition != null && _view.LogDeIdentifier.ReferenceSpecificationDefinition.TableLibrary != null)
               {
                  // If Specification is part of a Workgroup, table library has been flag as part of the workgroup, but we are not in workgroup mode, we need to reset.
                  _view.LogDeIdentifier.ReferenceSpecificationDefinition.TableLibrary.IsStandAlone = true;
               }
               _view.LogDeIdentifier.MessageBeginningDelimiterRegex = Context.Instance.MessageBeginningDelimiterRegex;
               _view.LogDeIdentifier.MessageEndingDelimiterRegex = Context.Instance.MessageEndingDelimiterRegex;
               _view.LogDeIdentifier.SegmentEndingDelimiterRegex = Context.Instance.SegmentEndingDelimiterRegex;
               _view.LogDeIdentifier.DeIdentificationOptions = Context.Instance.DeIdentificationOptions;

               // Display data for LogDeIdentifier
               _logDeIdentifierControlPresenter.DisplayData(_view.LogDeIdentifier, true);
               _logDeIdentifierControlPresenter.LoadingMessage_Step -= LogDeIdentifierControlPresenter_LoadingMessage_Step;
               _logDeIdentifierControlPresenter.LoadingMessage_Step += LogDeIdentifierControlPresenter_LoadingMessage_Step;
            }
         }
         catch (GenericException ex)
         {
            // Same handling as in RegisterView: the loading icon may still be visible when a
            // GenericException occurs, so it is hidden before the error is shown.
            _view.HideLoadingIcon();
            _view.ShowError(new ErrorMessage(ErrorType.USER, ex.Title, ex.Message, null));
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// ServerLoginPresenter eventhandler Server_LoggedIn.
      /// </summary>
      private void ServerLoginPresenter_Server_LoggedIn(object sender, ServerLoginEventArgs e)
      {
         // Reloads the reference the same way as OptionPresenter_Closed after a login, but without
         // checking for an option change. Here the loading icon is shown before the document
         // lookup as well.
         try
         {
            // Reload model based on user library
            bool useReferenceSpecification = Context.Instance.UseReferenceSpecification;
            string referenceSpecificationId = Context.Instance.ReferenceSpecificationId;
            if (useReferenceSpecification && !string.IsNullOrEmpty(referenceSpecificationId))
            {
               _view.ShowLoadingIcon();
               _view.LogDeIdentifier.ReferenceLibraryDocument = DocumentLibraryUtil.GetLibraryDocumentById(referenceSpecificationId);
               _view.LogDeIdentifier.ReferenceSpecificationDefinition = DocumentLibraryHL7Util.GetSpecificationDefinition(referenceSpecificationId);
               _view.HideLoadingIcon();
            }
            else
            {
               _view.LogDeIdentifier.ReferenceLibraryDocument = null;
               _view.LogDeIdentifier.ReferenceSpecificationDefinition = null;
            }
            if (_view.LogDeIdentifier.ReferenceSpecificationDefinition != null && _view.LogDeIdentifier.ReferenceSpecificationDefinition.TableLibrary != null)
            {
               // If Specification is part of a Workgroup, table library has been flag as part of the workgroup, but we are not in workgroup mode, we need to reset.
               _view.LogDeIdentifier.ReferenceSpecificationDefinition.TableLibrary.IsStandAlone = true;
            }
            _logDeIdentifierControlPresenter.DisplayData(_view.LogDeIdentifier, true);
            _logDeIdentifierControlPresenter.LoadingMessage_Step -= LogDeIdentifierControlPresenter_LoadingMessage_Step;
            _logDeIdentifierControlPresenter.LoadingMessage_Step += LogDeIdentifierControlPresenter_LoadingMessage_Step;
         }
         catch (GenericException ex)
         {
            _view.HideLoadingIcon();
            _view.ShowError(new ErrorMessage(ErrorType.USER, ex.Title, ex.Message, null));
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// Stop using the server
      /// </summary>
      private void Close()
      {
         // Only turns off server use on the adapter; no window or view is closed.
         Adapter.Instance.SetUseServer(false);
      }

      /// <summary>
      /// ConfigureWebServicePresenter eventhandler Export_Clicked.
      /// </summary>
      private void ConfigureWebServicePresenter_Export_Clicked(object sender, ConfigureWebServiceEventArgs e)
      {
         try
         {
            // Nothing happens without an event, a model and a non-empty URL.
            if (e != null && e.ConfigureWebService != null && !string.IsNullOrEmpty(e.ConfigureWebService.Url))
            {
               // The using block disposes the channel on every path, including the early returns
               // below. A null channel is allowed and is reported as a connection error.
               using (var client = NetworkUtil.GetClientChannel<ICloakService>(WEB_SERVICE_ENDPOINT_NAME, e.ConfigureWebService.Url))
               {
                  // The connection-error title is read up front because every error branch below
                  // uses it as its header.
                  var hdrCannotConnect = ResourceUtil.GetResource(_resourceManager, "ttlDeIdentificationControlConfigureWebServiceCannotConnectToWebServiceError");

                  if (client == null)
                  {
                     var lblCannotConnect = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationControlConfigureWebServiceCannotConnectToWebServiceError"), e.ConfigureWebService.Url);
                     _view.ShowError(new ErrorMessage(ErrorType.USER, hdrCannotConnect, lblCannotConnect, null));
                     return;
                  }

                  var msg = ResourceUtil.GetResource(_resourceManager, "msgDeIdentificationControlConfigureWebService_ExportDeIdentificationRules");
                  // Each error branch hides the wait icon itself before showing its message,
                  // because its return skips the HideWaitIcon call at the end.
                  _view.ShowWaitIcon(msg);

                  // The URL is saved only when all three service calls have returned without
                  // throwing.
                  try
                  {
                     // Reference Specification
                     var referenceSpecificationDefinition = DocumentLibraryHL7Util.GetSpecificationDefinition(Context.Instance.ReferenceSpecificationId);
                     if (referenceSpecificationDefinition != null)
                     {
                        (client as ICloakService).SetReferenceSpecificationDefinition(new SpecificationPackage(referenceSpecificationDefinition));
                     }

                     // The delimiters are read from the shared Context, the same values applied to
                     // the local model.
                     var messageBeginningDelimiterRegex = Context.Instance.MessageBeginningDelimiterRegex;
                     var messageEndingDelimiterRegex = Context.Instance.MessageEndingDelimiterRegex;
                     var segmentEndingDelimiterRegex = Context.Instance.SegmentEndingDelimiterRegex;

                     // Send De-Identification
                     (client as ICloakService).SetHL7DeIdentificationSettings(GetDeIdentificationSettings());
                     (client as ICloakService).SetHL7MessageReaderDelimiters(messageBeginningDelimiterRegex, messageEndingDelimiterRegex, segmentEndingDelimiterRegex);

                     // Save Url for next session
                     SaveConfigureWebServiceUrl(e.ConfigureWebService.Url);
                  }
                  catch (EndpointNotFoundException)
                  {
                     // WCF throws EndpointNotFoundException when nothing answers at the address;
                     // the message names the URL that was tried.
                     _view.HideWaitIcon();
                     var warning = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationControlConfigureWebService_NotFound"), e.ConfigureWebService.Url);
                     _view.ShowError(new ErrorMessage(ErrorType.USER, hdrCannotConnect, warning, null));
                     return;
                  }
                  catch (GenericException ex)
                  {
                     _view.HideWaitIcon();
                     _view.ShowError(new ErrorMessage(ErrorType.USER, ex.Title, ex.Message, null));
                     return;
                  }
                  catch (FaultException<ServiceFault> ex)
                  {
                     _view.HideWaitIcon();
                     // Faults declared by the contract as ServiceFault are shown with the fault's
                     // message placed into the export-failure text.
                     var hdrCouldNotExport = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationControlConfigureWebServiceCannotExportDeIdentificationRulesError"), ex.Message);
                     _view.ShowError(new ErrorMessage(ErrorType.USER, hdrCannotConnect, hdrCouldNotExport, null));
                     return;
                  }

                  _view.HideWaitIcon();
               }
            }
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// ConfigureWebServicePresenter eventhandler ResetToDefault_Clicked.
      /// </summary>
      private void ConfigureWebServicePresenter_ResetToDefault_Clicked(object sender, ConfigureWebServiceEventArgs e)
      {
         try
         {
            if (e != null && e.ConfigureWebService != null && !string.IsNullOrEmpty(e.ConfigureWebService.Url))
            {
               // Same channel and error handling as the export handler, differing only in the
               // operation, the wait text and the fault text. GenericException is not caught here,
               // so it falls through to ManageException.
               using (var client = NetworkUtil.GetClientChannel<ICloakService>(WEB_SERVICE_ENDPOINT_NAME, e.ConfigureWebService.Url))
               {
                  var hdrCannotConnect = ResourceUtil.GetResource(_resourceManager, "ttlDeIdentificationControlConfigureWebServiceCannotConnectToWebServiceError");

                  if (client == null)
                  {
                     var lblCannotConnect = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationControlConfigureWebServiceCannotConnectToWebServiceError"), e.ConfigureWebService.Url);
                     _view.ShowError(new ErrorMessage(ErrorType.USER, hdrCannotConnect, lblCannotConnect, null));
                     return;
                  }

                  var msg = ResourceUtil.GetResource(_resourceManager, "msgDeIdentificationControlConfigureWebService_ResetToDefault");
                  _view.ShowWaitIcon(msg);

                  try
                  {
                     // Send Reset
                     (client as ICloakService).ResetToDefault();

                     // Save Url for next session
                     SaveConfigureWebServiceUrl(e.ConfigureWebService.Url);
                  }
                  catch (EndpointNotFoundException)
                  {
                     _view.HideWaitIcon();
                     var warning = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationControlConfigureWebService_NotFound"), e.ConfigureWebService.Url);
                     _view.ShowError(new ErrorMessage(ErrorType.USER, hdrCannotConnect, warning, null));
                     return;
                  }
                  catch (FaultException<ServiceFault> ex)
                  {
                     _view.HideWaitIcon();
                     var hdrCouldNotExport = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationControlConfigureWebServiceCannotResetToDefault"), ex.Message);
                     _view.ShowError(new ErrorMessage(ErrorType.USER, hdrCannotConnect, hdrCouldNotExport, null));
                     return;
                  }

                  _view.HideWaitIcon();
               }
            }
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// ConfigureWebServicePresenter eventhandler ClearCache_Clicked.
      /// </summary>
      private void ConfigureWebServicePresenter_ClearCache_Clicked(object sender, ConfigureWebServiceEventArgs e)
      {
         try
         {
            if (e != null && e.ConfigureWebService != null && !string.IsNullOrEmpty(e.ConfigureWebService.Url))
            {
               // Same pattern again, calling ClearCache on the service.
               using (var client = NetworkUtil.GetClientChannel<ICloakService>(WEB_SERVICE_ENDPOINT_NAME, e.ConfigureWebService.Url))
               {
                  var hdrCannotConnect = ResourceUtil.GetResource(_resourceManager, "ttlDeIdentificationControlConfigureWebServiceCannotConnectToWebServiceError");

                  if (client == null)
                  {
                     var lblCannotConnect = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationControlConfigureWebServiceCannotConnectToWebServiceError"), e.ConfigureWebService.Url);
                     _view.ShowError(new ErrorMessage(ErrorType.USER, hdrCannotConnect, lblCannotConnect, null));
                     return;
                  }

                  var msg = ResourceUtil.GetResource(_resourceManager, "msgDeIdentificationControlConfigureWebService_ClearCache");
                  _view.ShowWaitIcon(msg);

                  try
                  {
                     // Send Clear Cache
                     (client as ICloakService).ClearCache();

                     // Save Url for next session
                     SaveConfigureWebServiceUrl(e.ConfigureWebService.Url);
                  }
                  catch (EndpointNotFoundException)
                  {
                     _view.HideWaitIcon();
                     var warning = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationControlConfigureWebService_NotFound"), e.ConfigureWebService.Url);
                     _view.ShowError(new ErrorMessage(ErrorType.USER, hdrCannotConnect, warning, null));
                     return;
                  }
                  catch (FaultException<ServiceFault> ex)
                  {
                     _view.HideWaitIcon();
                     var hdrCouldNotExport = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationControlConfigureWebServiceCannotClearCache"), ex.Message);
                     _view.ShowError(new ErrorMessage(ErrorType.USER, hdrCannotConnect, hdrCouldNotExport, null));
                     return;
                  }

                  _view.HideWaitIcon();
               }
            }
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// ConfigureWebServicePresenter eventhandler GetStatistics_Clicked.
      /// </summary>
      private void ConfigureWebServicePresenter_GetStatistics_Clicked(object sender, ConfigureWebServiceEventArgs e)
      {
         try
         {
            if (e != null && e.ConfigureWebService != null && !string.IsNullOrEmpty(e.ConfigureWebService.Url))
            {
               using (var client = NetworkUtil.GetClientChannel<ICloakService>(WEB_SERVICE_ENDPOINT_NAME, e.ConfigureWebService.Url))
               {
                  var hdrCannotConnect = ResourceUtil.GetResource(_resourceManager, "ttlDeIdentificationControlConfigureWebServiceCannotConnectToWebServiceError");

                  if (client == null)
                  {
                     var lblCannotConnect = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationControlConfigureWebServiceCannotConnectToWebServiceError"), e.ConfigureWebService.Url);
                     _view.ShowError(new ErrorMessage(ErrorType.USER, hdrCannotConnect, lblCannotConnect, null));
                     return;
                  }

                  var msg = ResourceUtil.GetResource(_resourceManager, "msgDeIdentificationControlConfigureWebService_GetStatistics");
                  _view.ShowWaitIcon(msg);

                  try
                  {
                     // Get Statistics
                     var statistics = (client as ICloakService).GetStatistics();

                     // A null result shows nothing and does not save the URL. The statistics
                     // dialog is opened before the wait icon is hidden.
                     if (statistics != null)
                     {
                        // The service result is wrapped in the model whose five properties the
                        // statistics form binds to its text boxes.
                        var webServiceStatistics = new WebServiceStatisticsModel(statistics);
                        _view.ShowWebServiceStatistics(webServiceStatistics);

                        // Save Url for next session
                        SaveConfigureWebServiceUrl(e.ConfigureWebService.Url);
                     }
                  }
                  catch (EndpointNotFoundException)
                  {
                     _view.HideWaitIcon();
                     var warning = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationControlConfigureWebService_NotFound"), e.ConfigureWebService.Url);
                     _view.ShowError(new ErrorMessage(ErrorType.USER, hdrCannotConnect, warning, null));

                     return;
                  }
                  catch (FaultException<ServiceFault> ex)
                  {
                     _view.HideWaitIcon();
                     var hdrCouldNotExport = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationControlConfigureWebServiceCannotGetStatistics"), ex.Message);
                     _view.ShowError(new ErrorMessage(ErrorType.USER, hdrCannotConnect, hdrCouldNotExport, null));

                     return;
                  }

                  _view.HideWaitIcon();
               }
            }
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// ConfigureWebServicePresenter eventhandler ManageLicense_Clicked.
      /// </summary>
      private void ConfigureWebServicePresenter_ManageLicense_Clicked(object sender, ConfigureWebServiceEventArgs e)
      {
         try
         {
            if (e != null && e.ConfigureWebService != null && !string.IsNullOrEmpty(e.ConfigureWebService.Url))
            {
               // No service call is made here; the URL is saved right after
               // ShowManageWebServiceLicense returns.
               _view.ShowManageWebServiceLicense(e.ConfigureWebService);

               // Save Url for next session
               SaveConfigureWebServiceUrl(e.ConfigureWebService.Url);
            }
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }
      #endregion

      #region Private Methods

      /// <summary>
      /// Close De-Identification settings
      /// </summary>
      private bool CloseDeIdentificationSettings()
      {
         // False when there is no child presenter, which makes View_ParentForm_Closing cancel the
         // close.
         return _logDeIdentifierControlPresenter != null && _logDeIdentifierControlPresenter.CloseDeIdentificationSettings();
      }

      /// <summary>
      /// Get open entry from filename
      /// </summary>
      private OpenSaveEntry GetOpenEntry(string fileName)
      {
         var openEntry = default(OpenSaveEntry);

         // The icon is hidden both on success and after a GenericException, which is shown as a
         // user error before null is returned. Any other exception propagates to the caller's
         // handler.
         _view.ShowLoadingIcon();

         try
         {
            openEntry =  DocumentLibraryUtil.GetOpenSaveEntryFromFileName(fileName);
         }
         catch (GenericException ex)
         {
            _view.ShowError(new ErrorMessage(ErrorType.USER, ex.Title, ex.Message, null));
         }

         _view.HideLoadingIcon();

         return openEntry;
      }

      /// <summary>
      /// Remove DocumentPackage from recent file
      /// </summary>
      private void RemoveRecentFile(DocumentPackageType documentPackageType, string filePath)
      {
         // Removal uses the type, the path and the adapter's current library path, the same kinds
         // of values used when files are added.
         RecentlyOpenedFiles.RemoveRecentFile(documentPackageType, filePath, Adapter.Instance.CurrentLibraryPath);
      }

      /// <summary>
      /// Show HL7 reference selector
      /// </summary>
      private void ShowReferenceSelector()
      {
         try
         {
            // The current model is passed to the selector; the replacement model arrives through
            // Reference_Selected.
            var hl7ReferenceSelectorPresenter = _view.ShowHL7ReferenceSelector(_view.LogDeIdentifier);
            hl7ReferenceSelectorPresenter.Reference_Selected += HL7ReferenceSelectorPresenter_Reference_Selected;
            hl7ReferenceSelectorPresenter.Selection_Cancelled += HL7ReferenceSelectorPresenter_Selection_Cancelled;
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// Save Configure WebService Url
      /// </summary>
      private void SaveConfigureWebServiceUrl(string url)
      {
         try
         {
            // A failure while saving goes to ManageException; the service call that preceded it is
            // not undone.
            ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.CLOAK_WEB_SERVICE_URL, url);
            ApplicationContext.Instance.SaveAppSettings();
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.SYSTEM, ex);
         }
      }

      /// <summary>
      /// Open options
      /// </summary>
      private void OpenOptions()
      {
         // Options open only once the child presenter exists; the Closed handler reloads the model
         // when something changed.
         if (_logDeIdentifierControlPresenter != null)
         {
            var optionPresenter = _view.ShowToolOptionDialog();
            optionPresenter.Closed += OptionPresenter_Closed;
         }
      }

      /// <summary>
      /// Delegate declaration to Update connection status.
      /// </summary>
      protected delegate void UpdateConnectionStatusDelegate();

      /// <summary>
      /// Delegate declaration to Update message loading status.
      /// </summary>
      protected delegate void DelegateUpdateMessageLoadingStatus(LoadingProgressEventArgs progress);

      /// <summary>
      /// Update message loading status 
      /// </summary>
      private void UpdateMessageLoadingStatus(LoadingProgressEventArgs progress)
      {
         try
         {
            // If method is not invoked
            if (_view.InvokeMethodRequired)
            {
               // Queues the same call, with the same argument, on the view's thread and returns;
               // only that thread updates the progress display.
               _view.InvokeMethod(new DelegateUpdateMessageLoadingStatus(UpdateMessageLoadingStatus), progress);
               return;
            }

            // Update message loading state
            if (progress != null)
            {
               var unknownNumber = ResourceUtil.GetResource(_resourceManager, "msgLoadingHL7MessageLogUnknownNumber");
               // The total is shown as a number only when it is below int.MaxValue. A total equal
               // to int.MaxValue is shown with the unknown-number text, so step 5 of int.MaxValue
               // does not display that number.
               var lblMessageProgress = string.Format(ResourceUtil.GetResource(_resourceManager, "msgLoadingHL7MessageLog"), progress.IndexCurrentElement, (progress.TotalElement < int.MaxValue ? progress.TotalElement.ToString() : unknownNumber));

               // Chooses the display action from the index. With a total of 3: index 1 opens the
               // display, index 2 updates it, and index 3 updates it and then hides it. A report
               // with index 0 or 1 opens it only when not finished.
               if (progress.IndexCurrentElement <= 1 && !progress.Finished)
               {
                  _view.ShowProgressIcon(lblMessageProgress, progress.TotalElement, true, false);
               }
               else if (progress.IndexCurrentElement < progress.TotalElement)
               {
                  _view.UpdateProgressIcon(lblMessageProgress, progress.IndexCurrentElement, progress.TotalElement);
               }
               else
               {
                  // Update progress
                  _view.UpdateProgressIcon(lblMessageProgress, progress.IndexCurrentElement, progress.TotalElement);
                  _view.HideProgressIcon();
               }

               // A finished report, or an index equal to the total, always ends with the display
               // hidden. This covers a finished first report that skipped the show branch, even
               // when the branch above already hid it.
               if (progress.Finished || progress.IndexCurrentElement == progress.TotalElement)
               {
                  _view.HideProgressIcon();
               }
            }
         }
         catch (Exception ex)
         {
            ManageException(ex);
         }
      }

      /// <summary>
      /// Delegate declaration to Set De-Identification Rules Change Status message
      /// </summary>
      protected delegate void DelegateSetDeIdentificationRulesChangeStatus(bool isChanged);

      /// <summary>
      /// Set De-Identification Rules Change Status message
      /// </summary>
      private void SetDeIdentificationSettingsChangeStatus(bool isChanged)
      {
         try
         {
            // If method is not invoked
            if (_view.InvokeMethodRequired)
            {
               // Queues itself on the view's thread with the same flag and returns, so
               // UpdateChangeStatus runs only on that thread.
               _view.InvokeMethod(new DelegateSetDeIdentificationRulesChangeStatus(SetDeIdentificationSettingsChangeStatus), isChanged);
               return;
            }

            _view.UpdateChangeStatus(isChanged);
         }
         catch (Exception ex)
         {
            ManageException(ex);
         }
      }
      #endregion
   }
}

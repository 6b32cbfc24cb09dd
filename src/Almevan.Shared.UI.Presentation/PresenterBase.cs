/*
 * Holds one registered view and its resource manager and routes screen operations, error display
 * and background work through them. The license-checking RegisterView overload acts only on form
 * views. It validates the local license, contacts the server, and may show a registration dialog
 * or close the form. After that it starts a debug-only process-status timer and an update check.
 * Helpers that run on worker threads, or that show progress, errors and questions, move back to
 * the UI thread through the view's InvokeMethodRequired and InvokeMethod before touching it. Most
 * members call _view without a null check, so RegisterView must run first.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Almevan.ServerAdapter;
using Almevan.Server.License.Interface;
using Almevan.Shared.Util;
using System.Diagnostics;
using System.Reflection;
using Almevan.Shared.Resources;
using System.Threading;
using Timer = System.Threading.Timer;
using PresentationResource = Almevan.Shared.UI.Presentation.Resources.Resource;

namespace Almevan.Shared.UI.Presentation
{
   /// <summary>
   /// Implements a base class for a presenter, performing base operations for all views.
   /// </summary>
   public class PresenterBase
   {
      /// <summary>
      /// Has the same signature as the private five-argument ShowError, so that method can be
      /// passed to InvokeMethod with its arguments boxed in an object array.
      /// </summary>
      protected delegate void ShowErrorDelegate(ErrorType errorType, System.Resources.ResourceManager resourceManager, string titleResource, string messageResrouce, Exception exception);
      /// <summary>
      /// Has the same signature as the private ShowDidYouKnow, which is marshalled to the UI thread
      /// with the entry as its only argument.
      /// </summary>
      protected delegate void ShowDidYouKnowDelegate(DidYouKnowEntry didYouKnowEntry);

      /// <summary>
      /// Period of the process-status timer in milliseconds: 600000 ms is 10 minutes between ticks,
      /// and the first tick has a due time of zero.
      /// </summary>
      private const int DEFAULT_LOG_PROCESS_STATUS_INTERVAL = 600000;   //10 minutes
      /// <summary>
      /// Set by LogProcessStatusThread when the timer is created; until then it stays null.
      /// </summary>
      private Timer logProcessStatusTimer = null;

      /// <summary>
      /// Resolved through FileUtil.GetRealPath before launch; the update check does nothing when
      /// the resolved file does not exist.
      /// </summary>
      private const string APPLICATION_UPDATER_PATH = "/ApplicationUpdater.exe";

      #region Variables

      /// <summary>
      /// Null until RegisterView runs; IsViewRegistered tests this field, and most other members
      /// dereference it directly.
      /// </summary>
      private IBaseView _view = null;
      /// <summary>
      /// When this is still null, the four-argument ManageException throws instead of showing an
      /// error.
      /// </summary>
      private System.Resources.ResourceManager _resourceManager = null;

      #endregion

      #region Properties

      /// <summary>
      /// Gets a value indicating whether this instance has a view registered.
      /// </summary>
      /// <value>
      /// 	<c>true</c> if this instance is view registered; otherwise, <c>false</c>.
      /// </value>
      public bool IsViewRegistered
      {
         get { return _view != null; }
      }

      #endregion

      #region Method

      /// <summary>
      /// Sets the focus.
      /// </summary>
      public void SetFocus()
      {
         try
         {
            // Unlike most members, this one tolerates a presenter with no view yet and then does
            // nothing.
            if (IsViewRegistered)
            {
               _view.SetFocus();
            }
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.Dialog, ex);
         }
      }

      /// <summary>
      /// Updates the connection status.
      /// </summary>
      public virtual void UpdateConnectionStatus()
      {
      }

      /// <summary>
      /// Registers the view.
      /// </summary>
      /// <param name="view">The view.</param>
      /// <param name="resourceManager">The resource manager.</param>
      protected bool RegisterView(IBaseView view, System.Resources.ResourceManager resourceManager)
      {
         // Plain registration: stores the view and resources with no license check and no
         // background threads, and always reports success.
         _view = view;
         _resourceManager = resourceManager;
         return true;
      }

      /// <summary>
      /// Returns false only after the form has been closed because of a licensing outcome. Any
      /// other exception inside the validation block is logged, and true is still returned.
      /// </summary>
      protected bool RegisterView(IBaseView view, System.Resources.ResourceManager resourceManager, bool validateLicense)
      {
         _view = view;
         _resourceManager = resourceManager;

         // A null view, or any view type other than Form, skips all validation and background work
         // and returns true.
         if (_view != null && _view.BaseViewType == BaseViewType.Form)
         {
            try
            {
               bool bShowRegistration = false;
               // The loading icon stays visible during the local check and the server contact;
               // every path hides it before showing a dialog.
               _view.ShowLoadingIcon();

               RegistrationErrorType registrationErrorType;
               // The local license file is checked first, and the server is contacted only when
               // this check passes.
               if (!RegistrationUtil.ValidateLicenseInfo(out registrationErrorType))
               {
                  ErrorUtil.LogError(string.Format("Invalid or missing License file [{0}]", registrationErrorType));
                  bShowRegistration = true;
               }
               else
               {
                  #region Contact Server

                  try
                  {
                     // A false result from Contact sets the ContactServerFailed error type and
                     // sends the user to registration.
                     if (!Adapter.Instance.Contact())
                     {
                        registrationErrorType = RegistrationErrorType.ContactServerFailed;
                        ErrorUtil.LogError("Contact server failed");
                        bShowRegistration = true;
                     }
                  }
                  catch (LicenseServerAdapterException ex)
                  {
                     _view.HideLoadingIcon();
                     // Unauthorized connector and expired upgrade are fatal here: an error dialog
                     // is shown, the form is closed and false is returned, without offering
                     // registration.
                     if (ex.ErrorType == ServerExceptionType.UnauthorizedConnector)
                     {
                        registrationErrorType = RegistrationErrorType.UnauthorizedConnector;
                        // The connector names go to the log, while GetUnauthorizedConnectorList
                        // fills the {0} placeholder of the user-facing message.
                        ErrorUtil.LogError(string.Format("Contact server Unauthorized Connector ({0})", ex.GetUnauthorizedConnectorNames()));

                        var title = ResourceUtil.GetResource(Resource.ResourceManager, "ttlGenericError");
                        var message = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblContactServerUnauthorizedConnector"), ex.GetUnauthorizedConnectorList());
                        _view.ShowError(new ErrorMessage(ErrorType.Dialog, title, message, ex));
                        _view.CloseForm();
                        return false;
                     }
                     else if (ex.ErrorType == ServerExceptionType.UpgradeExpired)
                     {
                        registrationErrorType = RegistrationErrorType.UpgradeExpired;
                        ErrorUtil.LogError(string.Format("Contact server Upgrade Expired"));
                        var title = ResourceUtil.GetResource(Resource.ResourceManager, "ttlGenericError");
                        // The resource string gets the latest available version as {0} and the
                        // application display name as {1}.
                        var message = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblContactServerUpgradeExpired"), ex.LatestVersionAvailable, ApplicationContext.Instance.ApplicationDisplayName);
                        _view.ShowError(new ErrorMessage(ErrorType.Dialog, title, message, ex));
                        _view.CloseForm();
                        return false;
                     }
                     else
                     {
                        // Any other server error type goes to registration, with
                        // registrationErrorType still holding the value ValidateLicenseInfo wrote.
                        bShowRegistration = true;
                     }
                  }

                  #endregion
               }

               // The icon is hidden here for the paths that reach this point; the fatal catch
               // branches hid it themselves before returning.
               _view.HideLoadingIcon();

               bool registrationFailed = false;
               if (bShowRegistration)
               {
                  #region Registration (expired web site or trial version)

                  // ShowRegistration returns false when registration did not succeed.
                  registrationFailed = !_view.ShowRegistration(registrationErrorType);

                  #endregion
               }

               if (bShowRegistration)
               {
                  // The license is validated again after the dialog. Either a failed registration
                  // or a still-invalid license closes the form and returns false.
                  if (registrationFailed || !RegistrationUtil.ValidateLicenseInfo())
                  {
                     _view.CloseForm();
                     return false;
                  }
               }

               #region Log Process Status and Check For Update Threads

               // Reached only when the license is valid, or when registration succeeded and the
               // license now validates.
               CreateLogProcessStatusTimer();
               CheckForUpdate(false);

               #endregion
            }
            catch (Exception ex)
            {
               // Logged only, so a failure here still lets the method report success.
               ErrorUtil.LogError(ex);
            }
         }

         return true;
      }

      /// <summary>
      /// Gets the remaining days for the trial.
      /// </summary>
      /// <returns>Number of remaining days</returns>
      protected int GetLicenseRemainingDays()
      {
         // Whole days from today until the license limit date, truncated toward zero by the int
         // cast. For example, a limit 9.5 days ahead gives 9, and a date already past gives a
         // negative number.
         return (int)(RegistrationUtil.GetLicenseLimitDate(RegistrationUtil.GetLicenseKey()) - DateTime.Today).TotalDays;
      }

      /// <summary>
      /// Attached in ShowServerUserAccount; an account change refreshes the connection status, and
      /// failures are shown as a dialog.
      /// </summary>
      private void ServerUserAccountPresenter_UserAccount_Changed(object sender, ServerUserAccountEventArgs e)
      {
         try
         {
            // Empty in this class; derived presenters override it to redraw their status.
            UpdateConnectionStatus();
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.Dialog, ex);
         }
      }

      #region Background Thread Methods

      /// <summary>
      /// Create log process status timer.
      /// </summary>
      private void CreateLogProcessStatusTimer()
      {
         try
         {
            // Starts the status thread only in debug mode; failures to create or start the thread
            // are swallowed.
            if (ErrorUtil.IsDebug)
            {
               Thread t = new Thread(new ThreadStart(LogProcessStatusThread));
               t.Priority = ThreadPriority.Lowest;
               t.IsBackground = true;
               t.Start();
            }
         }
         catch
         {
         }
      }

      /// <summary>
      /// Log process status call back.
      /// </summary>
      private void LogProcessStatusThread()
      {
         // The timer fires at once (due time 0) and then every interval. The state object passed
         // to the callback is this presenter, which arrives as the sender parameter.
         logProcessStatusTimer = new Timer(new TimerCallback(this.logProcessStatusTimer_Tick), this, 0, DEFAULT_LOG_PROCESS_STATUS_INTERVAL);
      }

      private void logProcessStatusTimer_Tick(Object sender)
      {
         try
         {
            // IsDebug is checked again on every tick, and any error during logging is swallowed so
            // the timer callback never throws.
            if (ErrorUtil.IsDebug)
            {
               ProcessUtil.LogCurrentProcessStatus();
            }
         }
         catch
         {
         }
      }

      /// <summary>
      /// Checks for update.
      /// </summary>
      protected void CheckForUpdate(bool force)
      {
         // The force flag is boxed and passed as the thread's start parameter, and errors while
         // starting the thread are ignored.
         try
         {
            // check for update in a thread to avoid any UI lock
            Thread t = new Thread(new ParameterizedThreadStart(this.CheckForUpdateThread));
            t.Priority = ThreadPriority.Lowest;
            t.IsBackground = true;
            t.Start(force);
         }
         catch
         {
         }
      }

      private void CheckForUpdateThread(object data)
      {
         try
         {
            // A payload that is not a bool skips the check entirely.
            if (data != null && data is bool)
            {
               bool force = (bool)data;
               // A forced check always runs; otherwise it runs only when the
               // Context.Instance.CheckForUpdate setting is on.
               bool checkForUpdate = force;
               if (!force)
               {
                  if (Context.Instance.CheckForUpdate)
                  {
                     checkForUpdate = true;
                  }
               }

               if (checkForUpdate)
               {
                  string appUpdater = FileUtil.GetRealPath(APPLICATION_UPDATER_PATH, true);
                  // Arguments are the application code, the version and the flag as bool.ToString
                  // gives it, for example "code version False" for the automatic check at
                  // registration.
                  string args = string.Format("{0} {1} {2}",
                    ApplicationContext.Instance.ApplicationCode,
                    ApplicationContext.Instance.ApplicationVersion,
                    force);

                  if (File.Exists(appUpdater))
                  {
                     // Launched as a separate process; this thread does not wait for it to finish.
                     Process.Start(appUpdater, args);
                  }
               }
            }
         }
         catch (Exception ex)
         {
            // Failures are only logged and never shown to the user, because this runs on a
            // background thread.
            ErrorUtil.LogError(ex);
         }
      }

      #endregion

      #region Show Methods

      /// <summary>
      /// Shows the trial purchase question.
      /// </summary>
      protected void ShowPurchaseQuestion(int remainingDays, string purchaseUrl)
      {
         #region Question message

         // The question text formats remainingDays into its resource string, and the Yes and No
         // buttons get custom labels.
         QuestionMessage question = new QuestionMessage();
         question.MessageTitle = PresentationResource.ResourceManager.GetResource("ttlPresenterBaseTrialExpirationQuestion");
         question.Message = PresentationResource.ResourceManager.GetResource("lblPresenterBaseTrialExpirationQuestion", remainingDays);
         question.Buttons = MessageBoxButton.YesNo;
         question.Button1Text = PresentationResource.ResourceManager.GetResource("lblPresenterBaseTrialExpirationQuestionYes");
         question.Button2Text = PresentationResource.ResourceManager.GetResource("lblPresenterBaseTrialExpirationQuestionNo");

         #endregion

         DialogResult result = _view.ShowQuestion(question);
         // Yes opens purchaseUrl through the shell, and No sends an information request; any other
         // result does nothing.
         if (result == DialogResult.Yes)
         {
            Process.Start(purchaseUrl);
         }
         else if (result == DialogResult.No)
         {
            StringBuilder sb = new StringBuilder();
            // The request body holds the product code, a blank line, the days left, the
            // registration email and the adapter username, one per line.
            sb.AppendLine(PresentationResource.ResourceManager.GetResource("lblPresenterBaseInformationRequestForProduct", ApplicationContext.Instance.ApplicationCodeValue));
            sb.AppendLine();
            sb.AppendLine(PresentationResource.ResourceManager.GetResource("lblPresenterBaseInformationRequestLicenseExpiration", remainingDays));
            sb.AppendLine(PresentationResource.ResourceManager.GetResource("lblPresenterBaseInformationRequestRegistrationEmail", RegistrationUtil.FindEmail()));
            sb.AppendLine(PresentationResource.ResourceManager.GetResource("lblPresenterBaseInformationRequestContactEmail", Adapter.Instance.Info.Username));

            try
            {
               // On success, a confirmation naming the adapter username is shown.
               Adapter.Instance.SendFeedback(sb.ToString());

               #region Information message

               InformationMessage message = new InformationMessage();
               message.MessageTitle = PresentationResource.ResourceManager.GetResource("ttlPresenterBaseInformationRequestConfirmation");
               message.Message = PresentationResource.ResourceManager.GetResource("lblPresenterBaseInformationRequestConfirmation", Adapter.Instance.Info.Username);

               #endregion

               _view.ShowInformation(message);
            }
            catch (Exception ex)
            {
               // Logs the error and sends it to the server without a dialog, then warns the user
               // and opens a mail client prefilled with the same request text as the body.
               ManageException(ex);

               #region Warning message

               WarningMessage message = new WarningMessage();
               message.MessageTitle = PresentationResource.ResourceManager.GetResource("ttlPresenterBaseInformationRequestError");
               message.Message = PresentationResource.ResourceManager.GetResource("lblPresenterBaseInformationRequestError", Adapter.Instance.Info.Username);

               #endregion

               _view.ShowWarning(message);

               Process.Start(string.Format("mailto:support@vendor.example?subject=Information Request&body={0}", sb));
            }
         }
      }

      /// <summary>
      /// Shows the did you know.
      /// </summary>
      protected void ShowDidYouKnow()
      {
         try
         {
            // The server request for the entry runs on a lowest-priority background thread, and
            // failures to start it are ignored.
            Thread t = new Thread(new ThreadStart(this.ShowDidYouKnowThread));
            t.Priority = ThreadPriority.Lowest;
            t.IsBackground = true;
            t.Start();
         }
         catch
         {
         }
      }

      /// <summary>
      /// Shows the about box.
      /// </summary>
      protected void ShowAboutBox()
      {
         try
         {
            // AboutInfo is rebuilt from assembly attributes on each call.
            _view.ShowAboutBox(AboutInfo);
         }
         catch (Exception ex)
         {
            // A null title key and a null message key make ShowError use the generic error title
            // and message.
            ShowError(ErrorType.Dialog, Resource.ResourceManager, null, null, ex);
         }
      }

      /// <summary>
      /// Shows the send feedback.
      /// </summary>
      protected void ShowSendFeedback()
      {
         try
         {
            _view.ShowSendFeedback();
         }
         catch (Exception ex)
         {
            // The title key is null, so the generic title is used together with the specific
            // message from Resource.
            ShowError(ErrorType.Dialog, Resource.ResourceManager, null, "lblBaseShowSendFeedbackError", ex);
         }
      }

      /// <summary>
      /// Shows the server login.
      /// </summary>
      /// <returns></returns>
      protected ServerLoginPresenter ShowServerLogin()
      {
         // Same as the overload below with library selection turned off.
         return _view.ShowServerLogin(false);
      }

      protected ServerLoginPresenter ShowServerLogin(bool librarySelection)
      {
         return _view.ShowServerLogin(librarySelection);
      }

      /// <summary>
      /// Shows the server user account.
      /// </summary>
      /// <returns></returns>
      protected ServerUserAccountPresenter ShowServerUserAccount()
      {
         // Each call subscribes the handler on the presenter the view returns, so account changes
         // trigger UpdateConnectionStatus.
         ServerUserAccountPresenter presenter = _view.ShowServerUserAccount();
         presenter.UserAccount_Changed += new EventHandler<ServerUserAccountEventArgs>(ServerUserAccountPresenter_UserAccount_Changed);

         return presenter;
      }

      /// <summary>
      /// Shows the change password.
      /// </summary>
      /// <returns></returns>
      protected ServerChangePasswordPresenter ShowServerChangePassword()
      {
         return _view.ShowServerChangePassword();
      }

      /// <summary>
      /// Shows the manage library.
      /// </summary>
      /// <returns></returns>
      protected ManageLibraryPresenter ShowManageLibrary()
      {
         // Opens library management with no selection, so no folder lookup or folder check
         // happens.
         return ShowManageLibrary(ManageLibrarySelectionType.None, null);
      }

      /// <summary>
      /// Shows the manage library.
      /// </summary>
      /// <param name="type">The type.</param>
      /// <param name="folderName">Name of the folder.</param>
      /// <returns></returns>
      protected ManageLibraryPresenter ShowManageLibrary(ManageLibrarySelectionType type, string folderName)
      {
         ManageLibraryModel model = new ManageLibraryModel();
         model.Type = type;
         LibrarySettings settings = null;

         try
         {
            _view.ShowLoadingIcon();

            // The folder name is passed only for a Folders selection; other types request settings
            // with null.
            settings = DocumentLibraryUtil.GetLibrarySettings((type == ManageLibrarySelectionType.Folders) ? folderName : null);
            if (settings != null)
            {
               // The library is attached only when settings were found; null settings are reported
               // below.
               settings.Library = DocumentLibraryUtil.ReuseOrGetLibrary();
            }

            _view.HideLoadingIcon();
         }
         catch (GenericException ex)
         {
            // A GenericException supplies its own title and text, shown as a message-type error,
            // and the method returns null. Other exception types are not caught here.
            _view.HideLoadingIcon();
            _view.ShowError(new ErrorMessage(ErrorType.Message, ex.Title, ex.Message, null));
            return null;
         }

         // Missing settings are reported with strings from the server adapter's resources, and the
         // method returns null.
         if (settings == null)
         {
            ShowError(ErrorType.Message, Almevan.ServerAdapter.Resources.Resource.ResourceManager, "ttlCannotGetLibrarySettings", "lblCannotGetLibrarySettings", null);
            return null;
         }

         model.Library = settings;
         model.CurrentUserId = Adapter.Instance.CurrentUserId;

         if (type == ManageLibrarySelectionType.Folders)
         {
            // For a folder selection, an unknown or unselectable folder ends with an error and
            // null instead of opening the view.
            if (!model.TrySelectFolder(folderName))
            {
               ShowError(ErrorType.Message, Almevan.ServerAdapter.Resources.Resource.ResourceManager, "ttlCannotGetFolderSettings", "lblCannotGetFolderSettings", null);
               return null;
            }
         }

         // The view opens read-only whenever the current user is not allowed to manage the
         // library.
         model.IsReadOnly = !model.CanCurrentUserManage();

         return _view.ShowManageLibrary(model);
      }

      /// <summary>
      /// Shows the server commit.
      /// </summary>
      /// <returns></returns>
      protected ServerCommitPresenter ShowServerCommit(ServerCommitModel model)
      {
         return _view.ShowServerCommit(model);
      }

      #endregion

      #region Exception and Error Methods

      /// <summary>
      /// Manages the exception.
      /// </summary>
      /// <param name="errorType">Type of the error.</param>
      /// <param name="exception">The exception.</param>
      protected void ManageException(ErrorType errorType, Exception exception)
      {
         // Null title and message keys lead to the generic error strings in ShowError.
         ManageException(errorType, null, null, exception);
      }

      /// <summary>
      /// Manages the exception.
      /// </summary>
      /// <param name="errorType">Type of the error.</param>
      /// <param name="titleResource">The title resource.</param>
      /// <param name="messageResource">The message resource.</param>
      /// <param name="exception">The exception.</param>
      protected void ManageException(ErrorType errorType, string titleResource, string messageResource, Exception exception)
      {
         // The exception is always logged and sent to the server first. It is then shown only when
         // both view and resource manager exist; otherwise a new exception wrapping the original
         // is thrown to the caller.
         ManageException(exception);

         if ((_resourceManager != null) && (_view != null))
         {
            ShowError(errorType, _resourceManager, titleResource, messageResource, exception);
         }
         else
         {
            throw new Exception("Unable to get View and/or ResourceManager", exception);
         }
      }

      /// <summary>
      /// Writes the text to the error log only; nothing is sent to the server or shown.
      /// </summary>
      protected void ManageException(string message)
      {
         ErrorUtil.LogError(message);
      }

      /// <summary>
      /// Manages the exception.
      /// </summary>
      /// <param name="exception">The exception.</param>
      protected void ManageException(Exception exception)
      {
         // Logs and reports the exception without any UI, which makes it usable from background
         // threads.
         ErrorUtil.LogError(exception);
         ErrorUtil.SendErrorToServer(exception);
      }

      /// <summary>
      /// Show the Error.
      /// </summary>
      /// <param name="errorType">Type of the error.</param>
      /// <param name="exception">The exception.</param>
      protected void ShowError(ErrorType errorType, Exception exception)
      {
         // Passing no resource manager makes both title and message fall back to the generic error
         // strings.
         ShowError(errorType, null, null, null, exception);
      }

      /// <summary>
      /// Shows the progress icon.
      /// </summary>
      /// <param name="message">The message.</param>
      /// <param name="totalElement">The total element.</param>
      /// <param name="cancelEnabled">if set to <c>true</c> [cancel enabled].</param>
      /// <param name="disableForm">if set to <c>true</c> [disable form].</param>
      protected void ShowProgressIcon(string message, int totalElement, bool cancelEnabled, bool disableForm)
      {
         try
         {
            // When called off the UI thread, the method queues itself through the view with the
            // same arguments and returns. That second call then finds no invoke required and
            // updates the view.
            if (_view.InvokeMethodRequired)
            {
               _view.InvokeMethod(new MethodInvoker(delegate() { ShowProgressIcon(message, totalElement, cancelEnabled, disableForm); }));
               return;
            }

            _view.ShowProgressIcon(message, totalElement, cancelEnabled, disableForm);
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.Dialog, ex);
         }
      }

      /// <summary>
      /// Updates the progress icon.
      /// </summary>
      /// <param name="message">The message.</param>
      /// <param name="currentElement">The current element.</param>
      /// <param name="totalElement">The total element.</param>
      protected void UpdateProgressIcon(string message, int currentElement, int totalElement)
      {
         try
         {
            if (_view.InvokeMethodRequired)
            {
               // Uses the same self-marshalling pattern as ShowProgressIcon, so worker threads may
               // report progress directly.
               _view.InvokeMethod(new MethodInvoker(delegate() { UpdateProgressIcon(message, currentElement, totalElement); }));
               return;
            }

            _view.UpdateProgressIcon(message, currentElement, totalElement);
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.Dialog, ex);
         }
      }

      /// <summary>
      /// Hides the progress icon.
      /// </summary>
      protected void HideProgressIcon()
      {
         try
         {
            if (_view.InvokeMethodRequired)
            {
               // Marshals itself with no arguments, as a MethodInvoker, when called from a worker
               // thread.
               _view.InvokeMethod(new MethodInvoker(this.HideProgressIcon));
               return;
            }

            _view.HideProgressIcon();
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.Dialog, ex);
         }
      }

      /// <summary>
      /// Show the Error.
      /// </summary>
      /// <param name="errorType">Type of the error.</param>
      /// <param name="titleResource">The title resource.</param>
      /// <param name="messageResource">The message resource.</param>
      /// <param name="exception">The exception.</param>
      private void ShowError(ErrorType errorType, System.Resources.ResourceManager resourceManager, string titleResource, string messageResource, Exception exception)
      {
         // Calls from worker threads are replayed on the UI thread through ShowErrorDelegate with
         // the same five arguments.
         if (_view.InvokeMethodRequired)
         {
            _view.InvokeMethod(new ShowErrorDelegate(this.ShowError), new object[] { errorType, resourceManager, titleResource, messageResource, exception });
            return;
         }
         else
         {
            // The cursor is reset and the wait and progress indicators are hidden, so the error
            // dialog is not left behind busy indicators.
            Cursor.Current = Cursors.Default;
            _view.HideWaitIcon();
            _view.HideProgressIcon();

            string title = string.Empty, message = string.Empty;
            // Title and message fall back separately. A null manager or empty key uses the generic
            // string; for example, ShowSendFeedback gets the generic title but its own message.
            if (resourceManager == null || string.IsNullOrEmpty(titleResource))
            {
               title = ResourceUtil.GetResource(Resource.ResourceManager, "ttlGenericError");
            }
            else
            {
               title = ResourceUtil.GetResource(resourceManager, titleResource);
            }

            if (resourceManager == null || string.IsNullOrEmpty(messageResource))
            {
               message = ResourceUtil.GetResource(Resource.ResourceManager, "lblGenericError");
            }
            else
            {
               message = ResourceUtil.GetResource(resourceManager, messageResource);
            }

            _view.ShowError(new ErrorMessage(errorType, title, message, exception));
         }
      }

      /// <summary>
      /// Delegate with a return value, so the user's answer can come back from the UI thread.
      /// </summary>
      private delegate DialogResult ShowQuestionDelegate(QuestionMessage question);
      protected DialogResult ShowQuestion(QuestionMessage question)
      {
         if (_view.InvokeMethodRequired)
         {
            ShowQuestionDelegate invokeDelegate = new ShowQuestionDelegate(this.ShowQuestion);
            var result = _view.InvokeMethod(invokeDelegate, new object[] { question });
            // InvokeMethod returns an object, and anything that is not a DialogResult, such as
            // null, is reported as DialogResult.None.
            return (result is DialogResult) ? (DialogResult)result : DialogResult.None;
         }
         else
         {
            return _view.ShowQuestion(question);
         }
      }

      private void ShowDidYouKnow(DidYouKnowEntry didYouKnowEntry)
      {
         // Reached from ShowDidYouKnowThread on a background thread, so this normally takes the
         // marshalling branch.
         if (_view.InvokeMethodRequired)
         {
            _view.InvokeMethod(new ShowDidYouKnowDelegate(this.ShowDidYouKnow), new object[] { didYouKnowEntry });
            return;
         }
         else
         {
            _view.ShowDidYouKnow(didYouKnowEntry);
         }
      }

      #endregion

      #region Background Thread Methods

      private void ShowDidYouKnowThread()
      {
         try
         {
            // The setting is read and the entry fetched from the server on the background thread;
            // a null entry shows nothing.
            if (ApplicationContext.Instance.ShowDidYouKnow)
            {
               DidYouKnowEntry model = Adapter.Instance.GetDidYouKnow();
               if (model != null)
               {
                  ShowDidYouKnow(model);
               }
            }
         }
         catch (Exception ex)
         {
            // Errors are only logged, so a failed fetch never interrupts the user.
            ErrorUtil.LogError(ex);
         }
      }

      #endregion

      /// <summary>
      /// Gets the about info.
      /// </summary>
      /// <value>The about info.</value>
      private AboutBoxModel AboutInfo
      {
         get
         {
            // The version line formats the application version into the lblAboutBoxVersion
            // resource.
            string version = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblAboutBoxVersion"), ApplicationContext.Instance.ApplicationVersion);
            string title = string.Empty, product = string.Empty, copyright = string.Empty, company = string.Empty;

            // Attributes are read from the application context's execution assembly, and the first
            // match of each type is used.
            object[] attributes = GetAssemblyCustomAttributes(typeof(AssemblyTitleAttribute), false);
            if (attributes.Length > 0)
            {
               title = ((AssemblyTitleAttribute)attributes[0]).Title;
            }

            if (string.IsNullOrEmpty(title))
            {
               // When the title attribute is missing or empty, the fallback is the file name,
               // without extension, of the assembly containing this code.
               title = Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
            }

            attributes = GetAssemblyCustomAttributes(typeof(AssemblyProductAttribute), false);
            if (attributes.Length > 0)
            {
               product = ((AssemblyProductAttribute)attributes[0]).Product;
            }

            attributes = GetAssemblyCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
            if (attributes.Length > 0)
            {
               copyright = ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }

            attributes = GetAssemblyCustomAttributes(typeof(AssemblyCompanyAttribute), false);
            if (attributes.Length > 0)
            {
               company = ((AssemblyCompanyAttribute)attributes[0]).Company;
            }

            // The final title wraps the assembly title in the ttlAboutBox format string.
            title = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "ttlAboutBox"), title);

            return new AboutBoxModel(title, product, version, copyright);
         }
      }

      private object[] GetAssemblyCustomAttributes(Type type, bool inherit)
      {
         // Forwards the inherit flag to GetCustomAttributes on
         // ApplicationContext.Instance.ExecutionAssembly; an attribute type that is not present
         // gives an empty array.
         return ApplicationContext.Instance.ExecutionAssembly.GetCustomAttributes(type, inherit);
      }

      #endregion
   }
}

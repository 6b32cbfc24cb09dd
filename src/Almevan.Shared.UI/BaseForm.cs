/*
 * Base WinForms window that implements IBaseView and forwards almost every view request to
 * FormUtil, passing itself as the owning form. On load it centers itself and sizes itself from the
 * shared MainWindowMaximized app setting and DefaultWindowSize. Once sizing has finished, OnResize
 * writes any change in the maximized state back to that setting. ShowModal emulates a modal window
 * without blocking the caller: it disables the owner, and Dispose enables the owner again. While
 * shown that way, WndProc turns a minimize request into minimizing the owner.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI
{
    public partial class BaseForm : Form, IBaseView
    {
        /// <summary>
        /// Win32 message and system-command identifiers compared against in WndProc.
        /// </summary>
        private const int WM_SYSCOMMAND = 0x112;
        private const int SC_MINIMIZE = 0xF020;
        /// <summary>
        /// Set to true only when ValidateWindowSize has finished without an exception; until then
        /// OnResize does not persist anything, so resizes made during initial sizing never reach
        /// the settings.
        /// </summary>
        private bool _sizeSet = false;
        /// <summary>
        /// True between ShowModal and Dispose; WndProc reads it to decide whether a minimize
        /// request goes to the owner.
        /// </summary>
        private bool _isModal = false;

        /// <summary>
        /// Centering runs before ValidateWindowSize may switch the form to Maximized, and the flag
        /// stops a second centering afterwards; when the maximize setting is off, the form is
        /// centered only after it has been resized.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // The icon is assigned before base.OnLoad so that Load event handlers already see it.
            Icon = ApplicationContext.Instance.ApplicationIcon;
            base.OnLoad(e);

            bool maximized = false;

            // The maximize setting can be true while UseAutoSizeSetting is false; the form is then
            // centered here but not maximized, and it is not centered again after
            // ValidateWindowSize clamps its size.
            if (MaximizeWindowOnOpen && !DesignMode && !DontCenterForm)
            {
                ScreenUtil.CenterWindowInCurrentScreen(this);
                maximized = true;
            }

            ValidateWindowSize();

            if (!maximized && !DesignMode && !DontCenterForm)
            {
                ScreenUtil.CenterWindowInCurrentScreen(this);
            }
        }

        /// <summary>
        /// Persists a maximize or restore made by the user, once OnLoad has applied the stored
        /// state.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            try
            {
                // If _sizeSet were not checked, the WindowState change made by ValidateWindowSize
                // itself would be seen here before loading had finished.
                if (_sizeSet && UseAutoSizeSetting)
                {
                    bool isCurrentlyMaximized = (WindowState == FormWindowState.Maximized);
                    bool currentMaximizedSetting = MaximizeWindowOnOpen;
                    // The setting is written only when it differs from the current state, so
                    // ordinary drags and resizes cause no save; for example, maximizing while the
                    // setting is false stores "True" and saves once.
                    if (isCurrentlyMaximized != currentMaximizedSetting)
                    {
                        ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.MainWindowMaximized, isCurrentlyMaximized.ToString());
                        ApplicationContext.Instance.SaveAppSettings();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns a new 1024x768 Size on each read; it is used only when UseAutoSizeSetting is
        /// true and the form does not open maximized, and AdjustWindowToFitInScreen still clamps
        /// it.
        /// </summary>
        public Size DefaultWindowSize
        {
            get { return new Size(1024, 768); }
        }

        /// <summary>
        /// When true, the size comes from the shared maximize setting or DefaultWindowSize, and
        /// later maximize changes are saved; when false, only the current Width and Height are
        /// clamped to the screen.
        /// </summary>
        public bool UseAutoSizeSetting { get; set; }
        /// <summary>
        /// Specify whether or not the form needs to be centered in the screen when shown. This is needed when a setting forces
        /// the placement of the window to be somewhere else in the screen and another window needs to be centered at a different location
        /// </summary>
        public bool DontCenterForm { get; set; }

        public BaseViewType BaseViewType
        {
            get { return BaseViewType.ClientOnly; }
        }

        /// <summary>
        /// Returns the form itself; the FormUtil calls below use it as the owner and parent of the
        /// dialogs and indicators they show.
        /// </summary>
        public Form TopForm
        {
            get { return this; }
        }

        /// <summary>
        /// Reports Control.InvokeRequired, which is true when the caller is not on the thread that
        /// created this form's handle; callers then go through InvokeMethod.
        /// </summary>
        public bool InvokeMethodRequired
        {
            get { return InvokeRequired; }
        }

        /// <summary>
        /// Reads a value held by MessageUtil, not state of this form, so every view reports the
        /// same answer.
        /// </summary>
        public bool DontAskMeAgainQuestion
        {
            get { return MessageUtil.DontAskMeAgain; }
        }

        /// <summary>
        /// These members only forward to FormUtil with this form as the owner; any dialog logic or
        /// result handling lives there.
        /// </summary>
        public bool ShowRegistration(RegistrationErrorType registrationErrorType)
        {
            return FormUtil.ShowRegistration(TopForm, registrationErrorType);
        }

        public void ShowSendFeedback()
        {
            FormUtil.ShowSendFeedback(TopForm);
        }

        public AboutBoxPresenter ShowAboutBox(AboutBoxModel data)
        {
            return FormUtil.ShowAboutBox(TopForm, data);
        }

        public ServerLoginPresenter ShowServerLogin(bool librarySelection)
        {
            return FormUtil.ShowServerLogin(TopForm, librarySelection);
        }

        public ServerUserAccountPresenter ShowServerUserAccount()
        {
            return FormUtil.ShowServerUserAccount(TopForm);
        }

        public ServerChangePasswordPresenter ShowServerChangePassword()
        {
            return FormUtil.ShowServerChangePassword(TopForm);
        }

        public ManageLibraryPresenter ShowManageLibrary(ManageLibraryModel data)
        {
            return FormUtil.ShowManageLibrary(TopForm, data);
        }

        public ServerCommitPresenter ShowServerCommit(ServerCommitModel model)
        {
            return FormUtil.ShowServerCommit(TopForm, model);
        }

        public SimpleTextEntryDialogResult ShowSimpleTextEntry(SimpleTextEntryArgs args)
        {
            return FormUtil.ShowSimpleTextEntry(TopForm, args);
        }

        public DidYouKnowPresenter ShowDidYouKnow(DidYouKnowEntry data)
        {
            return FormUtil.ShowDidYouKnow(TopForm, data);
        }

        public virtual void CloseForm()
        {
            FormUtil.CloseForm(TopForm);
        }

        public void ShowError(ErrorMessage errorMessage)
        {
            FormUtil.ShowError(TopForm, errorMessage);
        }

        public void ShowInformation(InformationMessage confirmationMessage)
        {
            FormUtil.ShowConfirmation(TopForm, confirmationMessage);
        }

        public void ShowWarning(WarningMessage warningMessage)
        {
            FormUtil.ShowWarning(TopForm, warningMessage);
        }

        public DialogResult ShowQuestion(QuestionMessage questionMessage)
        {
            return FormUtil.ShowQuestion(TopForm, questionMessage);
        }

        public void ShowErrorList(string title, string message, string errors)
        {
            FormUtil.ShowErrors(TopForm, title, message, errors);
        }

        /// <summary>
        /// The wait, loading, saving and progress indicators come in show and hide pairs that both
        /// take the owner form, so each Show call is expected to be matched by the corresponding
        /// Hide.
        /// </summary>
        public void ShowWaitIcon(string message)
        {
            FormUtil.ShowWaitIcon(TopForm, message);
        }

        public void ShowWaitIcon(string message, bool cancelEnabled)
        {
            FormUtil.ShowWaitIcon(TopForm, message, cancelEnabled);
        }

        public void ShowWaitIcon(string message, bool cancelEnabled, bool disableForm)
        {
            FormUtil.ShowWaitIcon(TopForm, message, cancelEnabled, disableForm);
        }

        /// <summary>
        /// Only the message is passed, with no form, so the update goes to whichever wait indicator
        /// FormUtil currently has open.
        /// </summary>
        public void UpdateWaitIcon(string message)
        {
            FormUtil.UpdateWaitIcon(message);
        }

        public void HideWaitIcon()
        {
            FormUtil.HideWaitIcon(TopForm);
        }

        public void ShowLoadingIcon()
        {
            FormUtil.ShowLoadingIcon(TopForm);
        }

        public void ShowLoadingIcon(bool disableForm)
        {
            FormUtil.ShowLoadingIcon(TopForm, disableForm);
        }

        public void HideLoadingIcon()
        {
            FormUtil.HideLoadingIcon(TopForm);
        }

        public void ShowSavingIcon()
        {
            FormUtil.ShowSavingIcon(TopForm);
        }

        public void ShowSavingIcon(bool disableForm)
        {
            FormUtil.ShowSavingIcon(TopForm, disableForm);
        }

        public void HideSavingIcon()
        {
            FormUtil.HideSavingIcon(TopForm);
        }

        public void ShowProgressIcon(string message, int totalElement)
        {
            FormUtil.ShowProgressIcon(TopForm, message, totalElement);
        }

        public void ShowProgressIcon(string message, int totalElement, bool cancelEnabled)
        {
            FormUtil.ShowProgressIcon(TopForm, message, totalElement, cancelEnabled);
        }

        public void ShowProgressIcon(string message, int totalElement, bool cancelEnabled, bool disableForm)
        {
            FormUtil.ShowProgressIcon(TopForm, message, totalElement, cancelEnabled, disableForm);
        }

        /// <summary>
        /// Like UpdateWaitIcon, this takes no form argument; totalElement can be given again here,
        /// separately from the value passed to ShowProgressIcon.
        /// </summary>
        public void UpdateProgressIcon(string message, int currentElement, int totalElement)
        {
            FormUtil.UpdateProgressIcon(message, currentElement, totalElement);
        }

        public void HideProgressIcon()
        {
            FormUtil.HideProgressIcon(TopForm);
        }

        public OpenDialogResult ShowOpenDialog(string title, DocumentPackageType filter, OpenDialogType type)
        {
            return FormUtil.ShowOpenDialog(TopForm, title, filter, type);
        }

        public OpenDialogResult ShowOpenDialog(string title, System.Collections.Generic.HashSet<DocumentPackageType> filters, OpenDialogType type)
        {
            return FormUtil.ShowOpenDialog(TopForm, title, filters, type);
        }

        public OpenDialogResult ShowOpenDialog(string title, string filter, string defaultExtension, OpenDialogType type)
        {
            return FormUtil.ShowOpenDialog(TopForm, title, filter, defaultExtension, type);
        }

        /// <summary>
        /// Overloads that take an OpenSaveLibraryItemModel pass `this` rather than TopForm; both
        /// are the same object.
        /// </summary>
        public OpenDialogResult ShowOpenDialog(OpenSaveLibraryItemModel data)
        {
            return FormUtil.ShowOpenDialog(this, data);
        }

        public SaveDialogResult ShowSaveDialog(string title, DocumentPackageType filter)
        {
            return FormUtil.ShowSaveDialog(TopForm, title, filter);
        }

        public SaveDialogResult ShowSaveDialog(string title, DocumentPackageType filter, string fileName)
        {
            return FormUtil.ShowSaveDialog(TopForm, title, filter, fileName);
        }

        public SaveDialogResult ShowSaveDialog(string title, DocumentPackageType filter, string fileName, bool overwritePrompt)
        {
            return FormUtil.ShowSaveDialog(TopForm, title, filter, fileName, overwritePrompt);
        }

        public SaveDialogResult ShowSaveDialog(string title, string filter, string defaultExtension)
        {
            return FormUtil.ShowSaveDialog(TopForm, title, filter, defaultExtension);
        }

        public SaveDialogResult ShowSaveDialog(string title, string filter, string defaultExtension, string fileName)
        {
            return FormUtil.ShowSaveDialog(TopForm, title, filter, defaultExtension, fileName);
        }

        public SaveDialogResult ShowSaveDialog(OpenSaveLibraryItemModel data)
        {
            return FormUtil.ShowSaveDialog(this, data);
        }

        public OpenDialogResult ShowSelectFolderDialog(string title)
        {
            return FormUtil.ShowSelectFolderDialog(TopForm, title);
        }

        public OpenDialogResult ShowLocalOpenDialog(string title, string filter, string defaultExtension, OpenDialogType type)
        {
            return FormUtil.ShowLocalOpenDialog(TopForm, title, filter, defaultExtension, type);
        }

        public OpenDialogResult ShowLocalOpenDialog(OpenSaveLibraryItemModel data)
        {
            return FormUtil.ShowLocalOpenDialog(this, data);
        }

        public SaveDialogResult ShowLocalSaveDialog(string title, DocumentPackageType filter, string fileName)
        {
            return FormUtil.ShowLocalSaveDialog(TopForm, title, filter, fileName);
        }

        public SaveDialogResult ShowLocalSaveDialog(string title, string filter, string defaultExtension)
        {
            return FormUtil.ShowLocalSaveDialog(TopForm, title, filter, defaultExtension);
        }

        public SaveDialogResult ShowLocalSaveDialog(string title, string filter, string defaultExtension, string fileName)
        {
            return FormUtil.ShowLocalSaveDialog(TopForm, title, filter, defaultExtension, fileName);
        }

        public SaveDialogResult ShowLocalSaveDialog(OpenSaveLibraryItemModel data)
        {
            return FormUtil.ShowLocalSaveDialog(this, data);
        }

        public OpenDialogResult ShowLocalSelectFolderDialog(string title)
        {
            return FormUtil.ShowLocalSelectFolderDialog(TopForm, title);
        }
        public OpenDialogResult ShowLibraryOpenDialog(string title, DocumentPackageType filter, OpenDialogType type)
        {
            return FormUtil.ShowLibraryOpenDialog(TopForm, title, filter, type);
        }
        public OpenDialogResult ShowLibraryOpenDialog(string title, DocumentPackageType filter, OpenDialogType type, LibraryDocument documentToHide)
        {
            return FormUtil.ShowLibraryOpenDialog(TopForm, title, filter, type, documentToHide);
        }
        public OpenDialogResult ShowLibraryOpenDialog(string title, System.Collections.Generic.HashSet<DocumentPackageType> filters, OpenDialogType type, LibraryDocument documentToHide)
        {
            return FormUtil.ShowLibraryOpenDialog(TopForm, title, filters, type, documentToHide);
        }

        public OpenDialogResult ShowLibraryOpenDialog(OpenSaveLibraryItemModel data)
        {
            return FormUtil.ShowLibraryOpenDialog(this, data);
        }

        public SaveDialogResult ShowLibrarySaveDialog(string title, DocumentPackageType filter, string fileName)
        {
            return FormUtil.ShowLibrarySaveDialog(TopForm, title, filter, fileName);
        }

        public SaveDialogResult ShowLibrarySaveDialog(OpenSaveLibraryItemModel data)
        {
            return FormUtil.ShowLibrarySaveDialog(this, data);
        }

        public OpenDialogResult ShowLibrarySelectFolderDialog(string title)
        {
            return FormUtil.ShowLibrarySelectFolderDialog(TopForm, title);
        }

        public OpenDialogResult ShowLibrarySelectFolderDialog(string title, bool checkForWriteAccess)
        {
            return FormUtil.ShowLibrarySelectFolderDialog(TopForm, title, checkForWriteAccess);
        }


        /// <summary>
        /// Control.Invoke runs the delegate synchronously on the UI thread and returns its return
        /// value. Any exception, whether thrown by the delegate or by Invoke itself (for example,
        /// when the handle does not exist yet), is swallowed, so a null result can mean either a
        /// null return or a failure.
        /// </summary>
        public object InvokeMethod(Delegate method, params object[] args)
        {
            object result = null;
            try
            {
                result = Invoke(method, args);
            }
            catch { }

            return result;
        }

        /// <summary>
        /// A MethodInvoker returns nothing, so this overload yields null whether or not the call
        /// succeeded; exceptions are swallowed in the same way.
        /// </summary>
        public object InvokeMethod(MethodInvoker invoker)
        {
            object result = null;
            try
            {
                result = Invoke(invoker);
            }
            catch { }

            return result;
        }

        public void UpdateChangeStatus(bool isChanged)
        {
            FormUtil.UpdateChangeStatus(TopForm, isChanged);
        }

        /// <summary>
        /// A form derived from GenericDialog that has a non-empty DefaultTitle passes that title as
        /// the base of the header; any other form uses FormUtil's two-argument overload.
        /// </summary>
        public void UpdateFileNameHeader(string fileName)
        {
            GenericDialog dialog = TopForm as GenericDialog;
            if (dialog != null && !string.IsNullOrEmpty(dialog.DefaultTitle))
            {
                FormUtil.UpdateFileNameHeader(TopForm, fileName, dialog.DefaultTitle);
            }
            else
            {
                FormUtil.UpdateFileNameHeader(TopForm, fileName);
            }
        }

        public virtual void UpdateHeaderText(string text)
        {
            FormUtil.UpdateHeaderText(TopForm, text);
        }

        public void SetFocus()
        {
            FormUtil.SetFocus(TopForm);
        }

        /// <summary>
        /// Shows the form non-modally and returns at once, unlike ShowDialog. Show(owner) sets
        /// Owner, which Dispose and WndProc later rely on, and only then is the owner disabled so
        /// the user cannot interact with it.
        /// </summary>
        public void ShowModal(IWin32Window owner)
        {
            Show(owner);
            _isModal = true;
            FormUtil.SetSpecificFormEnabled(owner, false);
        }

        /// <summary>
        /// Uses the earliest form still listed in Application.OpenForms as the owner, or null when
        /// no form is open.
        /// </summary>
        public void ShowModal()
        {
            this.ShowModal(Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null);
        }

        /// <summary>
        /// The explicit IBaseView.Show is a plain Show with no owner, so it neither disables a form
        /// nor sets _isModal.
        /// </summary>
        void IBaseView.Show()
        {
            base.Show();
        }

        /// <summary>
        /// Enables the owner again for any owned form being disposed, not only one shown through
        /// ShowModal, and then clears the modal flag before the base disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Not from the finalizer: it waited there for the owner's thread to enable the owner (a box shown and closed,
            // never disposed, hung the finalizer thread once that thread pumped no more, as the test runner's unload).
            if (disposing && Owner != null)
            {
                FormUtil.SetSpecificFormEnabled(Owner, true);
                _isModal = false;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Reads the shared MainWindowMaximized entry, falling back to false; every BaseForm with
        /// UseAutoSizeSetting reads and writes this same entry.
        /// </summary>
        private bool MaximizeWindowOnOpen
        {
            get { return ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.MainWindowMaximized, false, false); }
        }

        /// <summary>
        /// Checks the current format setting and adjusts the size and location
        /// of this window accordingly so that it can be displayed even if it was 
        /// offscreen
        /// </summary>
        private void ValidateWindowSize()
        {
            try
            {
                // With auto sizing on, the stored maximize setting wins; otherwise the form takes
                // the default size, clamped to the current screen.
                if (UseAutoSizeSetting)
                {
                    if (MaximizeWindowOnOpen)
                    {
                        WindowState = FormWindowState.Maximized;
                    }
                    else
                    {
                        Size = this.AdjustWindowToFitInScreen(DefaultWindowSize);
                    }
                }
                else
                {
                    Size = this.AdjustWindowToFitInScreen(Width, Height);
                }

                // Reached only when no exception was thrown above; it opens the gate that OnResize
                // checks.
                _sizeSet = true;
            }
            catch (Exception e)
            {
                // A failure is logged and leaves _sizeSet false, so this form will not persist its
                // maximized state for the rest of its life.
                ErrorUtil.LogError(e);
            }
        }

        private Size AdjustWindowToFitInScreen(Size desiredSize)
        {
            return this.AdjustWindowToFitInScreen(desiredSize.Width, desiredSize.Height);
        }

        /// <summary>
        /// Clamps each dimension on its own to the working area of ScreenUtil.CurrentScreen and
        /// never enlarges; for example, 1024x768 on a 1280x720 working area gives 1024x720.
        /// </summary>
        private Size AdjustWindowToFitInScreen(int desiredWidth, int desiredHeight)
        {
            Rectangle screenRect = new Rectangle();

            int newWidth = desiredWidth;
            int newHeight = desiredHeight;

            // The working area excludes taskbars and docked bars, so the result fits the space a
            // window can actually use.
            screenRect = ScreenUtil.CurrentScreen.WorkingArea;
            if (screenRect.Width < desiredWidth)
            {
                newWidth = screenRect.Width;
            }
            if (screenRect.Height < desiredHeight)
            {
                newHeight = screenRect.Height;
            }

            return new Size(newWidth, newHeight);
        }

        /// <summary>
        /// Intercepts the system minimize command so that a form shown through ShowModal minimizes
        /// its owner instead of itself.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_SYSCOMMAND:
                    // The low four bits of the wParam of WM_SYSCOMMAND are cleared before the
                    // comparison, because the SC_ command values occupy only the upper bits.
                    int command = m.WParam.ToInt32() & 0xfff0;
                    // Detect the minimize command to implement the parent form minimization. check(UCT63098)
                    if (command == SC_MINIMIZE)
                    {
                        // A form shown with IBaseView.Show or with no owner falls through and
                        // minimizes normally.
                        if (_isModal && Owner != null)
                        {
                            Owner.WindowState = FormWindowState.Minimized;
                            // Returning here consumes the message, so base.WndProc never handles
                            // the minimize for this form.
                            return;
                        }
                    }
                    break;
            }

            // Every other message and system command, and any minimize not redirected above, gets
            // the default handling.
            base.WndProc(ref m);
        }
    }
}

/*
 * Gives presenter tests an IBaseView that stands in for a form. BaseViewType answers Form, and
 * ShowError appends to the public Errors list so a test can assert on the errors a presenter
 * raised. ShowLoadingIcon() and HideLoadingIcon() do nothing. Every other member throws
 * NotSupportedException, so any call a test did not plan for fails it. The class is abstract: a
 * test subclasses it and overrides ShowRegistration, CloseForm or ShowLocalOpenDialog, the only
 * virtual members, when its presenter is meant to reach them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Tests
{
    /// <summary>
    /// A form view for presenter tests: it records the errors shown; what a test does not expect throws.
    /// </summary>
    internal abstract class FakeBaseView : IBaseView
    {
        /// <summary>
        /// A public field that the test reads directly, in the order the errors were shown; it
        /// starts empty, and nothing clears it.
        /// </summary>
        public List<ErrorMessage> Errors = new List<ErrorMessage>();

        /// <summary>
        /// The only member with a fixed answer, so code that branches on the view type sees a form.
        /// </summary>
        public BaseViewType BaseViewType { get { return BaseViewType.Form; } }
        /// <summary>
        /// Reading any of these three properties throws, so a presenter under test must not touch
        /// them.
        /// </summary>
        public Form TopForm { get { throw new NotSupportedException(); } }
        public bool InvokeMethodRequired { get { throw new NotSupportedException(); } }
        public bool DontAskMeAgainQuestion { get { throw new NotSupportedException(); } }
        /// <summary>
        /// Virtual so a subclass can answer with a chosen bool; left as is, the call throws.
        /// </summary>
        public virtual bool ShowRegistration(RegistrationErrorType registrationErrorType) { throw new NotSupportedException(); }
        public void ShowSendFeedback() { throw new NotSupportedException(); }
        public AboutBoxPresenter ShowAboutBox(AboutBoxModel data) { throw new NotSupportedException(); }
        public ServerLoginPresenter ShowServerLogin(bool librarySelection) { throw new NotSupportedException(); }
        public ServerUserAccountPresenter ShowServerUserAccount() { throw new NotSupportedException(); }
        public ServerChangePasswordPresenter ShowServerChangePassword() { throw new NotSupportedException(); }
        public ManageLibraryPresenter ShowManageLibrary(ManageLibraryModel data) { throw new NotSupportedException(); }
        public ServerCommitPresenter ShowServerCommit(ServerCommitModel model) { throw new NotSupportedException(); }
        public SimpleTextEntryDialogResult ShowSimpleTextEntry(SimpleTextEntryArgs args) { throw new NotSupportedException(); }
        public DidYouKnowPresenter ShowDidYouKnow(DidYouKnowEntry data) { throw new NotSupportedException(); }
        /// <summary>
        /// Virtual so a subclass can record or allow a close; the base version throws.
        /// </summary>
        public virtual void CloseForm() { throw new NotSupportedException(); }
        /// <summary>
        /// Records the error instead of showing a box, the one way a presenter's failure reaches
        /// the test without UI.
        /// </summary>
        public void ShowError(ErrorMessage errorMessage) { Errors.Add(errorMessage); }
        /// <summary>
        /// Information, warning and question calls throw, so a presenter that asks the user
        /// anything fails the test unless a subclass has no need to reach them.
        /// </summary>
        public void ShowInformation(InformationMessage confirmationMessage) { throw new NotSupportedException(); }
        public void ShowWarning(WarningMessage warningMessage) { throw new NotSupportedException(); }
        public DialogResult ShowQuestion(QuestionMessage questionMessage) { throw new NotSupportedException(); }
        public void ShowErrorList(string title, string message, string errors) { throw new NotSupportedException(); }
        /// <summary>
        /// Every wait icon overload and its update and hide calls throw.
        /// </summary>
        public void ShowWaitIcon(string message) { throw new NotSupportedException(); }
        public void ShowWaitIcon(string message, bool cancelEnabled) { throw new NotSupportedException(); }
        public void ShowWaitIcon(string message, bool cancelEnabled, bool disableForm) { throw new NotSupportedException(); }
        public void UpdateWaitIcon(string message) { throw new NotSupportedException(); }
        public void HideWaitIcon() { throw new NotSupportedException(); }
        /// <summary>
        /// ShowLoadingIcon() and HideLoadingIcon() are allowed as silent no-ops, while the overload
        /// taking disableForm below throws.
        /// </summary>
        public void ShowLoadingIcon() { }
        public void ShowLoadingIcon(bool disableForm) { throw new NotSupportedException(); }
        public void HideLoadingIcon() { }
        /// <summary>
        /// Saving icon calls throw in all three forms.
        /// </summary>
        public void ShowSavingIcon() { throw new NotSupportedException(); }
        public void ShowSavingIcon(bool disableForm) { throw new NotSupportedException(); }
        public void HideSavingIcon() { throw new NotSupportedException(); }
        /// <summary>
        /// Progress icon calls throw in every overload, including the update and hide calls.
        /// </summary>
        public void ShowProgressIcon(string message, int totalElement) { throw new NotSupportedException(); }
        public void ShowProgressIcon(string message, int totalElement, bool cancelEnabled) { throw new NotSupportedException(); }
        public void ShowProgressIcon(string message, int totalElement, bool cancelEnabled, bool disableForm) { throw new NotSupportedException(); }
        public void UpdateProgressIcon(string message, int currentElement, int totalElement) { throw new NotSupportedException(); }
        public void HideProgressIcon() { throw new NotSupportedException(); }
        /// <summary>
        /// No open, save or folder dialog is answered, whether general, local or library, except
        /// the local open dialog that a subclass overrides.
        /// </summary>
        public OpenDialogResult ShowOpenDialog(string title, string filter, string defaultExtension, OpenDialogType type) { throw new NotSupportedException(); }
        public OpenDialogResult ShowOpenDialog(string title, DocumentPackageType filter, OpenDialogType type) { throw new NotSupportedException(); }
        public OpenDialogResult ShowOpenDialog(string title, HashSet<DocumentPackageType> filters, OpenDialogType type) { throw new NotSupportedException(); }
        public OpenDialogResult ShowOpenDialog(OpenSaveLibraryItemModel data) { throw new NotSupportedException(); }
        public SaveDialogResult ShowSaveDialog(string title, DocumentPackageType filter) { throw new NotSupportedException(); }
        public SaveDialogResult ShowSaveDialog(string title, DocumentPackageType filter, string fileName) { throw new NotSupportedException(); }
        public SaveDialogResult ShowSaveDialog(string title, DocumentPackageType filter, string fileName, bool overwritePrompt) { throw new NotSupportedException(); }
        public SaveDialogResult ShowSaveDialog(string title, string filter, string defaultExtension) { throw new NotSupportedException(); }
        public SaveDialogResult ShowSaveDialog(string title, string filter, string defaultExtension, string fileName) { throw new NotSupportedException(); }
        public SaveDialogResult ShowSaveDialog(OpenSaveLibraryItemModel data) { throw new NotSupportedException(); }
        public OpenDialogResult ShowSelectFolderDialog(string title) { throw new NotSupportedException(); }
        /// <summary>
        /// Virtual, unlike the other dialog members, so a subclass can return a prepared
        /// OpenDialogResult for a file-opening presenter.
        /// </summary>
        public virtual OpenDialogResult ShowLocalOpenDialog(string title, string filter, string defaultExtension, OpenDialogType type) { throw new NotSupportedException(); }
        public OpenDialogResult ShowLocalOpenDialog(OpenSaveLibraryItemModel data) { throw new NotSupportedException(); }
        public SaveDialogResult ShowLocalSaveDialog(string title, DocumentPackageType filter, string fileName) { throw new NotSupportedException(); }
        public SaveDialogResult ShowLocalSaveDialog(string title, string filter, string defaultExtension) { throw new NotSupportedException(); }
        public SaveDialogResult ShowLocalSaveDialog(string title, string filter, string defaultExtension, string fileName) { throw new NotSupportedException(); }
        public SaveDialogResult ShowLocalSaveDialog(OpenSaveLibraryItemModel data) { throw new NotSupportedException(); }
        public OpenDialogResult ShowLocalSelectFolderDialog(string title) { throw new NotSupportedException(); }
        /// <summary>
        /// Library dialogs throw in every overload.
        /// </summary>
        public OpenDialogResult ShowLibraryOpenDialog(string title, DocumentPackageType filter, OpenDialogType type) { throw new NotSupportedException(); }
        public OpenDialogResult ShowLibraryOpenDialog(string title, DocumentPackageType filter, OpenDialogType type, LibraryDocument documentToHide) { throw new NotSupportedException(); }
        public OpenDialogResult ShowLibraryOpenDialog(string title, HashSet<DocumentPackageType> filters, OpenDialogType type, LibraryDocument documentToHide) { throw new NotSupportedException(); }
        public OpenDialogResult ShowLibraryOpenDialog(OpenSaveLibraryItemModel data) { throw new NotSupportedException(); }
        public SaveDialogResult ShowLibrarySaveDialog(string title, DocumentPackageType filter, string fileName) { throw new NotSupportedException(); }
        public SaveDialogResult ShowLibrarySaveDialog(OpenSaveLibraryItemModel data) { throw new NotSupportedException(); }
        public OpenDialogResult ShowLibrarySelectFolderDialog(string title) { throw new NotSupportedException(); }
        public OpenDialogResult ShowLibrarySelectFolderDialog(string title, bool checkForWriteAccess) { throw new NotSupportedException(); }
        /// <summary>
        /// Both InvokeMethod forms throw rather than run the delegate, so a presenter that marshals
        /// its work through the view cannot be tested with this class as is.
        /// </summary>
        public object InvokeMethod(Delegate method, params object[] args) { throw new NotSupportedException(); }
        public object InvokeMethod(MethodInvoker invoker) { throw new NotSupportedException(); }
        /// <summary>
        /// Header and change-status updates throw, so a presenter that marks the document changed
        /// fails here.
        /// </summary>
        public void UpdateChangeStatus(bool isChanged) { throw new NotSupportedException(); }
        public void UpdateFileNameHeader(string fileName) { throw new NotSupportedException(); }
        public void UpdateHeaderText(string text) { throw new NotSupportedException(); }
        public void SetFocus() { throw new NotSupportedException(); }
        /// <summary>
        /// Show and SetFocus throw as well, so the view is never displayed.
        /// </summary>
        public void Show() { throw new NotSupportedException(); }
    }
}

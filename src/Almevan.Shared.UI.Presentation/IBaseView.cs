/*
 * Defines the base members that nearly every view interface in this namespace inherits, directly
 * or through another interface; the tree view contract is the one exception. It gives access to
 * the hosting Form and to cross-thread invocation. It also covers message boxes, wait, loading,
 * saving and progress indicators, and open, save and folder dialogs in generic, local and library
 * forms. Many Show methods return the presenter of the dialog they open, so the caller keeps a
 * handle on that dialog. Others return a result object or a DialogResult that the caller branches
 * on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Almevan.Shared.UI.Presentation
{
    public interface IBaseView
    {
        BaseViewType BaseViewType { get; }
        Form TopForm { get; }
        bool InvokeMethodRequired { get; }

        bool DontAskMeAgainQuestion { get; }

        /// <summary>
        /// Returns a bool rather than a presenter, so the caller gets only the outcome. The
        /// RegistrationErrorType tells the dialog which registration error it is shown for.
        /// </summary>
        bool ShowRegistration(RegistrationErrorType registrationErrorType);
        void ShowSendFeedback();
        AboutBoxPresenter ShowAboutBox(AboutBoxModel data);
        /// <summary>
        /// librarySelection is a flag handed to the login dialog. The returned presenter lets the
        /// caller keep working with the dialog it opened.
        /// </summary>
        ServerLoginPresenter ShowServerLogin(bool librarySelection);
        ServerUserAccountPresenter ShowServerUserAccount();
        ServerChangePasswordPresenter ShowServerChangePassword();
        ManageLibraryPresenter ShowManageLibrary(ManageLibraryModel data);
        ServerCommitPresenter ShowServerCommit(ServerCommitModel model);
        /// <summary>
        /// Unlike most Show methods here, this returns a result object instead of a presenter, so
        /// the caller reads the dialog's outcome straight from it.
        /// </summary>
        SimpleTextEntryDialogResult ShowSimpleTextEntry(SimpleTextEntryArgs args);
        DidYouKnowPresenter ShowDidYouKnow(DidYouKnowEntry data);

        void CloseForm();

        void ShowError(ErrorMessage errorMessage);

        void ShowInformation(InformationMessage confirmationMessage);

        void ShowWarning(WarningMessage warningMessage);

        /// <summary>
        /// This is the only message method with a return value, so the caller branches on the
        /// WinForms DialogResult, for example Yes versus No.
        /// </summary>
        DialogResult ShowQuestion(QuestionMessage questionMessage);

        void ShowErrorList(string title, string message, string errors);

        /// <summary>
        /// The three overloads add optional flags in a fixed order: first cancelEnabled, then
        /// disableForm. UpdateWaitIcon changes the message shown, and HideWaitIcon is the matching
        /// hide call.
        /// </summary>
        void ShowWaitIcon(string message);
        void ShowWaitIcon(string message, bool cancelEnabled);
        void ShowWaitIcon(string message, bool cancelEnabled, bool disableForm);

        void UpdateWaitIcon(string message);

        void HideWaitIcon();

        void ShowLoadingIcon();
        void ShowLoadingIcon(bool disableForm);

        void HideLoadingIcon();

        void ShowSavingIcon();
        void ShowSavingIcon(bool disableForm);

        void HideSavingIcon();

        /// <summary>
        /// totalElement sets the size of the progress range. UpdateProgressIcon passes both counts
        /// again, so currentElement 3 with totalElement 10 reports the third of ten items.
        /// </summary>
        void ShowProgressIcon(string message, int totalElement);
        void ShowProgressIcon(string message, int totalElement, bool cancelEnabled);
        void ShowProgressIcon(string message, int totalElement, bool cancelEnabled, bool disableForm);

        void UpdateProgressIcon(string message, int currentElement, int totalElement);
        void HideProgressIcon();

        /// <summary>
        /// The OpenSaveLibraryItemModel overloads in this and the Local and Library groups take
        /// every setting in one model instead of separate arguments.
        /// </summary>
        OpenDialogResult ShowOpenDialog(string title, string filter, string defaultExtension, OpenDialogType type);
        OpenDialogResult ShowOpenDialog(string title, DocumentPackageType filter, OpenDialogType type);
        OpenDialogResult ShowOpenDialog(string title, HashSet<DocumentPackageType> filters, OpenDialogType type);
        OpenDialogResult ShowOpenDialog(OpenSaveLibraryItemModel data);
        SaveDialogResult ShowSaveDialog(string title, DocumentPackageType filter);
        SaveDialogResult ShowSaveDialog(string title, DocumentPackageType filter, string fileName);
        SaveDialogResult ShowSaveDialog(string title, DocumentPackageType filter, string fileName, bool overwritePrompt);
        SaveDialogResult ShowSaveDialog(string title, string filter, string defaultExtension);
        SaveDialogResult ShowSaveDialog(string title, string filter, string defaultExtension, string fileName);
        SaveDialogResult ShowSaveDialog(OpenSaveLibraryItemModel data);
        OpenDialogResult ShowSelectFolderDialog(string title);

        OpenDialogResult ShowLocalOpenDialog(string title, string filter, string defaultExtension, OpenDialogType type);
        OpenDialogResult ShowLocalOpenDialog(OpenSaveLibraryItemModel data);
        SaveDialogResult ShowLocalSaveDialog(string title, DocumentPackageType filter, string fileName);
        SaveDialogResult ShowLocalSaveDialog(string title, string filter, string defaultExtension);
        SaveDialogResult ShowLocalSaveDialog(string title, string filter, string defaultExtension, string fileName);
        SaveDialogResult ShowLocalSaveDialog(OpenSaveLibraryItemModel data);
        OpenDialogResult ShowLocalSelectFolderDialog(string title);

        OpenDialogResult ShowLibraryOpenDialog(string title, DocumentPackageType filter, OpenDialogType type);
        /// <summary>
        /// documentToHide is a library document that the dialog is given so it can leave that
        /// document out.
        /// </summary>
        OpenDialogResult ShowLibraryOpenDialog(string title, DocumentPackageType filter, OpenDialogType type, LibraryDocument documentToHide);
        OpenDialogResult ShowLibraryOpenDialog(string title, HashSet<DocumentPackageType> filters, OpenDialogType type, LibraryDocument documentToHide);
        OpenDialogResult ShowLibraryOpenDialog(OpenSaveLibraryItemModel data);
        SaveDialogResult ShowLibrarySaveDialog(string title, DocumentPackageType filter, string fileName);
        SaveDialogResult ShowLibrarySaveDialog(OpenSaveLibraryItemModel data);
        OpenDialogResult ShowLibrarySelectFolderDialog(string title);
        /// <summary>
        /// The two-argument overload adds a checkForWriteAccess flag for the chosen library folder.
        /// The one-argument overload has no such flag.
        /// </summary>
        OpenDialogResult ShowLibrarySelectFolderDialog(string title, bool checkForWriteAccess);

        /// <summary>
        /// Both overloads return object, so a caller reading a value back must cast it.
        /// MethodInvoker is a parameterless void delegate, so the second overload suits calls that
        /// need no arguments.
        /// </summary>
        object InvokeMethod(Delegate method, params object[] args);
        object InvokeMethod(MethodInvoker invoker);

        void UpdateChangeStatus(bool isChanged);
        void UpdateFileNameHeader(string fileName);
        void UpdateHeaderText(string text);

        void SetFocus();
        void Show();
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Base control with basic UI method
    /// </summary>
    public class BaseControl : UserControl, IBaseView
    {
        #region Events

        /// <summary>
        /// Event use to notify that the Size of the control has changed and the GUI has stop changing
        /// </summary>
        public event EventHandler<EventArgs> AfterSizeChanged;

        #endregion

        private Timer _sizeChangedTimer;

        private System.ComponentModel.IContainer components;

        #region Construction/Destruction

        /// <summary>
        /// Base Control initialization and setup
        /// </summary>
        public BaseControl()
        {
            InitializeComponent();
        }

        #endregion
        
        #region Member Methods

        private void SizeChangedTimer_Tick(object sender, EventArgs e)
        {
            _sizeChangedTimer.Stop();
            OnAfterSizeChanged(this, EventArgs.Empty);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get the view type of this control
        /// </summary>
        public BaseViewType BaseViewType
        {
            get
            {
                return BaseViewType.UserControl;
            }
        }

        /// <summary>
        /// Get the main form hosting the control
        /// </summary>
        public Form TopForm
        {
            get
            {
                return ParentForm;
            }
        }

        /// <summary>
        /// Get if the invoke call need to be done
        /// </summary>
        public bool InvokeMethodRequired
        {
            get
            {
                return InvokeRequired;
            }
        }

        /// <summary>
        /// Get the last state of the DontAskMeAgain
        /// </summary>
        public bool DontAskMeAgainQuestion
        {
            get
            {
                return MessageUtil.DontAskMeAgain;
            }
        }

        /// <summary>
        /// Enable the AfterSizeChanged event 
        /// </summary>
        public bool AfterSizeChangedEnabled
        {
            get
            {
                return _sizeChangedTimer != null;
            }
            set
            {
                // Activate the Size Changed timer
                if (value && _sizeChangedTimer == null)
                {
                    _sizeChangedTimer = new Timer { Interval = 75 };
                    _sizeChangedTimer.Tick += SizeChangedTimer_Tick;
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Show the registration window
        /// </summary>
        /// <param name="registrationErrorType">Registration Info</param>
        public bool ShowRegistration(RegistrationErrorType registrationErrorType)
        {
            return FormUtil.ShowRegistration(TopForm, registrationErrorType);
        }

        /// <summary>
        /// Show the SendFeedback window
        /// </summary>
        public void ShowSendFeedback()
        {
            FormUtil.ShowSendFeedback(TopForm);
        }

        /// <summary>
        /// Show the about box 
        /// </summary>
        /// <param name="data">data to show</param>
        public AboutBoxPresenter ShowAboutBox(AboutBoxModel data)
        {
            return FormUtil.ShowAboutBox(TopForm, data);
        }

        /// <summary>
        /// Show Server Login
        /// </summary>
        /// <param name="librarySelection">flag indicating if the library selection is enabled</param>
        public ServerLoginPresenter ShowServerLogin(bool librarySelection)
        {
            return FormUtil.ShowServerLogin(TopForm, librarySelection);
        }

        /// <summary>
        /// Show Server Account
        /// </summary>
        public ServerUserAccountPresenter ShowServerUserAccount()
        {
            return FormUtil.ShowServerUserAccount(TopForm);
        }

        /// <summary>
        /// Show Change Password
        /// </summary>
        public ServerChangePasswordPresenter ShowServerChangePassword()
        {
            return FormUtil.ShowServerChangePassword(TopForm);
        }

        /// <summary>
        /// Show Manage Library
        /// </summary>
        public ManageLibraryPresenter ShowManageLibrary(ManageLibraryModel data)
        {
            return FormUtil.ShowManageLibrary(TopForm, data);
        }

        /// <summary>
        /// Show Commit (Dirty) History
        /// </summary>
        /// <param name="model">Commit history</param>
        public ServerCommitPresenter ShowServerCommit(ServerCommitModel model)
        {
            return FormUtil.ShowServerCommit(TopForm, model);
        }

        /// <summary>
        /// Show the dialog with the text title and label properties.   
        /// </summary>
        /// <param name="args">Text entry dialog arguments</param>
        public SimpleTextEntryDialogResult ShowSimpleTextEntry(SimpleTextEntryArgs args)
        {
            return FormUtil.ShowSimpleTextEntry(TopForm, args);
        }

        /// <summary>
        /// Show the Did you know dialog
        /// </summary>
        /// <param name="data">data to show</param>
        public DidYouKnowPresenter ShowDidYouKnow(DidYouKnowEntry data)
        {
            return FormUtil.ShowDidYouKnow(TopForm, data);
        }

        /// <summary>
        /// Close the form
        /// </summary>
        public virtual void CloseForm()
        {
            FormUtil.CloseForm(TopForm);
        }

        /// <summary>
        /// Display the error message to the user
        /// </summary>
        /// <param name="errorMessage">Error Message to show</param>
        public void ShowError(ErrorMessage errorMessage)
        {
            FormUtil.ShowError(TopForm, errorMessage);
        }

        /// <summary>
        /// Display the information message to the user
        /// </summary>
        /// <param name="confirmationMessage">information Message to show</param>
        public void ShowInformation(InformationMessage confirmationMessage)
        {
            FormUtil.ShowConfirmation(TopForm, confirmationMessage);
        }

        /// <summary>
        /// Display the warning message to the user
        /// </summary>
        /// <param name="warningMessage">Warning Message to show</param>
        public void ShowWarning(WarningMessage warningMessage)
        {
            FormUtil.ShowWarning(TopForm, warningMessage);
        }

        /// <summary>
        /// Display the question message to the user
        /// </summary>
        /// <param name="questionMessage">Question Message to show</param>
        public DialogResult ShowQuestion(QuestionMessage questionMessage)
        {
            return FormUtil.ShowQuestion(TopForm, questionMessage);
        }

        /// <summary>
        /// Display the error list to the user
        /// </summary>
        /// <param name="title">Error title</param>
        /// <param name="message">Error message</param>
        /// <param name="errors">Error list</param>
        public void ShowErrorList(string title, string message, string errors)
        {
            FormUtil.ShowErrors(TopForm, title, message, errors);
        }

        /// <summary>
        /// Display the wait indicator to the user
        /// </summary>
        /// <param name="message">Message to be displayed above wait indicator</param>
        public void ShowWaitIcon(string message)
        {
            FormUtil.ShowWaitIcon(TopForm, message);
        }

        /// <summary>
        /// Display the wait indicator to the user
        /// </summary>
        /// <param name="message">Message to be displayed above wait indicator</param>
        /// <param name="cancelEnabled">Enable the Cancel button</param>
        public void ShowWaitIcon(string message, bool cancelEnabled)
        {
            FormUtil.ShowWaitIcon(TopForm, message, cancelEnabled);
        }

        /// <summary>
        /// Display the wait indicator to the user
        /// </summary>
        /// <param name="message">Message to be displayed above wait indicator</param>
        /// <param name="cancelEnabled">Enable the Cancel button</param>
        /// <param name="disableForm">Disable the form</param>
        public void ShowWaitIcon(string message, bool cancelEnabled, bool disableForm)
        {
            FormUtil.ShowWaitIcon(TopForm, message, cancelEnabled, disableForm);
        }

        /// <summary>
        /// Update the wait indicator message
        /// </summary>
        /// <param name="message">Message to be displayed above wait indicator</param>
        public void UpdateWaitIcon(string message)
        {
            FormUtil.UpdateWaitIcon(message);
        }

        /// <summary>
        /// Hide the wait indicator
        /// </summary>
        public void HideWaitIcon()
        {
            FormUtil.HideWaitIcon(TopForm);
        }

        /// <summary>
        /// Display the loading icon indicator
        /// </summary>
        public void ShowLoadingIcon()
        {
            FormUtil.ShowLoadingIcon(TopForm);
        }

        /// <summary>
        /// Display the loading icon indicator and disable the Windows form
        /// </summary>
        public void ShowLoadingIcon(bool disableForm)
        {
            FormUtil.ShowLoadingIcon(TopForm, disableForm);
        }

        /// <summary>
        /// Hide the loading icon indicator
        /// </summary>
        public void HideLoadingIcon()
        {
            FormUtil.HideLoadingIcon(TopForm);
        }

        /// <summary>
        /// Display the saving indicator to the user
        /// </summary>
        public void ShowSavingIcon()
        {
            FormUtil.ShowSavingIcon(TopForm);
        }

        /// <summary>
        /// Display the saving icon indicator and disable the Windows form
        /// </summary>
        public void ShowSavingIcon(bool disableForm)
        {
            FormUtil.ShowSavingIcon(TopForm, disableForm);
        }

        /// <summary>
        /// Hide the saving indicator
        /// </summary>
        public void HideSavingIcon()
        {
            FormUtil.HideSavingIcon(TopForm);
        }

        /// <summary>
        /// Display the progress icon indicator
        /// </summary>
        /// <param name="message">Message to be displayed over wait indicator</param>
        /// <param name="totalElement">Total of elements to trait is this progress</param>
        public void ShowProgressIcon(string message, Int32 totalElement)
        {
            FormUtil.ShowProgressIcon(TopForm, message, totalElement);
        }

        /// <summary>
        /// Display the progress icon indicator
        /// </summary>
        /// <param name="message">Message to be displayed over wait indicator</param>
        /// <param name="totalElement">Total of elements to trait is this progress</param>
        /// <param name="cancelEnabled">Enable the Cancel button</param>
        public void ShowProgressIcon(string message, Int32 totalElement, bool cancelEnabled)
        {
            FormUtil.ShowProgressIcon(TopForm, message, totalElement, cancelEnabled);
        }

        /// <summary>
        /// Display the progress icon indicator
        /// </summary>
        /// <param name="message">Message to be displayed over wait indicator</param>
        /// <param name="totalElement">Total of elements to trait is this progress</param>
        /// <param name="cancelEnabled">Enable the Cancel button</param>
        /// <param name="disableForm">Disable the form</param>
        public void ShowProgressIcon(string message, Int32 totalElement, bool cancelEnabled, bool disableForm)
        {
            FormUtil.ShowProgressIcon(TopForm, message, totalElement, cancelEnabled, disableForm);
        }

        /// <summary>
        /// Update the progress icon indicator
        /// </summary>
        /// <param name="message">Message to be displayed over the progress indicator</param>
        /// <param name="currentElement">Total of elements trated in this progress</param>
        /// <param name="totalElement">Total of elements to trait is this progress</param>
        public void UpdateProgressIcon(string message, Int32 currentElement, Int32 totalElement)
        {
            FormUtil.UpdateProgressIcon(message, currentElement, totalElement);
        }

        /// <summary>
        /// Hide the progress indicator
        /// </summary>
        public void HideProgressIcon()
        {
            FormUtil.HideProgressIcon(TopForm);
        }

        /// <summary>
        /// Show the open dialog
        /// </summary>
        /// <param name="title">Title of the dialog</param>
        /// <param name="filter">Type of file accepted</param>
        /// <param name="type">Type of Open Dialog</param>
        /// <returns>user selection</returns>
        public OpenDialogResult ShowOpenDialog(string title, DocumentPackageType filter, OpenDialogType type)
        {
            return FormUtil.ShowOpenDialog(TopForm, title, filter, type);
        }

        /// <summary>
        /// Show the open dialog
        /// </summary>
        /// <param name="title">Title of the dialog</param>
        /// <param name="filters">List of filters accepted</param>
        /// <param name="type">Type of Open Dialog</param>
        /// <returns>user selection</returns>
        public OpenDialogResult ShowOpenDialog(string title, HashSet<DocumentPackageType> filters, OpenDialogType type)
        {
            return FormUtil.ShowOpenDialog(TopForm, title, filters, type);
        }

        /// <summary>
        /// Show the open dialog
        /// </summary>
        /// <param name="title">Title of the dialog</param>
        /// <param name="filter">Type of file accepted</param>
        /// <param name="defaultExtension">Default Extension</param>
        /// <param name="type">Type of Open Dialog</param>
        /// <returns>user selection</returns>
        public OpenDialogResult ShowOpenDialog(string title, string filter, string defaultExtension, OpenDialogType type)
        {
            return FormUtil.ShowOpenDialog(TopForm, title, filter, defaultExtension, type);
        }

        /// <summary>
        /// Display the Canvas specific Open Dialog
        /// </summary>
        /// <param name="data">Open/Save Library Item Model</param>
        /// <returns></returns>
        public OpenDialogResult ShowOpenDialog(OpenSaveLibraryItemModel data)
        {
            return FormUtil.ShowOpenDialog(TopForm, data);
        }

        /// <summary>
        /// Show the save dialog
        /// </summary>
        /// <param name="title">Title of the dialog</param>
        /// <param name="filter">Type of file accepted</param>
        /// <returns>user selection</returns>
        public SaveDialogResult ShowSaveDialog(string title, DocumentPackageType filter)
        {
            return FormUtil.ShowSaveDialog(TopForm, title, filter);
        }

        /// <summary>
        /// Show the save dialog
        /// </summary>
        /// <param name="title">Title of the dialog</param>
        /// <param name="filter">Type of file accepted</param>
        /// <param name="fileName">Default filename</param>
        /// <returns>user selection</returns>
        public SaveDialogResult ShowSaveDialog(string title, DocumentPackageType filter, string fileName)
        {
            return FormUtil.ShowSaveDialog(TopForm, title, filter, fileName);
        }

        /// <summary>
        /// Show the save dialog
        /// </summary>
        /// <param name="title">Title of the dialog</param>
        /// <param name="filter">Type of file accepted</param>
        /// <param name="fileName">Default filename</param>
        /// <param name="overwritePrompt">Overwrite Prompt</param>
        /// <returns>user selection</returns>
        public SaveDialogResult ShowSaveDialog(string title, DocumentPackageType filter, string fileName, bool overwritePrompt)
        {
            return FormUtil.ShowSaveDialog(TopForm, title, filter, fileName, overwritePrompt);
        }

        /// <summary>
        /// Show the save dialog
        /// </summary>
        /// <param name="title">Title of the dialog</param>
        /// <param name="filter">Type of file accepted</param>
        /// <param name="defaultExtension">Default extension</param>
        /// <returns>user selection</returns>
        public SaveDialogResult ShowSaveDialog(string title, string filter, string defaultExtension)
        {
            return FormUtil.ShowSaveDialog(TopForm, title, filter, defaultExtension);
        }

        /// <summary>
        /// Show the save dialog
        /// </summary>
        /// <param name="title">Title of the dialog</param>
        /// <param name="filter">Type of file accepted</param>
        /// <param name="defaultExtension">Default extension</param>
        /// <param name="fileName">Default filename</param>
        /// <returns>user selection</returns>
        public SaveDialogResult ShowSaveDialog(string title, string filter, string defaultExtension, string fileName)
        {
            return FormUtil.ShowSaveDialog(TopForm, title, filter, defaultExtension, fileName);
        }

        /// <summary>
        /// Display the Canvas specific Save Dialog
        /// </summary>
        /// <param name="data">Open/Save Library Item Model</param>
        /// <returns></returns>
        public SaveDialogResult ShowSaveDialog(OpenSaveLibraryItemModel data)
        {
            return FormUtil.ShowSaveDialog(TopForm, data);
        }

        /// <summary>
        /// Show the select folder dialog
        /// </summary>
        /// <param name="title">Title of the dialog</param>
        /// <returns>user selection</returns>
        public OpenDialogResult ShowSelectFolderDialog(string title)
        {
            return FormUtil.ShowSelectFolderDialog(TopForm, title);
        }

        /// <summary>
        /// Show the Local open dialog
        /// </summary>
        /// <param name="title">Title of the dialog</param>
        /// <param name="filter">Type of file accepted</param>
        /// <param name="defaultExtension">Default Extension</param>
        /// <param name="type">Type of Open Dialog</param>
        /// <returns>user selection</returns>
        public OpenDialogResult ShowLocalOpenDialog(string title, string filter, string defaultExtension, OpenDialogType type)
        {
            return FormUtil.ShowLocalOpenDialog(TopForm, title, filter, defaultExtension, type);
        }

        /// <summary>
        /// Display the Local Canvas specific Open Dialog
        /// Will launch a normal open file dialog. If the user open a Canvas library file it will be opened with local only mode.
        /// The function will return the selection to the caller method.
        /// </summary>
        /// <param name="data">Open/Save Library Item Model</param>
        /// <returns></returns>
        public OpenDialogResult ShowLocalOpenDialog(OpenSaveLibraryItemModel data)
        {
            return FormUtil.ShowLocalOpenDialog(TopForm, data);
        }

        /// <summary>
        /// Show the local save dialog
        /// </summary>
        /// <param name="title">Title of the dialog</param>
        /// <param name="filter">Type of file accepted</param>
        /// <param name="fileName">Default filename</param>
        /// <returns>user selection</returns>
        public SaveDialogResult ShowLocalSaveDialog(string title, DocumentPackageType filter, string fileName)
        {
            return FormUtil.ShowLocalSaveDialog(TopForm, title, filter, fileName);
        }

        /// <summary>
        /// Show the local save dialog
        /// </summary>
        /// <param name="title">Title of the dialog</param>
        /// <param name="filter">Type of file accepted</param>
        /// <param name="defaultExtension">Default extension</param>
        /// <returns>user selection</returns>
        public SaveDialogResult ShowLocalSaveDialog(string title, string filter, string defaultExtension)
        {
            return FormUtil.ShowLocalSaveDialog(TopForm, title, filter, defaultExtension);
        }

        /// <summary>
        /// Show the local save dialog
        /// </summary>
        /// <param name="title">Title of the dialog</param>
        /// <param name="filter">Type of file accepted</param>
        /// <param name="defaultExtension">Default extension</param>
        /// <param name="fileName">Default filename</param>
        /// <returns>user selection</returns>
        public SaveDialogResult ShowLocalSaveDialog(string title, string filter, string defaultExtension, string fileName)
        {
            return FormUtil.ShowLocalSaveDialog(TopForm, title, filter, defaultExtension, fileName);
        }

        /// <summary>
        /// Display the Local Canvas specific Save Dialog
        /// Will launch a normal save file dialog. If the user chose a Canvas library file it will be saved locally (local only mode) and the path is return
        /// to the caller method.
        /// </summary>
        /// <param name="data">Open/Save Library Item Model</param>
        /// <returns></returns>
        public SaveDialogResult ShowLocalSaveDialog(OpenSaveLibraryItemModel data)
        {
            return FormUtil.ShowLocalSaveDialog(TopForm, data);
        }

        /// <summary>
        /// Show the select folder dialog
        /// </summary>
        /// <param name="title">Title of the dialog</param>
        /// <returns>user selection</returns>
        public OpenDialogResult ShowLocalSelectFolderDialog(string title)
        {
            return FormUtil.ShowLocalSelectFolderDialog(TopForm, title);
        }

        /// <summary>
        /// Show the Library Open Dialog
        /// </summary>
        /// <param name="title">Title of the dialog</param>
        /// <param name="filter">Type of library</param>
        /// <param name="type">Type of Open Dialog</param>
        /// <returns>user selection</returns>
        public OpenDialogResult ShowLibraryOpenDialog(string title, DocumentPackageType filter, OpenDialogType type)
        {
            return FormUtil.ShowLibraryOpenDialog(TopForm, title, filter, type);
        }

        /// <summary>
        /// Show the Library Open Dialog
        /// </summary>
        /// <param name="title">Title of the dialog</param>
        /// <param name="filter">Type of library</param>
        /// <param name="type">Type of Open Dialog</param>
        /// <param name="documentToHide">Document to hide</param>
        /// <returns>user selection</returns>
        public OpenDialogResult ShowLibraryOpenDialog(string title, DocumentPackageType filter, OpenDialogType type, LibraryDocument documentToHide)
        {
            return FormUtil.ShowLibraryOpenDialog(TopForm, title, filter, type, documentToHide);
        }

        /// <summary>
        /// Show the Library Open Dialog
        /// </summary>
        /// <param name="title">Title of the dialog</param>
        /// <param name="filters">Library filter. Must not be NULL</param>
        /// <param name="type">Type of Open Dialog</param>
        /// <param name="documentToHide">Document to hide</param>
        /// <returns>user selection</returns>
        public OpenDialogResult ShowLibraryOpenDialog(string title, HashSet<DocumentPackageType> filters, OpenDialogType type, LibraryDocument documentToHide)
        {
            return FormUtil.ShowLibraryOpenDialog(TopForm, title, filters, type, documentToHide);
        }

        /// <summary>
        /// Display the Library Open Dialog
        /// </summary>
        /// <param name="data">Open/Save Library Item Model</param>
        /// <returns></returns>
        public OpenDialogResult ShowLibraryOpenDialog(OpenSaveLibraryItemModel data)
        {
            return FormUtil.ShowLibraryOpenDialog(TopForm, data);
        }

        /// <summary>
        /// Show the Library Save Dialog
        /// </summary>
        /// <param name="title">Title of the dialog</param>
        /// <param name="filter">Type of library</param>
        /// <param name="fileName">Default file name</param>
        /// <returns>user selection</returns>
        public SaveDialogResult ShowLibrarySaveDialog(string title, DocumentPackageType filter, string fileName)
        {
            return FormUtil.ShowLibrarySaveDialog(TopForm, title, filter, fileName);
        }

        /// <summary>
        /// Display the Library Save Dialog
        /// </summary>
        /// <param name="data">Open/Save Library Item Model</param>
        /// <returns></returns>
        public SaveDialogResult ShowLibrarySaveDialog(OpenSaveLibraryItemModel data)
        {
            return FormUtil.ShowLibrarySaveDialog(TopForm, data);
        }

        /// <summary>
        /// Show the Library select folder dialog
        /// </summary>
        /// <param name="title">Title of the dialog</param>
        /// <returns>user selection</returns>
        public OpenDialogResult ShowLibrarySelectFolderDialog(string title)
        {
            return FormUtil.ShowLibrarySelectFolderDialog(TopForm, title);
        }

        /// <summary>
        /// Show the Library select folder dialog
        /// </summary>
        /// <param name="title">Title of the dialog</param>
        /// <param name="checkForWriteAccess">Check if we can write in the folder</param>
        /// <returns>user selection</returns>
        public OpenDialogResult ShowLibrarySelectFolderDialog(string title, bool checkForWriteAccess)
        {
            return FormUtil.ShowLibrarySelectFolderDialog(TopForm, title, checkForWriteAccess);
        }

        /// <summary>
        /// Invoke the method on the control's thread, ignoring any failure
        /// </summary>
        /// <param name="method">Method to invoke</param>
        /// <param name="args">Arguments to pass to methods</param>
        /// <returns>Value returning from invocation</returns>
        public object InvokeMethod(Delegate method, params object[] args)
        {
            object result = null;

            try
            {
                result = Invoke(method, args);
            }
            catch
            {
                // do nothing
            }

            return result;
        }

        /// <summary>
        /// Invoke the method on the control's thread, ignoring any failure
        /// </summary>
        /// <param name="invoker">MethodInvoker to invoke</param>
        /// <returns>Value returning from invocation</returns>
        public object InvokeMethod(MethodInvoker invoker)
        {
            object result = null;

            try
            {
                result = Invoke(invoker);
            }
            catch
            {
                // do nothing
            }

            return result;
        }
        
        /// <summary>
        /// Update the form change status
        /// </summary>
        /// <param name="isChanged">flag indicating if changed occurred</param>
        public void UpdateChangeStatus(bool isChanged)
        {
            FormUtil.UpdateChangeStatus(TopForm, isChanged);
        }

        /// <summary>
        /// Update the header with the file name
        /// </summary>
        /// <param name="fileName">the filename</param>
        public void UpdateFileNameHeader(string fileName)
        {
            var dialog = TopForm as GenericDialog;
            if (dialog != null && !string.IsNullOrEmpty(dialog.DefaultTitle))
            {
                FormUtil.UpdateFileNameHeader(TopForm, fileName, dialog.DefaultTitle);
            }
            else
            {
                FormUtil.UpdateFileNameHeader(TopForm, fileName);
            }
        }

        /// <summary>
        /// Update the header with the text
        /// </summary>
        /// <param name="text">the text</param>
        public void UpdateHeaderText(string text)
        {
            FormUtil.UpdateHeaderText(TopForm, text);
        }

        /// <summary>
        /// Set the focus on the top now
        /// </summary>
        public void SetFocus()
        {
            FormUtil.SetFocus(TopForm);
        }

        #endregion

        #region Protected Methods

        protected override void OnSizeChanged(EventArgs e)
        {
            if (DesignMode == false && AfterSizeChangedEnabled)
            {
                _sizeChangedTimer.Stop();
                _sizeChangedTimer.Start();
            }

            base.OnSizeChanged(e);
        }
        
        /// <summary>
        /// On after size changed event
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">empty arguments</param>
        protected void OnAfterSizeChanged(Object sender, EventArgs e)
        {
            if (AfterSizeChanged != null)
            {
                AfterSizeChanged(sender, e);
            }
        }

        /// <summary>
        /// Reads the values of the bindings of controls and of their children again from their objects: Mono's bindings
        /// follow no PropertyChanged of their object.
        /// </summary>
        /// <param name="controls">The controls whose bound values are read.</param>
        public static void ReadBindings(params Control[] controls)
        {
            foreach (Control control in controls)
            {
                Binding[] bindings = new Binding[control.DataBindings.Count];
                control.DataBindings.CopyTo(bindings, 0);
                foreach (Binding binding in bindings)
                {
                    binding.ReadValue();
                }

                Control[] children = new Control[control.Controls.Count];
                control.Controls.CopyTo(children, 0);
                ReadBindings(children);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_sizeChangedTimer != null)
                {
                    _sizeChangedTimer.Tick -= SizeChangedTimer_Tick;
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        protected void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BaseControl
            // 
            this.AccessibleName = "BaseControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "BaseControl";
            this.ResumeLayout(false);

        }

        void IBaseView.Show()
        {
            this.Show();
        }
    }
}

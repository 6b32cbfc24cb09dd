/*
 * Shows error, warning, information and question dialogs through MessageBox.Show, building the
 * text from an ErrorMessage, WarningMessage, InformationMessage or QuestionMessage. Each Show
 * method displays nothing and returns DialogResult.None when its message is null or
 * ApplicationContext.Instance.IsNotExecutable is set. Information and question dialogs that offer
 * a "don't ask me again" option copy the user's choice into the static DontAskMeAgain property, so
 * callers read it right after the call returns.
 */
using System.Windows;

using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;

using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Util
{
    public class MessageUtil
    {
        /// <summary>
        /// Shared by every caller and overwritten only by a dialog that showed the "don't ask me
        /// again" option, so after any other dialog it still holds an older answer.
        /// </summary>
        public static bool DontAskMeAgain
        {
            get;
            set;
        }

        /// <summary>
        /// Shows the error dialog with no owner form.
        /// </summary>
        public static System.Windows.Forms.DialogResult ShowErrorMessage(ErrorMessage errorMessage)
        {
            return ShowErrorMessage(errorMessage, null);
        }
        
        public static System.Windows.Forms.DialogResult ShowErrorMessage(ErrorMessage errorMessage, System.Windows.Forms.Form owner)
        {
            string formattedMessage;

            // A null message or a non-executable context skips the dialog, and the method falls
            // through to DialogResult.None.
            if (errorMessage != null && !ApplicationContext.Instance.IsNotExecutable)
            {
                switch (errorMessage.ErrorType)
                {
                    // User errors use one of two resource templates: the exception is passed as a
                    // second format argument only when one is attached.
                    case ErrorType.User:
                        formattedMessage = string.Empty;

                        if (errorMessage.Exception != null)
                        {
                            formattedMessage = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblErrorMessageUserTypeWithException"), errorMessage.Message, errorMessage.Exception);
                        }
                        else
                        {
                            formattedMessage = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblErrorMessageUserType"), errorMessage.Message);
                        }

                        return MessageBox.Show(owner, formattedMessage, errorMessage.MessageTitle, System.Windows.Forms.MessageBoxIcon.Error, MessageBoxButton.OK);
                    case ErrorType.Administrator:
                        formattedMessage = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblErrorMessageAdminType"), errorMessage.Message);
                        return MessageBox.Show(owner, formattedMessage, errorMessage.MessageTitle, System.Windows.Forms.MessageBoxIcon.Error, MessageBoxButton.OK);
                    // Any ErrorType other than User or Administrator, including values added
                    // later, gets the technician template.
                    default:
                        formattedMessage = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblErrorMessageTechnicianType"), errorMessage.Message);
                        return MessageBox.Show(owner, formattedMessage, errorMessage.MessageTitle, System.Windows.Forms.MessageBoxIcon.Error, MessageBoxButton.OK);
                }

                
            }

            return System.Windows.Forms.DialogResult.None;
        }
        
        public static System.Windows.Forms.DialogResult ShowWarningMessage(WarningMessage warningMessage, System.Windows.Forms.Form owner)
        {
            if (warningMessage !=  null && !ApplicationContext.Instance.IsNotExecutable)
            {
                return MessageBox.Show(owner, warningMessage.Message, warningMessage.MessageTitle, System.Windows.Forms.MessageBoxIcon.Warning, MessageBoxButton.OK);
            }

            return System.Windows.Forms.DialogResult.None;
        }
        
        public static System.Windows.Forms.DialogResult ShowInformationMessage(InformationMessage confirmationMessage, System.Windows.Forms.Form owner)
        {
            if (confirmationMessage != null && !ApplicationContext.Instance.IsNotExecutable)
            {
                var result = MessageBox.Show(owner, confirmationMessage.Message, confirmationMessage.MessageTitle, System.Windows.Forms.MessageBoxIcon.Information, MessageBoxButton.OK, false, confirmationMessage.ShowDontAskMeAgain, confirmationMessage.DontAskMeAgainText);
                // MessageBox.DontAskMeAgain is copied only when the option was shown, so a plain
                // dialog cannot clear an earlier answer.
                if (confirmationMessage.ShowDontAskMeAgain)
                {
                    DontAskMeAgain = MessageBox.DontAskMeAgain;
                }

                return result;
            }

            return System.Windows.Forms.DialogResult.None;
        }

        public static System.Windows.Forms.DialogResult ShowQuestionMessage(QuestionMessage questionMessage)
        {
            return ShowQuestionMessage(questionMessage, null);
        }

        public static System.Windows.Forms.DialogResult ShowQuestionMessage(QuestionMessage questionMessage, System.Windows.Forms.Form owner)
        {
            if (questionMessage != null && !ApplicationContext.Instance.IsNotExecutable)
            {
                // Unlike the other dialogs, a question takes its buttons, button captions and
                // scroll bar setting from the message.
                var result = MessageBox.Show(owner, questionMessage.Message, questionMessage.MessageTitle, System.Windows.Forms.MessageBoxIcon.Question, questionMessage.Buttons, questionMessage.ShowScrollBar, questionMessage.ShowDontAskMeAgain, questionMessage.DontAskMeAgainText, questionMessage.Button1Text, questionMessage.Button2Text, questionMessage.Button3Text);

                if (questionMessage.ShowDontAskMeAgain)
                {
                    DontAskMeAgain = MessageBox.DontAskMeAgain;
                }

                return result;
            }

            return System.Windows.Forms.DialogResult.None;
        }

        /// <summary>
        /// Passes a null owner through to FormUtil.ShowSimpleTextEntry.
        /// </summary>
        public static SimpleTextEntryDialogResult ShowSimpleTextEntry(SimpleTextEntryArgs args)
        {
            return FormUtil.ShowSimpleTextEntry(null, args);
        }


    }
}

/*
 * Button sets a message box can show, from OK to custom sets such as SucceededFailed.
 */
namespace Almevan.Shared
{
    public enum MessageBoxButton
    {
        OK,
        OKCancel,
        AbortRetryIgnore,
        YesNoCancel,
        YesNo,
        RetryCancel,
        SucceededFailed,
        SucceededFailedIgnore,
        ReplaceImportCancel,
        DiscardOverwriteSaveAs,
        AllFirstOnlyCancel,
        YesNoWithoutHighlight,
        AbortYesNo,
        AllFirstCancel,
        CancelRetry,
        CancelYesNo,
        NoYesCancel,
        SaveOverwriteSaveAs,
        YesNoDontSave,
        /// <summary>
        /// Ok and OkCancel share the values of OK and OKCancel, so Enum.ToString may return either
        /// name for these values.
        /// </summary>
        Ok = OK,
        OkCancel = OKCancel
    }
}

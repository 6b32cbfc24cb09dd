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
        Ok,
        OkCancel,
        SaveOverwriteSaveAs,
        YesNoDontSave
    }
}

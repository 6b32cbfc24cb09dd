namespace Almevan.Shared.UI.Presentation
{
    public enum MouseWheeelDirections
    {
        Top,
        Down
    }

    public enum ScrollBarType
    {
        Vertical,
        Horizontal,
        /// <summary>
        /// The Win32 value (1) of the vertical scroll bar
        /// </summary>
        SB_VERT = 1
    }

    public enum OpenSaveLibraryItemType
    {
        Open,
        Save,
        SelectDestinationFolder,
        SelectFolder = SelectDestinationFolder,
        Excel,
        Local,
        /// <summary>
        /// Opens a document of the library only (no local file).
        /// </summary>
        LibraryOnly
    }

    public enum TreeNodeDropPosition
    {
        None,
        BeforeNode,
        AfterNode,
        AsChildNode,
        InNode = AsChildNode,
        NoDrop = None
    }

    public enum ProgressTrackerStepStatus
    {
        NotStarted,
        Current,
        InProgress,
        Succeeded,
        Failed,
        Skipped,
        Warning,
        InteractionNeeded,
        Success = Succeeded,
        Ended = Succeeded
    }
}

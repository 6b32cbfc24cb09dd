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
        /// The vertical scroll bar, under its Win32 name
        /// </summary>
        SB_VERT = Vertical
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

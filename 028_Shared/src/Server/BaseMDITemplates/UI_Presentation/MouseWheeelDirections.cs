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
        Horizontal
    }

    public enum OpenSaveLibraryItemType
    {
        Open,
        Save,
        SelectDestinationFolder
    }

    public enum TreeNodeDropPosition
    {
        None,
        BeforeNode,
        AfterNode,
        AsChildNode
    }

    public enum ProgressTrackerStepStatus
    {
        NotStarted,
        Current,
        InProgress,
        Succeeded,
        Failed,
        Skipped
    }
}

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Index of the image of a node of the scenario suite tree in the tree's image list.
    /// </summary>
    public enum TestTreeNodeImageIndex
    {
        Generic = 0,
        ScenarioSuite = 1,
        Scenario = 2,
        Action = 3,
        TaskBuffer = 4,
        TaskReception = 5,
        TaskSending = 6,
        TaskFtp = 7,
        TaskDicom = 8,
        TaskWebsocket = 9,
        TaskMLLP = 10,
        TaskFTPS = 11,
        TaskRest = 12
    }
}

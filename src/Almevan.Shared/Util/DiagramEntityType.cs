namespace Almevan.Shared.Util
{
    /// <summary>
    /// Kind of the entities of an interface library (diagram) action.
    /// </summary>
    public enum DiagramEntityType
    {
        Unknown,
        Item,
        Dataflow
    }
}

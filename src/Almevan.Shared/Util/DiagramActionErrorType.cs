namespace Almevan.Shared.Util
{
    /// <summary>
    /// Why an interface library (diagram) action failed on an element.
    /// </summary>
    public enum DiagramActionErrorType
    {
        NotFound,
        LockTimeout
    }
}

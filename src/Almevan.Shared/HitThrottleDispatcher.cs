namespace Almevan.Shared
{
    /// <summary>
    /// Dispatcher that spaces out the accesses (hits) of a persistent dictionary to its file.
    /// The dictionary holds one, but no access goes through it yet.
    /// </summary>
    public class HitThrottleDispatcher
    {
    }
}

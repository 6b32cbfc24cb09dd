namespace Almevan.Server.Interface
{
    /// <summary>
    /// Content management systems that can hold a server library.
    /// </summary>
    public enum ECMProviderType
    {
        Nuxeo
    }
}

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Specific or Unlimited retries, with Specific as value 0, the default.
    /// </summary>
    public enum RetryType
    {
        Specific,
        Unlimited
    }
}

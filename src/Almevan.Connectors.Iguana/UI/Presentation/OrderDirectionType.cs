namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Ascending or Descending, with Ascending, as value 0, the default.
    /// </summary>
    public enum OrderDirectionType
    {
        Ascending,
        Descending
    }
}

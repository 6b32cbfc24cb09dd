namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Yes_With_Limit comes first, so it, not No, is the zero default.
    /// </summary>
    public enum MaxReconnectsType
    {
        Yes_With_Limit,
        No,
        Yes_Unlimited
    }
}

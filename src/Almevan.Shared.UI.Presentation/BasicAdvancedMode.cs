namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Display mode of a view
    /// </summary>
    public enum BasicAdvancedMode
    {
        Basic = 0,
        Advanced = 1,
    }
}

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// The kind of element hosting a view
    /// </summary>
    public enum BaseViewType
    {
        Form = 0,
        Control = 1,
    }
}

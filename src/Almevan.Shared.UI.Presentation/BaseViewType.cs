namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// The kind of element hosting a view
    /// </summary>
    public enum BaseViewType
    {
        Form = 0,
        Control = 1,
        /// <summary>
        /// A user control: same as <see cref="Control"/>
        /// </summary>
        UserControl = Control,
        /// <summary>
        /// A form of a client program: same as <see cref="Form"/> (a top-level view, the licence is checked)
        /// </summary>
        ClientOnly = Form,
    }
}

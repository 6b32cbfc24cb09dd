namespace Almevan.Shared.UI.UIAutomation
{
    /// <summary>
    /// Win32 values of the UI Automation handshake (a window asked for its automation root object).
    /// </summary>
    public static class PInvoke
    {
        /// <summary>
        /// Message sent to a window to get its accessibility / automation object.
        /// </summary>
        public const int WM_GETOBJECT = 0x003D;

        /// <summary>
        /// Object id of WM_GETOBJECT asking for the UI Automation root provider.
        /// </summary>
        public const int UiaRootObjectId = -25;
    }
}

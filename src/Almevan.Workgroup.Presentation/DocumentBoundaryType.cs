namespace Almevan.Workgroup.Presentation
{
    /// <summary>
    /// The side of an interface a document describes; its value is the menu group of the entries made for that side
    /// (e.g. the "new profile with connector" entries, which import the sender's specification).
    /// </summary>
    public static class DocumentBoundaryType
    {
        #region Constants

        /// <summary>
        /// The sending side of the interface.
        /// </summary>
        public const int Sender = 0;

        #endregion
    }
}

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Helpers on <see cref="ObjectEventArgs"/>.
    /// </summary>
    public static class ObjectEventArgsUtil
    {
        #region Methods

        /// <summary>
        /// Determines whether the event carries no object.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        public static bool IsNullOrEmpty(this ObjectEventArgs e)
        {
            return e == null || e.Object == null;
        }

        /// <summary>
        /// Determines whether the typed event carries no object.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        public static bool IsNullOrEmpty<T>(this ObjectEventArgs<T> e)
        {
            return e == null || e.Object == null;
        }

        #endregion
    }
}

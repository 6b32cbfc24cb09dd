namespace Almevan.Shared.Util
{
    /// <summary>
    /// Names of the applications: the value used in folder, registry and licence file names, and the display name.
    /// </summary>
    public static class ApplicationCodeUtil
    {
        #region Constants

        private const string DISPLAY_NAME_FORMAT = "Almevan {0}™";

        #endregion

        #region Public methods

        /// <summary>
        /// Returns the value of the code used in the folder, registry key and licence file names ("Almevan {value}").
        /// </summary>
        public static string GetValue(this ApplicationCode applicationCode)
        {
            return applicationCode.ToString();
        }

        /// <summary>
        /// Returns the product name of the application, as installed ("Almevan {value}™").
        /// </summary>
        public static string GetDisplayName(this ApplicationCode applicationCode)
        {
            return string.Format(DISPLAY_NAME_FORMAT, GetValue(applicationCode));
        }

        #endregion
    }
}

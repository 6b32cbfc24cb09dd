using System;

namespace Almevan.ApplicationUpdater {

    /// <summary>
    /// Error related to the Application Updater.
    /// </summary>
    public class ApplicationUpdaterException : Exception {

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">Error message.</param>
        public ApplicationUpdaterException(string message)
            : base(message) {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">Error message.</param>
        /// <param name="innerException">Error occurred.</param>
        public ApplicationUpdaterException(string message, Exception innerException, string getUpdateContent)
            : base(message, innerException) {
            GetUpdateContent = getUpdateContent;
        }

        #endregion

        #region Properties

        public string GetUpdateContent { get; set; }

        #endregion
    }

}

namespace Almevan.ApplicationUpdater {

    /// <summary>
    /// Event arguments to send when we request to open a release note
    /// </summary>
    public class OpenReleaseNoteEventArgs : System.EventArgs {

        #region Constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        public OpenReleaseNoteEventArgs() {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public OpenReleaseNoteEventArgs(UpdateEntryModel updateEntry) {
            UpdateEntry = updateEntry;
        }

        #endregion

        #region Proprerty

        /// <summary>
        /// Gets or sets the update entry
        /// </summary>
        public UpdateEntryModel UpdateEntry {
            get;
            set;
        }

        #endregion
    }

}

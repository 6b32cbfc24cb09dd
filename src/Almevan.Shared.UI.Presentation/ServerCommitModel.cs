using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the dialog that saves documents on the server: the documents, each with its version and comment.
    /// </summary>
    public class ServerCommitModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerCommitModel"/> class.
        /// </summary>
        /// <param name="entries">The documents saved.</param>
        /// <param name="versioningEnabled">if set to <c>false</c> the documents may be saved without a new version.</param>
        public ServerCommitModel(List<ServerCommitEntry> entries, bool versioningEnabled)
        {
            Entries = (entries ?? new List<ServerCommitEntry>()).Select(entry => new ServerCommitEntryModel(entry, !versioningEnabled)).ToList();
        }

        #endregion

        #region Properties

        public List<ServerCommitEntryModel> Entries { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the user cancelled the save.
        /// </summary>
        public bool Cancelled { get; set; }

        #endregion
    }
}

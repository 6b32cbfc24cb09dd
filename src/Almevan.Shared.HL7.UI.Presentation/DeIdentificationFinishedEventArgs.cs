using System;
using System.Collections.Generic;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Event arguments of a finished de-identification: the log, the settings, the result files and counts.
    /// </summary>
    public class DeIdentificationFinishedEventArgs : EventArgs
    {

        public LogReferenceSelectionModel LogSelection { get; set; }

        public DeIdentificationSettingsModel DeIdentificationSettings { get; set; }

        public SplittedResultsFileModel SplitResult { get; set; }

        /// <summary>
        /// Gets or sets the files written.
        /// </summary>
        public List<string> ResultFiles { get; set; }

        public Dictionary<string, int> MessageQuantityPerFile { get; set; }

        /// <summary>
        /// Gets or sets the number of distinct identifiers replaced.
        /// </summary>
        public int DistinctIdCount { get; set; }

        public int DeIdentifiedMessageCount { get; set; }

        public Dictionary<string, int> DeIdentifiedMessageCountByMessageName { get; set; }
    }
}

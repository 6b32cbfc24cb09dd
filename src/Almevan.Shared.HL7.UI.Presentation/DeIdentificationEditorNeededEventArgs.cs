using System;
using System.Collections.Generic;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Event arguments asking the host to open the de-identification settings editor.
    /// </summary>
    public class DeIdentificationEditorNeededEventArgs : EventArgs
    {
        public DeIdentificationEditorNeededEventArgs(string deIdentificationRulesFile)
        {
            DeIdentificationRulesFile = deIdentificationRulesFile;
        }

        /// <summary>
        /// Gets the de-identification settings file to edit (library root name and name).
        /// </summary>
        public string DeIdentificationRulesFile { get; private set; }
    }
}

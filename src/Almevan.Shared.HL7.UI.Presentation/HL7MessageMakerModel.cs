using System;
using System.Collections.Generic;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Model: HL7MessageMakerModel. How the message maker is shown: as a wizard step (an OK button, no menu)
    /// with its window and header texts.
    /// </summary>
    public class HL7MessageMakerModel
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the maker is a step of a wizard (OK button instead of the menu).
        /// </summary>
        public bool UseAsWizard { get; set; }

        public string WindowText { get; set; }

        public string HeaderText { get; set; }

        public string OKButtonText { get; set; }

        #endregion
    }
}

/*
 * Event data carrying a DeIdentificationSettingsModel to handlers of de-identification settings
 * events.
 */
using System;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class DeIdentificationSettingsEventArgs : EventArgs
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public DeIdentificationSettingsEventArgs()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DeIdentificationSettingsEventArgs(DeIdentificationSettingsModel deIdentificationSettings)
        {
            DeIdentificationSettings = deIdentificationSettings;
        }

        /// <summary>
        /// Stays null when the parameterless constructor is used, until a caller assigns it.
        /// </summary>
        public DeIdentificationSettingsModel DeIdentificationSettings { get; set; }
    }
}

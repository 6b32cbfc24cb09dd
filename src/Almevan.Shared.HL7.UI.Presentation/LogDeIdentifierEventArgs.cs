using System;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Event arguments of de-identification settings now used by the log de-identifier, with the name of their file.
    /// </summary>
    public class LogDeIdentifierEventArgs : EventArgs
    {
        public LogDeIdentifierEventArgs(string fileName, DeIdentificationSettingsModel deIdentificationSettings)
        {
            FileName = fileName;
            DeIdentificationSettings = deIdentificationSettings;
        }

        public string FileName { get; private set; }

        public DeIdentificationSettingsModel DeIdentificationSettings { get; private set; }
    }
}

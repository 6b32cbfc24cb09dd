/*
 * Builds a publisher record from one comma-separated line. The fields are a name, two Booleans for
 * active state and member subscription publication, the module, translation and external service
 * names, a public key UUID string, and a configuration file location with integer flags. ParseLine
 * fills the eleven fields by position.
 */
using Almevan.Shared.Util;
using System;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class RegistryPublisher
    {
        public RegistryPublisher()
        {
        }

        public RegistryPublisher(String line)
        {
            ParseLine(line);
        }

        public String LogicalName { get; set; }

        public Boolean Active { get; set; }

        public Boolean MemberSubscriptionPublication { get; set; }

        public String ModuleLogicalName { get; set; }

        public String TranslationLogicalName { get; set; }

        public String PublicKeyUUID { get; set; }

        public String ExternalServiceLogicalName { get; set; }

        public String FileReaderConfigurationDirectory { get; set; }

        public String FileReaderConfigurationFile { get; set; }

        public String FileReaderConfigurationFileType { get; set; }
        
        public int FileReaderConfigurationFlags { get; set; }

        private void ParseLine(String line)
        {
            if (!String.IsNullOrEmpty(line))
            {
                string[] entries = line.Split(new char[] { ',' });
                // Eleven fields are needed, indices 0 to 10. Ten or fewer leave every property at
                // its default.
                if (entries.Length > 10)
                {
                    LogicalName = entries[0];
                    Active = FormatUtil.TryParseBool(entries[1]);
                    // Both Boolean fields, at indices 1 and 2, go through FormatUtil.TryParseBool.
                    MemberSubscriptionPublication = FormatUtil.TryParseBool(entries[2]);
                    ModuleLogicalName = entries[3];
                    TranslationLogicalName = entries[4];
                    PublicKeyUUID = entries[5];
                    ExternalServiceLogicalName = entries[6];
                    // Fields 7 to 10 give the directory, file, file type and flags, the same
                    // layout RegistrySubscriber reads at fields 8 to 11.
                    FileReaderConfigurationDirectory = entries[7];
                    FileReaderConfigurationFile = entries[8];
                    FileReaderConfigurationFileType = entries[9];
                    FileReaderConfigurationFlags = FormatUtil.TryParseInt(entries[10]);
                }
            }
        }
    }
}

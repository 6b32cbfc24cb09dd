/*
 * Builds a subscriber record from one comma-separated line. The fields are a name, active and
 * member-subscription flags, characteristics text and a module name. They continue with public and
 * secret key UUID strings, an external service name, and a configuration file location with
 * integer flags. ParseLine assigns twelve fields by position.
 */
using Almevan.Shared.Util;
using System;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class RegistrySubscriber
    {
        public RegistrySubscriber()
        {
        }

        public RegistrySubscriber(String line)
        {
            ParseLine(line);
        }

        public String LogicalName { get; set; }

        public Boolean Active { get; set; }

        public Boolean MemberSubscriptionPublication { get; set; }

        public String Characteristics { get; set; }

        public String ModuleLogicalName { get; set; }

        public String PublicKeyUUID { get; set; }

        public String SecretKeyUUID { get; set; }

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
                // Twelve fields are needed, indices 0 to 11. Shorter lines change nothing.
                if (entries.Length > 11)
                {
                    LogicalName = entries[0];
                    Active = FormatUtil.TryParseBool(entries[1]);
                    MemberSubscriptionPublication = FormatUtil.TryParseBool(entries[2]);
                    // Unlike RegistryPublisher, this line has a characteristics field at index 3.
                    // That moves the module name to index 4 and each later field one place on.
                    Characteristics = entries[3];
                    ModuleLogicalName = entries[4];
                    PublicKeyUUID = entries[5];
                    SecretKeyUUID = entries[6];
                    ExternalServiceLogicalName = entries[7];
                    FileReaderConfigurationDirectory = entries[8];
                    FileReaderConfigurationFile = entries[9];
                    FileReaderConfigurationFileType = entries[10];
                    // Only this last field and the two flags at indices 1 and 2 are converted; the
                    // rest stay as text.
                    FileReaderConfigurationFlags = FormatUtil.TryParseInt(entries[11]);
                }
            }
        }
    }
}

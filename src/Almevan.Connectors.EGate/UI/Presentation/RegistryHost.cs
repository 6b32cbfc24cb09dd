/*
 * Builds a host record from one comma-separated line. Six positional fields become the name, an
 * active flag parsed by FormatUtil, the host, domain and protocol text, and an integer OS type.
 */
using Almevan.Shared.Util;
using System;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class RegistryHost
    {
        public RegistryHost()
        {
        }

        public RegistryHost(String line)
        {
            ParseLine(line);
        }

        public String LogicalName { get; set; }

        public Boolean Active { get; set; }

        public String HostName { get; set; }

        public String DomainName { get; set; }

        public String NetworkProtocol { get; set; }

        public int OsType { get; set; }
        
        private void ParseLine(String line)
        {
            if (!String.IsNullOrEmpty(line))
            {
                string[] entries = line.Split(new char[] { ',' });
                // At least six fields are needed. With five, the whole line is ignored rather than
                // partly applied.
                if (entries.Length > 5)
                {
                    LogicalName = entries[0];
                    Active = FormatUtil.TryParseBool(entries[1]);
                    HostName = entries[2];
                    DomainName = entries[3];
                    NetworkProtocol = entries[4];
                    OsType = FormatUtil.TryParseInt(entries[5]);
                }
            }
        }
    }
}

/*
 * Maps one comma-separated line to a subscription link of four names: subscriber, message,
 * publication and collaboration. All four are taken as text by position, and an empty or null line
 * leaves them null.
 */
using Almevan.Shared.Util;
using System;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class RegistrySubscriberMessage
    {
        public RegistrySubscriberMessage()
        {
        }

        public RegistrySubscriberMessage(String line)
        {
            ParseLine(line);
        }

        public String SubscriberLogicalName { get; set; }

        public String MessageLogicalName { get; set; }

        public String PublicationLogicalName { get; set; }

        public String CollaborationLogicalName { get; set; }

        private void ParseLine(String line)
        {
            if (!String.IsNullOrEmpty(line))
            {
                string[] entries = line.Split(new char[] { ',' });
                // Four fields are required, indices 0 to 3. With three, all four properties stay
                // null.
                if (entries.Length > 3)
                {
                    SubscriberLogicalName = entries[0];
                    MessageLogicalName = entries[1];
                    PublicationLogicalName = entries[2];
                    CollaborationLogicalName = entries[3];
                }
            }
        }
    }
}

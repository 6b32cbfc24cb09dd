/*
 * Describes what a publisher publishes for one message. The fields are the publisher, message and
 * IQ names, an anonymous-subscription flag, and two pairs of text-plus-integer settings. They
 * continue with encryption, compression and authentication text, a secret key UID string, tracking
 * options, an integer priority and a collaboration map name. ParseLine takes fifteen fields by
 * position from one comma-separated line.
 */
using Almevan.Shared.Util;
using System;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class RegistryPublisherMessage
    {
        public RegistryPublisherMessage()
        {
        }

        public RegistryPublisherMessage(String line)
        {
            ParseLine(line);
        }

        public String PublisherLogicalName { get; set; }

        public String MessageLogicalName { get; set; }

        public String IQLogicalName { get; set; }

        public Boolean AllowAnonymousSubscription { get; set; }

        public String ETLL { get; set; }

        public int CTLL { get; set; }

        public String EJournalTLL { get; set; }

        public int CJournalTLL { get; set; }

        public String Encryption { get; set; }

        public String Compression { get; set; }

        public String DataAuthenticationType { get; set; }

        public String UIDSecretKey { get; set; }

        public String TrackingOptions { get; set; }

        public int Priority { get; set; }

        public String CollaborationMapLogicalName { get; set; }

        private void ParseLine(String line)
        {
            if (!String.IsNullOrEmpty(line))
            {
                string[] entries = line.Split(new char[] { ',' });
                // Fifteen fields are needed, indices 0 to 14. A fourteen-field line sets nothing.
                if (entries.Length > 14)
                {
                    PublisherLogicalName = entries[0];
                    MessageLogicalName = entries[1];
                    IQLogicalName = entries[2];
                    AllowAnonymousSubscription = FormatUtil.TryParseBool(entries[3]);
                    // Fields 4 to 7 hold ETLL and CTLL, then EJournalTLL and CJournalTLL, each
                    // pair read as text followed by an integer.
                    ETLL = entries[4];
                    CTLL = FormatUtil.TryParseInt(entries[5]);
                    EJournalTLL = entries[6];
                    CJournalTLL = FormatUtil.TryParseInt(entries[7]);
                    Encryption = entries[8];
                    Compression = entries[9];
                    DataAuthenticationType = entries[10];
                    UIDSecretKey = entries[11];
                    TrackingOptions = entries[12];
                    // Priority is the only integer after field 7.
                    Priority = FormatUtil.TryParseInt(entries[13]);
                    CollaborationMapLogicalName = entries[14];
                }
            }
        }
    }
}

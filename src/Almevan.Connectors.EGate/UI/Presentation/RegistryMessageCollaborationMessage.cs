/*
 * Parses a link between an outgoing and an incoming message. The fields are two message names, a
 * group UUID string, a transformation name, a Boolean, an integer sequence, another Boolean, and
 * finally attribute text. ParseLine fills the eight properties by position from one
 * comma-separated line.
 */
using Almevan.Shared.Util;
using System;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class RegistryMessageCollaborationMessage
    {
        public RegistryMessageCollaborationMessage()
        {
        }

        public RegistryMessageCollaborationMessage(String line)
        {
            ParseLine(line);
        }

        public String MessageOutLogicalName { get; set; }

        public String MessageInLogicalName { get; set; }

        public String MessageGroupUUID { get; set; }

        public String TransformationLogicalName { get; set; }

        public Boolean TransformationIsGroup { get; set; }

        public int TransformationSequence { get; set; }

        public Boolean ControllingInMessage { get; set; }

        public String Attributes { get; set; }

        private void ParseLine(String line)
        {
            if (!String.IsNullOrEmpty(line))
            {
                string[] entries = line.Split(new char[] { ',' });
                // Eight fields are needed, indices 0 to 7. With fewer, nothing is assigned.
                if (entries.Length > 7)
                {
                    MessageOutLogicalName = entries[0];
                    MessageInLogicalName = entries[1];
                    MessageGroupUUID = entries[2];
                    TransformationLogicalName = entries[3];
                    // Fields 4 to 6 go through FormatUtil; the rest are copied as strings.
                    TransformationIsGroup = FormatUtil.TryParseBool(entries[4]);
                    TransformationSequence = FormatUtil.TryParseInt(entries[5]);
                    ControllingInMessage = FormatUtil.TryParseBool(entries[6]);
                    Attributes = entries[7];
                }
            }
        }
    }
}

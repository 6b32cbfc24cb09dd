/*
 * Turns one comma-separated line into a group record: a name, a type, three integer coordinates
 * and an attribute string, assigned by position in ParseLine. A null or empty line, or one with
 * fewer than six fields, leaves every property at its default.
 */
using Almevan.Shared.Util;
using System;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class RegistryGroup
    {
        public RegistryGroup()
        {
        }

        public RegistryGroup(String line)
        {
            ParseLine(line);
        }

        public String LogicalName { get; set; }

        public String Type { get; set; }

        public int GUICoordonateX { get; set; }

        public int GUICoordonateY { get; set; }

        public int GUICoordonateZ { get; set; }

        public String GUIAttributes { get; set; }

        private void ParseLine(String line)
        {
            if (!String.IsNullOrEmpty(line))
            {
                string[] entries = line.Split(new char[] { ',' });
                // Six fields are required, indices 0 to 5; any further fields are dropped.
                if (entries.Length > 5)
                {
                    LogicalName = entries[0];
                    Type = entries[1];
                    GUICoordonateX = FormatUtil.TryParseInt(entries[2]);
                    GUICoordonateY = FormatUtil.TryParseInt(entries[3]);
                    GUICoordonateZ = FormatUtil.TryParseInt(entries[4]);
                    GUIAttributes = entries[5];
                }
            }
        }
    }
}

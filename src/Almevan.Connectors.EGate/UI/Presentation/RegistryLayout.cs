/*
 * Parses a three-field comma-separated line into a layout's name, type and attribute string, all
 * kept as text. Shorter or empty lines leave all three null.
 */
using Almevan.Shared.Util;
using System;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class RegistryLayout
    {
        public RegistryLayout()
        {
        }

        public RegistryLayout(String line)
        {
            ParseLine(line);
        }

        public String LogicalName { get; set; }

        public String Type { get; set; }

        public String GUIAttributes { get; set; }

        private void ParseLine(String line)
        {
            if (!String.IsNullOrEmpty(line))
            {
                string[] entries = line.Split(new char[] { ',' });
                // Fields after the third are ignored, so extra trailing fields do not change the
                // result.
                if (entries.Length > 2)
                {
                    LogicalName = entries[0];
                    Type = entries[1];
                    GUIAttributes = entries[2];
                }
            }
        }
    }
}

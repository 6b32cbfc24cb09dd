/*
 * Parses a role from a two-field line: the name, then an active flag converted by FormatUtil.
 * Empty input, or a line without a comma, leaves both at their defaults.
 */
using Almevan.Shared.Util;
using System;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class RegistryRole
    {
        public RegistryRole()
        {
        }

        public RegistryRole(String line)
        {
            ParseLine(line);
        }

        public String LogicalName { get; set; }

        public Boolean Active { get; set; }

        private void ParseLine(String line)
        {
            if (!String.IsNullOrEmpty(line))
            {
                string[] entries = line.Split(new char[] { ',' });
                // "admin" on its own splits into one field and is ignored; fields after the second
                // are dropped.
                if (entries.Length > 1)
                {
                    LogicalName = entries[0];
                    Active = FormatUtil.TryParseBool(entries[1]);
                }
            }
        }
    }
}

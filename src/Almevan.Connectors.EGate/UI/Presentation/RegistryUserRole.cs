/*
 * Pairs a user name with a role name from a line such as "u,r", storing both as text. An empty
 * line, or one without a comma, leaves both null.
 */
using Almevan.Shared.Util;
using System;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class RegistryUserRole
    {
        public RegistryUserRole()
        {
        }

        public RegistryUserRole(String line)
        {
            ParseLine(line);
        }

        public String UserLogicalName { get; set; }

        public String RoleLogicalName { get; set; }

        private void ParseLine(String line)
        {
            if (!String.IsNullOrEmpty(line))
            {
                string[] entries = line.Split(new char[] { ',' });
                // Fields after the second are ignored.
                if (entries.Length > 1)
                {
                    UserLogicalName = entries[0];
                    RoleLogicalName = entries[1];
                }
            }
        }
    }
}

/*
 * Parses a line of the form group,entity,tableId into three string properties with no conversion.
 * A line with fewer than three comma-separated fields leaves all of them null.
 */
using Almevan.Shared.Util;
using System;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class RegistryGroupEntity
    {
        public RegistryGroupEntity()
        {
        }

        public RegistryGroupEntity(String line)
        {
            ParseLine(line);
        }

        public String GroupLogicalName { get; set; }

        public String EntityLogicalName { get; set; }

        public String EntityTableId { get; set; }

        private void ParseLine(String line)
        {
            if (!String.IsNullOrEmpty(line))
            {
                // "g,,t" splits into three fields, so an empty middle field gives an empty
                // EntityLogicalName rather than null.
                string[] entries = line.Split(new char[] { ',' });
                if (entries.Length > 2)
                {
                    GroupLogicalName = entries[0];
                    EntityLogicalName = entries[1];
                    EntityTableId = entries[2];
                }
            }
        }
    }
}

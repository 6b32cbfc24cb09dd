/*
 * Builds one layout-entity record from a comma-separated line. It holds the layout and entity
 * names, a table id and attribute text, six integers for position, size and icon index, and the
 * owning group's name last. ParseLine fills the properties by position only when the line has at
 * least eleven fields.
 */
using Almevan.Shared.Util;
using System;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class RegistryLayoutEntity
    {
        public RegistryLayoutEntity()
        {
        }

        public RegistryLayoutEntity(String line)
        {
            ParseLine(line);
        }

        public String LayoutLogicalName { get; set; }

        public String EntityLogicalName { get; set; }

        public String EntityTableId { get; set; }

        public String EGUIAttributes { get; set; }

        public int GUIX { get; set; }

        public int GUIY { get; set; }

        public int GUIZ { get; set; }

        public int GUIWidth { get; set; }

        public int GUIHeight { get; set; }

        public int GUIIconIdx { get; set; }

        public String GroupLogicalName { get; set; }


        private void ParseLine(String line)
        {
            if (!String.IsNullOrEmpty(line))
            {
                string[] entries = line.Split(new char[] { ',' });
                // Eleven fields are needed, indices 0 to 10. A line that ends after GUIIconIdx has
                // ten fields and sets nothing.
                if (entries.Length > 10)
                {
                    LayoutLogicalName = entries[0];
                    EntityLogicalName = entries[1];
                    EntityTableId = entries[2];
                    EGUIAttributes = entries[3];
                    GUIX = FormatUtil.TryParseInt(entries[4]);
                    GUIY = FormatUtil.TryParseInt(entries[5]);
                    GUIZ = FormatUtil.TryParseInt(entries[6]);
                    GUIWidth = FormatUtil.TryParseInt(entries[7]);
                    GUIHeight = FormatUtil.TryParseInt(entries[8]);
                    GUIIconIdx = FormatUtil.TryParseInt(entries[9]);
                    // The group name is the only text field after the run of integers in fields 4
                    // to 9.
                    GroupLogicalName = entries[10];
                }
            }
        }
    }
}

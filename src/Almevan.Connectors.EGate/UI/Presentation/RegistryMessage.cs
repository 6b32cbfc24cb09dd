/*
 * Reads a message-type definition from one comma-separated line. It starts with the name, type and
 * integer priority. Then come two file locations, one for a structure and one for editing, each
 * given as directory, file, file type and integer flags. An editor command line comes last.
 * ParseLine assigns the twelve fields by position.
 */
using Almevan.Shared.Util;
using System;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class RegistryMessage
    {
        public RegistryMessage()
        {
        }

        public RegistryMessage(String line)
        {
            ParseLine(line);
        }

        public String LogicalName { get; set; }

        public String Type { get; set; }

        public int Priority { get; set; }

        public String FileReaderStructureDirectory { get; set; }

        public String FileReaderStructureFile { get; set; }

        public String FileReaderStructureFileType { get; set; }

        public int FileReaderStructureFlags { get; set; }

        public String FileReaderEditDirectory { get; set; }

        public String FileReaderEditFile { get; set; }

        public String FileReaderEditFileType { get; set; }

        public int FileReaderEditFlags { get; set; }

        public String EditorCommandLine { get; set; }

        private void ParseLine(String line)
        {
            if (!String.IsNullOrEmpty(line))
            {
                string[] entries = line.Split(new char[] { ',' });
                // Needs twelve fields, indices 0 to 11. Shorter lines leave all properties null or
                // zero.
                if (entries.Length > 11)
                {
                    LogicalName = entries[0];
                    Type = entries[1];
                    Priority = FormatUtil.TryParseInt(entries[2]);
                    FileReaderStructureDirectory = entries[3];
                    FileReaderStructureFile = entries[4];
                    FileReaderStructureFileType = entries[5];
                    FileReaderStructureFlags = FormatUtil.TryParseInt(entries[6]);
                    // Fields 7 to 10 repeat the directory, file, type, flags layout of fields 3 to
                    // 6.
                    FileReaderEditDirectory = entries[7];
                    FileReaderEditFile = entries[8];
                    FileReaderEditFileType = entries[9];
                    FileReaderEditFlags = FormatUtil.TryParseInt(entries[10]);
                    // Stored as given; its arguments are not split here.
                    EditorCommandLine = entries[11];
                }
            }
        }
    }
}

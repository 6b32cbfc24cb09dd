/*
 * Turns one comma-separated line into a log setting: a name, level text, three integer trace-flag
 * values, a limit choice with its integer limit, and a Boolean for whether a log file is used.
 * ParseLine takes all values by position.
 */
using Almevan.Shared.Util;
using System;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class RegistryLog
    {
        public RegistryLog()
        {
        }

        public RegistryLog(String line)
        {
            ParseLine(line);
        }

        public String LogicalName { get; set; }

        public String Level { get; set; }

        public int TraceFlags { get; set; }

        public int TraceFlags2 { get; set; }
        
        public int TraceFlags3 { get; set; }

        public String LimitChoice { get; set; }

        public int Limit { get; set; }

        public Boolean UseLogFile { get; set; }

        private void ParseLine(String line)
        {
            if (!String.IsNullOrEmpty(line))
            {
                string[] entries = line.Split(new char[] { ',' });
                // Eight fields are required, indices 0 to 7. With fewer, every property keeps its
                // default.
                if (entries.Length > 7)
                {
                    LogicalName = entries[0];
                    Level = entries[1];
                    TraceFlags = FormatUtil.TryParseInt(entries[2]);
                    TraceFlags2 = FormatUtil.TryParseInt(entries[3]);
                    TraceFlags3 = FormatUtil.TryParseInt(entries[4]);
                    LimitChoice = entries[5];
                    Limit = FormatUtil.TryParseInt(entries[6]);
                    // The last field, converted by FormatUtil.TryParseBool.
                    UseLogFile = FormatUtil.TryParseBool(entries[7]);
                }
            }
        }
    }
}

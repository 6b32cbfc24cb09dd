/*
 * Builds a module record from one comma-separated line with 32 positional fields. These cover
 * naming and hosting references, thread and invite settings, executable and configuration file
 * locations with their flags, and pre and post command lines. They also cover start and restart
 * switches, retry settings, the names of the log, schedules and user, and inbound and outbound
 * thresholds. ParseLine converts the numeric and Boolean fields with FormatUtil and copies the
 * rest as text. The parameterless constructor leaves all values at their defaults for setting
 * through properties.
 */
using Almevan.Shared.Util;
using System;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class RegistryModule
    {
        public RegistryModule()
        {
        }

        public RegistryModule(String line)
        {
            ParseLine(line);
        }

        public String LogicalName { get; set; }

        public String Type { get; set; }

        public String ProcessHostLogicalName { get; set; }

        /// <summary>
        /// Holds a control broker's name as text; no RegistryControlBroker object is looked up
        /// here.
        /// </summary>
        public String ControlBrokerLogicalName { get; set; }

        public int MaxCommonThreads { get; set; }

        public String InviteMethod { get; set; }

        public String InviteInfo { get; set; }

        public String FileReaderExeDirectory { get; set; }

        public String FileReaderExeFile { get; set; }

        public String FileReaderExeFileType { get; set; }

        public int FileReaderExeFlags { get; set; }

        public String PreCommandLine { get; set; }

        public String PostCommandLine { get; set; }

        public String FileReaderConfigurationDirectory { get; set; }

        public String FileReaderConfigurationFile { get; set; }

        public String FileReaderConfigurationFileType { get; set; }

        public int FileReaderConfigurationFlags { get; set; }

        public Boolean AutoStart { get; set; }

        public Boolean AutoRestart { get; set; }

        public int Retries { get; set; }

        public String RetryIntervalChoice { get; set; }

        public int RetryInterval { get; set; }

        public String LogLogicalName { get; set; }

        public String StartScheduleLogicalName { get; set; }

        public String StopScheduleLogicalName { get; set; }

        public String UserLogicalName { get; set; }

        public String ECheckThresholds { get; set; }

        public int CCheckThresholds { get; set; }

        public int InboundHigh { get; set; }

        public int InboundLow { get; set; }

        public int OutboundHigh { get; set; }

        public int OutboundLow { get; set; }

        private void ParseLine(String line)
        {
            if (!String.IsNullOrEmpty(line))
            {
                string[] entries = line.Split(new char[] { ',' });
                // 32 fields are needed, indices 0 to 31. A 31-field line, for example one without
                // OutboundLow, sets no property at all.
                if (entries.Length > 31)
                {
                    LogicalName = entries[0];
                    Type = entries[1];
                    ProcessHostLogicalName = entries[2];
                    ControlBrokerLogicalName = entries[3];
                    MaxCommonThreads = FormatUtil.TryParseInt(entries[4]);
                    InviteMethod = entries[5];
                    InviteInfo = entries[6];
                    // Fields 7 to 10 and 13 to 16 share one layout: directory, file, file type,
                    // integer flags.
                    FileReaderExeDirectory = entries[7];
                    FileReaderExeFile = entries[8];
                    FileReaderExeFileType = entries[9];
                    FileReaderExeFlags = FormatUtil.TryParseInt(entries[10]);
                    PreCommandLine = entries[11];
                    PostCommandLine = entries[12];
                    FileReaderConfigurationDirectory = entries[13];
                    FileReaderConfigurationFile = entries[14];
                    FileReaderConfigurationFileType = entries[15];
                    FileReaderConfigurationFlags = FormatUtil.TryParseInt(entries[16]);
                    AutoStart = FormatUtil.TryParseBool(entries[17]);
                    AutoRestart = FormatUtil.TryParseBool(entries[18]);
                    // Retries, the interval choice text and the integer interval sit in fields 19
                    // to 21, in that order.
                    Retries = FormatUtil.TryParseInt(entries[19]);
                    RetryIntervalChoice = entries[20];
                    RetryInterval = FormatUtil.TryParseInt(entries[21]);
                    LogLogicalName = entries[22];
                    StartScheduleLogicalName = entries[23];
                    StopScheduleLogicalName = entries[24];
                    UserLogicalName = entries[25];
                    ECheckThresholds = entries[26];
                    // The threshold setting is split in two, text in field 26 and an integer in
                    // field 27. The four integer high and low limits follow it.
                    CCheckThresholds = FormatUtil.TryParseInt(entries[27]);
                    InboundHigh = FormatUtil.TryParseInt(entries[28]);
                    InboundLow = FormatUtil.TryParseInt(entries[29]);
                    OutboundHigh = FormatUtil.TryParseInt(entries[30]);
                    OutboundLow = FormatUtil.TryParseInt(entries[31]);
                }
            }
        }
    }
}

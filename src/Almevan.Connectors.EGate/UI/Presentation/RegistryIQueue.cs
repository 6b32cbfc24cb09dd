/*
 * Reads one comma-separated line into a queue record. It holds the names of the service, host and
 * module it refers to, database reference fields, a limit, a maintenance Schedule, wait and
 * behavior strings, and a configuration file location. ParseLine copies 19 fields by position,
 * converting three through FormatUtil and field 12 into a Schedule. The MaintenanceSchedule getter
 * supplies an empty Schedule when none has been set.
 */
using Almevan.Shared.Util;
using System;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class RegistryIQueue
    {
        /// <summary>
        /// Null until MaintenanceSchedule is first read or assigned.
        /// </summary>
        private Schedule _maintenanceSchedule;

        public RegistryIQueue()
        {
        }

        public RegistryIQueue(String line)
        {
            ParseLine(line);
        }

        public String LogicalName { get; set; }

        public Boolean Active { get; set; }

        public String ServiceLogicalName { get; set; }

        public String ServiceInit { get; set; }

        public String DBRefHostLogicalName { get; set; }

        public String DBRefDBName { get; set; }

        public String DBRefSchema { get; set; }

        public String DBRefLoginName { get; set; }

        public String DBRefLoginPass { get; set; }

        public String LimitChoice { get; set; }

        public int LimitHigh { get; set; }

        public String ModuleLogicalName { get; set; }

        public Schedule MaintenanceSchedule
        {
            get
            {
                // Lazy creation keeps the getter from returning null, including after null has
                // been set.
                if (_maintenanceSchedule == null)
                {
                    _maintenanceSchedule = new Schedule();
                }
                return _maintenanceSchedule;
            }
            set { _maintenanceSchedule = value; }
        }

        public String WaitBase { get; set; }

        public String Behavior { get; set; }

        public String ConfigurationDirectory { get; set; }

        public String ConfigurationFile { get; set; }

        public String ConfigurationFileType { get; set; }

        public int ConfigurationFlags { get; set; }

        private void ParseLine(String line)
        {
            if (!String.IsNullOrEmpty(line))
            {
                string[] entries = line.Split(new char[] { ',' });
                // At least 19 fields are needed, indices 0 to 18. Anything shorter leaves the
                // whole record, the schedule field included, untouched.
                if (entries.Length > 18)
                {
                    LogicalName = entries[0];
                    Active = FormatUtil.TryParseBool(entries[1]);
                    ServiceLogicalName = entries[2];
                    ServiceInit = entries[3];
                    DBRefHostLogicalName = entries[4];
                    DBRefDBName = entries[5];
                    DBRefSchema = entries[6];
                    DBRefLoginName = entries[7];
                    DBRefLoginPass = entries[8];
                    LimitChoice = entries[9];
                    // The integer limit follows its choice text from field 9.
                    LimitHigh = FormatUtil.TryParseInt(entries[10]);
                    ModuleLogicalName = entries[11];
                    // Overwrites the lazily created schedule, if there is one, with one built from
                    // the thirteenth field.
                    MaintenanceSchedule = new Schedule(entries[12]);
                    WaitBase = entries[13];
                    Behavior = entries[14];
                    ConfigurationDirectory = entries[15];
                    ConfigurationFile = entries[16];
                    ConfigurationFileType = entries[17];
                    ConfigurationFlags = FormatUtil.TryParseInt(entries[18]);
                }
            }
        }
    }
}

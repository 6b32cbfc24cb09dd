/*
 * Builds one control-broker record from a single comma-separated line. The string constructor
 * hands the line to ParseLine, which splits it and copies fields 0 to 13 into the properties by
 * position. Flags and numbers are converted through FormatUtil, and the last field becomes a
 * Schedule. The parameterless constructor leaves every property at its default, so values can be
 * filled in through the setters instead.
 */
using Almevan.Shared.Util;
using System;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class RegistryControlBroker
    {
        /// <summary>
        /// Backing store for CleanupNotificationSchedule; it stays null until that getter is read
        /// or a value is assigned.
        /// </summary>
        private Schedule _cleanupNotificationSchedule;

        public RegistryControlBroker()
        {
        }

        public RegistryControlBroker(String line)
        {
            ParseLine(line);
        }

        public String LogicalName { get; set; }

        public Boolean Active { get; set; }

        public String ModuleLogicalName { get; set; }

        public String ModuleControlChoice { get; set; }

        public String ModuleControlInformation { get; set; }

        public int LowerIPPortNumber { get; set; }

        public int UpperIPPortNumber { get; set; }

        public String KeepNotificationChoice { get; set; }

        public int KeepNotificationCount { get; set; }

        public int SecondsUpdateStatus { get; set; }

        public int SecondsWaitRestartDPs { get; set; }

        public int SecondsCheckUnresponsive { get; set; }

        public int SecondsReconnectToRegistry { get; set; }

        public Schedule CleanupNotificationSchedule
        {
            // Creates an empty Schedule on first read, so callers never get null here, even after
            // null has been assigned through the setter.
            get
            {
                if (_cleanupNotificationSchedule == null)
                {
                    _cleanupNotificationSchedule = new Schedule();
                }
                return _cleanupNotificationSchedule;
            }
            set { _cleanupNotificationSchedule = value; }
        }

        private void ParseLine(String line)
        {
            if (!String.IsNullOrEmpty(line))
            {
                string[] entries = line.Split(new char[] { ',' });
                // Needs at least 14 fields, indices 0 to 13. A line with 13 fields sets nothing at
                // all rather than some of the properties, and fields past index 13 are ignored.
                if (entries.Length > 13)
                {
                    LogicalName = entries[0];
                    Active = FormatUtil.TryParseBool(entries[1]);
                    ModuleLogicalName = entries[2];
                    ModuleControlChoice = entries[3];
                    ModuleControlInformation = entries[4];
                    LowerIPPortNumber = FormatUtil.TryParseInt(entries[5]);
                    UpperIPPortNumber = FormatUtil.TryParseInt(entries[6]);
                    KeepNotificationChoice = entries[7];
                    KeepNotificationCount = FormatUtil.TryParseInt(entries[8]);
                    SecondsUpdateStatus = FormatUtil.TryParseInt(entries[9]);
                    SecondsWaitRestartDPs = FormatUtil.TryParseInt(entries[10]);
                    SecondsCheckUnresponsive = FormatUtil.TryParseInt(entries[11]);
                    SecondsReconnectToRegistry = FormatUtil.TryParseInt(entries[12]);
                    // Replaces any schedule the lazy getter already created with one built from
                    // the fourteenth field.
                    CleanupNotificationSchedule = new Schedule(entries[13]);
                }
            }
        }
    }
}

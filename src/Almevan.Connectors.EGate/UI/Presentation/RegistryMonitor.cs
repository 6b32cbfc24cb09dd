/*
 * Reads a monitor definition from one comma-separated line. The fields are a name, an active flag,
 * a type, a pipe-separated list of standard capabilities and a custom capability integer. After
 * these come statistic interval text and integer, level, priority, retry settings, the
 * control-broker communication choice and details, and the module name. ParseLine assigns fourteen
 * fields by position, and StandardCaps is created empty on demand.
 */
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class RegistryMonitor
    {
        /// <summary>
        /// Stays null until StandardCaps is read or assigned; ContainsStandardCaps relies on this.
        /// </summary>
        private List<String> _standardCaps;

        public RegistryMonitor()
        {
        }

        public RegistryMonitor(String line)
        {
            ParseLine(line);
        }

        public String LogicalName { get; set; }

        public Boolean Active { get; set;  }

        public String Type { get; set; }

        public int CustomCaps { get; set; }

        public List<String> StandardCaps
        {
            get
            {
                if (_standardCaps == null)
                {
                    _standardCaps = new List<String>();
                }                
                return _standardCaps;
            }
            set { _standardCaps = value; }
        }

        public Boolean ContainsStandardCaps
        {
            get
            {
                // Checks the backing field first, so asking the question does not allocate a list
                // through the getter.
                return _standardCaps != null && StandardCaps.Count > 0;
            }
        }

        public String EStatisticUpdateInterval { get; set; }

        public int DWStatisticUpdateInterval { get; set; }

        public int Level { get; set; }

        public int Priority { get; set; }

        public int Retries { get; set; }

        public int RetryInterval { get; set; }

        public String CommunicationFromControlBrokerChoice { get; set; }

        public String CommunicationFromControlBrokerInformation { get; set; }

        public String ModuleLogicalName { get; set; }

        private void ParseLine(String line)
        {
            if (!String.IsNullOrEmpty(line))
            {
                string[] entries = line.Split(new char[] { ',' });
                // Fourteen fields are needed, indices 0 to 13. Shorter lines leave StandardCaps
                // unset.
                if (entries.Length > 13)
                {
                    LogicalName = entries[0];
                    Active = FormatUtil.TryParseBool(entries[1]);
                    Type = entries[2];
                    // Field 3 is split again on '|', so "a|b" gives ["a","b"]. An empty field
                    // gives one empty string, and ContainsStandardCaps then returns true.
                    StandardCaps = entries[3].Split(new char[] { '|' }).ToList();
                    // Read from field 4 even though the property is declared before StandardCaps;
                    // the order here follows the line, not the declarations.
                    CustomCaps = FormatUtil.TryParseInt(entries[4]);
                    EStatisticUpdateInterval = entries[5];
                    DWStatisticUpdateInterval = FormatUtil.TryParseInt(entries[6]);
                    Level = FormatUtil.TryParseInt(entries[7]);
                    Priority = FormatUtil.TryParseInt(entries[8]);
                    Retries = FormatUtil.TryParseInt(entries[9]);
                    RetryInterval = FormatUtil.TryParseInt(entries[10]);
                    CommunicationFromControlBrokerChoice = entries[11];
                    CommunicationFromControlBrokerInformation = entries[12];
                    ModuleLogicalName = entries[13];
                }
            }
        }
    }
}

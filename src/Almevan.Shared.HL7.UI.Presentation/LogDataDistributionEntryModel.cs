using System;
using System.Collections.Generic;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// One line of the data distribution: the values of the elements, how many messages have them and the percentage.
    /// </summary>
    public class LogDataDistributionEntryModel
    {
        public LogDataDistributionEntryModel()
        {
            Values = new List<string>();
        }

        public List<string> Values { get; private set; }

        public int Count { get; set; }

        public double Percent { get; set; }
    }
}

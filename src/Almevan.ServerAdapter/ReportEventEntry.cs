/*
 * Records one timed report call. Construction stamps the start in local time, SetParameters stores
 * the call's parameter text, and EndExecution stamps the end and returns the same entry, so the
 * entry can be finished and passed on in one expression.
 */
using System;
using Almevan.Server.Interface;

namespace Almevan.ServerAdapter
{
    public class ReportEventEntry
    {
        public ReportEventEntry()
        {
            ExecutionStart = DateTime.Now;
        }

        public ReportEventEntry(string name) : this()
        {
            Name = name;
        }

        public string Name { get; set; }
        public string Parameters { get; set; }
        public DateTime ExecutionStart { get; set; }
        public DateTime ExecutionEnd { get; set; }
        public void SetParameters(CallParam callParam)
        {
            // A null call leaves Parameters as it was.
            if (callParam != null)
            {
                Parameters = callParam.GetParameters();
            }
        }
        public ReportEventEntry EndExecution()
        {
            ExecutionEnd = DateTime.Now;

            return this;
        }
    }
}

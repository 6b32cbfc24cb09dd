/*
 * Event data for a ManualTaskDetailModel. The parameterless constructor leaves the model null, and
 * the public setter lets it be supplied or changed at any later point.
 */
using System;

namespace Almevan.Test.Shared.Presentation
{
    public class ManualTaskDetailDataChangedEventArgs : EventArgs
    {
        public ManualTaskDetailDataChangedEventArgs()
        {
        }

        public ManualTaskDetailDataChangedEventArgs(ManualTaskDetailModel manualTaskDetail)
        {
            ManualTaskDetail = manualTaskDetail;
        }

        public ManualTaskDetailModel ManualTaskDetail { get; set; }
    }
}

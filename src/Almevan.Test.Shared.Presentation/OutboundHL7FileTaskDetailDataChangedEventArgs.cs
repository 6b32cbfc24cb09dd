/*
 * Event data for an OutboundHL7FileTaskDetailModel. The model arrives through the second
 * constructor or the public setter; an instance made with the empty constructor carries null until
 * one of those assigns it.
 */
using System;

namespace Almevan.Test.Shared.Presentation
{
    public class OutboundHL7FileTaskDetailDataChangedEventArgs : EventArgs
    {
        public OutboundHL7FileTaskDetailDataChangedEventArgs()
        {
        }

        public OutboundHL7FileTaskDetailDataChangedEventArgs(OutboundHL7FileTaskDetailModel outboundHL7FileTaskDetail)
        {
            OutboundHL7FileTaskDetail = outboundHL7FileTaskDetail;
        }

        public OutboundHL7FileTaskDetailModel OutboundHL7FileTaskDetail { get; set; }
    }
}

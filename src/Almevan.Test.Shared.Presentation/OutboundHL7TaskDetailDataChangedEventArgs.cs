/*
 * Event data for an OutboundHL7TaskDetailModel. The empty constructor leaves the property null,
 * while the second constructor stores the given model. Both routes keep it publicly replaceable.
 */
using System;

namespace Almevan.Test.Shared.Presentation
{
    public class OutboundHL7TaskDetailDataChangedEventArgs : EventArgs
    {
        public OutboundHL7TaskDetailDataChangedEventArgs()
        {
        }

        public OutboundHL7TaskDetailDataChangedEventArgs(OutboundHL7TaskDetailModel outboundHL7TaskDetail)
        {
            OutboundHL7TaskDetail = outboundHL7TaskDetail;
        }

        public OutboundHL7TaskDetailModel OutboundHL7TaskDetail { get; set; }
    }
}

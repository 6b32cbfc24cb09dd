/*
 * Event data for an InboundHL7TaskDetailModel. Either build it empty and fill the public property,
 * or hand the model to the second constructor; without either, receivers see null.
 */
using System;

namespace Almevan.Test.Shared.Presentation
{
    public class InboundHL7TaskDetailDataChangedEventArgs : EventArgs
    {
        public InboundHL7TaskDetailDataChangedEventArgs()
        {
        }

        public InboundHL7TaskDetailDataChangedEventArgs(InboundHL7TaskDetailModel inboundHL7TaskDetail)
        {
            InboundHL7TaskDetail = inboundHL7TaskDetail;
        }

        public InboundHL7TaskDetailModel InboundHL7TaskDetail { get; set; }
    }
}

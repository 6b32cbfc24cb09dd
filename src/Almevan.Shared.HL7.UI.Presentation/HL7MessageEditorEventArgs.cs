/*
 * Event data pairing an HL7 message string with a specification id for message editor events.
 */
using System;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class HL7MessageEditorEventArgs : EventArgs
    {
        public HL7MessageEditorEventArgs(String message, String specificationId)
        {
            Message = message;
            SpecificationId = specificationId;
        }

        public String Message { get; set; }
        public String SpecificationId { get; set; }
    }
}

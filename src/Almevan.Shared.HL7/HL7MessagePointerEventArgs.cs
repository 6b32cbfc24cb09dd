/*
 * Event data that pairs a position index with a MessagePointer. The parameterless constructor
 * leaves the pointer null and the index at zero.
 */
using System;
using Almevan.Shared.HL7.Message;

namespace Almevan.Shared.HL7
{
    public class HL7MessagePointerEventArgs : EventArgs
    {
        public HL7MessagePointerEventArgs()
        {
            
        }
        public HL7MessagePointerEventArgs(int index, MessagePointer messagePointer)
        {
            Index = index;
            MessagePointer = messagePointer;
        }

        public int Index { get; set; }
        public MessagePointer MessagePointer { get; set; }
    }
}

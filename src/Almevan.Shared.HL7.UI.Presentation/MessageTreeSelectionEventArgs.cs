using System;
using System.Collections.Generic;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Event arguments of an element of a message tree: its position, segment and field, and whether to expand it.
    /// </summary>
    public class MessageTreeSelectionEventArgs : EventArgs
    {
        public MessageTreeSelectionEventArgs(string position, int segmentIndex, int fieldIndex, bool expanded)
        {
            Position = position;
            SegmentIndex = segmentIndex;
            FieldIndex = fieldIndex;
            Expanded = expanded;
        }

        public string Position { get; private set; }

        public int SegmentIndex { get; private set; }

        public int FieldIndex { get; private set; }

        public bool Expanded { get; private set; }
    }
}

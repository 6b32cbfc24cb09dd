/*
 * Event data capturing a BaseNode with its current, expanded and selected flags as passed in; the
 * private setters keep these values fixed after construction, so handlers see a snapshot.
 */
using System;

namespace Almevan.Shared {

    public class NodeStatusChangedEventArgs : EventArgs {

        public NodeStatusChangedEventArgs(BaseNode node, bool isCurrent, bool isExpanded, bool isSelected) {
            Node = node;
            IsCurrent = isCurrent;
            IsExpanded = isExpanded;
            IsSelected = isSelected;
        }

        public BaseNode Node { get; private set; }
        public bool IsCurrent { get; private set; }
        public bool IsExpanded { get; private set; }
        public bool IsSelected { get; private set; }
    }
}

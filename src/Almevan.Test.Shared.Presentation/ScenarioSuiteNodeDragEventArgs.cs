/*
 * Wraps a WinForms DragEventArgs with a flag saying whether to drop below the node. Both are fixed
 * at construction, so handlers still reach the raw drag data, effects and position through the
 * DragEventArgs property.
 */
using System;
using System.Windows.Forms;

namespace Almevan.Test.Shared.Presentation
{
    public class ScenarioSuiteNodeDragEventArgs : EventArgs
    {
        public ScenarioSuiteNodeDragEventArgs(DragEventArgs dragEventArgs, bool dropBelowNode)
        {
            DragEventArgs = dragEventArgs;
            DropBelowNode = dropBelowNode;
        }

        public DragEventArgs DragEventArgs { get; private set; }
        public bool DropBelowNode { get; private set; }
    }
}

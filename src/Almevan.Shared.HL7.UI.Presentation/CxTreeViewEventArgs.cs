using System;
using System.Collections.Generic;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Event arguments of a node of the message structure tree.
    /// </summary>
    public class CxTreeViewEventArgs : EventArgs
    {
        public CxTreeViewEventArgs(BaseNode baseNode)
        {
            BaseNode = baseNode;
        }

        public BaseNode BaseNode { get; private set; }
    }
}

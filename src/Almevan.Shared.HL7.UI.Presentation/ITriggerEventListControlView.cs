/*
 * Contract for a trigger event tree view that exposes the selected WinForms tree node, reports
 * double clicks and can be made read-only.
 */
using System;
using System.Windows.Forms;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public interface ITriggerEventListControlView : IBaseView
    {
        event EventHandler<EventArgs> TriggerEvent_DoubleClicked;

        TriggerEventTreeModel TriggerEventTree { get; set; }
        TreeNode SelectedTriggerEventNode { get; set; }

        bool IsReadOnly { set; }
    }
}

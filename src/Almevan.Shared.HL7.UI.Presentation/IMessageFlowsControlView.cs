/*
 * Declares a view of HL7 message flows that raises events for double-clicking a flow, switching to
 * group or list layout and searching by message type, while holding the flow list and the layout
 * flag.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public interface IMessageFlowsControlView : IBaseView
    {
        event EventHandler<MessageFlowSelectionEventArgs> MessageFlowDoubleClick;
        event EventHandler<EventArgs> GroupViewClicked;
        event EventHandler<EventArgs> ListViewClicked;
        event EventHandler<SearchStringEventArgs> SearchMessageType;

        List<MessageFlow> MessageFlows { get; set; }
        bool GroupView { get; set; }
    }
}

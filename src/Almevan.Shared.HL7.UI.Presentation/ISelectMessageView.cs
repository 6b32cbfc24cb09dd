/*
 * Contract for a message selection dialog that lists specifications, reports selection changes, OK
 * and cancel, and returns a presenter for the trigger event list child.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public interface ISelectMessageView : IBaseView
    {
        event EventHandler<EventArgs> SpecificationDefinition_SelectionChanged;
        event EventHandler<EventArgs> Ok_Clicked;
        event EventHandler<EventArgs> Cancel_Clicked;

        /// <summary>
        /// Write-only: the OK state is pushed to the view but cannot be read back.
        /// </summary>
        bool OkEnabled { set; }
        List<LibraryDocument> Specifications { get; set; }
        LibraryDocument SelectedSpecification { get; set; }
        void CloseSelectMessage();
        TriggerEventListControlPresenter ShowTriggerEventListControl();
    }
}

/*
 * Message selection dialog where the consumer fills and reads the specification list and the
 * current selection. OK is enabled through a set-only flag, and the dialog reacts to selection
 * change, OK and cancel and hosts a trigger event list control.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared;

namespace Almevan.Test.Shared.Presentation
{
    public interface ISelectMessageView : Almevan.Shared.UI.Presentation.IBaseView
    {
        #region Events

        event EventHandler<EventArgs> SpecificationDefinition_SelectionChanged;

        event EventHandler<EventArgs> Ok_Clicked;
        event EventHandler<EventArgs> Cancel_Clicked;

        #endregion

        #region Properties

        bool OkEnabled { set; }

        List<Almevan.Shared.LibraryDocument> Specifications { get; set; }

        Almevan.Shared.LibraryDocument SelectedSpecification { get; set; }

        #endregion

        #region Methods

        void CloseSelectMessage();

        Almevan.Shared.HL7.UI.Presentation.TriggerEventListControlPresenter ShowTriggerEventListControl();

        #endregion
    }
}

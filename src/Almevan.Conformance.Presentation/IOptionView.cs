/*
 * Defines the options dialog view, which raises OK, Cancel and reset-hidden-tips events, exposes a
 * readable and writable ConfigModel, and closes through CloseOption.
 */
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using System;

namespace Almevan.Conformance.Presentation
{
    public interface IOptionView : IBaseView
    {
        event EventHandler<EventArgs> Ok_Clicked;
        event EventHandler<EventArgs> Cancel_Clicked;
        event EventHandler<EventArgs> ResetHiddenTips_Clicked;

        ConfigModel Config { get; set; }

        void CloseOption();
    }
}

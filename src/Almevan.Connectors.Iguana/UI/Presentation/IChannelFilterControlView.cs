using System;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// View contract holding a ChannelModel and raising EditScript_Clicked. It also returns a
    /// TranslatorControlPresenter for a titled translator control.
    /// </summary>
    public interface IChannelFilterControlView : IBaseView
    {
        ChannelModel Channel { get; set; }

        event EventHandler<EventArgs> EditScript_Clicked;

        TranslatorControlPresenter ShowTranslatorControl(string title);
    }
}

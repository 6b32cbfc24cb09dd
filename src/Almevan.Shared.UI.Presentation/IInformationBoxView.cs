/*
 * Read-only information box whose only interaction is a close event raised to its presenter.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public interface IInformationBoxView : IBaseView
    {
        event EventHandler<EventArgs> Close_Clicked;
    }
}

using System;

namespace Almevan.Shared.UI.Presentation
{
    public class AboutBoxPresenter : PresenterBase
    {
    }
}

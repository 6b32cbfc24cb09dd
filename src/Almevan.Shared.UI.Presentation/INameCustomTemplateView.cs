/*
 * Naming dialog for a custom template. The presenter sets the title and name, handles OK and
 * Cancel, can read the entered name back, and closes the dialog.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public interface INameCustomTemplateView : IBaseView
    {
        event EventHandler<EventArgs> Ok_Clicked;
        event EventHandler<EventArgs> Cancel_Clicked;

        string Title { get; set; }
        string CustomTemplateName { get; set; }

        void CloseNameCustomTemplate();
    }
}

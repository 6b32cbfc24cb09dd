/*
 * Picks a custom template. OK, cancel and edit-template clicks go out. Title, message, the current
 * template model, the template list and the selected index can all be read and set. Editing opens
 * the template editor and returns its presenter.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Shared.UI.Presentation
{
    public interface ICustomTemplateSelectorView : IBaseView
    {
        event EventHandler<EventArgs> Ok_Clicked;
        event EventHandler<EventArgs> Cancel_Clicked;
        event EventHandler<EventArgs> EditTemplate_Clicked;

        string Title { get; set; }
        string Message { get; set; }

        CustomTemplateModel CustomTemplate { get; set; }
        List<CustomTemplate> CustomTemplates { get; set; }
        int SelectedCustomTemplateIndex { get; set; }

        void CloseCustomTemplateSelector();
        CustomTemplateEditorPresenter ShowCustomTemplateEditor(CustomTemplateModel data);
    }
}

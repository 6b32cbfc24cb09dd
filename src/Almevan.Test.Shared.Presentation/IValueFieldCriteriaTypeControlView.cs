/*
 * View for a value-field criteria type that raises BrowseTask_Clicked. ShowSelectTask opens a task
 * selector and returns its presenter.
 */
using Almevan.Shared.UI.Presentation;
using System;

namespace Almevan.Test.Shared.Presentation
{
    public interface IValueFieldCriteriaTypeControlView : IBaseView
    {
        event EventHandler<EventArgs> BrowseTask_Clicked;

        ValueFieldCriteriaTypeModel ValueFieldCriteriaType { get; set; }

        SelectTaskPresenter ShowSelectTask(SelectTaskModel data);
    }
}

/*
 * View for an XML field criteria type that reports model property changes and task-browse clicks.
 * ShowSelectTask opens a task selector and returns its presenter.
 */
using System;
using System.ComponentModel;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Test.Shared.Presentation
{
    public interface IXMLFieldCriteriaTypeControlView : IBaseView
    {
        event EventHandler<PropertyChangedEventArgs> XMLFieldCriteriaType_PropertyChanged;

        event EventHandler<EventArgs> BrowseTask_Clicked;

        XMLFieldCriteriaTypeModel XMLFieldCriteriaType { get; set; }

        SelectTaskPresenter ShowSelectTask(SelectTaskModel data);
    }
}

/*
 * Selector for how a new scenario starts. It raises OK, Cancel and a cancellable parent-form
 * closing event, and the presenter reads the chosen type from the get-only NewScenarioType.
 */
using System;
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    public interface INewScenarioTypeSelectorControlView : IBaseView
    {
        event EventHandler<EventArgs> OK_Clicked;
        event EventHandler<EventArgs> Cancel_Clicked;
        event EventHandler<CancelEventArgs> ParentForm_Closing;

        NewScenarioType NewScenarioType { get; }

    }

    /// <summary>
    /// Because Blank is the first member, it is the default value, 0, of this enum.
    /// </summary>
    public enum NewScenarioType
    {
        Blank,
        Example,
        UsingMessageFlow
    }
}

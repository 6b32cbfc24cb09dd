/*
 * Declares the contract for a filter view that signals when the selected rule changes and holds
 * the filter model. It shows JavaScript, external script or rule builder controls and returns
 * their presenters.
 */
using System;
using Shared = Almevan.Shared;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public interface IFilterControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        event EventHandler<Almevan.Shared.ObjectEventArgs> SelectedRuleChanged;

        FilterModel Filter { get; set; }
        JavascriptControlPresenter ShowJavascriptControl();
        ExternalScriptControlPresenter ShowShowExternalScriptControl();
        RuleBuilderControlPresenter ShowRuleBuilderControl();
    }
}

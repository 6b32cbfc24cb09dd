/*
 * Declares the contract for a transformer view that signals when the selected step changes and
 * holds the transformer model. It shows one of five step editors (JavaScript, external script,
 * mapper, message builder or XSLT) and returns its presenter.
 */
using System;
using Shared = Almevan.Shared;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public interface ITransformerControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        event EventHandler<Almevan.Shared.ObjectEventArgs> SelectedStepChanged;

        TransformerModel Transformer { get; set; }

        JavascriptControlPresenter ShowJavascriptControl();
        ExternalScriptControlPresenter ShowExternalScriptControl();
        MapperControlPresenter ShowMapperControl();
        MessageBuilderControlPresenter ShowMessageBuilderControl();
        XSLTStepControlPresenter ShowXSLTStepControl();
    }
}

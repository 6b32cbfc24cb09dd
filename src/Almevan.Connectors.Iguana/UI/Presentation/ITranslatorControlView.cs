using Almevan.Shared.UI.Presentation;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// View contract exposing only a settable TranslatorModel.
    /// </summary>
    public interface ITranslatorControlView : IBaseView
    {
        TranslatorModel Translator { get; set; }
    }
}

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Handles the business parts of an ITranslatorControlView: shows the Lua code of a channel translator.
    /// </summary>
    public class TranslatorControlPresenter : ModelControlPresenter<ITranslatorControlView, TranslatorModel>
    {
        #region View

        protected override void ShowData(ITranslatorControlView view, TranslatorModel data)
        {
            view.Translator = data;
        }

        #endregion
    }
}

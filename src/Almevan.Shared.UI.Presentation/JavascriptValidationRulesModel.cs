using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the JavaScript validation rules (snippets): the scripts.
    /// </summary>
    public class JavascriptValidationRulesModel
    {
        #region Properties

        public BindingList<JsScript> Scripts { get; set; }

        #endregion
    }
}

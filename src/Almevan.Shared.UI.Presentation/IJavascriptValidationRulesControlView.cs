/*
 * Lists validation-rule scripts held in a JavascriptValidationRulesModel. Add, edit and delete
 * events carry the affected JsScript, while delete-all carries none. Grouping and toggling are
 * turned on by separate calls.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public interface IJavascriptValidationRulesControlView : IBaseView
    {
        event EventHandler<EventArgs> Data_Changed;
        event EventHandler<ObjectEventArgs<JsScript>> NewScript_Added;
        event EventHandler<ObjectEventArgs<JsScript>> Edit_Clicked;
        event EventHandler<ObjectEventArgs<JsScript>> Delete_Clicked;
        event EventHandler<EventArgs> DeleteAll_Clicked;

        JavascriptValidationRulesModel Data { get; set; }

        /// <summary>
        /// Get-only: the view owns the selection and only reports it.
        /// </summary>
        JsScript SelectedScript { get; }

        /// <summary>
        /// Set-only, so the presenter can lock editing but cannot ask whether it is locked.
        /// </summary>
        bool IsReadOnly { set; }

        void EnableGroupingByJsScriptGroup();

        void EnableJsScriptToggling();
    }
}

using System;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Conformance.Shared.Presentation
{
    public interface IElementDetailControlView : IBaseView
    {

        /// <summary>
        /// Sets the element detail to display
        /// </summary>
        ElementDetailModel ElementDetail { get; set; }
        /// <summary>
        /// Sets whether or not the Validation rules panel is displayed
        /// </summary>
        bool ValidationsDisplayed { set; }
        /// <summary>
        /// Sets whether or not the Javascript panel is displayed
        /// </summary>
        bool JavascriptValidationDisplayed { set; }
        /// <summary>
        /// Sets whether the basic mode or advanced mode should be displayed simultaneously
        /// </summary>
        BasicAdvancedMode BasicAdvancedMode { get; set; }

        #region Methods
        /// <summary>
        /// Shows the element control
        /// </summary>
        ElementControlPresenter ShowElementControl();
        /// <summary>
        /// Shows the HL7 Validation Rule customized control
        /// </summary>
        HL7FieldValidationRuleControlPresenter ShowHL7FieldValidationRuleControl();
        /// <summary>
        /// Shows the Javascript Validation Rules control
        /// </summary>
        JavascriptValidationRulesControlPresenter ShowJavascriptValidationRulesControl();
        /// <summary>
        /// Shows the Javascript Debugger control
        /// </summary>
        JavascriptDebuggerControlPresenter ShowJavascriptDebuggerControl();
        #endregion
        #region Events
        /// <summary>
        /// When data has changed
        /// </summary>
        event EventHandler<DataChangedEventArgs> ElementDetail_EntryDataChanged;
        /// <summary>
        /// When data has changed
        /// </summary>
        event EventHandler<DataChangedEventArgs> ElementDetail_DataChanged;

        /// <summary>
        /// When the show element control button is clicked
        /// </summary>
        event EventHandler<EventArgs> OpenCustomTemplateEditor_Clicked;
        /// <summary>
        /// When this control's basic and advanced mode's selection has changed
        /// </summary>
        event EventHandler<BasicAdvancedModeSelectionChangedEventArgs> BasicAdvancedMode_SelectionChanged;

        #endregion
    }
}

/*
 * Edits the list of JavaScript validation rules attached to a validation detail model.
 * RegisterView asks the view for a rules presenter, subscribes to its change, new-script and edit
 * events, and enables script toggling. DisplayData hands that presenter a fresh list built from
 * the model's rules and makes it read-only for execution details. Edits flow back by clearing and
 * refilling the model's rule list. New scripts are seeded with a sample script and sample test
 * data, and editing opens a debugger wired to an engine service and a per-input task validation
 * context.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.Entity.JavascriptEngine;
using Almevan.Shared.Service;
using Almevan.Shared.Service.JavascriptEngine;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject.Entity.JavascriptEngine;

namespace Almevan.Test.Shared.Presentation
{
    public class JavascriptValidationControlPresenter : PresenterBase
    {
        #region Private Fields

        private IJavascriptValidationControlView _view;
        private ResourceManager _resourceManager;
        private JavascriptValidationRulesControlPresenter _javascriptValidationRulesPresenter;

        #endregion Private Fields

        public void RegisterView(IJavascriptValidationControlView view, ResourceManager resourceManager)
        {
            try
            {
                // Fields and subscriptions here are set right after the base call without checking
                // IsViewRegistered.
                base.RegisterView(view, resourceManager);
                this._view = view;
                this._resourceManager = resourceManager;
                this._javascriptValidationRulesPresenter = this._view.ShowJavascriptValidationRules();
                this._javascriptValidationRulesPresenter.Data_Changed += JavascriptValidationRulesPresenter_Data_Changed;
                this._javascriptValidationRulesPresenter.NewScript_Added += JavascriptValidationRulesPresenter_NewScript_Added;
                this._javascriptValidationRulesPresenter.EditScript_Clicked += JavascriptValidationRulesPresenter_EditScript_Clicked;
                this._javascriptValidationRulesPresenter.EnableJsScriptToggling();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        public void UnregisterView()
        {
            try
            {
                if (this._javascriptValidationRulesPresenter != null)
                {
                    this._javascriptValidationRulesPresenter.Data_Changed -= JavascriptValidationRulesPresenter_Data_Changed;
                    this._javascriptValidationRulesPresenter.NewScript_Added -= JavascriptValidationRulesPresenter_NewScript_Added;
                    this._javascriptValidationRulesPresenter.EditScript_Clicked -= JavascriptValidationRulesPresenter_EditScript_Clicked;
                }
            }
            catch { }
        }

        public void DisplayData(BaseValidationDetailModel data)
        {
            try
            {
                this._view.ValidationDetail = data;

                this._javascriptValidationRulesPresenter.DisplayData(GetJsScriptFromData(data));
                // A ValidationExecutionDetailModel, or any subclass of it, puts the rules
                // presenter into read-only mode, and any other model type leaves it editable.
                this._javascriptValidationRulesPresenter.SetReadOnly(data is ValidationExecutionDetailModel);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private List<JsScript> GetJsScriptFromData(BaseValidationDetailModel data)
        {
            var jsScripts = data.JavascriptValidation?.ValidationRules;

            // The rules presenter receives a new list copied from the model's rules, or an empty
            // list, so its edits do not touch the model's list directly.
            return jsScripts.IsNotEmpty() ? new List<JsScript>(jsScripts) : new List<JsScript>();
        }

        private void JavascriptValidationRulesPresenter_Data_Changed(object sender, ObjectEventArgs<IEnumerable<JsScript>> e)
        {
            try
            {
                // Changes are dropped when the model has no JavascriptValidation. Otherwise the
                // model keeps its list instance and its contents are replaced, in order, with the
                // presenter's latest set.
                if (this._view.ValidationDetail.JavascriptValidation != null)
                {
                    this._view.ValidationDetail.JavascriptValidation.ValidationRules.Clear();
                    this._view.ValidationDetail.JavascriptValidation.ValidationRules.AddRange(e.Object);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void JavascriptValidationRulesPresenter_NewScript_Added(object sender, ObjectEventArgs<JsScript> e)
        {
            try
            {
                // The new script comes from the rules presenter and is filled in place: it is
                // enabled and given a fixed name, the sample script and the sample test data.
                e.Object.Enabled = true;
                e.Object.Name = "New Validation Script";
                e.Object.Script = GetSampleScript();
                e.Object.TestData = GetSampleTestData();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void JavascriptValidationRulesPresenter_EditScript_Clicked(object sender, ObjectEventArgs<JsScript> e)
        {
            try
            {
                var presenter = this._view.ShowJavascriptDebuggerControl();

                // The context factory is this class's method, called with a string, and it builds
                // the engine context from that string.
                presenter.Initialize<IJurassicJavascriptEngineContext>(new JurassicJavascriptEngineService(), GetJavascriptEngineContext);
                presenter.ShowInsertProfileMenuEntry = true;
                presenter.DisplayData(e.Object);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private IEnumerable<IJurassicJavascriptEngineContext> GetJavascriptEngineContext(string data)
        {
            // Each call yields a one-element list, so the debugger gets exactly one task
            // validation context for each input string.
            return new List<IJurassicJavascriptEngineContext>() { new TaskValidationJavascriptEngineContext(data) };
        }

        private string GetSampleScript()
        {
            // The sample parses context.taskResult as HL7 messages, reports an error through
            // callback when none are parsed, and logs each message's type.
            return @"// Almevan reference https://docs.example/help-center/v3/workgroup/test-scenarios/task/validation/javascript-validation/
// Javascript reference https://www.w3schools.com/jsref/jsref_reference.asp

var hl7Messages = HL7.parse(context.taskResult);

if (hl7Messages.length == 0) {
	callback('ERROR: The task result should be valid HL7 messages.');
}

for (i = 0; i < hl7Messages.length; i++) {
	log(hl7Messages[i].messageType);
}

";
        }

        private string GetSampleTestData()
        {
            // Fixed test data stored on each new script so the sample script has input to parse
            // when it is debugged.
            return @"MSH|^~\&|NULL|Facility 1|NULL|Herndon Building|20100702||ADT^A05^ADT_A05||D|2.6
SFT|Almevan^^001085500|v1.00|NULL|1
UAC||&&DNS^application^^A^
EVN|A05|20100702|20100702|02|116404511^Allen&Dr^D^^^^BSN^^^M^^ISO^DFN
PID|2219922122|2219922122^^^001085500&&ISO^ANT^^20001118^19430603|2219922122^^^^EI^^18431006|334411533^^^^DDS|Smith^Mary^D^^^MA^L^A^^^^19760116^^MBA|Jackson||||447044444|715&River Bend Road&1^^Springfield^HR^22030^VA^^^^^A||441-766-1324^VHN^CP

MSH|^~\&|NULL|Facility 1|NULL|Herndon Building|20100702||ADT^A08^ADT_A08||D|2.6
SFT|Almevan^^001085500|v1.00|NULL|1
UAC||&&DNS^application^^A^
EVN|A08|20100702|20100702|02|116404511^Allen&Dr^D^^^^BSN^^^M^^ISO^DFN
PID|2219922122|2219922122^^^001085500&&ISO^ANT^^20001118^19430603|2219922122^^^^EI^^18431006|334411533^^^^DDS|Smith^Mary^D^^^MA^L^A^^^^19760116^^MBA|Jackson||||447044444|715&River Bend Road&1^^Springfield^HR^22030^VA^^^^^A||441-766-1324^VHN^CP";
        }
    }
}

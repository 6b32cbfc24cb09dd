/*
 * View contract for editing one validation detail. It exposes the BaseValidationDetailModel and
 * raises events both before and after its properties change. It offers eight Show methods, one for
 * each validation kind, and each returns the presenter of the control it brings up.
 */
using Almevan.Shared.UI.Presentation;
using Almevan.Test.BusinessObject;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Almevan.Test.Shared.Presentation
{
    public interface IValidationDetailControlView : IBaseView
    {
        event EventHandler<PropertyChangingEventArgs> ValidationDetail_PropertyChanging;
        event EventHandler<PropertyChangedEventArgs> ValidationDetail_PropertyChanged;

        BaseValidationDetailModel ValidationDetail { get; set; }

        /// <summary>
        /// Set-only, so the allowed types can be pushed in but not read back through this
        /// interface. A HashSet holds each type at most once.
        /// </summary>
        HashSet<ValidationType> AvailableValidationTypes { set; }

        BasicValidationControlPresenter ShowBasicValidationControl();

        CheckListValidationControlPresenter ShowCheckListValidationControl();

        DataSetValidationControlPresenter ShowDataSetValidationControl();

        ER7ValidationControlPresenter ShowER7ValidationControl();

        XMLValidationControlPresenter ShowXMLValidationControl();

        JsonValidationControlPresenter ShowJsonValidationControl();

        HttpRequestResultValidationControlPresenter ShowHttpRequestResultValidationControl();

        JavascriptValidationControlPresenter ShowJavascriptValidationControl();
    }
}

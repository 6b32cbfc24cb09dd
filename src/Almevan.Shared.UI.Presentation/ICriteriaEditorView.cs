/*
 * Describes a criteria editor dialog. Property-change, insert, apply and cancel events go out, and
 * the criteria types list and the editor model come in. The view can also host a regex criteria
 * control for a given criteria type and returns that control's presenter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    public interface ICriteriaEditorView : IBaseView
    {
        event EventHandler<PropertyChangedEventArgs> CriteriaEditor_PropertyChanged;
        event EventHandler<EventArgs> Insert_Clicked;
        event EventHandler<EventArgs> Apply_Clicked;
        event EventHandler<EventArgs> Cancel_Clicked;
        /// <summary>
        /// This property is write-only: the view is handed the list but gives nothing back through
        /// it.
        /// </summary>
        List<CriteriaType> CriteriaTypes { set; }

        CriteriaEditorModel CriteriaEditorData { get; set; }
        RegexCriteriaControlPresenter ShowRegexCriteriaControl(CriteriaType criteriaType);

        /// <summary>
        /// Reports the current selection through two out parameters. For example, start 4 with
        /// length 3 covers the three characters after the fourth.
        /// </summary>
        void GetCriteriaSelection(out int start, out int length);
        void CloseCriteriaEditor();
    }
}

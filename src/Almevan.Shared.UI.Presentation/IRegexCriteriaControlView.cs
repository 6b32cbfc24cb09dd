/*
 * Editor for a list of regex criteria. The presenter holds the model and selected entry, and
 * handles property changes, add, delete-all and single delete.
 */
using System;
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    public interface IRegexCriteriaControlView : IBaseView
    {
        event EventHandler<PropertyChangedEventArgs> RegexCriteria_PropertyChanged;
        event EventHandler<EventArgs> AddRegexCriteron_Clicked;
        event EventHandler<EventArgs> DeleteRegexCriteria_Clicked;
        /// <summary>
        /// Single delete passes the entry in ObjectEventArgs, while delete-all passes nothing.
        /// </summary>
        event EventHandler<ObjectEventArgs> DeleteRegexCriterion_Clicked;

        RegexCriteriaModel RegexCriteria { get; set; }
        RegexCriterionEntryModel SelectedRegexCriterionEntry { get; set; }

    }
}

/*
 * Declares the message-editor options view contract: the view reports property changes and quit
 * clicks through events, carries its option model both ways, can close itself, and opens three
 * option panels, each returning its own presenter.
 */
using System;
using Almevan.Shared.UI.Presentation;
using System.ComponentModel;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public interface IMessageEditorOptionView : IBaseView
    {
        event EventHandler<PropertyChangedEventArgs> MessageEditorOption_PropertyChanged;
        event EventHandler<QuitClickedEventArgs> Quit_Clicked;

        MessageEditorOptionModel MessageEditorOptionModel { get; set; }

        void CloseMessageEditorOption();

        MessageDelimitersOptionControlPresenter ShowMessageDelimitersOption();
        SearchAndFilterConfigurationControlPresenter ShowSearchAndFilterConfiguration();
        DeIdentificationConfigurationControlPresenter ShowDeIdentificationConfiguration();
    }
}

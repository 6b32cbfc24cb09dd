/*
 * Contract for the message generator view, which works from rules and message templates. It raises
 * clicks to create, open and save rules, open templates, generate messages, and reach options,
 * help, feedback, update check, about and an example, and it asks for recent rule and template
 * lists. It holds the generator model. Its Show methods return presenters for child views: the
 * rules, the template list, the generated message list, the save result, options, message
 * selection and an HL7 editor.
 */
using System;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public interface IMessageGeneratorControlView : IBaseView, IGenericDialogControlView
    {
        event EventHandler<EventArgs> New_Clicked;
        event EventHandler<EventArgs> OpenRules_Clicked;
        event EventHandler<EventArgs> OpenTemplate_Clicked;
        event EventHandler<EventArgs> SaveRules_Clicked;
        event EventHandler<EventArgs> GenerateMessages_Clicked;
        event EventHandler<RecentFilesNeededEventArgs> RecentRules_Needed;
        event EventHandler<ObjectEventArgs<string>> RecentRule_Clicked;
        event EventHandler<RecentFilesNeededEventArgs> RecentTemplate_Needed;
        event EventHandler<ObjectEventArgs<string>> RecentTemplate_Clicked;
        event EventHandler<EventArgs> Options_Clicked;
        event EventHandler<EventArgs> OnlineHelp_Clicked;
        event EventHandler<EventArgs> SendFeedback_Clicked;
        event EventHandler<EventArgs> CheckForUpdate_Clicked;
        event EventHandler<EventArgs> About_Clicked;
        event EventHandler<EventArgs> ViewExample_Clicked;

        MessageGeneratorModel MessageGenerator { get; set; }

        MessageGeneratorRulesControlPresenter ShowMessageGeneratorRulesControl();

        LogMessageListControlPresenter ShowMessageTemplateControl();

        LogMessageListControlPresenter ShowGeneratedMessageControl();

        SplittedResultsFilePresenter ShowSaveResult(SplittedResultsFileModel data);

        MessageGeneratorOptionsControlPresenter ShowMessageGeneratorOptions();

        SelectMessagePresenter ShowSelectMessage(string specificationDefinition);

        HL7MessageEditorPresenter ShowHl7MessageEditor(HL7MessageEditorModel data);
    }
}

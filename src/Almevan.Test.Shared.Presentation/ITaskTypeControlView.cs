/*
 * View contract for editing a task's type. The presenter reads and writes the TaskTypeModel
 * through Task. There is one Show method for each of nine task kinds, from HL7 and SQL to web
 * service and Javascript. Each Show method returns the presenter of the detail control it brings
 * up.
 */
using Almevan.Shared.UI.Presentation;

namespace Almevan.Test.Shared.Presentation
{
    public interface ITaskTypeControlView : IBaseView
    {
        TaskTypeModel Task { get; set; }

        OutboundHL7TaskDetailControlPresenter ShowOutboundHL7TaskDetailControl();

        OutboundHL7FileTaskDetailControlPresenter ShowOutboundHL7FileTaskDetailControl();

        SQLQueryTaskDetailControlPresenter ShowSQLQueryTaskDetailControl();

        ManualTaskDetailControlPresenter ShowManualTaskDetailControl();

        InboundHL7TaskDetailControlPresenter ShowInboundHL7TaskDetailControl();
        
        CommandLineTaskDetailControlPresenter ShowCommandLineTaskDetailControl();

        HL7FileReaderTaskDetailControlPresenter ShowHL7FileReaderTaskDetailControl();

        WebServiceTaskDetailControlPresenter ShowWebServiceControl();
        
        JavascriptTaskDetailControlPresenter ShowJavascriptTaskDetailControl();

    }
}

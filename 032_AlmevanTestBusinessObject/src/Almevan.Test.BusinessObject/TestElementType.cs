using System;

namespace Almevan.Test.BusinessObject
{
	public enum TestElementType
	{
		ScenarioSuite,
		Scenario,
		Action,
		OutboundHL7Task,
		OutboundHL7FileTask,
		InboundHL7Task,
		SQLQueryTask,
		ManualTask,
		CommandLineTask,
		HL7FileReaderTask,
		WebServiceTask,
		JavascriptTask
	}
}

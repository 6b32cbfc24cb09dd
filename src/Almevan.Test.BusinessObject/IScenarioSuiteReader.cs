/*
 * Declares one XmlReader-based read method per model type. Definition and execution readers come
 * in pairs for suites, scenarios, actions and tasks, beside readers for a single Validation and a
 * whole ScenarioSuiteDocument.
 */
using System.Xml;
using Almevan.Shared.Xml;

namespace Almevan.Test.BusinessObject
{
	public interface IScenarioSuiteReader
	{
		#region Methods

		ScenarioSuiteDefinition ReadScenarioSuiteDefinition(XmlReader reader);

		ScenarioSuiteExecution ReadScenarioSuiteExecution(XmlReader reader);

		ScenarioDefinition ReadScenarioDefinition(XmlReader reader);

		ScenarioExecution ReadScenarioExecution(XmlReader reader);

		ActionDefinition ReadActionDefinition(XmlReader reader);

		ActionExecution ReadActionExecution(XmlReader reader);

		BaseTaskDefinition ReadTaskDefinition(XmlReader reader);

		BaseTaskExecution ReadTaskExecution(XmlReader reader);

		Validation ReadValidation(XmlReader reader);

		ScenarioSuiteDocument ReadScenarioSuiteDocument(XmlReader reader);

		#endregion Methods
	}
}

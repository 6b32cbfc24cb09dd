/*
 * Exposes HL7 parsing and specification profiles to user JavaScript. WithEngine stores the
 * Jurassic ScriptEngine and registers two globals on it: "HL7" (an HL7ParserObjectInstance) and
 * "Profiles" (a SpecificationDefinitionsObjectInstance built from the settings and HL7 library
 * adapters). It has to be called before the user's script is evaluated so that scripts can resolve
 * both names.
 */
using Almevan.Shared.Adapters;
using Almevan.Shared.Entity.JavascriptEngine;
using Almevan.Shared.HL7.Adapters;
using Almevan.Shared.HL7.Entity.JavascriptEngine;
using Jurassic;

namespace Almevan.Test.BusinessObject.Entity.JavascriptEngine
{
	public class TaskExecutionJavascriptEngineContext : IJurassicJavascriptEngineContext
	{
		#region Script Fields

		private readonly BaseTaskExecution _taskExecution;
		private readonly IAppSettingsAdapter _appSettingsAdapter;
		private readonly IHL7LibraryUtilAdapter _hl7LibraryUtilAdapter;

		#endregion Script Fields


		#region Constructors

		/// <summary>
		/// Chains to the three-argument constructor with new default adapter instances, so callers
		/// only supply the task execution.
		/// </summary>
		public TaskExecutionJavascriptEngineContext(BaseTaskExecution taskExecution)
			: this(taskExecution, new AppSettingsAdapter(), new HL7LibraryUtilAdapter())
		{
		}

		public TaskExecutionJavascriptEngineContext(BaseTaskExecution taskExecution, IAppSettingsAdapter appSettingsAdapter, IHL7LibraryUtilAdapter hl7LibraryUtilAdapter)
		{
			_appSettingsAdapter = appSettingsAdapter;
			_taskExecution = taskExecution;
			_hl7LibraryUtilAdapter = hl7LibraryUtilAdapter;
		}

		#endregion Constructors


		#region Script Properties

		/// <summary>
		/// Remains null until WithEngine assigns it.
		/// </summary>
		private ScriptEngine Engine { get; set; }

		#endregion Script Properties

		/// <summary>
		/// Customize Engine before evaluating actual user javascript code
		/// </summary>
		/// <param name="engine">Scipt engine to customize</param>
		public void WithEngine(ScriptEngine engine)
		{
			//	Keep engine reference within the scope of the class
			Engine = engine;

			engine.SetGlobalValue("HL7", new HL7ParserObjectInstance(engine));
			engine.SetGlobalValue("Profiles", new SpecificationDefinitionsObjectInstance(engine, _appSettingsAdapter, _hl7LibraryUtilAdapter));
		}
	}
}

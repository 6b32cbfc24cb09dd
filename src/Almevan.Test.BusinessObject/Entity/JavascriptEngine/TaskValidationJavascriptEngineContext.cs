using Almevan.Shared.Adapters;
using Almevan.Shared.Entity.JavascriptEngine;
using Almevan.Shared.HL7.Adapters;
using Almevan.Shared.HL7.Entity.JavascriptEngine;
using Jurassic;
using System.Collections.Generic;

namespace Almevan.Test.BusinessObject.Entity.JavascriptEngine
{
	public class TaskValidationJavascriptEngineContext : IJurassicJavascriptEngineContext
	{
		#region Script Fields

		private IAppSettingsAdapter _appSettingsAdapter;
		private readonly IHL7LibraryUtilAdapter _hl7LibraryUtilAdapter;
		private readonly IDictionary<string, object> _contextMap;

		#endregion Script Fields


		#region Constructors

		public TaskValidationJavascriptEngineContext(string result)
			: this(result, new AppSettingsAdapter(), new HL7LibraryUtilAdapter())
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="result">Result of the task.</param>
		public TaskValidationJavascriptEngineContext(string result, IAppSettingsAdapter appSettingsAdapter, IHL7LibraryUtilAdapter hl7LibraryUtilAdapter)
		{
			taskResult = result;
			_appSettingsAdapter = appSettingsAdapter;
			_hl7LibraryUtilAdapter = hl7LibraryUtilAdapter;
			_contextMap = new Dictionary<string, object>();
		}

		#endregion Constructors


		#region Script Properties

		private ScriptEngine Engine { get; set; }

		public string taskResult { get; set; }

		public MapObjectInstance map { get; private set; }

		#endregion Script Properties

		/// <summary>
		/// Customize Engine before evaluating actual user javascript code
		/// </summary>
		/// <param name="engine">Scipt engine to customize</param>
		public void WithEngine(ScriptEngine engine)
		{
			//	Keep engine reference within the scope of the class
			Engine = engine;

			//	Instantiate a map object to allow more property and value
			map = new MapObjectInstance(engine, _contextMap);

			engine.SetGlobalValue("HL7", new HL7ParserObjectInstance(engine));
			engine.SetGlobalValue("Profiles", new SpecificationDefinitionsObjectInstance(engine, _appSettingsAdapter, _hl7LibraryUtilAdapter));
		}
	}
}

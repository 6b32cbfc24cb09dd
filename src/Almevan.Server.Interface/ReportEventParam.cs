/*
 * Lets a caller report an event under any call name by returning the name, parameter text and
 * library path passed to its constructor from the base hooks. It adds no XML handling, so only
 * Context is read or written, and after the parameterless constructor all three values are null.
 */
using Almevan.Shared.Util;

namespace Almevan.Server.Interface
{
	public class ReportEventParam : CallParam
	{
		private string _name;
		private string _parameters;
		private string _libraryPath;

		public ReportEventParam()
		{
		}

		public ReportEventParam(CallContext callContext, string name, string parameters, string libraryPath)
            : base(callContext)
		{
			_name 		 = name;
			_parameters  = parameters;
			_libraryPath = libraryPath;
        }

		public override string GetName()
		{
			return _name;
		}
		public override string GetParameters()
		{
			return _parameters;
		}
		public override string GetLibraryPath()
		{
			return _libraryPath;
		}
	}
}

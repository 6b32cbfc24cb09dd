/*
 * Parameters for an interface engine converter: the calling form, a data access connection, a
 * stream and a list of extra untyped parameters.
 */
namespace Almevan.Connectors
{
	using System.IO;
	using System.Windows.Forms;
	using System.Collections.Generic;

	public class InterfaceEngineConverterParam : BaseParam
	{
		List<object> _params;
		
		public InterfaceEngineConverterParam()
		{
		}

		public InterfaceEngineConverterParam(Form callerForm, BaseDataAccessConnection dataAccessConnection) : 
			base(callerForm)
		{
			this.DataAccessConnection = dataAccessConnection;
		}

		public BaseDataAccessConnection DataAccessConnection { get; set; }

		public Stream Stream { get; set; }
		
		public List<object> Params
		{
			get
			{
				// The list is created on first read, so the getter never returns null, even after
				// null was assigned.
				if (_params == null)
				{
					_params = new List<object>();
				}
				return _params;
			}
			set { _params = value; }
		}
	}
}

/*
 * Base for parameter objects, holding the calling form, which the parameterless constructor leaves
 * null.
 */
namespace Almevan.Connectors
{
	using System.Windows.Forms;

	public class BaseParam
	{
		public BaseParam()
		{
		}

		public BaseParam(Form callerForm)
		{
			this.CallerForm = callerForm;
		}

		public Form CallerForm { get; set; }
	}
}

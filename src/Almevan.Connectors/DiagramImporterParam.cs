/*
 * Parameters for importing a diagram: the calling form, passed to BaseParam, and a data access
 * connection.
 */
namespace Almevan.Connectors
{
	using System.Windows.Forms;

	public class DiagramImporterParam : BaseParam
	{
		public DiagramImporterParam()
		{
		}

		public DiagramImporterParam(Form callerForm, BaseDataAccessConnection dataAccessConnection) : 
			base(callerForm)
		{
			this.DataAccessConnection = dataAccessConnection;
		}

		public BaseDataAccessConnection DataAccessConnection { get; set; }
	}
}

/*
 * Parameters for exporting a diagram: the calling form, passed to BaseParam, plus the data access
 * connection and the diagram to export.
 */
namespace Almevan.Connectors
{
	using System.Windows.Forms;

	public class DiagramExporterParam : BaseParam
	{
		public DiagramExporterParam()
		{
		}

		public DiagramExporterParam(Form callerForm, BaseDataAccessConnection dataAccessConnection, BaseDiagram diagram) : base(callerForm)
		{
			this.DataAccessConnection = dataAccessConnection;
			this.Diagram = diagram;
		}

		public BaseDataAccessConnection DataAccessConnection { get; set; }

		public BaseDiagram Diagram { get; set; }
	}
}

/*
 * Parameters for showing a data importer configuration: the calling form, passed to BaseParam, the
 * data access connection, and an editor implementing IDataImporterConfigurationEditor. The
 * parameterless constructor leaves all three null.
 */
namespace Almevan.Connectors
{
	using System.Windows.Forms;

	public class ShowDataImporterConfigurationParam : BaseParam
	{
		public ShowDataImporterConfigurationParam()
		{
		}

		public ShowDataImporterConfigurationParam(Form callerForm, BaseDataAccessConnection dataAccessConnection, IDataImporterConfigurationEditor dataImporterConfigurationEditor) : base(callerForm)
		{
			DataAccessConnection = dataAccessConnection;
			DataImporterConfigurationEditor = dataImporterConfigurationEditor;
		}

		public BaseDataAccessConnection DataAccessConnection { get; set; }

		public IDataImporterConfigurationEditor DataImporterConfigurationEditor { get; set; }
	}
}
